/*
 * Edits the settings held in Utils.Config, a string-keyed store of string values. Load copies each
 * key into a control, and Save writes every control back and calls Utils.SaveConfig. Booleans are
 * stored as the lowercase strings "true" and "false". Token checking is handed to FrmTelegram,
 * which supplies the bot name and user ID. Each tag-filter box is enabled only while its matching
 * notification box is checked; Load sets this once and the CheckedChanged handlers keep it in
 * sync.
 */
using System;
using System.Windows.Forms;
using VARAC_Bot.Properties;

namespace VARAC_Bot
{
    public partial class FrmConfig : Form
    {
        public FrmConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overwrites every key, including BotName and UserID, which the user cannot type into;
        /// only Load or a successful token validation fills them. DialogResult OK tells the caller
        /// that the settings were saved.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            buttonSave.Enabled = false;
            buttonSave.Text = "Saving...";
            Utils.Config["VaracPath"] = textBoxVaracPath.Text;
            Utils.Config["Token"] = textBoxBotToken.Text;
            Utils.Config["BotName"] = textBoxBotName.Text;
            Utils.Config["UserID"] = textBoxUserId.Text;
            // Load compares against exactly "true", so these values must stay lowercase.
            Utils.Config["VmailNotifications"] = checkBoxVmails.Checked ? "true" : "false";
            Utils.Config["CQNotifications"] = checkBoxCQs.Checked ? "true" : "false";
            Utils.Config["BeaconNotifications"] = checkBoxBeacons.Checked ? "true" : "false";
            Utils.Config["BroadcastNotifications"] = checkBoxBroadcasts.Checked ? "true" : "false";
            Utils.Config["RelayNotifications"] = checkBoxRelays.Checked ? "true" : "false";
            Utils.Config["ConnectionNotifications"] = checkBoxConnection.Checked ? "true" : "false";
            Utils.Config["CqTagFilter"] = checkBoxCqTagFilter.Checked ? "true" : "false";
            Utils.Config["BeaconTagFilter"] = checkBoxBeaconTagFilter.Checked ? "true" : "false";
            Utils.Config["BroadcastTagFilter"] = checkBoxBroadcastTagFilter.Checked ? "true" : "false";
            Utils.Config["VmailTagFilter"] = checkBoxVmailTagFilter.Checked ? "true" : "false";
            Utils.SaveConfig();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FrmConfig_Load(object sender, EventArgs e)
        {
            // A key that is absent shows as an empty box.
            textBoxVaracPath.Text = Utils.Config.TryGetValue("VaracPath", out var varac_path) ? varac_path : "";
            textBoxBotToken.Text = Utils.Config.TryGetValue("Token", out var token) ? token : "";
            textBoxBotName.Text = Utils.Config.TryGetValue("BotName", out var bot_name) ? bot_name : "";
            textBoxUserId.Text = Utils.Config.TryGetValue("UserID", out var user_id) ? user_id : "";
            // The check icon reflects only that a user ID is stored; the token is not re-verified
            // here.
            pictureBox1.Visible = textBoxUserId.Text.Length > 0;
            // When a key is absent, the out value is left null, which never equals "true", so that
            // box ends unchecked. This overrides the checked defaults set in the designer.
            Utils.Config.TryGetValue("VmailNotifications", out var show_vmails);
            Utils.Config.TryGetValue("CQNotifications", out var show_cqs);
            Utils.Config.TryGetValue("BeaconNotifications", out var show_beacons);
            Utils.Config.TryGetValue("BroadcastNotifications", out var show_broadcasts);
            Utils.Config.TryGetValue("RelayNotifications", out var show_relays);
            Utils.Config.TryGetValue("ConnectionNotifications", out var show_connection);
            Utils.Config.TryGetValue("CqTagFilter", out var filter_cqs);
            Utils.Config.TryGetValue("BeaconTagFilter", out var filter_beacons);
            Utils.Config.TryGetValue("BroadcastTagFilter", out var filter_broadcasts);
            Utils.Config.TryGetValue("VmailTagFilter", out var filter_vmails);
            checkBoxVmails.Checked = show_vmails == "true";
            checkBoxCQs.Checked = show_cqs == "true";
            checkBoxBeacons.Checked = show_beacons == "true";
            checkBoxBroadcasts.Checked = show_broadcasts == "true";
            checkBoxRelays.Checked = show_relays == "true";
            checkBoxConnection.Checked = show_connection == "true";
            checkBoxCqTagFilter.Checked = filter_cqs == "true";
            checkBoxBeaconTagFilter.Checked = filter_beacons == "true";
            checkBoxBroadcastTagFilter.Checked = filter_broadcasts == "true";
            checkBoxVmailTagFilter.Checked = filter_vmails == "true";
            // These are set directly because assigning Checked an unchanged value raises no
            // CheckedChanged event.
            checkBoxCqTagFilter.Enabled = checkBoxCQs.Checked;
            checkBoxBeaconTagFilter.Enabled = checkBoxBeacons.Checked;
            checkBoxBroadcastTagFilter.Enabled = checkBoxBroadcasts.Checked;
            checkBoxVmailTagFilter.Enabled = checkBoxVmails.Checked;
        }

        private void ButtonVaracPath_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) != DialogResult.OK)
                return;
            Console.WriteLine(openFileDialog1.FileName);
            // Removes the last 9 characters, the length of "VarAC.exe", which is the only file
            // name the dialog filter accepts. For example, "C:\VarAC\VarAC.exe" becomes
            // "C:\VarAC\", with the trailing backslash kept.
            textBoxVaracPath.Text = openFileDialog1.FileName[..^9];
        }

        private void ButtonValidateToken_Click(object sender, EventArgs e)
        {
            // Stops here so that FrmTelegram is never opened without a token.
            if (String.IsNullOrEmpty(textBoxBotToken.Text))
            {
                MessageBox.Show("Bot Token cannot be empty", "Bot Configuration", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // The using declaration disposes the dialog when this method returns, after its
            // results have been read.
            using var frm = new FrmTelegram();
            frm.BotToken = textBoxBotToken.Text;
            frm.PinCode = Utils.GeneratePIN();
            frm.ShowDialog();
            // On any result other than OK, the previous bot name, user ID and icon state are left
            // unchanged.
            if (frm.DialogResult == DialogResult.OK)
            {
                textBoxBotName.Text = frm.BotName;
                textBoxUserId.Text = frm.UserID;
                pictureBox1.Visible = true;
            }
        }

        /// <summary>
        /// A disabled filter box keeps its Checked value, and Save still stores it.
        /// </summary>
        private void CheckBoxVmails_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxVmailTagFilter.Enabled = checkBoxVmails.Checked;
        }

        private void CheckBoxCQs_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxCqTagFilter.Enabled = checkBoxCQs.Checked;
        }

        private void CheckBoxBeacons_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxBeaconTagFilter.Enabled = checkBoxBeacons.Checked;
        }

        private void CheckBoxBroadcasts_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxBroadcastTagFilter.Enabled = checkBoxBroadcasts.Checked;
        }
    }
}
