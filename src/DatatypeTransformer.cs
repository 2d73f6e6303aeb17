//===================================================================
// DatatypeTransformer Class
//
// Supports the Presentation: Generic alert propery transform.
//===================================================================

using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.XPath;
using Microsoft.Win32;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Mom.Internal;

namespace OpsMgr.Tools.SecureReference
{
    /// <summary>
    /// Transformer for all datatype types
    /// </summary>
    public sealed class DatatypeTransformer
    {
        private ManagementGroup managementGroup;

        /// <summary>
        /// Constructs new transformer
        /// </summary>
        /// <param name="group">Management pack elements service that we cooperate with</param>
        internal DatatypeTransformer(ManagementGroup group)
        {
            managementGroup = group;
        }

        /// <summary>
        /// Convert the guid to a dislay name
        /// </summary>
        /// <returns>display name of element or ""</returns>
        public string GetClassDisplayName(string id)
        {
            // A string that is not a Guid throws FormatException, and that exception propagates up
            // through the XSLT transform.
            Guid objectId = new Guid(id);
            return GetClassDisplayNameImpl(objectId);
        }

        /// <summary>
        /// Convert the guid to a dislay name
        /// </summary>
        /// <returns>display name of element or ""</returns>
        public string GetPropertyDisplayName(string id, string propId)
        {
            Guid objectId = new Guid(id);
            Guid propertyId = new Guid(propId);
            return GetPropertyDisplayNameImpl(objectId, propertyId);
        }

        /// <summary>
        /// Convert the guid to a dislay name
        /// </summary>
        /// <returns>display name of element or ""</returns>
        public string GetObjectDisplayName(string id)
        {
            Guid objectId = new Guid(id);
            return GetObjectDisplayNameImpl(objectId);
        }

        /// <summary>
        /// Convert the guid to a dislay name
        /// </summary>
        /// <returns>display name of element or ""</returns>
        public string GetMonitorDisplayName(string id)
        {
            Guid objectId = new Guid(id);
            return GetMonitorDisplayNameImpl(objectId);
        }

