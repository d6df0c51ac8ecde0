// Stand-in for the UI library's editors: a radio group of WinForms radio buttons and the WinForms checked list box with the library's items.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
	/// <summary>An item of a radio group: the value it stands for and its text.</summary>
	public partial class RadioGroupItem
	{
		public object Value { get; set; }
		public string Description { get; set; }

		public RadioGroupItem(object value, string description)
		{
			Value = value;
			Description = description;
		}
	}

	public partial class RadioGroupItemCollection : Collection<RadioGroupItem>
	{
		internal event EventHandler Changed;

		public void AddRange(RadioGroupItem[] items)
		{
			foreach (RadioGroupItem i in items) Add(i);
		}

		protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); OnChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void SetItem(int index, RadioGroupItem item) { base.SetItem(index, item); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }

		void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>An item of a checked list box: value, text and check state.</summary>
	public partial class CheckedListBoxItem
	{
		internal CheckedListBoxControl owner;
		internal CheckState state;

		public CheckedListBoxItem(object value, string description, CheckState checkState)
		{
			Value = value;
			Description = description;
			state = checkState;
		}

		public object Value { get; set; }
		public string Description { get; set; }

		public CheckState CheckState
		{
			get { return state; }
			set
			{
				state = value;
				if (owner != null) owner.ItemStateSet(this);
			}
		}

		public override string ToString() { return Description ?? Convert.ToString(Value); }
	}

	public partial class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
	{
		readonly CheckedListBoxControl owner;

		public CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }

		public void AddRange(CheckedListBoxItem[] items)
		{
			foreach (CheckedListBoxItem i in items) Add(i);
		}

		protected override void InsertItem(int index, CheckedListBoxItem item)
		{
			base.InsertItem(index, item);
			item.owner = owner;
			owner.ItemInserted(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].owner = null;
			base.RemoveItem(index);
			owner.ItemRemoved(index);
		}

		protected override void ClearItems()
		{
			while (Count > 0) RemoveItem(Count - 1);
		}
	}

	/// <summary>The item's index and its new check state.</summary>
	public partial class ItemCheckEventArgs : EventArgs
	{
		public int Index { get; private set; }
		public CheckState State { get; private set; }

		public ItemCheckEventArgs(int index, CheckState state)
		{
			Index = index;
			State = state;
		}
	}

	public delegate void ItemCheckEventHandler(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>What is set on an editor's Properties; plain holders.</summary>
	public partial class RepositoryItem : ISupportInitialize
	{
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}

	public partial class RepositoryItemRadioGroup : RepositoryItem
	{
		public RepositoryItemRadioGroup() { Items = new RadioGroupItemCollection(); }

		public RadioGroupItemCollection Items { get; private set; }
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>A radio button for each item; EditValue is the value of the checked item.</summary>
	public partial class RadioGroup : Panel
	{
		object editValue;

		public RadioGroup()
		{
			Properties = new RepositoryItemRadioGroup();
			Properties.Items.Changed += delegate { MakeButtons(); };
		}

		public RepositoryItemRadioGroup Properties { get; private set; }

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value)) return;
				editValue = value;
				CheckButtons();
			}
		}

		void MakeButtons()
		{
			Controls.Clear();
			for (int i = 0; i < Properties.Items.Count; i++) {
				RadioGroupItem item = Properties.Items[i];
				RadioButton rb = new RadioButton { Text = item.Description, Tag = item.Value, AutoSize = true, Location = new Point(6, 6 + 24 * i) };
				rb.CheckedChanged += delegate { if (rb.Checked) EditValue = rb.Tag; };
				Controls.Add(rb);
			}
			CheckButtons();
		}

		void CheckButtons()
		{
			foreach (Control c in Controls) {
				RadioButton rb = c as RadioButton;
				if (rb != null) rb.Checked = Equals(rb.Tag, editValue);
			}
		}
	}

	/// <summary>
	/// The WinForms checked list box with the library's items: an item's CheckState and the box's check
	/// marks follow each other, and ItemCheck tells the index and the new state of an item that changed.
	/// </summary>
	public partial class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		public CheckedListBoxControl() { Items = new CheckedListBoxItemCollection(this); }

		public new CheckedListBoxItemCollection Items { get; private set; }

		public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

		internal void ItemInserted(int index, CheckedListBoxItem item)
		{
			base.Items.Insert(index, item);
			base.SetItemCheckState(index, item.state);
		}

		internal void ItemRemoved(int index) { base.Items.RemoveAt(index); }

		internal void ItemStateSet(CheckedListBoxItem item)
		{
			int i = Items.IndexOf(item);
			if (i >= 0 && GetItemCheckState(i) != item.state) SetItemCheckState(i, item.state);
		}

		protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);
			if (ice.Index < 0 || ice.Index >= Items.Count) return;
			Items[ice.Index].state = ice.NewValue;
			if (ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
		}

		public void BeginInit() { }

		public void EndInit() { }
	}
}
