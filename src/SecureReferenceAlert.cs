/*
 * Fetches the open secure reference alerts from a management group and wraps each one for display.
 * GetAll first pulls the alerts through GetAlerts, which reconnects when needed and queries with
 * the shared criteria string. When asked, GetAll then strips profiles that several NotDefined
 * alerts on one instance share. Last, it resolves and drops each NotDefined alert that is left
 * with no profiles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using OpsMgr.Tools.SecureReference.Properties;

namespace OpsMgr.Tools.SecureReference
{
    internal class SecureReferenceAlert
    {
        #region Internal data

        /// <summary>
        /// The connection comes from the caller; GetAlerts reconnects it when it has dropped.
        /// </summary>
        private ManagementGroup mg;
        
        #endregion

        /// <summary>
        /// Get all alert
        /// </summary>
        /// <returns>Detailed information about every unhendled secure reference alert</returns>
        public IList<SecureReferenceMonitoringAlert> GetAll(bool removeNotDefinedDuplicates)
        {
            IList<SecureReferenceMonitoringAlert> finalResult = new List<SecureReferenceMonitoringAlert>();
            SecureReferenceMonitoringAlert srma;

            //
            // Convert selective output into the actual result
            //
            foreach (MonitoringAlert ma in GetAlerts())
            {
                srma = new SecureReferenceMonitoringAlert(ma);
                finalResult.Add(srma);
            }

            //
            // Remove the same-defined duplicates
            //
            if (removeNotDefinedDuplicates)
            {
                // First pass: for each NotDefined alert, every profile it lists is removed once
                // from the profile list of every other NotDefined alert with the same instance
                // name. If GetProfiles returns the same list on each call, the alert handled first
                // keeps a shared profile. Example: alerts A and B on one instance both list P. A
                // takes P out of B; on B's turn B no longer lists P, so A keeps P and B ends with
                // none.
                foreach (SecureReferenceMonitoringAlert a in finalResult)
                {
                    if (a.GetAlertRuleId() != new Guid(SecureReferenceGlobal.NotDefined))
                    {
                        continue; //Ignore not-defined not-worthing alerts
                    }

                    IList<SecureReferenceProfile> profiles = a.GetProfiles();

                    if (profiles == null || profiles.Count == 0)
                    {
                        continue;
                    }

                    foreach (SecureReferenceProfile profile in profiles)
                    {
                        foreach (SecureReferenceMonitoringAlert ma in finalResult)
                        {
                            if (ma.GetAlertRuleId() != new Guid(SecureReferenceGlobal.NotDefined))
                            {
                                continue; //Ignore not-defined not-worthing alerts
                            }

                            // The comparison is by alert id, so an alert never strips its own
                            // profiles.
                            if (a.GetAlertId() == ma.GetAlertId())
                            {
                                continue; //Ignore the alert itself
                            }

                            if (a.GetInstanceName() != ma.GetInstanceName())
                            {
                                continue; //Only the same node - the same name
                            }

                            IList<SecureReferenceProfile> profiles2 = ma.GetProfiles();

                            if (profiles2 == null || profiles2.Count == 0)
                            {
                                continue;
                            }

                            foreach (SecureReferenceProfile profile2 in profiles2)
                            {
                                if (profile.GetProfile().Id == profile2.GetProfile().Id)
                                {
                                    // Leaving the loop right after Remove stops the foreach from
                                    // stepping on a list that has just changed, which would throw
                                    // for a List. Only one matching entry is removed per profile.
                                    profiles2.Remove(profile2);
                                    break;
                                }
                            }
                        }
                    }
                }

                //
                // Resolve zero profile dynamically
                //
                int count = finalResult.Count;
                // This second pass walks by index because it removes items from finalResult, which
                // a foreach could not survive. Example with [X, Y], where X has no profiles and
                // resolves: X is removed, count drops to 1, index stays 0, and Y is checked next.
                int index = 0;

                while (index < count)
                {
                    SecureReferenceMonitoringAlert a = finalResult[index];
                    if (a.GetAlertRuleId() != new Guid(SecureReferenceGlobal.NotDefined))
                    {
                        ++index; //Ignore not-defined not-worthing alerts

                        continue;
                    }

                    IList<SecureReferenceProfile> profiles = a.GetProfiles();

                    if (profiles == null || profiles.Count == 0)
                    {
                        // When Resolve returns false the alert stays in the result, so an alert
                        // that failed to resolve is still returned.
                        if (a.Resolve(Resources.ResolveAlertDuplicate))
                        {
                            if (finalResult.Remove(a))
                            {
                                --count;
                                continue; //Since this item removed, index should be kept
                            }
                        }
                    }

                    ++index; //This item should be safe
                }
            }

            return finalResult;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mg">management group</param>
        public SecureReferenceAlert(ManagementGroup mg)
        {
            this.mg = mg;
        }
        
        /// <summary>
        /// Get the unresolved secure reference alerts
        /// </summary>
        private ReadOnlyCollection <MonitoringAlert> GetAlerts()
        {
            // Reconnecting first lets the query run after the connection has dropped.
            if (!mg.IsConnected)
            {
                mg.Reconnect();
            }

            MonitoringAlertCriteria criteria = new MonitoringAlertCriteria(
                SecureReferenceGlobal.criteriaStr);

            return mg.GetMonitoringAlerts(criteria);
        }
    }
}
