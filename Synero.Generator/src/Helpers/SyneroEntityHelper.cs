/*
 * Turns a LORDATIA Entity into a SyneroEntity. For each named attribute it produces one or two
 * template attributes and one search attribute. The HTML control type is chosen from the field
 * type, a "VfsFile" foreign key, or a foreign entity that has a "title" attribute (looked up
 * through ProjectManager). GenerateDefaultParameters then fills each attribute's parameter list
 * from the HTMLControlTypeParameters table. MergeSyneroEntityWithEntity reuses the same generators
 * to add entries for entity attributes that are not yet present by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORDATIA.Shared;
using LORDATIA.Shared.Helpers;
using LORDATIA.Shared.Model;
using Synero.Generator.Model;

namespace Synero.Generator.Helpers {
    internal class SyneroEntityHelper {
        public static SyneroEntity GetSyneroEntityFromEntity(Entity entity) {
            // Search is not initialised here, so the SyneroEntity constructor must create it before
            // the loop adds to it.
            SyneroEntity ee = new SyneroEntity() {
                Attributes = new System.ComponentModel.BindingList<TemplateAttribute>(),
                Entity = entity,
                Name = entity.Name,
                TerminalPath = entity.Table,
            };
            // Attributes with an empty name add nothing to either list.
            foreach (LORDATIA.Shared.Model.Attribute a in entity.Attributes) {
                List<TemplateAttribute> lta = GenerateTemplateAttribute(entity, a);
                foreach (TemplateAttribute nta in lta) {
                    ee.Attributes.Add(nta);
                }
                TemplateAttribute ta = GenerateSearchAttribute( entity, a );
                if( ta != null ) {
                    ee.Search.Add(ta);    
                }
            }
            // Dependencies are computed only after both lists are filled, so BuildDependencies
            // receives the complete entity.
            ee.CacheDependencies = CacheManager.BuildDependencies( ee );
            return ee;
        }

        /// <summary>
        /// Returns an empty list, one attribute, or a select plus a read-only title companion. Key
        /// attributes are hidden and never editable; other attributes are editable only if both
        /// Updatable and Addable. For LowerName values user and email, TitleKey is "vt.user.email".
        /// </summary>
        public static List<TemplateAttribute> GenerateTemplateAttribute(Entity e, LORDATIA.Shared.Model.Attribute a) {
            if( string.IsNullOrEmpty( a.Name ) ) {
                return new List<TemplateAttribute>();
            }
            TemplateAttribute ta = new TemplateAttribute() {
                Name = a.Name,
                TitleKey = "vt." + e.LowerName + '.' + a.LowerName,
                CanShow = !a.Key,
                CanSearch = false,
                CanEdit = !a.Key && a.Updatable && a.Addable,
            };
            switch (a.FieldType) {
                case EFieldType.TYPE_STRING:
                    // A string with MaxValue above 0 gets a hidden editor; with MaxValue 0 or
                    // below it gets a plain input.
                    ta.Type = a.MaxValue > 0 ? EHTMLControlType.HTML_EDITOR : EHTMLControlType.HTML_INPUT;
                    if(ta.Type == EHTMLControlType.HTML_EDITOR) {
                        ta.CanShow = false;
                    }
                    break;
                case EFieldType.TYPE_INTEGER:
                case EFieldType.TYPE_FLOAT:
                case EFieldType.TYPE_ARRAY:
                    ta.Type = EHTMLControlType.HTML_INPUT;
                    break;
                case EFieldType.TYPE_BOOLEAN:
                    ta.Type = EHTMLControlType.HTML_CHECKBOX;
                    break;
                case EFieldType.TYPE_DATETIME:
                    ta.Type = EHTMLControlType.HTML_DATETIME;
                    break;
                case EFieldType.TYPE_DATE:
                    ta.Type = EHTMLControlType.HTML_DATE;
                    break;
                case EFieldType.TYPE_TIME:
                    ta.Type = EHTMLControlType.HTML_TIME;
                    break;
                default:
                    // Every field type has a case above; a value outside the enum throws.
                    throw new ArgumentOutOfRangeException();
            }
            // Key attributes get no TitleValue. Others take the translation keyed by Name, or the
            // raw Name if none exists.
            if(!a.Key) {
                string value;
                if (!TranslationHelper.Translations.TryGetValue(a.Name, out value)) {
                    value = a.Name;
                }
                ta.TitleValue = value;
            }
            //VfsFile Logic
            if(a.ForeignKey != null && a.ForeignKey == "VfsFile") {
                // The HTML_FILE type also keeps this attribute out of the foreign-select branch
                // below.
                ta.Type = EHTMLControlType.HTML_FILE;
                ta.CanShow = false;
            }
            //Load Foreign Logic
            List<TemplateAttribute> childs = new List<TemplateAttribute>();
            // Applies only to a foreign key whose target entity has a "title" attribute. The
            // select stays hidden, and parameters are built while its type is HTML_SELECT.
            if(a.ForeignKey != null && ta.Type != EHTMLControlType.HTML_FILE && checkForForeignTitleAbility(a.ForeignKey)) {
                ta.CanShow = false;
                ta.Type = EHTMLControlType.HTML_SELECT;
                GenerateDefaultParameters(ta, a, e);
                TemplateAttribute ta2 = (TemplateAttribute) ta.Clone();
                    ta2.CanShow = true;
                    ta2.CanEdit = false;
                    ta2.Type = EHTMLControlType.HTML_INPUT;
                    // For DbName userId the companion's name is "userId.title".
                    ta2.Name = a.DbName + ".title";
                    ta2.TitleValue = "";
                    // GenerateDefaultParameters fills only a null or empty list, so clearing the
                    // cloned list makes it rebuild the parameters for the input type.
                    ta2.Parameters = null;
                    GenerateDefaultParameters(ta2, a, e);
                // statusId gets only the select, made visible, with no title companion.
                if(a.Name != "statusId") {
                    childs.Add(ta);
                    childs.Add(ta2);
                } else {
                    ta.CanShow = true;
                    childs.Add(ta);
                }
            } else {
                GenerateDefaultParameters(ta, a, e);
                childs.Add(ta);
            }
            return childs;
        }

	    /// <summary>
	    /// Returns null for an unnamed attribute. The result is never shown or edited. Strings,
	    /// numbers, arrays and date or time types are searchable; booleans, key attributes and
	    /// VfsFile fields are not.
	    /// </summary>
	    public static TemplateAttribute GenerateSearchAttribute( Entity e, LORDATIA.Shared.Model.Attribute a ) {
		    if( string.IsNullOrEmpty( a.Name ) ) {
			    return null;
		    }
		    TemplateAttribute ta = new TemplateAttribute() {
			    Name = a.Name,
			    TitleKey = "vt." + e.LowerName + '.' + a.LowerName,
			    CanEdit = false,
			    CanShow = false
		    };
		    switch( a.FieldType ) {
			    case EFieldType.TYPE_STRING:
			    case EFieldType.TYPE_INTEGER:
			    case EFieldType.TYPE_FLOAT:
			    case EFieldType.TYPE_ARRAY:
				    ta.Type = EHTMLControlType.HTML_INPUT;
				    ta.CanSearch = true;
				    break;
			    case EFieldType.TYPE_BOOLEAN:
				    ta.Type = EHTMLControlType.HTML_CHECKBOX;
				    break;
			    case EFieldType.TYPE_DATETIME:
				    ta.Type = EHTMLControlType.HTML_DATETIME;
				    ta.CanSearch = true;
				    break;
			    case EFieldType.TYPE_DATE:
				    ta.Type = EHTMLControlType.HTML_DATE;
				    ta.CanSearch = true;
				    break;
			    case EFieldType.TYPE_TIME:
				    ta.Type = EHTMLControlType.HTML_TIME;
				    ta.CanSearch = true;
				    break;
			    default:
				    throw new ArgumentOutOfRangeException();
		    }
		    if( a.Key ) {
			    ta.CanSearch = false;
		    }
		    //VfsFile Logic
		    if( a.ForeignKey != null && a.ForeignKey == "VfsFile" ) {
			    ta.Type = EHTMLControlType.HTML_FILE;
			    ta.CanSearch = false;
		    }
		    //Load Foreign Logic
		    if( a.ForeignKey != null && ta.Type != EHTMLControlType.HTML_FILE && checkForForeignTitleAbility( a.ForeignKey ) ) {
			    // Becoming a select leaves CanSearch as set by the field type.
			    ta.Type = EHTMLControlType.HTML_SELECT;
		    }
		    GenerateDefaultParameters(ta, a, e);
		    return ta;
	    }

        /// <summary>
        /// True only if the named entity exists and has an attribute named exactly "title"; an
        /// unknown name yields false.
        /// </summary>
        static bool checkForForeignTitleAbility(string entityName) {
            Entity e = ProjectManager.GetEntityByName( entityName );
            if(e == null) {
                return false;
            }
            return e.Attributes.Count( en => en.Name == "title" ) > 0;
        }

        /// <summary>
        /// Modifies and returns the same instance. Matching is by Name only, so present attributes
        /// are left as they are, and entries for attributes gone from the entity are never removed.
        /// Search entries are added only together with missing template entries, and Search itself
        /// is not checked for duplicates.
        /// </summary>
        public static SyneroEntity MergeSyneroEntityWithEntity(SyneroEntity ee) {
            foreach (LORDATIA.Shared.Model.Attribute attribute in ee.Entity.Attributes) {
                int count = ee.Attributes.Count(n => n.Name == attribute.Name);
                if (count == 0) {
                    List<TemplateAttribute> lta = GenerateTemplateAttribute(ee.Entity, attribute);
                    foreach (TemplateAttribute nta in lta) {
                        ee.Attributes.Add(nta); }
	                TemplateAttribute ta = GenerateSearchAttribute( ee.Entity, attribute );
	                if( ta != null ) {
		                ee.Search.Add(ta);
	                }
                }
            }
            return ee;
        }

	    /// <summary>
	    /// Does nothing when the attribute already has parameters, so user-edited lists survive.
	    /// Otherwise it adds one parameter per entry defined for ta.Type, in table order. Because
	    /// ta.Type selects the entry list, the type must be final before this call.
	    /// </summary>
	    public static void GenerateDefaultParameters( TemplateAttribute ta, LORDATIA.Shared.Model.Attribute a, Entity e ) {
            if(ta.Parameters == null || ta.Parameters.Count == 0) {
                ta.Parameters = new List<AttributeParameter>();
			    List<HTMLControlTypeParameter> ctp = HTMLControlTypeParameters.Parameters[ta.Type];
				foreach( HTMLControlTypeParameter p in ctp ) {
					AttributeParameter ap;
					switch( p.Name ) {
						case "name":
							ap = new AttributeParameter() {
								Key = p.Name,
								Value = ta.Name
							};
							break;
						case "value":
                            // File controls bind to the column name (DbName); every other type
                            // uses Name.
                            string value = ta.Name;
                            if(ta.Type == EHTMLControlType.HTML_FILE) {
                                value = a.DbName;
                            }
							ap = new AttributeParameter() {
								Key = p.Name,
								Value = value
							};
							break;
						case "controlId":
							ap = new AttributeParameter() {
								Key = p.Name,
								Value = ta.LowerName
							};
							break;
						case "size":
							ap = new AttributeParameter() {
								Key = p.Name,
								Value = p.Value
							};
							break;
						case "values":
                            // For statusId this is a fixed status expression. Otherwise it is "$"
                            // plus the Inflector plural of DbName with its first letter lowered.
                            if(ta.Name == "statusId") {
                                ap = new AttributeParameter() {
                                    Key = p.Name,
                                    Value = "StatusUtility::$Common[$__currentLang]"
                                };
                            }else {
							    ap = new AttributeParameter() {
								    Key = p.Name,
								    Value = "$" + Inflector.Pluralize(Formatter.LoFirst(a.DbName))
							    };
                            }
							break;
						case "nullValue":
							// A non-search field follows the column's nullability ("true" only for
							// ENullableType.Yes); a searchable field is always "true".
							if( !ta.CanSearch ) {
								ap = new AttributeParameter() {
									Key = p.Name,
									Value = a.Nullable == ENullableType.Yes ? "true" : "false"
								};
							} else {
								ap = new AttributeParameter() {
									Key = p.Name,
									Value = "true"
								};
							}
							break;
						// These, like size, copy the default value from the control-type table
						// unchanged.
						case "rows":
						case "cols":
						case "type":
						case "format":
							ap = new AttributeParameter() {
								Key = p.Name,
								Value = p.Value
							};
							break;
                        // dataKey and dataValue pair the key with the foreign entity's "title"
                        // attribute, the same one checkForForeignTitleAbility requires. statusId
                        // gets empty strings for both.
                        case "dataKey":
                            if(ta.Name == "statusId") {
                                ap = new AttributeParameter() { Key = p.Name, Value = "" };
                            } else {
                                ap = new AttributeParameter() { Key = p.Name, Value = ta.LowerName };
                            }
                            break;
                        case "dataValue":
                            if(ta.Name == "statusId") {
                                ap = new AttributeParameter() { Key = p.Name, Value = "" };
                            } else {
                                ap = new AttributeParameter() { Key = p.Name, Value = "title" };
                            }
                            break;
						default:
							// Any parameter name not handled above throws, which stops generation
							// for the whole entity.
							throw new Exception();
					}
					ta.Parameters.Add(ap);
				}
            }
		}
    }
}
