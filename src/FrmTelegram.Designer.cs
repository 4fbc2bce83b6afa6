using System.Drawing;
using System.Windows.Forms;

namespace VARAC_Bot
{
    partial class FrmTelegram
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
            labelInstructions = new Label();
            labelPin = new Label();
            buttonCancel = new Button();
            SuspendLayout();
            // 
            // labelInstructions
            // 
            labelInstructions.Location = new System.Drawing.Point(12, 9);
            labelInstructions.Name = "labelInstructions";
            labelInstructions.Size = new System.Drawing.Size(360, 40);
            labelInstructions.TabIndex = 0;
            labelInstructions.Text = "Connecting to Telegram...";
            labelInstructions.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelPin
            // 
            labelPin.Font = new Font("Segoe UI", 24F, FontStyle.Bold);
            labelPin.Location = new System.Drawing.Point(12, 49);
            labelPin.Name = "labelPin";
            labelPin.Size = new System.Drawing.Size(360, 50);
            labelPin.TabIndex = 1;
            labelPin.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new System.Drawing.Point(297, 107);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 27);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FrmTelegram
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(384, 143);
            Controls.Add(buttonCancel);
            Controls.Add(labelPin);
            Controls.Add(labelInstructions);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmTelegram";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Telegram Validation";
            Load += FrmTelegram_Load;
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelInstructions;
        private System.Windows.Forms.Label labelPin;
        private System.Windows.Forms.Button buttonCancel;
    }
}
