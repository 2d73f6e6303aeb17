// Stand-in for the management-group SDK: a group is read from "<server name>.xml" in the folder
// that OPSMGR_STUB_SERVERS names and kept in memory for the life of the process. Sign-in is not
// rebuilt: user name, domain and password are taken as given.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Monitoring.Security;

namespace Microsoft.EnterpriseManagement
{
    public class ManagementGroupConnectionSettings
    {
        public ManagementGroupConnectionSettings(string serverName)
        {
            ServerName = serverName;
        }

        public string ServerName { get; private set; }

        public string UserName { get; set; }

        public string Domain { get; set; }

        public SecureString Password { get; set; }
    }

    public class ManagementGroup
    {
        private static readonly Dictionary<string, ManagementGroup> loaded = new Dictionary<string, ManagementGroup>();

        private readonly List<MonitoringClass> classes = new List<MonitoringClass>();
        private readonly List<PartialMonitoringObject> objects = new List<PartialMonitoringObject>();
        private readonly Dictionary<string, ManagementPackModuleType> moduleTypes = new Dictionary<string, ManagementPackModuleType>();
        private readonly List<MonitoringRule> rules = new List<MonitoringRule>();
        private readonly List<ManagementPackMonitor> monitors = new List<ManagementPackMonitor>();
        private readonly List<MonitoringDiscovery> discoveries = new List<MonitoringDiscovery>();
        private readonly List<MonitoringTask> tasks = new List<MonitoringTask>();
        private readonly List<MonitoringDiagnostic> diagnostics = new List<MonitoringDiagnostic>();
        private readonly List<MonitoringRecovery> recoveries = new List<MonitoringRecovery>();
        private readonly List<MonitoringSecureReference> profiles = new List<MonitoringSecureReference>();
        private readonly List<MonitoringDataType> dataTypes = new List<MonitoringDataType>();
        private readonly Dictionary<Guid, MonitoringStringResource> stringResources = new Dictionary<Guid, MonitoringStringResource>();
        private readonly List<MonitoringSecureData> accounts = new List<MonitoringSecureData>();
        private readonly List<MonitoringAlert> alerts = new List<MonitoringAlert>();

        private ManagementGroup(XElement group)
        {
            Name = (string)group.Attribute("Name");
            foreach (XElement pack in group.Elements("ManagementPack"))
            {
                ManagementPack mp = new ManagementPack(pack);
                foreach (XElement e in pack.Elements())
                {
                    LoadElement(mp, e);
                }
            }
            foreach (XElement e in group.Elements("Object"))
            {
                objects.Add(new PartialMonitoringObject(e, ((string)e.Attribute("Classes")).Split(' ').Select(n => classes.Single(c => c.Name == n))));
            }
            foreach (XElement e in group.Elements("Account"))
            {
                accounts.Add(new MonitoringSecureData(this, e, e.Elements("ApprovedComputer").Select(c => objects.Single(o => o.DisplayName == c.Value))));
            }
            foreach (XElement e in group.Elements("Alert"))
            {
                alerts.Add(new MonitoringAlert(this, e));
            }
        }

        private void LoadElement(ManagementPack mp, XElement e)
        {
            switch (e.Name.LocalName)
            {
                case "Class": classes.Add(new MonitoringClass(this, mp, e)); break;
                case "DataSourceModuleType": AddModuleType(new ManagementPackDataSourceModuleType(this, mp, e)); break;
                case "ProbeActionModuleType": AddModuleType(new ManagementPackProbeActionModuleType(this, mp, e)); break;
                case "ConditionDetectionModuleType": AddModuleType(new ManagementPackConditionDetectionModuleType(this, mp, e)); break;
                case "WriteActionModuleType": AddModuleType(new ManagementPackWriteActionModuleType(this, mp, e)); break;
                case "Rule": rules.Add(new MonitoringRule(this, mp, e)); break;
                case "Monitor": monitors.Add(new ManagementPackMonitor(this, mp, e)); break;
                case "Discovery": discoveries.Add(new MonitoringDiscovery(this, mp, e)); break;
                case "Task": tasks.Add(new MonitoringTask(this, mp, e)); break;
                case "Diagnostic": diagnostics.Add(new MonitoringDiagnostic(this, mp, e)); break;
                case "Recovery": recoveries.Add(new MonitoringRecovery(this, mp, e)); break;
                case "Profile": profiles.Add(new MonitoringSecureReference(this, mp, e)); break;
                case "DataType": dataTypes.Add(new MonitoringDataType(this, mp, e)); break;
                case "StringResource":
                    MonitoringStringResource resource = new MonitoringStringResource(this, mp, e);
                    stringResources.Add(resource.Id, resource);
                    break;
                default: throw new InvalidDataException("Unknown management pack element " + e.Name);
            }
        }

