/*
 * Renders one T4 template file for a SyneroEntity with the Visual Studio text templating engine
 * and reports whether it compiled without errors. The entity reaches the template as a parameter
 * named EE through a CustomCmdLineHost. Errors the host collects are written to the log4net logger
 * instead of being thrown.
 */
using Synero.Generator.Model;
using log4net;
using Microsoft.VisualStudio.TextTemplating;
using LORDATIA.Shared.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Synero.Generator.Helpers
{
    public static class T4TemplateProcessor
    {
        #region Fields

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Properties

        public static ILog Logger
        {
            get
            {
                return logger;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns true only when the host collected no errors; code holds the engine's output
        /// either way. An exception from reading or rendering still propagates, but only after the
        /// directory is restored.
        /// </summary>
        public static bool ProcessTemplate(SyneroEntity ee, string templateFile, string workingDirectory, out string code)
        {
            var currentDir = Environment.CurrentDirectory;
            // Switched so relative paths inside the template resolve against workingDirectory;
            // restored after rendering, also when reading or processing throws.
            Environment.CurrentDirectory = workingDirectory;

            // Templates read the entity under the key EE, typed as SyneroEntity.
            var parameters = new Dictionary<string, PropertyData>
            {
                {"EE", new PropertyData(ee, typeof (SyneroEntity))},
            };

            var host = new CustomCmdLineHost(parameters);
            Engine engine = new Engine();

            host.TemplateFileValue = templateFile;
            try
            {
                var input = File.ReadAllText(templateFile);
                code = engine.ProcessTemplate(input, host);
            }
            finally
            {
                Environment.CurrentDirectory = currentDir;
            }

            if (host.Errors.Count == 0) return true;

            // Each error is logged with its line and column, error number, text and file.
            foreach (System.CodeDom.Compiler.CompilerError error in host.Errors)
            {
                Logger.ErrorFormat("At {0}:{1} - [{2}] {3}\r\n\tFile {4}", error.Line, error.Column, error.ErrorNumber,
                                   error.ErrorText, error.FileName);
            }

            return false;
        }

        #endregion Methods
    }
}
