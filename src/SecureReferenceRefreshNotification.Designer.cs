namespace OpsMgr.Tools.SecureReference
{
    partial class SecureReferenceRefreshNotification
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureReferenceRefreshNotification));
            this.buttonNotifOK = new System.Windows.Forms.Button();
            this.buttonNotifCancel = new System.Windows.Forms.Button();
            this.textBoxRefreshNotification = new System.Windows.Forms.TextBox();
            this.checkBoxAuto = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayNotification = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonNotifOK
            // 
            this.buttonNotifOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNotifOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonNotifOK.Location = new System.Drawing.Point(516, 207);
            this.buttonNotifOK.Name = "buttonNotifOK";
            this.buttonNotifOK.Size = new System.Drawing.Size(75, 23);
            this.buttonNotifOK.TabIndex = 0;
            this.buttonNotifOK.Text = "&OK";
            this.buttonNotifOK.UseVisualStyleBackColor = true;
            // 
            // buttonNotifCancel
            // 
            this.buttonNotifCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNotifCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonNotifCancel.Location = new System.Drawing.Point(597, 207);
            this.buttonNotifCancel.Name = "buttonNotifCancel";
            this.buttonNotifCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonNotifCancel.TabIndex = 1;
            this.buttonNotifCancel.Text = "&Cancel";
            this.buttonNotifCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxRefreshNotification
            // 
            this.textBoxRefreshNotification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxRefreshNotification.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxRefreshNotification.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxRefreshNotification.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxRefreshNotification.Location = new System.Drawing.Point(12, 16);
            this.textBoxRefreshNotification.Multiline = true;
            this.textBoxRefreshNotification.Name = "textBoxRefreshNotification";
            this.textBoxRefreshNotification.ReadOnly = true;
            this.textBoxRefreshNotification.Size = new System.Drawing.Size(660, 168);
            this.textBoxRefreshNotification.TabIndex = 2;
            this.textBoxRefreshNotification.Text = resources.GetString("textBoxRefreshNotification.Text");
            // 
            // checkBoxAuto
            // 
            this.checkBoxAuto.AutoSize = true;
            this.checkBoxAuto.Checked = true;
            this.checkBoxAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAuto.Location = new System.Drawing.Point(12, 190);
            this.checkBoxAuto.Name = "checkBoxAuto";
            this.checkBoxAuto.Size = new System.Drawing.Size(252, 17);
            this.checkBoxAuto.TabIndex = 3;
            this.checkBoxAuto.Text = "&Perform removal of duplicate alerts automatically";
            this.checkBoxAuto.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisplayNotification
            // 
            this.checkBoxDisplayNotification.AutoSize = true;
            this.checkBoxDisplayNotification.Location = new System.Drawing.Point(12, 213);
            this.checkBoxDisplayNotification.Name = "checkBoxDisplayNotification";
            this.checkBoxDisplayNotification.Size = new System.Drawing.Size(162, 17);
            this.checkBoxDisplayNotification.TabIndex = 4;
            this.checkBoxDisplayNotification.Text = "&Display this notification again";
            this.checkBoxDisplayNotification.UseVisualStyleBackColor = true;
            // 
            // SecureReferenceRefreshNotification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 247);
            this.Controls.Add(this.checkBoxDisplayNotification);
            this.Controls.Add(this.checkBoxAuto);
            this.Controls.Add(this.textBoxRefreshNotification);
            this.Controls.Add(this.buttonNotifCancel);
            this.Controls.Add(this.buttonNotifOK);
            this.MinimumSize = new System.Drawing.Size(700, 285);
            this.Name = "SecureReferenceRefreshNotification";
            this.Text = "Refresh notification";
            this.Shown += new System.EventHandler(this.SecureReferenceRefreshNotification_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonNotifOK;
        private System.Windows.Forms.Button buttonNotifCancel;
        private System.Windows.Forms.TextBox textBoxRefreshNotification;
        private System.Windows.Forms.CheckBox checkBoxAuto;
        private System.Windows.Forms.CheckBox checkBoxDisplayNotification;
    }
}
