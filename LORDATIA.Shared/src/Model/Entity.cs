/*
 * Describes one model entity. Its names, table, view and connection are written as XML attributes,
 * and its attribute, search, flag and list collections are written as elements. Properties marked
 * XmlIgnore are either derived values or in-memory links. Clone makes an editable copy that keeps
 * a link to its source, which ProjectManager.UpdateEntity uses to put the copy back in the owning
 * Package.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace LORDATIA.Shared.Model
{
    [System.Serializable()]
    public class Entity : System.ICloneable
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string PackageName { get; set; }
        [XmlAttribute]
        public string Table { get; set; }
        [XmlAttribute]
        public string View { get; set; }
        [XmlAttribute]
        public string DefaultConnection { get; set; }
        public BindingList<Attribute> Attributes { get; set; }
        public BindingList<Attribute> Search { get; set; }
        public BindingList<EFlag> Flags { get; set; }
        public BindingList<Attribute> Lists { get; set; }
        [XmlIgnore]
        public string LowerName
        {
            get
            {
                // Null or empty names come back unchanged; otherwise only the first character is
                // lowered, so "Customer" gives "customer".
                if (string.IsNullOrEmpty(Name)) return Name;
                return Name.Substring(0, 1).ToLower() + Name.Remove(0, 1);
            }


        }

        [XmlIgnore]
        public string ShortPackage
        {
            // "Sales.Orders" gives "Sales", and a name without a dot gives the whole name.
            get { return PackageName.Split('.')[0]; }
        }
        [XmlIgnore]
        public string SubPackage
        {
            // PackageName must contain a dot, otherwise index 1 is out of range; "Sales.Orders"
            // gives "Orders".
            get { return PackageName.Split('.')[1]; }
        }

        [XmlIgnore]
        public string EntityKey
        {
            // No separator is inserted: package "Sales.Orders" and name "Customer" give
            // "model_Sales.OrdersCustomer".
            get { return "model_" + PackageName + Name; }
        }

        public Entity()
        {
            Flags = new BindingList<EFlag>();
            Attributes = new BindingList<Attribute>();
            Search = new BindingList<Attribute>();
            Lists = new BindingList<Attribute>();

        }
        /// <summary>
        /// Back-reference to the owning package; UpdateEntity reads it from the original entity to
        /// find where the edited copy belongs.
        /// </summary>
        [XmlIgnore]
        public Package Package { get; set; }

        private Entity m_originalEntity = null;
        [XmlIgnore]
        public Entity OriginalEntity
        {
            get { return m_originalEntity; }
            set { m_originalEntity = value; }
        }

        [XmlIgnore]
        public string FirstPrimaryKey
        {
            get
            {
                string f = "";
                foreach (Attribute a in Attributes)
                    if (a.Key)
                    {
                        f = a.Name;
                        break;
                    }
                // Empty means either no attribute is a key or the first key's name is empty; both
                // cases yield null.
                if (string.IsNullOrEmpty(f))
                {
                    return null;
                }
                else
                    return f;
            }
        }

        public object Clone()
        {

            // MemberwiseClone shares scalar values and the Package reference; each list is then
            // rebuilt, so edits to the copy's lists leave the source's lists intact.
            Entity e = (Entity)this.MemberwiseClone();
            e.Attributes = new BindingList<Attribute>();
            foreach (Attribute a in this.Attributes)
                e.Attributes.Add((Attribute)a.Clone());

            e.Flags = new BindingList<EFlag>();
            foreach (EFlag f in this.Flags)
                e.Flags.Add(f);


            e.Lists = new BindingList<Attribute>();
            foreach (Attribute a in this.Lists)
                e.Lists.Add((Attribute)a.Clone());

            e.Search = new BindingList<Attribute>();
            foreach (Attribute a in this.Search)
                e.Search.Add((Attribute)a.Clone());

            // Links the copy to its source so UpdateEntity can find the entity to replace.
            e.m_originalEntity = this;
            return e;

        }
    }
}
