// STAND-IN for the Windows desktop integration library: only the file association calls that
// CALRIRO.Devenv makes (/install, /uninstall), writing the association keys with
// Microsoft.Win32.Registry (under Mono the registry lives in files).
using Microsoft.Win32;

namespace Windows7.DesktopIntegration
{
    public static class RegistrationHelper
    {
        private static RegistryKey classes(bool registerInHKCU)
        {
            return (registerInHKCU ? Registry.CurrentUser : Registry.LocalMachine).CreateSubKey(@"Software\Classes");
        }

        /// <summary>
        /// Each extension names the ProgId; the ProgId's open command is openWith, with appId as
        /// its application id.
        /// </summary>
        public static void RegisterFileAssociations(string progId, bool registerInHKCU, string appId, string openWith, params string[] extensions)
        {
            using (RegistryKey root = classes(registerInHKCU))
            {
                using (RegistryKey prog = root.CreateSubKey(progId))
                {
                    prog.SetValue("AppUserModelID", appId);
                    using (RegistryKey command = prog.CreateSubKey(@"shell\open\command"))
                        command.SetValue("", openWith);
                }
                foreach (string extension in extensions)
                    using (RegistryKey key = root.CreateSubKey(extension))
                        key.SetValue("", progId);
            }
        }

        /// <summary>
        /// Removes the ProgId and the extensions that still name it.
        /// </summary>
        public static void UnregisterFileAssociations(string progId, bool registerInHKCU, string appId, string openWith, params string[] extensions)
        {
            using (RegistryKey root = classes(registerInHKCU))
            {
                root.DeleteSubKeyTree(progId, false);
                foreach (string extension in extensions)
                {
                    using (RegistryKey key = root.OpenSubKey(extension))
                        if (key == null || !progId.Equals(key.GetValue("")))
                            continue;
                    root.DeleteSubKeyTree(extension, false);
                }
            }
        }
    }
}
