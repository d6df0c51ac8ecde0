/*
 * A settings dialog for a histogram. It previews the chosen histogram type, class count and bar
 * type on three built-in sample series, and shows one banded grid row per quantity with range and
 * limit values to edit. The user can merge or split these rows and choose between the whole time
 * span and a sub-interval. The parameterless constructor builds the preview and restores the last
 * choices from the registry under the "Histogram" key; the second constructor chains to it and
 * fills the grid. OK packs the control values into Setting, writes them back and closes. The grid
 * edits the caller's Props list in place.
 */
namespace Histogram
{
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Filtering;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Accessibility;
    using DevExpress.XtraGrid.Blending;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.FilterEditor;
    using DevExpress.XtraGrid.Frames;
    using DevExpress.XtraGrid.Menu;
    using DevExpress.XtraGrid.Printing;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Base.Drawing;
    using DevExpress.XtraGrid.Views.Base.Handler;
    using DevExpress.XtraGrid.Views.Base.ViewInfo;
    using DevExpress.XtraGrid.Views.BandedGrid;
    using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
    using DevExpress.XtraGrid.Views.BandedGrid.Handler;
    using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
    using DevExpress.XtraGrid.Views.Card;
    using DevExpress.XtraGrid.Views.Card.Drawing;
    using DevExpress.XtraGrid.Views.Card.Handler;
    using DevExpress.XtraGrid.Views.Card.ViewInfo;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.Drawing;
    using DevExpress.XtraGrid.Views.Grid.Handler;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraGrid.Views.Printing;
    using KMB;
    using KMB.GUILib;
    using KMB.Lib;
    using KMB.Types;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ZedGraph;

