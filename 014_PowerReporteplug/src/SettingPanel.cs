/*
 * Settings page that mirrors Setting in a radio group for Maximum and a two-item checklist for the
 * per-phase and three-phase outputs. The getter copies UI state into the Setting, and the setter
 * pushes a Setting into the controls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using KMB.GUILib.TT.Reports;
using System.Windows.Forms;

namespace PowerReport.eplug
{
	public class SettingPanel : ReportPage
	{
		Setting set;

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.RadioGroup rgAM;
		private DevExpress.XtraEditors.CheckedListBoxControl chkBox;

		public override string caption { get { return Resources.Translation.PowerAnalysis; } }

		public SettingPanel()
			: base()
		{
			InitializeComponent();
		}

		public override PageSetup setting
		{
			// Reading first copies the current UI state, so callers see what is on screen.
			get { RefreshSetting(); return set; }
			set
			{
				set = value as Setting;
				RefreshUI();
			}
		}

		public override void RefreshSetting()
		{
			if (set == null)
				set = new Setting();
			// The cast needs the selected radio item's value to be a bool.
			set.Maximum = (bool)rgAM.EditValue;
			set.Phases = chkBox.Items[0].CheckState == CheckState.Checked;
			set.Phase3 = chkBox.Items[1].CheckState == CheckState.Checked;
		}

		public override void RefreshUI()
		{
			if (set == null)
				return;
			rgAM.EditValue = set.Maximum;
			chkBox.Items[0].CheckState = set.Phases ? CheckState.Checked : CheckState.Unchecked;
			chkBox.Items[1].CheckState = set.Phase3 ? CheckState.Checked : CheckState.Unchecked;
		}

		public override void LoadSetting()
		{
			setting = new Setting(regKey);
		}

		/// <summary>
		/// Unchecking one item checks the other, (0+1)%2 = 1 and (1+1)%2 = 0, so at least one
		/// calculation stays enabled.
		/// </summary>
		private void chkBox_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			if (e.State == CheckState.Unchecked)
			{
				chkBox.Items[(e.Index + 1) % 2].CheckState = CheckState.Checked;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
			this.rgAM = new DevExpress.XtraEditors.RadioGroup();
			this.chkBox = new DevExpress.XtraEditors.CheckedListBoxControl();
			((System.ComponentModel.ISupportInitialize)(this.rgAM.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBox)).BeginInit();
			this.SuspendLayout();
			// 
			// rgAM
			// 
			resources.ApplyResources(this.rgAM, "rgAM");
			this.rgAM.BackgroundImage = null;
			this.rgAM.Name = "rgAM";
			this.rgAM.Properties.AccessibleDescription = null;
			this.rgAM.Properties.AccessibleName = null;
			this.rgAM.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgAM.Properties.Items"), resources.GetString("rgAM.Properties.Items1")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgAM.Properties.Items2"), resources.GetString("rgAM.Properties.Items3"))});
			// 
			// chkBox
			// 
			this.chkBox.AccessibleDescription = null;
			this.chkBox.AccessibleName = null;
			resources.ApplyResources(this.chkBox, "chkBox");
			this.chkBox.BackgroundImage = null;
			this.chkBox.CheckOnClick = true;
			this.chkBox.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkBox.Items"), ((System.Windows.Forms.CheckState)(resources.GetObject("chkBox.Items1")))),
			new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkBox.Items2"), ((System.Windows.Forms.CheckState)(resources.GetObject("chkBox.Items3"))))});
			this.chkBox.Name = "chkBox";
			this.chkBox.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.chkBox_ItemCheck);
			// 
			// SettingPanel
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.chkBox);
			this.Controls.Add(this.rgAM);
			this.Name = "SettingPanel";
			((System.ComponentModel.ISupportInitialize)(this.rgAM.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkBox)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
