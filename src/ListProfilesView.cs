/*
 * Keeps a cache of SecureReferenceProfile objects wrapped as ProfileNode objects and draws them
 * into a ListView, showing each profile's display name with its description as a tooltip.
 * ListProfilesView_Populate fills the cache; UpdateControlsState_ListProfilesView then clears and
 * rebuilds the rows and restores or picks a selection. Rows are matched back to the previously
 * chosen node by the Id of the profile returned from GetProfile, so a selection survives even
 * though every ListViewItem is recreated on each refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Common;

namespace OpsMgr.Tools.SecureReference
{
    /// <summary>
    /// View for displaying the profiles in current pack with SecureReference objects
    /// </summary>
    internal class ListProfilesView
    {
        private ListView listViewProfiles;

        /// <summary>
        /// Source of truth for the rows; every refresh rebuilds the ListView from this list.
        /// </summary>
        private List<ProfileNode> profileCache = new List<ProfileNode>();

        /// <summary>
        /// Creates the view
        /// </summary>
        /// <param name="listViewProfiles">The listViewProfiles control to populate</param>
        internal ListProfilesView(ListView listViewProfiles)
        {
            this.listViewProfiles = listViewProfiles;

            // show tooltips
            this.listViewProfiles.ShowItemToolTips = true;
        }

        /// <summary>
        /// Appends only; nothing here clears the cache, so a second call adds the profiles again. A
        /// null DisplayName throws ArgumentNullException from ProfileNode.
        /// </summary>
        internal void ListProfilesView_Populate(IList<SecureReferenceProfile> profiles)
        {
            foreach (SecureReferenceProfile allowedProfile in profiles)
            {
                ProfileNode node = new ProfileNode(allowedProfile.DisplayName, allowedProfile);
                this.profileCache.Add(node);
            }
        }

        /// <summary>
        /// Returns nodeSelected unchanged when one is given; with null it selects the first row and
        /// returns that row's node, or null when there are no profiles.
        /// </summary>
        internal ProfileNode UpdateControlsState_ListProfilesView(IWin32Window owner, ProfileNode nodeSelected)
        {
            ListViewItem lastSelected = null;
            ProfileNode nodeSelectedNew = nodeSelected;

            // Null when nothing is selected or the profile behind the node has no
            // MonitoringSecureReference; passed to the wrapper with the owner window.
            ManagementGroup mg = this.GetManagementGroup(nodeSelected);

            SecureReferenceCommon.ExceptionWraper(
                delegate(object o, EventArgs e)
                {
                    this.listViewProfiles.Items.Clear();
                    this.PopulateProfiles();

                    if (nodeSelected != null)
                    {
                        foreach (ListViewItem item in this.listViewProfiles.Items)
                        {
                            ProfileNode node = item.Tag as ProfileNode;

                            if ((node != null) && nodeSelected.Equals(node))
                            {
                                // we need to clear selection for new added item to work
                                this.listViewProfiles.SelectedItems.Clear();
                                lastSelected = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (this.listViewProfiles.Items.Count > 0)
                        {
                            this.listViewProfiles.Items[0].Selected = true;
                        }

                        // Reads back the control's actual selection rather than assuming Items[0],
                        // so an empty list leaves the result null.
                        if (this.listViewProfiles.SelectedItems.Count > 0)
                        {
                            nodeSelectedNew = this.listViewProfiles.SelectedItems[0].Tag as ProfileNode;
                        }
                    }

                    // Asks the control to repaint the rebuilt rows before the wrapper returns.
                    this.listViewProfiles.Update();
                },
                owner,
                mg);

            // Selection of the matched row is applied after the wrapper has finished, following
            // the clear done when the match was found.
            if (lastSelected != null)
            {
                // enable when add new item
                lastSelected.Selected = true;
            }

            return nodeSelectedNew;
        }

        private void PopulateProfiles()
        {
            this.listViewProfiles.Items.Clear();

            foreach (ProfileNode node in profileCache)
            {
                // Unlike the account view, the display name goes into the item text itself, so the
                // profile list needs only one column.
                ListViewItem item = new ListViewItem(node.DisplayName);
                item.Tag = node;
                item.ToolTipText = node.Tag.Description;
                this.listViewProfiles.Items.Add(item);
            }
        }

        private ManagementGroup GetManagementGroup(ProfileNode nodeSelected)
        {
            ManagementGroup mg = null;

            if (nodeSelected != null)
            {
                SecureReferenceProfile item = nodeSelected.Tag;
                if (null != item)
                {
                    // The management group is reached through the secure reference returned by
                    // GetProfile; every null along that chain yields a null group.
                    MonitoringSecureReference referenceProfile = item.GetProfile();
                    if (null != referenceProfile)
                    {
                        mg = referenceProfile.ManagementGroup;
                    }
                }
            }

            return mg;
        }

        internal class ProfileNode : Node<SecureReferenceProfile>
        {
            public ProfileNode(string displayNameParam, SecureReferenceProfile profile)
                    : base(displayNameParam, profile)
            {
                if (displayNameParam == null)
                {
                    throw new ArgumentNullException("displayNameParam");
                }

                if (profile == null)
                {
                    throw new ArgumentNullException("profile");
                }
            }

            public override string ToString()
            {
                return this.DisplayName;
            }

            public override bool Equals(object obj)
            {
                ProfileNode another = obj as ProfileNode;

                if (another == null)
                {
                    return false;
                }

                // Equality and hashing go through GetProfile().Id, so two nodes for the same
                // profile match even when built from different objects; both calls expect
                // GetProfile to return non-null.
                return this.Tag.GetProfile().Id.Equals(another.Tag.GetProfile().Id);
            }

            public override int GetHashCode()
            {
                return this.Tag.GetProfile().Id.GetHashCode();
            }
        }
    }
}
