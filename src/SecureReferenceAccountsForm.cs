/*
 * Shows the RunAs accounts tied to an alert and lets the user choose where each account's
 * credentials go: to all managed computers, or to the approved list of computers. When the form is
 * shown, the alert's accounts are loaded into the accounts list through ListAccountView. Each
 * selection queries the management group for the approved health services and rebuilds the
 * Distribution page. That query also sets the alreadyDistributed and alreadyDistributedAll flags.
 * The Distribute or Ignore button then closes the form, and FormClosing uses those flags to ask
 * whether the alert should be resolved and to set the final DialogResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Monitoring.Security;
using Microsoft.EnterpriseManagement.Common;
using OpsMgr.Tools.SecureReference.Properties;

namespace OpsMgr.Tools.SecureReference
{
    // This class represents the form used to view the RunAs accounts associated with an alert
    // and to distribute their credentials to managed computers.
    internal class SecureReferenceAccountsForm : Form
    {
        /// <summary>
        /// Set only while UpdateControlsState runs. The Shown and account-selection handlers return
        /// early while it is true, so selection changes made by the code do not re-enter them. The
        /// radio button handlers do not check it.
        /// </summary>
        private bool stopUIEventProcessing;
        /// <summary>
        /// Set only after Distribute succeeds, so FormClosing asks its first resolve question only
        /// after credentials were actually sent.
        /// </summary>
        private bool hasDistributionChanged;
        /// <summary>
        /// True once the management group reports DistributeToAll for the shown account. It is
        /// cleared when an account with an approved computer list is shown.
        /// </summary>
        private bool alreadyDistributedAll;
        /// <summary>
        /// True when the alert's instance name matches an approved health service of the shown
        /// account. It is cleared when another list is built or when the All option is checked.
        /// </summary>
        private bool alreadyDistributed;
        /// <summary>
        /// Tells FormClosing whether the close came from the Ignore or Distribute button. Any other
        /// close skips the resolve prompts.
        /// </summary>
        private bool hasButtonClicked;

        /// <summary>
        /// Supplies the accounts, the instance name compared against health services, the
        /// management group passed to the exception wrapper, and the Distribute call.
        /// </summary>
        private SecureReferenceMonitoringAlert alert;

        /// <summary>
        /// Wraps listViewAccounts. It populates the list and decides which account ends up
        /// selected.
        /// </summary>
        private ListAccountView listAccountView;

        private IContainer components;
        private SplitContainer splitContainerAccounts;
        private TabControl tabControlAccounts;
        private TabPage tabPageDistribution;
        private ColumnHeader headerViewAccountsItem;
        private ColumnHeader headerViewAccountsDescription;
        private ColumnHeader headerViewAccountsType;
        private ColumnHeader headerViewAccountsEmpty;
        private RadioButton radioButtonSelect;
        private RadioButton radioButtonAll;
        private Label labelWarning;
        private Label labelComputers;
        private ListView listViewComputer;
        private Button buttonIgnore;
        private Button buttonDistribute;
        private ColumnHeader headerViewComputersItem;
        private ListView listViewAccounts;

        // Method: Constructor.
        // Description:
        // This code prepares the form and the helper that manages the accounts list view.
        // The processing then continues in the form-shown event handler and
        // the event handlers below that stop processing if the bool stopUIEventProcessing
        // is true. It is important to do the work in the form-shown event as some modifications to the
        // UI (e.g. selecting the first item in a List View) do not appear to take place
        // if the form is not shown.
        internal SecureReferenceAccountsForm(SecureReferenceMonitoringAlert alert)
        {
            InitializeComponent();
            this.alert = alert;
            // Built after InitializeComponent because it needs the listViewAccounts control that
            // call creates.
            this.listAccountView = new ListAccountView(this.listViewAccounts);
        }

        /// <summary>
        /// updateList asks ListAccountView to settle the selection. updateTab keeps the current tab
        /// page instead of falling back to page 0. All UI work runs inside
        /// SecureReferenceCommon.ExceptionWraper, which is given this form and the alert's
        /// management group.
        /// </summary>
        private void UpdateControlsState(bool updateList, bool updateTab)
        {
            ListViewItem previousItem = null;

            // We are capturing any UI events to avoid any re-enterancy while this code is executing
            this.stopUIEventProcessing = true;
            SecureReferenceCommon.ExceptionWraper(delegate { 
            ListAccountView.AccountNode selectedItem = null;
            // Only a single selected row counts; with MultiSelect off there is at most one.
            if (this.listViewAccounts.SelectedItems.Count == 1)
            {
                selectedItem = this.listViewAccounts.SelectedItems[0].Tag as ListAccountView.AccountNode;
            }
            if (updateList == true)
            {
                ListAccountView.AccountNode newSelectedItem = this.listAccountView.UpdateControlsState_ListAccountView(this, selectedItem);
                // If the helper settles on a different account, the Distribution page is rebuilt
                // for it and the tab update is forced.
                if (!newSelectedItem.Equals(selectedItem))
                {
                    selectedItem = newSelectedItem;
                    UpdateDistributionTab();
                    updateTab = true;
                }
            }

            if (updateTab == true)
            {
                // Jumping to page 0 and back restores the page only when an account is selected.
                // For example, with page 1 showing and no selection, the control stays on page 0.
                int currentPage = this.tabControlAccounts.SelectedIndex;
                this.tabControlAccounts.SelectedIndex = 0;
                if (selectedItem != null)
                {
                    this.tabControlAccounts.SelectedIndex = currentPage;
                    if (currentPage == 1/*secure index*/)
                    {
                    }
                }
            }
            else
            {
                this.tabControlAccounts.SelectedIndex = 0;
            }

            // Selected item, so tab control should be enabled
            bool tabsEnabled = (null != selectedItem);
            this.tabControlAccounts.Enabled = tabsEnabled;
            // Removing the Distribution page when nothing is selected leaves no account controls
            // to act on. ShowTabPage puts the page back at the end of the collection.
            if (!tabsEnabled)
            {
                HideTabPage(this.tabPageDistribution);
            }
            else
            {
                ShowTabPage(this.tabPageDistribution);
            }

            this.Cursor = Cursors.Default;
            },
            this, alert.GetManagementGroup());        
            // Clearing the flag here lets the Shown and selection handlers react to user input
            // again.
            this.stopUIEventProcessing = false;

            if (previousItem != null)
            {
                previousItem.Selected = true;
            }
        }

        /// <summary>
        /// Removing a page keeps the TabPage object, so ShowTabPage can add it back later. The
        /// Contains check makes repeated calls harmless.
        /// </summary>
        private void HideTabPage(TabPage tp)
        {
            if (this.tabControlAccounts.TabPages.Contains(tp))
            {
                this.tabControlAccounts.TabPages.Remove(tp);
            }
        }

        private void ShowTabPage(TabPage tp)
        {
            this.ShowTabPage(tp, this.tabControlAccounts.TabPages.Count);
        }

        /// <summary>
        /// Does nothing if the page is already present, so repeated calls neither duplicate nor
        /// move it.
        /// </summary>
        private void ShowTabPage(TabPage tp, int index)
        {
            if (this.tabControlAccounts.TabPages.Contains(tp))
            {
                return;
            }

            InsertTabPage(tp, index);
        }

        /// <summary>
        /// Valid indexes are 0 through TabCount. The page is appended and then swapped left until
        /// it reaches index. For example, with 3 pages and index 1, the new page goes to position
        /// 3, is swapped to 2, then to 1. When index equals the old count, no swap happens.
        /// </summary>
        private void InsertTabPage(TabPage tabpage, int index)
        {
            if (index < 0 || index > this.tabControlAccounts.TabCount)
            {
                throw new ArgumentException("Index out of Range.");
            }

            // Add the tab to the end and then swap it with its previous neighbor 
            // until it is in the correct sequence
            this.tabControlAccounts.TabPages.Add(tabpage);
            if (index < this.tabControlAccounts.TabCount - 1)
            {
                do
                {
                    this.SwapTabPages(tabpage, this.tabControlAccounts.TabPages[this.tabControlAccounts.TabPages.IndexOf(tabpage) - 1]);
                }
                while (this.tabControlAccounts.TabPages.IndexOf(tabpage) != index);
            }
        } 

        /// <summary>
        /// Both indexes are read before either assignment, so the second write still uses tp2's
        /// original position.
        /// </summary>
        private void SwapTabPages(TabPage tp1, TabPage tp2)
        {
            if (!this.tabControlAccounts.TabPages.Contains(tp1) ||
                !this.tabControlAccounts.TabPages.Contains(tp2))
            {
                throw new ArgumentException("TabPages must be in the " +
                                            "TabControls TabPageCollection.");
            }

            int Index1 = this.tabControlAccounts.TabPages.IndexOf(tp1);
            int Index2 = this.tabControlAccounts.TabPages.IndexOf(tp2);
            this.tabControlAccounts.TabPages[Index1] = tp2;
            this.tabControlAccounts.TabPages[Index2] = tp1;
        }


        // Displays list of accounts associated with the alert.
        private void SecureReferenceAccountsForm_Shown(object sender, EventArgs e)
        {
            // Exits if UpdateControlsState is running.
            if (this.stopUIEventProcessing == true)
            {
                return;
            }

            IList<MonitoringSecureData> accounts = this.alert.GetAccounts();
            // A null result closes the form and shows the UnableToInvestigate error. An empty list
            // is not null, so it is still populated.
            if (accounts == null)
            {
                SecureReferenceAccountsForm form = sender as SecureReferenceAccountsForm;

                // Close the form
                form.Hide();
                form.Close();
                SecureReferenceCommon.DisplayErrorMessage(form, Resources.UnableToInvestigate, null);
                return;
            }

            // This populates the list view
            this.listAccountView.ListAccountView_Populate(accounts);
            // updateList is true so ListAccountView can choose the first selection now that the
            // form is visible.
            this.UpdateControlsState(true, false);
        }


        // Method: Form Closing event.
        // Description:
        // This code is executed when the form is trying to close. If a button was
        // clicked it asks the user whether the alert should be resolved and sets
        // the DialogResult accordingly.
        private void SecureReferenceAccountsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing through the title bar, or after a failed distribution, ends as Ignore
            // without any prompts.
            if (this.hasButtonClicked == false)
            {
                this.DialogResult = DialogResult.Ignore;
                return;
            }

            // User agrees to alert resolution
            if (hasDistributionChanged == true)
            {
                MessageBoxOptions options = SecureReferenceCommon.GetEnforcedMessageBoxOptionsFromParent(this);
                DialogResult dialogResult = MessageBox.Show(this,
                    Resources.ShouldResolveAlert, Resources.ToolTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1, options);
                if (DialogResult.Yes == dialogResult)
                {
                    this.DialogResult = dialogResult;
                    return;
                }
            }

            // Alert already distributed for specified scope and user agrees to alert resolution
            if (alreadyDistributed == true)
            {
                MessageBoxOptions options = SecureReferenceCommon.GetEnforcedMessageBoxOptionsFromParent(this);
                DialogResult dialogResult = MessageBox.Show(this,
                    Resources.ShouldResolveAlertForDistributed, Resources.ToolTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1, options);
                if (DialogResult.Yes == dialogResult)
                {
                    this.DialogResult = dialogResult;
                    return;
                }
            }

            // Alert already distributed for entire group and user agrees to alert resolution
            if (alreadyDistributedAll == true)
            {
                MessageBoxOptions options = SecureReferenceCommon.GetEnforcedMessageBoxOptionsFromParent(this);
                DialogResult dialogResult = MessageBox.Show(this,
                    Resources.ShouldResolveAlertForAll, Resources.ToolTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1, options);
                if (DialogResult.Yes == dialogResult)
                {
                    this.DialogResult = dialogResult;
                    return;
                }
            }

            // User doesn't agrees to alert resolution
            this.DialogResult = DialogResult.OK;
        }

        private void listViewAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.stopUIEventProcessing == true)
            {
                return;
            }
            // A row without a Tag, or one for which the Distribution page cannot be built, is
            // deselected. Deselecting raises this handler again with nothing selected, which hides
            // the Distribution page.
            if (this.listViewAccounts.SelectedItems.Count > 0)
            {
                if (this.listViewAccounts.SelectedItems[0].Tag != null)
                {
                    if (this.UpdateDistributionTab())
                    {
                        UpdateControlsState(false, true);
                    }
                    else
                    {
                        this.listViewAccounts.HideSelection = true;
                        this.listViewAccounts.SelectedItems[0].Selected = false;
                    }
                }
                else
                {
                    this.listViewAccounts.HideSelection = true;
                    this.listViewAccounts.SelectedItems[0].Selected = false;
                }
            }
            else
            {
                // Nothing selected, so disable the tab control.
                UpdateControlsState(false, false);
            }
        }
        
        /// <summary>
        /// Only the newly checked button acts. Unchecking, which also happens when code checks
        /// radioButtonAll, is ignored here.
        /// </summary>
        private void radioButtonSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonSelect.Checked)
            {
                if (this.UpdateDistributionTab())
                {
                    UpdateControlsState(false, true);
                }
            }
        }

        private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing All drops the "already distributed" prompt and re-enables Distribute, even
            // if the alert's computer was in the approved list.
            if (this.radioButtonAll.Checked)
            {
                this.alreadyDistributed = false;
                this.buttonDistribute.Enabled = true;
            }
        }

        /// <summary>
        /// Returns false only when no single row with an AccountNode is selected. Strict accounts
        /// are forced to the All option with both radio buttons disabled and no Distribute button.
        /// </summary>
        private bool UpdateDistributionTab()
        {
            ListAccountView.AccountNode selectedItem = null;
            if (this.listViewAccounts.SelectedItems.Count == 1)
            {
                selectedItem = this.listViewAccounts.SelectedItems[0].Tag as ListAccountView.AccountNode;
            }

            if (selectedItem == null)
            {
                return false;
            }

            MonitoringSecureData account = selectedItem.Tag;
            // Distribution can't be changed in case of data type is "Strict Password".
            if (account.SecureDataType == MonitoringSecureDataType.Strict)
            {
                this.tabControlAccounts.Enabled = false;
                this.radioButtonAll.Checked = true;
                this.radioButtonAll.Enabled = false;
                this.radioButtonSelect.Enabled = false;
                this.labelWarning.Enabled = true;
                this.buttonDistribute.Visible = false;
                return true;
            }

            return this.UpdateDistributionControls(account);
        }

        /// <summary>
        /// Always returns true. If the result is null or is neither of the two handled values, the
        /// controls stay as the previously shown account left them.
        /// </summary>
        private bool UpdateDistributionControls(MonitoringSecureData account)
        {
            IApprovedHealthServicesForDistribution<PartialMonitoringObject> servicesForDistribution = null;
            ManagementGroup mg = account.ManagementGroup;
            // An attempted reconnect makes a dead connection fail during the query instead of
            // silently.
            if (!mg.IsConnected)
            {
                // Reconnect just in case, we will get an exception at least
                mg.Reconnect();
            }
            servicesForDistribution = mg.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>
                (account);

            if (servicesForDistribution != null)
            {
                if (servicesForDistribution.Result == ApprovedHealthServicesResults.DistributeToAll)
                {
                    // Checking All here also runs radioButtonAll_CheckedChanged whenever All was
                    // not already checked.
                    this.radioButtonAll.Checked = true;
                    this.labelWarning.Enabled = true;
                    this.buttonDistribute.Visible = false;
                    this.alreadyDistributedAll = true;
                }
                else if (servicesForDistribution.Result ==
                    ApprovedHealthServicesResults.DistributeToCertainList)
                {
                    // What an account shown before (all, strict or already distributed) hid,
                    // disabled or recorded is reset for this one.
                    this.buttonDistribute.Visible = true;
                    this.buttonDistribute.Enabled = true;
                    this.radioButtonAll.Enabled = true;
                    this.radioButtonSelect.Enabled = true;
                    this.alreadyDistributedAll = false;
                    this.alreadyDistributed = false;
                    this.listViewComputer.Items.Clear();
                    List<ListViewItem> items = new List<ListViewItem>();
                    foreach (PartialMonitoringObject pmo in servicesForDistribution.HealthServices)
                    {
                        ListViewItem item = new ListViewItem(pmo.DisplayName);
                        item.Tag = pmo;
                        items.Add(item);

                        // The match is an exact, case-sensitive string comparison of display
                        // names. For example, with approved computers A and B and instance name B,
                        // both are listed, alreadyDistributed becomes true, and Distribute is
                        // disabled.
                        if (pmo.DisplayName == this.alert.GetInstanceName())
                        {
                            this.alreadyDistributed = true;
                            this.buttonDistribute.Enabled = false;
                        }
                    }
                    // The list was cleared above, so an empty result leaves it empty.
                    if (items.Count != 0)
                    {
                        this.listViewComputer.Items.AddRange(items.ToArray());
                    }
                }
            }
            return true;
        }

        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            // FormClosing overwrites this Ignore result: it becomes Yes if a resolve prompt is
            // accepted and OK otherwise.
            hasButtonClicked = true;
            this.DialogResult = DialogResult.Ignore;
            this.Close();
        }

        private void buttonDistribute_Click(object sender, EventArgs e)
        {
            hasButtonClicked = true;
            // On success, FormClosing first asks ShouldResolveAlert. On failure, both flags are
            // cleared, so FormClosing replaces Cancel with Ignore.
            if (Distribute())
            {
                hasDistributionChanged = true;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                hasButtonClicked = false;
                hasDistributionChanged = false;
                this.DialogResult = DialogResult.Cancel;
            }
            this.Close();
        }

        /// <summary>
        /// Returns false when no account is selected or when neither option is checked. Otherwise
        /// it returns the result of alert.Distribute.
        /// </summary>
        private bool Distribute()
        {
            ListAccountView.AccountNode selectedItem = null;
            if (this.listViewAccounts.SelectedItems.Count == 1)
            {
                selectedItem = this.listViewAccounts.SelectedItems[0].Tag as ListAccountView.AccountNode;
            }

            if (selectedItem == null)
            {
                return false;
            }

            if (this.radioButtonSelect.Checked)
            {
                List<PartialMonitoringObject> list = new List<PartialMonitoringObject>();
                // Every tagged row in the computer list is sent, whether or not it is highlighted.
                foreach (ListViewItem item in this.listViewComputer.Items)
                {
                    if (item.Tag != null)
                    {
                        list.Add(item.Tag as PartialMonitoringObject);
                    }
                }

                return alert.Distribute(selectedItem.Tag,
                    SecureReferenceMonitoringAlert.DistributionType.Specified, list);
            }
            else if (this.radioButtonAll.Checked)
            {
                // No computer list is passed for the All option.
                return alert.Distribute(selectedItem.Tag, 
                    SecureReferenceMonitoringAlert.DistributionType.All,null);
            }
            return false;
        }

        /// <summary>
        /// Disposes the components container only when disposing and when it exists, then lets Form
        /// dispose its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a horizontal split with a fixed bottom panel: the accounts list is on top, 140
        /// pixels tall, and the tab control fills the bottom. The accounts list's first column has
        /// width 0, so the item text column is hidden and only the subitem columns show. The Select
        /// option starts checked and the warning label starts disabled. The Shown and FormClosing
        /// handlers are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainerAccounts = new SplitContainer();
            this.listViewAccounts = new ListView();
            this.headerViewAccountsEmpty = new ColumnHeader();
            this.headerViewAccountsItem = new ColumnHeader();
            this.headerViewAccountsDescription = new ColumnHeader();
            this.headerViewAccountsType = new ColumnHeader();
            this.tabControlAccounts = new TabControl();
            this.tabPageDistribution = new TabPage();
            this.buttonIgnore = new Button();
            this.buttonDistribute = new Button();
            this.labelComputers = new Label();
            this.listViewComputer = new ListView();
            this.headerViewComputersItem = new ColumnHeader();
            this.labelWarning = new Label();
            this.radioButtonSelect = new RadioButton();
            this.radioButtonAll = new RadioButton();
            this.splitContainerAccounts.Panel1.SuspendLayout();
            this.splitContainerAccounts.Panel2.SuspendLayout();
            this.splitContainerAccounts.SuspendLayout();
            this.tabControlAccounts.SuspendLayout();
            this.tabPageDistribution.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerAccounts
            // 
            this.splitContainerAccounts.Dock = DockStyle.Fill;
            this.splitContainerAccounts.FixedPanel = FixedPanel.Panel2;
            this.splitContainerAccounts.IsSplitterFixed = true;
            this.splitContainerAccounts.Location = new Point(0, 0);
            this.splitContainerAccounts.Name = "splitContainerAccounts";
            this.splitContainerAccounts.Orientation = Orientation.Horizontal;
            this.splitContainerAccounts.Panel1.Controls.Add(this.listViewAccounts);
            this.splitContainerAccounts.Panel2.Controls.Add(this.tabControlAccounts);
            this.splitContainerAccounts.Size = new Size(784, 564);
            this.splitContainerAccounts.SplitterDistance = 140;
            this.splitContainerAccounts.TabIndex = 0;
            // 
            // listViewAccounts
            // 
            this.listViewAccounts.BorderStyle = BorderStyle.None;
            this.listViewAccounts.Columns.AddRange(new ColumnHeader[] {
                this.headerViewAccountsEmpty,
                this.headerViewAccountsItem,
                this.headerViewAccountsDescription,
                this.headerViewAccountsType});
            this.listViewAccounts.Dock = DockStyle.Fill;
            this.listViewAccounts.FullRowSelect = true;
            this.listViewAccounts.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewAccounts.Location = new Point(0, 0);
            this.listViewAccounts.MultiSelect = false;
            this.listViewAccounts.Name = "listViewAccounts";
            this.listViewAccounts.Size = new Size(784, 140);
            this.listViewAccounts.TabIndex = 0;
            this.listViewAccounts.UseCompatibleStateImageBehavior = false;
            this.listViewAccounts.View = View.Details;
            this.listViewAccounts.SelectedIndexChanged += new EventHandler(this.listViewAccounts_SelectedIndexChanged);
            // 
            // headerViewAccountsEmpty
            // 
            this.headerViewAccountsEmpty.Text = "";
            this.headerViewAccountsEmpty.Width = 0;
            // 
            // headerViewAccountsItem
            // 
            this.headerViewAccountsItem.Text = "Account";
            this.headerViewAccountsItem.Width = 200;
            // 
            // headerViewAccountsDescription
            // 
            this.headerViewAccountsDescription.Text = "Description";
            this.headerViewAccountsDescription.Width = 430;
            // 
            // headerViewAccountsType
            // 
            this.headerViewAccountsType.Text = "Type";
            this.headerViewAccountsType.Width = 150;
            // 
            // tabControlAccounts
            // 
            this.tabControlAccounts.Controls.Add(this.tabPageDistribution);
            this.tabControlAccounts.Dock = DockStyle.Fill;
            this.tabControlAccounts.Location = new Point(0, 0);
            this.tabControlAccounts.Name = "tabControlAccounts";
            this.tabControlAccounts.SelectedIndex = 0;
            this.tabControlAccounts.Size = new Size(784, 420);
            this.tabControlAccounts.TabIndex = 0;
            // 
            // tabPageDistribution
            // 
            this.tabPageDistribution.Controls.Add(this.buttonIgnore);
            this.tabPageDistribution.Controls.Add(this.buttonDistribute);
            this.tabPageDistribution.Controls.Add(this.labelComputers);
            this.tabPageDistribution.Controls.Add(this.listViewComputer);
            this.tabPageDistribution.Controls.Add(this.labelWarning);
            this.tabPageDistribution.Controls.Add(this.radioButtonSelect);
            this.tabPageDistribution.Controls.Add(this.radioButtonAll);
            this.tabPageDistribution.Location = new Point(4, 22);
            this.tabPageDistribution.Name = "tabPageDistribution";
            this.tabPageDistribution.Padding = new Padding(3);
            this.tabPageDistribution.Size = new Size(776, 394);
            this.tabPageDistribution.TabIndex = 1;
            this.tabPageDistribution.Text = "Distribution";
            this.tabPageDistribution.UseVisualStyleBackColor = true;
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonIgnore.Location = new Point(677, 177);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new Size(80, 24);
            this.buttonIgnore.TabIndex = 6;
            this.buttonIgnore.Text = "&Ignore";
            this.buttonIgnore.UseVisualStyleBackColor = true;
            this.buttonIgnore.Click += new EventHandler(this.buttonIgnore_Click);
            // 
            // buttonDistribute
            // 
            this.buttonDistribute.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonDistribute.Location = new Point(591, 177);
            this.buttonDistribute.Name = "buttonDistribute";
            this.buttonDistribute.Size = new Size(80, 24);
            this.buttonDistribute.TabIndex = 5;
            this.buttonDistribute.Text = "&Distribute";
            this.buttonDistribute.UseVisualStyleBackColor = true;
            this.buttonDistribute.Click += new EventHandler(this.buttonDistribute_Click);
            // 
            // labelComputers
            // 
            this.labelComputers.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.labelComputers.AutoSize = true;
            this.labelComputers.ImeMode = ImeMode.NoControl;
            this.labelComputers.Location = new Point(6, 188);
            this.labelComputers.Name = "labelComputers";
            this.labelComputers.Size = new Size(199, 13);
            this.labelComputers.TabIndex = 3;
            this.labelComputers.Text = "&RunAs account distributed to computers:";
            // 
            // listViewComputer
            // 
            this.listViewComputer.BorderStyle = BorderStyle.FixedSingle;
            this.listViewComputer.Columns.AddRange(new ColumnHeader[] {
                this.headerViewComputersItem});
            this.listViewComputer.Dock = DockStyle.Bottom;
            this.listViewComputer.FullRowSelect = true;
            this.listViewComputer.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewComputer.Location = new Point(3, 212);
            this.listViewComputer.MultiSelect = false;
            this.listViewComputer.Name = "listViewComputer";
            this.listViewComputer.ShowGroups = false;
            this.listViewComputer.Size = new Size(770, 179);
            this.listViewComputer.TabIndex = 4;
            this.listViewComputer.UseCompatibleStateImageBehavior = false;
            this.listViewComputer.View = View.Details;
            // 
            // headerViewComputersItem
            // 
            this.headerViewComputersItem.Text = "Name";
            this.headerViewComputersItem.Width = 765;
            // 
            // labelWarning
            // 
            this.labelWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelWarning.Enabled = false;
            this.labelWarning.ImeMode = ImeMode.NoControl;
            this.labelWarning.Location = new Point(55, 71);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new Size(403, 37);
            this.labelWarning.TabIndex = 1;
            this.labelWarning.Text = "Caution: Administrators of all recipient computers will be able to access the Run As account credentials.\r\n";
            // 
            // radioButtonSelect
            // 
            this.radioButtonSelect.AutoSize = true;
            this.radioButtonSelect.Checked = true;
            this.radioButtonSelect.Location = new Point(8, 120);
            this.radioButtonSelect.Name = "radioButtonSelect";
            this.radioButtonSelect.Size = new Size(548, 17);
            this.radioButtonSelect.TabIndex = 2;
            this.radioButtonSelect.TabStop = true;
            this.radioButtonSelect.Text = "&More secure - Add managed computer raising alert to set of the computer to which credentials will be distributed";
            this.radioButtonSelect.UseVisualStyleBackColor = true;
            this.radioButtonSelect.CheckedChanged += new EventHandler(this.radioButtonSelect_CheckedChanged);
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Location = new Point(8, 41);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new Size(400, 17);
            this.radioButtonAll.TabIndex = 0;
            this.radioButtonAll.Text = "&Less secure - Credentials are distributed automatically to all managed computers";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // SecureReferenceAccountsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(784, 564);
            this.Controls.Add(this.splitContainerAccounts);
            this.MinimumSize = new Size(800, 600);
            this.Name = "SecureReferenceAccountsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Associated RunAs Account(s)";
            this.Shown += new EventHandler(this.SecureReferenceAccountsForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.SecureReferenceAccountsForm_FormClosing);
            this.splitContainerAccounts.Panel1.ResumeLayout(false);
            this.splitContainerAccounts.Panel2.ResumeLayout(false);
            this.splitContainerAccounts.ResumeLayout(false);
            this.tabControlAccounts.ResumeLayout(false);
            this.tabPageDistribution.ResumeLayout(false);
            this.tabPageDistribution.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