        /// <summary>
        /// Convert the workflow name to a dislay name
        /// </summary>
        /// <returns>display name of element or the name itself</returns>
        public string GetWorkflowDisplayNameFromString(string id)
        {
            string displayName = string.Empty;
            // The id is put between quotes without escaping, so an id containing an apostrophe
            // changes or breaks the criteria expression.
            string workflowName = string.Format(
                CultureInfo.InvariantCulture,
                "[Name] = '{0}'",
                id);

            // displayName is still empty here, so this check is always true; each lookup below
            // returns as soon as it finds a match.
            if (string.IsNullOrEmpty(displayName))
            {
                //Try to get Rule
                MonitoringRuleCriteria ruleCriteria = new MonitoringRuleCriteria(workflowName);
                ReadOnlyCollection<MonitoringRule> rule = managementGroup.GetMonitoringRules(ruleCriteria);

                if (rule.Count >= 1)
                {
                    displayName = rule[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            //Try to get Monitor
            if (string.IsNullOrEmpty(displayName))
            {
                MonitorCriteria monitorCriteria = new MonitorCriteria(workflowName);
                ReadOnlyCollection<ManagementPackMonitor> monitor = managementGroup.GetMonitors(monitorCriteria);

                if (monitor.Count >= 1)
                {
                    displayName = monitor[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            //Try to get Discovery
            if (string.IsNullOrEmpty(displayName))
            {
                MonitoringDiscoveryCriteria discoveryCriteria = new MonitoringDiscoveryCriteria(workflowName);
                ReadOnlyCollection<MonitoringDiscovery> discoveries = managementGroup.GetMonitoringDiscoveries(discoveryCriteria);

                if (discoveries.Count >= 1)
                {
                    displayName = discoveries[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            //Try to get Task
            if (string.IsNullOrEmpty(displayName))
            {
                MonitoringTaskCriteria taskCriteria = new MonitoringTaskCriteria(workflowName);
                ReadOnlyCollection<MonitoringTask> tasks = managementGroup.GetMonitoringTasks(taskCriteria);

                if (tasks.Count >= 1)
                {
                    displayName = tasks[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            //Try to get Diagnostic
            if (string.IsNullOrEmpty(displayName))
            {
                MonitoringDiagnosticCriteria diagnosticCriteria = new MonitoringDiagnosticCriteria(workflowName);
                ReadOnlyCollection<MonitoringDiagnostic> diagnostics = managementGroup.GetMonitoringDiagnostics(diagnosticCriteria);

                if (diagnostics.Count >= 1)
                {
                    displayName = diagnostics[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            //Try to get Recovery
            if (string.IsNullOrEmpty(displayName))
            {
                MonitoringRecoveryCriteria recoveryCriteria = new MonitoringRecoveryCriteria(workflowName);
                ReadOnlyCollection<MonitoringRecovery> recoveries = managementGroup.GetMonitoringRecoveries(recoveryCriteria);

                if (recoveries.Count >= 1)
                {
                    displayName = recoveries[0].DisplayName;

                    if (string.IsNullOrEmpty(displayName))
                    {
                        displayName = id;
                    }

                    return displayName;
                }
            }

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = id;
            }

            return displayName;
        }

        /// <summary>
        /// Convert from an HRESULT to a message
        /// </summary>
        /// <param name="errorCode">An HRESULT</param>
        /// <returns>An empty message</returns>
        public string GetMessageForHR(long errorCode)
        {
            string message = string.Empty;
            return message;
        }

        /// <summary>
        /// Convert from MPName and id resource name to string
        /// </summary>
        /// <param name="mpName">Name of MP</param>
        /// <param name="publicKeyToken">Public key token</param>
        /// <param name="resourceName">Resource name</param>
        /// <returns>name of the string resource</returns>
        public string GetStringResource(string mpName, string publicKeyToken, string resourceName)
        {
            // This initial value is always overwritten, so resourceName is not used as a fallback
            // when the lookup fails.
            string stringResource = resourceName;

            Guid id = IdUtil.GetMPObjectIdAsGuid(mpName, publicKeyToken, resourceName);
            MonitoringStringResource stringResourceElement = managementGroup.GetMonitoringStringResource(id);
            stringResource = stringResourceElement.DisplayName;

            return stringResource;
        }

        /// <summary>
        /// Format the date as local time
        /// </summary>
        /// <param name="date">date</param>
        /// <returns>formatted date</returns>
        public string FormatDateTime(DateTime date)
        {
            // Formats with the current culture and the machine's local time zone, so the same date
            // reads differently from one client to another.
            return date.ToLocalTime().ToString();
        }

        /// <summary>
        /// Perform the transformation
        /// </summary>
        /// <param name="xmlInput">input xml</param>
        /// <returns>Transform of input</returns>
        public XPathNodeIterator Transform(XPathNodeIterator xmlInput)
        {
            // A null result from TransformDatatype, for a node with no element child, makes this
            // call throw.
            xmlInput.MoveNext();
            XPathDocument data = SecureReferenceCommon.TransformDatatype(managementGroup, xmlInput.Current);
            return data.CreateNavigator().Select(".");
        }

        /// <summary>
        /// Get the display name of the class
        /// </summary>
        /// <param name="objectId">Class id</param>
        /// <returns>Display name or the id</returns>
        public string GetClassDisplayNameImpl(Guid objectId)
        {
            string displayName = string.Empty;

            // now get the display name.
            MonitoringClass classType = this.managementGroup.GetMonitoringClass(objectId);
            displayName = classType.DisplayName;

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = objectId.ToString();
            }

            return displayName;
        }

        /// <summary>
        /// Get the display name of the class property
        /// </summary>
        /// <param name="objectId">Class id</param>
        /// <param name="propId">Property id</param>
        /// <returns>Display name or the property id</returns>
        public string GetPropertyDisplayNameImpl(Guid objectId, Guid propId)
        {
            string displayName = string.Empty;

            // now get the display name.
            MonitoringClass classType = this.managementGroup.GetMonitoringClass(objectId);
            MonitoringClassProperty classProperty = classType.GetMonitoringProperty(propId);
            displayName = classProperty.DisplayName;

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = propId.ToString();
            }

            return displayName;
        }

        /// <summary>
        /// Get the display name of the monitoring object
        /// </summary>
        /// <param name="objectId">Object id</param>
        /// <returns>Display name or the id</returns>
        public string GetObjectDisplayNameImpl(Guid objectId)
        {
            string displayName = string.Empty;

            // now get the display name.
            PartialMonitoringObject classObject = this.managementGroup.GetMonitoringObject(objectId);
            displayName = classObject.DisplayName;

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = objectId.ToString();
            }

            return displayName;
        }

        /// <summary>
        /// Get the display name of the monitor
        /// </summary>
        /// <param name="objectId">Monitor id</param>
        /// <returns>Display name or the id</returns>
        public string GetMonitorDisplayNameImpl(Guid objectId)
        {
            string displayName = string.Empty;

            // now get the display name.
            ManagementPackMonitor monitor = this.managementGroup.GetMonitor(objectId);
            displayName = monitor.DisplayName;

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = objectId.ToString();
            }

            return displayName;
        }
    }
}
