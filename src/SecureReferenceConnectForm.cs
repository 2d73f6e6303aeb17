using System;
using System.Xml;
using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OpsMgr.Tools.SecureReference.Properties;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using System.Security;

namespace OpsMgr.Tools.SecureReference
{
    public class SecureReferenceConnectForm : Form
    {
        #region Members

        private IContainer components;
        private Label labelServer;
        private TextBox textBoxServerName;
        private TextBox textBoxPassword;
        private TextBox textBoxDomain;
        private TextBox textBoxUser;
        private Button buttonConnect;
        private Button buttonCancel;
        private GroupBox groupBoxCredentials;
        private Label labelDomain;
        private Label labelPassword;
        private Label labelUser;
        private CheckBox checkBoxUseCredentials;
        /// <summary>
        /// Stays null until ManagementGroup.Connect returns a connection; each attempt where
        /// Connect returns overwrites it.
        /// </summary>
        private ManagementGroup mg;

        //
        // This will be used to recognize the user to login as domain user, local domain user, or local user
        //
        private const char FirstCredentialSplitter = '@';
        /// <summary>
        /// The '@' split is tried first and the '\' split only when it fails. In corp\alice@x the
        /// '@' wins, giving user corp\alice and domain x.
        /// </summary>
        private const char SecondCredentialSplitter = '\\';

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecureReferenceConnectForm));
            this.labelServer = new System.Windows.Forms.Label();
            this.textBoxServerName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxCredentials = new System.Windows.Forms.GroupBox();
            this.labelDomain = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.checkBoxUseCredentials = new System.Windows.Forms.CheckBox();
            this.groupBoxCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelServer
            // 
            resources.ApplyResources(this.labelServer, "labelServer");
            this.labelServer.Name = "labelServer";
            // 
            // textBoxServerName
            // 
            resources.ApplyResources(this.textBoxServerName, "textBoxServerName");
            this.textBoxServerName.Name = "textBoxServerName";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // textBoxDomain
            // 
            resources.ApplyResources(this.textBoxDomain, "textBoxDomain");
            this.textBoxDomain.Name = "textBoxDomain";
            // 
            // textBoxUser
            // 
            resources.ApplyResources(this.textBoxUser, "textBoxUser");
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.TextChanged += new System.EventHandler(this.TextBoxUser_TextChanged);
            // 
            // buttonConnect
            // 
            resources.ApplyResources(this.buttonConnect, "buttonConnect");
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.ButtonConnect_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // groupBoxCredentials
            // 
            resources.ApplyResources(this.groupBoxCredentials, "groupBoxCredentials");
            this.groupBoxCredentials.Controls.Add(this.labelDomain);
            this.groupBoxCredentials.Controls.Add(this.labelPassword);
            this.groupBoxCredentials.Controls.Add(this.textBoxDomain);
            this.groupBoxCredentials.Controls.Add(this.textBoxUser);
            this.groupBoxCredentials.Controls.Add(this.textBoxPassword);
            this.groupBoxCredentials.Controls.Add(this.labelUser);
            this.groupBoxCredentials.Controls.Add(this.checkBoxUseCredentials);
            this.groupBoxCredentials.Name = "groupBoxCredentials";
            this.groupBoxCredentials.TabStop = false;
            // 
            // labelDomain
            // 
            resources.ApplyResources(this.labelDomain, "labelDomain");
            this.labelDomain.Name = "labelDomain";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelUser
            // 
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.Name = "labelUser";
            // 
            // checkBoxUseCredentials
            // 
            resources.ApplyResources(this.checkBoxUseCredentials, "checkBoxUseCredentials");
            this.checkBoxUseCredentials.Name = "checkBoxUseCredentials";
            this.checkBoxUseCredentials.UseVisualStyleBackColor = true;
            this.checkBoxUseCredentials.CheckedChanged += new System.EventHandler(this.CheckBoxUseCredentials_CheckedChanged);
            // 
            // SecureReferenceConnectForm
            // 
            this.AcceptButton = this.buttonConnect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.textBoxServerName);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.groupBoxCredentials);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SecureReferenceConnectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.SecureReferenceConnectForm_Shown);
            this.groupBoxCredentials.ResumeLayout(false);
            this.groupBoxCredentials.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Overriden constructor.
        /// </summary>
        /// <param name="useLocalHost">use localhost or not</param>
        public SecureReferenceConnectForm(bool useLocalHost)
        {
            InitializeComponent();

            // Sets the starting server name; LoadLastConnection may replace it with the saved one
            // once the form is shown.
            if (useLocalHost)
            {
                textBoxServerName.Text = "localhost";
            }
            else
            {
                textBoxServerName.Text = Environment.MachineName;
            }

            textBoxServerName.SelectAll();
            textBoxServerName.Focus();
            this.Icon = Resources.App;

            // Sets the first enabled state before the form appears. It runs again from the Shown
            // handler after the saved values are loaded.
            UpdateControls();
        }

        /// <summary>
        /// The returned management group
        /// </summary>
        public ManagementGroup ManagementGroup
        {
            get
            {
                return mg;
            }
        }

        /// <summary>
        /// Connect worker
        /// </summary>
        public void ConnectWorker()
        {
            // Builds settings for the trimmed server name and, when the checkbox is on, adds user,
            // domain and password. Nothing is validated here, so a blank server name reaches
            // Connect unless the caller has run ValidateControls.
            ManagementGroupConnectionSettings mgSetting = new ManagementGroupConnectionSettings(
                    textBoxServerName.Text.Trim());
            if (checkBoxUseCredentials.Checked)
            {
                string user = textBoxUser.Text.Trim();
                string domain;
                string parsedUser;

                // A domain typed into the user box wins over the domain box: alice@corp and
                // corp\alice both give user alice and domain corp. Only a plain name such as alice
                // takes its domain from the domain box.
                if (ParseCredentials(user, out parsedUser, out domain))
                {
                    user = parsedUser;
                }
                else
                {
                    domain = textBoxDomain.Text.Trim();
                }

                SecureString pwd = new SecureString();

                // The password is sent as typed, leading and trailing spaces included.
                foreach (char ch in textBoxPassword.Text.ToCharArray())
                {
                    pwd.AppendChar(ch);
                }

                // After this the password cannot be changed, so the settings object receives a
                // fixed password.
                pwd.MakeReadOnly();

                mgSetting.Domain = domain;
                mgSetting.UserName = user;
                mgSetting.Password = pwd;
            }

            ConnectWorker(mgSetting);
        }

        /// <summary>
        /// Update control based on RADIO checkbox
        /// </summary>
        private void UpdateControls()
        {
            // The credential labels and boxes follow the checkbox. Turning it off disables them
            // without clearing their text, and SaveLastConnection still writes that text.
            bool enable = this.checkBoxUseCredentials.Checked;

            labelUser.Enabled = enable;
            labelPassword.Enabled = enable;
            labelDomain.Enabled = enable;
            textBoxUser.Enabled = enable;
            textBoxPassword.Enabled = enable;

            //
            // Domain is not valid if the output of "textBoxUser" contains splitter
            //
            string user, domain;
            textBoxDomain.Enabled = enable && !ParseCredentials(textBoxUser.Text.Trim(), out user, out domain);

            if (!textBoxServerName.Text.Equals(string.Empty) && (ActiveControl == null || ActiveControl == buttonCancel))
            {
                //
                //  If CancelButton has the focus, or gets it first as nothing has it yet, [enter] is
                //  handled by CancelButton...
                //  To avoid this issue, let ConnectButton get focus; elsewhere the focus stays,
                //  and [enter] goes to the AcceptButton (ConnectButton)
                //
                buttonConnect.Select();
            }
        }

        /// <summary>
        /// Validate the controls
        /// </summary>
        /// <param name="showErrors">If true, it will show error if failed; otherwise, don't show</param>
        /// <returns>true if succeeded; otherwise false</returns>
        private bool ValidateControls(bool showErrors)
        {
            // Only the server name is checked, and a blank or whitespace-only name fails. With
            // showErrors set, the method shows the message and puts focus back on the server box.
            if (textBoxServerName.Text.Trim().Length == 0)
            {
                if (showErrors)
                {
                    SecureReferenceCommon.DisplayErrorMessage(this, Resources.ErrorServerNameNotSpecified, null);
                    textBoxServerName.Focus();
                }
                
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Parse the Credentials
        /// </summary>
        /// <param name="data">full credentials, to userd@domain</param>
        /// <param name="user">user name in the output crential, could be null if failed</param>
        /// <param name="domain">domain name in the output crential, could be null if failed</param>
        /// <returns>true iff parsing succeeded</returns>
        private bool ParseCredentials(string data, out string user, out string domain)
        {
            // Both outputs start as null, so a failed parse leaves them null.
            user = null; domain = null;

            string[] parts = data.Split(FirstCredentialSplitter);

            // The split needs exactly two parts. alice@corp gives user alice and domain corp, and
            // alice@ gives user alice with an empty domain. a@b@c has three parts and falls
            // through to the backslash split.
            if (2 == parts.Length)
            {
                user = parts[0];
                domain = parts[1];

                return true;
            }


            // Here the domain comes first: corp\alice gives domain corp and user alice. An empty
            // or plain name yields one part, so the method returns false.
            parts = data.Split(SecondCredentialSplitter);

            if (2 == parts.Length)
            {
                user = parts[1];
                domain = parts[0];

                return true;
            }

            return false;
        }

        #region Last connection node definition

        /// <summary>
        /// The name is relative, so the file is read from and written to whatever the current
        /// directory is at that moment.
        /// </summary>
        private const string LastConnectDataFileName = "lastConnectData.xml";

        private const string RootNode = "Login";
        
        private const string ServerNameNode = "ServerName";
        private const string UseCredentialsNode = "UseCredentials";
        private const string UserNameNode = "UserName";
        private const string DomainNode = "Domain";
        
        /// <summary>
        /// Each path matches its child element under a Login element anywhere in the document, and
        /// SelectSingleNode takes the first match. The element names are the ones
        /// SaveLastConnection writes.
        /// </summary>
        private const string ServerNameXPath = "//" + RootNode + "/" + ServerNameNode;
        private const string UseCredentialsXPath = "//" + RootNode + "/" + UseCredentialsNode;
        private const string UserNameXPath = "//" + RootNode + "/" + UserNameNode;
        private const string DomainXPath = "//" + RootNode + "/" + DomainNode;
        
        #endregion

        /// <summary>
        /// Load the last connection status
        /// </summary>
        private void LoadLastConnection()
        {
            SecureReferenceCommon.ExceptionWraper(new EventHandler(
                delegate(Object o, EventArgs e)
                {
                    if (File.Exists(LastConnectDataFileName))
                    {
                        try
                        {
                            XmlDocument xd = new XmlDocument();
                            // With no resolver set, loading does not fetch external resources the
                            // file refers to.
                            xd.XmlResolver = null;
                            xd.Load(LastConnectDataFileName);

                            //
                            // Load ServerName
                            //
                            XmlNode xn = xd.SelectSingleNode(ServerNameXPath);
                            if (xn != null)
                            {
                                // Each field is applied only when its element exists, so a file
                                // missing some elements still restores the rest.
                                this.textBoxServerName.Text = xn.InnerText;
                                this.textBoxServerName.Focus();
                            }

                            //
                            // Load UseCredentials
                            //
                            xn = xd.SelectSingleNode(UseCredentialsXPath);
                            if (xn != null)
                            {
                                // Boolean.Parse accepts only true or false text. Anything else
                                // throws into the empty catch, and the user and domain below are
                                // then not loaded. Setting Checked raises CheckedChanged, which
                                // runs UpdateControls and may move the focus.
                                this.checkBoxUseCredentials.Checked = Boolean.Parse(xn.InnerText);
                            }

                            //
                            // Load Username
                            //
                            xn = xd.SelectSingleNode(UserNameXPath);
                            if (xn != null)
                            {
                                // Setting the text raises TextChanged, so UpdateControls runs
                                // again with the loaded user.
                                this.textBoxUser.Text = xn.InnerText;
                            }

                            //
                            // Load Domain
                            //
                            xn = xd.SelectSingleNode(DomainXPath);
                            if (xn != null)
                            {
                                this.textBoxDomain.Text = xn.InnerText;
                            }

                            // Password focus is set last so it overrides the focus given above to
                            // the server box or the user box.
                            if (this.checkBoxUseCredentials.Checked)
                            {
                                //
                                // Make password textbox focused
                                //
                                this.textBoxPassword.Focus();
                            }
                        }
                        catch
                        {

                        }
                    }

                    return;
                }), this, ManagementGroup);
        }
        
        /// <summary>
        /// Save the last connection status
        /// </summary>
        private void SaveLastConnection()
        {
            SecureReferenceCommon.ExceptionWraper(new EventHandler(
                delegate(Object o, EventArgs e)
                {
                    try
                    {
                        // Writes a Login element with ServerName, UseCredentials, UserName and
                        // Domain children, matching the paths the loader reads; the password is
                        // never written. Any failure, such as an unwritable directory, is
                        // swallowed after the connection has already been made.
                        XmlDocument xd = new XmlDocument();
                        
                        XmlNode rootNode = xd.CreateElement(RootNode);
                        
                        XmlNode node = xd.CreateElement(ServerNameNode);
                        XmlNode txtnode = xd.CreateTextNode(textBoxServerName.Text);
                        node.AppendChild(txtnode);
                        rootNode.AppendChild(node);

                        node = xd.CreateElement(UseCredentialsNode);
                        // The invariant culture gives True or False, which Boolean.Parse reads
                        // back in LoadLastConnection whatever the user's culture is.
                        txtnode = xd.CreateTextNode(checkBoxUseCredentials.Checked.ToString(CultureInfo.InvariantCulture));
                        node.AppendChild(txtnode);
                        rootNode.AppendChild(node);

                        node = xd.CreateElement(UserNameNode);
                        txtnode = xd.CreateTextNode(textBoxUser.Text);
                        node.AppendChild(txtnode);
                        rootNode.AppendChild(node);

                        node = xd.CreateElement(DomainNode);
                        txtnode = xd.CreateTextNode(textBoxDomain.Text);
                        node.AppendChild(txtnode);
                        rootNode.AppendChild(node);


                        xd.AppendChild(rootNode);
                        // Overwrites any earlier file, so only the most recent successful
                        // connection is remembered.
                        xd.Save(LastConnectDataFileName);
                    }
                    catch
                    {
                    }

                    return;
                }), this, ManagementGroup);
        }

        /// <summary>
        /// Cancel button click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. The button's own DialogResult
            // already does this, so the handler repeats it.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Connect button click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void ButtonConnect_Click(object sender, EventArgs e)
        {
            ButtonConnectHandler();
        }

        /// <summary>
        /// Use credentials checkbox changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void CheckBoxUseCredentials_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
            
            // Moves the typing focus to the user box when the credentials have just been turned
            // on.
            if (checkBoxUseCredentials.Enabled && textBoxUser.Enabled)
            {
                this.textBoxUser.Focus();
            }
        }

        /// <summary>
        /// User textbox text changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void TextBoxUser_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// When displayed, load the last connection status
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">empty</param>
        private void SecureReferenceConnectForm_Shown(object sender, EventArgs e)
        {
            // Loading runs before UpdateControls so the enabled states and focus reflect the
            // restored values.
            LoadLastConnection();
            UpdateControls();
        }

        /// <summary>
        /// Handle the connect button event
        /// </summary>
        private void ButtonConnectHandler()
        {
            // Cancel is disabled while the blocking connect runs. It is enabled again once the
            // wrapper call returns.
            buttonCancel.Enabled = false;

            SecureReferenceCommon.ExceptionWraper(new EventHandler(
                delegate(Object o, EventArgs e)
                {
                    if (!ValidateControls(true))
                    {
                        // Returning early leaves DialogResult unset, so the dialog stays open for
                        // correction.
                        return;
                    }

                    this.Cursor = Cursors.WaitCursor;
                    // Forces a repaint so the wait cursor shows before ConnectWorker blocks the UI
                    // thread.
                    this.Update();

                    ConnectWorker();

                    // This line is reached only when ConnectWorker did not throw; setting OK
                    // closes the dialog.
                    this.DialogResult = DialogResult.OK;

                    return;
                }), this, ManagementGroup, Resources.ErrorFailedToConnect, null);

            buttonCancel.Enabled = true;
        }

        /// <summary>
        /// Connect to server
        /// </summary>
        /// <param name="loadSettings">ManagementGroupConnectionSettings</param>
        private void ConnectWorker(ManagementGroupConnectionSettings loadSettings)
        {
            mg = ManagementGroup.Connect(loadSettings);

            // Settings are saved only when a connection was returned, so an attempt without one
            // leaves the previous file in place.
            if (mg != null)
            {
                SaveLastConnection();
            }
        }
    }
}
