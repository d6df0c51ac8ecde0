/*
 * Shows and edits the report settings held in a Setting object, copying values from the object to
 * the controls in RefreshUI and back from the controls in RefreshSetting. The setting getter calls
 * RefreshSetting before returning, so callers always get what is currently on screen, while the
 * setter and LoadSetting push a stored object into the controls. The constructor fills the plugin
 * list once. The CheckedChanged handlers keep at least one class box checked and at least one of
 * summary or details checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using KMB.GUILib.TT.Reports;
using ENVIS.Model;
using ENVIS.Facade;

namespace EltaNex.eplug
{
  public partial class SettingPanel : ReportPage
  {
    /// <summary>
    /// Shared by RefreshSetting and RefreshUI; the setter stores null when given a PageSetup that
    /// is not a Setting.
    /// </summary>
    private Setting set;

    public override string caption
    {
      get { return "RENRILIO-LF"; }
    }

    public override PageSetup setting
    {
      get
      {
        RefreshSetting();
        return set;
      }
      set
      {
        set = value as Setting;
        RefreshUI();
      }
    }

    public override void RefreshSetting()
    {
      if (set == null) set = new Setting();
      // Only index 1 means UsePQMain; index 0 or no selection (-1) gives false.
      set.UsePQMain = cPQDataSource.SelectedIndex == 1;
      set.Class1 = chkClass1.Checked;
      set.Class2 = chkClass2.Checked;
      set.Class3 = chkClass3.Checked;
      set.Summary = chkSummary.Checked;
      set.Details = chkDetails.Checked;
      set.HarmTable = chkShowHarmLimits.Checked;
      set.HideOK = chkHideOK.Checked;
      // rbEN2 maps to 0, rbEN12 to 2, and rbEN4 or no checked box maps to 1, which is the default
      // case in RefreshUI, so a round trip keeps the value.
      set.EN = (rbEN2.Checked ? 0 : (rbEN12.Checked ? 2 : 1));
      List<string> plugs = new List<string>();
      foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in chkPlugins.CheckedItems)
      {
        // The internal name (str) is saved, not the localized text the list shows.
        plugs.Add((item.Value as StringLocal).str);
      }
      set.plugs = plugs.ToArray();
    }

    public override void RefreshUI()
    {
      if (set == null)
        return;
      // With a null setting the controls keep whatever they already show.
      cPQDataSource.SelectedIndex = (set.UsePQMain ? 1 : 0);
      chkClass1.Checked = set.Class1;
      chkClass2.Checked = set.Class2;
      chkClass3.Checked = set.Class3;
      chkSummary.Checked = set.Summary;
      chkDetails.Checked = set.Details;
      chkShowHarmLimits.Checked = set.HarmTable;
      chkHideOK.Checked = set.HideOK;
      switch(set.EN)
      {
        case 0:
          rbEN2.Checked = true;
          break;
        case 2:
          rbEN12.Checked = true;
          break;
        default:
          rbEN4.Checked = true;
          break;
      }
      string[] plugs = set.plugs;
      // Clears every item first so plugins missing from the saved list end up unchecked; saved
      // names with no matching item are ignored.
      chkPlugins.UnCheckAll();
      if (plugs != null && plugs.Length > 0)
        foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in chkPlugins.Items)
        {
          string s = (item.Value as StringLocal).str;
          if (Array.Exists(plugs, str => str == s))
          {
            item.CheckState = CheckState.Checked;
          }
        }

    }

    public override void LoadSetting()
    {
      setting =
        new Setting(regKey);
    }

    public SettingPanel()
    {
      InitializeComponent();
      // GrafPlugin is always inserted at the front, so the list has at least one candidate even
      // when no plugin is found.
      List<PluginInfo> plugs = PluginCollection.GetPlugins<IValueListFunction>();
      if (plugs == null)
        plugs = new List<PluginInfo>();
      plugs.Insert(0, new PluginInfo(typeof(GrafPlugin)));
      if (plugs != null && plugs.Count > 0)
      {
        chkPlugins.Visible = true;
        foreach (PluginInfo pi in plugs)
        {
          List<PluginGenAttribute> attr = pi.GetAtributes<PluginGenAttribute>();
          // A plugin is skipped only when its first PluginGenAttribute has bit 1 set, e.g. Val 3
          // hides it and Val 2 shows it.
          if (attr == null || attr.Count <= 0 || (attr[0].Val & 1u) != 1u)
            chkPlugins.Items.Add(new StringLocal() { str = pi.Name, Local = pi.NameLocalized });
        }
      }
    }

    /// <summary>
    /// Pairs a plugin's internal name with its display text; ToString returns the display text the
    /// list shows.
    /// </summary>
    public class StringLocal 
    {
      public string str;
      public string Local;
      public override string ToString()
      {
        return Local;
      }
    }

    #region Events

    /// <summary>
    /// Shared by all three class boxes: if a change leaves none checked, clearing chkClass1 checks
    /// chkClass2, and clearing chkClass2 or chkClass3 re-checks chkClass1.
    /// </summary>
    private void chkClass1_CheckedChanged(object sender, EventArgs e)
    {
      if (!chkClass1.Checked && !chkClass2.Checked && !chkClass3.Checked)
        if (sender == chkClass1)
          chkClass2.Checked = true;
        else chkClass1.Checked = true;
    }

    private void chkSummary_CheckedChanged(object sender, EventArgs e)
    {
      // Summary and details cannot both be off; clearing one checks the other.
      if (!chkSummary.Checked)
        chkDetails.Checked = true;
    }

    private void chkDetails_CheckedChanged(object sender, EventArgs e)
    {
      if (!chkDetails.Checked)
        chkSummary.Checked = true;
      // Harmonic limits can be changed only while details are checked.
      chkShowHarmLimits.Enabled = chkDetails.Checked;
    }

    private void rbEN4_CheckedChanged(object sender, EventArgs e)
    {
      // Class boxes are hidden unless rbEN4 is checked, but their values are still saved by
      // RefreshSetting.
      bool f = rbEN4.Checked;
      chkClass1.Visible = f;
      chkClass2.Visible = f;
      chkClass3.Visible = f;
    }
    #endregion

    #region Component Designer generated code

    /// <summary> 
    /// Rensa upp alla anv?nda resurser.
    /// </summary>
    /// <param name="disposing">sann om hanterade resuser ska rensas ur, annars falsk.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code


    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            this.cPQDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDS = new DevExpress.XtraEditors.LabelControl();
            this.chkShowHarmLimits = new DevExpress.XtraEditors.CheckEdit();
            this.chkPlugins = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.chkClass3 = new DevExpress.XtraEditors.CheckEdit();
            this.chkClass2 = new DevExpress.XtraEditors.CheckEdit();
            this.chkClass1 = new DevExpress.XtraEditors.CheckEdit();
            this.chkSummary = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            this.rbEN2 = new DevExpress.XtraEditors.CheckEdit();
            this.rbEN4 = new DevExpress.XtraEditors.CheckEdit();
            this.rbEN12 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHarmLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN12.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cPQDataSource
            // 
            resources.ApplyResources(this.cPQDataSource, "cPQDataSource");
            this.cPQDataSource.BackgroundImage = null;
            this.cPQDataSource.Name = "cPQDataSource";
            this.cPQDataSource.Properties.AccessibleDescription = null;
            this.cPQDataSource.Properties.AccessibleName = null;
            this.cPQDataSource.Properties.AutoHeight = ((bool)(resources.GetObject("cPQDataSource.Properties.AutoHeight")));
            this.cPQDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cPQDataSource.Properties.Buttons"))))});
            this.cPQDataSource.Properties.Items.AddRange(new object[] {
            resources.GetString("cPQDataSource.Properties.Items"),
            resources.GetString("cPQDataSource.Properties.Items1")});
            this.cPQDataSource.Properties.NullValuePrompt = resources.GetString("cPQDataSource.Properties.NullValuePrompt");
            this.cPQDataSource.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cPQDataSource.Properties.NullValuePromptShowForEmptyValue")));
            this.cPQDataSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblDS
            // 
            this.lblDS.AccessibleDescription = null;
            this.lblDS.AccessibleName = null;
            resources.ApplyResources(this.lblDS, "lblDS");
            this.lblDS.Appearance.DisabledImage = null;
            this.lblDS.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblDS.Appearance.GradientMode")));
            this.lblDS.Appearance.HoverImage = null;
            this.lblDS.Appearance.Image = null;
            this.lblDS.Appearance.PressedImage = null;
            this.lblDS.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDS.Name = "lblDS";
            // 
            // chkShowHarmLimits
            // 
            resources.ApplyResources(this.chkShowHarmLimits, "chkShowHarmLimits");
            this.chkShowHarmLimits.BackgroundImage = null;
            this.chkShowHarmLimits.Name = "chkShowHarmLimits";
            this.chkShowHarmLimits.Properties.AccessibleDescription = null;
            this.chkShowHarmLimits.Properties.AccessibleName = null;
            this.chkShowHarmLimits.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkShowHarmLimits.Properties.Appearance.GradientMode")));
            this.chkShowHarmLimits.Properties.Appearance.Image = null;
            this.chkShowHarmLimits.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowHarmLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkShowHarmLimits.Properties.AutoHeight = ((bool)(resources.GetObject("chkShowHarmLimits.Properties.AutoHeight")));
            this.chkShowHarmLimits.Properties.Caption = resources.GetString("chkShowHarmLimits.Properties.Caption");
            this.chkShowHarmLimits.Properties.DisplayValueChecked = resources.GetString("chkShowHarmLimits.Properties.DisplayValueChecked");
            this.chkShowHarmLimits.Properties.DisplayValueGrayed = resources.GetString("chkShowHarmLimits.Properties.DisplayValueGrayed");
            this.chkShowHarmLimits.Properties.DisplayValueUnchecked = resources.GetString("chkShowHarmLimits.Properties.DisplayValueUnchecked");
            this.chkShowHarmLimits.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkShowHarmLimits.Properties.GlyphAlignment")));
            // 
            // chkPlugins
            // 
            this.chkPlugins.AccessibleDescription = null;
            this.chkPlugins.AccessibleName = null;
            resources.ApplyResources(this.chkPlugins, "chkPlugins");
            this.chkPlugins.BackgroundImage = null;
            this.chkPlugins.CheckOnClick = true;
            this.chkPlugins.Name = "chkPlugins";
            // 
            // chkClass3
            // 
            resources.ApplyResources(this.chkClass3, "chkClass3");
            this.chkClass3.BackgroundImage = null;
            this.chkClass3.Name = "chkClass3";
            this.chkClass3.Properties.AccessibleDescription = null;
            this.chkClass3.Properties.AccessibleName = null;
            this.chkClass3.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkClass3.Properties.Appearance.GradientMode")));
            this.chkClass3.Properties.Appearance.Image = null;
            this.chkClass3.Properties.Appearance.Options.UseTextOptions = true;
            this.chkClass3.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkClass3.Properties.AutoHeight = ((bool)(resources.GetObject("chkClass3.Properties.AutoHeight")));
            this.chkClass3.Properties.Caption = resources.GetString("chkClass3.Properties.Caption");
            this.chkClass3.Properties.DisplayValueChecked = resources.GetString("chkClass3.Properties.DisplayValueChecked");
            this.chkClass3.Properties.DisplayValueGrayed = resources.GetString("chkClass3.Properties.DisplayValueGrayed");
            this.chkClass3.Properties.DisplayValueUnchecked = resources.GetString("chkClass3.Properties.DisplayValueUnchecked");
            this.chkClass3.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkClass3.Properties.GlyphAlignment")));
            this.chkClass3.CheckedChanged += new System.EventHandler(this.chkClass1_CheckedChanged);
            // 
            // chkClass2
            // 
            resources.ApplyResources(this.chkClass2, "chkClass2");
            this.chkClass2.BackgroundImage = null;
            this.chkClass2.Name = "chkClass2";
            this.chkClass2.Properties.AccessibleDescription = null;
            this.chkClass2.Properties.AccessibleName = null;
            this.chkClass2.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkClass2.Properties.Appearance.GradientMode")));
            this.chkClass2.Properties.Appearance.Image = null;
            this.chkClass2.Properties.Appearance.Options.UseTextOptions = true;
            this.chkClass2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkClass2.Properties.AutoHeight = ((bool)(resources.GetObject("chkClass2.Properties.AutoHeight")));
            this.chkClass2.Properties.Caption = resources.GetString("chkClass2.Properties.Caption");
            this.chkClass2.Properties.DisplayValueChecked = resources.GetString("chkClass2.Properties.DisplayValueChecked");
            this.chkClass2.Properties.DisplayValueGrayed = resources.GetString("chkClass2.Properties.DisplayValueGrayed");
            this.chkClass2.Properties.DisplayValueUnchecked = resources.GetString("chkClass2.Properties.DisplayValueUnchecked");
            this.chkClass2.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkClass2.Properties.GlyphAlignment")));
            this.chkClass2.CheckedChanged += new System.EventHandler(this.chkClass1_CheckedChanged);
            // 
            // chkClass1
            // 
            resources.ApplyResources(this.chkClass1, "chkClass1");
            this.chkClass1.BackgroundImage = null;
            this.chkClass1.Name = "chkClass1";
            this.chkClass1.Properties.AccessibleDescription = null;
            this.chkClass1.Properties.AccessibleName = null;
            this.chkClass1.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkClass1.Properties.Appearance.GradientMode")));
            this.chkClass1.Properties.Appearance.Image = null;
            this.chkClass1.Properties.Appearance.Options.UseTextOptions = true;
            this.chkClass1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkClass1.Properties.AutoHeight = ((bool)(resources.GetObject("chkClass1.Properties.AutoHeight")));
            this.chkClass1.Properties.Caption = resources.GetString("chkClass1.Properties.Caption");
            this.chkClass1.Properties.DisplayValueChecked = resources.GetString("chkClass1.Properties.DisplayValueChecked");
            this.chkClass1.Properties.DisplayValueGrayed = resources.GetString("chkClass1.Properties.DisplayValueGrayed");
            this.chkClass1.Properties.DisplayValueUnchecked = resources.GetString("chkClass1.Properties.DisplayValueUnchecked");
            this.chkClass1.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkClass1.Properties.GlyphAlignment")));
            this.chkClass1.CheckedChanged += new System.EventHandler(this.chkClass1_CheckedChanged);
            // 
            // chkSummary
            // 
            resources.ApplyResources(this.chkSummary, "chkSummary");
            this.chkSummary.BackgroundImage = null;
            this.chkSummary.Name = "chkSummary";
            this.chkSummary.Properties.AccessibleDescription = null;
            this.chkSummary.Properties.AccessibleName = null;
            this.chkSummary.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkSummary.Properties.Appearance.GradientMode")));
            this.chkSummary.Properties.Appearance.Image = null;
            this.chkSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkSummary.Properties.AutoHeight = ((bool)(resources.GetObject("chkSummary.Properties.AutoHeight")));
            this.chkSummary.Properties.Caption = resources.GetString("chkSummary.Properties.Caption");
            this.chkSummary.Properties.DisplayValueChecked = resources.GetString("chkSummary.Properties.DisplayValueChecked");
            this.chkSummary.Properties.DisplayValueGrayed = resources.GetString("chkSummary.Properties.DisplayValueGrayed");
            this.chkSummary.Properties.DisplayValueUnchecked = resources.GetString("chkSummary.Properties.DisplayValueUnchecked");
            this.chkSummary.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkSummary.Properties.GlyphAlignment")));
            this.chkSummary.CheckedChanged += new System.EventHandler(this.chkSummary_CheckedChanged);
            // 
            // chkDetails
            // 
            resources.ApplyResources(this.chkDetails, "chkDetails");
            this.chkDetails.BackgroundImage = null;
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Properties.AccessibleDescription = null;
            this.chkDetails.Properties.AccessibleName = null;
            this.chkDetails.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkDetails.Properties.Appearance.GradientMode")));
            this.chkDetails.Properties.Appearance.Image = null;
            this.chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkDetails.Properties.AutoHeight = ((bool)(resources.GetObject("chkDetails.Properties.AutoHeight")));
            this.chkDetails.Properties.Caption = resources.GetString("chkDetails.Properties.Caption");
            this.chkDetails.Properties.DisplayValueChecked = resources.GetString("chkDetails.Properties.DisplayValueChecked");
            this.chkDetails.Properties.DisplayValueGrayed = resources.GetString("chkDetails.Properties.DisplayValueGrayed");
            this.chkDetails.Properties.DisplayValueUnchecked = resources.GetString("chkDetails.Properties.DisplayValueUnchecked");
            this.chkDetails.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkDetails.Properties.GlyphAlignment")));
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // chkHideOK
            // 
            resources.ApplyResources(this.chkHideOK, "chkHideOK");
            this.chkHideOK.BackgroundImage = null;
            this.chkHideOK.Name = "chkHideOK";
            this.chkHideOK.Properties.AccessibleDescription = null;
            this.chkHideOK.Properties.AccessibleName = null;
            this.chkHideOK.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkHideOK.Properties.Appearance.GradientMode")));
            this.chkHideOK.Properties.Appearance.Image = null;
            this.chkHideOK.Properties.Appearance.Options.UseTextOptions = true;
            this.chkHideOK.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkHideOK.Properties.AutoHeight = ((bool)(resources.GetObject("chkHideOK.Properties.AutoHeight")));
            this.chkHideOK.Properties.Caption = resources.GetString("chkHideOK.Properties.Caption");
            this.chkHideOK.Properties.DisplayValueChecked = resources.GetString("chkHideOK.Properties.DisplayValueChecked");
            this.chkHideOK.Properties.DisplayValueGrayed = resources.GetString("chkHideOK.Properties.DisplayValueGrayed");
            this.chkHideOK.Properties.DisplayValueUnchecked = resources.GetString("chkHideOK.Properties.DisplayValueUnchecked");
            this.chkHideOK.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkHideOK.Properties.GlyphAlignment")));
            // 
            // rbEN2
            // 
            resources.ApplyResources(this.rbEN2, "rbEN2");
            this.rbEN2.BackgroundImage = null;
            this.rbEN2.Name = "rbEN2";
            this.rbEN2.Properties.AccessibleDescription = null;
            this.rbEN2.Properties.AccessibleName = null;
            this.rbEN2.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("rbEN2.Properties.Appearance.GradientMode")));
            this.rbEN2.Properties.Appearance.Image = null;
            this.rbEN2.Properties.Appearance.Options.UseTextOptions = true;
            this.rbEN2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rbEN2.Properties.AutoHeight = ((bool)(resources.GetObject("rbEN2.Properties.AutoHeight")));
            this.rbEN2.Properties.Caption = resources.GetString("rbEN2.Properties.Caption");
            this.rbEN2.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((DevExpress.XtraEditors.Controls.CheckStyles.Native | DevExpress.XtraEditors.Controls.CheckStyles.Style1) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.rbEN2.Properties.DisplayValueChecked = resources.GetString("rbEN2.Properties.DisplayValueChecked");
            this.rbEN2.Properties.DisplayValueGrayed = resources.GetString("rbEN2.Properties.DisplayValueGrayed");
            this.rbEN2.Properties.DisplayValueUnchecked = resources.GetString("rbEN2.Properties.DisplayValueUnchecked");
            this.rbEN2.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("rbEN2.Properties.GlyphAlignment")));
            this.rbEN2.Properties.RadioGroupIndex = 0;
            this.rbEN2.TabStop = false;
            // 
            // rbEN4
            // 
            resources.ApplyResources(this.rbEN4, "rbEN4");
            this.rbEN4.BackgroundImage = null;
            this.rbEN4.Name = "rbEN4";
            this.rbEN4.Properties.AccessibleDescription = null;
            this.rbEN4.Properties.AccessibleName = null;
            this.rbEN4.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("rbEN4.Properties.Appearance.GradientMode")));
            this.rbEN4.Properties.Appearance.Image = null;
            this.rbEN4.Properties.Appearance.Options.UseTextOptions = true;
            this.rbEN4.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rbEN4.Properties.AutoHeight = ((bool)(resources.GetObject("rbEN4.Properties.AutoHeight")));
            this.rbEN4.Properties.Caption = resources.GetString("rbEN4.Properties.Caption");
            this.rbEN4.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((DevExpress.XtraEditors.Controls.CheckStyles.Native | DevExpress.XtraEditors.Controls.CheckStyles.Style1) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.rbEN4.Properties.DisplayValueChecked = resources.GetString("rbEN4.Properties.DisplayValueChecked");
            this.rbEN4.Properties.DisplayValueGrayed = resources.GetString("rbEN4.Properties.DisplayValueGrayed");
            this.rbEN4.Properties.DisplayValueUnchecked = resources.GetString("rbEN4.Properties.DisplayValueUnchecked");
            this.rbEN4.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("rbEN4.Properties.GlyphAlignment")));
            this.rbEN4.Properties.RadioGroupIndex = 0;
            this.rbEN4.CheckedChanged += new System.EventHandler(this.rbEN4_CheckedChanged);
            // 
            // rbEN12
            // 
            resources.ApplyResources(this.rbEN12, "rbEN12");
            this.rbEN12.BackgroundImage = null;
            this.rbEN12.Name = "rbEN12";
            this.rbEN12.Properties.AccessibleDescription = null;
            this.rbEN12.Properties.AccessibleName = null;
            this.rbEN12.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("rbEN12.Properties.Appearance.GradientMode")));
            this.rbEN12.Properties.Appearance.Image = null;
            this.rbEN12.Properties.Appearance.Options.UseTextOptions = true;
            this.rbEN12.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rbEN12.Properties.AutoHeight = ((bool)(resources.GetObject("rbEN12.Properties.AutoHeight")));
            this.rbEN12.Properties.Caption = resources.GetString("rbEN12.Properties.Caption");
            this.rbEN12.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((((DevExpress.XtraEditors.Controls.CheckStyles.Native | DevExpress.XtraEditors.Controls.CheckStyles.Style1) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style2) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style3) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Style4)));
            this.rbEN12.Properties.DisplayValueChecked = resources.GetString("rbEN12.Properties.DisplayValueChecked");
            this.rbEN12.Properties.DisplayValueGrayed = resources.GetString("rbEN12.Properties.DisplayValueGrayed");
            this.rbEN12.Properties.DisplayValueUnchecked = resources.GetString("rbEN12.Properties.DisplayValueUnchecked");
            this.rbEN12.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("rbEN12.Properties.GlyphAlignment")));
            this.rbEN12.Properties.RadioGroupIndex = 0;
            this.rbEN12.TabStop = false;
            // 
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.chkClass1);
            this.Controls.Add(this.chkClass2);
            this.Controls.Add(this.chkClass3);
            this.Controls.Add(this.rbEN2);
            this.Controls.Add(this.rbEN4);
            this.Controls.Add(this.rbEN12);
            this.Controls.Add(this.chkHideOK);
            this.Controls.Add(this.chkDetails);
            this.Controls.Add(this.chkSummary);
            this.Controls.Add(this.chkPlugins);
            this.Controls.Add(this.chkShowHarmLimits);
            this.Controls.Add(this.cPQDataSource);
            this.Controls.Add(this.lblDS);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowHarmLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkClass1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rbEN12.Properties)).EndInit();
            this.ResumeLayout(false);

        }
	 #endregion

    private System.ComponentModel.IContainer components;
    public DevExpress.XtraEditors.ComboBoxEdit cPQDataSource;
    private DevExpress.XtraEditors.LabelControl lblDS;
    public DevExpress.XtraEditors.CheckEdit chkShowHarmLimits;
    private DevExpress.XtraEditors.CheckedListBoxControl chkPlugins;
    public DevExpress.XtraEditors.CheckEdit chkClass3;
    public DevExpress.XtraEditors.CheckEdit chkClass2;
    public DevExpress.XtraEditors.CheckEdit chkClass1;
    public DevExpress.XtraEditors.CheckEdit chkSummary;
    public DevExpress.XtraEditors.CheckEdit chkDetails;
    public DevExpress.XtraEditors.CheckEdit chkHideOK;
    public DevExpress.XtraEditors.CheckEdit rbEN2;
    public DevExpress.XtraEditors.CheckEdit rbEN4;
    public DevExpress.XtraEditors.CheckEdit rbEN12;




	#endregion
	}
}
