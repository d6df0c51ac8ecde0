// Stand-in for the UI library's list box: the WinForms list box drawn an item at a time, where a DrawItem
// handler may draw the item itself.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
	public class ListBoxControl : ListBox, ISupportInitialize
	{
		public ListBoxControl() { DrawMode = DrawMode.OwnerDrawFixed; }

		public int ItemCount { get { return Items.Count; } }

		public new event ListBoxDrawItemEventHandler DrawItem;

		/// <summary>Raises DrawItem with the item's appearance, selected or not; an item that no handler drew is drawn as its text.</summary>
		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			if (e.Index < 0 || e.Index >= Items.Count) return;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			AppearanceObject appearance = new AppearanceObject { Font = Font, BackColor = selected ? SystemColors.Highlight : BackColor, ForeColor = selected ? SystemColors.HighlightText : ForeColor };
			ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(new GraphicsCache(e.Graphics), appearance, e.Bounds, Items[e.Index]);
			if (DrawItem != null) DrawItem(this, args);
			if (args.Handled) return;
			appearance.DrawBackground(args.Cache, e.Bounds);
			appearance.DrawString(args.Cache, GetItemText(Items[e.Index]), e.Bounds);
		}

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class ListBoxDrawItemEventArgs : EventArgs
	{
		public ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, object item)
		{
			Cache = cache;
			Appearance = appearance;
			Bounds = bounds;
			Item = item;
		}

		public GraphicsCache Cache { get; private set; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public AppearanceObject Appearance { get; private set; }
		public Rectangle Bounds { get; private set; }
		public object Item { get; private set; }
		public bool Handled { get; set; }
	}

	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
}
