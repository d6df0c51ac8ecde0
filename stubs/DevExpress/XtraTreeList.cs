// Stand-in for the commercial UI library's tree list: a WinForms tree view whose nodes hold one value a
// column and show them as their text; the options objects are plain holders of what is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public class TreeListOptionsSelection
	{
		public bool EnableAppearanceFocusedCell = true, EnableAppearanceFocusedRow = true;
	}

	public class TreeListOptionsView
	{
		public bool EnableAppearanceEvenRow;
	}

	/// <summary>
	/// A tree of rows with a value a column. A node's text is its visible columns' values: a check
	/// cell as the column's caption and [x], [ ] or [-] (neither), a text as it is; an editor kept in a
	/// cell is not shown.
	/// </summary>
	public class TreeList : TreeView, ISupportInitialize
	{
		public readonly TreeListColumnCollection Columns;
		public new readonly TreeListNodes Nodes;
		public readonly RepositoryItemCollection RepositoryItems = new RepositoryItemCollection();
		public readonly TreeListOptionsSelection OptionsSelection = new TreeListOptionsSelection();
		public readonly TreeListOptionsView OptionsView = new TreeListOptionsView();
		public TreeListColumn FocusedColumn;
		/// <summary>
		/// This is a plain field here: setting it selects nothing, and selecting a node leaves it
		/// unchanged, unlike the library, where it is the focused node.
		/// </summary>
		public TreeListNode FocusedNode;

		/// <summary>
		/// None of these events is ever raised here; the library raises them when it draws a cell,
		/// picks an editor or changes a cell's value.
		/// </summary>
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
		public event CellValueChangedEventHandler CellValueChanging;
		public event CellValueChangedEventHandler CellValueChanged;
		public event CancelEventHandler ShowingEditor;

		public TreeList()
		{
			Columns = new TreeListColumnCollection(this);
			Nodes = new TreeListNodes();
		}

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>Adds a node with the values in column order under the parent (null: at the top) and shows it.</summary>
		public TreeListNode AppendNode(object[] values, TreeListNode parent)
		{
			TreeListNode node = new TreeListNode(this, parent, values, (parent == null ? base.Nodes : parent.View.Nodes).Add(""));
			(parent == null ? Nodes : parent.Nodes).Add(node);
			if (parent != null) parent.View.Expand();
			return node;
		}

		internal void RefreshTexts(TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes) {
				node.RefreshText();
				RefreshTexts(node.Nodes);
			}
		}
	}

	public class CellValueChangedEventArgs : EventArgs
	{
		public readonly TreeListColumn Column;
		public readonly TreeListNode Node;
		public readonly object Value;

		public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value)
		{
			Column = column;
			Node = node;
			Value = value;
		}
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

	public class CustomDrawNodeCellEventArgs : EventArgs
	{
		public TreeListNode Node;
		public TreeListColumn Column;
		public Graphics Graphics;
		public AppearanceObject Appearance;
		public Rectangle Bounds;
		public bool Handled;
	}

	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

	public class GetCustomNodeCellEditEventArgs : EventArgs
	{
		public TreeListColumn Column;
		public TreeListNode Node;
		public RepositoryItem RepositoryItem;
	}

	public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit = true, ReadOnly, AllowMove = true, AllowMoveToCustomizationForm = true, AllowSort = true, ShowInCustomizationForm = true;
	}

	public class TreeListColumn
	{
		internal TreeList TreeList;
		bool visible = true;

		public string Caption { get; set; }
		public string Name { get; set; }
		public string FieldName { get; set; }
		public int VisibleIndex { get; set; }
		public int Width { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public readonly TreeListOptionsColumn OptionsColumn = new TreeListOptionsColumn();

		/// <summary>A hidden column's values leave the nodes' texts.</summary>
		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				if (TreeList != null) TreeList.RefreshTexts(TreeList.Nodes);
			}
		}
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		readonly TreeList owner;

		internal TreeListColumnCollection(TreeList owner) { this.owner = owner; }

		public void AddRange(TreeListColumn[] columns)
		{
			foreach (TreeListColumn c in columns) Add(c);
		}

		protected override void InsertItem(int index, TreeListColumn item)
		{
			base.InsertItem(index, item);
			item.TreeList = owner;
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	public class TreeListNode
	{
		readonly TreeList tree;
		readonly object[] values;
		internal readonly TreeNode View;
		public readonly TreeListNode ParentNode;
		public readonly TreeListNodes Nodes = new TreeListNodes();
		public object Tag;
		/// <summary>
		/// Setting this hides nothing here, unlike the library, which hides the node.
		/// </summary>
		public bool Visible = true;

		internal TreeListNode(TreeList tree, TreeListNode parent, object[] values, TreeNode view)
		{
			this.tree = tree;
			ParentNode = parent;
			this.values = (object[])values.Clone();
			View = view;
			RefreshText();
		}

		/// <summary>The cell of the column; null where the node has none.</summary>
		public object GetValue(TreeListColumn column)
		{
			int i = tree.Columns.IndexOf(column);
			return i >= 0 && i < values.Length ? values[i] : null;
		}

		public void SetValue(TreeListColumn column, object value)
		{
			int i = tree.Columns.IndexOf(column);
			if (i < 0 || i >= values.Length) return;
			values[i] = value;
			RefreshText();
		}

		internal void RefreshText()
		{
			List<string> cells = new List<string>();
			for (int i = 0; i < values.Length && i < tree.Columns.Count; i++) {
				TreeListColumn c = tree.Columns[i];
				object v = values[i];
				if (!c.Visible || v is RepositoryItem) continue;
				cells.Add(v is bool b ? c.Caption + (b ? " [x]" : " [ ]") : v == null ? c.Caption + " [-]" : v.ToString());
			}
			View.Text = string.Join("   ", cells);
		}
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		readonly List<TreeListNode> nodes = new List<TreeListNode>();

		public int Count { get { return nodes.Count; } }

		public TreeListNode this[int index] { get { return nodes[index]; } }

		internal void Add(TreeListNode node) { nodes.Add(node); }

		public IEnumerator<TreeListNode> GetEnumerator() { return nodes.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
