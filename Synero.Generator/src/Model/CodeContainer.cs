/*
 * Holds one generated source text for an entity together with its code type, and works out from
 * that type where the text belongs. FileName gives a path relative to the save root: under lib for
 * classes, factories, actions and the action XML, and under etc/templates/vt for the page
 * templates. AbsoluteFileName puts SaveDirectory in front of it. Save writes Source there once
 * SaveDirectory is set, creating missing folders first.
 */
using System;
using System.IO;
using System.Text;

namespace Synero.Generator.Model
{
    public class CodeContainer
    {
        /// <summary>
        /// Relative roots that FileName puts in front of every path it returns.
        /// </summary>
        private const string m_libDir = "lib";
        private const string m_templateDir = "etc/templates/vt";

        private readonly ECodeType m_codeType;
        private readonly SyneroEntity m_ee;
        private readonly string m_source;

        #region variables
        //maybe set by out of this class, so handle them as variable
        /// <summary>
        /// Package name of the entity
        /// </summary>
        public string PackageDirectory
        {
            get 
            {
                // Needs an entity whose Entity is set; otherwise reading this throws.
                return m_ee.Entity.PackageName;
            }
        }
        /// <summary>
        /// path to store outside of current project
        ///  must be absolute!
        /// </summary>
        private string m_saveDirectory;
        public string SaveDirectory
        {
            get { return m_saveDirectory; }
            set { m_saveDirectory = value; }
        }
        /// <summary>
        /// FileName combined with the save directory
        /// </summary>
        public string AbsoluteFileName 
        {
            get
            {
                // Example: SaveDirectory "C:\out" with a Class for entity "User" in package "core"
                // gives "C:\out\lib/core/User.php", so the result mixes both separators.
                return string.Format("{0}\\{1}", m_saveDirectory, FileName);
            }
        }

        public bool FileExists()
        {
            // Checks the same path that Save writes to.
            if (File.Exists(AbsoluteFileName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Constructor of CodeContainer Class
        /// </summary>
        /// <param name="codeType"></param>
        /// <param name="entity"></param>
        /// <param name="source"></param>
        public CodeContainer(ECodeType codeType, SyneroEntity entity, string source)
        {
            m_codeType = codeType;
            m_ee = entity;
            m_source = source;
        }
        /// <summary>
        /// Saves Source to file with Filename
        ///      ATTENTION: if an Exception, will be thrown up
        ///  Returns true for save, and false for else many.
        /// </summary>
        public bool Save()
        {
            // Without an entity or a save directory, nothing is written and the result is false.
            if (m_ee != null && !string.IsNullOrEmpty(SaveDirectory))
            {
                FileInfo saveInfo = new FileInfo(AbsoluteFileName);
                // Missing folders are created first so the write below does not fail on a new
                // package or terminal path; DirectoryName is null only for a root path.
                if (!Directory.Exists(saveInfo.DirectoryName) && saveInfo.DirectoryName!=null)
                {
                    Directory.CreateDirectory(saveInfo.DirectoryName);
                }
                // Encoding.ASCII writes any character outside ASCII as '?', and an existing file
                // is overwritten.
                File.WriteAllText(AbsoluteFileName, Source, Encoding.ASCII);
                return true;
            }
            return false;
        } //Save()

        #endregion

        #region Properties
        /// <summary>
        /// The Name of File
        ///  returns only Filename
        /// </summary>
        public string ShortName
        {
            get
            {
                // For each code type the result equals the last segment of FileName; an unknown
                // type throws.
                switch (m_codeType)
                {
                    case ECodeType.Class:
                        return string.Format("{0}.php", m_ee.Name);
                    case ECodeType.Factory:
                        return string.Format("{0}Factory.php", m_ee.Name);
                    case ECodeType.SaveAction:
                        return string.Format("Save{0}Action.php", m_ee.Name);
                    case ECodeType.GetListAction:
                        return string.Format("Get{0}ListAction.php", m_ee.Name);
                    case ECodeType.ListTemplate:
                        return string.Format("index.tmpl.php");
                    case ECodeType.AddTemplate:
                        return string.Format("add.tmpl.php");
                    case ECodeType.EditTemplate:
                        return string.Format("edit.tmpl.php");
                    case ECodeType.DataTemplate:
                        return string.Format("data.tmpl.php");
                    case ECodeType.ActionTemplate:
                        return m_ee.Entity.PackageName + ".xml";
                    case ECodeType.PageTemplate:
                        return "pages.xml";
                    default:
                        throw new ArgumentOutOfRangeException();
                }//switch
            }
        }
        /// <summary>
        /// The Name of File
        ///  returns Relativ-Path + Filename
        /// </summary>
        public string FileName
        {
            get
            {
                switch (m_codeType)
                {
                    case ECodeType.Class:
                        return string.Format("{0}/{1}/{2}.php", m_libDir, m_ee.Entity.PackageName, m_ee.Name);
                    case ECodeType.Factory:
                        return string.Format("{0}/{1}/{2}Factory.php", m_libDir, m_ee.Entity.PackageName, m_ee.Name);
                    case ECodeType.SaveAction:
                        // Example: entity "User" in package "core" with TerminalPath "admin" gives
                        // "lib/core/actions/admin/SaveUserAction.php".
                        return string.Format("{0}/{1}/actions/{2}/Save{3}Action.php", m_libDir, m_ee.Entity.PackageName, m_ee.TerminalPath, m_ee.Name);
                    case ECodeType.GetListAction:
                        return string.Format("{0}/{1}/actions/{2}/Get{3}ListAction.php", m_libDir, m_ee.Entity.PackageName, m_ee.TerminalPath, m_ee.Name);
                    case ECodeType.ListTemplate:
                        // Template paths use TerminalPath instead of the package name.
                        return string.Format("{0}/{1}/index.tmpl.php", m_templateDir, m_ee.TerminalPath);
                    case ECodeType.AddTemplate:
                        return string.Format("{0}/{1}/add.tmpl.php", m_templateDir, m_ee.TerminalPath);
                    case ECodeType.EditTemplate:
                        return string.Format("{0}/{1}/edit.tmpl.php", m_templateDir, m_ee.TerminalPath);
                    case ECodeType.DataTemplate:
                        return string.Format("{0}/{1}/data.tmpl.php", m_templateDir, m_ee.TerminalPath);
                    case ECodeType.ActionTemplate:
                        // Unlike the other lib paths, TerminalPath is the folder here and the
                        // package name is the file name.
                        return string.Format("{0}/{1}/{2}.xml", m_libDir, m_ee.TerminalPath, m_ee.Entity.PackageName);
                    case ECodeType.PageTemplate:
                        return string.Format("{0}/{1}/pages.xml", m_templateDir, m_ee.TerminalPath);
                    default:
                        throw new ArgumentOutOfRangeException();
                }//switch
            }
        } //filename
        /// <summary>
        /// returns the codetype
        /// </summary>
        public ECodeType CodeType
        {
            get { return m_codeType; }
        }

        public SyneroEntity Entity
        {
            get
            {
                return m_ee;
            }
        }
        /// <summary>
        /// Returns the generated source
        /// </summary>
        public string Source
        {
            get { return m_source; }
        }
        #endregion

    }
}
