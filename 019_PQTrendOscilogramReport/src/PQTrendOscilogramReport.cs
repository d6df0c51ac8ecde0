/*
 * Builds a report subreport of PQ events. Events come from oscillogram and trend archives, read
 * through the data source for each measurement record. Records without a uni archive are handled
 * in CreateReport. Their trend and oscillogram rows are merged by start time into one chart per
 * event, or into a single event table when Show is 3. Records with a uni archive go through
 * CreateUniReport. In table mode it lists event times in chunked tables. Otherwise CreateGraphs
 * and OscilogramGrafData cut each event's samples into fixed-length time windows. Each window is
 * rendered as a ZedGraph image in a separate connected graph report. The instance fields ms, mul
 * and defFreq are shared scratch state written by each getWave call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Facade;
using KMB;
using KMB.Types;
using System.Drawing;
using KMB.GUILib.TT.Reports;
using KMB.GUILib;
using KMB.GUILib.TT;
using ZedGraph;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;
using DevExpress.XtraPrinting;
using System.Collections;
using System.Reflection;
using IOperationManager = ENVIS.Facade.IOperationManager;
using XRLabel = DevExpress.XtraReports.UI.XRLabel;

namespace PQTrendOscilogramReport
{
    [PluginDescAttribute("cs", "Report PQ Trendů a oscilogramů", "Vytvaří protokoly z PQ trendů a oscilogramů")]
    [PluginDescAttribute("PQ Trend&Oscillogram Report", "Create report with PQ Trends and Oscillograms")]
    [PluginID(514)]
    [PluginDescAttribute("de", "PQ Trend&Oscillogram Report", "Report mit PQ-Trends und Oszillogrammen.")]
    public class PQTrendOscilogramReport : IReportPlugin
    {
        /// <summary>
        /// Created lazily by the SettingPanel getter; CreateReport returns null until that getter
        /// has run once.
        /// </summary>
        private SettingPanel settingPanel;

        /// <summary>
        /// Returns the same SettingPanel instance on every call, so settings edited there are the
        /// ones CreateReport later reads.
        /// </summary>
        public ReportPage SettingPanel
        {
            get 
            {
                if (settingPanel == null) settingPanel = new SettingPanel();
                return settingPanel; 
            }
        }

        /// <summary>
        /// Returns a subreport whose source is a freshly built XtraReport_TT. Uni-archive records
        /// are added first by CreateUniReport, then each other record's events are appended below
        /// at the running vertical position yr. Returns null when the settings page was never
        /// created.
        /// </summary>
        public DevExpress.XtraReports.UI.XRSubreport CreateReport(
            List<SmpMeasNameDB> records, DateRange range, IDataSource ds,
            IDisposable session, ReportInterval interval, IOperationManager opManager)
        {
            if (settingPanel == null) return null;
            // Falls back to a default Setting when the panel's setting is not a Setting instance.
            Setting set =  this.SettingPanel.setting as Setting;
            if (set == null) set = new Setting(null);

            VerifyPluginLicense lic = new VerifyPluginLicense();
            // An unlicensed plugin still produces the report, but every chart gets a watermark
            // text (see the isNL branch in AddReport and CreateGraph).
            bool isNL = !lic.isPluginLicensed(typeof(PQTrendOscilogramReport));

            float yr = 0;
            XtraReport_TT report = new XtraReport_TT(false, false);
            DevExpress.XtraReports.UI.XRSubreport srep = new DevExpress.XtraReports.UI.XRSubreport();
            srep.ReportSource = report;

            RowCollection rcOsc = null;
            RowCollection rcTrend = null;
            ArchDescriptionDB osc, tr;

            // Show selects the content: 0 both kinds, 1 oscillograms only, 2 trends only, 3 both
            // as a table without graphs.
            bool showOsc = set.Show == 1 || set.Show == 0 || set.Show == 3;
            bool showTrend = set.Show == 2 || set.Show == 0 || set.Show == 3;
            bool showGraphs = set.Show != 3;

            IEnumerator<KmbStructure> rcOscEn = null, rcTrendEn = null;
            SmpArchivePqEventTrendArchiveDB trend = null;
            SmpArchivePqOscilogramDB wave = null;

            bool isReport = false;
            bool head = false;
            XRLabel labelHeadPU = null;
            Report_UT uTable = null;
            bool ignoreDist = false;

            // detaillCnt is the next free table row in table mode (row 0 is the header). detailH
            // is the chart height in report units for graph mode.
            int detaillCnt = 1;
            int detailH = 430;

            // Runs before the loop so uni-archive output sits above the per-record charts; yr is
            // advanced by whatever it adds.
            bool isUniReport = CreateUniReport(report, records, range, set,
                session, ds, opManager, isNL, interval, ref yr);

            foreach (SmpMeasNameDB snd in records)
            {
                // Uni-archive records were already handled by CreateUniReport.
                if (snd.identifyDB.IsUniArch) continue;

                isReport = false;
                if (showTrend)
                {
                    // Archive type 9 is read as trend rows and 8 as oscillogram rows; a null
                    // description means the record has no such archive, and that source is simply
                    // left empty.
                    tr = ArchDescriptionDB.CreateArchiveDescription((byte)9, snd.identifyDB);
                    if (tr == null)
                    {
                        trend = null;
                        rcTrend = null;
                    }
                    else
                    {
                        rcTrend = ds.GetRows(snd, tr, range, session, 0, false);
                        rcTrendEn = rcTrend.GetEnumerator();
                        // Each source keeps one current row. The while loop below consumes
                        // whichever is earlier and then advances that enumerator.
                        trend = rcTrendEn.MoveNext() ? rcTrendEn.Current as SmpArchivePqEventTrendArchiveDB : null;
                    }
                }
                else trend = null;
                if (showOsc)
                {
                    osc = ArchDescriptionDB.CreateArchiveDescription((byte)8, snd.identifyDB);
                    if (osc == null)
                    {
                        wave = null;
                        rcOsc = null;
                    }
                    else
                    {
                        rcOsc = ds.GetRows(snd, osc, range, session, 0, false);
                        rcOscEn = rcOsc.GetEnumerator();
                        wave = rcOscEn.MoveNext() ? rcOscEn.Current as SmpArchivePqOscilogramDB : null;
                    }
                }
                else wave = null;

                // Table mode sizes the table up front from both row counts plus one header row.
                // For example, 3 trends and 2 oscillograms give a 6-row table. With no rows no
                // table is made. detaillCnt is then reset to 1, the first data row.
                if (!showGraphs)
                {
                    detaillCnt = (rcTrend == null ? 0 : rcTrend.Count) + (rcOsc == null ? 0 : rcOsc.Count) + 1;
                    if (detaillCnt > 1)
                    {
                        uTable = new Report_UT(detaillCnt, 3);
                        uTable.SetText(0, Resources.Translation.TimeOfEvent, Resources.Translation.Type, Resources.Translation.Source);
                    }
                    else uTable = null;
                    detaillCnt = 1;
                }

                // Merges the two row streams until both are exhausted; a cancel request stops the
                // merge and, further down, the record loop.
                while (trend != null || wave != null)
                {
                    if (opManager != null && opManager.isCanceling) break;
                    // Charts get height 430, but 410 when they follow a header or measurement-path
                    // label. ignoreDist carries the reduced height over to the second chart of the
                    // whole report.
                    detailH = 430;
                    if (ignoreDist)
                    {
                        ignoreDist = false;
                        detailH = 410;
                    }
                    // The report heading is created once, on the first event found in any record;
                    // its label becomes the bookmark parent of every measurement-path label.
                    if (!head)
                    {
                        if (!isReport) ignoreDist = true;
                        detailH = 410;
                        head = true;
                        labelHeadPU = Report_UT.CreateLabel(Resources.Translation.PQTrendsOscillograms, TextAlignment.MiddleCenter, ref yr);
                        report.AddLabelBM(labelHeadPU, null);
                    }
                    // The measurement-path label is added once per record, only when that record
                    // has at least one event.
                    if (!isReport)
                    {
                        detailH = 410;
                        isReport = true;
                        report.AddLabelBM(Report_UT.CreateLabel(snd.MeasurementPath, TextAlignment.MiddleLeft, ref yr), labelHeadPU);
                    }

                    // Takes the trend when there are no oscillograms left or when the trend starts
                    // no later than the current oscillogram. Ties therefore go to the trend, and
                    // two time-ordered streams produce time-ordered output.
                    if (wave == null || (trend != null && trend.StartTime <= wave.StartTime))
                    {
                        if (showGraphs)
                            AddReport(report, trend, ref yr, detailH, isNL);
                        else
                            uTable.SetText(detaillCnt++, trend.key.TimeOfEvent.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss.fff"), Resources.Translation.Trend, trend.PhaseEvent);
                        // Advancing only the consumed stream keeps the other stream's current row
                        // for the next comparison.
                        trend = rcTrendEn.MoveNext() ? rcTrendEn.Current as SmpArchivePqEventTrendArchiveDB : null;
                    }
                    else
                    {
                        if (showGraphs)
                            AddReport(report, wave, ref yr, detailH, isNL);
                        else
                            uTable.SetText(detaillCnt++, wave.key.TimeOfEvent.ToLocalTime().ToString("dd.MM.yyyy HH:mm:ss.fff"), Resources.Translation.Oscillogram);
                        wave = rcOscEn.MoveNext() ? rcOscEn.Current as SmpArchivePqOscilogramDB : null;
                    }
                }
                // The finished table for this record is placed at yr and yr moves past its height
                // plus a 5-unit gap, with 9 more once yr has passed 700.
                if (uTable != null)
                {
                    uTable.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, yr);
                    yr += uTable.Table.SizeF.Height + 5;
                    if (yr > 700) yr += 9;
                    report.Detail.Controls.Add(uTable.Table);
                }

                // Both row collections are disposed per record before moving on or breaking out on
                // cancel.
                if (rcOsc != null) rcOsc.Dispose();
                if (rcTrend != null) rcTrend.Dispose();
                if (opManager != null && opManager.isCanceling) break;
            }

            // When uni graphs were produced, the last control of this report gets a PrintOnPage
            // handler that tells the connected graph report which page it starts on.
            if (isUniReport)
            {
                if (showGraphs)
                {
                    // Guarantees a control exists to attach the handler to; the placeholder text
                    // makes lastControl_PrintOnPage cancel its own printing.
                    if (report.Detail.Controls.Count == 0) 
                        report.Detail.Controls.Add(Report_UT.CreateLabel("$SMAZAT$", TextAlignment.MiddleCenter, ref yr));
                    report.Detail.Controls[report.Detail.Controls.Count - 1].PrintOnPage += lastControl_PrintOnPage;
                }
            }
            else
            {
                // Without uni output and without any event heading, a single "no events" heading
                // is written instead.
                if (!head)
                {
                    labelHeadPU = Report_UT.CreateLabel(Resources.Translation.PQTrendsOscillograms + ": " + Resources.Translation.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref yr);
                    report.AddLabelBM(labelHeadPU, null);
                }
            }

            return srep;
        }

        /// <summary>
        /// Renders one trend or oscillogram row into a GrafWave and places it as a picture. Any
        /// other row type leaves the chart empty.
        /// </summary>
        private void AddReport(XtraReport_TT report, KmbStructure wave, ref float y, int h, bool isNL)
        {
            KMB.GUILib.GrafWave graf = new KMB.GUILib.GrafWave();
            // The chart is drawn at 975 wide and 1.5 times the target height, then scaled into a
            // 650-wide box. Both dimensions shrink by the same factor of 1.5.
            graf.Size = new Size(975, h * 3 / 2);
            if (wave is SmpArchivePqOscilogramDB)
                ShowWave(graf, wave as SmpArchivePqOscilogramDB);
            else if (wave is SmpArchivePqEventTrendArchiveDB)
                ShowWave(graf, wave as SmpArchivePqEventTrendArchiveDB);
            // Calls the ZedGraphControl overload, which disposes graf after taking its image.
            AddReport(report, graf, ref y, h, isNL);
        }

        /// <summary>
        /// Turns a prepared chart into a compressed picture of width 650 and height h at vertical
        /// position y, then advances y by h.
        /// </summary>
        private void AddReport(XtraReport_TT report, ZedGraphControl graf, ref float y, int h, bool isNL)
        {
            const int w = 650;
            graf.MasterPane.Border.IsVisible = false;

            // Evaluation watermark: rotated grey text centred on the whole master pane.
            if (isNL)
            {
                TextObj txt = new TextObj( ".." + Resources.Translation.ForEvaluationPurposesOnly + "..",
                    .5, .5, ZedGraph.CoordType.ChartFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
                txt.FontSpec.Angle = 30;
                txt.FontSpec.FontColor = Color.Gray;
                txt.FontSpec.Size = 20;
                txt.FontSpec.IsAntiAlias = true;
                graf.MasterPane.GraphObjList.Add(txt);
            }

            XRCompressedPictureBox pic;
            // The control is disposed as soon as its image is taken; only the picture box is kept
            // in the report.
            using (Image im = graf.MasterPane.GetImage())
            {
                graf.Dispose();
                pic = new XRCompressedPictureBox(im);
            }
            pic.LocationFloat = new DevExpress.Utils.PointFloat(0, y);
            pic.SizeF = new SizeF(w, h);

            report.Detail.Controls.Add(pic);
            y += h;
        }

        /// <summary>
        /// Fills pane 0 with the three voltage channels and pane 1 with the three current channels
        /// of a trend row. The x axis is milliseconds relative to the event.
        /// </summary>
        private void ShowWave(KMB.GUILib.GrafWave graf, SmpArchivePqEventTrendArchiveDB wave)
        {
            if (wave == null) return;
            ZedGraph.Label title = graf.MasterPane.Title;
            title.Text = "Time of Event: " + wave.key.TimeOfEvent.ToLocalTime().ToString("d.M.yyyy HH:mm:ss.fff");
            Color[] cols = new Color[] {  Color.Brown, Color.Red, Color.Black, Color.Blue };

            // ms is the event's offset from the row start, subtracted from every x so the event
            // sits at x = 0.
            float ms = (float)(wave.TimeOfEventN - wave.StartTime).TotalMilliseconds;
            ushort frq = wave.conf == null ? (ushort)50 : wave.conf.installConfig.defFreq;
            // x step per sample in ms: 10 at 50 Hz and 8.333333 at 60 Hz, half a period of the
            // nominal frequency; without a configuration 50 Hz is assumed.
            float mul = frq == 60 ? 8.333333f : 10;
            // Binds as ((PhaseN - 1) & 15) == 14, e.g. PhaseN 15 or 31. Then the step is ten times
            // longer (100 ms at 50 Hz).
            if ((wave.PhaseN - 1 & 15) == 14) mul *= 10;

            int cnt;
            float[] ve;
            string u;
            int i, j;
            SetRange[] sets = null;
            // Earlier range labels (tag "SET") are removed from pane 1 before new ones are added.
            GrafWave.delObjByTag(graf.MasterPane[1], "SET");
            bool setLabelsAdded = false;
            for (i = 0; i < 2; i++)
            {
                u = i == 0 ? "U" : "I";
                graf.MasterPane[i].CurveList.Clear();
                // Range labels are added only for the first phase in a pane that returns ranges,
                // so each "F" label appears once per pane.
                setLabelsAdded = false;
                for (j = 0; j < 3; j++)
                {
                    sets = null;
                    ve = wave.getWave(i == 0, ref sets, j);
                    if (ve != null)
                    {
                        PointPairList arr = new PointPairList();
                        // Without ranges, sample k sits at k*mul - ms. For example, with mul 10
                        // and ms 40, sample 0 is at -40 ms and sample 5 at 10 ms.
                        if (sets == null || sets.Length == 0)
                        {
                            for (cnt = 0; cnt < ve.Length; cnt++) arr.Add(cnt * mul - ms, ve[cnt]);
                        }
                        else
                        {
                            foreach (SetRange sr in sets)
                            {
                                // Each range gets an "F" label numbered from 1, centred between
                                // its first and last sample and pinned to the top of the chart.
                                if (!setLabelsAdded) GrafWave.AddObj(graf.MasterPane[i], new TextObj("F" + (sr.Set + 1).ToString(), (sr.From + sr.To) * mul / 2 - ms, 0, CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top), "SET", true);
                                for (cnt = sr.From; cnt <= sr.To; cnt++)
                                    arr.Add(cnt * mul - ms, ve[cnt]);
                                // The NaN point one sample after the range breaks the line, so
                                // separate ranges are not joined across the gap.
                                arr.Add(cnt * mul - ms, double.NaN);
                            }
                            setLabelsAdded = true;
                        }
                        // Curves are named U1..U3 or I1..I3 and coloured by phase index from cols.
                        graf.MasterPane[i].AddCurve(u + (j + 1).ToString(), arr, cols[j], SymbolType.None);
                    }
                }
            }
            // Rescales the axes to the new curves before the image is taken.
            graf.AxisChange();
            graf.limitScale();
            graf.Refresh();
        }

        /// <summary>
        /// Converts one oscillogram channel to points in ms relative to the event. faze 0..2 are
        /// the phases, 3 is neutral, and UxI chooses voltage or current. Writes the shared fields
        /// ms, mul and defFreq on every call.
        /// </summary>
        private PointPairList getWave(byte faze, bool UxI, SmpArchivePqOscilogramDB PQ, ref List<SetRange> sets)
        {
            if (PQ == null) return null;
            ms = (float)(PQ.TimeOfEventN - PQ.StartTime).TotalMilliseconds;
            defFreq = PQ.conf == null ? (ushort)50 : PQ.conf.installConfig.defFreq;
            // x step per sample: one nominal period divided by 32 (0.625 ms at 50 Hz, 0.5208333 ms
            // at 60 Hz).
            mul = defFreq == 60 ? .5208333f : .625f;

            float[] vals; 
            // Only the neutral current call fills sets; the other calls leave the caller's sets as
            // they were.
            if ( !UxI && faze == 3 )
                vals = PQ.getWave(UxI, faze, out sets);
            else
                vals = PQ.getWave(UxI, faze);

            PointPairList arr = new PointPairList();
            // Sample i is placed at i*mul - ms. For example, at 50 Hz with ms 20, sample 32 is at
            // 0 ms.
            for (int i = 0; i < vals.Length; i++) arr.Add(i * mul - ms, vals[i]);

            return arr;
        }

        /// <summary>
        /// Draws the four voltage channels in pane 0 and the four current channels in pane 1 for
        /// one oscillogram row. Range labels come from the neutral current call.
        /// </summary>
        private void ShowWave(KMB.GUILib.GrafWave graf, SmpArchivePqOscilogramDB wave)
        {
            if (wave == null) return;
            graf.MasterPane.Title.Text = "Time of Event: " + wave.key.TimeOfEvent.ToLocalTime().ToString("d.M.yyyy HH:mm:ss.fff");
            string u;
            List<SetRange> sets = null;
            for (int i = 0; i < 2; i++)
            {
                graf.MasterPane[i].CurveList.Clear();
                u = i == 0 ? "u" : "i";
                // The curves u1..uN/i1..iN are added in phase order, so CurveList[0] of pane 1 is
                // the phase-1 current used below to position range labels.
                graf.MasterPane[i].AddCurve(u + "1", getWave(0, i == 0, wave, ref sets), Color.Brown, SymbolType.None);
                graf.MasterPane[i].AddCurve(u + "2", getWave(1, i == 0, wave, ref sets), Color.Red, SymbolType.None);
                graf.MasterPane[i].AddCurve(u + "3", getWave(2, i == 0, wave, ref sets), Color.Black, SymbolType.None);
                graf.MasterPane[i].AddCurve(u + "N", getWave(3, i == 0, wave, ref sets), Color.Blue, SymbolType.None);
            }
            
            // Each range label is placed at the x of the phase-1 current sample midway through the
            // range.
            GrafWave.delObjByTag(graf.MasterPane[1], "SET");
            if (sets != null)
            {
                foreach (SetRange sr in sets)
                    GrafWave.AddObj(graf.MasterPane[1], new TextObj("F" + (sr.Set + 1).ToString(), graf.MasterPane[1].CurveList[0][(sr.From + sr.To) / 2].X, 0, CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top),
                        "SET", true);
            }
            graf.AxisChange();
            graf.limitScale();
            graf.Refresh();
        }

        /// <summary>
        /// Appends one tuple per event of archive 17 (typ 1) or 11 (typ 0). Item1 is the event
        /// time, Item2 the time of the first row of the event, Item3 the end of its last row, and
        /// Item4 is typ.
        /// </summary>
        private void GetUniEventTimes(List<TupleS<DateTime, DateTime, DateTime, int>> uniEvents,
                SmpMeasNameDB rec, IDataSource ds, DateRange range, object session, int typ)
        {
            // A record without this archive adds nothing.
            ArchDescriptionDB arcDb = ArchDescriptionDB.CreateArchiveDescription(typ == 1 ? (byte)17 : (byte)11, rec.identifyDB);
            if (arcDb == null) return;

            Type lastType = null, type;
            PropertyDescEx propTime = null;
            PropertyDescEx propSRate = null;
            FieldAcces.FieldGetDelegate<byte[]> fiWSets = null;
            DateTime last = DateTime.MinValue, limit = DateTime.MinValue, nlimit;
            float fb;
            byte[] b;
            UniArchiveBase orw = null, rw;

            using (RowCollection rc = ds.GetRows(rec, arcDb, range, session, 0, false))
            {
                foreach (KmbStructure struc in rc)
                {
                    rw = (UniArchiveBase)struc;
                    type = rw.GetType();
                    // Property lookups are redone only when the row type changes, since rows of
                    // one type share the same properties.
                    if (type != lastType)
                    {
                        propTime = PropertyDescEx.GetByName2("Time_Time of event_C", type);
                        if (propTime == null)
                            propTime = PropertyDescEx.GetByName2("Time of event_C", type);
                        propSRate = PropertyDescEx.GetByName2("Sample Rate_C", type);

                        fiWSets = null;
                        // Only the first float[] property is examined. The waveform byte field is
                        // the field of the same name without the "_C" suffix. If either check
                        // fails, no duration is added to the end time.
                        foreach (PropertyDescEx pe in PropertyDescEx.GetProperties(type, null))
                            if (pe.GetReturnType() == typeof(float[]))
                            {
                                string name = pe.GetName();
                                if (name == null || !name.EndsWith("_C")) break;
                                FieldInfo fi = type.GetField(name.Remove(name.Length - 2));
                                if (fi == null || fi.FieldType != typeof(byte[])) break;
                                fiWSets = FieldAcces.GetFieldGetDelegate<byte[]>(fi);
                                break;
                            }
                        lastType = type;
                    }
                    // Rows of a type without an event-time property are skipped and do not become
                    // the previous row.
                    if (propTime != null)
                    {
                        DateTime time = (DateTime)propTime.GetValue(rw);
                        // A new event time closes the previous group; consecutive rows sharing one
                        // event time belong to the same event.
                        if (time != last)
                        {
                            // limit stays MinValue until the first group starts, so nothing is
                            // emitted before then.
                            if (limit != DateTime.MinValue)
                            {
                                nlimit = orw.TimeLocal;
                                if (propSRate != null && fiWSets != null)
                                {
                                    fb = (float)propSRate.GetValue(orw);
                                    b = fiWSets(orw);
                                    if (!KMBConvert.IsNaNorInfinity(fb) && fb != 0 && b != null)
                                        nlimit = nlimit.AddSeconds(b.Length / 4 / fb);
                                }
                                // Emitted with the previous group's values, before last and limit
                                // are moved to the new event.
                                uniEvents.Add(new TupleS<DateTime, DateTime, DateTime, int>(last, limit, nlimit, typ));
                            }
                            limit = rw.TimeLocal;
                            last = time;
                        }
                        orw = rw;
                    }
                }
                // Emits the final open group, which no later event time could close.
                if (limit != DateTime.MinValue)
                {
                    nlimit = orw.TimeLocal;
                    if (propSRate != null && fiWSets != null)
                    {
                        fb = (float)propSRate.GetValue(orw);
                        b = fiWSets(orw);
                        if (!KMBConvert.IsNaNorInfinity(fb) && fb != 0 && b != null)
                            nlimit = nlimit.AddSeconds(b.Length / 4 / fb);
                    }
                    uniEvents.Add(new TupleS<DateTime, DateTime, DateTime, int>(last, limit, nlimit, typ));
                }
            }
        }

        /// <summary>
        /// Collects oscillogram (typ 0) and trend (typ 1) events of one uni record and orders them
        /// by event time.
        /// </summary>
        List<TupleS<DateTime, DateTime, DateTime, int>> GetUniEventTimes(SmpMeasNameDB rec, IDataSource ds, DateRange range, object session)
        {
            List<TupleS<DateTime, DateTime, DateTime, int>> uniEvents = new List<TupleS<DateTime, DateTime, DateTime, int>>();

            GetUniEventTimes(uniEvents, rec, ds, range, session, 0);
            GetUniEventTimes(uniEvents, rec, ds, range, session, 1);
            // Only Item1 is compared, so the relative order of two events with equal times is not
            // defined.
            uniEvents.Sort((TupleS<DateTime, DateTime, DateTime, int> a, TupleS<DateTime, DateTime, DateTime, int> b) =>
            {
                return a.Item1.CompareTo(b.Item1);
            }
            );
            return uniEvents;
        }
        /// <summary>
        /// Scratch state written by getWave and read right after it; any caller relying on these
        /// values must call getWave first.
        /// </summary>
        float ms = 0;
        float mul = 0;
        ushort defFreq = 50;

        /// <summary>
        /// Adds the uni-archive part. Returns true when something was produced. In table mode it
        /// writes tables into report at yr; otherwise it builds a separate paged graph report
        /// connected to report.
        /// </summary>
        bool CreateUniReport(XtraReport_TT report, List<SmpMeasNameDB> records, DateRange range, Setting set,
            IDisposable session, IDataSource ds, IOperationManager opManager, bool isNL, ReportInterval interval, ref float yr)
        {
            float h;
            DevExpress.XtraReports.UI.XRPanel detailPanel;

            // Table mode: one event table per uni record with event time, first-row time, end time
            // and type.
            if (set.Show == 3)
            {
                bool isReport = false;
                XRLabel labelHeadPUU = null;
                Report_UT uTable = null;

                int cnt = 0;
                string timeFormat = GridFunctions.fffTimeFormat;
                TupleS<DateTime, DateTime, DateTime, int> uniEvent;

                List<SmpMeasNameDB> noEventRecs = new List<SmpMeasNameDB>();

                // Records without events are collected and listed after all tables, each with its
                // own "no events" label.
                foreach (SmpMeasNameDB rec in records)
                {
                    if (rec.identifyDB.IsUniArch)
                    {
                        List<TupleS<DateTime, DateTime, DateTime, int>> uniEvents = GetUniEventTimes(rec, ds, range, session);
                        if (uniEvents == null || uniEvents.Count == 0)
                        {
                            noEventRecs.Add(rec);
                            continue;
                        }
                        if (!isReport)
                        {
                            isReport = true;
                            labelHeadPUU = Report_UT.CreateLabel(Resources.Translation.PQTrendsOscillograms, TextAlignment.MiddleCenter, ref yr);
                            report.AddLabelBM(labelHeadPUU, null);
                        }

                        cnt = uniEvents.Count;
                        for (int i = 0; i < cnt; i++)
                        {
                            uniEvent = uniEvents[i];
                            // Tables are split every 43 events; each chunk gets its own panel,
                            // measurement label and header row.
                            int rem = i % 43;
                            if (rem == 0)
                            {
                                detailPanel = new DevExpress.XtraReports.UI.XRPanel();
                                detailPanel.WidthF = 650;
                                detailPanel.HeightF = 5;
                                detailPanel.LocationF = new DevExpress.Utils.PointFloat(0, yr);
                                yr += 5;
                                report.Detail.Controls.Add(detailPanel);

                                h = 0;
                                XRLabel measLabel = Report_UT.CreateLabel(rec.MeasurementPath, TextAlignment.MiddleLeft, ref h);
                                if (i == 0)
                                {
                                    measLabel.Bookmark = measLabel.Text;
                                    measLabel.BookmarkParent = labelHeadPUU;
                                }
                                detailPanel.Controls.Add(measLabel);
                                // Row count is 43 data rows plus header, or the remainder plus
                                // header. For example, 100 events give tables of 44, 44 and 15
                                // rows.
                                uTable = new Report_UT(cnt - i >= 43 ? 44 : cnt - i + 1, 4, 1);
                                uTable.SetColumnWeight(3, 0.6f);
                                uTable.SetText(0, Resources.Translation.TimeOfEvent, Resources.Translation.StartTime, Resources.Translation.EndTime, Resources.Translation.Type);
                                uTable.Table.LocationFloat = new DevExpress.Utils.PointFloat(0, h);
                                detailPanel.Controls.Add(uTable.Table);
                            }
                            uTable.SetText(rem + 1, uniEvent.Item1.ToString(timeFormat), uniEvent.Item2.ToString(timeFormat),
                                uniEvent.Item3.ToString(timeFormat), uniEvent.Item4 == 0 ? Resources.Translation.Oscillogram : Resources.Translation.Trend);
                        }
                    }
                }
                // cnt stays 0 only when no uni record produced events, so nothing was added and
                // false is returned.
                if (cnt == 0) return false;
                if (noEventRecs.Count > 0)
                {
                    foreach (SmpMeasNameDB rec in noEventRecs)
                    {
                        report.AddLabelBM(Report_UT.CreateLabel(rec.MeasurementPath + ": " + Resources.Translation.NoEventsHaveBeenFound, TextAlignment.MiddleLeft, ref yr), labelHeadPUU);
                    }
                }
                return true;
            }
            else
            {
                // Graph mode: the charts go into their own Letter-size report with 22-unit
                // margins, landscape when one graph per page is wanted.
                XtraReport_TT graphReport = new XtraReport_TT(false, true);
                graphReport.Margins = new System.Drawing.Printing.Margins(22, 22, 22, 22);
                graphReport.PaperKind = System.Drawing.Printing.PaperKind.Letter;
                if (set.GraphsPerPage == 1) graphReport.Landscape = true;
                int graphW = graphReport.PageWidth - graphReport.Margins.Left - graphReport.Margins.Right;
                int graphH = graphReport.PageHeight - graphReport.Margins.Top - graphReport.Margins.Bottom - 22;
                // Per-chart height: printable height minus 22, 23 and 7 for labels, split by
                // GraphsPerPage, minus 23 for each chart's caption. For example, 1000 with 2 per
                // page gives 462.
                graphH = (graphH - 23 - 7) / set.GraphsPerPage - 23;
                int trendSource = set.TrendSource;
                int showWhat = set.Show;
                int oscAfter = set.OscAfter;
                int oscBefore = set.OscBefore;
                int oscLen = set.OscLen;
                int trendAfter = set.TrendAfter;
                int trendBefore = set.TrendBefore;
                // TrendLen is multiplied by 1000 while OscLen is passed unchanged; CreateGraphs
                // treats both as milliseconds.
                int trendLen = set.TrendLen * 1000;
                // Despite the names, Show 0 enables both flags; Show 3 never reaches this branch.
                bool showOscOnly = showWhat == 1 || showWhat == 0;
                bool showTrendOnly = showWhat == 2 || showWhat == 0;
                // TrendSource 1 draws archive-17 rows (chart type 1). TrendSource 2 draws
                // per-period RMS computed from archive-11 rows (chart type 2). Any other value
                // uses both, with archive 17 taking precedence.
                bool makeTrendFromOsc = trendSource == 1;
                bool makeTrendFromTrend = trendSource == 2;
                int recCnt = records.Count;
                SmpMeasNameDB rec;
                List<OscilogramTrendPicture> pictureList = new List<OscilogramTrendPicture>();
                List<OscilogramTrendPicture> trendList = new List<OscilogramTrendPicture>();

                for (int recID = 0; recID < recCnt; recID++)
                {
                    rec = records[recID];
                    if (!rec.identifyDB.IsUniArch) continue;
                    if (showTrendOnly)
                    {
                        // Trend charts for this mode are drawn from chart type 2.
                        if (makeTrendFromTrend)
                        {
                            CreateGraphs(pictureList, null, rec, recID, range, session, ds, opManager, isNL, 2,
                            trendLen, trendBefore, trendAfter, graphW, graphH);
                        }
                        else if (makeTrendFromOsc)
                        {
                            CreateGraphs(pictureList, null, rec, recID, range, session, ds, opManager, isNL, 1,
                            trendLen, trendBefore, trendAfter, graphW, graphH);
                        }
                        else
                        {
                            // The combined case first renders chart type 1 into trendList. Chart
                            // type 2 then skips every event already present there.
                            CreateGraphs(trendList, null, rec, recID, range, session, ds, opManager, isNL, 1,
                                trendLen, trendBefore, trendAfter, graphW, graphH);
                            CreateGraphs(pictureList, trendList, rec, recID, range, session, ds, opManager, isNL, 2,
                                trendLen, trendBefore, trendAfter, graphW, graphH);
                            // trendList is emptied per record so the skip check only sees this
                            // record's trend events.
                            pictureList.AddRange(trendList);
                            trendList.Clear();
                        }
                    }
                    if (showOscOnly)
                    {
                        CreateGraphs(pictureList, null, rec, recID, range, session, ds, opManager, isNL, 0,
                            oscLen, oscBefore, oscAfter, graphW, graphH);
                    }
                }

                // With no charts the graph report is disposed and false is returned.
                if (pictureList.Count > 0)
                {
                    h = 0;
                    graphReport.PageNumbers();
                    // Links the graph report to the main report; lastControl_PrintOnPage later
                    // sets its starting page.
                    report.connectedReport = new ConnectedReport(graphReport);
                    // Sorts by event time, record, chart type and window start, so all windows of
                    // one event come together in time order.
                    pictureList.Sort(OscilogramTrendPicture.comp);
                    XRLabel labelHeadPUU = Report_UT.CreateLabel(Resources.Translation.PQTrendsOscillograms, 0, h, graphW, TextAlignment.MiddleCenter, ref h);
                    h -= 7;
                    graphReport.AddLabelBM(labelHeadPUU, null);
                    XRLabel currentLabel = labelHeadPUU;
                    DateTime lastEvTime = DateTime.MinValue;
                    // For PerDay and PerWorkday the limit starts at MaxValue, so no interval
                    // bookmark is created and event bookmarks hang directly under the heading.
                    DateTime limitTime = interval.Value == ReportIntervalEnum.PerDay || interval.Value == ReportIntervalEnum.PerWorkday ?
                        DateTime.MaxValue : DateTime.MinValue;
                    int lastTyp = -1, lastRec = -1;
                    // Interval boundaries are computed in local time except for per-hour and
                    // per-minute intervals.
                    bool isLocal = interval.Value != ReportIntervalEnum.PerHour && interval.Value != ReportIntervalEnum.PerMinute;
                    foreach (OscilogramTrendPicture otp in pictureList)
                    {
                        detailPanel = new DevExpress.XtraReports.UI.XRPanel();
                        detailPanel.WidthF = graphW;
                        detailPanel.HeightF = 5;
                        detailPanel.LocationF = new DevExpress.Utils.PointFloat(0, h);
                        h += 5;
                        graphReport.Detail.Controls.Add(detailPanel);

                        float hh = 0;
                        DateTime evTime = otp.EventTime;
                        // Further windows of the same event get a caption only when the record or
                        // chart type differs from the previous picture.
                        if (lastEvTime == evTime)
                        {
                            if (lastRec != otp.RecID || lastTyp != otp.ChartType)
                                detailPanel.Controls.Add(Report_UT.CreateLabel(otp.ToString(records), 0, hh, graphW, TextAlignment.MiddleLeft, ref hh));
                        }
                        else
                        {
                            // The first event past the current interval end starts a new interval
                            // bookmark; limitTime becomes that interval's end.
                            if (evTime > limitTime)
                            {
                                DateTime dtLocal = interval.GetStartOfInterval(isLocal ? evTime.ToLocalTime() : evTime);
                                interval.AddInterval(dtLocal, ref limitTime);
                                currentLabel = Report_UT.CreateLabel("", 0, hh, graphW, TextAlignment.MiddleLeft, Report_UT.fontL);
                                currentLabel.Bookmark = new DateRange(dtLocal, limitTime).InteliString(!isLocal);
                                currentLabel.BookmarkParent = labelHeadPUU;
                                detailPanel.Controls.Add(currentLabel);
                                // limitTime is returned to UTC so it compares with event times,
                                // which are converted with ToLocalTime elsewhere.
                                if (isLocal) limitTime = limitTime.ToUniversalTime();
                            }
                            XRLabel eventLabel = Report_UT.CreateLabel(otp.ToString(records), TextAlignment.MiddleLeft, ref hh);
                            eventLabel.Bookmark = evTime.ToLocalTime().ToString("F");
                            eventLabel.BookmarkParent = currentLabel;
                            detailPanel.Controls.Add(eventLabel);
                        }
                        
                        // The picture sits below whatever caption was added to this panel (hh is 0
                        // if none).
                        otp.Picture.LocationF = new DevExpress.Utils.PointFloat(0, hh);
                        detailPanel.Controls.Add(otp.Picture);

                        lastEvTime = otp.EventTime;
                        lastRec = otp.RecID;
                        lastTyp = otp.ChartType;
                    }

                    return true;
                }
                graphReport.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Reads one uni record's archive and appends one picture per time window of each event to
        /// graphs. graphsTrend, when given, lists events to skip. Windows are chartLen ms long.
        /// </summary>
        private void CreateGraphs(List<OscilogramTrendPicture> graphs, List<OscilogramTrendPicture> graphsTrend,
            SmpMeasNameDB rec, int recID, DateRange range, IDisposable session, IDataSource ds, IOperationManager opManager,
            bool isNL, int chartType, int chartLen, int chartBefore, int chartAfter, int w, int h)
        {
            // The span before and after the event is half a window plus the requested number of
            // windows. For example, with chartLen 1000, before 2 and after 3, the span runs from
            // -2500 ms to +3500 ms.
            double msBefore = -chartBefore * chartLen - chartLen * 0.5;
            double msAfter = chartAfter * chartLen + chartLen * 0.5;
            // Chart type 1 reads archive 17, all other types read archive 11.
            ArchDescriptionDB arcDb = ArchDescriptionDB.CreateArchiveDescription(chartType == 1 ? (byte)17 : (byte)11, rec.identifyDB);
            if (arcDb == null) return;

            bool skipEvent = false;
            using (RowCollection rc = ds.GetRows(rec, arcDb, range, session, 0, false))
            using (OscilogramGrafData grafData = new OscilogramGrafData(recID, chartType, isNL, chartLen, w, h))
            {
                Type lastType = null, type;
                FieldAcces.FieldGetDelegate<DateTime> fET = null;
                DateTime time, lastEvent = DateTime.MinValue, start, from = DateTime.MinValue, to = DateTime.MaxValue, rowTime;
                double startX = double.MinValue, endX = double.MinValue;
                UniArchiveBase rw;

                foreach (KmbStructure struc in rc)
                {
                    rw = (UniArchiveBase)struc;
                    if (opManager != null && opManager.isCanceling) break;
                    type = rw.GetType();
                    // A new row type forces the pending event to be finished first, because SetTyp
                    // rebuilds the channels and the chart.
                    if (type != lastType)
                    {
                        if (lastEvent != DateTime.MinValue)
                        {
                            grafData.AddCharts(graphs, lastEvent, ref startX, endX, true);
                            lastEvent = DateTime.MinValue;
                        }
                        grafData.SetTyp(type);
                        fET = grafData.fET;
                        lastType = type;
                    }
                    // Rows of a type without an event-time field are ignored.
                    if (fET == null) continue;

                    time = fET(rw);
                    // Further rows of a skipped event are dropped until the event time changes.
                    if (time == lastEvent)
                    {
                        if (skipEvent) continue;
                    }
                    else
                    {
                        if (lastEvent != DateTime.MinValue)
                            grafData.AddCharts(graphs, lastEvent, ref startX, endX, true);
                        lastEvent = time;
                        // BinarySearch with evComp gives correct results only if graphsTrend is in
                        // event-time order.
                        if (graphsTrend != null)
                        {
                            if (graphsTrend.BinarySearch(new OscilogramTrendPicture() { EventTime = time }, OscilogramTrendPicture.evComp) >= 0)
                            {
                                skipEvent = true;
                                continue;
                            }
                            skipEvent = false;
                        }
                        // from reaches 400 ms before the window start so rows that begin slightly
                        // earlier but extend into the window are still loaded.
                        start = time.AddMilliseconds(msBefore);
                        from = start.AddMilliseconds(-400);
                        to = time.AddMilliseconds(msAfter);
                        startX = XDate.DateTimeToXLDate(start);
                        endX = XDate.DateTimeToXLDate(to);
                    }

                    rowTime = rw.Time;
                    // Rows stamped after the window end are not loaded, but still trigger the
                    // event-time check above.
                    if (rowTime > from && rowTime <= to)
                    {
                        grafData.Add(rw);
                        // With ShowEnd false, only windows already completely covered by data are
                        // rendered; the data before them is released.
                        grafData.AddCharts(graphs, time, ref startX, endX, false);
                    }
                }
                // Finishes the last event, including its partial final window.
                if (lastEvent != DateTime.MinValue)
                    grafData.AddCharts(graphs, lastEvent, ref startX, endX, true);
            }
        }

        /// <summary>
        /// One rendered window: FromTime and ToTime are XL dates, RecID indexes the records list,
        /// ChartType 0 oscillogram, 1 trend, 2 trend from oscillogram.
        /// </summary>
        private class OscilogramTrendPicture
        {
            public int ChartType;
            public int RecID;
            public DateTime EventTime;
            public double FromTime;
            public double ToTime;
            public XRCompressedPictureBox Picture;
            public string ToString(List<SmpMeasNameDB> records)
            {
                string st = "Unknown";
                switch (ChartType)
                {
                    case 0: st = Resources.Translation.Oscillogram; break;
                    case 1: st = Resources.Translation.Trend; break;
                    case 2: st = Resources.Translation.TrendFromOsc; break;
                }
                return EventTime.ToLocalTime().ToString("F") + ", " + records[RecID].ToString() + ", " + st;
            }

            /// <summary>
            /// comp gives the report order; evComp matches pictures by event time alone for the
            /// skip search in CreateGraphs.
            /// </summary>
            public static OTPComparer comp = new OTPComparer();
            public static OTPEventComparer evComp = new OTPEventComparer();
            public class OTPComparer : IComparer<OscilogramTrendPicture>
            {
                public int Compare(OscilogramTrendPicture x, OscilogramTrendPicture y)
                {
                    int res = x.EventTime.CompareTo(y.EventTime);
                    if (res == 0)
                    {
                        res = x.RecID.CompareTo(y.RecID);
                        if (res == 0)
                        {
                            res = x.ChartType.CompareTo(y.ChartType);
                            if (res == 0)
                                res = x.FromTime.CompareTo(y.FromTime);
                        }
                    }
                    return res;
                }
            }
            public class OTPEventComparer : IComparer<OscilogramTrendPicture>
            {
                public int Compare(OscilogramTrendPicture x, OscilogramTrendPicture y)
                {
                    return x.EventTime.CompareTo(y.EventTime);
                }
            }
        }

        /// <summary>
        /// Accumulates samples of one row type across rows and renders them as chart windows. Call
        /// SetTyp before Add, then Add rows in time order and AddCharts to emit windows; the chart
        /// is owned and disposed here.
        /// </summary>
        private class OscilogramGrafData : IDisposable
        {
            /// <summary>
            /// One float[] channel with its plotted points and, for chart type 2, the running RMS
            /// sum and sample count carried over between rows.
            /// </summary>
            private class PropData
            {
                public PropertyDescEx Prop;
                public FloatYArrayList Data;
                public int cntr;
                public float RMS;

                public PropData(PropertyDescEx Prop)
                {
                    this.Prop = Prop;
                    Data = new FloatYArrayList();
                }

                public void Clear()
                {
                    cntr = 0;
                    RMS = 0;
                    Data.y.Clear();
                    Data.x.Clear();
                }
            }

            public PropertyDescEx propSpp;

            public PropertyDescEx propSkip;

            public PropertyDescEx propFreq;

            /// <summary>
            /// One second expressed in days (1/86400), the unit of ZedGraph XL dates.
            /// </summary>
            public const double second = 1.1574074074074073e-05;

            /// <summary>
            /// Gap tolerance in days: a row starting farther than this from where the previous row
            /// ended begins a new line segment.
            /// </summary>
            private const double limit = 5.787037037037037e-08;

            public FieldAcces.FieldGetDelegate<DateTime> fET;

            private static string TimeFormat = "F";

            private List<PropData> lpd;
            /// <summary>
            /// XL date just after the last sample added; used to detect gaps and to join
            /// consecutive rows seamlessly.
            /// </summary>
            private double mtd = 0;
            private int recID;

            private int chartType;
            private bool isNL;
            private double chartLen;
            private int grWidth;
            private int grHeight;
            ZedGraphControl graf;

            public OscilogramGrafData(int recID, int chartType, bool isNL,
                int chartLen, int grWidth, int grHeight)
            {
                this.isNL = isNL;
                this.recID = recID;
                this.chartType = chartType;
                // Window length converted from milliseconds to days.
                this.chartLen = chartLen * second / 1000.0;
                this.grWidth = grWidth;
                this.grHeight = grHeight;
            }


            /// <summary>
            /// Rebinds everything to a new row type: the event-time field getter, the float[]
            /// channels, the skip, sample-rate and samples-per-period properties, and a new chart.
            /// </summary>
            public void SetTyp(Type t)
            {
                FieldInfo fi = t.GetField("Time_Time of event");
                if (fi == null) fi = t.GetField("Time of event");
                fET = fi == null ? null : FieldAcces.GetFieldGetDelegate<DateTime>(fi);

                // Properties are classified by return type and quantity user name; every float[]
                // property becomes a channel.
                List<PropertyDescEx> lpde = PropertyDescEx.GetProperties(t, null);
                List<PropertyDescEx> lfet = new List<PropertyDescEx>();
                QuantityDescriptAttribute que;
                foreach (PropertyDescEx pde in lpde)
                {
                    t = pde.GetReturnType();
                    que = pde.QuantityAtribute;
                    if (t == typeof(float[]))
                        lfet.Add(pde);
                    else if (que.userName == "Skip" && t == typeof(ushort))
                        propSkip = pde;
                    else if (que.userName == "Sample Rate" && t == typeof(float))
                        propFreq = pde;
                    else if (que.userName == "Samples per Period" && t == typeof(ushort))
                        propSpp = pde;
                }

                lpd = new List<PropData>();
                foreach (PropertyDescEx pde in lfet)
                    lpd.Add(new PropData(pde));

                // The previous chart is disposed and replaced; channels of the old type are
                // discarded with lpd.
                if (graf != null) graf.Dispose();
                graf = CreateGraph(isNL);
            }

            /// <summary>
            /// Appends one row's samples to every channel. Chart type 2 adds one RMS point per
            /// period; other types add every raw sample.
            /// </summary>
            public void Add(UniArchiveBase row)
            {
                object o;

                float[] vect;
                float ppManual = 0;
                float ppFloat,
                    RMS_sum; 
                int tmpA, tmpB, i;
                int RMSi;
                double fAdd = 0;

                DateTime evTime = row.key.Time;
                // Row start time as an XL date; sample i lies at time + i * fAdd.
                double time = XDate.DateTimeToXLDate(evTime);

                o = propSkip == null ? null : propSkip.GetValue(row);
                // The first skip samples of each vector are not plotted.
                ushort skip = (o == null) ? (ushort)0 : (ushort)o;

                if (chartType == 2)
                {
                    o = propSpp == null ? -1 : propSpp.GetValue(row);
                    // Samples per RMS period come from the row, or default to a tenth of the
                    // vector length.
                    int rms_samplesInPeriod = o is ushort ? (ushort)o : -1;

                    foreach (PropData pd in lpd)
                    {

                        o = pd.Prop.GetValue(row);
                        if (o != null)
                        {
                            vect = (float[])o;
                            tmpB = vect.Length;
                            // Rate, step and gap check are worked out from the first channel with
                            // data and reused for the rest of the row.
                            if (ppManual == 0)
                            {
                                if (rms_samplesInPeriod == -1)
                                    rms_samplesInPeriod = tmpB / 10;
                                o = propFreq == null ? null : propFreq.GetValue(row);
                                // Without a sample-rate property the rate defaults to five times
                                // the vector length, e.g. 2000 samples give 10000 per second.
                                ppManual = o == null ? tmpB * 5 : (float)o;
                                fAdd = second / ppManual;
                                // Moves the expected start back by the skipped samples, since the
                                // first plotted sample lies skip steps after the row time.
                                mtd -= skip * fAdd;
                                // A gap beyond the tolerance inserts a NegativeInfinity point in
                                // every channel and restarts RMS sums. Otherwise the row is
                                // snapped onto the previous row's end.
                                if (mtd - time > limit || time - mtd > limit)
                                {
                                    foreach (PropData pdN in lpd)
                                    {
                                        pdN.Data.Add(time, float.NegativeInfinity);
                                        pdN.RMS = 0;
                                        pdN.cntr = 0;
                                    }
                                }
                                else time = mtd;
                            }
                            RMS_sum = pd.RMS;
                            RMSi = pd.cntr;
                            // Invalid samples count as 0 and values are clamped to ±4e13 before
                            // squaring.
                            for (i = skip; i < tmpB; i++)
                            {
                                ppFloat = vect[i];
                                if (KMBConvert.IsNaNorInfinity(ppFloat)) ppFloat = 0;
                                else if (ppFloat > 4e13f) ppFloat = 4e13f;
                                else if (ppFloat < -4e13f) ppFloat = -4e13f;
                                RMS_sum += ppFloat * ppFloat;
                                RMSi++;
                                // Each full period adds sqrt(sum/n) at the time of its last
                                // sample. For example, 1, -1, 1, -1 with n 4 gives 1.
                                if (RMSi == rms_samplesInPeriod)
                                {
                                    mtd = time + i * fAdd;
                                    pd.Data.Add(mtd, (float)Math.Sqrt(RMS_sum / rms_samplesInPeriod));
                                    RMSi = 0;
                                    RMS_sum = 0;
                                }
                            }
                            // An unfinished period is kept so the next row continues it.
                            pd.RMS = RMS_sum;
                            pd.cntr = RMSi;
                            // Next expected start is the end of this row.
                            mtd = time + tmpB * fAdd;
                        }
                    }
                }
                else
                {
                    // Raw samples: clamped to ±4e13 but, unlike the RMS path, NaN values are kept.
                    foreach (PropData pd in lpd)
                    {
                        o = pd.Prop.GetValue(row);

                        if (o != null)
                        {
                            vect = (float[])o;
                            tmpB = vect.Length;

                            if (ppManual == 0)
                            {
                                o = propFreq == null ? null : propFreq.GetValue(row);
                                ppManual = o == null ? tmpB * 5 : (float)o;
                                fAdd = second / ppManual;
                                mtd -= skip * fAdd;
                                if (mtd - time > limit || time - mtd > limit)
                                {
                                    foreach (PropData pdN in lpd)
                                        pdN.Data.Add(time, float.NegativeInfinity);
                                }
                                else time = mtd;
                            }
                            // The gap handling here only inserts the break point; there are no RMS
                            // sums to reset.
                            for (tmpA = skip; tmpA < tmpB; tmpA++)
                            {
                                mtd = time + tmpA * fAdd;
                                ppFloat = vect[tmpA];
                                if (ppFloat > 4e13f) ppFloat = 4e13f;
                                else if (ppFloat < -4e13f) ppFloat = -4e13f;
                                pd.Data.Add(mtd, ppFloat);
                            }
                            mtd = time + tmpB * fAdd;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds the chart at 1.5 times the picture size with one pane per unit. Each pane
            /// gets a vertical marker line, which AddCharts moves to the event time.
            /// </summary>
            private ZedGraphControl CreateGraph(bool isNL)
            {
                ZedGraph.ZedGraphControl graf = new ZedGraph.ZedGraphControl();
                // Rendered larger than the picture box so the image is scaled down when placed.
                graf.Size = new Size(grWidth * 3 / 2, grHeight * 3 / 2);

                MasterPane mp = graf.MasterPane;
                mp.Border.IsVisible = false;
                mp.IsFontsScaled = false;
                mp.PaneList.Clear();
                mp.Margin.All = 5;
                mp.Title.IsVisible = false;
                foreach (PropData pd in lpd)
                    AddCurve(graf, pd);

                double dtn = XDate.DateTimeToXLDate(DateTime.Now);
                LineObj line;
                // The marker line must be the first object in each pane, because AddCharts
                // repositions GraphObjList[0].
                foreach (GraphPane gp in graf.MasterPane.PaneList)
                {
                    line = new LineObj(Color.DarkOrange, dtn, -10000, dtn, 10000);
                    line.IsClippedToChartRect = true;
                    line.Line.Width = 2.0f;
                    gp.GraphObjList.Add(line);
                }

                TextObj txt;
                if (isNL)
                {
                    txt = new TextObj(".." + Resources.Translation.ForEvaluationPurposesOnly + "..",
                        .5, .5, ZedGraph.CoordType.ChartFraction, ZedGraph.AlignH.Center, ZedGraph.AlignV.Center);
                    txt.FontSpec.Angle = 30;
                    txt.FontSpec.FontColor = Color.Gray;
                    txt.FontSpec.Size = 20;
                    txt.FontSpec.IsAntiAlias = true;
                    graf.MasterPane.GraphObjList.Add(txt);
                }
                return graf;
            }

            /// <summary>
            /// Adds a channel to the pane for its unit, in a colour not yet used in that pane.
            /// </summary>
            private LineItem AddCurve(ZedGraphControl graf, PropData prop)
            {
                GraphPane gp = AddAx(graf, prop.Prop.QuantityAtribute.unit);
                List<Color> lc = new List<Color>();
                foreach (CurveItem gci in gp.CurveList)
                    lc.Add(gci.Color);
                Color col = Graf.FindNewColor(lc);
                LineItem curve = gp.AddCurve(prop.Prop.QuantityAtribute.userName, prop.Data, col, SymbolType.None);
                curve.Line.IsOptimizedDraw = true;
                return curve;
            }

            /// <summary>
            /// Returns the pane whose y axis is tagged with this unit, creating one if needed.
            /// Panes are stacked in a single column.
            /// </summary>
            private GraphPane AddAx(ZedGraphControl graf, string unit)
            {
                GraphPane pane;
                foreach (GraphPane gp in graf.MasterPane.PaneList)
                {
                    if (gp.YAxis.Tag as string == unit)
                        return gp;
                }

                // Hides the time axis of the previous bottom pane so only the lowest pane shows
                // times.
                if (graf.MasterPane.PaneList.Count > 0)
                {
                    pane = graf.MasterPane.PaneList[graf.MasterPane.PaneList.Count - 1];
                    pane.XAxis.Scale.IsVisible = false;
                    pane.XAxis.Title.IsVisible = false;
                }

                pane = new GraphPane();
                setPane(pane);
                pane.Legend.Position = LegendPos.InsideTopRight;
                pane.YAxis.Title.Text = "[" + unit + "]";
                pane.YAxis.Tag = unit;

                graf.MasterPane.Add(pane);
                using (Graphics g = graf.CreateGraphics())
                {
                    // Relayout needs a Graphics object; panes are arranged in one column after
                    // every addition.
                    graf.MasterPane.SetLayout(g, PaneLayout.SingleColumn);
                }
                return pane;
            }

            /// <summary>
            /// Shared pane style: fixed 12-point fonts, dashed grids, a date x axis with local-time
            /// labels, and unit-prefixed y labels.
            /// </summary>
            private void setPane(GraphPane pane)
            {
                pane.IsFontsScaled = false;
                pane.XAxis.Scale.FontSpec.Size = 12;
                pane.XAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Title.FontSpec.Size = 12;
                pane.YAxis.Scale.FontSpec.Size = 12;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.DashOn = 2;
                pane.XAxis.MajorGrid.DashOff = 2;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.YAxis.MajorGrid.DashOn = 2;
                pane.YAxis.MajorGrid.DashOff = 2;
                pane.XAxis.Title.Gap = 0;
                pane.XAxis.Title.Text = "Time" + "[ms]";
                pane.Margin.All = 0;
                pane.XAxis.Title.Gap = -0.25f;
                pane.YAxis.MinSpace = 72;
                pane.Y2Axis.MinSpace = 30;
                pane.X2Axis.MinSpace = 8;
                pane.Border.IsVisible = false;
                pane.XAxis.Type = ZedGraph.AxisType.Date;
                pane.XAxis.ScaleFormatEvent += XAxis_ScaleFormatEvent;
                pane.YAxis.ScaleFormatEvent += YAxis_ScaleFormatEvent;
                pane.YAxis.ScaleTitleEvent += YAxis_ScaleTitleEvent;
                pane.XAxis.Scale.FormatAuto = true;
                pane.IsBoundedRanges = true;
            }

            /// <summary>
            /// Axis title shows the unit with the prefix chosen for the larger absolute bound of
            /// the axis.
            /// </summary>
            string YAxis_ScaleTitleEvent(Axis axis)
            {
                string unit = axis.Tag as string, pref;
                float mA = (float)Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
                double divider = 1;
                pref = KMBConvert.GetPrefixUnit(unit, mA, ref divider);
                return "[" + pref + "]";
            }

            /// <summary>
            /// Tick values are multiplied by the divider matching the prefix chosen in the title.
            /// </summary>
            string YAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
            {
                string unit = axis.Tag as string, pref;
                float mA = (float)Math.Max(Math.Abs(axis.Scale.Min), Math.Abs(axis.Scale.Max));
                double divider = 1;
                pref = KMBConvert.GetPrefixUnit(unit, mA, ref divider);
                return (val * divider).ToString("0.#######");
            }

            /// <summary>
            /// Gives the first x tick a full local date and time; other ticks get null.
            /// </summary>
            private string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
            {
                if (index == 0 && axis.Type == ZedGraph.AxisType.Date)
                {
                    string fs;
                    DateTime localTime;
                    try
                    {
                        string oldf = axis.Scale.Format;
                        string timeF = TimeFormat;
                        // Parts missing from the axis's own format are removed from TimeFormat:
                        // fraction, seconds, hour-minute, then AM/PM designator.
                        if (!oldf.Contains(".f"))
                        {
                            timeF = timeF.Replace(".f", "").Replace("f", "");
                            if (!oldf.Contains(":s"))
                            {
                                timeF = timeF.Replace(":s", "").Replace(".s", "").Replace("s", "");
                                if (!oldf.Contains("h:m") && timeF.Contains("h"))
                                {
                                    timeF = timeF.Replace(" h:m", "").Replace("h:m", "").Replace(" h.m", "").Replace("h.m", "").Replace("h", "").Replace("m", "");
                                }
                                else if (!oldf.Contains("H:m") && timeF.Contains("H"))
                                {
                                    timeF = timeF.Replace(" H:m", "").Replace("H:m", "").Replace(" H.m", "").Replace("H.m", "").Replace("H", "").Replace("m", "");
                                }
                            }
                        }
                        if (!oldf.Contains("t"))
                        {
                            timeF = timeF.Replace("t", "");
                        }
                        timeF = timeF.Replace("  ", " ");
                        // An empty pattern, or any exception, falls back to the full TimeFormat.
                        if (timeF == "")
                        {
                            timeF = TimeFormat;
                        }
                        DateTime dtLocal = ZedGraph.XDate.XLDateToDateTime(val).ToLocalTime();
                        fs = dtLocal.ToString(timeF);
                    }
                    catch
                    {
                        localTime = ZedGraph.XDate.XLDateToDateTime(val).ToLocalTime();
                        fs = localTime.ToString(TimeFormat);
                    }
                    return fs;
                }
                else return null;
            }

            /// <summary>
            /// Drops data before startTime, then renders every complete window up to endTime. With
            /// ShowEnd it also renders the last partial window and clears all data. startTime
            /// returns the start of the first window not yet rendered.
            /// </summary>
            public void AddCharts(List<OscilogramTrendPicture> charts, DateTime eventTime, ref double startTime, double endTime, bool ShowEnd)
            {
                double ETMnew = double.MinValue,
                    ETMold = double.MaxValue,
                    tmp;
                List<double> keysT;
                FloatYArrayList data;
                int cntT, i;
                foreach (PropData pd in lpd)
                {
                    data = pd.Data;
                    keysT = data.x;
                    cntT = keysT.Count;
                    if (cntT > 0)
                    {
                        // The points are in increasing time, as BinarySearch on the x list needs.
                        i = keysT.BinarySearch(startTime);
                        if (i < 0)
                        {
                            // Not found: step back one point so the line enters the window from
                            // the left, unless the point at the insertion index is a gap marker.
                            i = ~i;
                            if (i >= cntT ||
                                i > 0 && data.y[i] != float.NegativeInfinity) i--;
                        }

                        // Points before i are removed from both lists so x and y stay aligned.
                        if (i != 0)
                        {
                            keysT.RemoveRange(0, i);
                            data.y.RemoveRange(0, i);
                            cntT -= i;
                            if (cntT <= 0) continue;
                        }

                        tmp = keysT[cntT - 1];
                        if (tmp > ETMnew) ETMnew = tmp;
                        tmp = keysT[0];
                        if (tmp < ETMold) ETMold = tmp;
                    }

                }

                // Nothing to draw when no channel has data or all data ends by startTime.
                if (ETMnew == double.MinValue || ETMnew <= startTime)
                    return;

                double currentEnd;
                // Data starting before startTime gives a first window from startTime. Otherwise
                // window ends lie on a chartLen grid offset by startTime.
                if (ETMold < startTime)
                {
                    ETMold = startTime;
                    currentEnd = ETMold + chartLen;
                }
                else
                {
                    // For example, with chartLen 1, startTime 10.3 and data from 12.7: 12 + 0.3 =
                    // 12.3 is not past 12.7, so the first window runs from 12.7 to 13.3.
                    currentEnd = ((long)(ETMold / chartLen)) * chartLen + startTime % chartLen;
                    if (currentEnd <= ETMold) currentEnd += chartLen;
                }

                // Without ShowEnd, waits until data covers a full window.
                if (ETMnew < currentEnd && !ShowEnd) return;
                if (ETMnew < endTime) endTime = ETMnew;

                double evT = XDate.DateTimeToXLDate(eventTime);
                // Each pass sets the same x range on every pane, moves the marker to the event
                // time over the full y range, and stores the image.
                while (currentEnd <= endTime)
                {
                    foreach (GraphPane pane in graf.MasterPane.PaneList)
                    {
                        Scale s = pane.XAxis.Scale;
                        s.Min = ETMold;
                        s.Max = currentEnd;
                    }
                    graf.AxisChange();

                    foreach (GraphPane pane in graf.MasterPane.PaneList)
                    {
                        // Index 0 is the marker line added first in CreateGraph.
                        Location pos = pane.GraphObjList[0].Location;
                        pos.X = evT;
                        pos.Y = pane.YAxis.Scale.Min;
                        pos.Height = pane.YAxis.Scale.Max - pos.Y;
                    }
                    using (Image im = graf.MasterPane.GetImage())
                    {
                        XRCompressedPictureBox pic = new XRCompressedPictureBox(im);
                        pic.SizeF = new System.Drawing.SizeF(grWidth, grHeight);
                        charts.Add(new OscilogramTrendPicture()
                        {
                            EventTime = eventTime,
                            FromTime = ETMold,
                            ToTime = currentEnd,
                            Picture = pic,
                            RecID = recID,
                            ChartType = chartType
                        });
                    }

                    // Windows are contiguous: the next starts where this one ended.
                    ETMold = currentEnd;
                    currentEnd += chartLen;
                }

                // Final window: from the last window end to endTime, skipped when shorter than the
                // tiny threshold.
                if (ShowEnd)
                {
                    currentEnd = endTime;
                    if (currentEnd - ETMold > 5.787037037037037e-09)
                    {
                        foreach (GraphPane pane in graf.MasterPane.PaneList)
                        {
                            Scale s = pane.XAxis.Scale;
                            s.Min = ETMold;
                            s.Max = currentEnd;
                        }
                        graf.AxisChange();
                        foreach (GraphPane pane in graf.MasterPane.PaneList)
                        {
                            Location pos = pane.GraphObjList[0].Location;
                            pos.X = evT;
                            pos.Y = pane.YAxis.Scale.Min;
                            pos.Height = pane.YAxis.Scale.Max - pos.Y;
                        }

                        using (Image im = graf.MasterPane.GetImage())
                        {
                            XRCompressedPictureBox pic = new XRCompressedPictureBox(im);
                            pic.SizeF = new System.Drawing.SizeF(grWidth, grHeight);
                            charts.Add(new OscilogramTrendPicture()
                            {
                                EventTime = eventTime,
                                FromTime = ETMold,
                                ToTime = currentEnd,
                                Picture = pic,
                                RecID = recID,
                                ChartType = chartType
                            });
                        }
                    }
                    // All channels are cleared so the next event starts with no data or RMS
                    // leftovers.
                    startTime = currentEnd;

                    foreach (PropData pdt in lpd)
                        pdt.Clear();
                }
                else startTime = ETMold;
            }

            /// <summary>
            /// Disposes the chart; the rendered pictures are not owned here.
            /// </summary>
            public void Dispose()
            {
                if (graf != null)
                {
                    graf.Dispose();
                    graf = null;
                }
            }
        }

        /// <summary>
        /// Runs when the last control of the main report prints. It tells the connected graph
        /// report it starts on the following page, and suppresses the placeholder label.
        /// </summary>
        private void lastControl_PrintOnPage(object sender, DevExpress.XtraReports.UI.PrintOnPageEventArgs e)
        {
            DevExpress.XtraReports.UI.XRControl control = sender as DevExpress.XtraReports.UI.XRControl;
            XtraReport_TT report = control.Report as XtraReport_TT;

            if (report.connectedReport != null)
            {
                // PageIndex is zero-based, so the connected report begins on the next page.
                report.connectedReport.ToPage = e.PageIndex + 1;
            }
            // The placeholder only exists to carry this handler and is never printed.
            if (control.Text == "$SMAZAT$") e.Cancel = true;
        }

    }

}
