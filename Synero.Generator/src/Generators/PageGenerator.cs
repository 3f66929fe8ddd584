/*
 * Builds XML page definitions for entities. Each entity becomes a pageGroup of page elements, and
 * each page holds a uri, an actions element naming the action to run and, except for delete, a
 * template path. The public single-entity method returns a standalone "pages" document holding all
 * four pages. The two GeneratePagesXml overloads nest one pageGroup per distinct entity under a
 * root pageGroup named after the package; one overload saves the result to a file and the other
 * returns it as text. The Generate helpers use their parent argument only to reach its owner
 * document, and the caller appends the element they return.
 */
using System.Collections.Generic;
using System.Xml;
using Synero.Generator.Model;
using LORDATIA.Shared.Model;

namespace Synero.Generator.Generators
{
    class PageGenerator
    {
        /// <summary>
        /// Always emits all four pages under a "pages" root, whatever the entity's flags.
        /// </summary>
        public static string GeneratePagesForEntity(SyneroEntity entity)
        {
            XmlDocument doc = new XmlDocument();
            // The declaration goes in before the root element because XmlDocument accepts a
            // declaration only as its first node.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "no"));

            XmlElement root = doc.CreateElement("pages");
            doc.AppendChild(root);
            
            XmlElement pagegroup = doc.CreateElement("pageGroup");
            // The group is named after the entity's lower name, while the page uris and action
            // names use TerminalPath, PackageName and Name.
            pagegroup.SetAttribute("name", entity.Entity.LowerName);

            // Each helper receives pagegroup only to create nodes in the same document. These four
            // calls fix the child order as index, add, delete, edit.
            pagegroup.AppendChild(GenerateIndex(entity, pagegroup));
            pagegroup.AppendChild(GenerateAdd(entity, pagegroup));
            pagegroup.AppendChild(GenerateDelete(entity, pagegroup));
            pagegroup.AppendChild(GenerateEdit(entity, pagegroup));

            root.AppendChild(pagegroup);

            // Serializing from the document element makes the returned text start at the pages
            // element.
            return doc.DocumentElement.CreateNavigator().OuterXml;
        }

        /// <summary>
        /// Read-only entities get no pages, and read-only lookups get only the index page. The
        /// document must already have a root "pageGroup" element to append to.
        /// </summary>
        static void GeneratePagesForEntity(XmlDocument doc, SyneroEntity entity)
        {
            if(entity.Entity.Flags.Contains(EFlag.WithoutTemplates))
            {
                return;
            }
            XmlElement pagegroup = doc.CreateElement("pageGroup");
            pagegroup.SetAttribute("name", entity.Entity.LowerName);

            pagegroup.AppendChild(GenerateIndex(entity, pagegroup));
            // For example, a read-only lookup gets a pageGroup with just the index page, while an
            // entity with neither flag gets all four pages.
            if(!entity.Entity.Flags.Contains(EFlag.ReadOnlyTemplates))
            {
                pagegroup.AppendChild(GenerateAdd(entity, pagegroup));
                pagegroup.AppendChild(GenerateDelete(entity, pagegroup));
                pagegroup.AppendChild(GenerateEdit(entity, pagegroup));
            }
            doc.SelectSingleNode("/pageGroup").AppendChild(pagegroup);
        }
        

