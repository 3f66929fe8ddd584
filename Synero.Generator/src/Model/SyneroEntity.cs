/*
 * Describes one entity for code generation. It holds a serialized name, cache settings and two
 * editable TemplateAttribute lists, one for search fields and one for attributes, plus a linked
 * shared Entity that is not serialized. Package name, default connection and the cache flag are
 * read through that Entity, so they are null or false until it is set. Clone returns a copy with
 * new attribute lists holding cloned items, while the Entity reference stays shared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using LORDATIA.Shared.Helpers;
using LORDATIA.Shared.Model;

namespace Synero.Generator.Model
{
    public class SyneroEntity : ICloneable
    {
        #region Properties

        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public LORDATIA.Shared.Model.Entity Entity { get; set; }

        [XmlIgnore]
        public string PackageName
        {
            get
            {
                return (Entity != null) ? Entity.PackageName : null;
            }
        }

        [XmlIgnore]
        public string DefaultConnection
        {
            get
            {
                return (Entity != null) ? Entity.DefaultConnection : null;
            }
        }

        /// <summary>
        /// Stored only as the CanCache flag in the linked Entity's Flags. Reading with no Entity
        /// gives false; setting with no Entity throws ArgumentNullException.
        /// </summary>
        [XmlIgnore]
        public bool CanCache
        {
            get
            {
                bool value = false;
                if (Entity != null)
                    value = Entity.Flags.Contains(EFlag.CanCache);

                return value;
            }

            set
            {
                if (Entity == null)
                    throw new ArgumentNullException("Entity");

                // The flag is added only when it is absent, so setting true twice does not add it
                // a second time.
                if (value && !CanCache)
                    Entity.Flags.Add(EFlag.CanCache);
                else if (!value)
                    Entity.Flags.Remove(EFlag.CanCache);
            }
        }

        public string TerminalPath { get; set; }
        public int CacheTime { get; set; }
        public string CacheDependencies { get; set; }

        public BindingList<TemplateAttribute> Search { get; set; }
        public BindingList<TemplateAttribute> Attributes { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Both lists start empty, so an entity read without attribute elements can be cloned.
        /// </summary>
        public SyneroEntity()
        {
            Search = new BindingList<TemplateAttribute>();
            Attributes = new BindingList<TemplateAttribute>();
        }

        #endregion Constructors

        #region Methods

        public object Clone()
        {
            // MemberwiseClone shares Entity and copies the scalar members; the lists are then
            // replaced so edits to the copy's attributes never reach the original.
            var ee = (SyneroEntity)MemberwiseClone();

            ee.Search = new BindingList<TemplateAttribute>();
            ee.Attributes = new BindingList<TemplateAttribute>();

            foreach (var templateAttribute in Attributes)
            {
                ee.Attributes.Add((TemplateAttribute)templateAttribute.Clone());
            }

            foreach (var templateAttribute in Search)
            {
                ee.Search.Add((TemplateAttribute)templateAttribute.Clone());
            }
            return ee;
        }

        /// <summary>
        /// Prefers the linked Entity's name and falls back to Name, which may itself be null.
        /// </summary>
        public override string ToString()
        {
            if (Entity != null && Entity.Name != null)
                return Entity.Name;

            return Name;
        }

        #endregion Methods
    }
}
