/*
 * A report settings page that edits a Setting through two check boxes, a data-source combo and a
 * grid of per-interval limits. RefreshUI pushes the held Setting into the controls, and
 * RefreshSetting copies the controls back into it. The setting getter runs RefreshSetting first,
 * so callers always receive the current UI state. LoadSetting builds a Setting from regKey and
 * assigns it through the setter, which triggers RefreshUI. The grid is bound straight to the
 * Limits array, so cell edits change the RVCLimit objects in place.
 */
using System;
using KMB.GUILib.TT.Reports;
using RVCReport.eplug.Resources;

namespace RVCReport.eplug
{
    public class SettingPanel : KMB.GUILib.TT.Reports.ReportPage
    {
        #region Свойства

        public override string caption
        {
            get
            {
                return Translation.RVC;
            }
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
                // A PageSetup that is not a Setting turns into null, and RefreshUI then does
                // nothing.
                set = value as Setting;
                RefreshUI();
            }
        }

        #endregion

        #region Поля

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckEdit chkSummary;
        private DevExpress.XtraEditors.CheckEdit chkDetails;
        private DevExpress.XtraGrid.GridControl gcLimits;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit riSpinEdit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridView gvLimits;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndLimits;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colInterval;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colStationary;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colMaximum;
        private DevExpress.XtraEditors.LabelControl lblDS;
        private DevExpress.XtraEditors.ComboBoxEdit cDataSource;

        /// <summary>
        /// Shared by RefreshSetting and RefreshUI. It stays null until the setter or RefreshSetting
        /// fills it.
        /// </summary>
        Setting set = null;

        #endregion

        #region Методы

        public override void RefreshSetting()
        {
            if (set == null)
            {
                // The defaults created here are overwritten at once by the control values below.
                set = new Setting();
            }
            set.Summary = chkSummary.Checked;
            set.Details = chkDetails.Checked;
            // SelectedIndex is -1 when nothing is selected. Setting.CheckAndFix turns such values
            // into 1.
            set.DataSource = cDataSource.SelectedIndex;
            // This reads back the same array that RefreshUI bound, now holding the grid's edits.
            set.Limits = gcLimits.DataSource as RVCLimit[];
        }

        public override void RefreshUI()
        {
            if (set == null)
                return;

            gcLimits.DataSource = set.Limits;
            chkSummary.Checked = set.Summary;
            chkDetails.Checked = set.Details;
            // The index is applied only when it is within the combo's items. Otherwise the
            // previous selection stays.
            if ((cDataSource.Properties.Items.Count > set.DataSource) && (set.DataSource >= 0))
                cDataSource.SelectedIndex = set.DataSource;
        }

        public override void LoadSetting()
        {
            setting = new Setting(regKey);
        }

        #endregion

