/*
 * Hosts the T4 text templating engine for the generator. The constructor copies each PropertyData
 * value into a new session under its key, and ResolveParameterValue serves the same dictionary as
 * strings for parameter directives. The engine calls back into ResolvePath, LoadIncludeText and
 * ResolveAssemblyReference to find files beside the template or in this assembly's directory.
 * StandardAssemblyReferences adds each parameter type's assembly so the template compiles against
 * those types. TemplateFileValue must be set before the engine resolves a relative path, and
 * compile errors collect in Errors.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LORDATIA.Shared.Model;
using Microsoft.VisualStudio.TextTemplating;

namespace Synero.Generator.Helpers
{
    /// <summary>
    /// T4 host for the generator: hands the parameters to the template through the session (by
    /// name), and resolves assembly references and includes beside the executable.
    /// </summary>
    public class CustomCmdLineHost : ITextTemplatingEngineHost, ITextTemplatingSessionHost
    {
        /// <summary>
        /// Directory of the assembly holding this class, used as the fallback for includes and
        /// references.
        /// </summary>
        private static readonly string binDirectory = Path.GetDirectoryName(typeof(CustomCmdLineHost).Assembly.Location);
        private readonly Dictionary<string, PropertyData> m_parameters;

        public string TemplateFileValue { get; set; }
        public CompilerErrorCollection Errors { get; private set; }
        public ITextTemplatingSession Session { get; set; }

        public CustomCmdLineHost(Dictionary<string, PropertyData> parameters)
        {
            m_parameters = parameters;
            Errors = new CompilerErrorCollection();
            // The session is made in the constructor, so callers need not set it; each parameter
            // value is stored under its dictionary key.
            Session = CreateSession();
            foreach (var parameter in parameters)
                Session[parameter.Key] = parameter.Value.Value;
        }

        public string TemplateFile
        {
            get { return TemplateFileValue; }
        }

        public IList<string> StandardAssemblyReferences
        {
            get
            {
                // Distinct drops repeats, for example when two parameters share a type or a
                // parameter's type lives in one of the fixed assemblies.
                return new[] { typeof(TextTransformation), typeof(Uri), typeof(Enumerable), typeof(CustomCmdLineHost), typeof(Entity) }
                    .Select(t => t.Assembly.Location).Concat(m_parameters.Values.Select(p => p.Type.Assembly.Location))
                    .Distinct().ToList();
            }
        }

        public IList<string> StandardImports
        {
            get { return new List<string> { "System" }; }
        }

        public ITextTemplatingSession CreateSession()
        {
            return new TextTemplatingSession();
        }

        public object GetHostOption(string optionName)
        {
            return null;
        }

        public bool LoadIncludeText(string requestFileName, out string content, out string location)
        {
            location = ResolvePath(requestFileName);
            // A missing file gives empty content and false.
            content = File.Exists(location) ? File.ReadAllText(location) : "";
            return File.Exists(location);
        }

        public void LogErrors(CompilerErrorCollection errors)
        {
            // Errors only grows; a host reused for a second run still holds the first run's
            // errors.
            Errors.AddRange(errors);
        }

        /// <summary>
        /// Null keeps the template in the current domain (Mono cannot hand out its own).
        /// </summary>
        public AppDomain ProvideTemplatingAppDomain(string content)
        {
            return null;
        }

        public string ResolveAssemblyReference(string assemblyReference)
        {
            string beside = Path.Combine(binDirectory, assemblyReference);
            if (File.Exists(beside))
                return beside;
            // A name not found beside the executable is returned unchanged for the engine to
            // resolve.
            return assemblyReference;
        }

        public Type ResolveDirectiveProcessor(string processorName)
        {
            // Every directive processor name is rejected.
            throw new ArgumentException("Unknown directive processor: " + processorName);
        }

        public string ResolveParameterValue(string directiveId, string processorName, string parameterName)
        {
            PropertyData data;
            // A missing parameter or a null value yields an empty string.
            return m_parameters.TryGetValue(parameterName, out data) && data.Value != null ? data.Value.ToString() : "";
        }

        /// <summary>
        /// A relative path is looked for beside the template, then beside the executable.
        /// </summary>
        public string ResolvePath(string path)
        {
            if (Path.IsPathRooted(path))
                return path;
            // Backslashes become the platform separator so a Windows-style template path splits
            // into directories. Example: template Templates\Class.tt and include Common.ttinclude
            // give Templates/Common.ttinclude on Unix if that file exists, else the file of that
            // name in the executable's directory.
            string besideTemplate = Path.Combine(Path.GetDirectoryName(TemplateFile.Replace('\\', Path.DirectorySeparatorChar)) ?? "", path);
            return File.Exists(besideTemplate) ? besideTemplate : Path.Combine(binDirectory, path);
        }

        /// <summary>
        /// The engine's requests for an output extension and encoding are ignored.
        /// </summary>
        public void SetFileExtension(string extension)
        {
        }

        public void SetOutputEncoding(Encoding encoding, bool fromOutputDirective)
        {
        }
    }
}
