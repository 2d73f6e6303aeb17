// Stand-in for the management-group SDK: management pack elements (classes, workflows, modules
// and module types, Run As profiles, data types, string resources) read from the group's file.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Mom.Internal;

namespace Microsoft.EnterpriseManagement.Configuration
{
    public enum ManagementPackAlertSeverity
    {
        Information,
        Warning,
        Error
    }

    public enum ManagementPackWorkflowPriority
    {
        Low,
        Normal,
        High
    }

    /// <summary>
    /// Only Computer exists here, while the SDK's enum lists many more system classes.
    /// </summary>
    public enum SystemMonitoringClass
    {
        Computer
    }

    public class ManagementPack
    {
        internal ManagementPack(XElement e)
        {
            Name = (string)e.Attribute("Name");
            DisplayName = (string)e.Attribute("DisplayName");
            KeyToken = (string)e.Attribute("KeyToken");
        }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Internal here, so callers cannot read it, while the SDK's ManagementPack exposes
        /// KeyToken publicly.
        /// </summary>
        internal string KeyToken { get; private set; }
    }

    /// <summary>
    /// An element of a management pack; without an Id in the file, its id is derived from the
    /// pack's name and key token and its own name.
    /// </summary>
    public abstract class ManagementPackElement
    {
        private readonly ManagementPack managementPack;

        internal ManagementPackElement(ManagementGroup group, ManagementPack mp, XElement e)
        {
            managementPack = mp;
            ManagementGroup = group;
            Name = (string)e.Attribute("Name");
            DisplayName = (string)e.Attribute("DisplayName");
            Description = (string)e.Attribute("Description");
            Id = (Guid?)e.Attribute("Id") ?? IdUtil.GetMPObjectIdAsGuid(mp.Name, mp.KeyToken, Name);
        }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }

        public string Description { get; private set; }

        public ManagementGroup ManagementGroup { get; private set; }

        public ManagementPack GetManagementPack()
        {
            return managementPack;
        }

