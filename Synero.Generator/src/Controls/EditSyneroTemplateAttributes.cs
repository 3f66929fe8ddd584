using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Synero.Generator.Forms;
using Synero.Generator.Model;
using LORDATIA.Shared.Helpers;

namespace Synero.Generator.Controls
{
	public partial class EditSyneroTemplateAttributes : UserControl
	{
		#region Fields

		private Rectangle dragBoxFromMouseDown;
		private int rowIndexFromMouseDown;
		private int rowIndexOfItemUnderMouseToDrop;
		private BindingList<Model.TemplateAttribute> m_attributes;
		private static readonly List<string> reservedFields = new List<string>( new[] { "page", "pageSize" } );
		private EHTMLTemplateMode m_mode;

		#endregion

		#region Properties
		public BindingList<Model.TemplateAttribute> Attributes
		{
			get
			{
				return m_attributes;
			}
			set
			{
				m_attributes = value;
				setDataBindings();
			}
		}

		public EHTMLTemplateMode Mode
		{
			get
			{
				return m_mode;
			}
			set
			{
				m_mode = value;
				redrawMode();
			}
		}
		#endregion

		#region Private Members
		/// <summary>
		/// Column bindings are set before the grid receives its data source; with
		/// AutoGenerateColumns off, only the designer columns are shown and each reads the named
		/// property of TemplateAttribute.
		/// </summary>
		private void setDataBindings()
		{
			ControlType.DataSource = Enum.GetValues( typeof( Model.EHTMLControlType ) );
			ControlType.ValueType = typeof( Model.EHTMLControlType );
			FieldName.DataPropertyName = "Name";
			TitleKey.DataPropertyName = "TitleKey";
			TitleValue.DataPropertyName = "TitleValue";
			ShowInList.DataPropertyName = "CanShow";
			ShowInEdit.DataPropertyName = "CanEdit";
			ShowInSearch.DataPropertyName = "CanSearch";
			ControlType.DataPropertyName = "Type";
			Parameters.DataPropertyName = "ParametersString";

			dgvTemplateAttributes.AutoGenerateColumns = false;
			dgvTemplateAttributes.DataSource = Attributes;
		}