        public SettingPanel()
        {
            InitializeComponent();
            // The caption is quoted and inserted into the translated tooltip text.
            colStationary.ToolTip = String.Format(Translation.IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable, "\"" + colStationary.Caption + "\"");
            colMaximum.ToolTip = String.Format(Translation.IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable, "\"" + colMaximum.Caption + "\"");
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            // The limits grid is enabled only while Details is checked. RefreshUI's assignment to
            // Checked also runs this whenever the value changes.
            gcLimits.Enabled = chkDetails.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The spin editor shared by both limit columns accepts integers only, up to 10000. The
        /// interval column is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            this.chkSummary = new DevExpress.XtraEditors.CheckEdit();
            this.chkDetails = new DevExpress.XtraEditors.CheckEdit();
            this.gcLimits = new DevExpress.XtraGrid.GridControl();
            this.gvLimits = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.bndLimits = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colInterval = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.colStationary = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.riSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.colMaximum = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.cDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblDS = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLimits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDataSource.Properties)).BeginInit();
            this.SuspendLayout();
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
            this.chkSummary.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkSummary.Properties.AutoHeight = ((bool)(resources.GetObject("chkSummary.Properties.AutoHeight")));
            this.chkSummary.Properties.Caption = resources.GetString("chkSummary.Properties.Caption");
            this.chkSummary.Properties.DisplayValueChecked = resources.GetString("chkSummary.Properties.DisplayValueChecked");
            this.chkSummary.Properties.DisplayValueGrayed = resources.GetString("chkSummary.Properties.DisplayValueGrayed");
            this.chkSummary.Properties.DisplayValueUnchecked = resources.GetString("chkSummary.Properties.DisplayValueUnchecked");
            this.chkSummary.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkSummary.Properties.GlyphAlignment")));
            this.chkSummary.Properties.UseParentBackground = true;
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
            this.chkDetails.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDetails.Properties.AutoHeight = ((bool)(resources.GetObject("chkDetails.Properties.AutoHeight")));
            this.chkDetails.Properties.Caption = resources.GetString("chkDetails.Properties.Caption");
            this.chkDetails.Properties.DisplayValueChecked = resources.GetString("chkDetails.Properties.DisplayValueChecked");
            this.chkDetails.Properties.DisplayValueGrayed = resources.GetString("chkDetails.Properties.DisplayValueGrayed");
            this.chkDetails.Properties.DisplayValueUnchecked = resources.GetString("chkDetails.Properties.DisplayValueUnchecked");
            this.chkDetails.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("chkDetails.Properties.GlyphAlignment")));
            this.chkDetails.Properties.UseParentBackground = true;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // gcLimits
            // 
            this.gcLimits.AccessibleDescription = null;
            this.gcLimits.AccessibleName = null;
            resources.ApplyResources(this.gcLimits, "gcLimits");
            this.gcLimits.BackgroundImage = null;
            this.gcLimits.EmbeddedNavigator.AccessibleDescription = null;
            this.gcLimits.EmbeddedNavigator.AccessibleName = null;
            this.gcLimits.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gcLimits.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.gcLimits.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gcLimits.EmbeddedNavigator.Anchor")));
            this.gcLimits.EmbeddedNavigator.BackgroundImage = null;
            this.gcLimits.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gcLimits.EmbeddedNavigator.BackgroundImageLayout")));
            this.gcLimits.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gcLimits.EmbeddedNavigator.ImeMode")));
            this.gcLimits.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gcLimits.EmbeddedNavigator.TextLocation")));
            this.gcLimits.EmbeddedNavigator.ToolTip = resources.GetString("gcLimits.EmbeddedNavigator.ToolTip");
            this.gcLimits.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gcLimits.EmbeddedNavigator.ToolTipIconType")));
            this.gcLimits.EmbeddedNavigator.ToolTipTitle = resources.GetString("gcLimits.EmbeddedNavigator.ToolTipTitle");
            this.gcLimits.Font = null;
            this.gcLimits.MainView = this.gvLimits;
            this.gcLimits.Name = "gcLimits";
            this.gcLimits.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riSpinEdit});
            this.gcLimits.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvLimits});
            // 
            // gvLimits
            // 
            this.gvLimits.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bndLimits});
            resources.ApplyResources(this.gvLimits, "gvLimits");
            this.gvLimits.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colInterval,
            this.colStationary,
            this.colMaximum});
            this.gvLimits.GridControl = this.gcLimits;
            this.gvLimits.Name = "gvLimits";
            this.gvLimits.OptionsBehavior.FocusLeaveOnTab = true;
            this.gvLimits.OptionsView.EnableAppearanceEvenRow = true;
            this.gvLimits.OptionsView.ShowGroupPanel = false;
            this.gvLimits.OptionsView.ShowIndicator = false;
            // 
            // bndLimits
            // 
            this.bndLimits.AppearanceHeader.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("bndLimits.AppearanceHeader.GradientMode")));
            this.bndLimits.AppearanceHeader.Image = null;
            this.bndLimits.AppearanceHeader.Options.UseTextOptions = true;
            this.bndLimits.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.bndLimits, "bndLimits");
            this.bndLimits.Columns.Add(this.colInterval);
            this.bndLimits.Columns.Add(this.colStationary);
            this.bndLimits.Columns.Add(this.colMaximum);
            // 
            // colInterval
            // 
            resources.ApplyResources(this.colInterval, "colInterval");
            this.colInterval.FieldName = "IntervalT";
            this.colInterval.Name = "colInterval";
            this.colInterval.OptionsColumn.AllowEdit = false;
            this.colInterval.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colInterval.OptionsColumn.AllowMove = false;
            this.colInterval.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colInterval.OptionsColumn.ReadOnly = true;
            this.colInterval.OptionsFilter.AllowFilter = false;
            // 
            // colStationary
            // 
            resources.ApplyResources(this.colStationary, "colStationary");
            this.colStationary.ColumnEdit = this.riSpinEdit;
            this.colStationary.FieldName = "StationaryT";
            this.colStationary.Name = "colStationary";
            this.colStationary.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colStationary.OptionsColumn.AllowMove = false;
            this.colStationary.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colStationary.OptionsFilter.AllowFilter = false;
            this.colStationary.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // riSpinEdit
            // 
            this.riSpinEdit.AccessibleDescription = null;
            this.riSpinEdit.AccessibleName = null;
            resources.ApplyResources(this.riSpinEdit, "riSpinEdit");
            this.riSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riSpinEdit.IsFloatValue = false;
            this.riSpinEdit.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("riSpinEdit.Mask.AutoComplete")));
            this.riSpinEdit.Mask.BeepOnError = ((bool)(resources.GetObject("riSpinEdit.Mask.BeepOnError")));
            this.riSpinEdit.Mask.EditMask = resources.GetString("riSpinEdit.Mask.EditMask");
            this.riSpinEdit.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("riSpinEdit.Mask.IgnoreMaskBlank")));
            this.riSpinEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("riSpinEdit.Mask.MaskType")));
            this.riSpinEdit.Mask.PlaceHolder = ((char)(resources.GetObject("riSpinEdit.Mask.PlaceHolder")));
            this.riSpinEdit.Mask.SaveLiteral = ((bool)(resources.GetObject("riSpinEdit.Mask.SaveLiteral")));
            this.riSpinEdit.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("riSpinEdit.Mask.ShowPlaceHolders")));
            this.riSpinEdit.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("riSpinEdit.Mask.UseMaskAsDisplayFormat")));
            this.riSpinEdit.MaxValue = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.riSpinEdit.Name = "riSpinEdit";
            // 
            // colMaximum
            // 
            resources.ApplyResources(this.colMaximum, "colMaximum");
            this.colMaximum.ColumnEdit = this.riSpinEdit;
            this.colMaximum.FieldName = "MaximumT";
            this.colMaximum.Name = "colMaximum";
            this.colMaximum.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colMaximum.OptionsColumn.AllowMove = false;
            this.colMaximum.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colMaximum.OptionsFilter.AllowFilter = false;
            this.colMaximum.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            // 
            // cDataSource
            // 
            resources.ApplyResources(this.cDataSource, "cDataSource");
            this.cDataSource.BackgroundImage = null;
            this.cDataSource.Name = "cDataSource";
            this.cDataSource.Properties.AccessibleDescription = null;
            this.cDataSource.Properties.AccessibleName = null;
            this.cDataSource.Properties.AutoHeight = ((bool)(resources.GetObject("cDataSource.Properties.AutoHeight")));
            this.cDataSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cDataSource.Properties.Buttons"))))});
            this.cDataSource.Properties.Items.AddRange(new object[] {
            resources.GetString("cDataSource.Properties.Items"),
            resources.GetString("cDataSource.Properties.Items1")});
            this.cDataSource.Properties.NullValuePrompt = null;
            this.cDataSource.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cDataSource.Properties.NullValuePromptShowForEmptyValue")));
            this.cDataSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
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
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.cDataSource);
            this.Controls.Add(this.lblDS);
            this.Controls.Add(this.gcLimits);
            this.Controls.Add(this.chkDetails);
            this.Controls.Add(this.chkSummary);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.chkSummary.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvLimits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDataSource.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
