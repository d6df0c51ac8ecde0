/*
 * Draws a ZedGraph histogram in which each measured quantity is a pair of curves: bars of
 * per-bucket frequency and a cumulative line on the right Y axis. CreateHistograms runs the whole
 * job: it picks the float properties of the chosen archives and builds one control per property or
 * per phase group. It then reads the rows, collecting min, max and sum in a first pass when bucket
 * ranges are automatic, and counts values into buckets in a second pass. Counts, Min, Max, Sum and
 * Samples are the state shared between those passes and RefreshDataInternal, which turns the
 * counts into HistogramPPList and ComulativeList point lists. Control work goes through
 * CallDelegate so that it runs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ENVIS.Facade;
using ENVIS.Model;
using Histogram.Resources;
using KMB.GUILib;
using KMB.Lib;
using KMB.Structures;
using KMB.Structures.SMP;
using KMB.Types;
using ZedGraph;

namespace Histogram
{
    /// <summary>
    /// GraphPane.CurveList is kept in two halves of equal length: entries 0..n-1 are the cumulative
    /// LineItems and entries n..2n-1 are the matching BarItems, so curve c's line is at c and its
    /// bars at n + c. AddCurve, InitCategories and RefreshDataInternal all depend on this order.
    /// </summary>
    public class HistogramGraph : ZedGraphControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Summary box in the top right corner with samples, minimum, average, maximum and the
        /// limits; its text is rebuilt on every refresh.
        /// </summary>
        internal TextObj TextObj;
        /// <summary>
        /// Vertical dashed marker at the average. It stays hidden until at least one sample is
        /// counted, and Histogram_Paint stretches it over the current Y range.
        /// </summary>
        internal LineObj AvgLine;
        /// <summary>
        /// Vertical limit markers. They are created only when limits are used and valid, and stay
        /// null otherwise; the null check is what RefreshDataInternal uses to decide whether to
        /// show and zoom to a limit.
        /// </summary>
        internal LineObj MinLimitLine;
        internal LineObj MaxLimitLine;
        internal DevExpress.XtraEditors.ProgressBarControl ProgressBar;
        /// <summary>
        /// Width of one inner bucket, (MaxCat - MinCat) / Count. It stays 0 until InitCategories
        /// runs, and AddToCat ignores every value while it is 0.
        /// </summary>
        private float CatWidth;
        /// <summary>
        /// Bucket counts indexed [curve][bucket]. Bucket 0 holds values below MinCat, buckets
        /// 1..Count cover [MinCat, MaxCat) in steps of CatWidth, and bucket Count+1 holds values at
        /// or above MaxCat.
        /// </summary>
        public int[][] Counts;
        /// <summary>
        /// Running statistics from AddToMinMax; Sum / Samples gives the average shown in the text
        /// box and the position of AvgLine.
        /// </summary>
        public double Sum;
        public long Samples;
        /// <summary>
        /// When set, the bucket range is taken from the observed Min and Max after a first pass
        /// over the rows, not from the preset range.
        /// </summary>
        public bool Auto;
        /// <summary>
        /// When set, RefreshDataInternal widens the X range so that both limit lines stay visible.
        /// </summary>
        public bool ZoomLimits;
        /// <summary>
        /// Bar styling chosen by SetBarType and applied to bars as they are created or by
        /// RefreshBarType.
        /// </summary>
        private bool barBorder;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks Histogram_Paint, which clamps vertical panning and resizes the average line before
        /// each paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.IsShowPointValues = true;
            this.IsZoomOnMouseCenter = true;
            this.Name = "HistogramGraph";
            this.Size = new Size(647, 460);
            this.Paint += new PaintEventHandler(this.Histogram_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds a control with three curves, U1 to U3, with limit lines at 207 and 253 and bar
        /// style 1, and with no data loaded.
        /// </summary>
        public HistogramGraph()
            : this(false, 207f, 253f, true, false, "U1", 1)
        {
            AddCurve("U2");
            AddCurve("U3");
        }

        /// <summary>
        /// Start values chosen so the first real sample replaces both in AddToMinMax; InitMinMax
        /// resets them to the same pair.
        /// </summary>
        public float Min = float.MaxValue;
        public float Max = float.MinValue;
        /// <summary>
        /// Bucket range used by AddToCat and by both point lists; InitCategories overwrites it.
        /// </summary>
        public float MinCat = 200f;
        public float MaxCat = 250f;
        /// <summary>
        /// Bounds for wheel zoom and vertical panning, set by SetYLimits after each refresh:
        /// MinY/MaxY are for the left axis and MinY2/MaxY2 for the right one.
        /// </summary>
        public float MinY = -10f;
        public float MaxY = 100f;
        public float MinY2 = -10f;
        public float MaxY2 = 100f;
        /// <summary>
        /// Plot type: 0 leaves out the below-range and above-range buckets, 1 draws them as extra
        /// bars, and 2 folds them into the cumulative curve only. It is chosen from the context
        /// menu or from the settings.
        /// </summary>
        public byte Type = 1;
        public string Unit = "";
        /// <summary>
        /// Prefixed unit and multiplier from KMBConvert.GetPrefixUnit; X axis labels and tooltips
        /// multiply raw values by mul and append pUnit.
        /// </summary>
        private string pUnit = "";
        private float mul = 1f;
        /// <summary>
        /// Bar fill opacity, reset by SetBarType for ids 0 to 3; any other id keeps the previous
        /// value.
        /// </summary>
        private int alpha = 128;

        /// <summary>
        /// Sets up fonts, grids and axes, then adds the first curve pair. The line is added before
        /// the bar so that the line half/bar half layout of CurveList holds from the start. Limit
        /// markers and the limit text are added only for limits that pass the KMBConvert check, and
        /// the evaluation text is drawn across the chart when DrawNotLicensedMessage is set.
        /// </summary>
        public HistogramGraph(bool DrawNotLicensedMessage, float MinLimit, float MaxLimit, bool UseLimits, bool ZoomLimits, string Name, int barType)
        {
            this.ZoomLimits = ZoomLimits;
            InitializeComponent();
            // The built-in zoom, pan and wheel zoom are turned off further down. Vertical zoom and
            // pan are enabled only when RefreshDataInternal receives -1, and the wheel is then
            // handled by Histogram_MouseWheel.
            this.IsShowPointValues = true;
            GraphPane.IsFontsScaled = false;
            GraphPane.XAxis.Scale.FontSpec.Size = 12f;
            GraphPane.XAxis.Title.FontSpec.Size = 12f;
            GraphPane.YAxis.Title.FontSpec.Size = 12f;
            GraphPane.YAxis.Scale.FontSpec.Size = 12f;
            GraphPane.Y2Axis.Title.FontSpec.Size = 12f;
            GraphPane.Y2Axis.Scale.FontSpec.Size = 12f;
            GraphPane.Title.IsVisible = false;
            GraphPane.YAxis.Title.Text = Translation.Frequency + " [%]";
            GraphPane.XAxis.Type = AxisType.Linear;
            GraphPane.XAxis.MinorTic.IsAllTics = false;
            GraphPane.XAxis.MajorGrid.IsVisible = true;
            GraphPane.XAxis.MajorGrid.DashOn = 2f;
            GraphPane.XAxis.MajorGrid.DashOff = 2f;
            GraphPane.XAxis.Title.Gap = -0.3f;
            GraphPane.XAxis.Scale.LabelGap = -0.2f;
            GraphPane.YAxis.MajorGrid.IsVisible = true;
            GraphPane.YAxis.MajorGrid.DashOn = 2f;
            GraphPane.YAxis.MajorGrid.DashOff = 2f;
            GraphPane.YAxis.Title.Gap = -0.3f;
            GraphPane.YAxis.Scale.LabelGap = -0.1f;
            GraphPane.YAxis.MajorTic.IsOpposite = false;
            GraphPane.YAxis.MinorTic.IsOpposite = false;
            // The right axis carries the cumulative curve, with its own grid in a lighter colour
            // and a different dash pattern.
            GraphPane.Y2Axis.IsVisible = true;
            Color gridColor = Color.FromArgb(150, 150, 150);
            GraphPane.Y2Axis.MajorTic.Color = gridColor;
            GraphPane.Y2Axis.MinorTic.Color = gridColor;
            GraphPane.Y2Axis.MajorTic.IsOpposite = false;
            GraphPane.Y2Axis.MinorTic.IsOpposite = false;
            GraphPane.Y2Axis.Title.Text = Translation.CumulativeFrequency + " [%]";
            GraphPane.Y2Axis.MajorGrid.IsVisible = true;
            GraphPane.Y2Axis.MajorGrid.Color = gridColor;
            GraphPane.Y2Axis.MajorGrid.DashOn = 1f;
            GraphPane.Y2Axis.MajorGrid.DashOff = 2f;
            GraphPane.Y2Axis.Title.Gap = -0.3f;
            GraphPane.Y2Axis.Scale.LabelGap = -0.1f;
            GraphPane.Border.IsVisible = false;
            this.IsShowHScrollBar = false;
            this.IsShowVScrollBar = false;
            this.IsAutoScrollRange = true;
            this.IsEnableWheelZoom = false;
            this.IsEnableHPan = false;
            this.IsEnableHZoom = false;
            this.IsEnableVPan = false;
            this.IsEnableVZoom = false;
            // Must run before the first bar is created, because the bar reads alpha and barBorder.
            SetBarType(barType);

            Color cumulativeColor = Color.FromArgb(128, 0, 0);
            // Cumulative curve of the first quantity, drawn against Y2 (line.IsY2Axis). Its empty
            // ComulativeList is replaced with real points on the first refresh.
            LineItem line = GraphPane.AddCurve(Name, new ComulativeList(), cumulativeColor, SymbolType.Circle);
            line.Label.IsVisible = false;
            line.Symbol.Size = 3f;
            line.Symbol.IsAntiAlias = true;
            line.Symbol.Fill = new Fill(cumulativeColor);
            line.IsY2Axis = true;

            // The bar curve starts without points; RefreshDataInternal assigns its
            // HistogramPPList.
            BarItem bar = GraphPane.AddBar(Name, (double[])null, (double[])null, Color.Red);
            bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, Color.Red));
            bar.Bar.Border.IsVisible = barBorder;

            string text = string.Format(Translation.Samples0Minimum1Average2Maximum3, 0, "N/A", "N/A", "N/A");
            if (!KMBConvert.IsNaNInfinityOrMaxMin(MinLimit))
            {
                text = text + "\r\n " + Translation.LowLimit + GetValue(MinLimit, Unit);
            }
            if (!KMBConvert.IsNaNInfinityOrMaxMin(MaxLimit))
            {
                text = text + "\r\n " + Translation.HighLimit + GetValue(MaxLimit, Unit);
            }
            // Positioned by pane fraction, so the box stays in the top right corner whatever the
            // axis scales are.
            TextObj = new TextObj(text, 0.995, 0.005, CoordType.PaneFraction, AlignH.Right, AlignV.Top);
            TextObj.FontSpec.StringAlignment = StringAlignment.Near;
            GraphPane.GraphObjList.Add(TextObj);

            GraphPane.BarSettings.MinBarGap = 0.05f;
            GraphPane.BarSettings.MinClusterGap = 0.1f;
            this.PointValueEvent += new PointValueHandler(this.Histogram_PointValueEvent);
            GraphPane.XAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(this.XAxis_ScaleFormatEvent);
            GraphPane.XAxis.ScaleTitleEvent += new Axis.ScaleTitleEventHandler(this.XAxis_ScaleTitleEvent);
            this.ContextMenuBuilder += new ContextMenuBuilderEventHandler(this.Histogram_ContextMenuBuilder);

            // Created at X 0 and hidden; RefreshDataInternal moves it to the average once samples
            // exist.
            AvgLine = new LineObj(Color.FromArgb(0, 205, 0), 0d, -10d, 0d, 110d);
            AvgLine.IsClippedToChartRect = true;
            AvgLine.IsVisible = false;
            AvgLine.Line.Width = 2f;
            AvgLine.Line.Style = DashStyle.Dash;
            AvgLine.Line.IsAntiAlias = true;
            GraphPane.GraphObjList.Add(AvgLine);

            if (UseLimits)
            {
                if (!KMBConvert.IsNaNInfinityOrMaxMin(MinLimit))
                {
                    // The marker's X is the limit in data units. RefreshDataInternal later reads
                    // Location.X back as the limit value for the text box and for ZoomLimits.
                    MinLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MinLimit, -500d, MinLimit, 5000d);
                    MinLimitLine.IsClippedToChartRect = true;
                    MinLimitLine.Line.Width = 2f;
                    GraphPane.GraphObjList.Add(MinLimitLine);
                }
                if (!KMBConvert.IsNaNInfinityOrMaxMin(MaxLimit))
                {
                    MaxLimitLine = new LineObj(Color.FromArgb(255, 50, 0), MaxLimit, -500d, MaxLimit, 5000d);
                    MaxLimitLine.IsClippedToChartRect = true;
                    MaxLimitLine.Line.Width = 2f;
                    GraphPane.GraphObjList.Add(MaxLimitLine);
                }
            }

            if (DrawNotLicensedMessage)
            {
                TextObj notLicensed = new TextObj(".." + Translation.ForEvaluationPurposesOnly + "..", 0.5, 0.5, CoordType.ChartFraction, AlignH.Center, AlignV.Center);
                notLicensed.FontSpec.Angle = 30f;
                notLicensed.FontSpec.FontColor = Color.Gray;
                notLicensed.FontSpec.Size = 20f;
                notLicensed.FontSpec.IsAntiAlias = true;
                GraphPane.GraphObjList.Add(notLicensed);
            }
            // Wheel events reach this handler even though ZedGraph's own wheel zoom is disabled,
            // so the Y zoom below is the only wheel behaviour.
            this.MouseWheel += new MouseEventHandler(this.Histogram_MouseWheel);
        }

        /// <summary>
        /// Removes ZedGraph's "set_default" entry and adds a Type submenu. Its items A, B and C
        /// stand for plot types 0, 1 and 2, and the current one is checked.
        /// </summary>
        private void Histogram_ContextMenuBuilder(ZedGraphControl sender, ContextMenuStrip menuStrip, Point mousePt, ContextMenuObjectState objState)
        {
            menuStrip.Items.RemoveByKey("set_default");
            menuStrip.Items.Add(new ToolStripSeparator());
            ToolStripMenuItem typeItem = new ToolStripMenuItem(Translation.Type);
            menuStrip.Items.Add(typeItem);
            (typeItem.DropDownItems.Add("A", null, new EventHandler(this.submenu_Click)) as ToolStripMenuItem).Checked = Type == 0;
            (typeItem.DropDownItems.Add("B", null, new EventHandler(this.submenu_Click)) as ToolStripMenuItem).Checked = Type == 1;
            (typeItem.DropDownItems.Add("C", null, new EventHandler(this.submenu_Click)) as ToolStripMenuItem).Checked = Type == 2;
        }

        /// <summary>
        /// Maps the clicked item text to a plot type: "C" gives 2 and any text other than "A" or
        /// "C" gives 1. The plot is rebuilt only when the type changes. RefreshData(-1) is the
        /// completion call, so the counts already held are redrawn with the new geometry.
        /// </summary>
        private void submenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            byte newType = 1;
            switch (item.Text)
            {
                case "A":
                    newType = 0;
                    break;
                case "C":
                    newType = 2;
                    break;
            }
            if (newType != Type)
            {
                Type = newType;
                RefreshData(-1);
            }
        }

        /// <summary>
        /// Re-applies alpha and border to every existing bar after SetBarType has changed them,
        /// keeping each bar's own colour, then repaints.
        /// </summary>
        public void RefreshBarType()
        {
            foreach (CurveItem curve in GraphPane.CurveList)
            {
                if (curve is BarItem)
                {
                    BarItem bar = curve as BarItem;
                    bar.Bar.Border.IsVisible = barBorder;
                    // The border width is set together with visibility so that a hidden border
                    // takes no space.
                    bar.Bar.Border.Width = barBorder ? 1 : 0;
                    bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, bar.Color));
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Changes only the settings used for bars created later and for the pane's bar layout;
        /// call RefreshBarType afterwards to restyle bars that already exist.
        /// </summary>
        public void SetBarType(int id)
        {
            switch (id)
            {
                case 0:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.Cluster;
                    barBorder = false;
                    break;
                case 1:
                    alpha = 150;
                    GraphPane.BarSettings.Type = BarType.Cluster;
                    barBorder = true;
                    break;
                case 2:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.Stack;
                    barBorder = false;
                    break;
                case 3:
                    alpha = 255;
                    GraphPane.BarSettings.Type = BarType.Overlay;
                    barBorder = false;
                    break;
            }
        }

        private string XAxis_ScaleTitleEvent(Axis axis)
        {
            return "[" + pUnit + "]";
        }

        /// <summary>
        /// Axis values stay in base units; they are scaled by the same multiplier that produced
        /// pUnit in the axis title.
        /// </summary>
        private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            return (val * mul).ToString("0.###");
        }

        /// <summary>
        /// Builds the hover text for a point: its value range, its raw count and its share of the
        /// list total.
        /// </summary>
        private string Histogram_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            HistogramPPList list = curve.Points as HistogramPPList;
            int count = list.Count;
            string from, to;
            // For the cumulative line, types 0 and 1 start with an anchor point of count zero,
            // which gets no tooltip. Type 0 counts from MinCat, so the range starts at X[0]; types
            // 1 and 2 include values below range, so the range starts at minus infinity. With type
            // 1 the last point also includes values above range, shown as plus infinity.
            if (list is ComulativeList)
            {
                if (Type != 2 && iPt == 0)
                {
                    return "";
                }
                from = list.PlotType == 0 ? KMBConvert.DoubleToString(list.X[0] * mul, 4) : "-∞";
                to = iPt == count - 1 && list.PlotType == 1 ? "+∞" : KMBConvert.DoubleToString(list.X[iPt] * mul, 4) + pUnit;
            }
            else
            {
                // Bar points sit at bucket centres, so the edges are the centre plus or minus half
                // a bar width. With type 1 the first and last bars are the open-ended outer
                // buckets.
                float center = list.X[iPt];
                float width = list.BarWidth;
                float left = center - width / 2f;
                float right = center + width / 2f;
                from = iPt == 0 && list.PlotType == 1 ? "-∞" : KMBConvert.DoubleToString(left * mul, 4);
                to = iPt == count - 1 && list.PlotType == 1 ? "+∞" : KMBConvert.DoubleToString(right * mul, 4) + pUnit;
            }
            // The share uses the list's CntAll. For type 0 that total leaves out the outer
            // buckets, and for the cumulative line of type 2 it includes the above-range bucket.
            string percent = KMBConvert.DoubleToString((float)list.Y[iPt] / (float)list.CntAll * 100f, 3);
            return string.Format(Translation.To123, from, to, list.Y[iPt], percent);
        }

        /// <summary>
        /// Resets the statistics before a new load; the bucket counts are left untouched.
        /// </summary>
        public void InitMinMax()
        {
            Sum = 0d;
            Min = float.MaxValue;
            Max = float.MinValue;
            Samples = 0L;
        }

        /// <summary>
        /// Derives the bucket range from the observed Min and Max. It does nothing when either
        /// fails the same check AddToMinMax applies to samples, which leaves CatWidth at 0 and
        /// makes AddToCat ignore values.
        /// </summary>
        public void InitCategories(int Count)
        {
            if (KMBConvert.IsNaNInfinityOrMaxMin(Min) || KMBConvert.IsNaNInfinityOrMaxMin(Max))
            {
                return;
            }
            // Max is raised by one ten-thousandth of the span so that a value equal to Max falls
            // into the last inner bucket rather than the overflow bucket. Example: Min 0, Max 10,
            // Count 10 gives MaxCat 10.001 and CatWidth 1.0001; the value 10 gives pos 10.999,
            // which is bucket 10.
            InitCategories(Min, Max + (Max - Min) / 10000f, Count);
        }

        /// <summary>
        /// Sets the bucket range and allocates zeroed counts for every curve pair currently in
        /// CurveList. Reversed bounds are swapped, and a range narrower than 1e-05 is widened by
        /// 0.5 on each side, e.g. 230..230 becomes 229.5..230.5. Call it after all AddCurve calls,
        /// because the number of rows in Counts is fixed here.
        /// </summary>
        public void InitCategories(float min, float max, int Count)
        {
            if (min > max)
            {
                MinCat = max;
                MaxCat = min;
            }
            else
            {
                MinCat = min;
                MaxCat = max;
            }
            if (MaxCat - MinCat < 1e-05)
            {
                MinCat -= 0.5f;
                MaxCat += 0.5f;
            }
            // Two extra slots hold the below-range and above-range buckets.
            int size = Count + 2;
            int curves = GraphPane.CurveList.Count / 2;
            Counts = new int[curves][];
            for (int c = 0; c < curves; c++)
            {
                int[] cats = new int[size];
                Counts[c] = cats;
                for (int j = 0; j < size; j++)
                {
                    cats[j] = 0;
                }
            }
            CatWidth = (MaxCat - MinCat) / Count;
        }

        /// <summary>
        /// Bins one value for curve ID. Values below MinCat go to slot 0. Other values go to slot
        /// (val - MinCat) / CatWidth + 1, truncated, and anything at or past the last slot goes to
        /// the overflow slot. Example: MinCat 200, CatWidth 5, val 212 gives pos 3.4, which is slot
        /// 3, covering [210, 215).
        /// </summary>
        public void AddToCat(int ID, float val)
        {
            if (KMBConvert.IsNaNInfinityOrMaxMin(val))
            {
                return;
            }
            if (CatWidth == 0f)
            {
                return;
            }
            int index = 0;
            // All rows of Counts have the same length, so the first row gives the slot count for
            // every curve.
            int size = Counts[0].Length;
            if (val >= MinCat)
            {
                float pos = (val - MinCat) / CatWidth + 1f;
                if (pos >= size)
                {
                    index = size - 1;
                }
                else
                {
                    index = (int)pos;
                }
            }
            Counts[ID][index]++;
        }

        /// <summary>
        /// Adds a sample to Min, Max, Sum and Samples. Values that fail the KMBConvert check are
        /// skipped entirely, so they affect neither the average nor the sample count.
        /// </summary>
        public void AddToMinMax(float val)
        {
            if (KMBConvert.IsNaNInfinityOrMaxMin(val))
            {
                return;
            }
            if (val > Max)
            {
                Max = val;
            }
            Sum += val;
            if (val < Min)
            {
                Min = val;
            }
            Samples++;
        }

        /// <summary>
        /// Adds another curve pair and returns its curve index. The line is inserted at the end of
        /// the line half and the bar is appended at the end of the bar half, which keeps the two
        /// halves aligned.
        /// </summary>
        public int AddCurve(string Name)
        {
            int index = GraphPane.CurveList.Count / 2;
            List<Color> usedColors = new List<Color>();
            // Collects the colours of the existing bars, which sit in the second half of
            // CurveList, so the new bar gets a colour that is not yet in use.
            for (int c = 0; c < index; c++)
            {
                usedColors.Add(GraphPane.CurveList[c + index].Color);
            }
            Color barColor = Graf.FindNewColor(usedColors, Graf.CurvePalete, 0, 360);
            // The line colour is the bar colour with each channel halved, rounding up, e.g. (200,
            // 100, 51) becomes (100, 50, 26).
            Color lineColor = Color.FromArgb((barColor.R + 1) / 2, (barColor.G + 1) / 2, (barColor.B + 1) / 2);
            LineItem line = new LineItem(Name, new ComulativeList(), lineColor, SymbolType.Circle);
            line.Label.IsVisible = false;
            line.Symbol.Size = 3f;
            line.Symbol.IsAntiAlias = true;
            line.Symbol.Fill = new Fill(lineColor);
            line.IsY2Axis = true;
            GraphPane.CurveList.Insert(index, line);
            BarItem bar = GraphPane.AddBar(Name, (double[])null, (double[])null, barColor);
            bar.Bar.Border.IsVisible = barBorder;
            bar.Bar.Fill.Brush = new SolidBrush(Color.FromArgb(alpha, barColor));
            return index;
        }

        /// <summary>
        /// Runs the refresh on this control's thread. Progress -1 marks the end of loading; any
        /// other value is passed to the progress bar. Returns true only when the call was
        /// marshalled through Invoke.
        /// </summary>
        public bool RefreshData(int Progress)
        {
            return CallDelegate(delegate
            {
                RefreshDataInternal(Progress);
            }, this);
        }

        /// <summary>
        /// Rebuilds the point lists from Counts, sets the X range and unit prefix, updates the text
        /// box and the Y bounds, and repaints. During the first pass of an automatic load Counts is
        /// still null, so only the statistics text changes.
        /// </summary>
        private void RefreshDataInternal(int Progress)
        {
            if (this.IsDisposed)
            {
                return;
            }
            string samplesText = Samples.ToString();
            HistogramPPList list = null;
            if (Counts != null && Counts.Length > 0)
            {
                int curves = Counts.Length;
                long total = 0L;
                for (int c = 0; c < curves; c++)
                {
                    int[] cats = Counts[c];
                    list = new HistogramPPList(cats, Type, MinCat, MaxCat);
                    total += list.CntAll;
                    // Bar list c goes to the second half of CurveList and its cumulative list to
                    // the first half, matching the layout that AddCurve keeps.
                    GraphPane.CurveList[curves + c].Points = list;
                    GraphPane.CurveList[c].Points = new ComulativeList(cats, Type, MinCat, MaxCat);
                }
                // A total that differs from Samples is shown as counted/sampled. This happens for
                // type 0, which leaves out the outer buckets, and while counting is still in
                // progress.
                if (total != Samples)
                {
                    samplesText = total.ToString() + "/" + Samples.ToString();
                }
                // With type 1 the outer buckets are drawn as bars one bucket width beyond MinCat
                // and MaxCat, so the axis is widened by that width. All curves share one bar
                // width, so the last list's width serves for all of them.
                float margin = Type == 1 ? list.BarWidth : 0f;
                float min = MinCat - margin;
                float max = MaxCat + margin;
                // Widens the range to take in each limit line, then pushes it 0.5% of the widened
                // span beyond the limit. Example: data 200..250 and limit 253 widen max to 253;
                // the gap is 53 * 0.005 = 0.265, so max becomes 253.265.
                if (ZoomLimits)
                {
                    float minLimit = 0f;
                    float maxLimit = 0f;
                    if (MinLimitLine != null)
                    {
                        minLimit = (float)MinLimitLine.Location.X;
                        if (minLimit < min)
                        {
                            min = minLimit;
                        }
                    }
                    if (MaxLimitLine != null)
                    {
                        maxLimit = (float)MaxLimitLine.Location.X;
                        if (maxLimit > max)
                        {
                            max = maxLimit;
                        }
                    }
                    float gap = (max - min) * 0.005f;
                    if (MinLimitLine != null)
                    {
                        minLimit -= gap;
                        if (minLimit < min)
                        {
                            min = minLimit;
                        }
                    }
                    if (MaxLimitLine != null)
                    {
                        maxLimit += gap;
                        if (maxLimit > max)
                        {
                            max = maxLimit;
                        }
                    }
                }
                GraphPane.XAxis.Scale.Min = min;
                GraphPane.XAxis.Scale.Max = max;
                // The prefix is chosen from the larger absolute bound, e.g. bounds -0.002 and
                // 0.001 choose it for 0.002.
                if (min < 0f)
                {
                    min = -min;
                }
                if (max < 0f)
                {
                    max = -max;
                }
                // Sets both pUnit and mul, which the axis title, tick labels and tooltips use.
                pUnit = KMBConvert.GetPrefixUnit(Unit, min > max ? min : max, ref mul);
                AxisChange();
            }
            // With no samples this is 0/0 and gives NaN; it is only shown through GetValue, which
            // prints N/A when Samples is 0.
            float avg = (float)(Sum / Samples);
            string minText = GetValue(Min, Unit);
            string avgText = GetValue(avg, Unit);
            string maxText = GetValue(Max, Unit);
            string text = string.Format(Translation.Samples0Minimum1Average2Maximum3, samplesText, minText, avgText, maxText);
            if (MinLimitLine != null)
            {
                text = text + "\r\n " + Translation.LowLimit + GetValue((float)MinLimitLine.Location.X, Unit);
            }
            if (MaxLimitLine != null)
            {
                text = text + "\r\n " + Translation.HighLimit + GetValue((float)MaxLimitLine.Location.X, Unit);
            }
            TextObj.Text = text;
            // Runs after AxisChange so that the wheel and pan bounds follow the freshly computed Y
            // scales.
            SetYLimits();
            // Loading has finished, so the progress bar is disposed and the user can pan and zoom
            // vertically.
            if (Progress == -1)
            {
                if (ProgressBar != null)
                {
                    ProgressBar.Dispose();
                    ProgressBar = null;
                }
                this.IsEnableVPan = true;
                this.IsEnableVZoom = true;
            }
            else if (ProgressBar != null)
            {
                ProgressBar.Position = Progress;
            }
            if (Samples > 0L)
            {
                AvgLine.IsVisible = true;
                AvgLine.Location.X = avg;
            }
            this.Refresh();
        }

        /// <summary>
        /// Stores the current Y and Y2 ranges, widened by 5% of their span on each side, as the
        /// limits for wheel zoom and panning. Example: a scale of 0..40 gives MinY -2 and MaxY 42.
        /// </summary>
        private void SetYLimits()
        {
            Scale scale = GraphPane.YAxis.Scale;
            double margin = (scale.Max - scale.Min) * 0.05;
            MinY = (float)(scale.Min - margin);
            MaxY = (float)(scale.Max + margin);
            scale = GraphPane.Y2Axis.Scale;
            margin = (scale.Max - scale.Min) * 0.05;
            MinY2 = (float)(scale.Min - margin);
            MaxY2 = (float)(scale.Max + margin);
        }

        /// <summary>
        /// Formats a value with a unit prefix chosen for that value. It returns N/A while no sample
        /// has been counted or when the value fails the KMBConvert check.
        /// </summary>
        private string GetValue(float value, string Unit)
        {
            float factor = 1f;
            string unit = KMBConvert.GetPrefixUnit(Unit, value, ref factor);
            if (Samples != 0L && !KMBConvert.IsNaNInfinityOrMaxMin(value))
            {
                return KMBConvert.DoubleToString(value * factor, 4) + " " + unit;
            }
            return "N/A";
        }

        /// <summary>
        /// Builds histogram controls for the float properties of the given archives and fills them
        /// from the data source. It returns null when there is nothing to show or the user cancels;
        /// otherwise it returns the controls. When DM is given, each control is also docked as a
        /// panel and redrawn during loading. The session, the transaction and every row collection
        /// are released in the finally block.
        /// </summary>
        public static List<Control> CreateHistograms(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager OM, IDisposable session, bool showMesages)
        {
            List<RowCollection> rowsList = new List<RowCollection>();
            bool transaction = false;
            bool ownSession = false;
            List<Control> result = new List<Control>();
            try
            {
                VerifyPluginLicense license = new VerifyPluginLicense();
                bool DrawNotLicensed = !license.isPluginLicensed(typeof(HistogramPlugin));
                // Interactive runs allow far fewer curves than runs without messages.
                int MaxCurves = showMesages ? 50 : 500;
                ContainerControl ParentForm = DM == null ? null : DM.Form;
                SmpIdentify identify = (SmpIdentify)record.identifyDB;
                bool pic = identify.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.Pic });
                bool cosPhi = identify.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.CosPhi });

                List<ArchPropInfo> archInfos = new List<ArchPropInfo>();
                bool tooManyCurves = false;
                int curves = 0;
                // Keeps only properties that return float. Counting stops at the first property
                // beyond MaxCurves, which sets tooManyCurves and is itself left out. Archives
                // without any such property are dropped.
                foreach (ArchProps archProps in ArchProps)
                {
                    ArchPropInfo info = new ArchPropInfo(archProps.arch);
                    foreach (PropertyDescEx prop in archProps.Props)
                    {
                        if (prop != null && prop.GetReturnType() == typeof(float))
                        {
                            PropertyDInfo pdi = new PropertyDInfo(prop, cosPhi, pic);
                            curves++;
                            if (curves > MaxCurves)
                            {
                                tooManyCurves = true;
                                break;
                            }
                            info.PropsI.Add(pdi);
                            info.Props.Add(prop);
                        }
                    }
                    if (info.Props.Count > 0)
                    {
                        archInfos.Add(info);
                    }
                    if (tooManyCurves)
                    {
                        break;
                    }
                }

                DialogResult DialogResultValue = DialogResult.Cancel;
                // No usable property: the warning is shown only in interactive runs, and null is
                // returned either way.
                if (curves == 0)
                {
                    if (showMesages)
                    {
                        CallDelegate(delegate
                        {
                            DialogResultValue = MessageBox.Show(ParentForm, Translation.ThereAreNoDataToCreateHistogram, Translation.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }, ParentForm);
                    }
                    return null;
                }
                // Too many curves: the user can go on with the truncated set (OK) or abort
                // (Cancel). Without messages the truncated set is used silently.
                if (tooManyCurves && showMesages)
                {
                    CallDelegate(delegate
                    {
                        DialogResultValue = MessageBox.Show(ParentForm, string.Format(Translation.ThereAreTooManyCurvesForHistogramsItWillBeLimitedTo20Curves, MaxCurves), Translation.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    }, ParentForm);
                    if (DialogResultValue == DialogResult.Cancel)
                    {
                        return null;
                    }
                }

                // A session created here is disposed in the finally block; a session passed in by
                // the caller is left open.
                ownSession = session == null;
                if (ownSession)
                {
                    session = ds.NewSession();
                }
                // Starts as null and is combined with each archive's date range; the result is
                // only handed to the settings dialog.
                DateRange TimeLimits = null;
                foreach (ArchPropInfo info in archInfos)
                {
                    TimeLimits += ds.GetDateRange(record, info.arch, session);
                }
                // Without a requested range a fixed range is queried; otherwise only the end of
                // the range is queried. The last configuration returned supplies the limits for
                // every archive.
                IList<UniConfig> confs = ds.DataStore.GetConfs(record,
                    range == null ? new DateRange(new DateTime(9000, 1, 1), new DateTime(9999, 1, 1)) : new DateRange(range.DateMax, range.DateMax),
                    session as DevExpress.Xpo.Session);
                if (confs != null && confs.Count > 0)
                {
                    UniversalConfigs config = confs[confs.Count - 1].ToUniversalConfigs();
                    foreach (ArchPropInfo info in archInfos)
                    {
                        info.SetLimitsByConfig(config);
                    }
                }

                List<HistProps> Data;
                HistogramSetting setting = null;
                // Interactive runs offer the grouped layout in a modal settings dialog and stop
                // unless it closes with OK. Other runs read bar count, zoom, grouping and bar
                // style from the registry, and use grouping or one histogram per property as that
                // setting says.
                if (showMesages)
                {
                    Data = GetHistogramsGroups(archInfos);
                    CallDelegate(delegate
                    {
                        using (HistogramSettingForm form = new HistogramSettingForm(record, Data, TimeLimits, range))
                        {
                            form.TopMost = true;
                            DialogResultValue = form.ShowDialog(ParentForm);
                            setting = form.Setting;
                        }
                    }, ParentForm);
                    if (DialogResultValue != DialogResult.OK)
                    {
                        return null;
                    }
                }
                else
                {
                    setting = new HistogramSetting(range,
                        RegENVIS.Read("Histogram", "Count", 10),
                        1,
                        RegENVIS.Read("Histogram", "ZoomLimits", 0) == 1,
                        RegENVIS.Read("Histogram", "AutoGroup", 0) == 1,
                        RegENVIS.Read("Histogram", "BarType", 1));
                    Data = setting.AutoGroup ? GetHistogramsGroups(archInfos) : GetHistograms(archInfos);
                }
                if (setting == null)
                {
                    return null;
                }

                List<HistogramGraph> histograms = new List<HistogramGraph>();
                HistogramGraph histogram = null;
                int barsCount = setting.BarsCount;
                byte type = setting.Type;
                range = setting.Range;
                int operations = 0;
                DownloadProgressSummary progress = new DownloadProgressSummary((uint)operations, (DownloadManager)null);
                OM.ReportProgress(progress, (string)null);
                // A transaction is opened only for a uni-archive device with a session created
                // here; it is committed in the finally block.
                transaction = identify.IsUniArch && ownSession;
                if (transaction)
                {
                    ds.DataStore.BeginTransactionG(session as DevExpress.Xpo.Session);
                }

                HistProps CurrentHistProps = null;
                // The control is created through CallDelegate on the parent form so that it
                // belongs to the UI thread. The delegate reads CurrentHistProps and writes
                // histogram, so both are set just before each call.
                SimpleDelegate createHistogram = delegate
                {
                    histogram = new HistogramGraph(DrawNotLicensed, CurrentHistProps.MinLimit, CurrentHistProps.MaxLimit, CurrentHistProps.UseLimits, setting.ZoomLimits, CurrentHistProps.PropsI[0].Name, setting.barType);
                };
                foreach (HistProps hp in Data)
                {
                    int hid = 0;
                    CurrentHistProps = hp;
                    CallDelegate(createHistogram, ParentForm);
                    histograms.Add(histogram);
                    histogram.Auto = hp.Auto;
                    histogram.Type = type;
                    histogram.InitMinMax();
                    histogram.Unit = hp.Unit;
                    // The first property uses the curve pair made by the constructor; each further
                    // one gets a new pair. HID records the curve index that AddToCat uses for that
                    // property.
                    foreach (PropertyDInfo pdi in hp.PropsI)
                    {
                        if (hid != 0)
                        {
                            histogram.AddCurve(pdi.Name);
                        }
                        pdi.histogram = histogram;
                        pdi.HID = hid++;
                    }
                    // Histograms with a preset range get their buckets now; automatic ones wait
                    // until the first pass has found Min and Max.
                    if (!histogram.Auto)
                    {
                        histogram.InitCategories(hp.Min, hp.Max, barsCount);
                    }
                    result.Add(histogram);
                }

                // Every archive's rows are fetched before counting begins, so the progress total
                // is known. Archives that feed an automatic histogram are read twice and count
                // double.
                foreach (ArchPropInfo info in archInfos)
                {
                    RowCollection rows = ds.GetRows(record, info.arch, range, session, 0, false);
                    rowsList.Add(rows);
                    info.SetAnyHistogramAuto();
                    operations += info.AnyAuto ? rows.Count * 2 : rows.Count;
                    progress.OperationCount = (uint)operations;
                    OM.ReportProgress(progress, (string)null);
                }
                // Panels are added before the passes so the histograms can be watched as they
                // fill.
                if (DM != null)
                {
                    AddPanels(DM, record, histograms, ParentForm);
                }

                operations = 0;
                int archCount = archInfos.Count;
                for (int a = 0; a < archCount; a++)
                {
                    ArchPropInfo info = archInfos[a];
                    int done = 0;
                    List<PropertyDescEx> props = info.Props;
                    List<PropertyDInfo> propsI = info.PropsI;
                    int propCount = props.Count;
                    // First pass, only for archives feeding an automatic histogram: it gathers
                    // Min, Max and Sum for those histograms alone, and every 10000 rows it reports
                    // progress and redraws them. Canceling stops the pass at the next row.
                    if (info.AnyAuto)
                    {
                        foreach (KmbStructure item in rowsList[a])
                        {
                            if (OM.isCanceling)
                            {
                                break;
                            }
                            done++;
                            for (int p = 0; p < propCount; p++)
                            {
                                histogram = propsI[p].histogram;
                                if (histogram.Auto)
                                {
                                    object value = props[p].GetValue(item);
                                    if (value is float)
                                    {
                                        histogram.AddToMinMax((float)value);
                                    }
                                }
                            }
                            if (done % 10000 == 0)
                            {
                                progress.OperationsCompleted = operations + done;
                                OM.ReportProgress(progress, (string)null);
                                if (DM != null)
                                {
                                    foreach (HistogramGraph h in histograms)
                                    {
                                        if (h.Auto)
                                        {
                                            h.RefreshData(done);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    operations += done;
                }

                // The collected Min and Max now define the bucket range of each automatic
                // histogram.
                foreach (HistogramGraph h in histograms)
                {
                    if (h.Auto)
                    {
                        h.InitCategories(barsCount);
                    }
                }

                // Second pass, over every archive: each float value is binned into its histogram's
                // curve. Histograms with a preset range collect their statistics here, because
                // their values were not seen in the first pass. Progress is reported and all
                // histograms are redrawn every 4000 rows.
                for (int a = 0; a < archCount; a++)
                {
                    ArchPropInfo info = archInfos[a];
                    int done = 0;
                    List<PropertyDescEx> props = info.Props;
                    List<PropertyDInfo> propsI = info.PropsI;
                    int propCount = props.Count;
                    RowCollection rows = rowsList[a];
                    foreach (KmbStructure item in rows)
                    {
                        if (OM.isCanceling)
                        {
                            break;
                        }
                        done++;
                        for (int p = 0; p < propCount; p++)
                        {
                            object value = props[p].GetValue(item);
                            if (value is float)
                            {
                                float val = (float)value;
                                histogram = propsI[p].histogram;
                                histogram.AddToCat(propsI[p].HID, val);
                                if (!histogram.Auto)
                                {
                                    histogram.AddToMinMax(val);
                                }
                            }
                        }
                        if (done % 4000 == 0)
                        {
                            progress.OperationsCompleted = operations + done;
                            OM.ReportProgress(progress, (string)null);
                            if (DM != null)
                            {
                                foreach (HistogramGraph h in histograms)
                                {
                                    h.RefreshData(done);
                                }
                            }
                        }
                    }
                    operations += done;
                    // Each archive ends with the completion refresh. The rows are disposed and
                    // their slot set to null so the finally block does not dispose them again.
                    foreach (HistogramGraph h in histograms)
                    {
                        h.RefreshData(-1);
                    }
                    rows.Dispose();
                    rowsList[a] = null;
                    if (OM.isCanceling)
                    {
                        break;
                    }
                }
                progress.OperationsCompleted = operations;
                OM.ReportProgress(progress, (string)null);
            }
            finally
            {
                // Releases any row collections left by an early return, an exception or a cancel,
                // then commits and closes what this method opened.
                foreach (RowCollection rows in rowsList)
                {
                    if (rows != null)
                    {
                        rows.Dispose();
                    }
                }
                if (transaction)
                {
                    ds.DataStore.CommitTransactionG(session as DevExpress.Xpo.Session);
                }
                if (ownSession)
                {
                    session.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Puts each histogram into its own panel docked at the bottom. Every panel after the first
        /// is tabbed into the first root panel, and only the last one is shown. The delegate reads
        /// histogram and Index from the loop, which works because CallDelegate runs it before the
        /// loop moves on.
        /// </summary>
        private static void AddPanels(DockManager DM, SmpMeasNameDB record, List<HistogramGraph> Histograms, Control frm)
        {
            HistogramGraph histogram = null;
            DockPanel panel = null;
            string recordMeasurementPath = record.MeasurementPath;
            int LastIndex = Histograms.Count - 1;
            int Index = 0;
            SimpleDelegate addHistogramPanel = delegate
            {
                panel = DM.AddPanel(DockingStyle.Bottom);
                if (DM.Panels.Count > 1)
                {
                    panel.DockAsTab(DM.RootPanels[0]);
                }
                else
                {
                    // The first panel gets a height that is clamped to the available space, so it
                    // takes as much room as the dock allows.
                    panel.Height = 10000;
                }
                // With more than one curve pair the caption names the unit; with a single pair it
                // names the curve.
                string caption = recordMeasurementPath + " - " + (histogram.GraphPane.CurveList.Count > 2 ? histogram.Unit : histogram.GraphPane.CurveList[0].Label.Text);
                panel.Text = "Histogram: " + caption;
                panel.TabText = "H:" + caption;
                histogram.Dock = DockStyle.Fill;
                panel.Controls.Add(histogram);
                if (Index == LastIndex)
                {
                    panel.Show();
                }
            };
            for (Index = 0; Index <= LastIndex; Index++)
            {
                histogram = Histograms[Index];
                if (histogram != null)
                {
                    CallDelegate(addHistogramPanel, frm);
                }
            }
        }

        /// <summary>
        /// Groups properties into shared histograms by a key from the quantity attribute, in order
        /// of first appearance. Total-phase quantities get the prefix "3/" and N, PE and NPE
        /// quantities get "N/". Properties of other phases whose keys match share one histogram
        /// across all archives.
        /// </summary>
        private static List<HistProps> GetHistogramsGroups(List<ArchPropInfo> ArchPropsE)
        {
            Dictionary<string, HistProps> groups = new Dictionary<string, HistProps>();
            List<HistProps> result = new List<HistProps>();
            foreach (ArchPropInfo info in ArchPropsE)
            {
                int count = info.PropsI.Count;
                for (int w = 0; w < count; w++)
                {
                    string key;
                    EPhase phase = info.Props[w].QuantityAtribute.GetPhase(out key);
                    if (phase == EPhase.Total)
                    {
                        key = "3/" + key;
                    }
                    else if (phase == EPhase.N || phase == EPhase.PE || phase == EPhase.NPE)
                    {
                        key = "N/" + key;
                    }
                    HistProps hp;
                    if (!groups.TryGetValue(key, out hp))
                    {
                        hp = new HistProps();
                        groups.Add(key, hp);
                        result.Add(hp);
                    }
                    hp.PropsI.Add(info.PropsI[w]);
                }
            }
            return result;
        }

        /// <summary>
        /// Makes one histogram per float property, in archive and property order.
        /// </summary>
        private static List<HistProps> GetHistograms(List<ArchPropInfo> ArchPropsE)
        {
            List<HistProps> result = new List<HistProps>();
            foreach (ArchPropInfo info in ArchPropsE)
            {
                foreach (PropertyDInfo pdi in info.PropsI)
                {
                    result.Add(new HistProps(pdi));
                }
            }
            return result;
        }

        /// <summary>
        /// Zooms both Y axes around the cursor; it works only after loading has finished and
        /// vertical zoom is enabled.
        /// </summary>
        private void Histogram_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.IsEnableVZoom)
            {
                ZoomAx(GraphPane.YAxis.Scale, e.Y, e.Delta, MinY, MaxY);
                ZoomAx(GraphPane.Y2Axis.Scale, e.Y, e.Delta, MinY2, MaxY2);
            }
        }

        /// <summary>
        /// Moves both ends toward the value under the cursor by delta/1200 of their distance, so
        /// positive delta zooms in and negative delta zooms out. Example: scale 0..100, cursor at
        /// 50, delta 120 gives 5..95. Zooming in stops below a span of 1e-05, and the result is
        /// clamped to the stored bounds.
        /// </summary>
        private void ZoomAx(Scale scale, int y, int delta, double min, double max)
        {
            double center = scale.ReverseTransform(y);
            double newMin = scale.Min;
            double newMax = scale.Max;
            newMin += (center - newMin) * delta / 1200d;
            newMax -= (newMax - center) * delta / 1200d;
            if (newMax - newMin < 1e-05 & delta > 0)
            {
                return;
            }
            if (newMin < min)
            {
                newMin = min;
            }
            if (newMax > max)
            {
                newMax = max;
            }
            scale.Min = newMin;
            scale.Max = newMax;
            AxisChange();
            this.Invalidate();
        }

        /// <summary>
        /// Once vertical panning is on, it shifts any Y scale that has been dragged past its bounds
        /// back inside them, keeping its span. Then it stretches the average line over the visible
        /// left-axis range.
        /// </summary>
        private void Histogram_Paint(object sender, PaintEventArgs e)
        {
            if (this.IsEnableVPan)
            {
                Scale scale = GraphPane.YAxis.Scale;
                double span = scale.Max - scale.Min;
                if (scale.Min < MinY)
                {
                    scale.Min = MinY;
                    scale.Max = MinY + span;
                }
                else if (scale.Max > MaxY)
                {
                    scale.Max = MaxY;
                    scale.Min = MaxY - span;
                }
                scale = GraphPane.Y2Axis.Scale;
                span = scale.Max - scale.Min;
                if (scale.Min < MinY2)
                {
                    scale.Min = MinY2;
                    scale.Max = MinY2 + span;
                }
                else if (scale.Max > MaxY2)
                {
                    scale.Max = MaxY2;
                    scale.Min = MaxY2 - span;
                }
            }
            if (AvgLine != null)
            {
                Scale yScale = GraphPane.YAxis.Scale;
                AvgLine.Location.Y = yScale.Min;
                AvgLine.Location.Height = yScale.Max - yScale.Min;
            }
        }

        /// <summary>
        /// Runs Del on cntrl's thread when a cross-thread call is needed and possible, and
        /// otherwise runs it on the calling thread. Returns true only when Invoke ran it.
        /// </summary>
        private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
        {
            bool invoked = false;
            InvalidOperationException innerException = null;
            // The wrapper keeps an InvalidOperationException thrown by Del apart from one thrown
            // by Invoke itself. An exception from Invoke makes the caller run Del directly. An
            // exception from Del is thrown again on the calling thread after Invoke returns.
            SimpleDelegate wrapper = delegate
            {
                try
                {
                    Del();
                }
                catch (InvalidOperationException ex)
                {
                    innerException = ex;
                }
            };
            if (cntrl != null && cntrl.InvokeRequired && cntrl.IsHandleCreated)
            {
                try
                {
                    cntrl.Invoke(wrapper);
                    invoked = true;
                }
                catch (InvalidOperationException)
                {
                    Del();
                }
                if (innerException != null)
                {
                    throw innerException;
                }
            }
            else
            {
                Del();
            }
            return invoked;
        }

        /// <summary>
        /// Bar points for one curve. X holds bucket centres, Y holds raw counts, and CntAll is the
        /// total that percentages are taken against. The indexer turns counts into percentages when
        /// Percent is set.
        /// </summary>
        public class HistogramPPList : IPointList, ICloneable
        {
            public float[] X;
            public int[] Y;
            public int CntAll;
            public float BarWidth;
            public byte PlotType = 1;
            public bool Percent = true;

            public HistogramPPList()
            {
            }

            /// <summary>
            /// Builds the bar list from one row of Counts. PlotType keeps the type as given, while
            /// geometry uses the type limited to 2. Type 1 keeps all slots, with the outer ones one
            /// bar width beyond the range; other types keep only the inner buckets. Example: 12
            /// slots from 200 to 250 give width 5; type 1 centres run 197.5..252.5, and other types
            /// run 202.5..247.5.
            /// </summary>
            public HistogramPPList(int[] Counts, byte Type, float min, float max)
            {
                if (Counts != null && Counts.Length > 0)
                {
                    PlotType = Type;
                    int size = Counts.Length;
                    CntAll = 0;
                    if (Type > 2)
                    {
                        Type = 2;
                    }
                    // Types 1 and 2 count the outer buckets in the total; type 0 leaves them out.
                    if (Type > 0)
                    {
                        for (int j = 0; j < size; j++)
                        {
                            CntAll += Counts[j];
                        }
                    }
                    else
                    {
                        for (int j = 1; j < size - 1; j++)
                        {
                            CntAll += Counts[j];
                        }
                    }
                    BarWidth = (max - min) / (size - 2);
                    // Shifts by half a bucket so that min + j * BarWidth is the centre of slot j.
                    min -= 0.5f * BarWidth;
                    if (Type == 1)
                    {
                        Y = new int[size];
                        X = new float[size];
                        for (int j = 0; j < size; j++)
                        {
                            X[j] = min + j * BarWidth;
                            Y[j] = Counts[j];
                        }
                        return;
                    }
                    // Leaves out slots 0 and size-1 and shifts the rest down by one.
                    size--;
                    Y = new int[size - 1];
                    X = new float[size - 1];
                    for (int j = 1; j < size; j++)
                    {
                        X[j - 1] = min + j * BarWidth;
                        Y[j - 1] = Counts[j];
                    }
                }
            }

            public PointPair this[int index]
            {
                get
                {
                    // A zero CntAll makes this a float division by zero, so no exception is
                    // thrown.
                    return new PointPair(X[index], Percent ? (float)Y[index] / (float)CntAll * 100f : Y[index]);
                }
            }

            public int Count
            {
                get
                {
                    // Returns 0 when the lists are unset, so an empty curve draws nothing.
                    if (X != null && Y != null)
                    {
                        return X.Length;
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Copies CntAll, Percent and element copies of X and Y.
            /// </summary>
            public object Clone()
            {
                HistogramPPList copy = new HistogramPPList();
                copy.CntAll = CntAll;
                copy.Percent = Percent;
                if (X != null)
                {
                    int size = X.Length;
                    copy.X = new float[size];
                    for (int j = 0; j < size; j++)
                    {
                        copy.X[j] = X[j];
                    }
                }
                if (Y != null)
                {
                    int size = Y.Length;
                    copy.Y = new int[size];
                    for (int j = 0; j < size; j++)
                    {
                        copy.Y[j] = Y[j];
                    }
                }
                return copy;
            }
        }

        /// <summary>
        /// Cumulative points for one curve: each point sits at the upper edge of a bucket and holds
        /// the running count up to it. The Percent indexer inherited from the base class turns that
        /// count into a share of CntAll.
        /// </summary>
        public class ComulativeList : HistogramPPList
        {
            public ComulativeList()
            {
            }

            public ComulativeList(int[] Counts, byte Type, float min, float max)
            {
                PlotType = Type;
                int size = Counts.Length;
                BarWidth = (max - min) / (size - 2);
                int sum = 0;
                switch (Type)
                {
                    // Type 0: a zero anchor at MinCat, then one point per inner bucket; the outer
                    // buckets are left out of both sums and total. Example: 12 slots from 200 to
                    // 250 give X 200, 205 .. 250.
                    case 0:
                        size--;
                        Y = new int[size];
                        X = new float[size];
                        size--;
                        X[0] = min;
                        Y[0] = 0;
                        min += BarWidth;
                        for (int j = 0; j < size; j++)
                        {
                            sum += Counts[j + 1];
                            X[j + 1] = min + j * BarWidth;
                            Y[j + 1] = sum;
                        }
                        CntAll = sum;
                        break;
                    // Type 1: a zero anchor one bucket below MinCat, then one point per slot, with
                    // the below-range slot at MinCat and the above-range slot one bucket past
                    // MaxCat. The total covers every slot.
                    case 1:
                        Y = new int[size + 1];
                        X = new float[size + 1];
                        X[0] = min - BarWidth;
                        Y[0] = 0;
                        for (int j = 0; j < size; j++)
                        {
                            sum += Counts[j];
                            X[j + 1] = min + j * BarWidth;
                            Y[j + 1] = sum;
                        }
                        CntAll = sum;
                        break;
                    // Type 2: no anchor. The first point is the below-range count at MinCat and
                    // the last point is at MaxCat. The above-range count is left out of the curve
                    // but added to CntAll, so the curve ends below 100% when values exceed the
                    // range.
                    case 2:
                        size--;
                        Y = new int[size];
                        X = new float[size];
                        for (int j = 0; j < size; j++)
                        {
                            sum += Counts[j];
                            X[j] = min + j * BarWidth;
                            Y[j] = sum;
                        }
                        CntAll = sum + Counts[size];
                        break;
                }
            }
        }
    }
}
