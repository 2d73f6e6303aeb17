/*
 * Dialog that shows a message above an exception's text, with a link that expands or collapses the
 * exception box. The constructor stores the message and exception and calls UpdateControls, which
 * fills the labels and, starting collapsed, records the current size and shrinks the window to its
 * minimum. Each click on the link flips showException and calls UpdateControls again, which
 * switches between the stored full size and the minimum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OpsMgr.Tools.SecureReference
{
    public class SecureReferenceExceptionForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TextBox textBoxException;
        private System.Windows.Forms.LinkLabel linkLabelShowHide;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelInfo;
        /// <summary>
        /// Starts false, so the dialog opens with the exception text hidden.
        /// </summary>
        private bool showException = false;
        private string message = null;
        private System.Exception exception = null;
        /// <summary>
        /// Expanded size saved while collapsing and restored when the exception is shown again.
        /// </summary>
        private Size backupSize;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureReferenceExceptionForm));
            pictureBoxIcon = new System.Windows.Forms.PictureBox();
            labelMessage = new System.Windows.Forms.Label();
            buttonClose = new System.Windows.Forms.Button();
            textBoxException = new System.Windows.Forms.TextBox();
            linkLabelShowHide = new System.Windows.Forms.LinkLabel();
            panelHeader = new System.Windows.Forms.Panel();
            labelInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)pictureBoxIcon).BeginInit();
            panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            resources.ApplyResources(pictureBoxIcon, "pictureBoxIcon");
            pictureBoxIcon.Name = "pictureBoxIcon";
            pictureBoxIcon.TabStop = false;
            // 
            // labelMessage
            // 
            resources.ApplyResources(labelMessage, "labelMessage");
            labelMessage.AutoEllipsis = true;
            labelMessage.Name = "labelMessage";
            // 
            // buttonClose
            // 
            resources.ApplyResources(buttonClose, "buttonClose");
            buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonClose.Name = "buttonClose";
            buttonClose.UseVisualStyleBackColor = true;
            // 
            // textBoxException
            // 
            resources.ApplyResources(textBoxException, "textBoxException");
            textBoxException.Name = "textBoxException";
            textBoxException.ReadOnly = true;
            // 
            // linkLabelShowHide
            // 
            resources.ApplyResources(linkLabelShowHide, "linkLabelShowHide");
            linkLabelShowHide.Name = "linkLabelShowHide";
            linkLabelShowHide.TabStop = true;
            linkLabelShowHide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(LinkLabelShowHide_LinkClicked);
            // 
            // panelHeader
            // 
            resources.ApplyResources(panelHeader, "panelHeader");
            panelHeader.BackColor = System.Drawing.Color.White;
            panelHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelHeader.Controls.Add(this.pictureBoxIcon);
            panelHeader.Controls.Add(this.labelMessage);
            panelHeader.Name = "panelHeader";
            // 
            // labelInfo
            // 
            resources.ApplyResources(labelInfo, "labelInfo");
            labelInfo.Name = "labelInfo";
            // 
            // SecureReferenceExceptionForm
            // 
            this.AcceptButton = this.buttonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.textBoxException);
            this.Controls.Add(this.linkLabelShowHide);
            this.Controls.Add(this.buttonClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecureReferenceExceptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(pictureBoxIcon)).EndInit();
            panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Constructor: takes a human-readable string and an exception.
        /// </summary>
        public SecureReferenceExceptionForm(string messageParam, System.Exception ex)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Initialize controls
            //
            Text = OpsMgr.Tools.SecureReference.Properties.Resources.ErrorMessageBoxTitle;
            pictureBoxIcon.Image = OpsMgr.Tools.SecureReference.Properties.Resources.RedX;
            this.exception = ex;
            this.message = messageParam;
            Icon = OpsMgr.Tools.SecureReference.Properties.Resources.App;

            //
            // update visual state
            //
            this.UpdateControls();
        }


        /// <summary>
        /// Update visible elements based on the state of the 
        /// members.
        /// </summary>
        private void UpdateControls()
        {
            if (null != message)
            {
                this.labelMessage.Text = message;
            }

            // Set exception text
            if (null != exception)
            {
                // The full ToString output, including the stack trace, goes in the read-only box.
                this.textBoxException.Text = exception.ToString();
            }

            if (this.showException)
            {
                linkLabelShowHide.Text = OpsMgr.Tools.SecureReference.Properties.Resources.HideExceptionLinkLabel;
                // MaximumSize is raised before Size is set; in the other order the new size would
                // still be clamped to the collapsed maximum.
                this.MaximumSize = backupSize;
                Size = backupSize;
            }
            else
            {
                linkLabelShowHide.Text = OpsMgr.Tools.SecureReference.Properties.Resources.ShowExceptionLinkLabel;
                // Captures the expanded size before shrinking; on the first call this is the size
                // the form has right after InitializeComponent.
                backupSize = Size;
                Size = MinimumSize;
                // Pinning the maximum to the minimum stops the collapsed dialog from being resized
                // larger.
                this.MaximumSize = MinimumSize;
            }

            textBoxException.Visible = this.showException;
        }

        /// <summary>
        /// Catches the show/hide link
        /// </summary>
        private void LinkLabelShowHide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Each click toggles between the two states; UpdateControls does all resizing and
            // relabelling.
            this.showException = !this.showException;
            this.UpdateControls();
        }
    }
}
