/*
 * Looks up one secure reference by name in a management group and exposes its display name,
 * description and management pack name, each with a fallback text from the resources. The lookup
 * happens once, in the constructor. A missing reference leaves the profile null, and GetProfile
 * hands that null back as it is.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using OpsMgr.Tools.SecureReference.Properties;

namespace OpsMgr.Tools.SecureReference
{
    internal class SecureReferenceProfile
    {
        #region Internals

        private MonitoringSecureReference profile;
        private string manPackName;

        #endregion

        #region Gettters and setters

        public string DisplayName
        {
            get
            {
                if (profile == null || profile.DisplayName == null)
                {
                    return Resources.DisplayNameEmpty;
                }

                return profile.DisplayName;
            }
        }

        public string Description
        {
            get
            {
                if (profile == null || profile.Description == null)
                {
                    return Resources.DescriptionEmpty;
                }

                return profile.Description;
            }
        }

        public string ManagementPackName
        {
            get
            {
                return (manPackName == null) ? Resources.MPNameEmpty : manPackName;
            }
        }

        public MonitoringSecureReference GetProfile()
        {
            return profile;
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mg">management group</param>
        /// <param name="profileName">name of the secure reference</param>
        public SecureReferenceProfile(ManagementGroup mg, string profileName)
        {
            // Single quotes are doubled so the name stays one quoted literal: O'Brien becomes Name
            // = 'O''Brien'. A null name searches for the empty name.
            string criteria = string.Format("Name = '{0}'", (profileName ?? string.Empty).Replace("'", "''"));
            MonitoringSecureReferenceCriteria srCriteria = new MonitoringSecureReferenceCriteria(criteria);

            if (!mg.IsConnected)
            {
                mg.Reconnect();
            }

            try
            {
                IList<MonitoringSecureReference> srs = mg.GetMonitoringSecureReferences(srCriteria);
                // Only the first match is kept. An empty result makes the index throw
                // ArgumentOutOfRangeException, which is caught below as not found.
                profile = srs[0];
            }
            catch (ArgumentOutOfRangeException)
            {
                //
                // Profile not found
                //
                profile = null;
            }
            catch (ObjectNotFoundException)
            {
                //
                // Profile not found
                //
                profile = null;
            }

            // The pack name is read only for a found reference; otherwise ManagementPackName
            // returns the MPNameEmpty text.
            if (profile != null)
            {
                manPackName = profile.GetManagementPack().DisplayName;
            }
        }
    }
}
