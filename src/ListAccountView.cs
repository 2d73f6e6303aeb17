/*
 * Keeps a cache of run-as accounts (MonitoringSecureData) wrapped as AccountNode objects and draws
 * them into a ListView. ListAccountView_Populate fills the cache, and
 * UpdateControlsState_ListAccountView then clears and rebuilds the rows from that cache and
 * restores a selection. Rows are matched back to a previously chosen node by secure data Id, not
 * by object identity, so a selection survives the rebuild even though every ListViewItem is
 * recreated.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Monitoring.Security;

namespace OpsMgr.Tools.SecureReference
{
    internal class ListAccountView
    {
        private ListView listViewAccounts;

        /// <summary>
        /// Source of truth for the rows; the ListView is rebuilt from this list on every refresh
        /// rather than edited in place.
        /// </summary>
        private List<AccountNode> accountCache = new List<AccountNode>();

        internal ListAccountView(ListView listViewAccounts)
        {
            this.listViewAccounts = listViewAccounts;
        }

        /// <summary>
        /// Entries are only appended, and nothing in this class clears the cache, so each call adds
        /// to what earlier calls added. A null Name reaches AccountNode and throws
        /// ArgumentNullException.
        /// </summary>
        internal void ListAccountView_Populate(IList<MonitoringSecureData> accounts)
        {
            foreach (MonitoringSecureData dts in accounts)
            {
                AccountNode node = new AccountNode(dts.Name, dts);
                this.accountCache.Add(node);
            }
        }

        /// <summary>
        /// Returns the node that should count as selected. If nodeSelected is given it is returned
        /// unchanged; if it is null, the first row is selected and its node is returned, or null
        /// when the cache is empty.
        /// </summary>
        internal AccountNode UpdateControlsState_ListAccountView(IWin32Window owner, AccountNode nodeSelected)
        {
            ListViewItem lastSelected = null;
            AccountNode nodeSelectedNew = nodeSelected;

            // The group comes from the selected account, so it is null when nothing is selected;
            // it is handed to the wrapper together with the owner window.
            ManagementGroup mg = this.GetManagementGroup(nodeSelected);

            SecureReferenceCommon.ExceptionWraper(
                delegate(object o, EventArgs e)
                {
                    this.listViewAccounts.Items.Clear();
                    this.PopulateAccounts();

                    if (nodeSelected != null)
                    {
                        foreach (ListViewItem item in this.listViewAccounts.Items)
                        {
                            AccountNode node = item.Tag as AccountNode;

                            if ((node != null) && nodeSelected.Equals(node))
                            {
                                // we need to clear selection for new added item to work
                                this.listViewAccounts.SelectedItems.Clear();
                                lastSelected = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (this.listViewAccounts.Items.Count > 0)
                        {
                            this.listViewAccounts.Items[0].Selected = true;
                        }

                        // Read back from SelectedItems rather than Items[0], so the result
                        // reflects what the control actually selected.
                        if (this.listViewAccounts.SelectedItems.Count > 0)
                        {
                            nodeSelectedNew = this.listViewAccounts.SelectedItems[0].Tag as AccountNode;
                        }
                    }
                },
                owner,
                mg);

            // The match is only remembered inside the delegate and marked selected after the
            // wrapper returns, once the earlier selection has been cleared.
            if (lastSelected != null)
            {
                // enable when add new item
                lastSelected.Selected = true;
            }

            return nodeSelectedNew;
        }

        private void PopulateAccounts()
        {
            this.listViewAccounts.Items.Clear();

            foreach (AccountNode node in accountCache)
            {
                // The parameterless constructor leaves the first column's text empty, so the name,
                // description and run-as type fill the second to fourth columns.
                ListViewItem item = new ListViewItem();
                item.Tag = node;
                item.SubItems.Add(node.DisplayName);
                item.SubItems.Add(node.Tag.Description);
                // The secure data type is looked up through SecureReferenceGlobal.runAsType to get
                // the text shown in the type column.
                item.SubItems.Add(SecureReferenceGlobal.runAsType[node.Tag.SecureDataType]);
                this.listViewAccounts.Items.Add(item);
            }
        }

        private ManagementGroup GetManagementGroup(AccountNode nodeSelected)
        {
            ManagementGroup mg = null;

            if (nodeSelected != null)
            {
                MonitoringSecureData item = nodeSelected.Tag;
                if (null != item)
                {
                    mg = item.ManagementGroup;
                }
            }

            return mg;
        }

        internal class AccountNode : Node<MonitoringSecureData>
        {
            public AccountNode(string displayNameParam, MonitoringSecureData account)
                    : base(displayNameParam, account)
            {
                if (displayNameParam == null)
                {
                    throw new ArgumentNullException("displayNameParam");
                }

                if (account == null)
                {
                    throw new ArgumentNullException("account");
                }
            }

            public override string ToString()
            {
                return this.DisplayName;
            }

            public override bool Equals(object obj)
            {
                AccountNode another = obj as AccountNode;

                if (another == null)
                {
                    return false;
                }

                // Equality and the hash both use the secure data Id, so nodes built from separate
                // fetches of the same account compare equal, which is what lets the refresh find
                // the earlier selection.
                return this.Tag.Id.Equals(another.Tag.Id);
            }

            public override int GetHashCode()
            {
                return this.Tag.Id.GetHashCode();
            }
        }
    }
}
