namespace OpsMgr.Tools.SecureReference.Tests
{
    using System;
    using System.IO;
    using System.Linq;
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
    }
}