		/// <summary>
		/// Switches the visible checkbox column and the mode label; any mode other than Entity or
		/// Search throws, so a new enum value must be handled here first.
		/// </summary>
		private void redrawMode()
		{
			switch( m_mode )
			{
				case EHTMLTemplateMode.Entity:
					ShowInEdit.Visible = true;
					ShowInList.Visible = true;
					ShowInSearch.Visible = false;

					lblMode.Text = ":: Entity";
					break;
				case EHTMLTemplateMode.Search:
					ShowInEdit.Visible = false;
					ShowInList.Visible = false;
					ShowInSearch.Visible = true;

					lblMode.Text = ":: Search";
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
		#endregion

		/// <summary>
		/// Commits a pending cell edit and leaves the cell, which also takes out a new row that
		/// nothing was typed into.
		/// </summary>
		public void EndEdit()
		{
			dgvTemplateAttributes.EndEdit();
			dgvTemplateAttributes.CurrentCell = null;
		}

		#region Constructors

		public EditSyneroTemplateAttributes()
		{
			InitializeComponent();
			ControlHelper.SetDoubleBuffered( dgvTemplateAttributes );
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Only the FieldName column is checked; an empty name sets the cell's error icon
		/// but does not cancel the edit.
		/// </summary>
		private void dgvTemplateAttributes_CellValidating( object sender, DataGridViewCellValidatingEventArgs e )
		{
			if( e.ColumnIndex == FieldName.Index )
			{
				string newVal = e.FormattedValue.ToString();

				if( String.IsNullOrEmpty ( newVal ) )
				{
					dgvTemplateAttributes[ e.ColumnIndex, e.RowIndex ].ErrorText = "Value cannot be null";
				}
				else
				{
					dgvTemplateAttributes[ e.ColumnIndex, e.RowIndex ].ErrorText = String.Empty;
				}
			}
		}

		private void dgvTemplateAttributes_CellContentClick( object sender, DataGridViewCellEventArgs e )
		{
			// Only the Properties link column opens the parameter dialog; header clicks come with
			// a negative row index and are skipped.
			if( dgvTemplateAttributes.Columns[ e.ColumnIndex ].Name != this.Properties.Name )
				return;

			if( e.RowIndex < 0 )
				return;

			Model.TemplateAttribute attribute = dgvTemplateAttributes.Rows[ e.RowIndex ].DataBoundItem as Model.TemplateAttribute;

			if( attribute == null )
			{
				MessageBox.Show( "Невозможно отредактировать параметры пустого аттрибута!" );
				return;
			}

			// Types absent from HTMLControlTypeParameters.Parameters have nothing to edit, so the
			// dialog is never opened for them.
			if( !Model.HTMLControlTypeParameters.Parameters.ContainsKey( attribute.Type ) )
			{
				MessageBox.Show( "Для этого типа атрибута редактирование параметров не требуется!" );
				return;
			}

			using( var control = new HTMLControlProperties() )
			{
				control.LoadParameters( attribute );

				if( DialogResult.OK == control.ShowDialog() )
				{
					attribute.Parameters = control.GetParameters();

					// Invalidate row, so that new value will be properly displayed
					dgvTemplateAttributes.InvalidateRow( e.RowIndex );
				}
			}
		}

		#region DragAndDrop

		/// <summary>
		/// A drag starts only after the pointer leaves the DragSize box recorded on mouse down; an
		/// empty box means the press was not over a row.
		/// </summary>
		private void dgvTemplateAttributes_MouseMove( object sender, MouseEventArgs e )
		{
			if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
			{
				// If the mouse moves outside the rectangle, start the drag.
				if( dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains( e.X, e.Y ) )
				{
					dgvTemplateAttributes.DoDragDrop( dgvTemplateAttributes.Rows[ rowIndexFromMouseDown ],
						DragDropEffects.Move );
				}
			}
		}

		/// <summary>
		/// HitTest gives -1 for headers and empty space, which clears the box so MouseMove cannot
		/// start a drag with a bad row index.
		/// </summary>
		private void dgvTemplateAttributes_MouseDown( object sender, MouseEventArgs e )
		{
			rowIndexFromMouseDown = dgvTemplateAttributes.HitTest( e.X, e.Y ).RowIndex;

			if( rowIndexFromMouseDown != -1 )
			{
				// Remember the point where the mouse down occurred. 
				// The DragSize indicates the size that the mouse can move 
				// before a drag event should be started.                
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				dragBoxFromMouseDown = new Rectangle( new Point( e.X - ( dragSize.Width / 2 ), e.Y - ( dragSize.Height / 2 ) ),
					dragSize );
			}
			else
			{
				// Reset the rectangle if the mouse is not over a row.
				dragBoxFromMouseDown = Rectangle.Empty;
			}
		}

		private void dgvTemplateAttributes_DragOver( object sender, DragEventArgs e )
		{
			// Every drag over the grid is accepted as a move, so DragDrop sees Move for any data
			// dropped here.
			e.Effect = DragDropEffects.Move;
		}

		private void dgvTemplateAttributes_DragDrop( object sender, DragEventArgs e )
		{
			// The mouse locations are relative to the screen, so they must be converted to client coordinates.
			Point clientPoint = dgvTemplateAttributes.PointToClient( new Point( e.X, e.Y ) );

			// Get the row index of the item the mouse is below.            
			rowIndexOfItemUnderMouseToDrop = dgvTemplateAttributes.HitTest( clientPoint.X, clientPoint.Y ).RowIndex;

			if( e.Effect == DragDropEffects.Move )
			{
				DataGridViewRow rowToMove = e.Data.GetData( typeof( DataGridViewRow ) ) as DataGridViewRow;

				// A drop on empty space or a header gives -1 and is ignored; the upper bound keeps
				// Insert within the bound list. The new-row line holds no item and is not moved.
				if( rowToMove != null && !rowToMove.IsNewRow && rowIndexOfItemUnderMouseToDrop >= 0 && rowIndexOfItemUnderMouseToDrop < m_attributes.Count )
				{
					Model.TemplateAttribute data = (Model.TemplateAttribute)rowToMove.DataBoundItem;

					// The row leaves the grid and the item leaves the list before it is
					// re-inserted at the target index, so the list keeps one copy of each item and
					// the grid follows the list order.
					dgvTemplateAttributes.Rows.Remove( rowToMove );
					m_attributes.Remove(data);

					m_attributes.Insert( rowIndexOfItemUnderMouseToDrop, data );
				}
			}
		}

		/// <summary>
		/// Clicking a row header switches to keystroke/F2 editing and ends the current edit, so a
		/// drag from the header does not open a cell editor; any other click brings back
		/// edit-on-enter.
		/// </summary>
		private void dgvTemplateAttributes_MouseClick(object sender, MouseEventArgs e)
		{
			var testInfo = dgvTemplateAttributes.HitTest(e.X, e.Y);
			if (testInfo.Type == DataGridViewHitTestType.RowHeader)
			{
				dgvTemplateAttributes.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
				dgvTemplateAttributes.EndEdit();
			}
			else
				dgvTemplateAttributes.EditMode = DataGridViewEditMode.EditOnEnter;
		}
		#endregion
		#endregion //   Event Handlers
	}
}
