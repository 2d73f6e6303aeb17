/*
 * Exercises each job of the program end to end against copies of the tests' group. Every
 * TestGroup.Connect copies the group file under a new server name, so what one test resolves,
 * reassigns or distributes is not seen by another. The form-driven parts instead use the
 * "localhost" copy that TestGroup.ShowHelper writes. Alerts are picked by name from
 * SecureReferenceAlert.GetAll(false). Results are checked on the returned objects and by rereading
 * the group, sometimes through a second connection, so that a change must have reached the group
 * and not only the objects in memory.
 */
namespace OpsMgr.Tools.SecureReference.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Monitoring;
    using Microsoft.EnterpriseManagement.Monitoring.Security;
    using OpsMgr.Tools.SecureReference.Properties;
    using Xunit;

    /// <summary>
    /// One test a job of the program, through its own classes against the tests' group.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void ConnectGivesTheServersGroupAndRemembersTheSignIn()
        {
            // Rewrites the localhost copy and drops any earlier sign-in file, so the later
            // Contains check can only pass on what this connect wrote.
            TestGroup.NewServer("localhost");
            File.Delete("lastConnectData.xml");

            using (SecureReferenceConnectForm form = new SecureReferenceConnectForm(true))
            {
                form.ConnectWorker();

                Assert.Equal("Test Group", form.ManagementGroup.Name);
                Assert.True(form.ManagementGroup.IsConnected);
            }
            // Checked after the form is disposed: the remembered sign-in names the server that was
            // connected to.
            Assert.Contains("<ServerName>localhost</ServerName>", File.ReadAllText("lastConnectData.xml"));

            // With false the same call is expected to throw ObjectNotFoundException and leave
            // ManagementGroup null rather than a half-made group.
            using (SecureReferenceConnectForm form = new SecureReferenceConnectForm(false))
            {
                Assert.Throws<ObjectNotFoundException>(() => form.ConnectWorker());
                Assert.Null(form.ManagementGroup);
            }
        }

        [Fact]
        public void RefreshListsTheOpenRunAsAlertsAndDropsTheDuplicates()
        {
            ManagementGroup mg = TestGroup.Connect();
            // A display name is the alert name, the kind text and the computer, for example "NF1"
            // + notFound + "b.test".
            string notFound = " - " + Resources.AlertTypeNotFound + " -> ";
            string notDefined = " - " + Resources.AlertTypeNotDefined + " -> ";

            // GetAll(false) lists all eight open alerts, not-found ones first, and closes nothing.
            Assert.Equal(
                new[]
                {
                    "NF1" + notFound + "b.test", "NF2" + notFound + "c.test",
                    "ND1" + notDefined + "a.test", "ND2" + notDefined + "a.test", "ND3" + notDefined + "b.test",
                    "ND4" + notDefined + "c.test", "ND5" + notDefined + "c.test", "ND6" + notDefined + "b.test"
                },
                new SecureReferenceAlert(mg).GetAll(false).Select(a => a.GetDisplayName()));

            // ND2 names only the profile that ND1 names on the same computer; ND6's workflow is a
            // monitor, so it has no profile at all. Both are closed.
            Assert.Equal(
                new[] { "NF1", "NF2", "ND1", "ND3", "ND4", "ND5" },
                new SecureReferenceAlert(mg).GetAll(true).Select(a => a.GetAlert().Name));
            // The GetAll(true) call above resolved ND2 and ND6, so a plain listing afterwards
            // finds six.
            Assert.Equal(6, new SecureReferenceAlert(mg).GetAll(false).Count);
            // 255 is the closed resolution state; the duplicate's last history entry carries the
            // duplicate comment.
            MonitoringAlert duplicate = mg.GetMonitoringAlerts(new MonitoringAlertCriteria("Name = 'ND2'")).Single();
            Assert.Equal(255, duplicate.ResolutionState);
            Assert.Equal(Resources.ResolveAlertDuplicate, duplicate.GetMonitoringAlertHistory().Last().Comments);
        }

        [Fact]
        public void ProfilesComeFromTheWorkflowOrTheAlertsParameter()
        {
            ManagementGroup mg = TestGroup.Connect();

            // Test.One only through a module type nested in another, and as Lib!Test.One.
            Assert.Equal(new[] { "Profile One", "Profile Two" }, TestGroup.Alert(mg, "ND1").GetProfiles().Select(p => p.DisplayName));

            // NF1 names its profile through the alert's parameter, and the profile is still
            // resolved to its display name and management pack.
            SecureReferenceProfile byName = TestGroup.Alert(mg, "NF1").GetProfiles().Single();
            Assert.Equal("Profile Three", byName.DisplayName);
            Assert.Equal("Test Library", byName.ManagementPackName);

            // NF2 names a profile the group lacks: a profile object is still returned, with no
            // profile behind it and the empty-name text as its display name.
            SecureReferenceProfile gone = TestGroup.Alert(mg, "NF2").GetProfiles().Single();
            Assert.Null(gone.GetProfile());
            Assert.Equal(Resources.DisplayNameEmpty, gone.DisplayName);
        }

        [Fact]
        public void AccountsComeFromTheStorageIdOfANotFoundAlert()
        {
            ManagementGroup mg = TestGroup.Connect();

            // Only a not-found alert whose storage id matches an account yields accounts.
            Assert.Equal("TEST\\one", TestGroup.Alert(mg, "NF1").GetAccounts().Single().Name);
            // ND1 and NF2 give null, not an empty list, so callers must test for null before using
            // the result.
            Assert.Null(TestGroup.Alert(mg, "ND1").GetAccounts());
            Assert.Null(TestGroup.Alert(mg, "NF2").GetAccounts());
        }

        [Fact]
        public void CloseAlertResolvesItOnce()
        {
            ManagementGroup mg = TestGroup.Connect();
            SecureReferenceMonitoringAlert alert = TestGroup.Alert(mg, "NF1");

            // The first Resolve closes the alert and records one history entry with the given
            // comment.
            Assert.True(alert.Resolve(Resources.ResolveAlert));
            Assert.Equal(255, alert.GetAlert().ResolutionState);
            Assert.Equal(Resources.ResolveAlert, alert.GetAlert().GetMonitoringAlertHistory().Single().Comments);

            // A second Resolve on a closed alert returns false and adds no history, and the closed
            // alert drops out of the open listing.
            Assert.False(alert.Resolve(Resources.ResolveAlert));
            Assert.Single(alert.GetAlert().GetMonitoringAlertHistory());
            Assert.DoesNotContain(new SecureReferenceAlert(mg).GetAll(false), a => a.GetAlert().Name == "NF1");
        }

        [Fact]
        public void ChangeOwnerKeepsTheOwnerAndTheComment()
        {
            ManagementGroup mg = TestGroup.Connect();

            // The owner and its comment go in as one change, so the reread alert shows exactly one
            // history entry.
            TestGroup.Alert(mg, "NF1").UpdateOwner("TEST\\owner", Resources.UpdateOwner);

            MonitoringAlert reread = TestGroup.Alert(mg, "NF1").GetAlert();
            Assert.Equal("TEST\\owner", reread.Owner);
            Assert.Equal(Resources.UpdateOwner, reread.GetMonitoringAlertHistory().Single().Comments);

            // The Change button on the alert's properties tab
            using (SecureReferenceHelper form = TestGroup.ShowHelper())
            {
                // Selects NF2, opens the properties tab, types an owner and clicks Change, the
                // same steps a user takes.
                TestGroup.Find<ListView>(form, "listViewAlerts").Items.Cast<ListViewItem>().Single(i => i.Text.StartsWith("NF2")).Selected = true;
                TestGroup.Find<TabControl>(form, "tabControlDetails").SelectedTab = TestGroup.Find<TabPage>(form, "tabPageAlertProperties");
                TestGroup.Find<TextBox>(form, "textBoxAlertOwner").Text = "TEST\\form";
                TestGroup.Find<Button>(form, "buttonAlertOwnerChange").PerformClick();
            }
            // A fresh connection to localhost shows that the form's change was saved to the group.
            ManagementGroup local = ManagementGroup.Connect(new ManagementGroupConnectionSettings("localhost"));
            Assert.Equal("TEST\\form", local.GetMonitoringAlerts(new MonitoringAlertCriteria("Name = 'NF2'")).Single().Owner);
        }

        [Fact]
        public void DistributeAddsTheAlertingComputerOrSendsToAll()
        {
            ManagementGroup mg = TestGroup.Connect();
            SecureReferenceMonitoringAlert alert = TestGroup.Alert(mg, "NF1");
            MonitoringSecureData account = alert.GetAccounts().Single();

            // The account starts on a specific list holding a.test only.
            IList<PartialMonitoringObject> existing = mg.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account).HealthServices;
            // Specified takes that list and adds the alerting computer b.test, giving a.test and
            // b.test.
            Assert.True(alert.Distribute(account, SecureReferenceMonitoringAlert.DistributionType.Specified, existing));

            IApprovedHealthServicesForDistribution<PartialMonitoringObject> approved = mg.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account);
            Assert.Equal(ApprovedHealthServicesResults.DistributeToCertainList, approved.Result);
            Assert.Equal(new[] { "a.test", "b.test" }, approved.HealthServices.Select(h => h.DisplayName));
            // Of the two objects named b.test, only the one whose first class is the computer class.
            Assert.Equal(new Guid("dd45e6f1-8cfd-4dab-99dd-7fbaa8d37dc5"), approved.HealthServices[1].Id);

            // All needs no list and switches the account to every health service.
            Assert.True(alert.Distribute(account, SecureReferenceMonitoringAlert.DistributionType.All, null));
            Assert.Equal(ApprovedHealthServicesResults.DistributeToAll, mg.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account).Result);

            // The button on the Resolution tab distributes the selected alert's account to its
            // computer and closes the alert.
            using (SecureReferenceHelper form = TestGroup.ShowHelper())
            {
                // The form works on its own connection to localhost, so the account is read
                // through one as well.
                ManagementGroup local = ManagementGroup.Connect(new ManagementGroupConnectionSettings("localhost"));
                account = TestGroup.Alert(local, "NF1").GetAccounts().Single();
                ListView alerts = TestGroup.Find<ListView>(form, "listViewAlerts");
                alerts.Items.Cast<ListViewItem>().Single(i => i.Text.StartsWith("NF1")).Selected = true;
                TestGroup.Find<Button>(form, "buttonDistributeComp").PerformClick();
                // The form does this work asynchronously, so the test pumps events until NF1
                // leaves the list. WaitFor gives up after 30 seconds without failing, and the
                // assertions that follow report any failure.
                TestGroup.WaitFor(() => !alerts.Items.Cast<ListViewItem>().Any(i => i.Text.StartsWith("NF1")));
                // Only the selected alert is closed; NF2 stays listed.
                Assert.Contains(alerts.Items.Cast<ListViewItem>(), i => i.Text.StartsWith("NF2"));
                Assert.Equal(255, local.GetMonitoringAlerts(new MonitoringAlertCriteria("Name = 'NF1'")).Single().ResolutionState);
                // The localhost copy also started with a.test alone, so the button adds b.test as
                // Specified does.
                Assert.Equal(new[] { "a.test", "b.test" }, local.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account).HealthServices.Select(h => h.DisplayName));
            }
        }

        [Fact]
        public void InvestigateShowsTheAccountAndItsDistribution()
        {
            ManagementGroup mg = TestGroup.Connect();
            SecureReferenceMonitoringAlert alert = TestGroup.Alert(mg, "NF1");
            MonitoringSecureData account = alert.GetAccounts().Single();
            // The specific list is captured before distributing to all, so it can be restored
            // halfway through the test.
            IApprovedHealthServicesForDistribution<PartialMonitoringObject> certain = mg.GetApprovedHealthServicesForDistribution<PartialMonitoringObject>(account);
            alert.Distribute(account, SecureReferenceMonitoringAlert.DistributionType.All, null);

            using (SecureReferenceAccountsForm form = new SecureReferenceAccountsForm(alert))
            {
                form.Show();
                ListView accounts = TestGroup.Find<ListView>(form, "listViewAccounts");
                // The accounts list is filled in the background and is read only once it has
                // items.
                TestGroup.WaitFor(() => accounts.Items.Count > 0);
                Button distribute = TestGroup.Find<Button>(form, "buttonDistribute");
                // The second column holds the account name.
                Assert.Equal("TEST\\one", accounts.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                // Already distributed to all: nothing to distribute
                Assert.False(distribute.Visible);

                // Back on a list of computers, which the alerting one is not on: choosing More
                // secure offers the distribution again.
                mg.SetApprovedHealthServicesForDistribution(account, new ApprovedHealthServicesForDistribution<PartialMonitoringObject> { Result = certain.Result, HealthServices = certain.HealthServices });
                // More secure compares the restored list with the alerting computer b.test. It
                // shows the current list in listViewComputer and enables the distribute button.
                TestGroup.Find<RadioButton>(form, "radioButtonSelect").PerformClick();
                Assert.True(distribute.Visible && distribute.Enabled);
                Assert.Equal(new[] { "a.test" }, TestGroup.Find<ListView>(form, "listViewComputer").Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void AlertContextIsWrittenAsAnArchiveOfTheTransformedContext()
        {
            ManagementGroup mg = TestGroup.Connect();
            SecureReferenceMonitoringAlert alert = TestGroup.Alert(mg, "NF1");

            // GetUrl writes the alert's context as an archive file and returns its path.
            string path = alert.GetUrl(mg);
            string copied = TestGroup.Alert(mg, "NF2").GetUrl(mg);
            try
            {
                string archive = File.ReadAllText(path);
                // The context is transformed into one paragraph of fields joined by "|".
                Assert.Equal("<html><body><p>Title Text|Rule Display|b.test|Computer Class|Principal|Monitor Display</p></body></html>", Html(archive));

                // A data item that names no type is copied through.
                Assert.Matches(@"^<html><body><DataItem>\s*<Params>\s*<Param>1</Param>.*<Param>c.test</Param>", Html(File.ReadAllText(copied)).Replace("\n", string.Empty));

                // A deleted archive is written again at the same path.
                File.Delete(path);
                // After the file is deleted, GetUrl returns the same path and writes identical
                // content.
                Assert.Equal(path, alert.GetUrl(mg));
                Assert.Equal(archive, File.ReadAllText(path));
            }
            finally
            {
                // Both archives are removed even when an assertion fails.
                File.Delete(path);
                File.Delete(copied);
            }

            string Html(string archive)
            {
                // Finds the alertproperties.htm part and skips the blank line ending its headers
                // (4 characters). Base64 contains no "-", so the next "--" marks the boundary that
                // ends the body, which is decoded as UTF-8.
                string body = archive.Substring(archive.IndexOf("\r\n\r\n", archive.IndexOf("Content-Location: http://localhost/alertproperties.htm")) + 4);
                return Encoding.UTF8.GetString(Convert.FromBase64String(body.Substring(0, body.IndexOf("--"))));
            }
        }

        /// <summary>
        /// 2 days 1 hour 5 minutes 30 seconds reads "2 days, 1 hour, 5 minutes": seconds are
        /// dropped and 1 takes the singular. A span under a minute reads "&lt; 1 minute".
        /// </summary>
        [Theory]
        [InlineData(2, 1, 5, 30, "2 {0}, 1 {1}, 5 {2}")]
        [InlineData(0, 0, 0, 59, "< 1 {3}")]
        public void AlertAgeIsShownInDaysHoursAndMinutes(int days, int hours, int minutes, int seconds, string expected)
        {
            Assert.Equal(
                string.Format(expected, Resources.UnitDayPlural, Resources.UnitHourSingular, Resources.UnitMinutePlural, Resources.UnitMinuteSingular),
                SecureReferenceGlobal.FormatTimeSpan(new TimeSpan(days, hours, minutes, seconds)));
        }
    }
}
