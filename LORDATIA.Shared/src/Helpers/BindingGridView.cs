using System.ComponentModel;
using System.Windows.Forms;

namespace LORDATIA.Shared.Helpers
{
    /// <summary>
    /// A grid bound to a list, whose new-row line and first cell work under Mono. Mono's grid adds
    /// twice to a bound list when the new-row line is entered and throws when it is left, so the
    /// item is added here with the grid unbound, and taken out again when its row is left without
    /// a value typed into it. Binding, and binding again when the handle is made (when a hidden tab
    /// is first shown), starts an edit of the first cell with an empty editor, which a later end
    /// of the edit would write into the cell, so that edit is cancelled.
    /// </summary>
    public class BindingGridView : DataGridView
    {
        private object m_added;

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            m_added = null;
            base.OnDataSourceChanged(e);
            CancelEdit();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            CancelEdit();
        }

        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            var list = DataSource as IBindingList;
            if (list == null)
            {
                base.OnUserAddedRow(e);
                return;
            }
            int column = CurrentCellAddress.X;
            object added = null;
            rebind(list, () =>
            {
                added = list.AddNew();
                ((ICancelAddNew)list).EndNew(list.IndexOf(added));
            });
            m_added = added;
            CurrentCell = Rows[list.IndexOf(added)].Cells[column];
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && Rows[e.RowIndex].DataBoundItem == m_added && !string.IsNullOrEmpty(System.Convert.ToString(this[e.ColumnIndex, e.RowIndex].Value)))
                m_added = null;
            base.OnCellValueChanged(e);
        }

        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            var list = DataSource as IBindingList;
            int index = list != null && m_added != null ? list.IndexOf(m_added) : -1;
            if (index >= 0 && rowIndex != index && EndEdit() && m_added != null)
            {
                m_added = null;
                rebind(list, () => list.RemoveAt(index));
                if (rowIndex > index)
                    rowIndex--;
            }
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        private void rebind(IBindingList list, System.Action change)
        {
            DataSource = null;
            change();
            DataSource = list;
        }
    }
}
