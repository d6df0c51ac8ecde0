namespace DemandReport
{
    partial class SettingPanel
    {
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
            if (disposing && (components != null))
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.ConstantLine constantLine1 = new DevExpress.XtraCharts.ConstantLine();
            DevExpress.XtraCharts.ConstantLine constantLine2 = new DevExpress.XtraCharts.ConstantLine();
            DevExpress.XtraCharts.Strip strip1 = new DevExpress.XtraCharts.Strip();
            DevExpress.XtraCharts.Strip strip2 = new DevExpress.XtraCharts.Strip();
            DevExpress.XtraCharts.Strip strip3 = new DevExpress.XtraCharts.Strip();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 0, 0, 0, 0), new object[] {
            ((object)(56)),
            ((object)(56))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 0, 15, 0, 0), new object[] {
            ((object)(53)),
            ((object)(53))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint3 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 0, 30, 0, 0), new object[] {
            ((object)(74)),
            ((object)(74))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint4 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 0, 45, 0, 0), new object[] {
            ((object)(127)),
            ((object)(127))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint5 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 1, 0, 0, 0), new object[] {
            ((object)(147)),
            ((object)(147))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint6 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 1, 15, 0, 0), new object[] {
            ((object)(146)),
            ((object)(146))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint7 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 1, 30, 0, 0), new object[] {
            ((object)(118)),
            ((object)(118))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint8 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 1, 45, 0, 0), new object[] {
            ((object)(58)),
            ((object)(58))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint9 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 2, 0, 0, 0), new object[] {
            ((object)(159)),
            ((object)(159))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint10 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 2, 15, 0, 0), new object[] {
            ((object)(52)),
            ((object)(52))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint11 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 2, 30, 0, 0), new object[] {
            ((object)(88)),
            ((object)(88))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint12 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 2, 45, 0, 0), new object[] {
            ((object)(120)),
            ((object)(120))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint13 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 3, 0, 0, 0), new object[] {
            ((object)(73)),
            ((object)(73))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint14 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 3, 15, 0, 0), new object[] {
            ((object)(139)),
            ((object)(139))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint15 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 3, 30, 0, 0), new object[] {
            ((object)(135)),
            ((object)(135))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint16 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 3, 45, 0, 0), new object[] {
            ((object)(122)),
            ((object)(122))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint17 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 4, 0, 0, 0), new object[] {
            ((object)(150)),
            ((object)(150))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint18 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 4, 15, 0, 0), new object[] {
            ((object)(92)),
            ((object)(92))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint19 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 4, 30, 0, 0), new object[] {
            ((object)(145)),
            ((object)(145))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint20 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 4, 45, 0, 0), new object[] {
            ((object)(157)),
            ((object)(157))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint21 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 5, 0, 0, 0), new object[] {
            ((object)(132)),
            ((object)(132))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint22 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 5, 15, 0, 0), new object[] {
            ((object)(91)),
            ((object)(91))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint23 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 5, 30, 0, 0), new object[] {
            ((object)(73)),
            ((object)(73))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint24 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 5, 45, 0, 0), new object[] {
            ((object)(122)),
            ((object)(122))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint25 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 6, 0, 0, 0), new object[] {
            ((object)(130)),
            ((object)(130))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint26 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 6, 15, 0, 0), new object[] {
            ((object)(113)),
            ((object)(113))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint27 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 6, 30, 0, 0), new object[] {
            ((object)(74)),
            ((object)(74))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint28 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 6, 45, 0, 0), new object[] {
            ((object)(122)),
            ((object)(122))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint29 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 7, 0, 0, 0), new object[] {
            ((object)(71)),
            ((object)(71))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint30 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 7, 15, 0, 0), new object[] {
            ((object)(75)),
            ((object)(75))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint31 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 7, 30, 0, 0), new object[] {
            ((object)(95)),
            ((object)(95))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint32 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 7, 45, 0, 0), new object[] {
            ((object)(125)),
            ((object)(125))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint33 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 8, 0, 0, 0), new object[] {
            ((object)(136)),
            ((object)(136))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint34 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 8, 15, 0, 0), new object[] {
            ((object)(104)),
            ((object)(104))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint35 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 8, 30, 0, 0), new object[] {
            ((object)(69)),
            ((object)(69))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint36 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 8, 45, 0, 0), new object[] {
            ((object)(66)),
            ((object)(66))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint37 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 9, 0, 0, 0), new object[] {
            ((object)(67)),
            ((object)(67))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint38 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 9, 15, 0, 0), new object[] {
            ((object)(137)),
            ((object)(137))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint39 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 9, 30, 0, 0), new object[] {
            ((object)(55)),
            ((object)(55))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint40 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 9, 45, 0, 0), new object[] {
            ((object)(132)),
            ((object)(132))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint41 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 10, 0, 0, 0), new object[] {
            ((object)(152)),
            ((object)(152))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint42 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 10, 15, 0, 0), new object[] {
            ((object)(148)),
            ((object)(148))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint43 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 10, 30, 0, 0), new object[] {
            ((object)(63)),
            ((object)(63))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint44 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 10, 45, 0, 0), new object[] {
            ((object)(52)),
            ((object)(52))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint45 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 11, 0, 0, 0), new object[] {
            ((object)(80)),
            ((object)(80))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint46 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 11, 15, 0, 0), new object[] {
            ((object)(129)),
            ((object)(129))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint47 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 11, 30, 0, 0), new object[] {
            ((object)(107)),
            ((object)(107))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint48 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 11, 45, 0, 0), new object[] {
            ((object)(86)),
            ((object)(86))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint49 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 12, 0, 0, 0), new object[] {
            ((object)(80)),
            ((object)(80))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint50 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 12, 15, 0, 0), new object[] {
            ((object)(72)),
            ((object)(72))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint51 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 12, 30, 0, 0), new object[] {
            ((object)(137)),
            ((object)(137))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint52 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 12, 45, 0, 0), new object[] {
            ((object)(53)),
            ((object)(53))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint53 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 13, 0, 0, 0), new object[] {
            ((object)(61)),
            ((object)(61))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint54 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 13, 15, 0, 0), new object[] {
            ((object)(120)),
            ((object)(120))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint55 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 13, 30, 0, 0), new object[] {
            ((object)(87)),
            ((object)(87))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint56 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 13, 45, 0, 0), new object[] {
            ((object)(125)),
            ((object)(125))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint57 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 14, 0, 0, 0), new object[] {
            ((object)(140)),
            ((object)(140))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint58 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 14, 15, 0, 0), new object[] {
            ((object)(111)),
            ((object)(111))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint59 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 14, 30, 0, 0), new object[] {
            ((object)(156)),
            ((object)(156))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint60 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 14, 45, 0, 0), new object[] {
            ((object)(83)),
            ((object)(83))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint61 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 15, 0, 0, 0), new object[] {
            ((object)(122)),
            ((object)(122))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint62 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 15, 15, 0, 0), new object[] {
            ((object)(156)),
            ((object)(156))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint63 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 15, 30, 0, 0), new object[] {
            ((object)(146)),
            ((object)(146))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint64 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 15, 45, 0, 0), new object[] {
            ((object)(134)),
            ((object)(134))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint65 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 16, 0, 0, 0), new object[] {
            ((object)(116)),
            ((object)(116))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint66 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 16, 15, 0, 0), new object[] {
            ((object)(123)),
            ((object)(123))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint67 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 16, 30, 0, 0), new object[] {
            ((object)(143)),
            ((object)(143))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint68 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 16, 45, 0, 0), new object[] {
            ((object)(128)),
            ((object)(128))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint69 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 17, 0, 0, 0), new object[] {
            ((object)(120)),
            ((object)(120))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint70 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 17, 15, 0, 0), new object[] {
            ((object)(119)),
            ((object)(119))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint71 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 17, 30, 0, 0), new object[] {
            ((object)(105)),
            ((object)(105))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint72 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 17, 45, 0, 0), new object[] {
            ((object)(63)),
            ((object)(63))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint73 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 18, 0, 0, 0), new object[] {
            ((object)(86)),
            ((object)(86))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint74 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 18, 15, 0, 0), new object[] {
            ((object)(62)),
            ((object)(62))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint75 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 18, 30, 0, 0), new object[] {
            ((object)(54)),
            ((object)(54))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint76 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 18, 45, 0, 0), new object[] {
            ((object)(143)),
            ((object)(143))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint77 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 19, 0, 0, 0), new object[] {
            ((object)(77)),
            ((object)(77))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint78 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 19, 15, 0, 0), new object[] {
            ((object)(70)),
            ((object)(70))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint79 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 19, 30, 0, 0), new object[] {
            ((object)(92)),
            ((object)(92))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint80 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 19, 45, 0, 0), new object[] {
            ((object)(51)),
            ((object)(51))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint81 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 20, 0, 0, 0), new object[] {
            ((object)(56)),
            ((object)(56))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint82 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 20, 15, 0, 0), new object[] {
            ((object)(148)),
            ((object)(148))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint83 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 20, 30, 0, 0), new object[] {
            ((object)(91)),
            ((object)(91))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint84 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 20, 45, 0, 0), new object[] {
            ((object)(159)),
            ((object)(159))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint85 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 21, 0, 0, 0), new object[] {
            ((object)(98)),
            ((object)(98))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint86 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 21, 15, 0, 0), new object[] {
            ((object)(91)),
            ((object)(91))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint87 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 21, 30, 0, 0), new object[] {
            ((object)(114)),
            ((object)(114))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint88 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 21, 45, 0, 0), new object[] {
            ((object)(66)),
            ((object)(66))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint89 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 22, 0, 0, 0), new object[] {
            ((object)(66)),
            ((object)(66))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint90 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 22, 15, 0, 0), new object[] {
            ((object)(104)),
            ((object)(104))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint91 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 22, 30, 0, 0), new object[] {
            ((object)(86)),
            ((object)(86))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint92 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 22, 45, 0, 0), new object[] {
            ((object)(115)),
            ((object)(115))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint93 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 23, 0, 0, 0), new object[] {
            ((object)(140)),
            ((object)(140))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint94 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 23, 15, 0, 0), new object[] {
            ((object)(131)),
            ((object)(131))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint95 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 23, 30, 0, 0), new object[] {
            ((object)(60)),
            ((object)(60))});
            DevExpress.XtraCharts.SeriesPoint seriesPoint96 = new DevExpress.XtraCharts.SeriesPoint(new System.DateTime(2014, 7, 11, 23, 45, 0, 0), new object[] {
            ((object)(155)),
            ((object)(155))});
            DevExpress.XtraCharts.SideBySideBarSeriesView sideBySideBarSeriesView1 = new DevExpress.XtraCharts.SideBySideBarSeriesView();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            this.gridMain = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView();
            this.bnd1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colQuantity = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.rCBQuantity = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colUnit = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.rCBUnit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.bndOK = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colOKHigh = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.rSpin = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.bndWarning = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.colWarningHigh = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chkAVG = new DevExpress.XtraEditors.CheckEdit();
            this.chkZero = new DevExpress.XtraEditors.CheckEdit();
            this.cbAvgType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbInterval = new DevExpress.XtraEditors.ComboBoxEdit();
            this.chkMD = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.chart = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCBQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCBUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rSpin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAVG.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkZero.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAvgType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(strip1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(strip2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(strip3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            this.SuspendLayout();
            // 
            // gridMain
            // 
            this.gridMain.AccessibleDescription = null;
            this.gridMain.AccessibleName = null;
            resources.ApplyResources(this.gridMain, "gridMain");
            this.gridMain.BackgroundImage = null;
            this.gridMain.EmbeddedNavigator.AccessibleDescription = null;
            this.gridMain.EmbeddedNavigator.AccessibleName = null;
            this.gridMain.EmbeddedNavigator.AllowHtmlTextInToolTip = ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("gridMain.EmbeddedNavigator.AllowHtmlTextInToolTip")));
            this.gridMain.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridMain.EmbeddedNavigator.Anchor")));
            this.gridMain.EmbeddedNavigator.BackgroundImage = null;
            this.gridMain.EmbeddedNavigator.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("gridMain.EmbeddedNavigator.BackgroundImageLayout")));
            this.gridMain.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridMain.EmbeddedNavigator.ImeMode")));
            this.gridMain.EmbeddedNavigator.TextLocation = ((DevExpress.XtraEditors.NavigatorButtonsTextLocation)(resources.GetObject("gridMain.EmbeddedNavigator.TextLocation")));
            this.gridMain.EmbeddedNavigator.ToolTip = resources.GetString("gridMain.EmbeddedNavigator.ToolTip");
            this.gridMain.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridMain.EmbeddedNavigator.ToolTipIconType")));
            this.gridMain.EmbeddedNavigator.ToolTipTitle = resources.GetString("gridMain.EmbeddedNavigator.ToolTipTitle");
            this.gridMain.Font = null;
            this.gridMain.MainView = this.gridView;
            this.gridMain.Name = "gridMain";
            this.gridMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.bnd1,
            this.bndOK,
            this.bndWarning});
            resources.ApplyResources(this.gridView, "gridView");
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.colQuantity,
            this.colUnit,
            this.colOKHigh,
            this.colWarningHigh});
            this.gridView.GridControl = this.gridMain;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView.OptionsView.ColumnAutoWidth = true;
            this.gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView.OptionsView.ShowBands = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);
            this.gridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView_KeyDown);
            this.gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
            this.gridView.CustomRowCellEditForEditing += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEditForEditing);
            this.gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.gridView_ValidateRow);
            this.gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView_ValidatingEditor);
            // 
            // bnd1
            // 
            resources.ApplyResources(this.bnd1, "bnd1");
            this.bnd1.Columns.Add(this.colQuantity);
            this.bnd1.Columns.Add(this.colUnit);
            // 
            // colQuantity
            // 
            this.colQuantity.ColumnEdit = this.rCBQuantity;
            this.colQuantity.FieldName = "Quantity";
            this.colQuantity.Name = "colQuantity";
            resources.ApplyResources(this.colQuantity, "colQuantity");
            // 
            // rCBQuantity
            // 
            this.rCBQuantity.AccessibleDescription = null;
            this.rCBQuantity.AccessibleName = null;
            this.rCBQuantity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rCBQuantity.Buttons"))))});
            this.rCBQuantity.Name = "rCBQuantity";
            resources.ApplyResources(this.rCBQuantity, "rCBQuantity");
            this.rCBQuantity.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // colUnit
            // 
            this.colUnit.ColumnEdit = this.rCBUnit;
            this.colUnit.FieldName = "Unit";
            this.colUnit.Name = "colUnit";
            resources.ApplyResources(this.colUnit, "colUnit");
            // 
            // rCBUnit
            // 
            this.rCBUnit.AccessibleDescription = null;
            this.rCBUnit.AccessibleName = null;
            this.rCBUnit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rCBUnit.Buttons"))))});
            this.rCBUnit.Name = "rCBUnit";
            resources.ApplyResources(this.rCBUnit, "rCBUnit");
            this.rCBUnit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // bndOK
            // 
            resources.ApplyResources(this.bndOK, "bndOK");
            this.bndOK.Columns.Add(this.colOKHigh);
            // 
            // colOKHigh
            // 
            this.colOKHigh.ColumnEdit = this.rSpin;
            this.colOKHigh.FieldName = "OKHigh";
            this.colOKHigh.Name = "colOKHigh";
            resources.ApplyResources(this.colOKHigh, "colOKHigh");
            // 
            // rSpin
            // 
            this.rSpin.AccessibleDescription = null;
            this.rSpin.AccessibleName = null;
            this.rSpin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rSpin.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("rSpin.Mask.AutoComplete")));
            this.rSpin.Mask.BeepOnError = ((bool)(resources.GetObject("rSpin.Mask.BeepOnError")));
            this.rSpin.Mask.EditMask = resources.GetString("rSpin.Mask.EditMask");
            this.rSpin.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("rSpin.Mask.IgnoreMaskBlank")));
            this.rSpin.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("rSpin.Mask.MaskType")));
            this.rSpin.Mask.PlaceHolder = ((char)(resources.GetObject("rSpin.Mask.PlaceHolder")));
            this.rSpin.Mask.SaveLiteral = ((bool)(resources.GetObject("rSpin.Mask.SaveLiteral")));
            this.rSpin.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("rSpin.Mask.ShowPlaceHolders")));
            this.rSpin.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("rSpin.Mask.UseMaskAsDisplayFormat")));
            this.rSpin.MaxValue = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.rSpin.Name = "rSpin";
            resources.ApplyResources(this.rSpin, "rSpin");
            // 
            // bndWarning
            // 
            resources.ApplyResources(this.bndWarning, "bndWarning");
            this.bndWarning.Columns.Add(this.colWarningHigh);
            // 
            // colWarningHigh
            // 
            this.colWarningHigh.ColumnEdit = this.rSpin;
            this.colWarningHigh.FieldName = "WarningHigh";
            this.colWarningHigh.Name = "colWarningHigh";
            resources.ApplyResources(this.colWarningHigh, "colWarningHigh");
            // 
            // layoutControl1
            // 
            this.layoutControl1.AccessibleDescription = null;
            this.layoutControl1.AccessibleName = null;
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.BackgroundImage = null;
            this.layoutControl1.Controls.Add(this.chkAVG);
            this.layoutControl1.Controls.Add(this.chkZero);
            this.layoutControl1.Controls.Add(this.cbAvgType);
            this.layoutControl1.Controls.Add(this.cbInterval);
            this.layoutControl1.Controls.Add(this.chkMD);
            this.layoutControl1.Font = null;
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(531, 587, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // chkAVG
            // 
            resources.ApplyResources(this.chkAVG, "chkAVG");
            this.chkAVG.AutoSizeInLayoutControl = true;
            this.chkAVG.BackgroundImage = null;
            this.chkAVG.Name = "chkAVG";
            this.chkAVG.Properties.AccessibleDescription = null;
            this.chkAVG.Properties.AccessibleName = null;
            this.chkAVG.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkAVG.Properties.Appearance.Font")));
            this.chkAVG.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkAVG.Properties.Appearance.GradientMode")));
            this.chkAVG.Properties.Appearance.Image = null;
            this.chkAVG.Properties.Appearance.Options.UseFont = true;
            this.chkAVG.Properties.AutoHeight = ((bool)(resources.GetObject("chkAVG.Properties.AutoHeight")));
            this.chkAVG.Properties.Caption = resources.GetString("chkAVG.Properties.Caption");
            this.chkAVG.Properties.DisplayValueChecked = resources.GetString("chkAVG.Properties.DisplayValueChecked");
            this.chkAVG.Properties.DisplayValueGrayed = resources.GetString("chkAVG.Properties.DisplayValueGrayed");
            this.chkAVG.Properties.DisplayValueUnchecked = resources.GetString("chkAVG.Properties.DisplayValueUnchecked");
            this.chkAVG.StyleController = this.layoutControl1;
            this.chkAVG.CheckedChanged += new System.EventHandler(this.chkAVG_CheckedChanged);
            // 
            // chkZero
            // 
            resources.ApplyResources(this.chkZero, "chkZero");
            this.chkZero.AutoSizeInLayoutControl = true;
            this.chkZero.BackgroundImage = null;
            this.chkZero.Name = "chkZero";
            this.chkZero.Properties.AccessibleDescription = null;
            this.chkZero.Properties.AccessibleName = null;
            this.chkZero.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkZero.Properties.Appearance.Font")));
            this.chkZero.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkZero.Properties.Appearance.GradientMode")));
            this.chkZero.Properties.Appearance.Image = null;
            this.chkZero.Properties.Appearance.Options.UseFont = true;
            this.chkZero.Properties.Appearance.Options.UseTextOptions = true;
            this.chkZero.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkZero.Properties.AutoHeight = ((bool)(resources.GetObject("chkZero.Properties.AutoHeight")));
            this.chkZero.Properties.Caption = resources.GetString("chkZero.Properties.Caption");
            this.chkZero.Properties.DisplayValueChecked = resources.GetString("chkZero.Properties.DisplayValueChecked");
            this.chkZero.Properties.DisplayValueGrayed = resources.GetString("chkZero.Properties.DisplayValueGrayed");
            this.chkZero.Properties.DisplayValueUnchecked = resources.GetString("chkZero.Properties.DisplayValueUnchecked");
            this.chkZero.StyleController = this.layoutControl1;
            // 
            // cbAvgType
            // 
            resources.ApplyResources(this.cbAvgType, "cbAvgType");
            this.cbAvgType.BackgroundImage = null;
            this.cbAvgType.Name = "cbAvgType";
            this.cbAvgType.Properties.AccessibleDescription = null;
            this.cbAvgType.Properties.AccessibleName = null;
            this.cbAvgType.Properties.AutoHeight = ((bool)(resources.GetObject("cbAvgType.Properties.AutoHeight")));
            this.cbAvgType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbAvgType.Properties.Buttons"))))});
            this.cbAvgType.Properties.Items.AddRange(new object[] {
            resources.GetString("cbAvgType.Properties.Items"),
            resources.GetString("cbAvgType.Properties.Items1")});
            this.cbAvgType.Properties.NullValuePrompt = resources.GetString("cbAvgType.Properties.NullValuePrompt");
            this.cbAvgType.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbAvgType.Properties.NullValuePromptShowForEmptyValue")));
            this.cbAvgType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbAvgType.StyleController = this.layoutControl1;
            // 
            // cbInterval
            // 
            resources.ApplyResources(this.cbInterval, "cbInterval");
            this.cbInterval.BackgroundImage = null;
            this.cbInterval.Name = "cbInterval";
            this.cbInterval.Properties.AccessibleDescription = null;
            this.cbInterval.Properties.AccessibleName = null;
            this.cbInterval.Properties.AutoHeight = ((bool)(resources.GetObject("cbInterval.Properties.AutoHeight")));
            this.cbInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbInterval.Properties.Buttons"))))});
            this.cbInterval.Properties.NullValuePrompt = resources.GetString("cbInterval.Properties.NullValuePrompt");
            this.cbInterval.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cbInterval.Properties.NullValuePromptShowForEmptyValue")));
            this.cbInterval.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbInterval.StyleController = this.layoutControl1;
            // 
            // chkMD
            // 
            resources.ApplyResources(this.chkMD, "chkMD");
            this.chkMD.AutoSizeInLayoutControl = true;
            this.chkMD.BackgroundImage = null;
            this.chkMD.Name = "chkMD";
            this.chkMD.Properties.AccessibleDescription = null;
            this.chkMD.Properties.AccessibleName = null;
            this.chkMD.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("chkMD.Properties.Appearance.Font")));
            this.chkMD.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("chkMD.Properties.Appearance.GradientMode")));
            this.chkMD.Properties.Appearance.Image = null;
            this.chkMD.Properties.Appearance.Options.UseFont = true;
            this.chkMD.Properties.AutoHeight = ((bool)(resources.GetObject("chkMD.Properties.AutoHeight")));
            this.chkMD.Properties.Caption = resources.GetString("chkMD.Properties.Caption");
            this.chkMD.Properties.DisplayValueChecked = resources.GetString("chkMD.Properties.DisplayValueChecked");
            this.chkMD.Properties.DisplayValueGrayed = resources.GetString("chkMD.Properties.DisplayValueGrayed");
            this.chkMD.Properties.DisplayValueUnchecked = resources.GetString("chkMD.Properties.DisplayValueUnchecked");
            this.chkMD.StyleController = this.layoutControl1;
            this.chkMD.CheckedChanged += new System.EventHandler(this.chkMD_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem5,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(763, 48);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkMD;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(120, 23);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkAVG;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(120, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(643, 23);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.chkZero;
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 23);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(129, 25);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextToControlDistance = 0;
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("layoutControlItem3.AppearanceItemCaption.Font")));
            this.layoutControlItem3.AppearanceItemCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControlItem3.AppearanceItemCaption.GradientMode")));
            this.layoutControlItem3.AppearanceItemCaption.Image = null;
            this.layoutControlItem3.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem3.Control = this.cbInterval;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(129, 23);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(317, 25);
            this.layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(125, 13);
            this.layoutControlItem3.TextToControlDistance = 5;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Font = ((System.Drawing.Font)(resources.GetObject("layoutControlItem4.AppearanceItemCaption.Font")));
            this.layoutControlItem4.AppearanceItemCaption.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("layoutControlItem4.AppearanceItemCaption.GradientMode")));
            this.layoutControlItem4.AppearanceItemCaption.Image = null;
            this.layoutControlItem4.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem4.Control = this.cbAvgType;
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.Location = new System.Drawing.Point(446, 23);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(317, 25);
            this.layoutControlItem4.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(100, 13);
            this.layoutControlItem4.TextToControlDistance = 5;
            // 
            // chart
            // 
            this.chart.AccessibleDescription = null;
            this.chart.AccessibleName = null;
            resources.ApplyResources(this.chart, "chart");
            this.chart.BackgroundImage = null;
            xyDiagram1.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Hour;
            xyDiagram1.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Minute;
            xyDiagram1.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.Custom;
            xyDiagram1.AxisX.DateTimeOptions.FormatString = resources.GetString("resource.FormatString");
            xyDiagram1.AxisX.GridSpacingAuto = false;
            xyDiagram1.AxisX.MinorCount = 3;
            xyDiagram1.AxisX.Range.Auto = false;
            xyDiagram1.AxisX.Range.MaxValueInternal = 23.875;
            xyDiagram1.AxisX.Range.MinValueInternal = -0.125;
            xyDiagram1.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            xyDiagram1.AxisX.Visible = false;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            constantLine1.AxisValueSerializable = "100";
            constantLine1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(constantLine1, "constantLine1");
            constantLine1.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            constantLine1.Visible = false;
            constantLine2.AxisValueSerializable = "80";
            constantLine2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(constantLine2, "constantLine2");
            constantLine2.Title.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font1")));
            constantLine2.Title.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            constantLine2.Visible = false;
            xyDiagram1.AxisY.ConstantLines.AddRange(new DevExpress.XtraCharts.ConstantLine[] {
            constantLine1,
            constantLine2});
            xyDiagram1.AxisY.GridLines.Color = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            xyDiagram1.AxisY.GridLines.MinorLineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            xyDiagram1.AxisY.MinorCount = 1;
            xyDiagram1.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            strip1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            strip1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            strip1.MaxLimit.Enabled = false;
            strip1.MinLimit.Enabled = false;
            resources.ApplyResources(strip1, "strip1");
            strip2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(120)))));
            strip2.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            strip2.MaxLimit.AxisValueSerializable = "120";
            strip2.MinLimit.AxisValueSerializable = "20";
            resources.ApplyResources(strip2, "strip2");
            strip3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(255)))), ((int)(((byte)(150)))));
            strip3.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            strip3.MaxLimit.AxisValueSerializable = "110";
            strip3.MinLimit.AxisValueSerializable = "75";
            resources.ApplyResources(strip3, "strip3");
            xyDiagram1.AxisY.Strips.AddRange(new DevExpress.XtraCharts.Strip[] {
            strip1,
            strip2,
            strip3});
            xyDiagram1.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.Margins.Bottom = 7;
            xyDiagram1.Margins.Left = 0;
            xyDiagram1.Margins.Right = 0;
            xyDiagram1.Margins.Top = 0;
            xyDiagram1.PaneDistance = 0;
            this.chart.Diagram = xyDiagram1;
            this.chart.Font = null;
            this.chart.Legend.Visible = false;
            this.chart.Name = "chart";
            this.chart.Padding.Bottom = 0;
            this.chart.Padding.Left = 0;
            this.chart.Padding.Right = 7;
            this.chart.Padding.Top = 7;
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            sideBySideBarSeriesLabel1.LineVisible = true;
            sideBySideBarSeriesLabel1.Visible = false;
            series1.Label = sideBySideBarSeriesLabel1;
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2,
            seriesPoint3,
            seriesPoint4,
            seriesPoint5,
            seriesPoint6,
            seriesPoint7,
            seriesPoint8,
            seriesPoint9,
            seriesPoint10,
            seriesPoint11,
            seriesPoint12,
            seriesPoint13,
            seriesPoint14,
            seriesPoint15,
            seriesPoint16,
            seriesPoint17,
            seriesPoint18,
            seriesPoint19,
            seriesPoint20,
            seriesPoint21,
            seriesPoint22,
            seriesPoint23,
            seriesPoint24,
            seriesPoint25,
            seriesPoint26,
            seriesPoint27,
            seriesPoint28,
            seriesPoint29,
            seriesPoint30,
            seriesPoint31,
            seriesPoint32,
            seriesPoint33,
            seriesPoint34,
            seriesPoint35,
            seriesPoint36,
            seriesPoint37,
            seriesPoint38,
            seriesPoint39,
            seriesPoint40,
            seriesPoint41,
            seriesPoint42,
            seriesPoint43,
            seriesPoint44,
            seriesPoint45,
            seriesPoint46,
            seriesPoint47,
            seriesPoint48,
            seriesPoint49,
            seriesPoint50,
            seriesPoint51,
            seriesPoint52,
            seriesPoint53,
            seriesPoint54,
            seriesPoint55,
            seriesPoint56,
            seriesPoint57,
            seriesPoint58,
            seriesPoint59,
            seriesPoint60,
            seriesPoint61,
            seriesPoint62,
            seriesPoint63,
            seriesPoint64,
            seriesPoint65,
            seriesPoint66,
            seriesPoint67,
            seriesPoint68,
            seriesPoint69,
            seriesPoint70,
            seriesPoint71,
            seriesPoint72,
            seriesPoint73,
            seriesPoint74,
            seriesPoint75,
            seriesPoint76,
            seriesPoint77,
            seriesPoint78,
            seriesPoint79,
            seriesPoint80,
            seriesPoint81,
            seriesPoint82,
            seriesPoint83,
            seriesPoint84,
            seriesPoint85,
            seriesPoint86,
            seriesPoint87,
            seriesPoint88,
            seriesPoint89,
            seriesPoint90,
            seriesPoint91,
            seriesPoint92,
            seriesPoint93,
            seriesPoint94,
            seriesPoint95,
            seriesPoint96});
            series1.ShowInLegend = false;
            sideBySideBarSeriesView1.BarWidth = 0.25;
            sideBySideBarSeriesView1.Border.Color = System.Drawing.Color.Black;
            sideBySideBarSeriesView1.Border.Visible = false;
            sideBySideBarSeriesView1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            sideBySideBarSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            sideBySideBarSeriesView1.Transparency = ((byte)(135));
            series1.View = sideBySideBarSeriesView1;
            this.chart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
        series1};
            sideBySideBarSeriesLabel2.LineVisible = true;
            this.chart.SeriesTemplate.Label = sideBySideBarSeriesLabel2;
            this.chart.SideBySideBarDistanceFixed = 0;
            this.chart.CustomPaint += new DevExpress.XtraCharts.CustomPaintEventHandler(this.chart_CustomPaint);
            this.chart.EnabledChanged += new System.EventHandler(this.chart_EnabledChanged);
            // 
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.chart);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.gridMain);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.gridMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCBQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rCBUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rSpin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkAVG.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkZero.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAvgType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(strip1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(strip2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(strip3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gridMain;
        private DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView gridView;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colQuantity;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colUnit;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colOKHigh;
        private DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn colWarningHigh;
        private DevExpress.XtraEditors.ComboBoxEdit cbInterval;
        private DevExpress.XtraCharts.ChartControl chart;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bnd1;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndOK;
        private DevExpress.XtraGrid.Views.BandedGrid.GridBand bndWarning;
        private DevExpress.XtraEditors.ComboBoxEdit cbAvgType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rCBQuantity;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rCBUnit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rSpin;
        private DevExpress.XtraEditors.CheckEdit chkZero;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.CheckEdit chkMD;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.CheckEdit chkAVG;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    }
}
