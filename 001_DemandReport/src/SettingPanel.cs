/*
 * Edits a demand report's settings: the averaging options, a grid of Row entries (quantity, unit,
 * OK and warning limits) and a preview chart. Reading `setting` first copies the controls into the
 * cached Setting through RefreshSetting, and assigning it stores the object and pushes it into the
 * controls through RefreshUI. Focusing or editing a grid row moves two chart strips to that row's
 * limits and redraws a random one-day bar preview. The MD and AVG check boxes keep at least one of
 * them checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KMB.GUILib.TT.Reports;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Views.Grid;
using System.ComponentModel.Design;
using Resources = DemandReport.eplug.Resources;

namespace DemandReport
{
    public partial class SettingPanel : ReportPage
    {
        /// <summary>
        /// Items of the grid's Quantity combo; each pairs a name with the unit that the Unit
        /// column's choices are built from.
        /// </summary>
        private quant[] Quants = new quant[] 
        { 
            new quant("3P","W"),
            new quant("P1", "W"),
            new quant("P2", "W"),
            new quant("P3", "W"),
            new quant("P4", "W")
        };
        /// <summary>
        /// Interval choices; only the Minutes value is saved, and RefreshUI matches on it, so a
        /// saved value not in this list leaves the combo's selection unchanged.
        /// </summary>
        private AvgLen[] Lens = new AvgLen[]
        {
            new AvgLen(15, Resources.Translation.Min15),
            new AvgLen(30, Resources.Translation.Min30),
            new AvgLen(60, Resources.Translation.Hour1),
            new AvgLen(120, Resources.Translation.Hours2),
            new AvgLen(240, Resources.Translation.Hours4),
            new AvgLen(360, Resources.Translation.Hours6),
            new AvgLen(480, Resources.Translation.Hours8),
            new AvgLen(1440, Resources.Translation.Day1)
        };

        private Setting set;
        
        public override string caption
        {
            get
            {
                return Resources.Translation.Demand;
            }
        }
        /// <summary>
        /// The getter reads the controls back first, so the returned object always reflects what is
        /// on screen.
        /// </summary>
        public override PageSetup setting
        {
            get
            {
                RefreshSetting();
                return set;
            }
            set
            {
                // A value that is not a Setting becomes null, and RefreshUI then returns without
                // touching the controls.
                set = value as Setting;
                RefreshUI();
            }
        }
        public override void RefreshSetting()
        {
            if (set == null) { set = new Setting(); }

            // The index is cast straight to the enum, so the order of the items added in the
            // constructor must match the enum's order.
            set.AvgType = (Setting.AvgTypeE)cbAvgType.SelectedIndex;
            set.GraphType = Setting.GraphTypeE.Bar;
            set.Show = Setting.AvgShowE.All;
            set.Sorting = Setting.AvgSortingE.ByDate;
            // An interval must be selected before this runs, since the cast result is dereferenced
            // without a check.
            set.AvgLen = (cbInterval.SelectedItem as AvgLen).Minutes;
            set.ShowZero = chkZero.Checked;
            set.ShowMD = chkMD.Checked;
            set.ShowAvg = chkAVG.Checked;

            BindingList<Row> b = gridMain.DataSource as BindingList<Row>;
            if (b != null)
            {
                // Copying into an array means later adding or removing grid rows does not change
                // set.Quants.
                Row[] a = new Row[b.Count];
                b.CopyTo(a, 0);
                set.Quants = a;
            }
        }
        public override void RefreshUI()
        {
            if (set == null) { return; }
            cbAvgType.SelectedIndex = (int)set.AvgType;
            chkZero.Checked = set.ShowZero;
            chkMD.Checked = set.ShowMD;
            chkAVG.Checked = set.ShowAvg;

            int i = set.AvgLen;
            foreach (AvgLen l in Lens)
            {
                if (l.Minutes == i)
                {
                    cbInterval.SelectedItem = l;
                    break;
                }
            }

            // The constructor assigns this list, which is why no null check is made here; rows
            // without a Quantity are dropped.
            BindingList<Row> b = gridMain.DataSource as BindingList<Row>;
            b.Clear();
            if (set.Quants != null)
            {
                foreach (Row e in set.Quants)
                {
                    if (e.Quantity != null) { b.Add(e); }
                }
            }
        }

        public override void LoadSetting()
        {
            // Assigning through the property, not the field, makes RefreshUI run.
            setting = new Setting(regKey);
        }

        /// <summary>
        /// Semi-transparent grey painted over the chart while it is disabled.
        /// </summary>
        private SolidBrush grBr = new SolidBrush(Color.FromArgb(150, 170, 170, 170));
        public SettingPanel()
        {
            InitializeComponent();
            rCBQuantity.Items.AddRange(Quants);
            cbInterval.Properties.Items.AddRange(Lens);
            cbAvgType.Properties.Items.Clear();
            cbAvgType.Properties.Items.Add(Resources.Translation.FloatingMax);
            cbAvgType.Properties.Items.Add(Resources.Translation.Fixed);
            chkMD.Text = Resources.Translation.MaximumDemand;
            chkAVG.Text = Resources.Translation.AverageDemand;
            layoutControlItem3.Text = Resources.Translation.AverageInterval;
            layoutControlItem4.Text = Resources.Translation.AverageType;
            // The list must allow adding and removing for the grid's new-item row and the Delete
            // key to work.
            BindingList<Row> r = new BindingList<Row>();
            r.AllowEdit = true;
            r.AllowNew = true;
            r.AllowRemove = true;
            gridMain.DataSource = r;
            
        }

        private void rgGraphType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the series view with a new bar view that is solid, translucent black and
            // 0.25 wide.
            SideBySideBarSeriesView dn = new SideBySideBarSeriesView() { Color = Color.FromArgb(150, 0, 0, 0) };
            chart.Series[0].View = dn;
            dn.FillStyle.FillMode = FillMode.Solid;
            dn.BarWidth = 0.25;
        }

        private void gridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            e.Valid = true;
        }

        private void gridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            e.Valid = true;
        }

        private void gridView_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
        {
            // Unit choices are rebuilt on each edit: the first eight Row.Prefs entries, each
            // joined to the row's quantity unit; with no quantity the list stays empty.
            if (e.Column == colUnit)
            {
                rCBUnit.Items.Clear();
                Row r = gridView.GetRow(e.RowHandle) as Row;
                if (r != null && r.Quantity != null)
                {
                    string s = r.Quantity.Unit;
                    for (int i = 0; i < 8; i++)
                    {
                        rCBUnit.Items.Add(Row.Prefs[i] + s); 
                    }
                }
            }
        }

        private void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            UpdateGraphLimits(gridView.GetRow(e.RowHandle) as Row);
        }

        private void gridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {

        }

        private void UpdateGraphLimits(Row r)
        {
            if (r == null) { return; }
            // BeginInit here is matched by the EndInit at the end of CreateSeries, so both calls
            // must stay on this path. Strips[1] takes the warning band and Strips[2] the OK band;
            // Strips[0] is left as it is.
            chart.BeginInit();
            XYDiagram d = chart.Diagram as XYDiagram;
            SetStrip(d.AxisY.Strips[1], r.WarningLow, r.WarningHigh);
            SetStrip(d.AxisY.Strips[2], r.OKLow, r.OKHigh);
            CreateSeries(r);
        }

        private void CreateSeries(Row r)
        {
            SeriesPointCollection s = chart.Series[0].Points;
            s.Clear();

            // The range spans all four limits, e.g. warning 20–120 and OK 75–110 give ymin 20 and
            // ymax 120.
            float ymin = r.WarningLow, ymax = r.WarningLow;
            if (ymin > r.WarningHigh) { ymin = r.WarningHigh; }
            if (ymax < r.WarningHigh) { ymax = r.WarningHigh;}
            if (ymin > r.OKHigh) { ymin = r.OKHigh; }
            if (ymax < r.OKHigh) { ymax = r.OKHigh; }
            if (ymin > r.OKLow) { ymin = r.OKLow; }
            if (ymax < r.OKLow) { ymax = r.OKLow; }

            // Widens the range by 20% on each side whatever the sign: 20 and 120 become 16 and
            // 144, so l is 128; a ymin of -10 becomes -12.
            ymin *= ymin < 0 ? 1.2f : 0.8f; ymax *= ymax < 0 ? 0.8f : 1.2f;
            float l = ymax - ymin;
            // Seeded from the clock, so each redraw shows different bars.
            Random x = new Random((int)DateTime.Now.Ticks);
            DateTime t = DateTime.Now.Date;
            XYDiagram d = chart.Diagram as XYDiagram;
            double y;
            SideBySideBarSeriesView dn = chart.Series[0].View as SideBySideBarSeriesView;
            if (dn != null) { dn.BarWidth = 0.25; }
            // 96 points 15 minutes apart cover today from midnight; afterwards t is the next
            // midnight, so t.AddDays(-1) is today's.
            for (int i = 0; i < 96; i++)
            {
                y = x.NextDouble() * l + ymin;
                s.Add(new SeriesPoint(t, y));
                t = t.AddMinutes(15);
            }
            chart.EndInit();
            d.AxisX.Range.SetMinMaxValues(t.AddDays(-1), t);
            // Sets the same internal range the chart is given when it is set up.
            d.AxisX.Range.SetInternalMinMaxValues(-0.125, 23.875);
            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Hour;
        }
        private void SetStrip(Strip strip, float low, float high)
        {
            // Reversed limits are swapped so low never exceeds high.
            if (low > high)
            {
                
                float x = low;
                low = high; high = x;
            }
            // Whichever limit moves outward is set first: when low is at or below the current
            // minimum, setting it first keeps min ≤ max; otherwise high ≥ low exceeds the current
            // minimum, so setting max first does too.
            if (strip.MinLimit.AxisValue is double && low <= (double)strip.MinLimit.AxisValue) 
            {
                strip.MinLimit.AxisValue = low;
                strip.MaxLimit.AxisValue = high;
            }
            else
            {
                strip.MaxLimit.AxisValue = high;
                strip.MinLimit.AxisValue = low;
            }
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateGraphLimits(gridView.GetRow(e.FocusedRowHandle) as Row);
        }

        private void gridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete removes every selected row from the bound list.
            if (e.KeyCode == Keys.Delete) 
            {
                gridView.DeleteSelectedRows(); 
            }
        }

        private void chkAVG_CheckedChanged(object sender, EventArgs e)
        {
            // The averaging options and chart follow the AVG check, and turning it off forces MD
            // on, so at least one stays checked.
            bool b = chkAVG.Checked;
            chkZero.Enabled = b;
            cbAvgType.Enabled = b;
            cbInterval.Enabled = b;
            chart.Enabled = b;
            if (!b && !chkMD.Checked) { chkMD.Checked = true; }
        }

        private void chkMD_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors chkAVG_CheckedChanged so that both checks can never be off together.
            if (!chkMD.Checked && !chkAVG.Checked) { chkAVG.Checked = true; }
        }

        private void chart_CustomPaint(object sender, DevExpress.XtraCharts.CustomPaintEventArgs e)
        {
            if (!chart.Enabled)
            {
                e.Graphics.FillRectangle(grBr, e.Bounds);
            }
        }

        private void chart_EnabledChanged(object sender, EventArgs e)
        {
            // A repaint is needed for the grey overlay to appear or disappear at once.
            chart.Refresh();
        }
    }
}
