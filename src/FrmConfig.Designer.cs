using System.Drawing;
using System.Windows.Forms;
using VARAC_Bot.Properties;

namespace VARAC_Bot
{
    partial class FrmConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfig));
            groupBox1 = new GroupBox();
            buttonVaracPath = new Button();
            textBoxVaracPath = new TextBox();
            toolTip1 = new ToolTip(components);
            textBoxBotToken = new TextBox();
            pictureBox1 = new PictureBox();
            buttonValidateToken = new Button();
            groupBox2 = new GroupBox();
            textBoxUserId = new TextBox();
            textBoxBotName = new TextBox();
            label2 = new Label();
            label1 = new Label();
            buttonSave = new Button();
            openFileDialog1 = new OpenFileDialog();
            groupBox3 = new GroupBox();
            checkBoxConnection = new CheckBox();
            checkBoxRelays = new CheckBox();
            checkBoxBroadcasts = new CheckBox();
            checkBoxBeacons = new CheckBox();
            checkBoxCQs = new CheckBox();
            checkBoxVmails = new CheckBox();
            groupBox4 = new GroupBox();
            checkBoxVmailTagFilter = new CheckBox();
            label4 = new Label();
            checkBoxBroadcastTagFilter = new CheckBox();
            checkBoxBeaconTagFilter = new CheckBox();
            checkBoxCqTagFilter = new CheckBox();
            label3 = new Label();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(buttonVaracPath);
            groupBox1.Controls.Add(textBoxVaracPath);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(519, 61);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "VarAC Path";
            // 
            // buttonVaracPath
            // 
            buttonVaracPath.Image = Resources._326647_folder_icon;
            buttonVaracPath.Location = new System.Drawing.Point(483, 21);
            buttonVaracPath.Name = "buttonVaracPath";
            buttonVaracPath.Size = new System.Drawing.Size(30, 25);
            buttonVaracPath.TabIndex = 0;
            toolTip1.SetToolTip(buttonVaracPath, "Browse the VarAC Instalation");
            buttonVaracPath.UseVisualStyleBackColor = true;
            buttonVaracPath.Click += ButtonVaracPath_Click;
            // 
            // textBoxVaracPath
            // 
            textBoxVaracPath.Location = new System.Drawing.Point(6, 21);
            textBoxVaracPath.Name = "textBoxVaracPath";
            textBoxVaracPath.Size = new System.Drawing.Size(471, 23);
            textBoxVaracPath.TabIndex = 1;
            toolTip1.SetToolTip(textBoxVaracPath, "Click on the folder button to choose VarAC Installation");
            toolTip1.IsBalloon = true;
            // 
            // textBoxBotToken
            // 
            textBoxBotToken.Location = new System.Drawing.Point(6, 22);
            textBoxBotToken.Name = "textBoxBotToken";
            textBoxBotToken.Size = new System.Drawing.Size(471, 23);
            textBoxBotToken.TabIndex = 2;
            toolTip1.SetToolTip(textBoxBotToken, "Paste here the token of Bot and click on Validate button");
            // 
            // pictureBox1
            // 
            pictureBox1.Image = Resources._9054693_bx_message_check_icon;
            pictureBox1.Location = new System.Drawing.Point(454, 61);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(48, 48);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            toolTip1.SetToolTip(pictureBox1, "Your Bot is connected to Telegram");
            pictureBox1.Visible = false;
            // 
            // buttonValidateToken
            // 
            buttonValidateToken.Image = Resources._326561_box_check_icon;
            buttonValidateToken.Location = new System.Drawing.Point(483, 22);
            buttonValidateToken.Name = "buttonValidateToken";
            buttonValidateToken.Size = new System.Drawing.Size(30, 25);
            buttonValidateToken.TabIndex = 3;
            toolTip1.SetToolTip(buttonValidateToken, "Validate Telegram Token");
            buttonValidateToken.UseVisualStyleBackColor = true;
            buttonValidateToken.Click += ButtonValidateToken_Click;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(pictureBox1);
            groupBox2.Controls.Add(textBoxUserId);
            groupBox2.Controls.Add(textBoxBotName);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Controls.Add(buttonValidateToken);
            groupBox2.Controls.Add(textBoxBotToken);
            groupBox2.Location = new System.Drawing.Point(12, 79);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(519, 121);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Telegram Configuration";
            // 
            // textBoxUserId
            // 
            textBoxUserId.Enabled = false;
            textBoxUserId.Location = new System.Drawing.Point(226, 79);
            textBoxUserId.Name = "textBoxUserId";
            textBoxUserId.Size = new System.Drawing.Size(198, 23);
            textBoxUserId.TabIndex = 7;
            // 
            // textBoxBotName
            // 
            textBoxBotName.Enabled = false;
            textBoxBotName.Location = new System.Drawing.Point(6, 79);
            textBoxBotName.Name = "textBoxBotName";
            textBoxBotName.Size = new System.Drawing.Size(198, 23);
            textBoxBotName.TabIndex = 6;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(226, 61);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(41, 15);
            label2.TabIndex = 5;
            label2.Text = "UserID";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(6, 61);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(60, 15);
            label1.TabIndex = 4;
            label1.Text = "Bot Name";
            // 
            // buttonSave
            // 
            buttonSave.Location = new System.Drawing.Point(456, 401);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new System.Drawing.Size(75, 23);
            buttonSave.TabIndex = 2;
            buttonSave.Text = "Save";
            buttonSave.UseVisualStyleBackColor = true;
            buttonSave.Click += ButtonSave_Click;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "VarAC.exe";
            openFileDialog1.Filter = "VarAC File (VarAC.exe)|VarAC.exe";
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Title = "Choose the VarAC executable file";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(checkBoxConnection);
            groupBox3.Controls.Add(checkBoxRelays);
            groupBox3.Controls.Add(checkBoxBroadcasts);
            groupBox3.Controls.Add(checkBoxBeacons);
            groupBox3.Controls.Add(checkBoxCQs);
            groupBox3.Controls.Add(checkBoxVmails);
            groupBox3.Location = new System.Drawing.Point(12, 206);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(519, 81);
            groupBox3.TabIndex = 3;
            groupBox3.TabStop = false;
            groupBox3.Text = "Active Notifications";
            // 
            // checkBoxConnection
            // 
            checkBoxConnection.AutoSize = true;
            checkBoxConnection.Checked = true;
            checkBoxConnection.CheckState = CheckState.Checked;
            checkBoxConnection.Location = new System.Drawing.Point(38, 47);
            checkBoxConnection.Name = "checkBoxConnection";
            checkBoxConnection.Size = new System.Drawing.Size(212, 19);
            checkBoxConnection.TabIndex = 5;
            checkBoxConnection.Text = "Connection / Disconnection Events";
            checkBoxConnection.UseVisualStyleBackColor = true;
            // 
            // checkBoxRelays
            // 
            checkBoxRelays.AutoSize = true;
            checkBoxRelays.Checked = true;
            checkBoxRelays.CheckState = CheckState.Checked;
            checkBoxRelays.Location = new System.Drawing.Point(418, 22);
            checkBoxRelays.Name = "checkBoxRelays";
            checkBoxRelays.Size = new System.Drawing.Size(59, 19);
            checkBoxRelays.TabIndex = 4;
            checkBoxRelays.Text = "Relays";
            checkBoxRelays.UseVisualStyleBackColor = true;
            // 
            // checkBoxBroadcasts
            // 
            checkBoxBroadcasts.AutoSize = true;
            checkBoxBroadcasts.Checked = true;
            checkBoxBroadcasts.CheckState = CheckState.Checked;
            checkBoxBroadcasts.Location = new System.Drawing.Point(304, 22);
            checkBoxBroadcasts.Name = "checkBoxBroadcasts";
            checkBoxBroadcasts.Size = new System.Drawing.Size(83, 19);
            checkBoxBroadcasts.TabIndex = 3;
            checkBoxBroadcasts.Text = "Broadcasts";
            checkBoxBroadcasts.UseVisualStyleBackColor = true;
            checkBoxBroadcasts.CheckedChanged += CheckBoxBroadcasts_CheckedChanged;
            // 
            // checkBoxBeacons
            // 
            checkBoxBeacons.AutoSize = true;
            checkBoxBeacons.Checked = true;
            checkBoxBeacons.CheckState = CheckState.Checked;
            checkBoxBeacons.Location = new System.Drawing.Point(207, 22);
            checkBoxBeacons.Name = "checkBoxBeacons";
            checkBoxBeacons.Size = new System.Drawing.Size(70, 19);
            checkBoxBeacons.TabIndex = 2;
            checkBoxBeacons.Text = "Beacons";
            checkBoxBeacons.UseVisualStyleBackColor = true;
            checkBoxBeacons.CheckedChanged += CheckBoxBeacons_CheckedChanged;
            // 
            // checkBoxCQs
            // 
            checkBoxCQs.AutoSize = true;
            checkBoxCQs.Checked = true;
            checkBoxCQs.CheckState = CheckState.Checked;
            checkBoxCQs.Location = new System.Drawing.Point(131, 22);
            checkBoxCQs.Name = "checkBoxCQs";
            checkBoxCQs.Size = new System.Drawing.Size(48, 19);
            checkBoxCQs.TabIndex = 1;
            checkBoxCQs.Text = "CQs";
            checkBoxCQs.UseVisualStyleBackColor = true;
            checkBoxCQs.CheckedChanged += CheckBoxCQs_CheckedChanged;
            // 
            // checkBoxVmails
            // 
            checkBoxVmails.AutoSize = true;
            checkBoxVmails.Checked = true;
            checkBoxVmails.CheckState = CheckState.Checked;
            checkBoxVmails.Location = new System.Drawing.Point(38, 22);
            checkBoxVmails.Name = "checkBoxVmails";
            checkBoxVmails.Size = new System.Drawing.Size(61, 19);
            checkBoxVmails.TabIndex = 0;
            checkBoxVmails.Text = "VMails";
            checkBoxVmails.UseVisualStyleBackColor = true;
            checkBoxVmails.CheckedChanged += CheckBoxVmails_CheckedChanged;
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(checkBoxVmailTagFilter);
            groupBox4.Controls.Add(label4);
            groupBox4.Controls.Add(checkBoxBroadcastTagFilter);
            groupBox4.Controls.Add(checkBoxBeaconTagFilter);
            groupBox4.Controls.Add(checkBoxCqTagFilter);
            groupBox4.Controls.Add(label3);
            groupBox4.Location = new System.Drawing.Point(12, 294);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(519, 100);
            groupBox4.TabIndex = 4;
            groupBox4.TabStop = false;
            groupBox4.Text = "Notifications Filter";
            // 
            // checkBoxVmailTagFilter
            // 
            checkBoxVmailTagFilter.AutoSize = true;
            checkBoxVmailTagFilter.Location = new System.Drawing.Point(371, 18);
            checkBoxVmailTagFilter.Name = "checkBoxVmailTagFilter";
            checkBoxVmailTagFilter.Size = new System.Drawing.Size(131, 19);
            checkBoxVmailTagFilter.TabIndex = 6;
            checkBoxVmailTagFilter.Text = "VMail (Data Stream)";
            checkBoxVmailTagFilter.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.Image = Resources._3669173_help_ic_icon;
            label4.ImageAlign = ContentAlignment.MiddleLeft;
            label4.Location = new System.Drawing.Point(57, 38);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(418, 57);
            label4.TabIndex = 5;
            label4.Text = "When enabled, the bot will send notifications only if it match with \r\n Alerts Tag Configuration on VarAC.\r\nWhen disabled, the bot will send all notifications.";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // checkBoxBroadcastTagFilter
            // 
            checkBoxBroadcastTagFilter.AutoSize = true;
            checkBoxBroadcastTagFilter.Location = new System.Drawing.Point(270, 18);
            checkBoxBroadcastTagFilter.Name = "checkBoxBroadcastTagFilter";
            checkBoxBroadcastTagFilter.Size = new System.Drawing.Size(83, 19);
            checkBoxBroadcastTagFilter.TabIndex = 4;
            checkBoxBroadcastTagFilter.Text = "Broadcasts";
            checkBoxBroadcastTagFilter.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeaconTagFilter
            // 
            checkBoxBeaconTagFilter.AutoSize = true;
            checkBoxBeaconTagFilter.Location = new System.Drawing.Point(188, 18);
            checkBoxBeaconTagFilter.Name = "checkBoxBeaconTagFilter";
            checkBoxBeaconTagFilter.Size = new System.Drawing.Size(70, 19);
            checkBoxBeaconTagFilter.TabIndex = 3;
            checkBoxBeaconTagFilter.Text = "Beacons";
            checkBoxBeaconTagFilter.UseVisualStyleBackColor = true;
            // 
            // checkBoxCqTagFilter
            // 
            checkBoxCqTagFilter.AutoSize = true;
            checkBoxCqTagFilter.Location = new System.Drawing.Point(131, 18);
            checkBoxCqTagFilter.Name = "checkBoxCqTagFilter";
            checkBoxCqTagFilter.Size = new System.Drawing.Size(43, 19);
            checkBoxCqTagFilter.TabIndex = 2;
            checkBoxCqTagFilter.Text = "CQ";
            checkBoxCqTagFilter.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(38, 19);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(74, 15);
            label3.TabIndex = 1;
            label3.Text = "Use filter for:";
            // 
            // FrmConfig
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(543, 432);
            Controls.Add(groupBox4);
            Controls.Add(groupBox3);
            Controls.Add(buttonSave);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmConfig";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Bot Configuration";
            Load += FrmConfig_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonVaracPath;
        private System.Windows.Forms.TextBox textBoxVaracPath;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonValidateToken;
        private System.Windows.Forms.TextBox textBoxBotToken;
        private System.Windows.Forms.TextBox textBoxUserId;
        private System.Windows.Forms.TextBox textBoxBotName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox checkBoxBroadcasts;
        private System.Windows.Forms.CheckBox checkBoxBeacons;
        private System.Windows.Forms.CheckBox checkBoxCQs;
        private System.Windows.Forms.CheckBox checkBoxVmails;
        private System.Windows.Forms.CheckBox checkBoxRelays;
        private System.Windows.Forms.CheckBox checkBoxConnection;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox checkBoxBeaconTagFilter;
        private System.Windows.Forms.CheckBox checkBoxCqTagFilter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBoxBroadcastTagFilter;
        private System.Windows.Forms.CheckBox checkBoxVmailTagFilter;
    }
}
