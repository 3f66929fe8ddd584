using System;
using System.Linq;
using System.Windows.Forms;
using LORDATIA.Shared.Model;

namespace CALRIRO.Devenv.Controls
{
    /// <summary>
    /// This control edits the xml model part of an entity
    /// </summary>
    public partial class EditEntityModel : UserControl
    {
        private Entity m_entity = null;




        /// <summary>
        ///  Constructor
        /// </summary>
        public EditEntityModel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ends the current edit, so that it is ready to read the new values
        /// </summary>
        public void EndEdit()
        {
            // All three grids must commit pending cell edits before get reads their Attributes.
            entityAttributes.EndEdit();
            searchArray.EndEdit();
            manyToManyLists.EndEdit();
        }

        /// <summary>
        /// Gets the User modified Entity
        /// </summary>
        /// <returns> Entity</returns>
        public Entity Get()
        {
            return get();
        }

        /// <summary>
        /// Sets the entity
        /// </summary>
        /// <param name="entity">entity</param>
        public void Set(Entity entity)
        {
            // The entity is cloned so that edits in the controls never touch the caller's instance
            // until Get builds a new one.
            m_entity = (Entity)entity.Clone();
            draw();
        }

        private Entity get()
        {

            Entity newEntity = new Entity()
            {
                Name = txtObject.Text,
                PackageName = txtPackage.Text,
                DefaultConnection = txtDefaultConnection.Text,
                Table = txtTable.Text,
                View = txtView.Text,
                Attributes = entityAttributes.Attributes,
                Search = searchArray.Attributes,
                Lists = manyToManyLists.Attributes
            };


            // Only checked items become flags; each flag appears once because each enum value is
            // listed once.
            foreach (EFlag flag in clbFlags.CheckedItems)
            {
                newEntity.Flags.Add(flag);
            }

            // Package and OriginalEntity have no editor here and are copied from the loaded entity
            // so they survive an edit.
            newEntity.Package = m_entity.Package;
            newEntity.OriginalEntity = m_entity.OriginalEntity;

            return newEntity;
        }

        private void draw()
        {
            this.SuspendLayout();

            entityAttributes.Attributes = m_entity.Attributes;
            searchArray.Attributes = m_entity.Search;
            manyToManyLists.Attributes = m_entity.Lists;

            txtObject.Text = m_entity.Name;
            txtPackage.Text = m_entity.PackageName;
            txtTable.Text = m_entity.Table;
            txtView.Text = m_entity.View;
            txtDefaultConnection.Text = m_entity.DefaultConnection;

            // Rebinding the data source resets every item to unchecked, so the loop below must run
            // after it to restore the flags.
            clbFlags.DataSource = Enum.GetValues(typeof(EFlag));

            if (m_entity.Flags != null)
                for (int i = 0; i < clbFlags.Items.Count; i++)
                    if (m_entity.Flags.Contains((EFlag)clbFlags.Items[i]))
                        clbFlags.SetItemChecked(i, true);
                    else
                        clbFlags.SetItemChecked(i, false);




            this.ResumeLayout();

        }

        private void clbFlags_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Toggling CanPages always strips the paging entries first, so checking it twice never
            // adds duplicates.
            if (clbFlags.Items[e.Index].Equals(EFlag.CanPages))
            {
                searchArray.RemoveCanPages();
                if (e.NewValue == CheckState.Checked)
                    searchArray.AddCanPages();
            }
        }


    }
}
