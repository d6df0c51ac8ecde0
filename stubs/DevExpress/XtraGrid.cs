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
			set { mainView = value; value.GridControl = this; }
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
		public string ToolTip { get; set; }
		public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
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
		public bool ShowIndicator = true;
	}

	public class GridOptionsBehavior
	{
		public bool FocusLeaveOnTab;
	}

	public class GridView : ColumnView
	{
		public GridViewAppearances Appearance { get; } = new GridViewAppearances();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

		public event RowCellStyleEventHandler RowCellStyle;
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
		public List<GridBand> Bands { get; } = new List<GridBand>();
	}
}
