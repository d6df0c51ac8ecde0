// Stand-in for the UI library's layout: a panel that places each item's control at the item's Location and
// Size, after the item's caption when it shows one.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
	public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

	public class OptionsCustomizationForm
	{
		public Rectangle DesignTimeCustomizationFormPositionAndSize;
	}

	public class BaseLayoutItem : ISupportInitialize
	{
		public string Name { get; set; }
		public string Text { get; set; }
		public bool TextVisible { get; set; } = true;
		public Point Location { get; set; }
		public Size Size { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class LayoutControlGroup : BaseLayoutItem
	{
		public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
		public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
		public bool GroupBordersVisible { get; set; } = true;
		public DevExpress.XtraLayout.Utils.Padding Padding { get; set; }
	}

	/// <summary>A control of the layout, with its caption TextSize wide before it.</summary>
	public class LayoutControlItem : BaseLayoutItem
	{
		internal Label caption;

		public Control Control { get; set; }
		public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
		public TextAlignModeItem TextAlignMode { get; set; }
		public Size TextSize { get; set; }
		public int TextToControlDistance { get; set; } = 5;
	}

	public class LayoutControl : Panel, ISupportInitialize
	{
		public LayoutControlGroup Root { get; set; }
		public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (Root == null) return;
			// Only the root's own items are placed here; a nested group's items stay where they
			// are, unlike the library, which lays them out too.
			foreach (BaseLayoutItem i in Root.Items) {
				LayoutControlItem item = i as LayoutControlItem;
				if (item == null || item.Control == null) continue;
				Rectangle r = new Rectangle(Root.Location.X + item.Location.X, Root.Location.Y + item.Location.Y, item.Size.Width, item.Size.Height);
				if (item.TextVisible && !string.IsNullOrEmpty(item.Text)) {
					if (item.caption == null) Controls.Add(item.caption = new Label { TextAlign = ContentAlignment.MiddleLeft });
					item.caption.Text = item.Text;
					item.caption.Font = item.AppearanceItemCaption.Font ?? Font;
					item.caption.Bounds = new Rectangle(r.X, r.Y, item.TextSize.Width, r.Height);
					int w = item.TextSize.Width + item.TextToControlDistance;
					r = new Rectangle(r.X + w, r.Y, r.Width - w, r.Height);
				}
				item.Control.Bounds = r;
			}
		}
	}
}

namespace DevExpress.XtraLayout.Utils
{
	public struct Padding
	{
		public readonly DevExpress.XtraPrinting.PaddingInfo Value;

		public Padding(int left, int right, int top, int bottom) { Value = new DevExpress.XtraPrinting.PaddingInfo(left, right, top, bottom); }
	}
}
