namespace OpsMgr.Tools.SecureReference
{
    using System;
    using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles and text rendering must be set before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Command line arguments are passed to the main form.
            Application.Run(new SecureReferenceHelper(args));
        }
    }
}
