namespace PQTrendOscilogramReport {
    partial class SettingPanel {
        /// <summary> 
        /// Клас, зібраний з цих елементів
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Очистити усі використовувані ресурси.
        /// </summary>
        /// <param name="disposing">істина, якщо повинен бути звільнений керований ресурс; інакше неправда.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, згенерований Конструктором форм Windows

        /// <summary> 
        /// Потрібний метод для підтримки конструктора - не змінюйте 
        /// вміст цього методу з редактором коду.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            this.cbShow = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbTrendSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblShow = new DevExpress.XtraEditors.LabelControl();
            this.lblTrendSource = new DevExpress.XtraEditors.LabelControl();
            this.seOscilogramBefore = new DevExpress.XtraEditors.SpinEdit();
            this.seOscilogramAfter = new DevExpress.XtraEditors.SpinEdit();
            this.seOscilogramChartLen = new DevExpress.XtraEditors.SpinEdit();
            this.lblBeforeEvent = new DevExpress.XtraEditors.LabelControl();
            this.lblAfterEvent = new DevExpress.XtraEditors.LabelControl();
            this.lblChartLen = new DevExpress.XtraEditors.LabelControl();
            this.lblTrend = new DevExpress.XtraEditors.LabelControl();
            this.seTrendChartLen = new DevExpress.XtraEditors.SpinEdit();
            this.seTrendAfter = new DevExpress.XtraEditors.SpinEdit();
            this.seTrendBefore = new DevExpress.XtraEditors.SpinEdit();
            this.lblChartsPerPage = new DevExpress.XtraEditors.LabelControl();
            this.cbChartsPerPage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panel = new DevExpress.XtraEditors.PanelControl();
            this.ldls = new DevExpress.XtraEditors.LabelControl();
            this.lblms = new DevExpress.XtraEditors.LabelControl();
            this.lblOscillogram = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbShow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTrendSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramBefore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramChartLen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendChartLen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendAfter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendBefore.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChartsPerPage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbShow
            // 
            resources.ApplyResources(this.cbShow, "cbShow");
            this.cbShow.BackgroundImage = null;
            this.cbShow.Name = "cbShow";
            this.cbShow.Properties.AccessibleDescription = null;
            this.cbShow.Properties.AccessibleName = null;
            this.cbShow.Properties.AutoHeight = ((bool)(resources.GetObject("cbShow.Properties.AutoHeight")));
            this.cbShow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbShow.Properties.Buttons"))))});
            this.cbShow.Properties.Items.AddRange(new object[] {
            resources.GetString("cbShow.Properties.Items"),
            resources.GetString("cbShow.Properties.Items1"),
            resources.GetString("cbShow.Properties.Items2"),
            resources.GetString("cbShow.Properties.Items3")});
            this.cbShow.Properties.NullValuePrompt = resources.GetString("cbShow.Properties.NullValuePrompt");
            this.cbShow.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbShow.Properties.NullValuePromptShowForEmptyValue")));
            this.cbShow.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbShow.SelectedIndexChanged += new System.EventHandler(this.cbShow_SelectedIndexChanged);
            // 
            // cbTrendSource
            // 
            resources.ApplyResources(this.cbTrendSource, "cbTrendSource");
            this.cbTrendSource.BackgroundImage = null;
            this.cbTrendSource.Name = "cbTrendSource";
            this.cbTrendSource.Properties.AccessibleDescription = null;
            this.cbTrendSource.Properties.AccessibleName = null;
            this.cbTrendSource.Properties.AutoHeight = ((bool)(resources.GetObject("cbTrendSource.Properties.AutoHeight")));
            this.cbTrendSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbTrendSource.Properties.Buttons"))))});
            this.cbTrendSource.Properties.Items.AddRange(new object[] {
            resources.GetString("cbTrendSource.Properties.Items"),
            resources.GetString("cbTrendSource.Properties.Items1"),
            resources.GetString("cbTrendSource.Properties.Items2")});
            this.cbTrendSource.Properties.NullValuePrompt = resources.GetString("cbTrendSource.Properties.NullValuePrompt");
            this.cbTrendSource.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbTrendSource.Properties.NullValuePromptShowForEmptyValue")));
            this.cbTrendSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblShow
            // 
            this.lblShow.AccessibleDescription = null;
            this.lblShow.AccessibleName = null;
            resources.ApplyResources(this.lblShow, "lblShow");
            this.lblShow.Appearance.DisabledImage = null;
            this.lblShow.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblShow.Appearance.GradientMode")));
            this.lblShow.Appearance.HoverImage = null;
            this.lblShow.Appearance.Image = null;
            this.lblShow.Appearance.PressedImage = null;
            this.lblShow.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblShow.Name = "lblShow";
            // 
            // lblTrendSource
            // 
            this.lblTrendSource.AccessibleDescription = null;
            this.lblTrendSource.AccessibleName = null;
            resources.ApplyResources(this.lblTrendSource, "lblTrendSource");
            this.lblTrendSource.Appearance.DisabledImage = null;
            this.lblTrendSource.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblTrendSource.Appearance.GradientMode")));
            this.lblTrendSource.Appearance.HoverImage = null;
            this.lblTrendSource.Appearance.Image = null;
            this.lblTrendSource.Appearance.PressedImage = null;
            this.lblTrendSource.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblTrendSource.Name = "lblTrendSource";
            // 
            // seOscilogramBefore
            // 
            resources.ApplyResources(this.seOscilogramBefore, "seOscilogramBefore");
            this.seOscilogramBefore.BackgroundImage = null;
            this.seOscilogramBefore.Name = "seOscilogramBefore";
            this.seOscilogramBefore.Properties.AccessibleDescription = null;
            this.seOscilogramBefore.Properties.AccessibleName = null;
            this.seOscilogramBefore.Properties.AutoHeight = ((bool)(resources.GetObject("seOscilogramBefore.Properties.AutoHeight")));
            this.seOscilogramBefore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seOscilogramBefore.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seOscilogramBefore.Properties.IsFloatValue = false;
            this.seOscilogramBefore.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seOscilogramBefore.Properties.Mask.AutoComplete")));
            this.seOscilogramBefore.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seOscilogramBefore.Properties.Mask.BeepOnError")));
            this.seOscilogramBefore.Properties.Mask.EditMask = resources.GetString("seOscilogramBefore.Properties.Mask.EditMask");
            this.seOscilogramBefore.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seOscilogramBefore.Properties.Mask.IgnoreMaskBlank")));
            this.seOscilogramBefore.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seOscilogramBefore.Properties.Mask.MaskType")));
            this.seOscilogramBefore.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seOscilogramBefore.Properties.Mask.PlaceHolder")));
            this.seOscilogramBefore.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seOscilogramBefore.Properties.Mask.SaveLiteral")));
            this.seOscilogramBefore.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seOscilogramBefore.Properties.Mask.ShowPlaceHolders")));
            this.seOscilogramBefore.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seOscilogramBefore.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seOscilogramBefore.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seOscilogramBefore.Properties.NullValuePrompt = resources.GetString("seOscilogramBefore.Properties.NullValuePrompt");
            this.seOscilogramBefore.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seOscilogramBefore.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // seOscilogramAfter
            // 
            resources.ApplyResources(this.seOscilogramAfter, "seOscilogramAfter");
            this.seOscilogramAfter.BackgroundImage = null;
            this.seOscilogramAfter.Name = "seOscilogramAfter";
            this.seOscilogramAfter.Properties.AccessibleDescription = null;
            this.seOscilogramAfter.Properties.AccessibleName = null;
            this.seOscilogramAfter.Properties.AutoHeight = ((bool)(resources.GetObject("seOscilogramAfter.Properties.AutoHeight")));
            this.seOscilogramAfter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seOscilogramAfter.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seOscilogramAfter.Properties.IsFloatValue = false;
            this.seOscilogramAfter.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seOscilogramAfter.Properties.Mask.AutoComplete")));
            this.seOscilogramAfter.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seOscilogramAfter.Properties.Mask.BeepOnError")));
            this.seOscilogramAfter.Properties.Mask.EditMask = resources.GetString("seOscilogramAfter.Properties.Mask.EditMask");
            this.seOscilogramAfter.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seOscilogramAfter.Properties.Mask.IgnoreMaskBlank")));
            this.seOscilogramAfter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seOscilogramAfter.Properties.Mask.MaskType")));
            this.seOscilogramAfter.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seOscilogramAfter.Properties.Mask.PlaceHolder")));
            this.seOscilogramAfter.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seOscilogramAfter.Properties.Mask.SaveLiteral")));
            this.seOscilogramAfter.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seOscilogramAfter.Properties.Mask.ShowPlaceHolders")));
            this.seOscilogramAfter.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seOscilogramAfter.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seOscilogramAfter.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seOscilogramAfter.Properties.NullValuePrompt = resources.GetString("seOscilogramAfter.Properties.NullValuePrompt");
            this.seOscilogramAfter.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seOscilogramAfter.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // seOscilogramChartLen
            // 
            resources.ApplyResources(this.seOscilogramChartLen, "seOscilogramChartLen");
            this.seOscilogramChartLen.BackgroundImage = null;
            this.seOscilogramChartLen.Name = "seOscilogramChartLen";
            this.seOscilogramChartLen.Properties.AccessibleDescription = null;
            this.seOscilogramChartLen.Properties.AccessibleName = null;
            this.seOscilogramChartLen.Properties.AutoHeight = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.AutoHeight")));
            this.seOscilogramChartLen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seOscilogramChartLen.Properties.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.seOscilogramChartLen.Properties.IsFloatValue = false;
            this.seOscilogramChartLen.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seOscilogramChartLen.Properties.Mask.AutoComplete")));
            this.seOscilogramChartLen.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.Mask.BeepOnError")));
            this.seOscilogramChartLen.Properties.Mask.EditMask = resources.GetString("seOscilogramChartLen.Properties.Mask.EditMask");
            this.seOscilogramChartLen.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.Mask.IgnoreMaskBlank")));
            this.seOscilogramChartLen.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seOscilogramChartLen.Properties.Mask.MaskType")));
            this.seOscilogramChartLen.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seOscilogramChartLen.Properties.Mask.PlaceHolder")));
            this.seOscilogramChartLen.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.Mask.SaveLiteral")));
            this.seOscilogramChartLen.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.Mask.ShowPlaceHolders")));
            this.seOscilogramChartLen.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seOscilogramChartLen.Properties.MaxValue = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.seOscilogramChartLen.Properties.MinValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.seOscilogramChartLen.Properties.NullValuePrompt = resources.GetString("seOscilogramChartLen.Properties.NullValuePrompt");
            this.seOscilogramChartLen.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seOscilogramChartLen.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblBeforeEvent
            // 
            this.lblBeforeEvent.AccessibleDescription = null;
            this.lblBeforeEvent.AccessibleName = null;
            resources.ApplyResources(this.lblBeforeEvent, "lblBeforeEvent");
            this.lblBeforeEvent.Appearance.DisabledImage = null;
            this.lblBeforeEvent.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblBeforeEvent.Appearance.GradientMode")));
            this.lblBeforeEvent.Appearance.HoverImage = null;
            this.lblBeforeEvent.Appearance.Image = null;
            this.lblBeforeEvent.Appearance.PressedImage = null;
            this.lblBeforeEvent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblBeforeEvent.Name = "lblBeforeEvent";
            // 
            // lblAfterEvent
            // 
            this.lblAfterEvent.AccessibleDescription = null;
            this.lblAfterEvent.AccessibleName = null;
            resources.ApplyResources(this.lblAfterEvent, "lblAfterEvent");
            this.lblAfterEvent.Appearance.DisabledImage = null;
            this.lblAfterEvent.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblAfterEvent.Appearance.GradientMode")));
            this.lblAfterEvent.Appearance.HoverImage = null;
            this.lblAfterEvent.Appearance.Image = null;
            this.lblAfterEvent.Appearance.PressedImage = null;
            this.lblAfterEvent.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblAfterEvent.Name = "lblAfterEvent";
            // 
            // lblChartLen
            // 
            this.lblChartLen.AccessibleDescription = null;
            this.lblChartLen.AccessibleName = null;
            resources.ApplyResources(this.lblChartLen, "lblChartLen");
            this.lblChartLen.Appearance.DisabledImage = null;
            this.lblChartLen.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblChartLen.Appearance.GradientMode")));
            this.lblChartLen.Appearance.HoverImage = null;
            this.lblChartLen.Appearance.Image = null;
            this.lblChartLen.Appearance.PressedImage = null;
            this.lblChartLen.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblChartLen.Name = "lblChartLen";
            // 
            // lblTrend
            // 
            this.lblTrend.AccessibleDescription = null;
            this.lblTrend.AccessibleName = null;
            resources.ApplyResources(this.lblTrend, "lblTrend");
            this.lblTrend.Name = "lblTrend";
            // 
            // seTrendChartLen
            // 
            resources.ApplyResources(this.seTrendChartLen, "seTrendChartLen");
            this.seTrendChartLen.BackgroundImage = null;
            this.seTrendChartLen.Name = "seTrendChartLen";
            this.seTrendChartLen.Properties.AccessibleDescription = null;
            this.seTrendChartLen.Properties.AccessibleName = null;
            this.seTrendChartLen.Properties.AutoHeight = ((bool)(resources.GetObject("seTrendChartLen.Properties.AutoHeight")));
            this.seTrendChartLen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTrendChartLen.Properties.Increment = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.seTrendChartLen.Properties.IsFloatValue = false;
            this.seTrendChartLen.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seTrendChartLen.Properties.Mask.AutoComplete")));
            this.seTrendChartLen.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seTrendChartLen.Properties.Mask.BeepOnError")));
            this.seTrendChartLen.Properties.Mask.EditMask = resources.GetString("seTrendChartLen.Properties.Mask.EditMask");
            this.seTrendChartLen.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seTrendChartLen.Properties.Mask.IgnoreMaskBlank")));
            this.seTrendChartLen.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seTrendChartLen.Properties.Mask.MaskType")));
            this.seTrendChartLen.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seTrendChartLen.Properties.Mask.PlaceHolder")));
            this.seTrendChartLen.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seTrendChartLen.Properties.Mask.SaveLiteral")));
            this.seTrendChartLen.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seTrendChartLen.Properties.Mask.ShowPlaceHolders")));
            this.seTrendChartLen.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seTrendChartLen.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seTrendChartLen.Properties.MaxValue = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.seTrendChartLen.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seTrendChartLen.Properties.NullValuePrompt = resources.GetString("seTrendChartLen.Properties.NullValuePrompt");
            this.seTrendChartLen.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seTrendChartLen.Properties.NullValuePromptShowForEmptyValue")));
            this.seTrendChartLen.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.seTrendChartLen_Spin);
            // 
            // seTrendAfter
            // 
            resources.ApplyResources(this.seTrendAfter, "seTrendAfter");
            this.seTrendAfter.BackgroundImage = null;
            this.seTrendAfter.Name = "seTrendAfter";
            this.seTrendAfter.Properties.AccessibleDescription = null;
            this.seTrendAfter.Properties.AccessibleName = null;
            this.seTrendAfter.Properties.AutoHeight = ((bool)(resources.GetObject("seTrendAfter.Properties.AutoHeight")));
            this.seTrendAfter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTrendAfter.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seTrendAfter.Properties.IsFloatValue = false;
            this.seTrendAfter.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seTrendAfter.Properties.Mask.AutoComplete")));
            this.seTrendAfter.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seTrendAfter.Properties.Mask.BeepOnError")));
            this.seTrendAfter.Properties.Mask.EditMask = resources.GetString("seTrendAfter.Properties.Mask.EditMask");
            this.seTrendAfter.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seTrendAfter.Properties.Mask.IgnoreMaskBlank")));
            this.seTrendAfter.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seTrendAfter.Properties.Mask.MaskType")));
            this.seTrendAfter.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seTrendAfter.Properties.Mask.PlaceHolder")));
            this.seTrendAfter.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seTrendAfter.Properties.Mask.SaveLiteral")));
            this.seTrendAfter.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seTrendAfter.Properties.Mask.ShowPlaceHolders")));
            this.seTrendAfter.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seTrendAfter.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seTrendAfter.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seTrendAfter.Properties.NullValuePrompt = resources.GetString("seTrendAfter.Properties.NullValuePrompt");
            this.seTrendAfter.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seTrendAfter.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // seTrendBefore
            // 
            resources.ApplyResources(this.seTrendBefore, "seTrendBefore");
            this.seTrendBefore.BackgroundImage = null;
            this.seTrendBefore.Name = "seTrendBefore";
            this.seTrendBefore.Properties.AccessibleDescription = null;
            this.seTrendBefore.Properties.AccessibleName = null;
            this.seTrendBefore.Properties.AutoHeight = ((bool)(resources.GetObject("seTrendBefore.Properties.AutoHeight")));
            this.seTrendBefore.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTrendBefore.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.seTrendBefore.Properties.IsFloatValue = false;
            this.seTrendBefore.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seTrendBefore.Properties.Mask.AutoComplete")));
            this.seTrendBefore.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seTrendBefore.Properties.Mask.BeepOnError")));
            this.seTrendBefore.Properties.Mask.EditMask = resources.GetString("seTrendBefore.Properties.Mask.EditMask");
            this.seTrendBefore.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seTrendBefore.Properties.Mask.IgnoreMaskBlank")));
            this.seTrendBefore.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seTrendBefore.Properties.Mask.MaskType")));
            this.seTrendBefore.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seTrendBefore.Properties.Mask.PlaceHolder")));
            this.seTrendBefore.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seTrendBefore.Properties.Mask.SaveLiteral")));
            this.seTrendBefore.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seTrendBefore.Properties.Mask.ShowPlaceHolders")));
            this.seTrendBefore.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seTrendBefore.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seTrendBefore.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.seTrendBefore.Properties.NullValuePrompt = resources.GetString("seTrendBefore.Properties.NullValuePrompt");
            this.seTrendBefore.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seTrendBefore.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // lblChartsPerPage
            // 
            this.lblChartsPerPage.AccessibleDescription = null;
            this.lblChartsPerPage.AccessibleName = null;
            resources.ApplyResources(this.lblChartsPerPage, "lblChartsPerPage");
            this.lblChartsPerPage.Appearance.DisabledImage = null;
            this.lblChartsPerPage.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("lblChartsPerPage.Appearance.GradientMode")));
            this.lblChartsPerPage.Appearance.HoverImage = null;
            this.lblChartsPerPage.Appearance.Image = null;
            this.lblChartsPerPage.Appearance.PressedImage = null;
            this.lblChartsPerPage.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblChartsPerPage.Name = "lblChartsPerPage";
            // 
            // cbChartsPerPage
            // 
            resources.ApplyResources(this.cbChartsPerPage, "cbChartsPerPage");
            this.cbChartsPerPage.BackgroundImage = null;
            this.cbChartsPerPage.Name = "cbChartsPerPage";
            this.cbChartsPerPage.Properties.AccessibleDescription = null;
            this.cbChartsPerPage.Properties.AccessibleName = null;
            this.cbChartsPerPage.Properties.AutoHeight = ((bool)(resources.GetObject("cbChartsPerPage.Properties.AutoHeight")));
            this.cbChartsPerPage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbChartsPerPage.Properties.Buttons"))))});
            this.cbChartsPerPage.Properties.Items.AddRange(new object[] {
            resources.GetString("cbChartsPerPage.Properties.Items"),
            resources.GetString("cbChartsPerPage.Properties.Items1"),
            resources.GetString("cbChartsPerPage.Properties.Items2"),
            resources.GetString("cbChartsPerPage.Properties.Items3")});
            this.cbChartsPerPage.Properties.NullValuePrompt = resources.GetString("cbChartsPerPage.Properties.NullValuePrompt");
            this.cbChartsPerPage.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbChartsPerPage.Properties.NullValuePromptShowForEmptyValue")));
            this.cbChartsPerPage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // panel
            // 
            this.panel.AccessibleDescription = null;
            this.panel.AccessibleName = null;
            resources.ApplyResources(this.panel, "panel");
            this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panel.Controls.Add(this.ldls);
            this.panel.Controls.Add(this.lblms);
            this.panel.Controls.Add(this.lblTrendSource);
            this.panel.Controls.Add(this.lblChartsPerPage);
            this.panel.Controls.Add(this.cbShow);
            this.panel.Controls.Add(this.cbChartsPerPage);
            this.panel.Controls.Add(this.cbTrendSource);
            this.panel.Controls.Add(this.lblTrend);
            this.panel.Controls.Add(this.lblShow);
            this.panel.Controls.Add(this.seOscilogramBefore);
            this.panel.Controls.Add(this.seTrendChartLen);
            this.panel.Controls.Add(this.seOscilogramAfter);
            this.panel.Controls.Add(this.seTrendAfter);
            this.panel.Controls.Add(this.seOscilogramChartLen);
            this.panel.Controls.Add(this.seTrendBefore);
            this.panel.Controls.Add(this.lblOscillogram);
            this.panel.Controls.Add(this.lblChartLen);
            this.panel.Controls.Add(this.lblBeforeEvent);
            this.panel.Controls.Add(this.lblAfterEvent);
            this.panel.Name = "panel";
            // 
            // ldls
            // 
            this.ldls.AccessibleDescription = null;
            this.ldls.AccessibleName = null;
            resources.ApplyResources(this.ldls, "ldls");
            this.ldls.Name = "ldls";
            // 
            // lblms
            // 
            this.lblms.AccessibleDescription = null;
            this.lblms.AccessibleName = null;
            resources.ApplyResources(this.lblms, "lblms");
            this.lblms.Name = "lblms";
            // 
            // lblOscillogram
            // 
            this.lblOscillogram.AccessibleDescription = null;
            this.lblOscillogram.AccessibleName = null;
            resources.ApplyResources(this.lblOscillogram, "lblOscillogram");
            this.lblOscillogram.Name = "lblOscillogram";
            // 
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.panel);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.cbShow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbTrendSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramBefore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seOscilogramChartLen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendChartLen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendAfter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTrendBefore.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChartsPerPage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cbShow;
        private DevExpress.XtraEditors.ComboBoxEdit cbTrendSource;
        private DevExpress.XtraEditors.LabelControl lblShow;
        private DevExpress.XtraEditors.LabelControl lblTrendSource;
        private DevExpress.XtraEditors.SpinEdit seOscilogramBefore;
        private DevExpress.XtraEditors.SpinEdit seOscilogramAfter;
        private DevExpress.XtraEditors.SpinEdit seOscilogramChartLen;
        private DevExpress.XtraEditors.LabelControl lblBeforeEvent;
        private DevExpress.XtraEditors.LabelControl lblAfterEvent;
        private DevExpress.XtraEditors.LabelControl lblChartLen;
        private DevExpress.XtraEditors.LabelControl lblTrend;
        private DevExpress.XtraEditors.SpinEdit seTrendChartLen;
        private DevExpress.XtraEditors.SpinEdit seTrendAfter;
        private DevExpress.XtraEditors.SpinEdit seTrendBefore;
        private DevExpress.XtraEditors.LabelControl lblChartsPerPage;
        private DevExpress.XtraEditors.ComboBoxEdit cbChartsPerPage;
        private DevExpress.XtraEditors.PanelControl panel;
        private DevExpress.XtraEditors.LabelControl lblOscillogram;
        private DevExpress.XtraEditors.LabelControl ldls;
        private DevExpress.XtraEditors.LabelControl lblms;
    }
}
