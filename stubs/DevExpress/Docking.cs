// Stand-in for the UI library's docking: panels docked into the manager's form, later ones as tabs of the first.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
	public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

	public class DockManager : Component
	{
		public DockManager(ContainerControl form) { Form = form; }

		public ContainerControl Form { get; set; }

		public List<DockPanel> Panels { get; } = new List<DockPanel>();

		public List<DockPanel> RootPanels { get; } = new List<DockPanel>();

		public DockPanel AddPanel(DockingStyle dock)
		{
			DockPanel panel = new DockPanel(this);
			panel.Dock = dock == DockingStyle.Top ? DockStyle.Top : dock == DockingStyle.Bottom ? DockStyle.Bottom : dock == DockingStyle.Left ? DockStyle.Left : dock == DockingStyle.Right ? DockStyle.Right : DockStyle.Fill;
			Panels.Add(panel);
			RootPanels.Add(panel);
			if (Form != null) Form.Controls.Add(panel);
			return panel;
		}
	}

	public class DockPanel : Panel
	{
		readonly DockManager manager;
		TabControl tabs;
		string tabText;

		public DockPanel(DockManager manager) { this.manager = manager; }

		public string TabText
		{
			get { return tabText; }
			set { tabText = value; if (Parent is TabPage) Parent.Text = value; }
		}

		/// <summary>At most the height of the form it is docked in.</summary>
		public new int Height
		{
			get { return base.Height; }
			set { base.Height = Parent == null ? value : Math.Min(value, Parent.ClientSize.Height); }
		}

		/// <summary>Moves the panel into a tab of the root panel; the root's own content becomes its first tab.</summary>
		public void DockAsTab(DockPanel root)
		{
			manager.RootPanels.Remove(this);
			if (Parent != null) Parent.Controls.Remove(this);
			if (root.tabs == null) {
				TabPage first = new TabPage(root.TabText);
				foreach (Control c in root.Controls.Cast<Control>().ToArray()) first.Controls.Add(c);
				root.tabs = new TabControl { Dock = DockStyle.Fill };
				root.Controls.Add(root.tabs);
				root.tabs.TabPages.Add(first);
				first.Bounds = root.tabs.DisplayRectangle;
			}
			TabPage page = new TabPage(TabText);
			Dock = DockStyle.Fill;
			page.Controls.Add(this);
			root.tabs.TabPages.Add(page);
			page.Bounds = root.tabs.DisplayRectangle;
		}

		public new void Show()
		{
			base.Show();
			if (Parent is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
		}
	}
}
