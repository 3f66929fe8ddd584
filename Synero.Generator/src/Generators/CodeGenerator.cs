/*
 * Renders code and page text for one SyneroEntity from T4 templates kept under a Templates folder
 * beside the running assembly, with one subfolder per template version. Each public generator
 * method maps an ECodeType to a template file name through getTemplate and passes it to
 * generateFromT4. generateFromT4 builds the full path from the version fixed at construction and
 * hands the entity to T4TemplateProcessor. ActionsXML skips templates and asks
 * ActionGeneratorHelper for XML directly. GetTemplateVersions lists the version folder names that
 * a caller can pass to the constructor.
 */
using System.Reflection;
using System;
using System.IO;
using Synero.Generator.Helpers;
using Synero.Generator.Model;
using System.Collections.Generic;
using System.Linq;

namespace Synero.Generator.Generators
{
    public class CodeGenerator
    {
        #region Fields

        /// <summary>
        /// Used when the constructor gets a null or empty version, so templates are then read from
        /// Templates\1.0.
        /// </summary>
        public const string DefaultVersion = "1.0";

        /// <summary>
        /// Set once per instance; every render reads its template from this subfolder.
        /// </summary>
        private readonly string m_version;
        private readonly SyneroEntity m_syneroEntity;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Returns the subfolder names of Templates beside the executing assembly, for example 1.0.
        /// Any exception, such as a missing Templates folder, gives an empty list instead.
        /// </summary>
        public static List<string> GetTemplateVersions()
        {
            try
            {
                var myself = new FileInfo(Assembly.GetExecutingAssembly().Location);
                var folder = new DirectoryInfo(myself.Directory + @"\Templates");

                return folder.GetDirectories().Select(x => x.Name).ToList();
            }
            catch (Exception)
            {
            }

            return new List<string>();
        }

        /// <summary>
        /// Builds &lt;exe folder&gt;\Templates\&lt;version&gt;\&lt;template&gt;, for example
        /// Templates\1.0\Class.tt, and renders it with the exe folder as working directory. A
        /// template that does not compile gives an empty text; its errors are logged.
        /// </summary>
        private string generateFromT4(string template)
        {
            var myself = new FileInfo(Assembly.GetExecutingAssembly().Location);
            var templatePath = String.Format(@"{0}\Templates\{1}\{2}", myself.DirectoryName, m_version, template);
            string code;
            // A missing template file makes File.ReadAllText throw, and that exception is not
            // caught here, so it reaches the caller.
            T4TemplateProcessor.ProcessTemplate(m_syneroEntity, templatePath, myself.DirectoryName, out code);

            // Turns a null output into an empty string, so callers never receive null.
            return code ?? "";
        }

        /// <summary>
        /// ActionTemplate and PageTemplate share Base.tt; a value outside the enum throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string getTemplate(ECodeType codeType)
        {
            switch (codeType)
            {
                case ECodeType.Class:
                    return "Class.tt";
                case ECodeType.Factory:
                    return "Factory.tt";
                case ECodeType.SaveAction:
                    return "SaveAction.tt";
                case ECodeType.GetListAction:
                    return "GetListAction.tt";
                case ECodeType.AddTemplate:
                    return "Add.tmpl.tt";
                case ECodeType.EditTemplate:
                    return "Edit.tmpl.tt";
                case ECodeType.ListTemplate:
                    return "List.tmpl.tt";
                case ECodeType.DataTemplate:
                    return "Data.tmpl.tt";
                case ECodeType.ActionTemplate:
                case ECodeType.PageTemplate:
                    return "Base.tt";
                default:
                    throw new ArgumentOutOfRangeException("codeType");
            }
        }

        public string Factory()
        {
            return generateFromT4(getTemplate(ECodeType.Factory));
        }

        public string Class()
        {
            return generateFromT4(getTemplate(ECodeType.Class));
        }

        public string GetSaveAction()
        {
            return generateFromT4(getTemplate(ECodeType.SaveAction));
        }

        public string GetListAction()
        {
            return generateFromT4(getTemplate(ECodeType.GetListAction));
        }

        public string ListTemplate()
        {
            return generateFromT4(getTemplate(ECodeType.ListTemplate));
        }

        public string AddTemplate()
        {
            return generateFromT4(getTemplate(ECodeType.AddTemplate));
        }

        public string EditTemplate()
        {
            return generateFromT4(getTemplate(ECodeType.EditTemplate));
        }

        public string DataTemplate()
        {
            return generateFromT4(getTemplate(ECodeType.DataTemplate));
        }

        /// <summary>
        /// Uses no template, so the version chosen has no effect on this output.
        /// </summary>
        public string ActionsXML()
        {
            return ActionGeneratorHelper.GenerateActionsXml(m_syneroEntity);
        }

        public CodeGenerator(SyneroEntity syneroEntity, string version)
        {
            // Kept by reference, so changes made to the entity before a generator call show up in
            // that call's output.
            m_syneroEntity = syneroEntity;
            m_version = string.IsNullOrEmpty(version) ? DefaultVersion : version;
        }

        #endregion Methods
    }
}