        private void AddModuleType(ManagementPackModuleType type)
        {
            moduleTypes.Add(type.Name, type);
        }

        /// <summary>
        /// Loads the group of that server once; later connects see the changes made before.
        /// </summary>
        public static ManagementGroup Connect(ManagementGroupConnectionSettings settings)
        {
            string folder = Environment.GetEnvironmentVariable("OPSMGR_STUB_SERVERS") ?? ".";
            string path = Path.GetFullPath(Path.Combine(folder, settings.ServerName + ".xml"));
            ManagementGroup group;
            lock (loaded)
            {
                if (!loaded.TryGetValue(path, out group))
                {
                    if (!File.Exists(path))
                    {
                        throw new ObjectNotFoundException(string.Format("The management server '{0}' was not found ({1} does not exist).", settings.ServerName, path));
                    }

                    group = new ManagementGroup(XElement.Load(path));
                    loaded.Add(path, group);
                }
            }

            // All connections to one server share this instance, so the latest Connect decides the
            // user name for every earlier handle too, including the user recorded in alert
            // history. The SDK keeps each connection's own identity.
            group.UserName = string.IsNullOrEmpty(settings.UserName)
                ? Environment.UserDomainName + "\\" + Environment.UserName
                : (string.IsNullOrEmpty(settings.Domain) ? settings.UserName : settings.Domain + "\\" + settings.UserName);
            group.IsConnected = true;
            return group;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Set true by Connect and Reconnect and never cleared in this stub, while the SDK's flag
        /// turns false once the server connection is lost. For the same reason, nothing here ever
        /// raises ServerDisconnectedException.
        /// </summary>
        public bool IsConnected { get; private set; }

        internal string UserName { get; private set; }

        /// <summary>
        /// Only sets the flag in this stub, while the SDK's Reconnect re-establishes the session
        /// with the server.
        /// </summary>
        public void Reconnect()
        {
            IsConnected = true;
        }

        /// <summary>
        /// Alert criteria can name only the six columns below, and DataTable.Select throws on
        /// properties such as Severity, Owner or TimeRaised, which the SDK's alert criteria accept.
        /// </summary>
        public ReadOnlyCollection<MonitoringAlert> GetMonitoringAlerts(MonitoringAlertCriteria criteria)
        {
            // The group keeps the records; callers get copies whose changes count once updated.
            return QueryCriteria.Select(alerts, criteria,
                new QueryColumn<MonitoringAlert>("Id", typeof(Guid), a => a.Id),
                new QueryColumn<MonitoringAlert>("Name", typeof(string), a => a.Name),
                new QueryColumn<MonitoringAlert>("IsMonitorAlert", typeof(bool), a => a.IsMonitorAlert),
                new QueryColumn<MonitoringAlert>("AlertParams", typeof(string), a => a.Parameters.Count == 0 ? null : string.Join(",", a.Parameters)),
                new QueryColumn<MonitoringAlert>("ResolutionState", typeof(int), a => (int)a.ResolutionState),
                new QueryColumn<MonitoringAlert>("MonitoringRuleId", typeof(Guid), a => a.MonitoringRuleId))
                .Select(a => a.Copy()).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<MonitoringRule> GetMonitoringRules(MonitoringRuleCriteria criteria)
        {
            return QueryCriteria.SelectElements(rules, criteria);
        }

        public ReadOnlyCollection<ManagementPackMonitor> GetMonitors(MonitorCriteria criteria)
        {
            return QueryCriteria.SelectElements(monitors, criteria);
        }

        public ReadOnlyCollection<MonitoringDiscovery> GetMonitoringDiscoveries(MonitoringDiscoveryCriteria criteria)
        {
            return QueryCriteria.SelectElements(discoveries, criteria);
        }

        public ReadOnlyCollection<MonitoringTask> GetMonitoringTasks(MonitoringTaskCriteria criteria)
        {
            return QueryCriteria.SelectElements(tasks, criteria);
        }

        public ReadOnlyCollection<MonitoringDiagnostic> GetMonitoringDiagnostics(MonitoringDiagnosticCriteria criteria)
        {
            return QueryCriteria.SelectElements(diagnostics, criteria);
        }

        public ReadOnlyCollection<MonitoringRecovery> GetMonitoringRecoveries(MonitoringRecoveryCriteria criteria)
        {
            return QueryCriteria.SelectElements(recoveries, criteria);
        }

        public ReadOnlyCollection<MonitoringSecureReference> GetMonitoringSecureReferences(MonitoringSecureReferenceCriteria criteria)
        {
            return QueryCriteria.SelectElements(profiles, criteria);
        }

        /// <summary>
        /// Only Id and DisplayName can be named in the criteria here, while the SDK's object
        /// criteria accept further properties.
        /// </summary>
        public ReadOnlyCollection<PartialMonitoringObject> GetPartialMonitoringObjects(MonitoringObjectGenericCriteria criteria)
        {
            return QueryCriteria.Select(objects, criteria,
                new QueryColumn<PartialMonitoringObject>("Id", typeof(Guid), o => o.Id),
                new QueryColumn<PartialMonitoringObject>("DisplayName", typeof(string), o => o.DisplayName));
        }

        public ReadOnlyCollection<MonitoringDataType> GetMonitoringDataTypes(string name)
        {
            return dataTypes.Where(t => t.Name == name).ToList().AsReadOnly();
        }

        public MonitoringSecureData GetMonitoringSecureData(byte[] id)
        {
            return Find(accounts.Where(a => a.StorageId.SequenceEqual(id)), "Run As account", BitConverter.ToString(id));
        }

        public MonitoringClass GetMonitoringClass(Guid id)
        {
            return Find(classes.Where(c => c.Id == id), "class", id);
        }

        public MonitoringClass GetMonitoringClass(SystemMonitoringClass systemClass)
        {
            return Find(classes.Where(c => c.SystemClass == systemClass), "class", systemClass);
        }

        public PartialMonitoringObject GetMonitoringObject(Guid id)
        {
            return Find(objects.Where(o => o.Id == id), "monitoring object", id);
        }

        public ManagementPackMonitor GetMonitor(Guid id)
        {
            return Find(monitors.Where(m => m.Id == id), "monitor", id);
        }

        public MonitoringStringResource GetMonitoringStringResource(Guid id)
        {
            MonitoringStringResource resource;
            if (!stringResources.TryGetValue(id, out resource))
            {
                throw new ObjectNotFoundException("No string resource has the id " + id);
            }
            return resource;
        }

        public IApprovedHealthServicesForDistribution<T> GetApprovedHealthServicesForDistribution<T>(MonitoringSecureData account)
            where T : PartialMonitoringObject
        {
            ApprovedHealthServicesForDistribution<T> approved = new ApprovedHealthServicesForDistribution<T>();
            approved.Result = account.Distribution;
            approved.HealthServices = account.Approved.Cast<T>().ToList();
            return approved;
        }

        public void SetApprovedHealthServicesForDistribution<T>(MonitoringSecureData account, ApprovedHealthServicesForDistribution<T> approved)
            where T : PartialMonitoringObject
        {
            account.Distribution = approved.Result;
            account.Approved = approved.HealthServices == null ? new List<PartialMonitoringObject>() : approved.HealthServices.Cast<PartialMonitoringObject>().ToList();
        }

        internal ManagementPackModuleType GetModuleType(string name)
        {
            ManagementPackModuleType type;
            if (!moduleTypes.TryGetValue(name, out type))
            {
                throw new ObjectNotFoundException("No module type is named " + name);
            }
            return type;
        }

        private static T Find<T>(IEnumerable<T> found, string kind, object id)
        {
            foreach (T item in found)
            {
                return item;
            }
            throw new ObjectNotFoundException(string.Format("No {0} has the id {1}", kind, id));
        }
    }
}
