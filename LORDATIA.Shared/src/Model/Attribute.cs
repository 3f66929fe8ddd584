/*
 * One field of an entity as stored in XML, with every property written as an attribute of its
 * element. It also gives a lower-case-first name and a shallow copy.
 */
using System.Xml.Serialization;
using LORDATIA.Shared.Helpers;

namespace LORDATIA.Shared.Model
{
    /// <summary>
    /// Field of an entity: an attribute, a search field or a many-to-many list, serialized inside
    /// its entity.
    /// </summary>
    [System.Serializable()]
    public class Attribute : System.ICloneable
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string DbName { get; set; }
        [XmlAttribute]
        public string ForeignKey { get; set; }
        [XmlAttribute]
        public bool Key { get; set; }
        [XmlAttribute]
        public EFieldType FieldType { get; set; }
        [XmlAttribute]
        public string ComplexType { get; set; }
        [XmlAttribute]
        public int MinValue { get; set; }
        [XmlAttribute]
        public int MaxValue { get; set; }
        [XmlAttribute]
        public ENullableType Nullable { get; set; }
        [XmlAttribute]
        public ESearchType SearchType { get; set; }
        [XmlAttribute]
        public string DefaultValue { get; set; }
        [XmlAttribute]
        public bool Addable { get; set; }
        [XmlAttribute]
        public bool Updatable { get; set; }

        [XmlIgnore]
        public string LowerName
        {
            // Not serialized. "AuthorId" gives "authorId", and a null or empty Name is returned as
            // is.
            get { return Name.LoFirst(); }
        }

        public Attribute()
        {
            // XmlSerializer runs this constructor, so fields missing from the file keep these
            // defaults.
            Addable = true;
            Updatable = true;
            SearchType = ESearchType.SEARCHTYPE_NOT_APPLICABLE;
        }

        public object Clone()
        {
            // This is a shallow copy. Strings are immutable and the other properties are values,
            // so changing the clone leaves the original alone.
            return this.MemberwiseClone();
        }
    }
}
