// Stand-in for the management-group SDK: Run As accounts and their distribution to health
// services, read from the group's file.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement.Monitoring.Security
{
    public enum MonitoringSecureDataType
    {
        ActionAccount,
        Basic,
        BindAs,
        CommunityString,
        Digest,
        Simple,
        Windows,
        ProfileProperty,
        Strict
    }

    /// <summary>
    /// Each result has two names: the one set and the one read stand for the same value.
    /// </summary>
    public enum ApprovedHealthServicesResults
    {
        AllHealthServices,
        SpecificList,
        DistributeToAll = AllHealthServices,
        DistributeToCertainList = SpecificList
    }

    public interface IApprovedHealthServicesForDistribution<T>
    {
        ApprovedHealthServicesResults Result { get; }

        IList<T> HealthServices { get; }
    }

    public class ApprovedHealthServicesForDistribution<T> : IApprovedHealthServicesForDistribution<T>
    {
        public ApprovedHealthServicesResults Result { get; set; }

        public IList<T> HealthServices { get; set; }
    }

    public class MonitoringSecureData
    {
        internal MonitoringSecureData(ManagementGroup group, XElement e, IEnumerable<PartialMonitoringObject> approved)
        {
            ManagementGroup = group;
            Id = (Guid)e.Attribute("Id");
            Name = (string)e.Attribute("Name");
            Description = (string)e.Attribute("Description");
            SecureDataType = (MonitoringSecureDataType)Enum.Parse(typeof(MonitoringSecureDataType), (string)e.Attribute("Type"));
            string storageId = (string)e.Attribute("StorageId");
            StorageId = Enumerable.Range(0, storageId.Length / 2).Select(i => Convert.ToByte(storageId.Substring(i * 2, 2), 16)).ToArray();
            Distribution = ((bool?)e.Attribute("DistributeToAll") ?? false) ? ApprovedHealthServicesResults.AllHealthServices : ApprovedHealthServicesResults.SpecificList;
            Approved = approved.ToList();
        }

        public ManagementGroup ManagementGroup { get; private set; }

        public Guid Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public MonitoringSecureDataType SecureDataType { get; private set; }

        internal byte[] StorageId { get; private set; }

        internal ApprovedHealthServicesResults Distribution { get; set; }

        internal List<PartialMonitoringObject> Approved { get; set; }

        /// <summary>
        /// Saves the account. The program changes none of its properties, so there is nothing to
        /// write back.
        /// </summary>
        public void Update()
        {
        }
    }
}
