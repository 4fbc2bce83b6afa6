/*
 * Validates a bot token and finds the user to write to. On load it asks Telegram for the bot's
 * username and shows the PIN. It then polls for updates once a second until a private message
 * whose trimmed text equals PinCode arrives, takes its sender's id as UserID and closes with OK.
 * If the token is refused, it shows an error and closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Telegram.Bot.Types.Enums;
using Telegram.BotAPI.AvailableMethods;
using Telegram.BotAPI.GettingUpdates;

namespace VARAC_Bot
{
    public partial class FrmTelegram : Form
    {
        /// <summary>
        /// The caller sets BotToken and PinCode before showing the dialog, because Load reads them,
        /// and reads BotName and UserID after it closes.
        /// </summary>
        public string BotToken { get; set; } = string.Empty;
        public string PinCode { get; set; } = string.Empty;
        public string BotName { get; set; } = string.Empty;
        public string UserID { get; set; } = string.Empty;

        /// <summary>
        /// Validates the bot token: the user sends the PIN to the bot in Telegram, and the sender
        /// of the first private message holding it becomes the user the bot writes to.
        /// </summary>
        public FrmTelegram()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Being async void lets each await hand control back to the dialog's message loop, so
        /// Cancel still works while a call is pending.
        /// </summary>
        private async void FrmTelegram_Load(object sender, EventArgs e)
        {
            global::Telegram.BotAPI.TelegramBotClient client;
            try
            {
                client = new global::Telegram.BotAPI.TelegramBotClient(BotToken);
                // GetMe blocks, so Task.Run keeps the UI thread free; a null username becomes
                // empty.
                BotName = (await Task.Run(() => client.GetMe())).Username ?? "";
            }
            catch (Exception ex)
            {
                Utils.Log("FrmTelegram.Load", ex.Message);
                MessageBox.Show($"Telegram refused the Bot Token: {ex.Message}", "Bot Configuration",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.Cancel;
                return;
            }

            labelInstructions.Text = $"Send this PIN to your bot @{BotName} in Telegram";
            labelPin.Text = PinCode;

            // Offset 0 asks for every update not yet confirmed; Visible turns false once the
            // dialog closes, ending the loop after the current wait.
            int offset = 0;
            // Polls until the PIN arrives or the dialog is closed with Cancel.
            while (Visible)
            {
                try
                {
                    foreach (var update in await Task.Run(() => client.GetUpdates(offset)))
                    {
                        // Advancing past each update, matching or not, confirms it, so update 7
                        // gives offset 8 and it is never returned again.
                        offset = update.Id + 1;
                        var message = update.Message;
                        // Updates without a message, messages from group chats and any other text
                        // are skipped; "  246810 " still matches PIN 246810.
                        if (message?.From != null && message.Chat.Type == ChatType.Private && message.Text?.Trim() == PinCode)
                        {
                            UserID = message.From.Id.ToString();
                            DialogResult = DialogResult.OK;
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed poll is only logged; the loop keeps trying.
                    Utils.Log("FrmTelegram.Load", ex.Message);
                }
                await Task.Delay(1000);
            }
        }
    }
}
