namespace CALRIRO.Devenv
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    using CALRIRO.Devenv.Forms;

    using Windows7.DesktopIntegration;

    internal static class Program
    {
        public const string ProgId = "LORDATIA";
        public const string AppId = "LORDATIA";
        public const string Extension = ".lordatia";

        [STAThread]
        private static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            string packageFile = null;
            var args = Environment.GetCommandLineArgs();
            // Only a single argument is read. /install and /uninstall update the file association
            // and then still open the main window. The open command quotes the program and the
            // file, so paths with spaces stay one argument each.
            if (args.Length == 2)
            {
                switch (args[1])
                {
                    case "/install":
                        RegistrationHelper.RegisterFileAssociations(ProgId, false,
                            AppId,
                            "\"" + Assembly.GetEntryAssembly().Location + "\" \"%1\"",
                            Extension);
                        break;
                    case "/uninstall":
                        RegistrationHelper.UnregisterFileAssociations(ProgId, false,
                            AppId,
                            "\"" + Assembly.GetEntryAssembly().Location + "\" \"%1\"",
                            Extension);
                        break;
                    default:
                        // A path to no existing file is ignored, and the window opens with nothing
                        // loaded.
                        if (File.Exists(args[1]))
                            packageFile = args[1];
                        break;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm {AutoOpenFile = packageFile});
            
        }
    }
}
