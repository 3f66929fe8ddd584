using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORDATIA.Shared.Model;
using LORDATIA.Shared;
using Synero.Generator.Controls;
using Synero.Generator.Model;
using Synero.Generator;

namespace CALRIRO.Devenv.Controls
{
    /// <summary>
    /// This control edits an entire LORDATIA Entity
    /// </summary>
    public partial class EditEntityControl : TabControl
    {
        private EditSyneroEntity m_editSyneroEntity = null;
        private EditEntityModel m_editEntityModel = null;
        private Entity m_entity = null;






        /// <summary>
        /// Constructor
        /// </summary>
        public EditEntityControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the current LORDATIA model. Note: not present in control
        /// </summary>
        /// <returns>the current LORDATIA Entity</returns>
        public Entity Get()
        {
            return m_entity;
        }

        /// <summary>
        /// Sets the LORDATIA Model to the controls
        /// </summary>
        /// <param name="entity">the LORDATIA Entity to load</param>
        public void Set(Entity entity)
        {
            m_entity = entity;
            m_editEntityModel.Set(entity);

            ProjectManager.FireEntityLoadedEvent(m_entity);
        }

        /// <summary>
        /// Initialize the control with an entity
        /// </summary>
        /// <param name="entity"></param>
        public void Init(Entity entity)
        {
            // The model tab must exist before Set, because Set passes the entity to
            // m_editEntityModel.
            this.TabPages.AddRange(new TabPage[] { createModelTabPage(), createTemplateTabPage() });

            this.Set(entity);
        }

        /// <summary>
        /// Saves the entity
        /// </summary>
        public void SaveEntity()
        {
            // Pending grid edits of both tabs are committed before they are read, or the last cell
            // change would be lost.
            m_editEntityModel.EndEdit();
            m_editSyneroEntity.EndEdit();

            // The saved entity returned by ProjectManager replaces the local one, so Set reloads
            // the controls from it.
            Entity newEntity = ProjectManager.UpdateEntity(m_editEntityModel.Get());



            SyneroEntityManager.UpdateSyneroEntity(m_editSyneroEntity.SyneroEntity);
            Set(newEntity);
            // The parent's caption takes the saved name, so a renamed entity shows it at once.
            this.Parent.Text = m_entity.Name;
        }

        private TabPage createTemplateTabPage()
        {
            TabPage tpTemplate = new TabPage("Template")
            {
                Name = "template"
            };

            m_editSyneroEntity = new EditSyneroEntity()
            {
                Dock = DockStyle.Fill,
                Name = "editSyneroEntity"
            };

            // Unsubscribing first keeps one handler per control even if the template page is
            // created more than once.
            ProjectManager.EntityLoaded -= new EventHandler(ProjectManager_EntityLoaded);
            ProjectManager.EntityLoaded += new EventHandler(ProjectManager_EntityLoaded);

            tpTemplate.Controls.Add(m_editSyneroEntity);

            return tpTemplate;
        }

        private void ProjectManager_EntityLoaded(object sender, EventArgs e)
        {
            Entity entity = (Entity)sender;
            // EntityLoaded is raised for every open editor; only the one showing an entity with
            // the same name updates its template.
            if (m_entity.Name == entity.Name)
            {
                m_editSyneroEntity.SyneroEntity = SyneroEntityManager.GetSyneroEntityByName(entity);
            }
        }

        private TabPage createModelTabPage()
        {
            TabPage tpModel = new TabPage("Model")
            {
                Name = "model"
            };


            m_editEntityModel = new EditEntityModel()
            {
                Dock = DockStyle.Fill,
                Name = "editEntityModel"
            };

            tpModel.Controls.Add(m_editEntityModel);

            return tpModel;
        }

        /// <summary>
        /// Call when this control is no longer in use
        /// </summary>
        public void Finish()
        {
            m_editSyneroEntity = null;
            m_editEntityModel = null;
            m_entity = null;
            // Unsubscribing from the static event lets this control be collected and stops
            // handlers running against the cleared fields.
            ProjectManager.EntityLoaded -= new EventHandler(ProjectManager_EntityLoaded);
        }

    }
}
