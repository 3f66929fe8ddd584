/*
 * A user control that edits one SyneroEntity. Setting SyneroEntity stores a clone and copies its
 * fields into the settings boxes and the two attribute grids. Reading SyneroEntity builds a new
 * object from those controls, taking Name and Entity from the stored clone. The setter must run
 * before any read, because get dereferences m_syneroEntity and would throw while it is still null.
 */
using System.Windows.Forms;
using Synero.Generator.Model;

namespace Synero.Generator.Controls {
    public partial class EditSyneroEntity : UserControl {
        public EditSyneroEntity() { InitializeComponent(); }

        private SyneroEntity m_syneroEntity;

        public SyneroEntity SyneroEntity {
            get {
                // Each read builds a fresh SyneroEntity from the current control values rather than
                // returning the stored copy.
                return get();
            }
            set {
                // Editing works on a clone, so the caller's object stays unchanged until it reads
                // the property back. A null value throws here.
                m_syneroEntity = (SyneroEntity) value.Clone();
                draw();
            }
        }

        public void EndEdit() {
            // Both grids commit pending cell edits before get hands their lists on.
            templateAttributes.EndEdit();
            searchAttributes.EndEdit();
        }

        private SyneroEntity get() {
            int time;
            // If parsing fails, time is 0, so empty or non-numeric text such as "abc" is saved as
            // CacheTime 0.
            int.TryParse( txtCacheTime.Text, out time );

            return new SyneroEntity() {
                CacheTime = time,
                TerminalPath = txtTerminalPath.Text,
                Attributes = templateAttributes.Attributes,
                Search = searchAttributes.Attributes,
                Name = m_syneroEntity.Name,
                Entity = m_syneroEntity.Entity,
                CacheDependencies = txtCacheDependencies.Text
            };
        }

        private void draw() {
            SuspendLayout();
            searchAttributes.Attributes = m_syneroEntity.Search;
            templateAttributes.Attributes = m_syneroEntity.Attributes;
            txtCacheTime.Text = m_syneroEntity.CacheTime.ToString();
            txtTerminalPath.Text = m_syneroEntity.TerminalPath;
		    txtCacheDependencies.Text = m_syneroEntity.CacheDependencies;
            ResumeLayout();
        }
    }
}
