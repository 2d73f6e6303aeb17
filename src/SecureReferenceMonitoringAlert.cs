/*
 * Wraps one monitoring alert about a Run As reference problem and derives, from its rule id, its
 * parameters and its XML context, the text, profiles, accounts and HTML page that a user interface
 * shows for it. The constructor parses the alert context once into a navigator that
 * GetInstanceName, GetProfiles and GetContextHTML all reuse, and each of them moves it to the root
 * before querying. For alerts of the NotDefined kind, GetProfiles looks up the named workflow and
 * walks its modules and their module types recursively, and every scanner adds the profile names
 * it finds in configuration text to the shared profiles list. GetAccounts and Distribute resolve
 * account ids from the alert parameters and set which health services may receive an account.
 * Several getters cache their result in a field, so repeated calls reuse it.
 */
namespace OpsMgr.Tools.SecureReference
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Xml.XPath;

    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using Microsoft.EnterpriseManagement.Monitoring.Security;

    /// <summary>
    /// Holds one alert plus lazily computed views of it; the cached fields are filled on first use
    /// and are never cleared by this class.
    /// </summary>
    internal class SecureReferenceMonitoringAlert
    {
        //alert context
        private XPathNavigator contextNavigator;
        /// <summary>
        /// Source of the rule id, parameters, context and management group used by every other
        /// member.
        /// </summary>
        private MonitoringAlert alert; 
        //workflow related data
        private List<SecureReferenceProfile> profiles;   
        //gui display
        private string displayName; 
        /// <summary>
        /// Cache for GetInstanceName, which is also reused by GetDisplayName and by Distribute to
        /// find the computer by display name.
        /// </summary>
        private string instanceName;           
        //html aletproperties mht
        private string triggerHTML;
        /// <summary>
        /// Path of the generated .mht file; it is kept even if the file is later deleted, so GetUrl
        /// rewrites the same path.
        /// </summary>
        private string triggerUrl;
                  
        internal enum DistributionType
        {
            /// <summary>
            /// Distribute approves the already distributed health services plus the computer named
            /// by the alert.
            /// </summary>
            Specified,
            /// <summary>
            /// Distribute approves all health services.
            /// </summary>
            All
        };
        
               
        #region constructors and fundamentals

        /// <summary>
        /// XPathDocument throws if the alert context is not well-formed XML, so construction fails
        /// for such alerts.
        /// </summary>
        public SecureReferenceMonitoringAlert(MonitoringAlert alert)
        {
            this.alert = alert;
            //load the xml context
            XPathDocument xpathdoc = new XPathDocument(new StringReader(alert.Context));
            // One navigator is shared by all context queries, so its position depends on the
            // previous call; the readers reset it with MoveToRoot.
            contextNavigator = xpathdoc.CreateNavigator();
        }
            
        /// <summary>
        /// Returns true only when the state actually changed; an alert already in state 255 is left
        /// untouched and no update is sent.
        /// </summary>
        public bool Resolve(string updateString)
        {
            if (255 != alert.ResolutionState)
            {
                alert.ResolutionState = 255;
                // Update commits the changed state with updateString as the history comment;
                // without it the new state stays local.
                alert.Update(updateString);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike Resolve, this writes and commits the owner even when it is unchanged.
        /// </summary>
        public void UpdateOwner(string owner, string updateString)
        {
            alert.Owner = owner;
            alert.Update(updateString);
        }        
        #endregion   

        #region gui data sources

        /// <summary>
        /// Builds the text once and caches it. Example: an alert named A of the not-found kind for
        /// instance S yields "A - &lt;AlertTypeNotFound text&gt; -&gt; S".
        /// </summary>
        public string GetDisplayName()
        {
            if (null != displayName)
            {
                return displayName;
            }

            string pInstance = this.GetInstanceName();
            displayName = string.Format(
                "{0} - {1} -> {2}",
                alert.Name,
                this.GetAlertType(),
                pInstance);
            return displayName;
        }

        /// <summary>
        /// Picks the XPath query by the alert rule id; alerts from any other rule get the
        /// unrecognized-instance resource text instead of a context value.
        /// </summary>
        public string GetInstanceName()
        {
            if (null != instanceName)
            {
                return instanceName;
            }
            //not defined references
            if (new Guid(SecureReferenceGlobal.NotDefined) == alert.MonitoringRuleId)
            {
                //<RelationshipInstance>
                contextNavigator.MoveToRoot();
                // SelectSingleNode is evaluated from the current navigator position, which is why
                // MoveToRoot comes first.
                XPathNavigator instname = contextNavigator.SelectSingleNode(
                    XPathExpression.Compile(SecureReferenceGlobal.NotDefinedInstanceNameQuery));
                // The node's string value becomes the cached name.
                instanceName = instname.Value;
            }//not defined references

            //missing bindings references
            else if (new Guid(SecureReferenceGlobal.NotFound) == alert.MonitoringRuleId)
            {
                //<NotFoundReferences><Reference> 
                contextNavigator.MoveToRoot();
                // Same pattern as above, with the query for the not-found reference layout of the
                // context.
                XPathNavigator instname = contextNavigator.SelectSingleNode(
                    XPathExpression.Compile(SecureReferenceGlobal.NotFoundInstanceNameQuery));
                instanceName = instname.Value;
            }//missing bindings references                  
            else //unknown references
            {
                instanceName = Properties.Resources.UnrecognizedInstance;
            }
            return instanceName;
        }

        /// <summary>
        /// Not cached, because it only compares the rule id with two fixed ids and returns a
        /// resource string.
        /// </summary>
        private string GetAlertType()
        {
            //not defined references
            if (new Guid(SecureReferenceGlobal.NotDefined) == alert.MonitoringRuleId)
            {
                return Properties.Resources.AlertTypeNotDefined;
            }//not defined references

            //missing bindings references
            if (new Guid(SecureReferenceGlobal.NotFound) == alert.MonitoringRuleId)
            {
                return Properties.Resources.AlertTypeNotFound;
            }//missing bindings references           
            
            //unknown references
            return Properties.Resources.AlertTypeUnrecognized;            
        }

        /// <summary>
        /// A cached list is returned at once. Not-found alerts yield exactly one profile, named by
        /// parameter 3. NotDefined alerts yield the profiles found by scanning the workflow named
        /// in the context. Every other case returns null.
        /// </summary>
        public IList<SecureReferenceProfile> GetProfiles()
        {
            if (null != profiles)
            {
                return profiles;
            }

            if (alert.MonitoringRuleId == new Guid(SecureReferenceGlobal.NotFound))
            {
                profiles = new List<SecureReferenceProfile>();
                // The profile name comes straight from the alert parameters, with no workflow
                // lookup.
                profiles.Add(new SecureReferenceProfile(alert.ManagementGroup, alert.Parameters[3]));
                return profiles;
            }

            if (alert.MonitoringRuleId == new Guid(SecureReferenceGlobal.NotDefined))
            {
                contextNavigator.MoveToRoot();
                XPathNavigator workflowname = contextNavigator.SelectSingleNode(
                    XPathExpression.Compile(SecureReferenceGlobal.NotDefinedWorkflow));
                // A missing or empty workflow name skips the scan and ends in null.
                if (null != workflowname && !string.IsNullOrEmpty(workflowname.Value))
                {
                    // The list is created before GetAllProfiles because the Search helpers append
                    // to this field.
                    profiles = new List<SecureReferenceProfile>();
                    if (this.GetAllProfiles(alert.ManagementGroup, workflowname.Value))
                    {
                        return profiles;
                    }
                    else
                    {
                        // Clearing the field on a failed scan means the next call scans again
                        // instead of returning an empty cached list.
                        profiles = null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tries each workflow kind in a fixed order (rule, monitor, discovery, task, diagnostic,
        /// recovery) and stops at the first kind with a name match, using only the first match. It
        /// returns true when at least one profile reference was found.
        /// </summary>
        private bool GetAllProfiles(ManagementGroup managementGroup, string workflowName)
        {
            if (!managementGroup.IsConnected)
            {
                managementGroup.Reconnect();
            }
            //find available rules with the name property that match workflowname                        
            string nameProperty = string.Format(CultureInfo.InvariantCulture, "[Name] = '{0}'", workflowName.Replace("'", "''"));

            try
            {
                //rule
                bool rule = false;

                //find rule in each management pack                  
                MonitoringRuleCriteria criteria
                    = new MonitoringRuleCriteria(nameProperty);
                // Only rules[0] is scanned even when several rules share the name.
                ReadOnlyCollection<MonitoringRule> rules = managementGroup.GetMonitoringRules(criteria);
                if (rules.Count >= 1)
                {
                    //rule found, scan it
                    foreach (ManagementPackDataSourceModule module in rules[0].DataSourceCollection)
                    {
                        // The found flag only records the first hit, but every module is still
                        // scanned, so profiles from all modules are collected.
                        bool found = this.SearchDataSource(managementGroup, module);
                        if (!rule)
                        {
                            rule = found;
                        }
                    }//scan ds module
                    // A rule has at most one condition detection module, and it may be null.
                    ManagementPackConditionDetectionModule condition = rules[0].ConditionDetection;
                    if (null != condition)
                    {
                        bool found = this.SearchCondition(managementGroup, condition);
                        if (!rule)
                        {
                            rule = found;
                        }

                    }//check condition
                    // Write actions run after data sources and conditions, so profiles enter the
                    // list in that order.
                    foreach (ManagementPackWriteActionModule module in rules[0].WriteActionCollection)
                    {
                        bool found = this.SearchWriteAction(managementGroup, module);
                        if (!rule)
                        {
                            rule = found;
                        }
                    }//scan write action                
                    return rule;
                }
                //monitor                
                MonitorCriteria mcriteria = new MonitorCriteria(nameProperty);
                // A matching monitor ends the search with false and without scanning; discoveries
                // and later kinds are not tried.
                ReadOnlyCollection<ManagementPackMonitor> monitors = managementGroup.GetMonitors(mcriteria);
                if (monitors.Count >= 1)
                {
                    return false; //not found yet
                }

                //find discovery
                MonitoringDiscoveryCriteria dcriteria
                    = new MonitoringDiscoveryCriteria(nameProperty);
                ReadOnlyCollection<MonitoringDiscovery> discoveries = managementGroup.GetMonitoringDiscoveries(dcriteria);
                if (discoveries.Count >= 1)
                {
                    //discovery found, scan it

                    //scan datasource                    
                    return this.SearchDataSource(managementGroup, discoveries[0].DataSource);

                }//discovery   

                //task 
                MonitoringTaskCriteria tcriteria = new MonitoringTaskCriteria(nameProperty);
                ReadOnlyCollection<MonitoringTask> tasks = managementGroup.GetMonitoringTasks(tcriteria);
                if (tasks.Count >= 1)
                {
                    //task found, scan it                    

                    //scan probe
                    ManagementPackProbeActionModule probe = tasks[0].ProbeAction;
                    if (null != probe)
                    {
                        // Assigned directly, because this is the first search for a task.
                        rule = this.SearchProbe(managementGroup, probe);
                    }//probe exists

                    //scan write action
                    ManagementPackWriteActionModule waction = tasks[0].WriteAction;
                    if (null != waction)
                    {
                        // The write action is scanned even if the probe already found profiles.
                        bool found = this.SearchWriteAction(managementGroup, waction);
                        if (!rule)
                        {
                            rule = found;
                        }
                    }//write action exists                    
                    return rule;
                }//task

                //diagnostic 
                MonitoringDiagnosticCriteria diagcriteria
                    = new MonitoringDiagnosticCriteria(nameProperty);
                ReadOnlyCollection<MonitoringDiagnostic> diags = managementGroup.GetMonitoringDiagnostics(diagcriteria);
                if (diags.Count >= 1)
                {
                    //diagnostic found, scan it
                    return this.SearchProbe(managementGroup, diags[0].ProbeAction);                    

                }//diagnostic  

                //recovery 
                MonitoringRecoveryCriteria rcriteria
                    = new MonitoringRecoveryCriteria(nameProperty);
                ReadOnlyCollection<MonitoringRecovery> recoveries = managementGroup.GetMonitoringRecoveries(rcriteria);
                if (recoveries.Count >= 1)
                {
                    //recovery found, scan it
                    return this.SearchWriteAction(managementGroup, recoveries[0].WriteAction);                    

                }//recovery
            }
            catch (ObjectNotFoundException)
            {
                //workflow not found                                                  
            }

            // Reached when no kind matched by name or when a lookup threw ObjectNotFoundException.
            return false;
        }

        /// <summary>
        /// Extracts every name written as $RunAs[Name="..."] from the configuration text and
        /// appends one profile per distinct name to profiles. It returns true if at least one
        /// reference occurred. Duplicates are removed only within this one string, so other modules
        /// can add the same name again.
        /// </summary>
        private static bool Search(ManagementGroup managementGroup, 
                                   IList<SecureReferenceProfile> profiles, 
                                   string configuration)
        {
            // Created only on the first match, so a null refs value at the end means nothing was
            // found.
            Dictionary<string, SecureReferenceProfile> refs = null;
            string conf = configuration;
            int pos = 0;
            // A null configuration skips the loop and returns false.
            while(-1 != pos && null != conf)
            {
                pos = conf.IndexOf("$RunAs[Name=\"");
                if (-1 != pos)
                {
                    if (null == refs)
                    {
                        refs = new Dictionary<string, SecureReferenceProfile>();
                    }
                    string remain = conf.Substring(pos);
                    // end is measured from the start of remain, not from the start of conf.
                    int end = remain.IndexOf("\"]");
                    // 13 is the length of the $RunAs[Name=" prefix. Example: in x
                    // $RunAs[Name="MP!Prof"] y, pos is 2, remain starts at the $, end is 20, and
                    // Substring(13, 7) gives MP!Prof.
                    string profname = remain.Substring(13, end - 13);
                    int sep = profname.IndexOf("!");
                    if (-1 != sep)
                    {
                        // A qualified name keeps only the part after the first '!', so MP!Prof
                        // becomes Prof.
                        profname = profname.Substring(sep + 1);
                    }//handle extended
                    if (!refs.ContainsKey(profname))
                    {
                        refs.Add(profname, new SecureReferenceProfile(managementGroup, profname));
                    }
                    // pos + end points at the closing quote in conf, so the next search starts
                    // after this reference. In the example, conf becomes "] y and the loop ends.
                    conf = conf.Substring(pos + end);
                }//we got a profile
            }//scan profiles            
            if (null != refs)
            {
                foreach (SecureReferenceProfile prof in refs.Values)
                {
                    // Values are added in the dictionary's enumeration order.
                    profiles.Add(prof);
                }//copy profiles
                return true;
            }
            return false;
        }

        //low level module scanners
        private bool SearchManagementPackModuleTypeReference(ManagementGroup mg, 
                                          ManagementPackModuleTypeReference module)
        {            
            string modconfig = module.Configuration;
            bool found = SecureReferenceMonitoringAlert.Search(mg, profiles, modconfig);                                
            ManagementPackElementReference<ManagementPackModuleType> modres = module.TypeID;
            // Resolving the reference loads the module type from the management group, and that
            // type is then walked in turn.
            ManagementPackModuleType modtype = modres.GetElement();
            //recursion through module types
            bool sfound = this.SearchManagementPackModuleType(mg, modtype);
            if (!found)
            {
                found = sfound;
            }
            return found;
        }

        /// <summary>
        /// Visits the data source, probe action, condition detection and write action members of a
        /// composite type in that order. Each member recurses through
        /// SearchManagementPackModuleTypeReference, and the recursion ends at types whose
        /// collections are empty.
        /// </summary>
        private bool SearchManagementPackModuleType(ManagementGroup mg, ManagementPackModuleType module)
        {
            //recursion!
            bool found = false;
            bool sfound;
            
            foreach (ManagementPackModuleTypeReference dsr in module.DataSourceCollection)
            {
                // The result is folded into found without short-circuiting, so later members are
                // still scanned.
                sfound = this.SearchManagementPackModuleTypeReference(mg, dsr);
                if (!found)
                {
                    found = sfound; 
                }
            }

            foreach (ManagementPackModuleTypeReference dsr in module.ProbeActionCollection)
            {
                sfound = this.SearchManagementPackModuleTypeReference(mg, dsr);
                if (!found)
                {
                    found = sfound;
                }
            }

            foreach (ManagementPackModuleTypeReference dsr in module.ConditionDetectionCollection)
            {
                sfound = this.SearchManagementPackModuleTypeReference(mg, dsr);
                if (!found)
                {
                    found = sfound;
                }
            }

            foreach (ManagementPackModuleTypeReference dsr in module.WriteActionCollection)
            {
                sfound = this.SearchManagementPackModuleTypeReference(mg, dsr);
                if (!found)
                {
                    found = sfound;
                }
            }
            return found;
        }

        /// <summary>
        /// The four module scanners below share one shape: search the module's own configuration,
        /// then recurse into its module type, and return true if either search found a profile.
        /// </summary>
        private bool SearchDataSource(ManagementGroup mg, ManagementPackDataSourceModule ds)
        {            
            //config
            string config = ds.Configuration;
            bool found = SecureReferenceMonitoringAlert.Search(mg, profiles, config);            
            //linked datasources module types
            ManagementPackElementReference<ManagementPackDataSourceModuleType> dsres = ds.TypeID;
            ManagementPackDataSourceModuleType dstype = dsres.GetElement();
            // The module type is searched even when the module's configuration already matched.
            bool sfound = this.SearchManagementPackModuleType(mg, dstype);
            if (!found)
            {
                found = sfound;
            }
            return found;
        }

        /// <summary>
        /// Used for task probes and diagnostics.
        /// </summary>
        private bool SearchProbe(ManagementGroup mg, ManagementPackProbeActionModule probe)
        {            
            //config
            string config = probe.Configuration;
            bool found = SecureReferenceMonitoringAlert.Search(mg, profiles, config);
            //linked probes module types
            ManagementPackElementReference<ManagementPackProbeActionModuleType> proberes
                = probe.TypeID;
            ManagementPackProbeActionModuleType pbtype = proberes.GetElement();
            bool sfound = this.SearchManagementPackModuleType(mg, pbtype);
            if (!found)
            {
                found = sfound;
            }
            return found;
        }

        /// <summary>
        /// Used for a rule's condition detection module.
        /// </summary>
        private bool SearchCondition(ManagementGroup mg, ManagementPackConditionDetectionModule cond)
        {            
            //config
            string config = cond.Configuration;
            bool found = SecureReferenceMonitoringAlert.Search(mg, profiles, config);
            //linked condition module types
            ManagementPackElementReference<ManagementPackConditionDetectionModuleType> condres
                = cond.TypeID;
            ManagementPackConditionDetectionModuleType cndtype = condres.GetElement();
            bool sfound = this.SearchManagementPackModuleType(mg, cndtype);
            if (!found)
            {
                found = sfound;
            }
            return found;
        }

        /// <summary>
        /// Used for rule and task write actions and for recoveries.
        /// </summary>
        private bool SearchWriteAction(ManagementGroup mg, ManagementPackWriteActionModule action)
        {            
            string config = action.Configuration;            
            bool found = SecureReferenceMonitoringAlert.Search(mg, profiles, config);
            //write action module type
            ManagementPackElementReference<ManagementPackWriteActionModuleType> wares
                = action.TypeID;
            ManagementPackWriteActionModuleType watype = wares.GetElement();
            bool sfound = this.SearchManagementPackModuleType(mg, watype);
            if (!found)
            {
                found = sfound;
            }
            return found;
        }
        #endregion
        
        #region security data sources

        /// <summary>
        /// Only not-found alerts produce accounts: parameter 2 is read as a hex account id and
        /// looked up in the management group. NotDefined alerts and all other rule ids return null,
        /// as does a lookup that finds nothing.
        /// </summary>
        public IList<MonitoringSecureData> GetAccounts()
        {
            string[] accounts = null;

            if (alert.MonitoringRuleId == new Guid(SecureReferenceGlobal.NotFound))
            {
                accounts = new string[1];
                // Single-element array, so the loop below runs once.
                accounts[0] = alert.Parameters[2];
            }

            if (alert.MonitoringRuleId == new Guid(SecureReferenceGlobal.NotDefined))
            {
                // This check comes before the lookup, so NotDefined alerts never touch the
                // management group here.
                return null;
            }//not defined -> general availability 

            if (null != accounts)
            {
                List<MonitoringSecureData> accs = new List<MonitoringSecureData>();
                foreach (string account in accounts)
                {
                    // The hex text is turned into the raw id bytes that GetMonitoringSecureData
                    // expects.
                    byte[] accid = SecureReferenceCommon.GetByteArrayFromHexString(account);
                    MonitoringSecureData acc = null;
                    try
                    {
                        if (!alert.ManagementGroup.IsConnected)
                        {
                            alert.ManagementGroup.Reconnect();
                        }
                        acc = alert.ManagementGroup.GetMonitoringSecureData(accid);
                        accs.Add(acc);
                    }
                    catch (ObjectNotFoundException)
                    {
                        // An account id that is not present is skipped instead of ending the whole
                        // lookup.
                        acc = null;
                    }
                }//scan accounts
                // An empty result is reported as null, so callers test for null only.
                if (accs.Count != 0)
                {
                    return accs;
                }
            }            
            return null;
        }

        /// <summary>
        /// Sets the approved health services for an account and returns false only when the
        /// Computer class cannot be found. Accounts of the ProfileProperty type are skipped and
        /// still return true.
        /// </summary>
        public bool Distribute(MonitoringSecureData account, 
                               DistributionType type,
                               IList<PartialMonitoringObject> alreadyDistributed)
        {
            if (MonitoringSecureDataType.ProfileProperty != account.SecureDataType)
            {
                ManagementGroup mg = account.ManagementGroup;
                if (!mg.IsConnected)
                {
                    mg.Reconnect();
                }
                ApprovedHealthServicesForDistribution<PartialMonitoringObject>
                   health = new ApprovedHealthServicesForDistribution<PartialMonitoringObject>();

                if (DistributionType.Specified == type)
                {
                    // The specific list is built from the callers' list and then extended, so the
                    // caller's collection itself is not changed.
                    health.Result = ApprovedHealthServicesResults.SpecificList;
                    health.HealthServices = new List<PartialMonitoringObject>();
                    foreach (PartialMonitoringObject reference in alreadyDistributed)
                    {
                        health.HealthServices.Add(reference);
                    }//copy alrady distributed                   
                    
                    //append the computer that triggered the alert
                    #region append computer that fired alert
                    MonitoringClass serverClass = mg.GetMonitoringClass(SystemMonitoringClass.Computer);
                    if (null == serverClass)
                    {
                        return false;
                    }
                    //server-based object
                    MonitoringObjectGenericCriteria servers
                        = new MonitoringObjectGenericCriteria(
                           string.Format("DisplayName = '{0}'", this.GetInstanceName().Replace("'", "''")));
                    foreach (PartialMonitoringObject partial in mg.GetPartialMonitoringObjects(servers))
                    {
                        // Only the first class of each object is compared, and only the first
                        // matching computer is added; if none matches, just the earlier entries
                        // are approved.
                        if (partial.GetMonitoringClasses()[0].Id == serverClass.Id)
                        {
                            health.HealthServices.Add(partial);
                            break;
                        }
                    }
                    #endregion  
                }
                

                if (DistributionType.All == type)
                {
                    // No list is set here; the result value alone selects every health service.
                    health.Result = ApprovedHealthServicesResults.AllHealthServices;
                }

                // The account is saved before its distribution is set.
                account.Update();
                mg.SetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account, health);
            }//we can publush agent-based accounts alerting                     
            return true;
        }
        #endregion

        #region data source strings

        /// <summary>
        /// Returns the cached file path while the file still exists. Otherwise it writes the alert
        /// context as HTML into an MHTML file in the temp folder and returns that path.
        /// </summary>
        public string GetUrl(ManagementGroup mg)
        {
            //create file and write context to it
            if (null != triggerUrl && File.Exists(triggerUrl))
            {
                return triggerUrl;
            }

            string path = Path.GetTempPath();
            string filepath = null;
            if (null != triggerUrl)
            {
                // A deleted file is recreated at its earlier path, so the returned path stays the
                // same across calls.
                filepath = triggerUrl;
            }
            else
            {
                // The alert id makes the name unique per alert, so alerts do not overwrite each
                // other's pages.
                filepath = path + "MomAlertProperties" +
                           alert.Id.ToString() + ".mht";
            }

            string context = this.GetContextHTML(mg);
            // The alert name, the "Alert" label, the id without hyphens and the raised time go
            // into the file's header fields.
            MhtmlDocument doc = new MhtmlDocument(
                filepath,
                alert.Name,
                "Alert",
                alert.Id.ToString("N"),
                alert.TimeRaised);
            // The context HTML replaces the {Content} placeholder in the EmptyHTML resource, and
            // the result becomes the document's single part at a fixed content location.
            doc.Document = new MhtmlPart(
                "http://localhost/alertproperties.htm",
                Properties.Resources.EmptyHTML.Replace("{Content}", context));
            doc.Save();

            // Set only after Save succeeds, so a failed write leaves the earlier state in place.
            triggerUrl = filepath;
            return triggerUrl;
        }

        /// <summary>
        /// Transforms the alert context once through SecureReferenceCommon.TransformDatatype and
        /// caches the markup as text. The management group is reconnected first because the
        /// transform is given it.
        /// </summary>
        private string GetContextHTML(ManagementGroup mg)
        {
            if (null != triggerHTML)
            {
                return triggerHTML;
            }

            if (!mg.IsConnected)
            {
                mg.Reconnect();
            }

            XPathDocument transform = SecureReferenceCommon.TransformDatatype(mg, contextNavigator);
            // OuterXml of the transformed document's root is the markup inserted into the page.
            triggerHTML = transform.CreateNavigator().OuterXml;
            return triggerHTML;
        }
        #endregion

        #region internals        
        /// <summary>
        /// Plain accessors that expose the wrapped alert and its identifiers without any caching or
        /// connection checks.
        /// </summary>
        public ManagementGroup GetManagementGroup()
        {
            return alert.ManagementGroup;
        }

        public MonitoringAlert GetAlert()
        {
            return alert;
        }

        public Guid GetAlertId()
        {
            return alert.Id;
        }
        
        public Guid GetAlertRuleId()
        {
            return alert.MonitoringRuleId;
        }
        #endregion
    }
}
