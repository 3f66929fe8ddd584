/*
 * A user control that edits a list of entity attributes in a grid, one row per attribute. Setting
 * Attributes binds the designer's columns to that list. Setting Mode decides which columns show
 * and what the header label reads. Row drag-and-drop and the page attributes both change the
 * shared list rather than the grid, and the grid shows the list again. AddCanPages and
 * RemoveCanPages read m_attributes, so Attributes must be set first.
 */
namespace CALRIRO.Devenv.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using LORDATIA.Shared.Helpers;
    using LORDATIA.Shared.Model;

    using Attribute = LORDATIA.Shared.Model.Attribute;

    public partial class EditEntityAttributes : UserControl
    {
        /// <summary>
        /// Area of the system drag size centred on the point where the button went down, e.g. a 4x4
        /// drag size at (100,50) gives a box at (98,48). Rectangle.Empty means the press was not on
        /// a row, and then MouseMove starts no drag.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Row under the last mouse press, or -1 outside the rows; MouseMove hands this row to
        /// DoDragDrop.
        /// </summary>
        private int rowIndexFromMouseDown;
        private int rowIndexOfItemUnderMouseToDrop;

        /// <summary>
        /// The same list is the grid's data source, so inserts and removals here show up as grid
        /// rows.
        /// </summary>
        private BindingList<Attribute> m_attributes;

        private EditAttributesMode m_mode;
        
        public EditEntityAttributes()
        {
            InitializeComponent();
            ControlHelper.SetDoubleBuffered(dgvAttributes);
        }

        /// <summary>
        /// Each assignment rebinds all columns, so a new list can replace the old one at any time.
        /// </summary>
        public BindingList<Attribute> Attributes
        {
            get { return m_attributes; }
            set
            {
                m_attributes = value;
                setDataBindings();
            }
        }

        /// <summary>
        /// Each assignment reapplies column visibility and headers from redrawMode.
        /// </summary>
        public EditAttributesMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                redrawMode();
            }
        }

        /// <summary>
        /// Fills the three combo columns with their enum values and binds each column to an
        /// Attribute property by name. A DataPropertyName that does not match a property name
        /// exactly leaves that column empty, and some column names differ from their properties
        /// (PrimaryKey is Key, Min is MinValue).
        /// </summary>
        private void setDataBindings()
        {
            FieldType.DataSource = Enum.GetValues(typeof (EFieldType));
            SearchType.DataSource = Enum.GetValues(typeof (ESearchType));
            Nullable.DataSource = Enum.GetValues(typeof (ENullableType));

            // Sets the cell value type to the enum so the value written back is the enum member
            // that matches the bound property.
            SearchType.ValueType = typeof (ESearchType);
            FieldType.ValueType = typeof (EFieldType);
            Nullable.ValueType = typeof (ENullableType);

            // Set before DataSource so the grid keeps only the designer columns and adds none for
            // other properties.
            dgvAttributes.AutoGenerateColumns = false;

            FieldName.DataPropertyName = "Name";
            FieldType.DataPropertyName = "FieldType";
            PrimaryKey.DataPropertyName = "Key";
            Addable.DataPropertyName = "Addable";
            Updatable.DataPropertyName = "Updatable";
            DefaultValue.DataPropertyName = "DefaultValue";
            ForeignKey.DataPropertyName = "ForeignKey";
            DbName.DataPropertyName = "DbName";
            Min.DataPropertyName = "MinValue";
            Max.DataPropertyName = "MaxValue";
            Nullable.DataPropertyName = "Nullable";
            SearchType.DataPropertyName = "SearchType";
            ComplexType.DataPropertyName = "ComplexType";

            // A null list leaves the grid with no rows.
            dgvAttributes.DataSource = Attributes;
        }

        /// <summary>
        /// Adds can pages to the attributes.
        /// </summary>
        public void AddCanPages()
        {
            // Unbound while the list changes: Mono's grid throws when a bound list grows from empty
            // and loses rows that are removed under it.
            dgvAttributes.DataSource = null;
            // Appends page and pageSize at the end; a second call adds a second pair, and
            // RemoveCanPages removes every copy.
            addPageAndPageSize();
            dgvAttributes.DataSource = Attributes;
        }


        /// <summary>
        /// Field mode shows every column and labels DbName "Logical Name". Search hides the key,
        /// flag, nullable, foreign key and range columns. List shows only the name, DbName,
        /// ForeignKey and Nullable columns. FieldName and DbName stay visible in every mode.
        /// </summary>
        private void redrawMode()
        {
            switch (m_mode)
            {
                case EditAttributesMode.Field:
                    Addable.Visible = true;
                    Updatable.Visible = true;
                    PrimaryKey.Visible = true;
                    ForeignKey.Visible = true;
                    Nullable.Visible = true;
                    Min.Visible = true;
                    Max.Visible = true;
                    SearchType.Visible = true;
                    FieldType.Visible = true;
                    DefaultValue.Visible = true;
                    DbName.HeaderText = @"Logical Name";
                    lblMode.Text = @":: Entity Attributes";
                    ComplexType.Visible = true;
                    break;
                case EditAttributesMode.Search:
                    Updatable.Visible = false;
                    Addable.Visible = false;
                    PrimaryKey.Visible = false;
                    ForeignKey.Visible = false;
                    Nullable.Visible = false;
                    Min.Visible = false;
                    Max.Visible = false;
                    SearchType.Visible = true;
                    FieldType.Visible = true;
                    DefaultValue.Visible = true;
                    DbName.HeaderText = @"Db Name";
                    lblMode.Text = @":: Search Array";
                    ComplexType.Visible = true;
                    break;
                case EditAttributesMode.List:
                    Updatable.Visible = false;
                    Addable.Visible = false;
                    PrimaryKey.Visible = false;
                    ForeignKey.Visible = true;
                    Nullable.Visible = true;
                    Min.Visible = false;
                    Max.Visible = false;
                    SearchType.Visible = false;
                    FieldType.Visible = false;
                    DefaultValue.Visible = false;
                    DbName.HeaderText = @"Db Name";
                    lblMode.Text = @":: Many-To-Many Lists";
                    ComplexType.Visible = false;
                    break;
                default:
                    // Reached by any value cast to EditAttributesMode that is none of the three
                    // modes.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void dgvAttributes_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvAttributes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // An empty name only shows an error icon; the edit is not cancelled, so the empty value
            // is still committed.
            if (e.ColumnIndex == FieldName.Index)
            {
                // Uses the text as typed, before it is parsed into the bound value.
                var newName = e.FormattedValue.ToString();
                if (string.IsNullOrEmpty(newName))
                {
                    dgvAttributes[e.ColumnIndex, e.RowIndex]
                        .ErrorText = "Value cannot be null";
                }
                else
                {
                    dgvAttributes[e.ColumnIndex, e.RowIndex]
                        .ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Removes the added attributes for the can pages.
        /// </summary>
        public void RemoveCanPages()
        {
            dgvAttributes.DataSource = null;
            // Matches names by exact, case-sensitive equality.
            removeAttributeByName("page");
            removeAttributeByName("pageSize");
            dgvAttributes.DataSource = Attributes;
        }

        public void EndEdit()
        {
            // Commits a value still being typed into the current cell.
            dgvAttributes.EndEdit();
            // Leaving the cell also takes out a new row that nothing was typed into.
            dgvAttributes.CurrentCell = null;
        }

        private void removeAttributeByName(string name)
        {
            // ToArray takes a snapshot first, because removing items while the query is still
            // enumerating the list would throw.
            var toRemove = (from a in m_attributes where a.Name == name select a).ToArray();

            foreach (var a in toRemove)
                m_attributes.Remove(a);
        }

        private void addPageAndPageSize()
        {
            // page starts at "0" and pageSize at "25", both integers searched by equality and
            // excluded from add and update; the other properties keep their defaults.
            var page = new Attribute {
                                         Name = "page",
                                         DbName = "page",
                                         Addable = false,
                                         Updatable = false,
                                         DefaultValue = "0",
                                         FieldType = EFieldType.TYPE_INTEGER,
                                         SearchType = ESearchType.SEARCHTYPE_EQUALS
                                     };
            var pageSize = new Attribute {
                                             Name = "pageSize",
                                             DbName = "pageSize",
                                             DefaultValue = "25",
                                             FieldType = EFieldType.TYPE_INTEGER,
                                             Addable = false,
                                             Updatable = false,
                                             SearchType = ESearchType.SEARCHTYPE_EQUALS
                                         };
            m_attributes.Add(page);
            m_attributes.Add(pageSize);
        }

        private void dgvAttributes_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held, the press was on a row, and the
            // pointer has left the drag box.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                dragBoxFromMouseDown != Rectangle.Empty &&
                !dragBoxFromMouseDown.Contains(e.X, e.Y))
            {
                // The row itself is the drag data; DragDrop gets it back by type.
                dgvAttributes.DoDragDrop(dgvAttributes.Rows[rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        private void dgvAttributes_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest gives -1 for headers and for space below the last row.
            rowIndexFromMouseDown = dgvAttributes.HitTest(e.X, e.Y)
                                                 .RowIndex;
            if (rowIndexFromMouseDown != -1)
            {
                var dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(
                    new Point(e.X - (dragSize.Width/2), e.Y - (dragSize.Height/2)),
                    dragSize);
                return;
            }
            dragBoxFromMouseDown = Rectangle.Empty;
        }

        private void dgvAttributes_DragOver(object sender, DragEventArgs e)
        {
            // Any drag over the grid is offered as a move, so a drop always reaches the move
            // branch in DragDrop.
            e.Effect = DragDropEffects.Move;
        }

        private void dgvAttributes_DragDrop(object sender, DragEventArgs e)
        {
            // The mouse locations are relative to the screen, so they must be 
            // converted to client coordinates.
            var clientPoint = dgvAttributes.PointToClient(new Point(e.X, e.Y));

            // Get the row index of the item the mouse is below. 
            rowIndexOfItemUnderMouseToDrop =
                dgvAttributes.HitTest(clientPoint.X, clientPoint.Y)
                             .RowIndex;

            if (e.Effect == DragDropEffects.Move)
            {
                // GetData returns null when the dropped data holds no grid row, and nothing is
                // moved.
                var rowToMove = e.Data.GetData(typeof (DataGridViewRow)) as DataGridViewRow;
                // The new-row line holds no item and is not moved.
                if (rowToMove != null && !rowToMove.IsNewRow)
                {
                    var attribute = (Attribute) rowToMove.DataBoundItem;
                    dgvAttributes.Rows.Remove(rowToMove);
                    m_attributes.Remove(attribute);
                    // The target index is used after the item has left the list. For [A,B,C,D],
                    // dropping A on C (index 2) gives [B,C,A,D]. A drop below the rows (-1) or on
                    // the new-row line (index 4, now past Count 3) appends the item.
                    if (rowIndexOfItemUnderMouseToDrop < 0 || rowIndexOfItemUnderMouseToDrop > m_attributes.Count)
                        rowIndexOfItemUnderMouseToDrop = m_attributes.Count;
                    m_attributes.Insert(rowIndexOfItemUnderMouseToDrop, attribute);
                }
            }
        }

        /// <summary>
        /// A click on a row header switches to editing on keystroke or F2 and commits any open
        /// edit, so the row can be selected and dragged without a cell editor opening; a click
        /// anywhere else brings back editing on enter.
        /// </summary>
        private void dgvAttributes_MouseClick(object sender, MouseEventArgs e)
        {
            var hit = dgvAttributes.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader)
            {
                dgvAttributes.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                dgvAttributes.EndEdit();
            }
            else
                dgvAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
        }
    }
}
