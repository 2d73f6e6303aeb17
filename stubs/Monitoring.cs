// Stand-in for the management-group SDK: alerts with their history, and monitoring objects, read
// from the group's file.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public class PartialMonitoringObject
    {
        private readonly ReadOnlyCollection<MonitoringClass> classes;

        internal PartialMonitoringObject(XElement e, IEnumerable<MonitoringClass> classes)
        {
            Id = (Guid)e.Attribute("Id");
            DisplayName = (string)e.Attribute("DisplayName");
            this.classes = classes.ToList().AsReadOnly();
        }

        public Guid Id { get; private set; }

        public string DisplayName { get; private set; }

        public ReadOnlyCollection<MonitoringClass> GetMonitoringClasses()
        {
            return classes;
        }
    }

    public class MonitoringAlertHistory
    {
        internal MonitoringAlertHistory(DateTime timeModified, string modifiedBy, string comments)
        {
            Id = Guid.NewGuid();
            TimeModified = timeModified;
            ModifiedBy = modifiedBy;
            Comments = comments;
        }

        public Guid Id { get; private set; }

        public DateTime TimeModified { get; private set; }

        public string ModifiedBy { get; private set; }

        public string Comments { get; private set; }
    }

    /// <summary>
    /// The group keeps one record of each alert and hands out copies; Update writes a copy's
    /// resolution state and owner back to the record and adds a history entry.
    /// </summary>
    public class MonitoringAlert
    {
        private readonly List<MonitoringAlertHistory> history = new List<MonitoringAlertHistory>();
        private MonitoringAlert record;

        internal MonitoringAlert(ManagementGroup group, XElement e)
        {
            ManagementGroup = group;
            Id = (Guid)e.Attribute("Id");
            Name = (string)e.Attribute("Name");
            Description = (string)e.Element("Description");
            MonitoringRuleId = (Guid)e.Attribute("RuleId");
            IsMonitorAlert = (bool?)e.Attribute("IsMonitorAlert") ?? false;
            ResolutionState = (byte)(int)e.Attribute("ResolutionState");
            Owner = (string)e.Attribute("Owner");
            TicketId = (string)e.Attribute("TicketId");
            RepeatCount = (int?)e.Attribute("RepeatCount") ?? 0;
            TimeRaised = ((DateTime)e.Attribute("TimeRaised")).ToUniversalTime();
            Severity = (ManagementPackAlertSeverity)Enum.Parse(typeof(ManagementPackAlertSeverity), (string)e.Attribute("Severity"));
            Priority = (ManagementPackWorkflowPriority)Enum.Parse(typeof(ManagementPackWorkflowPriority), (string)e.Attribute("Priority"));
            MonitoringObjectDisplayName = (string)e.Attribute("Source");
            Parameters = e.Elements("Parameter").Select(p => p.Value).ToList().AsReadOnly();
            Context = e.Element("Context").Elements().Single().ToString(SaveOptions.DisableFormatting);
            foreach (XElement h in e.Elements("History"))
            {
                history.Add(new MonitoringAlertHistory(((DateTime)h.Attribute("Time")).ToUniversalTime(), (string)h.Attribute("User"), h.Value));
            }
        }

        public ManagementGroup ManagementGroup { get; private set; }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public Guid MonitoringRuleId { get; private set; }

        public bool IsMonitorAlert { get; private set; }

        public byte ResolutionState { get; set; }

        public string Owner { get; set; }

        public string TicketId { get; private set; }

        public int RepeatCount { get; private set; }

        public DateTime TimeRaised { get; private set; }

        public ManagementPackAlertSeverity Severity { get; private set; }

        public ManagementPackWorkflowPriority Priority { get; private set; }

        public string MonitoringObjectDisplayName { get; private set; }

        public ReadOnlyCollection<string> Parameters { get; private set; }

        public string Context { get; private set; }

        internal MonitoringAlert Copy()
        {
            MonitoringAlert copy = (MonitoringAlert)MemberwiseClone();
            copy.record = this;
            return copy;
        }

        public void Update(string comments)
        {
            MonitoringAlert target = record ?? this;
            target.ResolutionState = ResolutionState;
            target.Owner = Owner;
            history.Add(new MonitoringAlertHistory(DateTime.UtcNow, ManagementGroup.UserName, comments));
        }

        /// <summary>
        /// Only touches the given group's connected flag. The alert's own ManagementGroup stays as
        /// it was, while the SDK method attaches the alert to the group it is given.
        /// </summary>
        public void Reconnect(ManagementGroup group)
        {
            if (!group.IsConnected)
            {
                group.Reconnect();
            }
        }

        public ReadOnlyCollection<MonitoringAlertHistory> GetMonitoringAlertHistory()
        {
            return history.ToList().AsReadOnly();
        }
    }

    public class MonitoringAlertCriteria : QueryCriteria
    {
        public MonitoringAlertCriteria(string criteria)
            : base(criteria)
        {
        }
    }

    public class MonitoringObjectGenericCriteria : QueryCriteria
    {
        public MonitoringObjectGenericCriteria(string criteria)
            : base(criteria)
        {
        }
    }
}
