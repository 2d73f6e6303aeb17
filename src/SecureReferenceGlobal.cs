/*
 * Holds the shared values for secure reference alerts: two alert rule ids, paths into an alert's
 * parameter data, and the query that selects open alerts from those two rules. Static fields
 * initialize in text order, so NotFound and NotDefined must stay above the criteria strings built
 * from them; if moved below, the ids would be null when formatted. The OR of rule ids is wrapped
 * in parentheses because AND binds tighter, and without them the other conditions would not apply
 * to the first id. The static constructor fills the display text tables, and FormatTimeSpan turns
 * a span into a short day, hour and minute phrase.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using OpsMgr.Tools.SecureReference.Properties;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring.Security;

namespace OpsMgr.Tools.SecureReference
{
    //
    // This is the model because there are much more queries then manipulations
    //
    internal class SecureReferenceGlobal
    {
        #region Alert getter criteria

        //
        // Ignore not found alerts, since we don't need to process it
        //
        public static string NotFound = "8EF1F417-2563-3165-9784-B4AE8CE4CFA1";
        public static string NotFoundInstanceNameQuery = "DataItem/Params/Param[3]";

        //
        // Keep "referece not defined ..." alerts, which may be resolved by this tolls
        //
        public static string NotDefined = "18E50C7C-C1EB-B28E-3B62-29A7BF8185AB";
        /// <summary>
        /// Both instance name paths point at the third Param element, counting from one, and
        /// NotDefinedWorkflow points at the fourth.
        /// </summary>
        public static string NotDefinedInstanceNameQuery = "DataItem/Params/Param[3]";
        public static string NotDefinedWorkflow = "DataItem/Params/Param[4]";

        //
        // Get formatted criteria string
        public static string RuleIdCriteria = string.Format(CultureInfo.InvariantCulture,
            "(MonitoringRuleId = '{0}' OR MonitoringRuleId = '{1}')",
            NotFound, NotDefined);

        //
        // Criteria string aiming to simplify the code
        public static string criteriaStr = "IsMonitorAlert = 0 AND AlertParams IS NOT NULL AND ResolutionState = 0 AND " + RuleIdCriteria;

        #endregion
        #region Display names

        //
        // For alert
        //
        public static Dictionary<ManagementPackAlertSeverity, string> severityTextTable = new Dictionary<ManagementPackAlertSeverity, string>();
        /// <summary>
        /// Tables are keyed by enum value. Reading a value the static constructor did not add,
        /// through the indexer, throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<ManagementPackWorkflowPriority, string> priorityTextTable = new Dictionary<ManagementPackWorkflowPriority, string>();

        //
        // For daemon profile
        //
        public static Dictionary<MonitoringSecureDataType, string> runAsType = new Dictionary<MonitoringSecureDataType, string>();

        //
        // Static constructor
        //
        static SecureReferenceGlobal()
        {
            //
            // Init severity table
            //
            severityTextTable.Add(ManagementPackAlertSeverity.Error, Resources.AlertSeverityCriticalText);
            // Add throws on a duplicate key. An exception here would make the static constructor
            // fail, and every later use of the class would then throw.
            severityTextTable.Add(ManagementPackAlertSeverity.Information, Resources.AlertSeverityInformationText);
            severityTextTable.Add(ManagementPackAlertSeverity.Warning, Resources.AlertSeverityWarningText);

            //
            // Init priority table
            //
            priorityTextTable.Add(ManagementPackWorkflowPriority.High, Resources.AlertPriorityHighText);
            priorityTextTable.Add(ManagementPackWorkflowPriority.Low, Resources.AlertPriorityLowText);
            priorityTextTable.Add(ManagementPackWorkflowPriority.Normal, Resources.AlertPriorityNormalText);

            //
            // Init run-as account type
            //
            runAsType.Add(MonitoringSecureDataType.ActionAccount, Resources.RunAsActionAccount);
            runAsType.Add(MonitoringSecureDataType.Basic, Resources.RunAsBasic);
            runAsType.Add(MonitoringSecureDataType.BindAs, Resources.RunAsBlob);
            runAsType.Add(MonitoringSecureDataType.CommunityString, Resources.RunAsCommunityString);
            runAsType.Add(MonitoringSecureDataType.Digest, Resources.RunAsDigest);
            runAsType.Add(MonitoringSecureDataType.Simple, Resources.RunAsSimple);
            runAsType.Add(MonitoringSecureDataType.Windows, Resources.RunAsWindows);
        }

        #endregion

        //
        // Misc functions
        //
        public static string FormatTimeSpan(TimeSpan time)
        {
            // Builds the text from the Days, Hours and Minutes parts only, so seconds are dropped
            // and zero parts are skipped. A comma and space are written only when an earlier part
            // was written. Example: 1 day, 0 hours, 5 minutes and 40 seconds gives 1, the day
            // unit, a comma, then 5 and the plural minute unit.
            string explicitSpace = " ";
            string comma = ",";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (time.Days > 0)
            {
                // Numbers use the current culture, and the singular or plural unit comes from the
                // resources.
                sb.Append(time.Days.ToString(CultureInfo.CurrentCulture));
                sb.Append(explicitSpace);
                sb.Append(time.Days == 1 ? Resources.UnitDaySingular : Resources.UnitDayPlural);
            }

            if (time.Hours > 0)
            {
                if (time.Days > 0)
                {
                    sb.Append(comma);
                    sb.Append(explicitSpace);
                }
                sb.Append(time.Hours.ToString(CultureInfo.CurrentCulture));
                sb.Append(explicitSpace);
                sb.Append(time.Hours == 1 ? Resources.UnitHourSingular : Resources.UnitHourPlural);
            }

            if (time.Minutes > 0)
            {
                if (time.Days > 0 || time.Hours > 0)
                {
                    sb.Append(comma);
                    sb.Append(explicitSpace);
                }
                sb.Append(time.Minutes.ToString(CultureInfo.CurrentCulture));
                sb.Append(explicitSpace);
                sb.Append(time.Minutes == 1 ? Resources.UnitMinuteSingular : Resources.UnitMinutePlural);
            }

            // A span under one minute, such as 40 seconds or minus 30 seconds, reaches here and
            // reads as < 1 minute. A negative span of a minute or more, such as minus 30 minutes,
            // has no part above zero but not all parts zero, so the result is empty.
            if (time.Days == 0 && time.Hours == 0 && time.Minutes == 0)
            {
                sb.Append("< 1 "); //If less than 1 minute
                sb.Append(Resources.UnitMinuteSingular);
            }

            return sb.ToString();
        }
    }
}
