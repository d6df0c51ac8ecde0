// Stand-in for the UI library's grid: a DataGridView showing the bound list through the main view's columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class EmbeddedNavigator
	{
		public string AccessibleDescription, AccessibleName, ToolTip, ToolTipTitle;
		public DefaultBoolean AllowHtmlTextInToolTip;
		public AnchorStyles Anchor;
		public Image BackgroundImage;
		public ImageLayout BackgroundImageLayout;
		public ImeMode ImeMode;
		public NavigatorButtonsTextLocation TextLocation;
		public ToolTipIconType ToolTipIconType;
	}

	public class GridControl : DataGridView
	{
		BaseView mainView;

		public GridControl()
		{
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		public EmbeddedNavigator EmbeddedNavigator { get; } = new EmbeddedNavigator();

		public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();

		public List<BaseView> ViewCollection { get; } = new List<BaseView>();

		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; value.GridControl = this; (value as ColumnView)?.Attach(this); }
		}

		public new object DataSource
		{
			get { return base.DataSource; }
			set {
				if (Columns.Count == 0 && mainView is ColumnView view)
					foreach (GridColumn c in view.Columns)
						Columns.Add(c.IsBool(value) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn());
				if (mainView is ColumnView v)
					for (int i = 0; i < v.Columns.Count; i++) {
						Columns[i].DataPropertyName = v.Columns[i].FieldName;
						Columns[i].HeaderText = v.Columns[i].Caption ?? v.Columns[i].FieldName;
						Columns[i].ReadOnly = v.Columns[i].OptionsColumn.ReadOnly;
						Columns[i].ToolTipText = v.Columns[i].ToolTip;
					}
				if (mainView is GridView g && g.OptionsView.ColumnAutoWidth) AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
				base.DataSource = value;
			}
		}

		/// <summary>Shows the list again after it was changed.</summary>
		public void RefreshDataSource()
		{
			object data = DataSource;
			base.DataSource = null;
			base.DataSource = data;
		}
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool AllowEdit = true;
		public bool ReadOnly;
		public DefaultBoolean AllowGroup, AllowSort;
		public bool AllowMove = true;
	}

	public class OptionsColumnFilter
	{
		public bool AllowFilter = true;
	}

	public class GridColumn : Component
	{
		public string Name { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public bool Visible { get; set; } = true;
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
		public RepositoryItem ColumnEdit { get; set; }
		public string ToolTip { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }

		internal bool IsBool(object list)
		{
			Type item = list == null ? null : list.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
			return item != null && item.GetProperty(FieldName) != null && item.GetProperty(FieldName).PropertyType == typeof(bool);
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

	public class CellValueChangedEventArgs : EventArgs
	{
		public int RowHandle;
		public GridColumn Column;
		public object Value;
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public readonly int PrevFocusedRowHandle, FocusedRowHandle;

		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
		{
			PrevFocusedRowHandle = prevFocusedRowHandle;
			FocusedRowHandle = focusedRowHandle;
		}
	}

	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	/// <summary>A row about to be left: a handler may make it not Valid, and the grid stays on it.</summary>
	public class ValidateRowEventArgs : EventArgs
	{
		public int RowHandle;
		public object Row;
		public bool Valid = true;
	}

	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

	public class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>A view of the grid's rows through its columns; row handles are row indices.</summary>
	public class ColumnView : BaseView
	{
		public List<GridColumn> Columns { get; } = new List<GridColumn>();

		/// <summary>
		/// These three events are declared but never raised in this stub. The library's view raises
		/// them when the selection changes, while a cell value is being edited, and before an
		/// editor opens.
		/// </summary>
		public event SelectionChangedEventHandler SelectionChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event CancelEventHandler ShowingEditor;

		IList Rows { get { return GridControl == null ? null : GridControl.DataSource as IList; } }

		public object GetRow(int rowHandle) { IList rows = Rows; return rows != null && rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null; }

		public int FocusedRowHandle { get { return GridControl == null || GridControl.CurrentCell == null ? -1 : GridControl.CurrentCell.RowIndex; } }

		public GridColumn FocusedColumn { get { return GridControl == null || GridControl.CurrentCell == null ? null : Columns[GridControl.CurrentCell.ColumnIndex]; } }

		public void SetRowCellValue(int rowHandle, GridColumn column, object value)
		{
			object row = GetRow(rowHandle);
			if (row != null) row.GetType().GetProperty(column.FieldName).SetValue(row, value, null);
		}

		public int[] GetSelectedRows()
		{
			return GridControl == null ? new int[0] : GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
		}

		public void ClearSelection() { if (GridControl != null) GridControl.ClearSelection(); }

		public void SelectRow(int rowHandle) { if (GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count) GridControl.Rows[rowHandle].Selected = true; }

		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event CellValueChangedEventHandler CellValueChanged;
		public event ValidateRowEventHandler ValidateRow;
		public event BaseContainerValidateEditorEventHandler ValidatingEditor;
		public event KeyEventHandler KeyDown;

		/// <summary>Removes the selected rows from the bound list.</summary>
		public void DeleteSelectedRows()
		{
			IList rows = Rows;
			foreach (int i in GetSelectedRows().Reverse()) rows.RemoveAt(i);
		}

		/// <summary>Raises the view's events from the grid's: a new current row, a cell's new value, a key, the checks of a row and of an edited value.</summary>
		internal virtual void Attach(GridControl grid)
		{
			int focused = -1;
			grid.CurrentCellChanged += delegate {
				int prev = focused;
				focused = FocusedRowHandle;
				if (focused != prev && FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, focused));
			};
			grid.CellValueChanged += (s, e) => {
				if (e.RowIndex >= 0 && CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs { RowHandle = e.RowIndex, Column = Columns[e.ColumnIndex], Value = grid[e.ColumnIndex, e.RowIndex].Value });
			};
			grid.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
			grid.RowValidating += (s, e) => {
				ValidateRowEventArgs a = new ValidateRowEventArgs { RowHandle = e.RowIndex, Row = GetRow(e.RowIndex) };
				if (ValidateRow != null) ValidateRow(this, a);
				e.Cancel = !a.Valid;
			};
			grid.CellValidating += (s, e) => {
				BaseContainerValidateEditorEventArgs a = new BaseContainerValidateEditorEventArgs(e.FormattedValue);
				if (ValidatingEditor != null) ValidatingEditor(this, a);
				e.Cancel = !a.Valid;
			};
		}
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public class RowCellStyleEventArgs : EventArgs
	{
		public int RowHandle;
		public GridColumn Column;
		public AppearanceObject Appearance = new AppearanceObject();
	}

	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);

	public enum NewItemRowPosition { None, Top, Bottom }

	/// <summary>A cell about to be edited: a handler may choose its editor.</summary>
	public class CustomRowCellEditEventArgs : EventArgs
	{
		public int RowHandle;
		public GridColumn Column;
		public RepositoryItem RepositoryItem;
	}

	public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

	public class GridOptionsBehavior
	{
		public DefaultBoolean AllowAddRows = DefaultBoolean.Default;
		public DefaultBoolean AllowDeleteRows = DefaultBoolean.Default;
		public bool FocusLeaveOnTab;
	}

	public class GridViewAppearances
	{
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
	}

	public class GridOptionsSelection
	{
		public bool EnableAppearanceHideSelection = true;
		public bool MultiSelect;
	}

	public class GridOptionsView
	{
		public bool EnableAppearanceEvenRow;
		public bool ShowGroupPanel = true;
		public bool ColumnAutoWidth;
		public bool ShowBands = true;
		public NewItemRowPosition NewItemRowPosition;
		public bool ShowIndicator = true;
	}

	public class GridView : ColumnView
	{
		public GridViewAppearances Appearance { get; } = new GridViewAppearances();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();

		/// <summary>
		/// This event is never raised in this stub, so no cell takes its appearance from a handler.
		/// The library raises it for each cell it paints.
		/// </summary>
		public event RowCellStyleEventHandler RowCellStyle;

		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

		public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;

		internal override void Attach(GridControl grid)
		{
			base.Attach(grid);
			grid.CellBeginEdit += (s, e) => {
				CustomRowCellEditEventArgs a = new CustomRowCellEditEventArgs { RowHandle = e.RowIndex, Column = Columns[e.ColumnIndex], RepositoryItem = Columns[e.ColumnIndex].ColumnEdit };
				// The stub drops the RepositoryItem that a handler sets, so the grid keeps its own
				// editing control. The library opens the editor that the handler chose.
				if (CustomRowCellEditForEditing != null) CustomRowCellEditForEditing(this, a);
			};
		}
	}
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
	public class BandedGridColumn : GridColumn
	{
	}

	/// <summary>A caption over a group of columns.</summary>
	public class GridBand : Component
	{
		public string Caption { get; set; }
		public List<BandedGridColumn> Columns { get; } = new List<BandedGridColumn>();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
	}

	public class BandedGridView : GridView
	{
		/// <summary>
		/// In this stub bands are only held and no band caption is shown. The library draws each
		/// band as a header above its columns.
		/// </summary>
		public List<GridBand> Bands { get; } = new List<GridBand>();
	}

	public class AdvBandedGridView : BandedGridView
	{
	}
}