    /// <summary>
    /// Enthält Einstellungen für das <see cref="HistogramForm"/>.
    /// </summary>
    public class HistogramSettingForm : XtraForm
    {
        private IContainer components;
        private SimpleButton OKBtn;
        private SimpleButton CancelBtn;
        private GridControl gridControl1;
        private SpinEdit spinEdit1;
        private LabelControl labelControl1;
        private HistogramGraph histogram1;
        private LabelControl labelControl2;
        private RadioGroup radioGroup2;
        private SplitContainerControl splitContainerControl1;
        private LabelControl labelControl4;
        private RadioGroup TimeIntervalRG;
        private LabelControl selIntervalLbl;
        private BandedGridView bandedGridView1;
        private BandedGridColumn QuantityCol;
        private BandedGridColumn UnitCol;
        private BandedGridColumn MinimumCol;
        private BandedGridColumn MaximumCol;
        private BandedGridColumn colUseLimits;
        private BandedGridColumn colMin;
        private BandedGridColumn colMax;
        private BandedGridColumn colAuto;
        private CheckEdit chkZoomLimits;
        private GridBand bndA;
        private GridBand bndRange;
        private GridBand bndLimits;
        private CheckEdit chkGroup;
        private ButtonEdit btns;
        private ComboBoxEdit cbBarT;
        private LabelControl labelControl3;
        /// <summary>
        /// Three sample series drawn in the preview, so the dialog shows a histogram without
        /// needing measured data.
        /// </summary>
        private float[][] Data;
        /// <summary>
        /// Alle Einstellungen.
        /// </summary>
        public HistogramSetting Setting;
        /// <summary>
        /// Full time span of the record; when null, the interval chooser is never opened.
        /// </summary>
        private DateRange TimeLimits;
        /// <summary>
        /// Chosen sub-interval in UTC, or null for the whole span; OK sets it to null when the
        /// first time option is active.
        /// </summary>
        private DateRange SelInterval;
        /// <summary>
        /// The rows as they were passed in, grouped; used to rebuild the grouped view when grouping
        /// is switched back on.
        /// </summary>
        private List<HistProps> groupedList;
        /// <summary>
        /// Snapshot of each grouped row's PropsI, index-aligned with groupedList, because merges
        /// and splits change those lists.
        /// </summary>
        private List<List<PropertyDInfo>> groupedEntries;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">"true", wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls "false".</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HistogramSettingForm));
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            this.splitContainerControl1 = new SplitContainerControl();
            this.gridControl1 = new GridControl();
            this.bandedGridView1 = new BandedGridView();
            this.bndA = new GridBand();
            this.QuantityCol = new BandedGridColumn();
            this.UnitCol = new BandedGridColumn();
            this.bndRange = new GridBand();
            this.colAuto = new BandedGridColumn();
            this.MinimumCol = new BandedGridColumn();
            this.MaximumCol = new BandedGridColumn();
            this.bndLimits = new GridBand();
            this.colUseLimits = new BandedGridColumn();
            this.colMin = new BandedGridColumn();
            this.colMax = new BandedGridColumn();
            this.btns = new ButtonEdit();
            this.radioGroup2 = new RadioGroup();
            this.histogram1 = new HistogramGraph();
            this.labelControl2 = new LabelControl();
            this.OKBtn = new SimpleButton();
            this.CancelBtn = new SimpleButton();
            this.spinEdit1 = new SpinEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.TimeIntervalRG = new RadioGroup();
            this.selIntervalLbl = new LabelControl();
            this.chkZoomLimits = new CheckEdit();
            this.chkGroup = new CheckEdit();
            this.cbBarT = new ComboBoxEdit();
            this.labelControl3 = new LabelControl();
            ((ISupportInitialize) this.splitContainerControl1).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((ISupportInitialize) this.gridControl1).BeginInit();
            ((ISupportInitialize) this.bandedGridView1).BeginInit();
            ((ISupportInitialize) this.btns.Properties).BeginInit();
            ((ISupportInitialize) this.radioGroup2.Properties).BeginInit();
            ((ISupportInitialize) this.spinEdit1.Properties).BeginInit();
            ((ISupportInitialize) this.TimeIntervalRG.Properties).BeginInit();
            ((ISupportInitialize) this.chkZoomLimits.Properties).BeginInit();
            ((ISupportInitialize) this.chkGroup.Properties).BeginInit();
            ((ISupportInitialize) this.cbBarT.Properties).BeginInit();
            base.SuspendLayout();
            this.splitContainerControl1.AccessibleDescription = null;
            this.splitContainerControl1.AccessibleName = null;
            resources.ApplyResources(this.splitContainerControl1, "splitContainerControl1");
            this.splitContainerControl1.FixedPanel = SplitFixedPanel.Panel2;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Name = "splitContainerControl1";
            resources.ApplyResources(this.splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            this.splitContainerControl1.Panel1.Controls.Add(this.gridControl1);
            this.splitContainerControl1.Panel1.Controls.Add(this.btns);
            resources.ApplyResources(this.splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            this.splitContainerControl1.Panel2.Controls.Add(this.radioGroup2);
            this.splitContainerControl1.Panel2.Controls.Add(this.histogram1);
            this.splitContainerControl1.Panel2.Controls.Add(this.labelControl2);
            this.splitContainerControl1.SplitterPosition = 172;
            this.gridControl1.AccessibleDescription = null;
            this.gridControl1.AccessibleName = null;
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.BackgroundImage = null;
            this.gridControl1.EmbeddedNavigator.AccessibleDescription = null;
            this.gridControl1.EmbeddedNavigator.AccessibleName = null;
            this.gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip = (DefaultBoolean) resources.GetObject("gridControl1.EmbeddedNavigator.AllowHtmlTextInToolTip");
            this.gridControl1.EmbeddedNavigator.Anchor = (AnchorStyles) resources.GetObject("gridControl1.EmbeddedNavigator.Anchor");
            this.gridControl1.EmbeddedNavigator.BackgroundImage = null;
            this.gridControl1.EmbeddedNavigator.BackgroundImageLayout = (ImageLayout) resources.GetObject("gridControl1.EmbeddedNavigator.BackgroundImageLayout");
            this.gridControl1.EmbeddedNavigator.ImeMode = (ImeMode) resources.GetObject("gridControl1.EmbeddedNavigator.ImeMode");
            this.gridControl1.EmbeddedNavigator.TextLocation = (NavigatorButtonsTextLocation) resources.GetObject("gridControl1.EmbeddedNavigator.TextLocation");
            this.gridControl1.EmbeddedNavigator.ToolTip = resources.GetString("gridControl1.EmbeddedNavigator.ToolTip");
            this.gridControl1.EmbeddedNavigator.ToolTipIconType = (ToolTipIconType) resources.GetObject("gridControl1.EmbeddedNavigator.ToolTipIconType");
            this.gridControl1.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridControl1.EmbeddedNavigator.ToolTipTitle");
            this.gridControl1.Font = null;
            this.gridControl1.MainView = this.bandedGridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new BaseView[] { this.bandedGridView1 });
            this.bandedGridView1.Bands.AddRange(new GridBand[] { this.bndA, this.bndRange, this.bndLimits });
            resources.ApplyResources(this.bandedGridView1, "bandedGridView1");
            this.bandedGridView1.Columns.AddRange(new BandedGridColumn[] { this.QuantityCol, this.UnitCol, this.MinimumCol, this.MaximumCol, this.colMin, this.colMax, this.colUseLimits, this.colAuto });
            this.bandedGridView1.GridControl = this.gridControl1;
            this.bandedGridView1.Name = "bandedGridView1";
            this.bandedGridView1.OptionsSelection.EnableAppearanceHideSelection = false;
            this.bandedGridView1.OptionsSelection.MultiSelect = true;
            this.bandedGridView1.OptionsView.EnableAppearanceEvenRow = true;
            this.bandedGridView1.OptionsView.ShowGroupPanel = false;
            this.bandedGridView1.SelectionChanged += new SelectionChangedEventHandler(this.bandedGridView1_SelectionChanged);
            this.bandedGridView1.CellValueChanging += new CellValueChangedEventHandler(this.bandedGridView1_CellValueChanging);
            this.bandedGridView1.RowCellStyle += new RowCellStyleEventHandler(this.bandedGridView1_RowCellStyle);
            this.bandedGridView1.ShowingEditor += new CancelEventHandler(this.bandedGridView1_ShowingEditor);
            resources.ApplyResources(this.bndA, "bndA");
            this.bndA.Columns.Add(this.QuantityCol);
            this.bndA.Columns.Add(this.UnitCol);
            resources.ApplyResources(this.QuantityCol, "QuantityCol");
            this.QuantityCol.FieldName = "Name";
            this.QuantityCol.Name = "QuantityCol";
            this.QuantityCol.OptionsColumn.AllowEdit = false;
            this.QuantityCol.OptionsColumn.ReadOnly = true;
            this.QuantityCol.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.UnitCol, "UnitCol");
            this.UnitCol.FieldName = "Unit";
            this.UnitCol.Name = "UnitCol";
            this.UnitCol.OptionsColumn.AllowEdit = false;
            this.UnitCol.OptionsColumn.ReadOnly = true;
            this.UnitCol.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.bndRange, "bndRange");
            this.bndRange.Columns.Add(this.colAuto);
            this.bndRange.Columns.Add(this.MinimumCol);
            this.bndRange.Columns.Add(this.MaximumCol);
            resources.ApplyResources(this.colAuto, "colAuto");
            this.colAuto.FieldName = "Auto";
            this.colAuto.Name = "colAuto";
            resources.ApplyResources(this.MinimumCol, "MinimumCol");
            this.MinimumCol.FieldName = "Min";
            this.MinimumCol.Name = "MinimumCol";
            this.MinimumCol.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.MaximumCol, "MaximumCol");
            this.MaximumCol.FieldName = "Max";
            this.MaximumCol.Name = "MaximumCol";
            this.MaximumCol.OptionsFilter.AllowFilter = false;
            resources.ApplyResources(this.bndLimits, "bndLimits");
            this.bndLimits.Columns.Add(this.colUseLimits);
            this.bndLimits.Columns.Add(this.colMin);
            this.bndLimits.Columns.Add(this.colMax);
            resources.ApplyResources(this.colUseLimits, "colUseLimits");
            this.colUseLimits.FieldName = "UseLimits";
            this.colUseLimits.Name = "colUseLimits";
            resources.ApplyResources(this.colMin, "colMin");
            this.colMin.FieldName = "MinLimit";
            this.colMin.Name = "colMin";
            resources.ApplyResources(this.colMax, "colMax");
            this.colMax.FieldName = "MaxLimit";
            this.colMax.Name = "colMax";
            resources.ApplyResources(this.btns, "btns");
            this.btns.BackgroundImage = null;
            this.btns.EditValue = null;
            this.btns.Name = "btns";
            this.btns.Properties.AccessibleDescription = null;
            this.btns.Properties.AccessibleName = null;
            this.btns.Properties.AutoHeight = (bool) resources.GetObject("btns.Properties.AutoHeight");
            this.btns.Properties.BorderStyle = BorderStyles.NoBorder;
            resources.ApplyResources(serializableAppearanceObject1, "serializableAppearanceObject1");
            serializableAppearanceObject1.Image = null;
            resources.ApplyResources(serializableAppearanceObject2, "serializableAppearanceObject2");
            serializableAppearanceObject2.Image = null;
            this.btns.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) resources.GetObject("btns.Properties.Buttons"), resources.GetString("btns.Properties.Buttons1"), (int) resources.GetObject("btns.Properties.Buttons2"), (bool) resources.GetObject("btns.Properties.Buttons3"), (bool) resources.GetObject("btns.Properties.Buttons4"), (bool) resources.GetObject("btns.Properties.Buttons5"), (ImageLocation) resources.GetObject("btns.Properties.Buttons6"), null, new KeyShortcut(Keys.None), serializableAppearanceObject1, resources.GetString("btns.Properties.Buttons7"), null, null, (bool) resources.GetObject("btns.Properties.Buttons8")), new EditorButton((ButtonPredefines) resources.GetObject("btns.Properties.Buttons9"), resources.GetString("btns.Properties.Buttons10"), (int) resources.GetObject("btns.Properties.Buttons11"), (bool) resources.GetObject("btns.Properties.Buttons12"), (bool) resources.GetObject("btns.Properties.Buttons13"), (bool) resources.GetObject("btns.Properties.Buttons14"), (ImageLocation) resources.GetObject("btns.Properties.Buttons15"), null, new KeyShortcut(Keys.None), serializableAppearanceObject2, resources.GetString("btns.Properties.Buttons16"), null, null, (bool) resources.GetObject("btns.Properties.Buttons17")) });
            this.btns.Properties.Mask.AutoComplete = (AutoCompleteType) resources.GetObject("btns.Properties.Mask.AutoComplete");
            this.btns.Properties.Mask.BeepOnError = (bool) resources.GetObject("btns.Properties.Mask.BeepOnError");
            this.btns.Properties.Mask.EditMask = resources.GetString("btns.Properties.Mask.EditMask");
            this.btns.Properties.Mask.IgnoreMaskBlank = (bool) resources.GetObject("btns.Properties.Mask.IgnoreMaskBlank");
            this.btns.Properties.Mask.MaskType = (MaskType) resources.GetObject("btns.Properties.Mask.MaskType");
            this.btns.Properties.Mask.PlaceHolder = (char) resources.GetObject("btns.Properties.Mask.PlaceHolder");
            this.btns.Properties.Mask.SaveLiteral = (bool) resources.GetObject("btns.Properties.Mask.SaveLiteral");
            this.btns.Properties.Mask.ShowPlaceHolders = (bool) resources.GetObject("btns.Properties.Mask.ShowPlaceHolders");
            this.btns.Properties.Mask.UseMaskAsDisplayFormat = (bool) resources.GetObject("btns.Properties.Mask.UseMaskAsDisplayFormat");
            this.btns.Properties.NullValuePrompt = resources.GetString("btns.Properties.NullValuePrompt");
            this.btns.Properties.NullValuePromptShowForEmptyValue = (bool) resources.GetObject("btns.Properties.NullValuePromptShowForEmptyValue");
            this.btns.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.btns.Properties.ButtonClick += new ButtonPressedEventHandler(this.btns_Properties_ButtonClick);
            resources.ApplyResources(this.radioGroup2, "radioGroup2");
            this.radioGroup2.BackgroundImage = null;
            this.radioGroup2.Name = "radioGroup2";
            this.radioGroup2.Properties.AccessibleDescription = null;
            this.radioGroup2.Properties.AccessibleName = null;
            this.radioGroup2.Properties.Columns = 3;
            this.radioGroup2.Properties.Items.AddRange(new RadioGroupItem[] { new RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items"), resources.GetString("radioGroup2.Properties.Items1")), new RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items2"), resources.GetString("radioGroup2.Properties.Items3")), new RadioGroupItem(resources.GetObject("radioGroup2.Properties.Items4"), resources.GetString("radioGroup2.Properties.Items5")) });
            this.radioGroup2.EditValueChanged += new EventHandler(this.radioGroup2_EditValueChanged);
            this.histogram1.AccessibleDescription = null;
            this.histogram1.AccessibleName = null;
            resources.ApplyResources(this.histogram1, "histogram1");
            this.histogram1.BackgroundImage = null;
            this.histogram1.Font = null;
            this.histogram1.IsAutoScrollRange = true;
            this.histogram1.IsEnableHPan = false;
            this.histogram1.IsEnableHZoom = false;
            this.histogram1.IsEnableVPan = false;
            this.histogram1.IsEnableVZoom = false;
            this.histogram1.IsEnableWheelZoom = false;
            this.histogram1.IsShowPointValues = true;
            this.histogram1.IsShowVScrollBar = true;
            this.histogram1.IsZoomOnMouseCenter = true;
            this.histogram1.Name = "histogram1";
            this.histogram1.ScrollGrace = 0.0;
            this.histogram1.ScrollMaxX = 0.0;
            this.histogram1.ScrollMaxY = 0.0;
            this.histogram1.ScrollMaxY2 = 0.0;
            this.histogram1.ScrollMinX = 0.0;
            this.histogram1.ScrollMinY = 0.0;
            this.histogram1.ScrollMinY2 = 0.0;
            this.labelControl2.AccessibleDescription = null;
            this.labelControl2.AccessibleName = null;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.DisabledImage = null;
            this.labelControl2.Appearance.Font = (Font) resources.GetObject("labelControl2.Appearance.Font");
            this.labelControl2.Appearance.GradientMode = (LinearGradientMode) resources.GetObject("labelControl2.Appearance.GradientMode");
            this.labelControl2.Appearance.HoverImage = null;
            this.labelControl2.Appearance.Image = null;
            this.labelControl2.Appearance.PressedImage = null;
            this.labelControl2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl2.Name = "labelControl2";
            this.OKBtn.AccessibleDescription = null;
            this.OKBtn.AccessibleName = null;
            resources.ApplyResources(this.OKBtn, "OKBtn");
            this.OKBtn.BackgroundImage = null;
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Click += new EventHandler(this.OKBtn_Click);
            this.CancelBtn.AccessibleDescription = null;
            this.CancelBtn.AccessibleName = null;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.BackgroundImage = null;
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelBtn.Name = "CancelBtn";
            resources.ApplyResources(this.spinEdit1, "spinEdit1");
            this.spinEdit1.BackgroundImage = null;
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.AccessibleDescription = null;
            this.spinEdit1.Properties.AccessibleName = null;
            this.spinEdit1.Properties.AutoHeight = (bool) resources.GetObject("spinEdit1.Properties.AutoHeight");
            this.spinEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.spinEdit1.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.AutoComplete = (AutoCompleteType) resources.GetObject("spinEdit1.Properties.Mask.AutoComplete");
            this.spinEdit1.Properties.Mask.BeepOnError = (bool) resources.GetObject("spinEdit1.Properties.Mask.BeepOnError");
            this.spinEdit1.Properties.Mask.EditMask = resources.GetString("spinEdit1.Properties.Mask.EditMask");
            this.spinEdit1.Properties.Mask.IgnoreMaskBlank = (bool) resources.GetObject("spinEdit1.Properties.Mask.IgnoreMaskBlank");
            this.spinEdit1.Properties.Mask.MaskType = (MaskType) resources.GetObject("spinEdit1.Properties.Mask.MaskType");
            this.spinEdit1.Properties.Mask.PlaceHolder = (char) resources.GetObject("spinEdit1.Properties.Mask.PlaceHolder");
            this.spinEdit1.Properties.Mask.SaveLiteral = (bool) resources.GetObject("spinEdit1.Properties.Mask.SaveLiteral");
            this.spinEdit1.Properties.Mask.ShowPlaceHolders = (bool) resources.GetObject("spinEdit1.Properties.Mask.ShowPlaceHolders");
            this.spinEdit1.Properties.Mask.UseMaskAsDisplayFormat = (bool) resources.GetObject("spinEdit1.Properties.Mask.UseMaskAsDisplayFormat");
            this.spinEdit1.Properties.MaxValue = 100M;
            this.spinEdit1.Properties.MinValue = 5M;
            this.spinEdit1.Properties.NullValuePrompt = resources.GetString("spinEdit1.Properties.NullValuePrompt");
            this.spinEdit1.Properties.NullValuePromptShowForEmptyValue = (bool) resources.GetObject("spinEdit1.Properties.NullValuePromptShowForEmptyValue");
            this.spinEdit1.ValueChanged += new EventHandler(this.radioGroup2_EditValueChanged);
            this.labelControl1.AccessibleDescription = null;
            this.labelControl1.AccessibleName = null;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.DisabledImage = null;
            this.labelControl1.Appearance.Font = (Font) resources.GetObject("labelControl1.Appearance.Font");
            this.labelControl1.Appearance.GradientMode = (LinearGradientMode) resources.GetObject("labelControl1.Appearance.GradientMode");
            this.labelControl1.Appearance.HoverImage = null;
            this.labelControl1.Appearance.Image = null;
            this.labelControl1.Appearance.PressedImage = null;
            this.labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl1.Name = "labelControl1";
            this.labelControl4.AccessibleDescription = null;
            this.labelControl4.AccessibleName = null;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Appearance.DisabledImage = null;
            this.labelControl4.Appearance.Font = (Font) resources.GetObject("labelControl4.Appearance.Font");
            this.labelControl4.Appearance.GradientMode = (LinearGradientMode) resources.GetObject("labelControl4.Appearance.GradientMode");
            this.labelControl4.Appearance.HoverImage = null;
            this.labelControl4.Appearance.Image = null;
            this.labelControl4.Appearance.PressedImage = null;
            this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl4.Name = "labelControl4";
            resources.ApplyResources(this.TimeIntervalRG, "TimeIntervalRG");
            this.TimeIntervalRG.BackgroundImage = null;
            this.TimeIntervalRG.Name = "TimeIntervalRG";
            this.TimeIntervalRG.Properties.AccessibleDescription = null;
            this.TimeIntervalRG.Properties.AccessibleName = null;
            this.TimeIntervalRG.Properties.Columns = 2;
            this.TimeIntervalRG.Properties.Items.AddRange(new RadioGroupItem[] { new RadioGroupItem(resources.GetObject("TimeIntervalRG.Properties.Items"), resources.GetString("TimeIntervalRG.Properties.Items1")), new RadioGroupItem(resources.GetObject("TimeIntervalRG.Properties.Items2"), resources.GetString("TimeIntervalRG.Properties.Items3")) });
            this.TimeIntervalRG.MouseDown += new MouseEventHandler(this.TimeIntervalRG_MouseDown);
            this.selIntervalLbl.AccessibleDescription = null;
            this.selIntervalLbl.AccessibleName = null;
            resources.ApplyResources(this.selIntervalLbl, "selIntervalLbl");
            this.selIntervalLbl.Appearance.DisabledImage = null;
            this.selIntervalLbl.Appearance.Font = (Font) resources.GetObject("selIntervalLbl.Appearance.Font");
            this.selIntervalLbl.Appearance.GradientMode = (LinearGradientMode) resources.GetObject("selIntervalLbl.Appearance.GradientMode");
            this.selIntervalLbl.Appearance.HoverImage = null;
            this.selIntervalLbl.Appearance.Image = null;
            this.selIntervalLbl.Appearance.PressedImage = null;
            this.selIntervalLbl.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.selIntervalLbl.Name = "selIntervalLbl";
            resources.ApplyResources(this.chkZoomLimits, "chkZoomLimits");
            this.chkZoomLimits.BackgroundImage = null;
            this.chkZoomLimits.Name = "chkZoomLimits";
            this.chkZoomLimits.Properties.AccessibleDescription = null;
            this.chkZoomLimits.Properties.AccessibleName = null;
            this.chkZoomLimits.Properties.AutoHeight = (bool) resources.GetObject("chkZoomLimits.Properties.AutoHeight");
            this.chkZoomLimits.Properties.Caption = resources.GetString("chkZoomLimits.Properties.Caption");
            this.chkZoomLimits.Properties.DisplayValueChecked = resources.GetString("chkZoomLimits.Properties.DisplayValueChecked");
            this.chkZoomLimits.Properties.DisplayValueGrayed = resources.GetString("chkZoomLimits.Properties.DisplayValueGrayed");
            this.chkZoomLimits.Properties.DisplayValueUnchecked = resources.GetString("chkZoomLimits.Properties.DisplayValueUnchecked");
            resources.ApplyResources(this.chkGroup, "chkGroup");
            this.chkGroup.BackgroundImage = null;
            this.chkGroup.Name = "chkGroup";
            this.chkGroup.Properties.AccessibleDescription = null;
            this.chkGroup.Properties.AccessibleName = null;
            this.chkGroup.Properties.AutoHeight = (bool) resources.GetObject("chkGroup.Properties.AutoHeight");
            this.chkGroup.Properties.Caption = resources.GetString("chkGroup.Properties.Caption");
            this.chkGroup.Properties.DisplayValueChecked = resources.GetString("chkGroup.Properties.DisplayValueChecked");
            this.chkGroup.Properties.DisplayValueGrayed = resources.GetString("chkGroup.Properties.DisplayValueGrayed");
            this.chkGroup.Properties.DisplayValueUnchecked = resources.GetString("chkGroup.Properties.DisplayValueUnchecked");
            this.chkGroup.CheckedChanged += new EventHandler(this.chkGroup_CheckedChanged);
            resources.ApplyResources(this.cbBarT, "cbBarT");
            this.cbBarT.BackgroundImage = null;
            this.cbBarT.Name = "cbBarT";
            this.cbBarT.Properties.AccessibleDescription = null;
            this.cbBarT.Properties.AccessibleName = null;
            this.cbBarT.Properties.AutoHeight = (bool) resources.GetObject("cbBarT.Properties.AutoHeight");
            this.cbBarT.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines) resources.GetObject("cbBarT.Properties.Buttons")) });
            this.cbBarT.Properties.Items.AddRange(new object[] { resources.GetString("cbBarT.Properties.Items"), resources.GetString("cbBarT.Properties.Items1"), resources.GetString("cbBarT.Properties.Items2"), resources.GetString("cbBarT.Properties.Items3") });
            this.cbBarT.Properties.NullValuePrompt = resources.GetString("cbBarT.Properties.NullValuePrompt");
            this.cbBarT.Properties.NullValuePromptShowForEmptyValue = (bool) resources.GetObject("cbBarT.Properties.NullValuePromptShowForEmptyValue");
            this.cbBarT.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbBarT.SelectedIndexChanged += new EventHandler(this.radioGroup2_EditValueChanged);
            this.labelControl3.AccessibleDescription = null;
            this.labelControl3.AccessibleName = null;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.DisabledImage = null;
            this.labelControl3.Appearance.Font = (Font) resources.GetObject("labelControl3.Appearance.Font");
            this.labelControl3.Appearance.GradientMode = (LinearGradientMode) resources.GetObject("labelControl3.Appearance.GradientMode");
            this.labelControl3.Appearance.HoverImage = null;
            this.labelControl3.Appearance.Image = null;
            this.labelControl3.Appearance.PressedImage = null;
            this.labelControl3.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.labelControl3.Name = "labelControl3";
            this.AcceptButton = this.OKBtn;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.CancelBtn;
            base.Controls.Add(this.labelControl3);
            base.Controls.Add(this.cbBarT);
            base.Controls.Add(this.selIntervalLbl);
            base.Controls.Add(this.chkGroup);
            base.Controls.Add(this.chkZoomLimits);
            base.Controls.Add(this.TimeIntervalRG);
            base.Controls.Add(this.labelControl4);
            base.Controls.Add(this.splitContainerControl1);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.spinEdit1);
            base.Controls.Add(this.CancelBtn);
            base.Controls.Add(this.OKBtn);
            base.Icon = null;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "HistogramSettingForm";
            base.ShowIcon = false;
            ((ISupportInitialize) this.splitContainerControl1).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((ISupportInitialize) this.gridControl1).EndInit();
            ((ISupportInitialize) this.bandedGridView1).EndInit();
            ((ISupportInitialize) this.btns.Properties).EndInit();
            ((ISupportInitialize) this.radioGroup2.Properties).EndInit();
            ((ISupportInitialize) this.spinEdit1.Properties).EndInit();
            ((ISupportInitialize) this.TimeIntervalRG.Properties).EndInit();
            ((ISupportInitialize) this.chkZoomLimits.Properties).EndInit();
            ((ISupportInitialize) this.chkGroup.Properties).EndInit();
            ((ISupportInitialize) this.cbBarT.Properties).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
        /// <summary>
        /// Erstellt ein neues <see cref="HistogramSettingForm"/>.
        /// </summary>
        public HistogramSettingForm()
        {
            this.InitializeComponent();
            // Starts as Cancel so that closing by any means other than OK reports Cancel.
            base.DialogResult = DialogResult.Cancel;
            this.histogram1.GraphPane.XAxis.Title.IsVisible = false;
            this.histogram1.GraphPane.Y2Axis.Title.IsVisible = false;
            // Data must exist before the stored settings are applied below, because the change
            // handlers of radioGroup2, spinEdit1 and cbBarT call RefreshHistogram, which reads
            // Data.
            this.CreateData();
            TextObj item = new TextObj(Histogram.Resources.Translation.Sample, 0.5, 0.5, CoordType.ChartFraction);
            item.FontSpec.Size = 20f;
            this.histogram1.GraphPane.GraphObjList.Add(item);
            // Stored values outside the range a control accepts are ignored and the designer
            // default is kept; the type must be 0 to 2, the bar type 0 to 3, and the count must
            // lie within the spin edit's 5 to 100.
            int stored = RegENVIS.Read("Histogram", "Type", 1);
            if ((stored >= 0) && (stored <= 2))
            {
                this.radioGroup2.SelectedIndex = stored;
            }
            stored = RegENVIS.Read("Histogram", "Count", 10);
            if ((stored >= this.spinEdit1.Properties.MinValue) && (stored <= this.spinEdit1.Properties.MaxValue))
            {
                this.spinEdit1.Value = stored;
            }
            this.chkZoomLimits.Checked = RegENVIS.Read("Histogram", "ZoomLimits", 0) == 1;
            stored = RegENVIS.Read("Histogram", "BarType", 1);
            if ((stored >= 0) && (stored <= 3))
            {
                this.cbBarT.SelectedIndex = stored;
            }
            // Draws the preview once more with the final control values, even if none of the
            // stored values changed a control.
            this.RefreshHistogram();
            // Semi-transparent black, so selected and focused rows are darkened while their own
            // cell colours, such as the grey from RowCellStyle, stay visible.
            this.bandedGridView1.Appearance.SelectedRow.BackColor = Color.FromArgb(60, 0, 0, 0);
            this.bandedGridView1.Appearance.FocusedRow.BackColor = Color.FromArgb(90, 0, 0, 0);
        }

        private void CreateData()
        {
            // Each series has 1001 values, from center - 1.5*x² up to center + 1.5*x² for x from
            // -5 to 5 in steps of 0.01. For the first series (center 220) that runs from 182.5 to
            // 257.5. Because x² grows slowly near 0, the values crowd around the center and the
            // histogram shows a peak there.
            this.Data = new float[3][];
            for (int a = 0; a < 3; a++)
            {
                float center = 220 + (a * 10);
                float[] values = new float[0x3e9];
                this.Data[a] = values;
                for (int i = 0; i < 500; i++)
                {
                    // Example: i = 0 gives x = -5 and 220 - 37.5 = 182.5; i = 499 gives x = -0.01,
                    // just below the center.
                    float x = (i - 500) / 100f;
                    values[i] = center - ((x * x) * 1.5f);
                }
                for (int j = 500; j < 0x3e9; j++)
                {
                    float x = (j - 500) / 100f;
                    // Example: j = 500 gives exactly the center; j = 1000 gives x = 5 and center +
                    // 37.5.
                    values[j] = center + ((x * x) * 1.5f);
                }
            }
        }

        private void RefreshHistogram()
        {
            // The radio items' values must be bytes for this cast to succeed.
            this.histogram1.Type = (byte) this.radioGroup2.EditValue;
            // Resets the min/max, then feeds in every sample value before the classes are set up,
            // so the graph knows the full data range.
            this.histogram1.InitMinMax();
            this.histogram1.SetBarType(this.cbBarT.SelectedIndex);
            this.histogram1.RefreshBarType();
            foreach (float[] values in this.Data)
            {
                foreach (float value in values)
                {
                    this.histogram1.AddToMinMax(value);
                }
            }
            // The classes always span 200 to 260, whatever min/max was found, and their count
            // comes from the spin edit. Series 0 to 2 are then counted into them.
            this.histogram1.InitCategories(200f, 260f, (int) this.spinEdit1.Value);
            for (int series = 0; series < 3; series++)
            {
                foreach (float value in this.Data[series])
                {
                    this.histogram1.AddToCat(series, value);
                }
            }
            this.histogram1.RefreshData(-1);
        }

        /// <summary>
        /// Erstellt ein neues <see cref="HistogramSettingForm"/>.
        /// </summary>
        public HistogramSettingForm(ENVIS.Model.SmpMeasNameDB Record, List<HistProps> Props, DateRange TimeLimits, DateRange SelInterval) : this()
        {
            // Copies the list, not the HistProps objects, so groupedList keeps the original rows
            // and their order even after the grid list is cleared or reordered.
            this.groupedList = new List<HistProps>(Props);
            this.groupedEntries = new List<List<PropertyDInfo>>();
            foreach (HistProps props in Props)
            {
                // Snapshots each row's entries, because merging appends to PropsI and would
                // otherwise lose the original grouping.
                this.groupedEntries.Add(new List<PropertyDInfo>(props.PropsI));
            }
            // Binds the caller's own list; the grouping and merge/split handlers change this list
            // in place.
            this.gridControl1.DataSource = Props;
            this.TimeLimits = TimeLimits;
            this.SelInterval = SelInterval;
            this.selIntervalLbl.Text = (SelInterval == null) ? "" : SelInterval.ToString("F", true);
            // True marks the whole span (no interval) and false a sub-interval, matching how
            // OKBtn_Click and SetTimes read this value.
            this.TimeIntervalRG.EditValue = SelInterval == null;
            // Set after the data source is bound: if this changes Checked, chkGroup_CheckedChanged
            // runs and needs the grid's list.
            this.chkGroup.Checked = RegENVIS.Read("Histogram", "AutoGroup", 0) == 1;
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            // True means the whole span, so any interval chosen earlier is dropped from the
            // result.
            if ((bool) this.TimeIntervalRG.EditValue)
            {
                this.SelInterval = null;
            }
            // The values passed here are also the ones stored below, so the next dialog opens with
            // the same choices.
            this.Setting = new HistogramSetting(this.SelInterval, (int) this.spinEdit1.Value, (byte) this.radioGroup2.SelectedIndex, this.chkZoomLimits.Checked, this.chkGroup.Checked, this.cbBarT.SelectedIndex);
            RegENVIS.writeInt("Histogram", "Type", this.radioGroup2.SelectedIndex);
            RegENVIS.writeInt("Histogram", "Count", (int) this.spinEdit1.Value);
            RegENVIS.writeInt("Histogram", "ZoomLimits", this.chkZoomLimits.Checked ? 1 : 0);
            RegENVIS.writeInt("Histogram", "AutoGroup", this.chkGroup.Checked ? 1 : 0);
            RegENVIS.writeInt("Histogram", "BarType", this.cbBarT.SelectedIndex);
            base.Close();
        }

        private void radioGroup2_EditValueChanged(object sender, EventArgs e)
        {
            this.RefreshHistogram();
        }

        private void TimeIntervalRG_MouseDown(object sender, MouseEventArgs e)
        {
            // With two columns, the left half holds the first item (whole span). Clicking there
            // only clears the label; the right half opens the interval chooser.
            if (e.X <= (this.TimeIntervalRG.Width / 2))
            {
                this.selIntervalLbl.Text = "";
            }
            else
            {
                this.SetTimes();
            }
        }

        private void SetTimes()
        {
            // Kept so that the previous choice can be restored if the chooser is cancelled.
            bool previous = (bool) this.TimeIntervalRG.EditValue;
            this.TimeIntervalRG.EditValue = false;
            // With no TimeLimits the chooser is skipped, and the option stays on the sub-interval
            // set just above.
            if (this.TimeLimits != null)
            {
                if (this.SelInterval == null)
                {
                    // With no interval chosen yet, the chooser opens preset to the full span.
                    this.SelInterval = this.TimeLimits;
                }
                using (TimeChooserForm form = new TimeChooserForm())
                {
                    // The chooser works in local time; the result is turned back into UTC below,
                    // so SelInterval stays in UTC.
                    form.Set(this.TimeLimits.DateMin.ToLocalTime(), this.TimeLimits.DateMax.ToLocalTime());
                    form.SetTime(this.SelInterval.DateMin.ToLocalTime(), this.SelInterval.DateMax.ToLocalTime());
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        this.SelInterval = new DateRange(form.StartTime.ToUniversalTime(), form.EndTime.ToUniversalTime());
                        this.selIntervalLbl.Text = this.SelInterval.ToString("F", true);
                        this.TimeIntervalRG.EditValue = false;
                    }
                    else
                    {
                        this.TimeIntervalRG.EditValue = previous;
                    }
                }
            }
        }

        private void bandedGridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Greys out exactly the cells that bandedGridView1_ShowingEditor refuses to edit: the
            // limit cells when UseLimits is off, and the range cells when Auto is on.
            HistProps propsI = this.bandedGridView1.GetRow(e.RowHandle) as HistProps;
            GridColumn column = e.Column;
            bool greyed = false;
            if ((column == this.colMin) || (column == this.colMax))
            {
                greyed = !propsI.UseLimits;
            }
            else if ((column == this.MinimumCol) || (column == this.MaximumCol))
            {
                greyed = propsI.Auto;
            }
            if (greyed)
            {
                e.Appearance.BackColor = Color.LightGray;
                e.Appearance.ForeColor = Color.Gray;
            }
        }

        private void bandedGridView1_ShowingEditor(object sender, CancelEventArgs e)
        {
            // Cancels editing of the same cells that bandedGridView1_RowCellStyle greys out, so a
            // greyed value cannot be changed.
            HistProps propsI = this.bandedGridView1.GetRow(this.bandedGridView1.FocusedRowHandle) as HistProps;
            GridColumn focusedColumn = this.bandedGridView1.FocusedColumn;
            if ((focusedColumn == this.colMin) || (focusedColumn == this.colMax))
            {
                e.Cancel = !propsI.UseLimits;
            }
            else if ((focusedColumn == this.MinimumCol) || (focusedColumn == this.MaximumCol))
            {
                e.Cancel = propsI.Auto;
            }
        }

        private void bandedGridView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            // Check boxes (Auto, UseLimits) are written to the row at once instead of when the
            // cell is left, so greying and edit locks on the same row react straight away.
            if (e.Value is bool)
            {
                this.bandedGridView1.SetRowCellValue(e.RowHandle, e.Column, e.Value);
            }
        }

        private void chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            // The grid list is refilled in place, so the object the caller passed keeps the
            // current rows.
            List<HistProps> dataSource = this.gridControl1.DataSource as List<HistProps>;
            if (dataSource != null)
            {
                if (this.chkGroup.Checked)
                {
                    // Grouping rebuilds the original rows and throws away any merges or splits
                    // made since.
                    for (int i = 0; i < this.groupedList.Count; i++)
                    {
                        this.groupedList[i].PropsI.Clear();
                        this.groupedList[i].PropsI.AddRange(this.groupedEntries[i]);
                    }
                    dataSource.Clear();
                    dataSource.AddRange(this.groupedList);
                }
                else
                {
                    // Ungrouping turns every entry of every current row into its own row. Example:
                    // rows with 3 and 1 entries become 4 rows.
                    List<HistProps> collection = new List<HistProps>();
                    foreach (HistProps props in dataSource)
                    {
                        foreach (PropertyDInfo info in props.PropsI)
                        {
                            collection.Add(new HistProps(info));
                        }
                    }
                    dataSource.Clear();
                    dataSource.AddRange(collection);
                }
                this.gridControl1.RefreshDataSource();
            }
        }

        private void btns_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            int[] selectedRows = this.bandedGridView1.GetSelectedRows();
            // The selection is cleared before rows move, so the old row indices do not stay
            // selected on different rows.
            this.bandedGridView1.ClearSelection();
            if (selectedRows != null)
            {
                int length = selectedRows.Length;
                if (length > 0)
                {
                    // Ascending order is needed by both branches: the offset in the split and the
                    // index shift in the merge assume that earlier rows are handled first.
                    Array.Sort<int>(selectedRows);
                    List<HistProps> dataSource = this.gridControl1.DataSource as List<HistProps>;
                    switch (e.Button.Kind)
                    {
                        // Split: each selected row stays where it is and the rows returned by
                        // Split are inserted right after it. Inserted rows push later rows down,
                        // so offset adds up the inserted counts. Example: rows 1 and 3 are
                        // selected and row 1 yields 2 rows, which go to 2 and 3; the old row 3 is
                        // now at 5. The original rows and all inserted rows are selected
                        // afterwards.
                        case ButtonPredefines.Down:
                        {
                            List<int> rowsToSelect = new List<int>();
                            int offset = 0;
                            for (int i = 0; i < length; i++)
                            {
                                int index = selectedRows[i] + offset;
                                List<HistProps> collection = dataSource[index].Split();
                                rowsToSelect.Add(index++);
                                dataSource.InsertRange(index, collection);
                                int count = collection.Count;
                                offset += count;
                                for (int j = 0; j < count; j++)
                                {
                                    rowsToSelect.Add(index + j);
                                }
                            }
                            this.gridControl1.RefreshDataSource();
                            foreach (int row in rowsToSelect)
                            {
                                this.bandedGridView1.SelectRow(row);
                            }
                            break;
                        }
                        // Merge: the entries of every other selected row are appended to the first
                        // selected row and those rows are removed.
                        case ButtonPredefines.Up:
                            if (length > 1)
                            {
                                int firstRow = selectedRows[0];
                                HistProps propsI = dataSource[firstRow];
                                for (int index = 1; index < length; index++)
                                {
                                    // Each earlier removal (index - 1 of them, all below this row)
                                    // moves it up by one. Example: for rows 2, 5 and 7, row 5 is
                                    // removed first, then 7 - 1 = 6.
                                    int row = selectedRows[index] - index+1;
                                    propsI.PropsI.AddRange(dataSource[row].PropsI);
                                    dataSource.RemoveAt(row);
                                }
                                this.gridControl1.RefreshDataSource();
                                this.bandedGridView1.SelectRow(firstRow);
                            }
                            break;
                    }
                }
            }
        }

        private void bandedGridView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int[] selectedRows = this.bandedGridView1.GetSelectedRows();
            int length = selectedRows.Length;
            // Button 0 needs at least two selected rows, the minimum for a merge.
            this.btns.Properties.Buttons[0].Enabled = length > 1;
            bool canSplit = false;
            List<HistProps> dataSource = this.gridControl1.DataSource as List<HistProps>;
            for (int i = 0; i < length; i++)
            {
                // Button 1 is enabled only if at least one selected row holds more than one entry,
                // so there is something to split.
                if (dataSource[selectedRows[i]].PropsI.Count > 1)
                {
                    canSplit = true;
                    break;
                }
            }
            this.btns.Properties.Buttons[1].Enabled = canSplit;
        }
    }
}
