namespace EN50160Report.eplug
{
    partial class SettingPanel
    {
        private System.ComponentModel.IContainer components = null;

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
            this.cbShowGraph = new DevExpress.XtraEditors.CheckEdit();
            this.bPQconfig = new DevExpress.XtraEditors.SimpleButton();
            this.chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            this.cPQDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPQconfig = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowGraphLegend = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowTable = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowHarmLimits = new DevExpress.XtraEditors.CheckEdit();
            this.cbShowEventTable = new DevExpress.XtraEditors.CheckEdit();
            this.cbZero = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblZeroText = new DevExpress.XtraEditors.LabelControl();
            this.chkPlugins = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.seUnder = new DevExpress.XtraEditors.SpinEdit();
            this.lblMaxUnder = new DevExpress.XtraEditors.LabelControl();
            this.seOver = new DevExpress.XtraEditors.SpinEdit();
            this.lblMaxOver = new DevExpress.XtraEditors.LabelControl();
            this.cbSelection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbSort = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSortBy = new DevExpress.XtraEditors.LabelControl();
            this.lblSelection = new DevExpress.XtraEditors.LabelControl();
            this.chkShowOvervoltage = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowUndervoltage = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowPQ = new DevExpress.XtraEditors.CheckEdit();
            this.lblDS = new DevExpress.XtraEditors.LabelControl();
            this.gcSummary = new DevExpress.XtraEditors.GroupControl();
            this.chkSummary = new DevExpress.XtraEditors.CheckEdit();
            this.panelSummary = new DevExpress.XtraEditors.PanelControl();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.gcDetails = new DevExpress.XtraEditors.GroupControl();
            this.panelDetails = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraph.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQconfig.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraphLegend.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowHarmLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowEventTable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZero.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seUnder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOver.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOvervoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowUndervoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPQ.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSummary)).BeginInit();
            this.gcSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).BeginInit();
            this.panelSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetails)).BeginInit();
            this.gcDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelDetails)).BeginInit();
            this.panelDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbShowGraph
            // 
            resources.ApplyResources(this.cbShowGraph, "cbShowGraph");
            this.cbShowGraph.BackgroundImage = null;
            this.cbShowGraph.Name = "cbShowGraph";
            this.cbShowGraph.Properties.AccessibleDescription = null;
            this.cbShowGraph.Properties.AccessibleName = null;
            this.cbShowGraph.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cbShowGraph.Properties.Appearance.GradientMode")));
            this.cbShowGraph.Properties.Appearance.Image = null;
            this.cbShowGraph.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowGraph.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraph.Properties.AutoHeight = ((bool)(resources.GetObject("cbShowGraph.Properties.AutoHeight")));
            this.cbShowGraph.Properties.Caption = resources.GetString("cbShowGraph.Properties.Caption");
            this.cbShowGraph.Properties.DisplayValueChecked = resources.GetString("cbShowGraph.Properties.DisplayValueChecked");
            this.cbShowGraph.Properties.DisplayValueGrayed = resources.GetString("cbShowGraph.Properties.DisplayValueGrayed");
            this.cbShowGraph.Properties.DisplayValueUnchecked = resources.GetString("cbShowGraph.Properties.DisplayValueUnchecked");
            this.cbShowGraph.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cbShowGraph.Properties.GlyphAlignment")));
            this.cbShowGraph.CheckedChanged += new System.EventHandler(this.cbShowGraph_CheckedChanged);
            // 
            // bPQconfig
            // 
            this.bPQconfig.AccessibleDescription = null;
            this.bPQconfig.AccessibleName = null;
            resources.ApplyResources(this.bPQconfig, "bPQconfig");
            this.bPQconfig.BackgroundImage = null;
            this.bPQconfig.Name = "bPQconfig";
            this.bPQconfig.Click += new System.EventHandler(this.bPQconfig_Click);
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
            this.chkHideOK.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkHideOK.Properties.AutoHeight = ((bool)(resources.GetObject("chkHideOK.Properties.AutoHeight")));
            this.chkHideOK.Properties.Caption = resources.GetString("chkHideOK.Properties.Caption");
            this.chkHideOK.Properties.DisplayValueChecked = resources.GetString("chkHideOK.Properties.DisplayValueChecked");
            this.chkHideOK.Properties.DisplayValueGrayed = resources.GetString("chkHideOK.Properties.DisplayValueGrayed");
            this.chkHideOK.Properties.DisplayValueUnchecked = resources.GetString("chkHideOK.Properties.DisplayValueUnchecked");
            this.chkHideOK.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkHideOK.Properties.GlyphAlignment")));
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
            this.cPQDataSource.SelectedIndexChanged += new System.EventHandler(this.cPQDataSource_SelectedIndexChanged);
            // 
            // cPQconfig
            // 
            resources.ApplyResources(this.cPQconfig, "cPQconfig");
            this.cPQconfig.AutoSizeInLayoutControl = true;
            this.cPQconfig.BackgroundImage = null;
            this.cPQconfig.Name = "cPQconfig";
            this.cPQconfig.Properties.AccessibleDescription = null;
            this.cPQconfig.Properties.AccessibleName = null;
            this.cPQconfig.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cPQconfig.Properties.Appearance.GradientMode")));
            this.cPQconfig.Properties.Appearance.Image = null;
            this.cPQconfig.Properties.Appearance.Options.UseTextOptions = true;
            this.cPQconfig.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cPQconfig.Properties.AutoHeight = ((bool)(resources.GetObject("cPQconfig.Properties.AutoHeight")));
            this.cPQconfig.Properties.Caption = resources.GetString("cPQconfig.Properties.Caption");
            this.cPQconfig.Properties.DisplayValueChecked = resources.GetString("cPQconfig.Properties.DisplayValueChecked");
            this.cPQconfig.Properties.DisplayValueGrayed = resources.GetString("cPQconfig.Properties.DisplayValueGrayed");
            this.cPQconfig.Properties.DisplayValueUnchecked = resources.GetString("cPQconfig.Properties.DisplayValueUnchecked");
            this.cPQconfig.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cPQconfig.Properties.GlyphAlignment")));
            // 
            // cbShowGraphLegend
            // 
            resources.ApplyResources(this.cbShowGraphLegend, "cbShowGraphLegend");
            this.cbShowGraphLegend.BackgroundImage = null;
            this.cbShowGraphLegend.Name = "cbShowGraphLegend";
            this.cbShowGraphLegend.Properties.AccessibleDescription = null;
            this.cbShowGraphLegend.Properties.AccessibleName = null;
            this.cbShowGraphLegend.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cbShowGraphLegend.Properties.Appearance.GradientMode")));
            this.cbShowGraphLegend.Properties.Appearance.Image = null;
            this.cbShowGraphLegend.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowGraphLegend.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowGraphLegend.Properties.AutoHeight = ((bool)(resources.GetObject("cbShowGraphLegend.Properties.AutoHeight")));
            this.cbShowGraphLegend.Properties.Caption = resources.GetString("cbShowGraphLegend.Properties.Caption");
            this.cbShowGraphLegend.Properties.DisplayValueChecked = resources.GetString("cbShowGraphLegend.Properties.DisplayValueChecked");
            this.cbShowGraphLegend.Properties.DisplayValueGrayed = resources.GetString("cbShowGraphLegend.Properties.DisplayValueGrayed");
            this.cbShowGraphLegend.Properties.DisplayValueUnchecked = resources.GetString("cbShowGraphLegend.Properties.DisplayValueUnchecked");
            this.cbShowGraphLegend.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cbShowGraphLegend.Properties.GlyphAlignment")));
            // 
            // cbShowTable
            // 
            resources.ApplyResources(this.cbShowTable, "cbShowTable");
            this.cbShowTable.BackgroundImage = null;
            this.cbShowTable.Name = "cbShowTable";
            this.cbShowTable.Properties.AccessibleDescription = null;
            this.cbShowTable.Properties.AccessibleName = null;
            this.cbShowTable.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cbShowTable.Properties.Appearance.GradientMode")));
            this.cbShowTable.Properties.Appearance.Image = null;
            this.cbShowTable.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowTable.Properties.AutoHeight = ((bool)(resources.GetObject("cbShowTable.Properties.AutoHeight")));
            this.cbShowTable.Properties.Caption = resources.GetString("cbShowTable.Properties.Caption");
            this.cbShowTable.Properties.DisplayValueChecked = resources.GetString("cbShowTable.Properties.DisplayValueChecked");
            this.cbShowTable.Properties.DisplayValueGrayed = resources.GetString("cbShowTable.Properties.DisplayValueGrayed");
            this.cbShowTable.Properties.DisplayValueUnchecked = resources.GetString("cbShowTable.Properties.DisplayValueUnchecked");
            this.cbShowTable.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cbShowTable.Properties.GlyphAlignment")));
            this.cbShowTable.CheckedChanged += new System.EventHandler(this.cbShowTable_CheckedChanged);
            // 
            // cbShowHarmLimits
            // 
            resources.ApplyResources(this.cbShowHarmLimits, "cbShowHarmLimits");
            this.cbShowHarmLimits.BackgroundImage = null;
            this.cbShowHarmLimits.Name = "cbShowHarmLimits";
            this.cbShowHarmLimits.Properties.AccessibleDescription = null;
            this.cbShowHarmLimits.Properties.AccessibleName = null;
            this.cbShowHarmLimits.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cbShowHarmLimits.Properties.Appearance.GradientMode")));
            this.cbShowHarmLimits.Properties.Appearance.Image = null;
            this.cbShowHarmLimits.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowHarmLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowHarmLimits.Properties.AutoHeight = ((bool)(resources.GetObject("cbShowHarmLimits.Properties.AutoHeight")));
            this.cbShowHarmLimits.Properties.Caption = resources.GetString("cbShowHarmLimits.Properties.Caption");
            this.cbShowHarmLimits.Properties.DisplayValueChecked = resources.GetString("cbShowHarmLimits.Properties.DisplayValueChecked");
            this.cbShowHarmLimits.Properties.DisplayValueGrayed = resources.GetString("cbShowHarmLimits.Properties.DisplayValueGrayed");
            this.cbShowHarmLimits.Properties.DisplayValueUnchecked = resources.GetString("cbShowHarmLimits.Properties.DisplayValueUnchecked");
            this.cbShowHarmLimits.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cbShowHarmLimits.Properties.GlyphAlignment")));
            // 
            // cbShowEventTable
            // 
            resources.ApplyResources(this.cbShowEventTable, "cbShowEventTable");
            this.cbShowEventTable.BackgroundImage = null;
            this.cbShowEventTable.Name = "cbShowEventTable";
            this.cbShowEventTable.Properties.AccessibleDescription = null;
            this.cbShowEventTable.Properties.AccessibleName = null;
            this.cbShowEventTable.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("cbShowEventTable.Properties.Appearance.GradientMode")));
            this.cbShowEventTable.Properties.Appearance.Image = null;
            this.cbShowEventTable.Properties.Appearance.Options.UseTextOptions = true;
            this.cbShowEventTable.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cbShowEventTable.Properties.AutoHeight = ((bool)(resources.GetObject("cbShowEventTable.Properties.AutoHeight")));
            this.cbShowEventTable.Properties.Caption = resources.GetString("cbShowEventTable.Properties.Caption");
            this.cbShowEventTable.Properties.DisplayValueChecked = resources.GetString("cbShowEventTable.Properties.DisplayValueChecked");
            this.cbShowEventTable.Properties.DisplayValueGrayed = resources.GetString("cbShowEventTable.Properties.DisplayValueGrayed");
            this.cbShowEventTable.Properties.DisplayValueUnchecked = resources.GetString("cbShowEventTable.Properties.DisplayValueUnchecked");
            this.cbShowEventTable.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cbShowEventTable.Properties.GlyphAlignment")));
            this.cbShowEventTable.CheckedChanged += new System.EventHandler(this.cbShowEventTable_CheckedChanged);
            // 
            // cbZero
            // 
            resources.ApplyResources(this.cbZero, "cbZero");
            this.cbZero.BackgroundImage = null;
            this.cbZero.Name = "cbZero";
            this.cbZero.Properties.AccessibleDescription = null;
            this.cbZero.Properties.AccessibleName = null;
            this.cbZero.Properties.AutoHeight = ((bool)(resources.GetObject("cbZero.Properties.AutoHeight")));
            this.cbZero.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbZero.Properties.Buttons"))))});
            this.cbZero.Properties.Items.AddRange(new object[] {
            resources.GetString("cbZero.Properties.Items"),
            resources.GetString("cbZero.Properties.Items1"),
            resources.GetString("cbZero.Properties.Items2")});
            this.cbZero.Properties.MaxLength = 6;
            this.cbZero.Properties.NullValuePrompt = resources.GetString("cbZero.Properties.NullValuePrompt");
            this.cbZero.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbZero.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblZeroText
            // 
            this.lblZeroText.AccessibleDescription = null;
            this.lblZeroText.AccessibleName = null;
            resources.ApplyResources(this.lblZeroText, "lblZeroText");
            this.lblZeroText.Appearance.DisabledImage = null;
            this.lblZeroText.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblZeroText.Appearance.GradientMode")));
            this.lblZeroText.Appearance.HoverImage = null;
            this.lblZeroText.Appearance.Image = null;
            this.lblZeroText.Appearance.PressedImage = null;
            this.lblZeroText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblZeroText.Name = "lblZeroText";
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
            // seUnder
            // 
            resources.ApplyResources(this.seUnder, "seUnder");
            this.seUnder.BackgroundImage = null;
            this.seUnder.Name = "seUnder";
            this.seUnder.Properties.AccessibleDescription = null;
            this.seUnder.Properties.AccessibleName = null;
            this.seUnder.Properties.AutoHeight = ((bool)(resources.GetObject("seUnder.Properties.AutoHeight")));
            this.seUnder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seUnder.Properties.IsFloatValue = false;
            this.seUnder.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seUnder.Properties.Mask.AutoComplete")));
            this.seUnder.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seUnder.Properties.Mask.BeepOnError")));
            this.seUnder.Properties.Mask.EditMask = resources.GetString("seUnder.Properties.Mask.EditMask");
            this.seUnder.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seUnder.Properties.Mask.IgnoreMaskBlank")));
            this.seUnder.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seUnder.Properties.Mask.MaskType")));
            this.seUnder.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seUnder.Properties.Mask.PlaceHolder")));
            this.seUnder.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seUnder.Properties.Mask.SaveLiteral")));
            this.seUnder.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seUnder.Properties.Mask.ShowPlaceHolders")));
            this.seUnder.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seUnder.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seUnder.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seUnder.Properties.NullValuePrompt = resources.GetString("seUnder.Properties.NullValuePrompt");
            this.seUnder.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seUnder.Properties.NullValuePromptShowForEmptyValue")));
            this.seUnder.EditValueChanged += new System.EventHandler(this.seUnder_EditValueChanged);
            // 
            // lblMaxUnder
            // 
            this.lblMaxUnder.AccessibleDescription = null;
            this.lblMaxUnder.AccessibleName = null;
            resources.ApplyResources(this.lblMaxUnder, "lblMaxUnder");
            this.lblMaxUnder.Appearance.DisabledImage = null;
            this.lblMaxUnder.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblMaxUnder.Appearance.GradientMode")));
            this.lblMaxUnder.Appearance.HoverImage = null;
            this.lblMaxUnder.Appearance.Image = null;
            this.lblMaxUnder.Appearance.PressedImage = null;
            this.lblMaxUnder.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxUnder.Name = "lblMaxUnder";
            // 
            // seOver
            // 
            resources.ApplyResources(this.seOver, "seOver");
            this.seOver.BackgroundImage = null;
            this.seOver.Name = "seOver";
            this.seOver.Properties.AccessibleDescription = null;
            this.seOver.Properties.AccessibleName = null;
            this.seOver.Properties.AutoHeight = ((bool)(resources.GetObject("seOver.Properties.AutoHeight")));
            this.seOver.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seOver.Properties.IsFloatValue = false;
            this.seOver.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seOver.Properties.Mask.AutoComplete")));
            this.seOver.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seOver.Properties.Mask.BeepOnError")));
            this.seOver.Properties.Mask.EditMask = resources.GetString("seOver.Properties.Mask.EditMask");
            this.seOver.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seOver.Properties.Mask.IgnoreMaskBlank")));
            this.seOver.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seOver.Properties.Mask.MaskType")));
            this.seOver.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seOver.Properties.Mask.PlaceHolder")));
            this.seOver.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seOver.Properties.Mask.SaveLiteral")));
            this.seOver.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seOver.Properties.Mask.ShowPlaceHolders")));
            this.seOver.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seOver.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seOver.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seOver.Properties.NullValuePrompt = resources.GetString("seOver.Properties.NullValuePrompt");
            this.seOver.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seOver.Properties.NullValuePromptShowForEmptyValue")));
            this.seOver.EditValueChanged += new System.EventHandler(this.seUnder_EditValueChanged);
            // 
            // lblMaxOver
            // 
            this.lblMaxOver.AccessibleDescription = null;
            this.lblMaxOver.AccessibleName = null;
            resources.ApplyResources(this.lblMaxOver, "lblMaxOver");
            this.lblMaxOver.Appearance.DisabledImage = null;
            this.lblMaxOver.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblMaxOver.Appearance.GradientMode")));
            this.lblMaxOver.Appearance.HoverImage = null;
            this.lblMaxOver.Appearance.Image = null;
            this.lblMaxOver.Appearance.PressedImage = null;
            this.lblMaxOver.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMaxOver.Name = "lblMaxOver";
            // 
            // cbSelection
            // 
            resources.ApplyResources(this.cbSelection, "cbSelection");
            this.cbSelection.BackgroundImage = null;
            this.cbSelection.Name = "cbSelection";
            this.cbSelection.Properties.AccessibleDescription = null;
            this.cbSelection.Properties.AccessibleName = null;
            this.cbSelection.Properties.AutoHeight = ((bool)(resources.GetObject("cbSelection.Properties.AutoHeight")));
            this.cbSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbSelection.Properties.Buttons"))))});
            this.cbSelection.Properties.Items.AddRange(new object[] {
            resources.GetString("cbSelection.Properties.Items"),
            resources.GetString("cbSelection.Properties.Items1")});
            this.cbSelection.Properties.NullValuePrompt = resources.GetString("cbSelection.Properties.NullValuePrompt");
            this.cbSelection.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbSelection.Properties.NullValuePromptShowForEmptyValue")));
            this.cbSelection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cbSort
            // 
            resources.ApplyResources(this.cbSort, "cbSort");
            this.cbSort.BackgroundImage = null;
            this.cbSort.Name = "cbSort";
            this.cbSort.Properties.AccessibleDescription = null;
            this.cbSort.Properties.AccessibleName = null;
            this.cbSort.Properties.AutoHeight = ((bool)(resources.GetObject("cbSort.Properties.AutoHeight")));
            this.cbSort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbSort.Properties.Buttons"))))});
            this.cbSort.Properties.Items.AddRange(new object[] {
            resources.GetString("cbSort.Properties.Items"),
            resources.GetString("cbSort.Properties.Items1")});
            this.cbSort.Properties.NullValuePrompt = resources.GetString("cbSort.Properties.NullValuePrompt");
            this.cbSort.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbSort.Properties.NullValuePromptShowForEmptyValue")));
            this.cbSort.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblSortBy
            // 
            this.lblSortBy.AccessibleDescription = null;
            this.lblSortBy.AccessibleName = null;
            resources.ApplyResources(this.lblSortBy, "lblSortBy");
            this.lblSortBy.Appearance.DisabledImage = null;
            this.lblSortBy.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblSortBy.Appearance.GradientMode")));
            this.lblSortBy.Appearance.HoverImage = null;
            this.lblSortBy.Appearance.Image = null;
            this.lblSortBy.Appearance.PressedImage = null;
            this.lblSortBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSortBy.Name = "lblSortBy";
            // 
            // lblSelection
            // 
            this.lblSelection.AccessibleDescription = null;
            this.lblSelection.AccessibleName = null;
            resources.ApplyResources(this.lblSelection, "lblSelection");
            this.lblSelection.Appearance.DisabledImage = null;
            this.lblSelection.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblSelection.Appearance.GradientMode")));
            this.lblSelection.Appearance.HoverImage = null;
            this.lblSelection.Appearance.Image = null;
            this.lblSelection.Appearance.PressedImage = null;
            this.lblSelection.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblSelection.Name = "lblSelection";
            // 
            // chkShowOvervoltage
            // 
            resources.ApplyResources(this.chkShowOvervoltage, "chkShowOvervoltage");
            this.chkShowOvervoltage.BackgroundImage = null;
            this.chkShowOvervoltage.Name = "chkShowOvervoltage";
            this.chkShowOvervoltage.Properties.AccessibleDescription = null;
            this.chkShowOvervoltage.Properties.AccessibleName = null;
            this.chkShowOvervoltage.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkShowOvervoltage.Properties.Appearance.GradientMode")));
            this.chkShowOvervoltage.Properties.Appearance.Image = null;
            this.chkShowOvervoltage.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowOvervoltage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowOvervoltage.Properties.AutoHeight = ((bool)(resources.GetObject("chkShowOvervoltage.Properties.AutoHeight")));
            this.chkShowOvervoltage.Properties.Caption = resources.GetString("chkShowOvervoltage.Properties.Caption");
            this.chkShowOvervoltage.Properties.DisplayValueChecked = resources.GetString("chkShowOvervoltage.Properties.DisplayValueChecked");
            this.chkShowOvervoltage.Properties.DisplayValueGrayed = resources.GetString("chkShowOvervoltage.Properties.DisplayValueGrayed");
            this.chkShowOvervoltage.Properties.DisplayValueUnchecked = resources.GetString("chkShowOvervoltage.Properties.DisplayValueUnchecked");
            this.chkShowOvervoltage.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkShowOvervoltage.Properties.GlyphAlignment")));
            this.chkShowOvervoltage.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
            // 
            // chkShowUndervoltage
            // 
            resources.ApplyResources(this.chkShowUndervoltage, "chkShowUndervoltage");
            this.chkShowUndervoltage.BackgroundImage = null;
            this.chkShowUndervoltage.Name = "chkShowUndervoltage";
            this.chkShowUndervoltage.Properties.AccessibleDescription = null;
            this.chkShowUndervoltage.Properties.AccessibleName = null;
            this.chkShowUndervoltage.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkShowUndervoltage.Properties.Appearance.GradientMode")));
            this.chkShowUndervoltage.Properties.Appearance.Image = null;
            this.chkShowUndervoltage.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowUndervoltage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowUndervoltage.Properties.AutoHeight = ((bool)(resources.GetObject("chkShowUndervoltage.Properties.AutoHeight")));
            this.chkShowUndervoltage.Properties.Caption = resources.GetString("chkShowUndervoltage.Properties.Caption");
            this.chkShowUndervoltage.Properties.DisplayValueChecked = resources.GetString("chkShowUndervoltage.Properties.DisplayValueChecked");
            this.chkShowUndervoltage.Properties.DisplayValueGrayed = resources.GetString("chkShowUndervoltage.Properties.DisplayValueGrayed");
            this.chkShowUndervoltage.Properties.DisplayValueUnchecked = resources.GetString("chkShowUndervoltage.Properties.DisplayValueUnchecked");
            this.chkShowUndervoltage.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkShowUndervoltage.Properties.GlyphAlignment")));
            this.chkShowUndervoltage.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
            // 
            // chkShowPQ
            // 
            resources.ApplyResources(this.chkShowPQ, "chkShowPQ");
            this.chkShowPQ.BackgroundImage = null;
            this.chkShowPQ.Name = "chkShowPQ";
            this.chkShowPQ.Properties.AccessibleDescription = null;
            this.chkShowPQ.Properties.AccessibleName = null;
            this.chkShowPQ.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkShowPQ.Properties.Appearance.GradientMode")));
            this.chkShowPQ.Properties.Appearance.Image = null;
            this.chkShowPQ.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowPQ.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkShowPQ.Properties.AutoHeight = ((bool)(resources.GetObject("chkShowPQ.Properties.AutoHeight")));
            this.chkShowPQ.Properties.Caption = resources.GetString("chkShowPQ.Properties.Caption");
            this.chkShowPQ.Properties.DisplayValueChecked = resources.GetString("chkShowPQ.Properties.DisplayValueChecked");
            this.chkShowPQ.Properties.DisplayValueGrayed = resources.GetString("chkShowPQ.Properties.DisplayValueGrayed");
            this.chkShowPQ.Properties.DisplayValueUnchecked = resources.GetString("chkShowPQ.Properties.DisplayValueUnchecked");
            this.chkShowPQ.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkShowPQ.Properties.GlyphAlignment")));
            this.chkShowPQ.CheckedChanged += new System.EventHandler(this.chkShowPQ_CheckedChanged);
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
            this.lblDS.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDS.Name = "lblDS";
            // 
            // gcSummary
            // 
            this.gcSummary.AccessibleDescription = null;
            this.gcSummary.AccessibleName = null;
            resources.ApplyResources(this.gcSummary, "gcSummary");
            this.gcSummary.Controls.Add(this.chkSummary);
            this.gcSummary.Controls.Add(this.panelSummary);
            this.gcSummary.Name = "gcSummary";
            // 
            // chkSummary
            // 
            resources.ApplyResources(this.chkSummary, "chkSummary");
            this.chkSummary.BackgroundImage = null;
            this.chkSummary.Name = "chkSummary";
            this.chkSummary.Properties.AccessibleDescription = null;
            this.chkSummary.Properties.AccessibleName = null;
            this.chkSummary.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("chkSummary.Properties.Appearance.BackColor")));
            this.chkSummary.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkSummary.Properties.Appearance.Font")));
            this.chkSummary.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkSummary.Properties.Appearance.GradientMode")));
            this.chkSummary.Properties.Appearance.Image = null;
            this.chkSummary.Properties.Appearance.Options.UseBackColor = true;
            this.chkSummary.Properties.Appearance.Options.UseFont = true;
            this.chkSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Properties.AutoHeight = ((bool)(resources.GetObject("chkSummary.Properties.AutoHeight")));
            this.chkSummary.Properties.Caption = resources.GetString("chkSummary.Properties.Caption");
            this.chkSummary.Properties.DisplayValueChecked = resources.GetString("chkSummary.Properties.DisplayValueChecked");
            this.chkSummary.Properties.DisplayValueGrayed = resources.GetString("chkSummary.Properties.DisplayValueGrayed");
            this.chkSummary.Properties.DisplayValueUnchecked = resources.GetString("chkSummary.Properties.DisplayValueUnchecked");
            this.chkSummary.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkSummary.Properties.GlyphAlignment")));
            this.chkSummary.CheckedChanged += new System.EventHandler(this.chkSummary_CheckedChanged);
            // 
            // panelSummary
            // 
            this.panelSummary.AccessibleDescription = null;
            this.panelSummary.AccessibleName = null;
            resources.ApplyResources(this.panelSummary, "panelSummary");
            this.panelSummary.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelSummary.Controls.Add(this.chkShowUndervoltage);
            this.panelSummary.Controls.Add(this.chkShowPQ);
            this.panelSummary.Controls.Add(this.chkShowOvervoltage);
            this.panelSummary.Name = "panelSummary";
            // 
            // chkDetails
            // 
            resources.ApplyResources(this.chkDetails, "chkDetails");
            this.chkDetails.BackgroundImage = null;
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Properties.AccessibleDescription = null;
            this.chkDetails.Properties.AccessibleName = null;
            this.chkDetails.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("chkDetails.Properties.Appearance.BackColor")));
            this.chkDetails.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkDetails.Properties.Appearance.Font")));
            this.chkDetails.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkDetails.Properties.Appearance.GradientMode")));
            this.chkDetails.Properties.Appearance.Image = null;
            this.chkDetails.Properties.Appearance.Options.UseBackColor = true;
            this.chkDetails.Properties.Appearance.Options.UseFont = true;
            this.chkDetails.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Properties.AutoHeight = ((bool)(resources.GetObject("chkDetails.Properties.AutoHeight")));
            this.chkDetails.Properties.Caption = resources.GetString("chkDetails.Properties.Caption");
            this.chkDetails.Properties.DisplayValueChecked = resources.GetString("chkDetails.Properties.DisplayValueChecked");
            this.chkDetails.Properties.DisplayValueGrayed = resources.GetString("chkDetails.Properties.DisplayValueGrayed");
            this.chkDetails.Properties.DisplayValueUnchecked = resources.GetString("chkDetails.Properties.DisplayValueUnchecked");
            this.chkDetails.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkDetails.Properties.GlyphAlignment")));
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // gcDetails
            // 
            this.gcDetails.AccessibleDescription = null;
            this.gcDetails.AccessibleName = null;
            resources.ApplyResources(this.gcDetails, "gcDetails");
            this.gcDetails.Controls.Add(this.chkDetails);
            this.gcDetails.Controls.Add(this.panelDetails);
            this.gcDetails.Name = "gcDetails";
            // 
            // panelDetails
            // 
            this.panelDetails.AccessibleDescription = null;
            this.panelDetails.AccessibleName = null;
            resources.ApplyResources(this.panelDetails, "panelDetails");
            this.panelDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelDetails.Controls.Add(this.seOver);
            this.panelDetails.Controls.Add(this.seUnder);
            this.panelDetails.Controls.Add(this.chkPlugins);
            this.panelDetails.Controls.Add(this.cbShowGraph);
            this.panelDetails.Controls.Add(this.lblMaxUnder);
            this.panelDetails.Controls.Add(this.cbShowGraphLegend);
            this.panelDetails.Controls.Add(this.lblZeroText);
            this.panelDetails.Controls.Add(this.cbShowTable);
            this.panelDetails.Controls.Add(this.cbShowHarmLimits);
            this.panelDetails.Controls.Add(this.cbZero);
            this.panelDetails.Controls.Add(this.cbShowEventTable);
            this.panelDetails.Controls.Add(this.lblMaxOver);
            this.panelDetails.Controls.Add(this.cbSort);
            this.panelDetails.Controls.Add(this.lblSortBy);
            this.panelDetails.Controls.Add(this.lblSelection);
            this.panelDetails.Controls.Add(this.cbSelection);
            this.panelDetails.Name = "panelDetails";
            // 
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.gcDetails);
            this.Controls.Add(this.gcSummary);
            this.Controls.Add(this.bPQconfig);
            this.Controls.Add(this.cPQDataSource);
            this.Controls.Add(this.lblDS);
            this.Controls.Add(this.cPQconfig);
            this.Controls.Add(this.chkHideOK);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraph.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQDataSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPQconfig.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowGraphLegend.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowHarmLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbShowEventTable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbZero.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPlugins)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seUnder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOver.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowOvervoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowUndervoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPQ.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcSummary)).EndInit();
            this.gcSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelSummary)).EndInit();
            this.panelSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetails)).EndInit();
            this.gcDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelDetails)).EndInit();
            this.panelDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public DevExpress.XtraEditors.CheckEdit cbShowGraph;
        public DevExpress.XtraEditors.SimpleButton bPQconfig;
        public DevExpress.XtraEditors.CheckEdit cPQconfig;
        public DevExpress.XtraEditors.ComboBoxEdit cPQDataSource;
        public DevExpress.XtraEditors.CheckEdit cbShowGraphLegend;
        public DevExpress.XtraEditors.CheckEdit cbShowTable;
        public DevExpress.XtraEditors.CheckEdit cbShowHarmLimits;
        public DevExpress.XtraEditors.CheckEdit cbShowEventTable;
        private DevExpress.XtraEditors.ComboBoxEdit cbZero;
        private DevExpress.XtraEditors.LabelControl lblZeroText;
        private DevExpress.XtraEditors.CheckedListBoxControl chkPlugins;
        private DevExpress.XtraEditors.SpinEdit seUnder;
        private DevExpress.XtraEditors.LabelControl lblMaxUnder;
        private DevExpress.XtraEditors.SpinEdit seOver;
        private DevExpress.XtraEditors.LabelControl lblMaxOver;
        public DevExpress.XtraEditors.ComboBoxEdit cbSelection;
        public DevExpress.XtraEditors.ComboBoxEdit cbSort;
        private DevExpress.XtraEditors.LabelControl lblSortBy;
        private DevExpress.XtraEditors.LabelControl lblSelection;
        public DevExpress.XtraEditors.CheckEdit chkHideOK;
        public DevExpress.XtraEditors.CheckEdit chkShowOvervoltage;
        public DevExpress.XtraEditors.CheckEdit chkShowUndervoltage;
        public DevExpress.XtraEditors.CheckEdit chkShowPQ;
        private DevExpress.XtraEditors.LabelControl lblDS;
        private DevExpress.XtraEditors.GroupControl gcSummary;
        private DevExpress.XtraEditors.CheckEdit chkSummary;
        private DevExpress.XtraEditors.CheckEdit chkDetails;
        private DevExpress.XtraEditors.GroupControl gcDetails;
        private DevExpress.XtraEditors.PanelControl panelDetails;
        private DevExpress.XtraEditors.PanelControl panelSummary;
    }
}
