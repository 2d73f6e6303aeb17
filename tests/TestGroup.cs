namespace OpsMgr.Tools.SecureReference.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.EnterpriseManagement;

    /// <summary>
    /// Copies of the tests' own group (data/group.xml), each under a server name of its own, in a
    /// folder that the stand-in is pointed at.
    /// </summary>
    internal static class TestGroup
    {
        private static readonly string Folder = CreateFolder();

        private static string CreateFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "secure-reference-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("OPSMGR_STUB_SERVERS", folder);
            return folder;
        }

        internal static string NewServer(string name)
        {
            using (Stream data = typeof(TestGroup).Assembly.GetManifestResourceStream("group.xml"))
            using (FileStream file = File.Create(Path.Combine(Folder, name + ".xml")))
            {
                data.CopyTo(file);
            }
            return name;
        }

        internal static ManagementGroup Connect()
        {
            return ManagementGroup.Connect(new ManagementGroupConnectionSettings(NewServer("t" + Guid.NewGuid().ToString("N"))));
        }

        internal static SecureReferenceMonitoringAlert Alert(ManagementGroup mg, string name)
        {
            return new SecureReferenceAlert(mg).GetAll(false).Single(a => a.GetAlert().Name == name);
        }

        /// <summary>
        /// The program's main form started with /local, so on the group of "localhost", once its
        /// first refresh has listed the alerts. The refresh notice that it opens is answered OK.
        /// </summary>
        internal static SecureReferenceHelper ShowHelper()
        {
            NewServer("localhost");
            using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                answer.Tick += delegate
                {
                    foreach (Form notice in Application.OpenForms.OfType<SecureReferenceRefreshNotification>().ToList())
                    {
                        notice.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
                SecureReferenceHelper form = new SecureReferenceHelper(new[] { "/local" });
                form.Show();
                ListView alerts = Find<ListView>(form, "listViewAlerts");
                WaitFor(() => alerts.Items.Cast<ListViewItem>().Any(i => i.Tag != null));
                return form;
            }
        }

        internal static T Find<T>(Form form, string name)
            where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the form's events until the condition holds, for 30 seconds at most.
        /// </summary>
        internal static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