        public static bool GeneratePagesXml(string file, List<CodeContainer> containers)
        {
            // The package name comes from the first container. It stays "Default" when the list is
            // empty.
            string package = "Default";
            // The loop breaks after its first pass, so only the first container's package is used,
            // even when later containers belong to other packages.
            foreach (var codeContainer in containers)
            {
                package = codeContainer.Entity.Entity.PackageName;
                break;
            }
            XmlDocument doc = new XmlDocument();
            List<SyneroEntity> list = new List<SyneroEntity>();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "no"));
            XmlElement root = doc.CreateElement("pageGroup");
            root.SetAttribute("name", package);
            doc.AppendChild(root);
            foreach (var codeContainer in containers)
            {
                // Each entity is emitted once even though it owns several containers.
                if(!list.Contains(codeContainer.Entity))
                {
                    // An entity flagged WithoutTemplates appends nothing here but is still added
                    // to the list, so it is not visited again.
                    GeneratePagesForEntity(doc, codeContainer.Entity);
                    list.Add(codeContainer.Entity);
                }
            }
            // Any save error, such as a bad path or denied access, is reported only as false.
            try
            {
                doc.Save(file);
            }
            catch
            {
                return false;
            }
            return true;   
        }

        /// <summary>
        /// Same output as the file overload, returned as a string instead of saved.
        /// </summary>
        public static string GeneratePagesXml(List<CodeContainer> containers)
        {
            // Mirrors the file overload step for step, so any change to one overload must be made
            // in the other to keep their output the same.
            XmlDocument doc = new XmlDocument();
            List<SyneroEntity> list = new List<SyneroEntity>();
            string package = "Default";
            foreach (var codeContainer in containers)
            {
                package = codeContainer.Entity.Entity.PackageName;
                break;
            }
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "no"));
            XmlElement root = doc.CreateElement("pageGroup");
            root.SetAttribute("name", package);
            doc.AppendChild(root);
            foreach (var codeContainer in containers)
            {
                if(!list.Contains(codeContainer.Entity))
                {
                    GeneratePagesForEntity(doc, codeContainer.Entity);
                    list.Add(codeContainer.Entity);
                }
            }
            return doc.CreateNavigator().OuterXml;
        }

        private static XmlElement GenerateIndex(SyneroEntity entity, XmlNode parent)
        {
            var doc = parent.OwnerDocument;
            var page = doc.CreateElement("page");
            page.SetAttribute("uri", string.Format("vt://{0}/",entity.TerminalPath));

            var node = doc.CreateElement("actions");
            // InnerXml parses the text as markup, so characters such as < or & in names would be
            // read as XML.
            node.InnerXml = string.Format("Synero.Helpers.ProcessSearchFilter, {0}.Get{1}List", entity.Entity.PackageName, entity.Name);
            page.AppendChild(node);
            
            node = doc.CreateElement("template");
            node.InnerXml = string.Format("tmpl://vt/{0}/index.tmpl.php", entity.TerminalPath);
            page.AppendChild(node);
            
            return page;       
        }

        private static XmlElement GenerateEdit(SyneroEntity entity, XmlNode parent)
        {
            var doc = parent.OwnerDocument;
            var page = doc.CreateElement("page");
            // The ([0-9]+) part is regular-expression syntax for one or more digits after edit/,
            // the same form the delete uri uses.
            page.SetAttribute("uri", string.Format("vt://{0}/edit/([0-9]+)", entity.TerminalPath));

            var node = doc.CreateElement("actions");
            // Add and edit pages both name the Save action; only their uri and template differ.
            node.InnerXml = string.Format("{0}.Save{1}", entity.Entity.PackageName, entity.Name);
            page.AppendChild(node);

            node = doc.CreateElement("template");
            node.InnerXml = string.Format("tmpl://vt/{0}/edit.tmpl.php", entity.TerminalPath);
            page.AppendChild(node);

            return page;
        }

        private static XmlElement GenerateAdd(SyneroEntity entity, XmlNode parent)
        {
            var doc = parent.OwnerDocument;
            var page = doc.CreateElement("page");
            page.SetAttribute("uri", string.Format("vt://{0}/add", entity.TerminalPath));

            var node = doc.CreateElement("actions");
            node.InnerXml = string.Format("{0}.Save{1}", entity.Entity.PackageName, entity.Name);
            page.AppendChild(node);

            node = doc.CreateElement("template");
            node.InnerXml = string.Format("tmpl://vt/{0}/add.tmpl.php", entity.TerminalPath);
            page.AppendChild(node);

            return page;
        }

        /// <summary>
        /// Delete pages have an action only and no template.
        /// </summary>
        private static XmlElement GenerateDelete(SyneroEntity entity, XmlNode parent)
        {
            var doc = parent.OwnerDocument;
            var page = doc.CreateElement("page");
            page.SetAttribute("uri", string.Format("vt://{0}/delete/([0-9]+)", entity.TerminalPath));

            var node = doc.CreateElement("actions");
            // A delete page names the package's Delete action for the entity, for example
            // news.DeleteArticle for an entity named Article.
            node.InnerXml = string.Format("{0}.Delete{1}", entity.Entity.PackageName, entity.Name);
            page.AppendChild(node);

            return page;
        }
    }
}
