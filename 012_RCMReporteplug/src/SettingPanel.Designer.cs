namespace RCMReport.eplug {
    partial class SettingPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::RCMReport.eplug.SettingPanel));
            this.chkHideOK = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetailedSummary = new DevExpress.XtraEditors.CheckEdit();
            this.lblmA1 = new DevExpress.XtraEditors.LabelControl();
            this.chkUseSavedLimits = new DevExpress.XtraEditors.CheckEdit();
            this.seWarning = new DevExpress.XtraEditors.SpinEdit();
            this.seError = new DevExpress.XtraEditors.SpinEdit();
            this.seLow = new DevExpress.XtraEditors.SpinEdit();
            this.chkPercent = new DevExpress.XtraEditors.CheckEdit();
            this.chkError = new DevExpress.XtraEditors.CheckEdit();
            this.chkWarning = new DevExpress.XtraEditors.CheckEdit();
            this.chkLow = new DevExpress.XtraEditors.CheckEdit();
            this.lblmA2 = new DevExpress.XtraEditors.LabelControl();
            this.lblmA3 = new DevExpress.XtraEditors.LabelControl();
            this.rgSrc = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetailedSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSavedLimits.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarning.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSrc.Properties)).BeginInit();
            this.SuspendLayout();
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
            resources.ApplyResources(this.chkDetailedSummary, "chkDetailedSummary");
            this.chkDetailedSummary.BackgroundImage = null;
            this.chkDetailedSummary.Name = "chkDetailedSummary";
            this.chkDetailedSummary.Properties.AccessibleDescription = null;
            this.chkDetailedSummary.Properties.AccessibleName = null;
            this.chkDetailedSummary.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkDetailedSummary.Properties.Appearance.GradientMode")));
            this.chkDetailedSummary.Properties.Appearance.Image = null;
            this.chkDetailedSummary.Properties.Appearance.Options.UseTextOptions = true;
            this.chkDetailedSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkDetailedSummary.Properties.AutoHeight = ((bool)(resources.GetObject("chkDetailedSummary.Properties.AutoHeight")));
            this.chkDetailedSummary.Properties.Caption = resources.GetString("chkDetailedSummary.Properties.Caption");
            this.chkDetailedSummary.Properties.DisplayValueChecked = resources.GetString("chkDetailedSummary.Properties.DisplayValueChecked");
            this.chkDetailedSummary.Properties.DisplayValueGrayed = resources.GetString("chkDetailedSummary.Properties.DisplayValueGrayed");
            this.chkDetailedSummary.Properties.DisplayValueUnchecked = resources.GetString("chkDetailedSummary.Properties.DisplayValueUnchecked");
            this.chkDetailedSummary.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkDetailedSummary.Properties.GlyphAlignment")));
            this.chkDetailedSummary.CheckedChanged += new System.EventHandler(this.chkDetailedSummary_CheckedChanged);
            this.lblmA1.AccessibleDescription = null;
            this.lblmA1.AccessibleName = null;
            resources.ApplyResources(this.lblmA1, "lblmA1");
            this.lblmA1.Appearance.DisabledImage = null;
            this.lblmA1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblmA1.Appearance.GradientMode")));
            this.lblmA1.Appearance.HoverImage = null;
            this.lblmA1.Appearance.Image = null;
            this.lblmA1.Appearance.PressedImage = null;
            this.lblmA1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblmA1.Name = "lblmA1";
            resources.ApplyResources(this.chkUseSavedLimits, "chkUseSavedLimits");
            this.chkUseSavedLimits.BackgroundImage = null;
            this.chkUseSavedLimits.Name = "chkUseSavedLimits";
            this.chkUseSavedLimits.Properties.AccessibleDescription = null;
            this.chkUseSavedLimits.Properties.AccessibleName = null;
            this.chkUseSavedLimits.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkUseSavedLimits.Properties.Appearance.GradientMode")));
            this.chkUseSavedLimits.Properties.Appearance.Image = null;
            this.chkUseSavedLimits.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUseSavedLimits.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkUseSavedLimits.Properties.AutoHeight = ((bool)(resources.GetObject("chkUseSavedLimits.Properties.AutoHeight")));
            this.chkUseSavedLimits.Properties.Caption = resources.GetString("chkUseSavedLimits.Properties.Caption");
            this.chkUseSavedLimits.Properties.DisplayValueChecked = resources.GetString("chkUseSavedLimits.Properties.DisplayValueChecked");
            this.chkUseSavedLimits.Properties.DisplayValueGrayed = resources.GetString("chkUseSavedLimits.Properties.DisplayValueGrayed");
            this.chkUseSavedLimits.Properties.DisplayValueUnchecked = resources.GetString("chkUseSavedLimits.Properties.DisplayValueUnchecked");
            this.chkUseSavedLimits.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkUseSavedLimits.Properties.GlyphAlignment")));
            resources.ApplyResources(this.seWarning, "seWarning");
            this.seWarning.BackgroundImage = null;
            this.seWarning.Name = "seWarning";
            this.seWarning.Properties.AccessibleDescription = null;
            this.seWarning.Properties.AccessibleName = null;
            this.seWarning.Properties.AutoHeight = ((bool)(resources.GetObject("seWarning.Properties.AutoHeight")));
            this.seWarning.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seWarning.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seWarning.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seWarning.Properties.Mask.AutoComplete")));
            this.seWarning.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seWarning.Properties.Mask.BeepOnError")));
            this.seWarning.Properties.Mask.EditMask = resources.GetString("seWarning.Properties.Mask.EditMask");
            this.seWarning.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seWarning.Properties.Mask.IgnoreMaskBlank")));
            this.seWarning.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seWarning.Properties.Mask.MaskType")));
            this.seWarning.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seWarning.Properties.Mask.PlaceHolder")));
            this.seWarning.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seWarning.Properties.Mask.SaveLiteral")));
            this.seWarning.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seWarning.Properties.Mask.ShowPlaceHolders")));
            this.seWarning.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seWarning.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seWarning.Properties.MaxValue = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.seWarning.Properties.NullValuePrompt = resources.GetString("seWarning.Properties.NullValuePrompt");
            this.seWarning.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seWarning.Properties.NullValuePromptShowForEmptyValue")));
            resources.ApplyResources(this.seError, "seError");
            this.seError.BackgroundImage = null;
            this.seError.Name = "seError";
            this.seError.Properties.AccessibleDescription = null;
            this.seError.Properties.AccessibleName = null;
            this.seError.Properties.AutoHeight = ((bool)(resources.GetObject("seError.Properties.AutoHeight")));
            this.seError.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seError.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seError.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seError.Properties.Mask.AutoComplete")));
            this.seError.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seError.Properties.Mask.BeepOnError")));
            this.seError.Properties.Mask.EditMask = resources.GetString("seError.Properties.Mask.EditMask");
            this.seError.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seError.Properties.Mask.IgnoreMaskBlank")));
            this.seError.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seError.Properties.Mask.MaskType")));
            this.seError.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seError.Properties.Mask.PlaceHolder")));
            this.seError.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seError.Properties.Mask.SaveLiteral")));
            this.seError.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seError.Properties.Mask.ShowPlaceHolders")));
            this.seError.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seError.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seError.Properties.MaxValue = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.seError.Properties.NullValuePrompt = resources.GetString("seError.Properties.NullValuePrompt");
            this.seError.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seError.Properties.NullValuePromptShowForEmptyValue")));
            resources.ApplyResources(this.seLow, "seLow");
            this.seLow.BackgroundImage = null;
            this.seLow.Name = "seLow";
            this.seLow.Properties.AccessibleDescription = null;
            this.seLow.Properties.AccessibleName = null;
            this.seLow.Properties.AutoHeight = ((bool)(resources.GetObject("seLow.Properties.AutoHeight")));
            this.seLow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seLow.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seLow.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seLow.Properties.Mask.AutoComplete")));
            this.seLow.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seLow.Properties.Mask.BeepOnError")));
            this.seLow.Properties.Mask.EditMask = resources.GetString("seLow.Properties.Mask.EditMask");
            this.seLow.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seLow.Properties.Mask.IgnoreMaskBlank")));
            this.seLow.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seLow.Properties.Mask.MaskType")));
            this.seLow.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seLow.Properties.Mask.PlaceHolder")));
            this.seLow.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seLow.Properties.Mask.SaveLiteral")));
            this.seLow.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seLow.Properties.Mask.ShowPlaceHolders")));
            this.seLow.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seLow.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seLow.Properties.MaxValue = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.seLow.Properties.NullValuePrompt = resources.GetString("seLow.Properties.NullValuePrompt");
            this.seLow.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seLow.Properties.NullValuePromptShowForEmptyValue")));
            resources.ApplyResources(this.chkPercent, "chkPercent");
            this.chkPercent.BackgroundImage = null;
            this.chkPercent.Name = "chkPercent";
            this.chkPercent.Properties.AccessibleDescription = null;
            this.chkPercent.Properties.AccessibleName = null;
            this.chkPercent.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkPercent.Properties.Appearance.GradientMode")));
            this.chkPercent.Properties.Appearance.Image = null;
            this.chkPercent.Properties.Appearance.Options.UseTextOptions = true;
            this.chkPercent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkPercent.Properties.AutoHeight = ((bool)(resources.GetObject("chkPercent.Properties.AutoHeight")));
            this.chkPercent.Properties.Caption = resources.GetString("chkPercent.Properties.Caption");
            this.chkPercent.Properties.DisplayValueChecked = resources.GetString("chkPercent.Properties.DisplayValueChecked");
            this.chkPercent.Properties.DisplayValueGrayed = resources.GetString("chkPercent.Properties.DisplayValueGrayed");
            this.chkPercent.Properties.DisplayValueUnchecked = resources.GetString("chkPercent.Properties.DisplayValueUnchecked");
            this.chkPercent.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkPercent.Properties.GlyphAlignment")));
            resources.ApplyResources(this.chkError, "chkError");
            this.chkError.BackgroundImage = null;
            this.chkError.Name = "chkError";
            this.chkError.Properties.AccessibleDescription = null;
            this.chkError.Properties.AccessibleName = null;
            this.chkError.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkError.Properties.Appearance.GradientMode")));
            this.chkError.Properties.Appearance.Image = null;
            this.chkError.Properties.Appearance.Options.UseTextOptions = true;
            this.chkError.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkError.Properties.AutoHeight = ((bool)(resources.GetObject("chkError.Properties.AutoHeight")));
            this.chkError.Properties.Caption = resources.GetString("chkError.Properties.Caption");
            this.chkError.Properties.DisplayValueChecked = resources.GetString("chkError.Properties.DisplayValueChecked");
            this.chkError.Properties.DisplayValueGrayed = resources.GetString("chkError.Properties.DisplayValueGrayed");
            this.chkError.Properties.DisplayValueUnchecked = resources.GetString("chkError.Properties.DisplayValueUnchecked");
            this.chkError.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkError.Properties.GlyphAlignment")));
            this.chkError.CheckedChanged += new System.EventHandler(this.chkError_CheckedChanged);
            resources.ApplyResources(this.chkWarning, "chkWarning");
            this.chkWarning.BackgroundImage = null;
            this.chkWarning.Name = "chkWarning";
            this.chkWarning.Properties.AccessibleDescription = null;
            this.chkWarning.Properties.AccessibleName = null;
            this.chkWarning.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkWarning.Properties.Appearance.GradientMode")));
            this.chkWarning.Properties.Appearance.Image = null;
            this.chkWarning.Properties.Appearance.Options.UseTextOptions = true;
            this.chkWarning.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkWarning.Properties.AutoHeight = ((bool)(resources.GetObject("chkWarning.Properties.AutoHeight")));
            this.chkWarning.Properties.Caption = resources.GetString("chkWarning.Properties.Caption");
            this.chkWarning.Properties.DisplayValueChecked = resources.GetString("chkWarning.Properties.DisplayValueChecked");
            this.chkWarning.Properties.DisplayValueGrayed = resources.GetString("chkWarning.Properties.DisplayValueGrayed");
            this.chkWarning.Properties.DisplayValueUnchecked = resources.GetString("chkWarning.Properties.DisplayValueUnchecked");
            this.chkWarning.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkWarning.Properties.GlyphAlignment")));
            this.chkWarning.CheckedChanged += new System.EventHandler(this.chkWarning_CheckedChanged);
            resources.ApplyResources(this.chkLow, "chkLow");
            this.chkLow.BackgroundImage = null;
            this.chkLow.Name = "chkLow";
            this.chkLow.Properties.AccessibleDescription = null;
            this.chkLow.Properties.AccessibleName = null;
            this.chkLow.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkLow.Properties.Appearance.GradientMode")));
            this.chkLow.Properties.Appearance.Image = null;
            this.chkLow.Properties.Appearance.Options.UseTextOptions = true;
            this.chkLow.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkLow.Properties.AutoHeight = ((bool)(resources.GetObject("chkLow.Properties.AutoHeight")));
            this.chkLow.Properties.Caption = resources.GetString("chkLow.Properties.Caption");
            this.chkLow.Properties.DisplayValueChecked = resources.GetString("chkLow.Properties.DisplayValueChecked");
            this.chkLow.Properties.DisplayValueGrayed = resources.GetString("chkLow.Properties.DisplayValueGrayed");
            this.chkLow.Properties.DisplayValueUnchecked = resources.GetString("chkLow.Properties.DisplayValueUnchecked");
            this.chkLow.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkLow.Properties.GlyphAlignment")));
            this.chkLow.CheckedChanged += new System.EventHandler(this.chkLow_CheckedChanged);
            this.lblmA2.AccessibleDescription = null;
            this.lblmA2.AccessibleName = null;
            resources.ApplyResources(this.lblmA2, "lblmA2");
            this.lblmA2.Appearance.DisabledImage = null;
            this.lblmA2.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblmA2.Appearance.GradientMode")));
            this.lblmA2.Appearance.HoverImage = null;
            this.lblmA2.Appearance.Image = null;
            this.lblmA2.Appearance.PressedImage = null;
            this.lblmA2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblmA2.Name = "lblmA2";
            this.lblmA3.AccessibleDescription = null;
            this.lblmA3.AccessibleName = null;
            resources.ApplyResources(this.lblmA3, "lblmA3");
            this.lblmA3.Appearance.DisabledImage = null;
            this.lblmA3.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblmA3.Appearance.GradientMode")));
            this.lblmA3.Appearance.HoverImage = null;
            this.lblmA3.Appearance.Image = null;
            this.lblmA3.Appearance.PressedImage = null;
            this.lblmA3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblmA3.Name = "lblmA3";
            resources.ApplyResources(this.rgSrc, "rgSrc");
            this.rgSrc.BackgroundImage = null;
            this.rgSrc.Name = "rgSrc";
            this.rgSrc.Properties.AccessibleDescription = null;
            this.rgSrc.Properties.AccessibleName = null;
            this.rgSrc.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSrc.Properties.Items"), resources.GetString("rgSrc.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSrc.Properties.Items2"), resources.GetString("rgSrc.Properties.Items3"))});
            this.labelControl1.AccessibleDescription = null;
            this.labelControl1.AccessibleName = null;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.DisabledImage = null;
            this.labelControl1.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("labelControl1.Appearance.GradientMode")));
            this.labelControl1.Appearance.HoverImage = null;
            this.labelControl1.Appearance.Image = null;
            this.labelControl1.Appearance.PressedImage = null;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelControl1.Name = "labelControl1";
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.rgSrc);
            this.Controls.Add(this.lblmA3);
            this.Controls.Add(this.lblmA2);
            this.Controls.Add(this.chkLow);
            this.Controls.Add(this.chkWarning);
            this.Controls.Add(this.chkError);
            this.Controls.Add(this.chkPercent);
            this.Controls.Add(this.seLow);
            this.Controls.Add(this.seError);
            this.Controls.Add(this.seWarning);
            this.Controls.Add(this.chkUseSavedLimits);
            this.Controls.Add(this.lblmA1);
            this.Controls.Add(this.chkDetails);
            this.Controls.Add(this.chkDetailedSummary);
            this.Controls.Add(this.chkHideOK);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.chkHideOK.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetailedSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseSavedLimits.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPercent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgSrc.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public DevExpress.XtraEditors.CheckEdit chkHideOK;
        public DevExpress.XtraEditors.CheckEdit chkDetails;
        public DevExpress.XtraEditors.CheckEdit chkDetailedSummary;
        private DevExpress.XtraEditors.LabelControl lblmA1;
        public DevExpress.XtraEditors.CheckEdit chkUseSavedLimits;
        private DevExpress.XtraEditors.SpinEdit seWarning;
        private DevExpress.XtraEditors.SpinEdit seError;
        private DevExpress.XtraEditors.SpinEdit seLow;
        public DevExpress.XtraEditors.CheckEdit chkPercent;
        public DevExpress.XtraEditors.CheckEdit chkError;
        public DevExpress.XtraEditors.CheckEdit chkWarning;
        public DevExpress.XtraEditors.CheckEdit chkLow;
        private DevExpress.XtraEditors.LabelControl lblmA2;
        private DevExpress.XtraEditors.LabelControl lblmA3;
        private DevExpress.XtraEditors.RadioGroup rgSrc;
        private DevExpress.XtraEditors.LabelControl labelControl1;
    }
}
