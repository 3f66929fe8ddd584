/*
 * A key and value pair written as XML attributes, with static helpers that look up a key in a list
 * of such pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Synero.Generator.Model
{
    public class AttributeParameter : ICloneable
    {
        #region Properties

        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        #endregion

        #region Methods

        public object Clone()
        {
            // A shallow copy is enough because both members are immutable strings.
            return MemberwiseClone();
        }

        public static bool ContainsKey(List<AttributeParameter> parameters, string key)
        {
            // True when at least one entry has the key; a null list throws ArgumentNullException.
            return parameters.Count(a => a.Key == key) > 0;
        }

        /// <summary>
        /// Returns the first match's value and ignores later duplicates; a missing key gives
        /// defaultValue.
        /// </summary>
        public static string GetValue(List<AttributeParameter> parameters, string key, string defaultValue)
        {
            var lst = parameters.Where(a => a.Key == key);
            foreach (var parameter in lst)
            {
                return parameter.Value;
            }

            return defaultValue;
        }

        #endregion

        public static string GetValue(List<AttributeParameter> list, string p)
        {
            // A missing key yields the four-letter text null, not a null reference.
            return GetValue(list, p, "null");
        }
    }

}
