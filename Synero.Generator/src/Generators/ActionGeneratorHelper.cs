/*
 * Builds the XML action map for generated entities: each entity gets one group element, named by
 * its lower-cased name, under an actions root, holding its Save, Delete and GetList action
 * elements. Every public entry point starts a fresh document with the declaration and root and
 * then calls the private generators. These all go through getActionGroup, so actions for one
 * entity share one group. The list-based overloads pick generators by each container's CodeType,
 * and the file overload saves the document instead of returning text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORDATIA.Shared;
using LORDATIA.Shared.Model;
using LORDATIA.Shared.Helpers;
using Synero.Generator.Model;

namespace Synero.Generator.Generators
{
	public static class ActionGeneratorHelper
	{
		/// <summary>
		/// Always emits all three actions for the one entity, in the order save, delete, get list,
		/// and returns the outer XML of the root element.
		/// </summary>
		public static string GenerateActionsXml(SyneroEntity entity)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", "no" ) );
			doc.AppendChild( doc.CreateElement( "actions" ) );

			generateSaveActionDescription( doc, entity );
			generateDeleteActionDescription( doc, entity );
			generateGetListActionDescription( doc, entity );

			return doc.DocumentElement.CreateNavigator().OuterXml;
		}

		/// <summary>
		/// A SaveAction container yields both the save and the delete action, a GetListAction
		/// container yields the list action, and any other CodeType adds nothing. Groups appear in
		/// the order their entities first occur.
		/// </summary>
		public static string GenerateActionsXml(List<CodeContainer> containers)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", "no" ) );
			doc.AppendChild( doc.CreateElement( "actions" ) );

			foreach( CodeContainer container in containers )
			{
				switch( container.CodeType )
				{
					case ECodeType.SaveAction:
						generateSaveActionDescription( doc, container.Entity );
						generateDeleteActionDescription( doc, container.Entity );
						break;
					case ECodeType.GetListAction:
						generateGetListActionDescription( doc, container.Entity );
						break;
				}
			}

			return doc.CreateNavigator().OuterXml;
		}

		private static void generateGetListActionDescription(XmlDocument doc, SyneroEntity entity)
		{
			// Example: Name "Order" with TerminalPath "shop" gives action GetOrderList with path
			// shop/GetOrderListAction inside group order.
			XmlElement group = getActionGroup( doc, entity.Name.ToLower() );

			XmlElement action = doc.CreateElement( "action" );
			XmlElement path = doc.CreateElement( "path" );

			action.SetAttribute( "name", String.Format( "Get{0}List", entity.Name ) );
			path.InnerText = String.Format( "{0}/Get{1}ListAction", entity.TerminalPath , entity.Name);
			action.AppendChild( path );

			group.AppendChild( action );
		}

		/// <summary>
		/// Looks up the group whose name attribute equals groupName under the actions root,
		/// creating and appending it on first use, so repeated calls for one entity reuse a single
		/// group. The actions root must already exist.
		/// </summary>
		private static XmlElement getActionGroup(XmlDocument doc, string groupName)
		{
			XmlElement result = doc.SelectSingleNode( String.Format( "/actions/group[@name='{0}']", groupName ) ) as XmlElement;

			if( result == null )
			{
				result = doc.CreateElement( "group" );
				result.SetAttribute( "name", groupName );

				doc.SelectSingleNode( "/actions" ).AppendChild( result );
			}
			return result;
		}

		private static void generateSaveActionDescription(XmlDocument doc, SyneroEntity entity)
		{
			XmlElement group = getActionGroup( doc, entity.Name.ToLower() );

			XmlElement action = doc.CreateElement( "action" );
			XmlElement path = doc.CreateElement( "path" );
			XmlElement redirects = doc.CreateElement( "redirects" );
			XmlElement redirect = doc.CreateElement( "redirect" );

			action.SetAttribute( "name", String.Format( "Save{0}", entity.Name ) );

			path.InnerText = String.Format( "{0}/Save{1}Action", entity.TerminalPath, entity.Name );

			redirect.SetAttribute( "name", "success" );

			var redirectPath = "vt://" + entity.TerminalPath + "/";
			if (string.IsNullOrEmpty(entity.TerminalPath))
				redirectPath = "vt://" + entity.Name.ToLower() + "/";

			redirect.SetAttribute( "path", redirectPath );

			redirects.AppendChild( redirect );

			action.AppendChild( path );
			action.AppendChild( redirects );

			group.AppendChild( action );
		}

		private static void generateDeleteActionDescription(XmlDocument doc, SyneroEntity entity)
		{
			XmlElement group = getActionGroup( doc, entity.Name.ToLower() );

			XmlElement action = doc.CreateElement( "action" );
			XmlElement path = doc.CreateElement( "path" );

			XmlElement parameters = doc.CreateElement( "parameters" );
			XmlElement request = doc.CreateElement( "request" );
			XmlElement param = doc.CreateElement( "param" );

			action.SetAttribute( "name", String.Format( "Delete{0}", entity.Name ) );

			// The delete action points at the same Save action path as
			// generateSaveActionDescription; only the request parameter below tells the two apart.
			path.InnerText = String.Format( "{0}/Save{1}Action", entity.TerminalPath, entity.Name );

			// Reads the current project's template version, so ProjectManager.CurrentProject must
			// be set. Version "1.0" sends deleteForm=1; any other value sends action='delete',
			// with the quotes as part of the text.
			if (ProjectManager.CurrentProject.TemplateVersion == "1.0")
			{
				param.SetAttribute("name", "deleteForm");
				param.InnerText = "1";
			}
			else
			{
				param.SetAttribute("name", "action");
				param.InnerText = "'delete'";
			}

			action.AppendChild( path );

			request.AppendChild( param );
			parameters.AppendChild( request );
			action.AppendChild( parameters );

			group.AppendChild( action );
		}

		public static void GenerateActionsXml(string filename, List<CodeContainer> containers)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild( doc.CreateXmlDeclaration( "1.0", "utf-8", "no" ) );
			doc.AppendChild( doc.CreateElement( "actions" ) );

			foreach( CodeContainer container in containers )
			{
				switch( container.CodeType )
				{
					case ECodeType.SaveAction:
						generateSaveActionDescription( doc, container.Entity );
						generateDeleteActionDescription( doc, container.Entity );
						break;
					case ECodeType.GetListAction:
						generateGetListActionDescription( doc, container.Entity );
						break;
				}
			}

			// Normalize merges adjacent text nodes before Save writes the whole document,
			// declaration included, to filename.
			doc.Normalize();
			doc.Save( filename );
		}
	}
}
