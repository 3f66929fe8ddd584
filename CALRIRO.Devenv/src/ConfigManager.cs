using System;
using System.Linq;
using System.Configuration;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace CALRIRO.Devenv
{
    /// <summary>
    /// Provides a way of saving the IDE configuration
    /// </summary>
    public static class ConfigManager
    {
        #region configurationConstants
        private const string configLastProjectFile = "LastProjectFile";



        #endregion


        /// <summary>
        /// Path of the current project file
        /// </summary>
        public static string LastProjectFile = string.Empty;


        /// <summary>
        /// Loads the configuration from the app.config
        /// </summary>
        public static void Load()
        {
            // Any configuration error is swallowed, so a missing or unreadable config leaves the
            // defaults in place.
            try
            {
                NameValueCollection appSettings = ConfigurationManager.AppSettings;

                // The stored path is kept only if the key exists; otherwise LastProjectFile keeps
                // its current value.
                if (appSettings[configLastProjectFile] != null)
                    LastProjectFile = appSettings[configLastProjectFile];

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves the configuration to the app.config
        /// </summary>
        public static void Save()
        {
            try
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // Only LastProjectFile is replaced; the other settings (the declension service's
                // address) stay.
                configuration.AppSettings.Settings.Remove(configLastProjectFile);
                configuration.AppSettings.Settings.Add(configLastProjectFile, LastProjectFile);


                // Save writes to the executable's own config file, which a later Load reads back
                // through AppSettings.
                configuration.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception)
            {
            }
        }
    }
}
