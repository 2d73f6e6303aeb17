/*
 * Wraps the designer-built dialog and exposes its two checkbox states through getters; OK and
 * Cancel just close it with their DialogResult.
 */
using System;
using System.Windows.Forms;

namespace OpsMgr.Tools.SecureReference
{
    public partial class SecureReferenceRefreshNotification : Form
    {
        public SecureReferenceRefreshNotification()
        {
            InitializeComponent();
        }

        public bool GetNotificationFlag()
        {
            // Unchecked by default.
            return checkBoxDisplayNotification.Checked;
        }

        public bool GetRemoveFlag()
        {
            // Checked by default.
            return checkBoxAuto.Checked;
        }

        private void SecureReferenceRefreshNotification_Shown(object sender, EventArgs e)
        {
            // Focus OK once the dialog appears, so pressing Enter accepts it.
            buttonNotifOK.Select();
        }
    }
}
