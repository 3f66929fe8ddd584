/*
 * Describes one field of a generated entity: its name, title key and text, HTML control type,
 * edit, show and search flags, and a list of key and value parameters. Parameter lookups delegate
 * to the static AttributeParameter helpers. ParametersString and LowerName derive display text
 * from the stored members, and Clone copies the parameter list item by item.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Specialized;

namespace Synero.Generator.Model
{
    [Serializable]
    public class TemplateAttribute : ICloneable
    {
        #region Properties

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string TitleKey { get; set; }

        [XmlAttribute]
        public string TitleValue { get; set; }

        [XmlAttribute]
        public EHTMLControlType Type { get; set; }

        [XmlAttribute]
        public bool CanEdit { get; set; }

        [XmlAttribute]
        public bool CanShow { get; set; }

        [XmlAttribute]
        public bool CanSearch { get; set; }

        /// <summary>
        /// Has no XmlAttribute, so it is serialized as child elements; the constructor starts it
        /// empty.
        /// </summary>
        public List<AttributeParameter> Parameters { get; set; }

        [XmlIgnore]
        public NameValueCollection ParametersBridge { get; set; }

        #endregion Properties

        #region Constructors

        public TemplateAttribute()
        {
            // An attribute read from XML without a Type value keeps this default, because the
            // serializer runs the constructor first.
            Type = TemplateAttributeConstants.Defaults.Type;
            Parameters = new List<AttributeParameter>();
            ParametersBridge = new NameValueCollection();
        }

        #endregion Constructors

        #region Methods

        public bool ContainsParamKey(string key)
        {
            return AttributeParameter.ContainsKey(Parameters, key);
        }

        public string GetParamValue(string key)
        {
            return AttributeParameter.GetValue(Parameters, key);
        }

        public string GetParamValue(string key, string defaultValue)
        {
            return AttributeParameter.GetValue(Parameters, key, defaultValue);
        }

        #endregion Methods

        [XmlIgnore]
        public string ParametersString
        {
            get
            {
                // Joins every pair as key, colon, value, semicolon with no space between pairs, so
                // Size=10 and Max=20 give Size: 10;Max: 20;. A null list gives an empty string.
                var str = "";
                if (Parameters != null)
                {
                    foreach (var parameter in Parameters)
                    {
                        str = str + String.Format("{0}: {1};", parameter.Key, parameter.Value);
                    }
                }

                return str;
            }
        }

        [XmlIgnore]
        public string LowerName
        {
            get
            {
                // A null or empty name is returned unchanged, so the Substring below never sees an
                // empty string.
                if (string.IsNullOrEmpty(Name))
                {
                    return Name;
                }

                // Lower-cases only the first character, so FirstName becomes firstName.
                return Name.Substring(0, 1).ToLower() + Name.Remove(0, 1);
            }
        }

        public object Clone()
        {
            var templateAttribute = (TemplateAttribute)MemberwiseClone();

            // The copy gets no bridge collection, so its ParametersBridge is null, unlike a newly
            // constructed attribute.
            templateAttribute.ParametersBridge = null;
            templateAttribute.Parameters = new List<AttributeParameter>();

            // Each parameter is cloned, so edits to the copy's keys or values leave the original
            // unchanged.
            foreach (var attributeParameter in Parameters)
            {
                templateAttribute.Parameters.Add((AttributeParameter)attributeParameter.Clone());
            }

            return templateAttribute;
        }
    }
}