        internal static ReadOnlyCollection<T> Modules<T>(XElement e, string name, Func<XElement, T> create)
        {
            return e.Elements(name).Select(create).ToList().AsReadOnly();
        }
    }

    public class MonitoringClass : ManagementPackElement
    {
        private readonly ReadOnlyCollection<MonitoringClassProperty> properties;

        internal MonitoringClass(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            if (e.Attribute("System") != null)
            {
                SystemClass = (SystemMonitoringClass)Enum.Parse(typeof(SystemMonitoringClass), (string)e.Attribute("System"));
            }
            properties = Modules(e, "Property", p => new MonitoringClassProperty(p));
        }

        internal SystemMonitoringClass? SystemClass { get; private set; }

        public MonitoringClassProperty GetMonitoringProperty(Guid id)
        {
            foreach (MonitoringClassProperty property in properties)
            {
                if (property.Id == id)
                {
                    return property;
                }
            }
            throw new ObjectNotFoundException(string.Format("The class {0} has no property {1}", Name, id));
        }
    }

    public class MonitoringClassProperty
    {
        internal MonitoringClassProperty(XElement e)
        {
            Id = (Guid)e.Attribute("Id");
            DisplayName = (string)e.Attribute("DisplayName");
        }

        /// <summary>
        /// Internal here, while the SDK's class property exposes its Id publicly.
        /// </summary>
        internal Guid Id { get; private set; }

        public string DisplayName { get; private set; }
    }

    public class MonitoringSecureReference : ManagementPackElement
    {
        internal MonitoringSecureReference(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class MonitoringStringResource : ManagementPackElement
    {
        internal MonitoringStringResource(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class MonitoringDataType : ManagementPackElement
    {
        private readonly string transform;

        internal MonitoringDataType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            transform = e.Element("Transform").Elements().Single().ToString();
        }

        public string GetTransform()
        {
            return transform;
        }
    }

    public class ManagementPackElementReference<T>
        where T : ManagementPackModuleType
    {
        private readonly ManagementGroup group;
        private readonly string name;

        internal ManagementPackElementReference(ManagementGroup group, string name)
        {
            this.group = group;
            this.name = name;
        }

        public T GetElement()
        {
            T element = group.GetModuleType(name) as T;
            if (element == null)
            {
                throw new ObjectNotFoundException(string.Format("The module type {0} is not a {1}", name, typeof(T).Name));
            }
            return element;
        }
    }

    /// <summary>
    /// A module of a workflow or of a composite module type: its configuration is the text inside
    /// its element, and TypeID names its module type.
    /// </summary>
    public abstract class ManagementPackModule<T>
        where T : ManagementPackModuleType
    {
        internal ManagementPackModule(ManagementGroup group, XElement e)
        {
            Configuration = string.Concat(e.Nodes());
            TypeID = new ManagementPackElementReference<T>(group, (string)e.Attribute("TypeID"));
        }

        public string Configuration { get; private set; }

        public ManagementPackElementReference<T> TypeID { get; private set; }
    }

    public class ManagementPackDataSourceModule : ManagementPackModule<ManagementPackDataSourceModuleType>
    {
        internal ManagementPackDataSourceModule(ManagementGroup group, XElement e)
            : base(group, e)
        {
        }
    }

    public class ManagementPackProbeActionModule : ManagementPackModule<ManagementPackProbeActionModuleType>
    {
        internal ManagementPackProbeActionModule(ManagementGroup group, XElement e)
            : base(group, e)
        {
        }
    }

    public class ManagementPackConditionDetectionModule : ManagementPackModule<ManagementPackConditionDetectionModuleType>
    {
        internal ManagementPackConditionDetectionModule(ManagementGroup group, XElement e)
            : base(group, e)
        {
        }
    }

    public class ManagementPackWriteActionModule : ManagementPackModule<ManagementPackWriteActionModuleType>
    {
        internal ManagementPackWriteActionModule(ManagementGroup group, XElement e)
            : base(group, e)
        {
        }
    }

    public class ManagementPackModuleTypeReference : ManagementPackModule<ManagementPackModuleType>
    {
        internal ManagementPackModuleTypeReference(ManagementGroup group, XElement e)
            : base(group, e)
        {
        }
    }

    /// <summary>
    /// A module type; a composite one holds member modules, each again with a configuration and a
    /// type. A native one has none.
    /// </summary>
    public abstract class ManagementPackModuleType : ManagementPackElement
    {
        internal ManagementPackModuleType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            DataSourceCollection = Modules(e, "DataSource", m => new ManagementPackModuleTypeReference(group, m));
            ProbeActionCollection = Modules(e, "ProbeAction", m => new ManagementPackModuleTypeReference(group, m));
            ConditionDetectionCollection = Modules(e, "ConditionDetection", m => new ManagementPackModuleTypeReference(group, m));
            WriteActionCollection = Modules(e, "WriteAction", m => new ManagementPackModuleTypeReference(group, m));
        }

        public ReadOnlyCollection<ManagementPackModuleTypeReference> DataSourceCollection { get; private set; }

        public ReadOnlyCollection<ManagementPackModuleTypeReference> ProbeActionCollection { get; private set; }

        public ReadOnlyCollection<ManagementPackModuleTypeReference> ConditionDetectionCollection { get; private set; }

        public ReadOnlyCollection<ManagementPackModuleTypeReference> WriteActionCollection { get; private set; }
    }

    public class ManagementPackDataSourceModuleType : ManagementPackModuleType
    {
        internal ManagementPackDataSourceModuleType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class ManagementPackProbeActionModuleType : ManagementPackModuleType
    {
        internal ManagementPackProbeActionModuleType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class ManagementPackConditionDetectionModuleType : ManagementPackModuleType
    {
        internal ManagementPackConditionDetectionModuleType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class ManagementPackWriteActionModuleType : ManagementPackModuleType
    {
        internal ManagementPackWriteActionModuleType(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    /// <summary>
    /// Only the modules are read from the file here, and a rule has no target, category or enabled
    /// state, all of which the SDK's rule carries.
    /// </summary>
    public class MonitoringRule : ManagementPackElement
    {
        internal MonitoringRule(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            DataSourceCollection = Modules(e, "DataSource", m => new ManagementPackDataSourceModule(group, m));
            ConditionDetection = Modules(e, "ConditionDetection", m => new ManagementPackConditionDetectionModule(group, m)).SingleOrDefault();
            WriteActionCollection = Modules(e, "WriteAction", m => new ManagementPackWriteActionModule(group, m));
        }

        public ReadOnlyCollection<ManagementPackDataSourceModule> DataSourceCollection { get; private set; }

        public ManagementPackConditionDetectionModule ConditionDetection { get; private set; }

        public ReadOnlyCollection<ManagementPackWriteActionModule> WriteActionCollection { get; private set; }
    }

    /// <summary>
    /// A monitor here has only the shared element fields, with no target, type or alert settings,
    /// which the SDK's monitor carries.
    /// </summary>
    public class ManagementPackMonitor : ManagementPackElement
    {
        internal ManagementPackMonitor(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
        }
    }

    public class MonitoringDiscovery : ManagementPackElement
    {
        internal MonitoringDiscovery(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            DataSource = Modules(e, "DataSource", m => new ManagementPackDataSourceModule(group, m)).Single();
        }

        public ManagementPackDataSourceModule DataSource { get; private set; }
    }

    public class MonitoringTask : ManagementPackElement
    {
        internal MonitoringTask(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            ProbeAction = Modules(e, "ProbeAction", m => new ManagementPackProbeActionModule(group, m)).SingleOrDefault();
            WriteAction = Modules(e, "WriteAction", m => new ManagementPackWriteActionModule(group, m)).SingleOrDefault();
        }

        public ManagementPackProbeActionModule ProbeAction { get; private set; }

        public ManagementPackWriteActionModule WriteAction { get; private set; }
    }

    public class MonitoringDiagnostic : ManagementPackElement
    {
        internal MonitoringDiagnostic(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            ProbeAction = Modules(e, "ProbeAction", m => new ManagementPackProbeActionModule(group, m)).Single();
        }

        public ManagementPackProbeActionModule ProbeAction { get; private set; }
    }

    public class MonitoringRecovery : ManagementPackElement
    {
        internal MonitoringRecovery(ManagementGroup group, ManagementPack mp, XElement e)
            : base(group, mp, e)
        {
            WriteAction = Modules(e, "WriteAction", m => new ManagementPackWriteActionModule(group, m)).Single();
        }

        public ManagementPackWriteActionModule WriteAction { get; private set; }
    }

    public class MonitoringSecureReferenceCriteria : QueryCriteria
    {
        public MonitoringSecureReferenceCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringRuleCriteria : QueryCriteria
    {
        public MonitoringRuleCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitorCriteria : QueryCriteria
    {
        public MonitorCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringDiscoveryCriteria : QueryCriteria
    {
        public MonitoringDiscoveryCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringTaskCriteria : QueryCriteria
    {
        public MonitoringTaskCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringDiagnosticCriteria : QueryCriteria
    {
        public MonitoringDiagnosticCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringRecoveryCriteria : QueryCriteria
    {
        public MonitoringRecoveryCriteria(string criteria)
            : base(criteria)
        {
        }
    }
}
