/*
 * Builds a report section from archived measurement rows, with up to two parts: a maximum-demand
 * table per report interval, and an average-demand block per quantity with band statistics and a
 * chart. CreateReport runs the demand part first and the average part second. Both receive the
 * same report object and vertical position y by reference, so whichever part first has data
 * creates the report and calls BeginUpdate, and CreateReport calls EndUpdate. For averages,
 * AverageProp (or AveragePropFloating for floating windows) collects row values into averaging
 * windows, closes each window with Sum and later draws itself with AddToReport. For maximum
 * demand, DemandProp objects fill a shared sorted dictionary of per-interval arrays, which
 * CreateDemandReport turns into a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using KMB.GUILib.TT;
using KMB.GUILib.TT.Reports;
using ENVIS.Model;
using ENVIS.Facade;
using KMB.Types;
using KMB.Structures;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DemandReport.eplug
{
	/// <summary>
	/// Localized name and description of the plugin (German, Czech and a default), plus the plugin
	/// identifier.
	/// </summary>
	[PluginDesc("de", "Bedarfsauswertung", "Auswertung des maximalen und durchschnittlichen Bedarfs der gespeicherten Daten.")]
	[PluginDesc("cs", "Demand Report", "Vyhodnocuje maximální a průměrné hodnoty poptávky z archivovaných dat")]
	[PluginDesc("Demand Report", "Evaluates maximum and average demand values from archived data")]
	[PluginID(518)]
	public class DemandReport: IReportPlugin
	{
		/// <summary>
		/// Used only when reading a universal archive configuration fails in CreateDemandReport;
		/// the error is logged and the report goes on without the configuration text.
		/// </summary>
		protected static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(DemandReport));

		#region SettingPanel - nepovinne
		/// <summary>
		/// Created lazily by the SettingPanel property; its setting object supplies the options
		/// that CreateReport reads.
		/// </summary>
		SettingPanel settingPanel;
		public ReportPage SettingPanel 
		{
			get 
			{
				// Creates the panel on first access, so every later call returns the same instance
				// and its setting.
				if (settingPanel == null)
					settingPanel = new SettingPanel();
				return settingPanel; 
			}
		}
		#endregion

        public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
        {
            // isNL is true when the license check for this plugin type fails; it is passed down so
            // every table and chart gets a non-licence overlay.
            bool isNL = !new VerifyPluginLicense().isPluginLicensed(typeof(DemandReport)); // jestli machina neni licencovana je true
            float y = 0;
            XtraReport_TT report = null;
            // A missing or differently typed setting object falls back to a Setting built with
            // null, so the report still uses default options.
            Setting set = this.SettingPanel.setting as Setting;
            if (set == null)
                set = new Setting(null);
            if (set.ShowMD)
            {
                // The demand part runs first, so when both parts are on, the maximum-demand tables
                // come before the average blocks in the report.
                CreateReportDemand(records, range, ds, session, interval, opManager, set, ref report, ref y, isNL);
            }
            if (set.ShowAvg)
            {
                CreateReportAvg(records, range, ds, session, interval, opManager, set, ref report, ref y, isNL);
            }
            // Null means neither part found data; callers then get no subreport at all instead of
            // an empty one.
            if (report == null)
                return null;
            // Pairs with the BeginUpdate call made where the report object was created, in
            // CreateDemandReport or CreateReportAvg.
            report.EndUpdate();

            DevExpress.XtraReports.UI.XRSubreport sr = new DevExpress.XtraReports.UI.XRSubreport();
            sr.ReportSource = report;

            return sr;
        }

        #region CreateReportAvg

        /// <summary>
        /// Reads every record's rows once and splits them into report intervals. Each report
        /// interval gets one AverageProp array with one entry per selected quantity. Inside an
        /// interval, values are grouped into averaging windows of AvgLen minutes, and each window
        /// is closed by Sum into one X/Y point. The arrays of all records are then sorted by
        /// interval and record and rendered in that order.
        /// </summary>
        public void CreateReportAvg(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager,
            Setting set, ref XtraReport_TT report, ref float y, bool isNL)
        {
            // Window length in ticks, e.g. AvgLen 15 gives 15 * 60 * 10,000,000 = 9,000,000,000
            // ticks.
            long ticksInterv = (long)set.AvgLen * 60 * TimeSpan.TicksPerSecond; // meritkovy interval v ticks
            ArchDescriptionDB descrDB;
            int quantCount = set.Quants.Length;
            List<AverageProp[]> records_props = new List<AverageProp[]>();
            List<AverageProp[]> records_propsTmp;
            RowCollection rows;
            Type rowType, rowTypePrev;
            // intervalEnd marks the end of the averaging window currently being filled; it starts
            // far in the past so the first row always closes an (empty) window and sets a real
            // end.
            DateTime intervalEnd = new DateTime(2, 1, 1); // minimum 2 not 1 becouse of compare duration guards
            AverageProp[] props_actual = new AverageProp[quantCount];
			int av_i;

            // creating of props from setting
            switch(set.AvgType)
			{
                // Floating windows get the negated window length, which AveragePropFloating adds
                // to a row time to find the oldest time still inside its sliding window. Every
                // other average type, including thermal, uses plain fixed-window averaging.
                case Setting.AvgTypeE.Floating:
					for (av_i = 0; av_i < quantCount; av_i++)
                        props_actual[av_i] = new AveragePropFloating(set.Quants[av_i], -ticksInterv);
                    break;
                default:
					for (av_i = 0; av_i < quantCount; av_i++)
                        props_actual[av_i] = new AverageProp(set.Quants[av_i]);
                    break;
            }
            List<AverageProp> props = new List<AverageProp>();
            // Start of the report interval that contains the range start, in local time; every
            // record begins its interval sequence from here.
            DateTime firstIntervalStart = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
			int rec_i = 0;
            foreach (var rec in records)
            {
                // Seeds intervalTime with the range end and lets AddInterval derive it from
                // firstIntervalStart, giving the first interval boundary in local time.
                DateTime intervalTime = range.DateMax.ToLocalTime();
                interval.AddInterval(firstIntervalStart, ref intervalTime);
                // timeNext is that boundary in UTC with 200 ms of tolerance, so rows stamped a
                // little after the boundary still count as part of the current interval.
                DateTime timeNext = intervalTime.ToUniversalTime().AddMilliseconds(200);
                intervalEnd = new DateTime(2, 1, 1);
                // Each record starts from fresh copies (clear = true empties any floating window),
                // tagged with this record's index and interval boundary so the later sort and the
                // lookup in records work.
                props_actual = AverageProp.CopyArray(props_actual, true, timeNext, rec_i);
                records_propsTmp = new List<AverageProp[]>();
                records_propsTmp.Add(props_actual);

                // reads measurement records from DB
                descrDB = new ArchDescriptionDB(0, rec.identifyDB); // typ archivu nezajima, nebot id okruhu je jednoznacne a rozsahy jsou globalni
                // Universal archive rows carry Time directly; the other rows are read through
                // SmpSimonMainDBBase.key.Time.
                bool isUni = descrDB.archType == typeof(UniArchiveBase);
                using (rows = ds.GetRows(rec, descrDB, range, session, 0))
                {
                    rowTypePrev = null;
                    foreach (KmbStructure row in rows)
                    {
                        DateTime time = isUni?((UniArchiveBase)row).Time : ((SmpSimonMainDBBase)row).key.Time;
                        // The row lies beyond the current report interval: the do-loop steps the
                        // boundary forward one interval at a time until the row fits. Intervals
                        // passed over this way get no array, so empty intervals leave no block in
                        // the report.
                        if (time > timeNext)
                        {
                            // vkladani intervalu ktere nemaji zadna data - pusobi od posledniho zaznamu k prave vlozenemu, je nutne s tim pocitat
                            do
                            {
                                interval.AddInterval(intervalTime, ref intervalTime);
                                timeNext = intervalTime.ToUniversalTime().AddMilliseconds(200);
                            } while (time > timeNext);
                            // write previous array of props to records_props and create a new one
							if(rowTypePrev != null)
							{
								foreach (var p in props_actual)
									p.Sum(new DateTime(intervalEnd.Ticks - ticksInterv / 2)); // must sum previous line
								// Starts the array for the new report interval. clear = false
								// keeps a floating window's data list and running sum, so the
								// sliding window carries over the boundary.
								props_actual = AverageProp.CopyArray(props_actual, false, timeNext, rec_i);
								records_propsTmp.Add(props_actual);
							    // The copies keep the resolved property, so the active list is
							    // rebuilt from the new objects without calling SetProp again.
							    props = new List<AverageProp>();
                                foreach(var pr in props_actual)
                                    if(pr.prop != null)
                                        props.Add(pr);
							}
                            // Next window end: the local time is rounded down to a multiple of the
                            // window length, one window is added, plus 2,000,000 ticks (0.2 s) of
                            // tolerance, and the result is converted back to UTC. E.g. AvgLen 15
                            // and local 10:07 give 10:15:00.2 local.
                            intervalEnd = new DateTime((time.ToLocalTime().Ticks / ticksInterv + 1) * ticksInterv + 2000000).ToUniversalTime();
                        }
                        else if (time > intervalEnd)
                        {
                            foreach (var p in props_actual)
                                p.Sum(new DateTime(intervalEnd.Ticks - ticksInterv / 2)); // must sum previous line
                            intervalEnd = new DateTime((time.ToLocalTime().Ticks / ticksInterv + 1) * ticksInterv + 2000000).ToUniversalTime();
                        }

                        rowType = row.GetType();
                        // Property lookup depends on the concrete row class, so it is repeated
                        // only when the row type changes. Quantities with no matching property
                        // stay out of props and are not fed.
                        if (rowTypePrev != rowType)
                        {
                            // update property objects for current msg type;
                            props = new List<AverageProp>();
                            foreach (var p in props_actual)
                            {
                                p.SetProp(rowType);
                                if(p.prop != null)
                                    props.Add(p);
                            }
                            rowTypePrev = rowType;
                        }

                        foreach (var p in props)
                        {
                            p.Add(row, time);
                        }
                    }
                }
                // sum all props at the end of interval
                foreach (var p in props_actual)
                    p.Sum(new DateTime(intervalEnd.Ticks - ticksInterv / 2)); // must sum previous line

                records_props.AddRange(records_propsTmp);
				rec_i++;
            }

            // is there any data to report?
            bool isData = false;
            // Checks whether any quantity in any interval produced at least one closed window.
            foreach (var rr in records_props)
            {
                foreach (var av in rr)
                {
                    if (av != null && av.X != null && av.X.Count != 0)
                    {
                        isData = true;
                        break;
                    }
                }
            }
            if (!isData)
            {
                // If the demand part already created the report, a no-data notice for the average
                // part is added there; otherwise nothing is created and the report stays null.
                if(report != null)
                    AddNoDataMSG(Resources.Translation.AverageDemand, Resources.Translation.ThereIsNoRequiredDataToCreateReport, report, ref y);
                return; // no data to create report
            }

            // The average part creates the report here. If ShowMD is on, the demand part must have
            // found no data, so its no-data notice is added first to keep the order of parts.
            if (report == null)
            {
                report = new XtraReport_TT(false, false);
                report.BeginUpdate();
                if(set.ShowMD)
                    AddNoDataMSG(Resources.Translation.MaximumDemand, Resources.Translation.ThereIsNoRequiredDataToCreateReport, report, ref y);
            }

            // save YAxis settings
            bool showZero = set.ShowZero; // show null level

            // sort datarecord to have common serie in other spical records, create reports for each record
            records_props.Sort(AverageProp.CompareAVGArraysDateRec);
            bool first = true;
            XRLabel parBookMark = null;
            DateTime periodTime, prevTime = DateTime.MinValue;
            SmpMeasNameDB record;
            foreach (var rr in records_props)
            {
                // recID is the record's index in records, set by CopyArray when the array was
                // made.
                record = records[rr[0].recID];
                periodTime = rr[0].IntervalTime;
                // A new report interval resets first, so the first quantity drawn in each interval
                // gets a bookmark.
                if (periodTime != prevTime)
                {
                    first = true;
                    prevTime = periodTime;
                }
                for (av_i = 0; av_i < quantCount; av_i++)
                {
                    // Quantities with no closed window in this interval get no block at all.
                    if (rr[av_i].X.Count > 0)
                    {
                        rr[av_i].AddToReport(report, record, ref parBookMark, interval, ref y, showZero, set.AvgLen, set.AvgType, first, isNL);
						first = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a centred heading and, below it, a multiline notice with warning colour and
        /// padding, then leaves a 10-unit gap; both labels advance y through CreateLabel.
        /// </summary>
        void AddNoDataMSG(String name, String txt, XtraReport_TT report, ref float y)
        {
            report.AddLabelBM(Report_UT.CreateLabel(name, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref y), null);
            XRLabel lab1 = Report_UT.CreateLabel(txt, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref y);
            y += 10;
            lab1.Padding = new DevExpress.XtraPrinting.PaddingInfo(12, 12, 0, 0);
            lab1.Multiline = true;
            lab1.BackColor = Report_UT.WarningColor;
            lab1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.All;
            lab1.KeepTogether = true;
            report.Detail.Controls.Add(lab1);
        }

        /// <summary>
        /// Average state for one quantity in one report interval of one record. Thresholds come
        /// from a settings Row and are multiplied by mul, so they compare directly with raw
        /// property values. Values are divided by mul again for display. Each closed window adds
        /// one timestamp to X and one value to Y, and updates counts and worst values per band.
        /// </summary>
        public class AverageProp
        {
            public int recID;
            public DateTime IntervalTime;
            internal String PropName;
            public PropertyDescEx prop;
            internal float minOK;
            internal float maxOK;
            internal float OKstr;
            internal float minWarning;
            internal float maxWarning;
            //basic data type for usual data
            public List<DateTime> X;
            public List<float> Y;
            public int WarningCnt, CriticalCnt;
            /// <summary>
            /// Worst values stay NaN until a window falls in that band; the D fields hold the
            /// distance used to pick the worst value.
            /// </summary>
            public float WorstOK = float.NaN, WorstOKD, WorstWarnD, WorstWarn = float.NaN, WorstCritD, WorstCrit = float.NaN;

            /// <summary>
            /// Running sum and count of the open fixed window; Sum resets both.
            /// </summary>
            internal float sum;
            internal uint cnt;
            internal string unit;
            internal double mul;

            public AverageProp() { }
            /// <summary>
            /// Copy used for a new interval: thresholds, property, unit and mul are copied; lists
            /// are new and counts and worst values start again from their defaults.
            /// </summary>
            public AverageProp(AverageProp avg)
            {
                PropName = avg.PropName;
                prop = avg.prop;
                minOK = avg.minOK;
                maxOK = avg.maxOK;
                OKstr = avg.OKstr;
                minWarning = avg.minWarning;
                maxWarning = avg.maxWarning;
                cnt = 0;
                sum = 0;
                X = new List<DateTime>();
                Y = new List<float>();
                mul = avg.mul;
                unit = avg.unit;
            }
            public AverageProp(Row r)
            {
                PropName = r.Quantity.Name;
                prop = null; // set later
                unit = r.Unit.Trim();
                mul = r.mul;
                // E.g. OKLow -10, OKHigh 50 and mul 1000 give minOK -10000, maxOK 50000 and OKstr
                // 20000, the middle of the OK band.
                minOK = (float)(r.OKLow * mul);
                maxOK = (float)(r.OKHigh * mul);
                OKstr = (maxOK + minOK) / 2;
                minWarning = (float)(r.WarningLow * mul);
                maxWarning = (float)(r.WarningHigh * mul);
                cnt = 0;
                sum = 0;
                X = new List<DateTime>();
                Y = new List<float>();
            }

            /// <summary>
            /// Called for each row while the row type's property is resolved; prop must be set,
            /// since callers only pass objects whose prop is not null.
            /// </summary>
            public virtual void Add(KmbStructure row, DateTime time)
            {
                float val = (float)prop.GetValue(row);
                // NaN, infinities and max/min sentinel values are skipped, so they affect neither
                // the sum nor the count.
                if (!KMBConvert.IsNaNInfinityOrMaxMin(val))
                {
                    sum += val;
                    cnt++;
                }
            }

            /// <summary>
            /// Closes the open window: its mean becomes one point at the given time, classified
            /// into a band. A window with no valid values leaves no point.
            /// </summary>
            public virtual void Sum(DateTime time)
            {
                if (cnt == 0)
                {
                    sum = 0;
                    return;
                }
                float val = sum / cnt;
                sum = 0;
                cnt = 0;

                float d;
                // Order of tests: the OK band first, then above maxWarning or below minWarning is
                // critical, and anything left (between the OK and warning limits) is a warning.
                // E.g. OK 0..100 and warning -20..120: 110 is a warning 10 above maxOK, and 130 is
                // critical 10 above maxWarning.
                if (val >= minOK && val <= maxOK)
                {
                    // In the OK band the worst value is the one farthest from the middle of the
                    // band.
                    d = OKstr > val ? OKstr - val : val - OKstr;
                    if (d > WorstOKD)
                    {
                        WorstOKD = d;
                        WorstOK = val;
                    }
                }
                else if (val > maxWarning)
                {
                    CriticalCnt++;
                    d = val - maxWarning;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = val;
                    }
                }
                else if (val < minWarning)
                {
                    CriticalCnt++;
                    d = minWarning - val;
                    if (d > WorstCritD)
                    {
                        WorstCritD = d;
                        WorstCrit = val;
                    }
                }
                else
                {
                    WarningCnt++;
                    d = val > maxOK ? val - maxOK : minOK - val;
                    if (d > WorstWarnD)
                    {
                        WorstWarnD = d;
                        WorstWarn = val;
                    }
                }
                // Points are stored in local time because the chart and labels show local times.
                X.Add(time.ToLocalTime());
                Y.Add(val);
            }

            /// <summary>
            /// Maps the quantity name to a property of the given row type. For universal archives
            /// the averaged property is tried first and the instantaneous one is the fallback. For
            /// the other two archive families fixed paths are used. Any unknown name or row type
            /// leaves prop null, and callers then skip the quantity for rows of that type.
            /// </summary>
            public void SetProp(Type t)
            {
                if (typeof(UniArchiveBase).IsAssignableFrom(t))
                {
                    switch (PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName2("P_avg_P1_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P1_C", t);
                            return;
                        case "P2":
                            prop = PropertyDescEx.GetByName2("P_avg_P2_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P2_C", t);
                            return;
                        case "P3":
                            prop = PropertyDescEx.GetByName2("P_avg_P3_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P3_C", t);
                            return;
                        case "P4":
                            prop = PropertyDescEx.GetByName2("P_avg_P4_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_P4_C", t);
                            return;
                        case "3P":
                            prop = PropertyDescEx.GetByName2("P_avg_3P_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("P_3P_C", t);
                            return;
                        case "Q1":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q1_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q1_C", t);
                            return;
                        case "Q2":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q2_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q2_C", t);
                            return;
                        case "Q3":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q3_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q3_C", t);
                            return;
                        case "Q4":
                            prop = PropertyDescEx.GetByName2("Q_avg_Q4_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_Q4_C", t);
                            return;
                        case "3Q":
                            prop = PropertyDescEx.GetByName2("Q_avg_3Q_C", t);
                            if (prop == null)
                                prop = PropertyDescEx.GetByName2("Q_3Q_C", t);
                            return;
                    }
                }
                else if (typeof(SmpArchiveMainDB).IsAssignableFrom(t))
                {
                    switch (PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName("avg_Pc.p1C", t);
                            return;
                        case "P2":
                            prop = PropertyDescEx.GetByName("avg_Pc.p2C", t);
                            return;
                        case "P3":
                            prop = PropertyDescEx.GetByName("avg_Pc.p3C", t);
                            return;
                        case "P4":
                            prop = PropertyDescEx.GetByName("avg_Pc.p4C", t);
                            return;
                        case "3P":
                            prop = PropertyDescEx.GetByName("avg_Pc.p3PC", t);
                            return;
                        case "Q1":
                            prop = PropertyDescEx.GetByName("avg_Qc.p1C", t);
                            return;
                        case "Q2":
                            prop = PropertyDescEx.GetByName("avg_Qc.p2C", t);
                            return;
                        case "Q3":
                            prop = PropertyDescEx.GetByName("avg_Qc.p3C", t);
                            return;
                        case "Q4":
                            prop = PropertyDescEx.GetByName("avg_Qc.p4C", t);
                            return;
                        case "3Q":
                            prop = PropertyDescEx.GetByName("avg_Qc.p3PC", t);
                            return;
                    }
                }
                else if (typeof(SIMONArchiveMainDB).IsAssignableFrom(t))
                {
                    switch (PropName)
                    {
                        case "P1":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p1C", t);
                            return;
                        case "P2":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p2C", t);
                            return;
                        case "P3":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p3C", t);
                            return;
                        case "P4":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p4C", t);
                            return;
                        case "3P":
                            prop = PropertyDescEx.GetByName("set1.avg_Pc.p3PC", t);
                            return;
                        case "Q1":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p1C", t);
                            return;
                        case "Q2":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p2C", t);
                            return;
                        case "Q3":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p3C", t);
                            return;
                        case "Q4":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p4C", t);
                            return;
                        case "3Q":
                            prop = PropertyDescEx.GetByName("set1.avg_Qc.p3PC", t);
                            return;
                    }
                }
                prop = null;
            }

            /// <summary>
            /// Builds new objects for every entry, tagged with the interval boundary and record
            /// index. clear only matters for floating entries; plain entries always start empty.
            /// </summary>
            static public AverageProp[] CopyArray(AverageProp[] a, bool clear, DateTime intervalTime, int recID)
            {
                int n = a.Length;
                AverageProp[] r = new AverageProp[n];
                for(int i = 0; i < n; i++)
                {
                    if (a[i] is AveragePropFloating)
                        r[i] = new AveragePropFloating(a[i] as AveragePropFloating, clear) { IntervalTime = intervalTime, recID = recID };
                    else
                        r[i] = new AverageProp(a[i]) { IntervalTime = intervalTime, recID = recID };
                }
                return r;
            }
            /// <summary>
            /// Orders arrays by the interval time of their first entry and then by record index;
            /// all entries of one array share both values, so the first one is enough.
            /// </summary>
            static public int CompareAVGArraysDateRec(AverageProp[] a, AverageProp[] b)
            {
                int r = a[0].IntervalTime.CompareTo(b[0].IntervalTime);
                if (r == 0)
                    return a[0].recID.CompareTo(b[0].recID);
                return r;
            }

            /// <summary>
            /// Draws one quantity block: a panel with, on the first block only, the part heading
            /// and averaging settings, then a title line, a band table and a chart. Any exception
            /// while building is caught and ignored, so a block can end up partly built.
            /// </summary>
            public void AddToReport(XtraReport_TT report, SmpMeasNameDB rec, ref XRLabel parBookMark, ReportInterval interval, ref float y, bool showZero, int avgInt, Setting.AvgTypeE avgType, bool bookmark, bool isNL)
            {
                try
                {
                    float yy = 0;
                    var panel = AddPanel(report, ref y, ref yy);
                    // parBookMark is shared by reference through the whole part, so the heading
                    // and its bookmark are created once, for the first block drawn.
                    if (parBookMark == null)
                    {
                        parBookMark = Report_UT.CreateLabel(Resources.Translation.AverageDemand, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref yy);
                        parBookMark.Bookmark = parBookMark.Text;
                        parBookMark.BookmarkParent = null;
                        panel.Controls.Add(parBookMark);
                        string type = "N/A";
                        switch (avgType)
                        {
                            case Setting.AvgTypeE.Floating:
                                type = Resources.Translation.FloatingMax; break;
                            case Setting.AvgTypeE.Fixed:
                                type = Resources.Translation.Fixed; break;
                            case Setting.AvgTypeE.Thermal:
                                type = Resources.Translation.Thermal; break;
                        }
                        string interv = "N/A";
                        // Window lengths in minutes with a translated label; any other length is
                        // shown as N/A.
                        switch (avgInt)
                        {
                            case 15: interv = Resources.Translation.Min15; break;
                            case 30: interv = Resources.Translation.Min30; break;
                            case 60: interv = Resources.Translation.Hour1; break;
                            case 120: interv = Resources.Translation.Hours2; break;
                            case 240: interv = Resources.Translation.Hours4; break;
                            case 360: interv = Resources.Translation.Hours6; break;
                            case 480: interv = Resources.Translation.Hours8; break;
                            case 1440: interv = Resources.Translation.Day1; break;
                        }
                        panel.Controls.Add(Report_UT.CreateLabel(Resources.Translation.AverageInterval + ": " + interv + ", " + Resources.Translation.AverageType + ": " + type, 
                            0, yy, 650, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                    }
                    int yg = this.X.Count;
                    DateTime st = this.X[0];
                    // X holds window midpoints, so half a window is added before the first and
                    // after the last point to get the time covered.
                    DateTime timeMin = st.AddMinutes(-avgInt / 2.0);
                    DateTime en = this.X[yg - 1];
                    DateTime timeMax = en.AddMinutes(avgInt / 2.0);
                    // The start is snapped to the start of its report interval and its seconds are
                    // dropped; timeMax is then derived from that start through AddInterval.
                    timeMin = interval.GetStartOfInterval(timeMin);
                    timeMin = new DateTime(timeMin.Year, timeMin.Month, timeMin.Day, timeMin.Hour, timeMin.Minute, 0, DateTimeKind.Local);
                    interval.AddInterval(timeMin, ref timeMax);
                    string intervalTime = interval.TimeToString(timeMin);
                    panel.Controls.Add(Report_UT.CreateLabels(PropName + " [" + unit + "], " + rec.MeasurementPath, intervalTime, ref yy, parBookMark, bookmark));

                    Color alarmL = Color.FromArgb(255, 165, 165);
                    Color alarmM = Color.FromArgb(255, 255, 170);
                    Color okH = Color.FromArgb(200, 255, 200);
                    Report_UT t = new Report_UT(5, 5, 650, true, 1f, Report_UT.HeaderColor);
                    t.SetText(0, Resources.Translation.Type, Resources.Translation.Count, Resources.Translation.Duration, Resources.Translation.Worst + " [" + unit + "]", Resources.Translation.Energy + " [" + unit + "h]");
                    int def = KMB.GUILib.GridFunctions.Digits;
                    float testWorst, showCrit, showWarn, showOK;

                    // Only one worst value is shown, chosen in the order critical, warning, OK;
                    // the Total row repeats that same value.
                    if (!KMBConvert.IsNaN(this.WorstCrit))
                    {
                        testWorst = this.WorstCrit;
                        showCrit = this.WorstCrit;
                        showWarn = float.NaN;
                        showOK = float.NaN;
                    }
                    else if (!KMBConvert.IsNaN(this.WorstWarn))
                    {
                        testWorst = this.WorstWarn;
                        showCrit = float.NaN;
                        showWarn = this.WorstWarn;
                        showOK = float.NaN;
                    }
                    else
                    {
                        testWorst = this.WorstOK;
                        showCrit = float.NaN;
                        showWarn = float.NaN;
                        showOK = this.WorstOK;
                    }
                    double eCRI = 0, eWAR = 0, eOK = 0;
                    float v;
                    // Splits each window value into the parts that lie in the OK, warning and
                    // critical zones. E.g. OK 0..100 and warning -20..120 with v = 130: OK +100,
                    // warning +20, critical +10. The three parts always add up to v.
                    foreach (float val in Y)
                    {
                        v = val;
                        if (v >= minOK && v <= maxOK)
                        {
                            eOK += v;
                        }
                        else if (v > maxWarning)
                        {
                            eOK += maxOK;
                            eWAR += maxWarning - maxOK;
                            eCRI += v - maxWarning;
                        }
                        else if (v < minWarning)
                        {
                            eOK += minOK;
                            eWAR += minWarning - minOK;
                            eCRI += v - minWarning;
                        }
                        else if(v > 0)
                        {
                            eOK += maxOK;
                            eWAR += v - maxOK;
                        }
                        else
                        {
                            eOK += minOK;
                            eWAR += v - minOK;
                        }
                    }
                    // Each window value times its length in hours gives energy, divided by mul for
                    // display units. E.g. with a 15-minute window the parts above become 25, 5 and
                    // 2.5 unit-hours.
                    eCRI *= avgInt / 60.0 / mul;
                    eWAR *= avgInt / 60.0 / mul;
                    eOK *= avgInt / 60.0 / mul;
                    double eTOT = eCRI + eWAR + eOK;

                    // Durations are count times window length in milliseconds, e.g. 4 critical
                    // windows of 15 minutes give 3,600,000 ms.
                    t.SetText(1, Resources.Translation.Critical, CriticalCnt.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * CriticalCnt * avgInt), 
                        KMBConvert.DoubleToString(showCrit / mul, def), KMBConvert.DoubleToString(eCRI, def));
                    t.SetText(2, Resources.Translation.Warning, WarningCnt.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * WarningCnt * avgInt), 
                        KMBConvert.DoubleToString(showWarn / mul, def), KMBConvert.DoubleToString(eWAR, def));
                    // OK windows are the rest: total points minus critical and warning counts.
                    t.SetText(3, "OK", (yg - CriticalCnt - WarningCnt).ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * (yg - CriticalCnt - WarningCnt) * avgInt), 
                        KMBConvert.DoubleToString(showOK / mul, def), KMBConvert.DoubleToString(eOK, def));
                    t.SetText(4, Resources.Translation.Total, yg.ToString(),
                        ReportInterval.GetInflectedStringShort(60000L * yg * avgInt), 
                        KMBConvert.DoubleToString(testWorst / mul, def), KMBConvert.DoubleToString(eTOT, def));
                    t.SetRowBackColor(1, alarmL);
                    t.SetRowBackColor(2, alarmM);
                    t.SetRowBackColor(3, okH);
                    // The overlay is placed at the table's position and height before the table is
                    // added.
                    if (isNL)
                        panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, t.Table.HeightF));
                    t.Table.TopF = yy;
                    t.Table.LeftF = 0;
                    yy += t.Table.HeightF;
                    panel.Controls.Add(t.Table);
                    
                    // Chart Interval
                    ReportInterval interval_ch = interval;
                    TimeSpan timeSpan = timeMax - timeMin;

                    // With no fixed report interval, the chart's axis layout is chosen from the
                    // span: under 2 days like a day (start rounded down to an even hour), under 10
                    // like a week, under 50 like a month, under 150 like a quarter, under 732 like
                    // a year, otherwise all data.
                    if (interval.Value == ReportIntervalEnum.AllData || interval.Value == ReportIntervalEnum.None)
                    {
                        int allDays = (int)timeSpan.TotalDays;
                        if (allDays < 2)
                        {
                            interval_ch = ReportInterval.Day;
                            timeMin = new DateTime(timeMin.Year, timeMin.Month, timeMin.Day, timeMin.Hour / 2 * 2, 0, 0);
                        }
                        else if (allDays < 10)
                        {
                            interval_ch = ReportInterval.Week;
                            timeMin = timeMin.Date;
                        }
                        else if (allDays < 50)
                        {
                            interval_ch = ReportInterval.Month;
                            timeMin = timeMin.Date;
                        }
                        else if (allDays < 150) 
                            interval_ch = ReportInterval.Quarter;
                        else if (allDays < 732) 
                            interval_ch = ReportInterval.Year;
                        else 
                            interval_ch = ReportInterval.AllData;
                    }
                    
                    // Number of windows that fit in the span; e.g. a day of 15-minute windows is
                    // 96 and gives bars, while a week (672) gives an area chart.
                    int cnt = (int)timeSpan.TotalMinutes / avgInt;
                    bool arSeries = cnt > 175; // vice nez 175 zaznamu bude AreaSeries
                    XRChart ch = new XRChart();
                    ch.Legend.Visible = false;
                    Series s = new Series(PropName, arSeries ? ViewType.Area : ViewType.Bar);
                    s.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
                    s.ShowInLegend = false;
                    s.Label.Visible = false;
                    // An argument-only point at the start anchors the series at timeMin.
                    s.Points.Add(new SeriesPoint(timeMin));
                    DateTime last = DateTime.MinValue;
                    TimeSpan jump = new TimeSpan(avgInt * TimeSpan.TicksPerMinute);
                    for (int i = 0; i < yg; i++)
                    {
                        DateTime dt = X[i];
                        // Where consecutive points are more than one window apart (and always
                        // before the first point, since last starts at MinValue), an argument-only
                        // point is inserted so the gap shows.
                        if (dt - last > jump)
                        {
                            s.Points.Add(new SeriesPoint(dt));
                        }
                        s.Points.Add(new SeriesPoint(dt, Y[i] / mul));
                        last = dt;
                    }
                    if (arSeries)
                    {
                        AreaSeriesView areaView = new AreaSeriesView();
                        areaView.Border.Color = System.Drawing.Color.Black;
                        areaView.Border.Visible = false;
                        areaView.MarkerOptions.Visible = false;
                        areaView.Shadow.Visible = false;
                        areaView.Color = Color.FromArgb(120, 0, 0, 0);
                        areaView.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                        areaView.Transparency = 135;
                        s.View = areaView;
                    }
                    else
                    {
                        SideBySideBarSeriesView barView = new SideBySideBarSeriesView();
                        // Bar width depends on the axis layout; e.g. a 15-minute window gives 0.25
                        // in the default case and 15/60/24/30 for quarter or year.
                        switch (interval_ch.Value)
                        {
                            case ReportIntervalEnum.Quarter:
                            case ReportIntervalEnum.Year:
                                barView.BarWidth = avgInt / 60.0 / 24 / 30;
                                break;
                            case ReportIntervalEnum.AllData:
                            case ReportIntervalEnum.None:
                                barView.BarWidth = avgInt / 60.0 / 24 / 365;
                                break;
                            default:
                                barView.BarWidth = avgInt / 60.0;
                                break;
                        }
                        barView.Border.Color = System.Drawing.Color.Black;
                        barView.Border.Visible = false;
                        barView.Color = Color.FromArgb(120, 0, 0, 0);
                        barView.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                        barView.Transparency = 135;
                        s.View = barView;
                    }
                    ch.Series.Add(s);

                    // set XAxis to correct interval (day,week,month,...)
                    XYDiagram d = ch.Diagram as XYDiagram;
                    d.AxisX.DateTimeScaleMode = DateTimeScaleMode.Manual;
                    d.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.Custom;
                    d.AxisX.DateTimeMeasureUnit = DateTimeMeasurementUnit.Minute;
                    switch (interval_ch.Value)
                    {
                        case ReportIntervalEnum.Week:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Hour;
                            d.AxisX.DateTimeOptions.FormatString = "dddd";
                            // Minor ticks per day are windows per day minus one, capped at 5; e.g.
                            // 60-minute windows give 23, shown as 5, and 1440-minute windows give
                            // 0, which hides minor ticks.
                            int cntt = 1440 / avgInt - 1;
                            if (cntt == 0) 
                                d.AxisX.Tickmarks.MinorVisible = false;
                            else
                                d.AxisX.MinorCount = cntt > 5 ? 5 : cntt; // 3 day, 8h >>> 1.5h, 0.75h, 0.375h
                            d.AxisX.GridSpacingAuto = false;
                            d.AxisX.GridSpacing = 24;
                            // The range is trimmed by 30 minutes at each end; the year and
                            // all-data layouts trim 15.5 and 182.5 days instead.
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddMinutes(30), timeMax.AddMinutes(-30));
                            break;
                        case ReportIntervalEnum.Month:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Hour;
                            d.AxisX.DateTimeOptions.FormatString = "dd";
                            d.AxisX.Tickmarks.MinorVisible = false;
                            d.AxisX.GridSpacingAuto = false;
                            d.AxisX.GridSpacing = 24;
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddMinutes(30), timeMax.AddMinutes(-30));
                            break;
                        case ReportIntervalEnum.Quarter:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Month;
                            d.AxisX.DateTimeOptions.FormatString = "MMMM ddd HH:mm";
                            d.AxisX.Tickmarks.MinorVisible = false;
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddMinutes(30), timeMax.AddMinutes(-30));
                            break;
                        case ReportIntervalEnum.Year:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Month;
                            d.AxisX.DateTimeOptions.FormatString = "MMM";
                            d.AxisX.Tickmarks.MinorVisible = false;
                            d.AxisX.GridSpacingAuto = false;
                            d.AxisX.GridSpacing = 1;
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddDays(15.5), timeMax.AddDays(-15.5));
                            break;
                        case ReportIntervalEnum.AllData:
                        case ReportIntervalEnum.None:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Year;
                            d.AxisX.DateTimeOptions.FormatString = "yyyy";
                            d.AxisX.MinorCount = 11;
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddDays(182.5), timeMax.AddDays(-182.5));
                            break;
                        default:
                            d.AxisX.DateTimeGridAlignment = DateTimeMeasurementUnit.Hour;
                            d.AxisX.DateTimeOptions.FormatString = @"H\h";
                            // Two-hour grid; e.g. 15-minute windows give 120 / 15 - 1 = 7 minor
                            // ticks, and windows over an hour hide minor ticks.
                            if (avgInt <= 60) d.AxisX.MinorCount = 120 / avgInt - 1; else d.AxisX.Tickmarks.MinorVisible = false;
                            d.AxisX.GridSpacingAuto = false;
                            d.AxisX.GridSpacing = 2;
                            d.AxisX.Range.SetMinMaxValues(timeMin.AddMinutes(30), timeMax.AddMinutes(-30));
                            break;
                    }
                    //draw strip
                    Strip critZone = new Strip("Critical", 0, 100);
                    critZone.Color = alarmL;
                    critZone.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    critZone.MaxLimit.Enabled = false;
                    critZone.MinLimit.Enabled = false;
                    d.AxisY.Strips.Add(critZone);
                    Strip warningZone = new Strip("Warning", this.minWarning / mul, this.maxWarning / mul);
                    warningZone.Color = alarmM;
                    warningZone.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    d.AxisY.Strips.Add(warningZone);
                    Strip okZone = new Strip("OK", this.minOK / mul, this.maxOK / mul);
                    okZone.Color = okH;
                    okZone.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
                    d.AxisY.Strips.Add(okZone);
                    if (isNL)
                        panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, 290)); // chart is 290 px
                    ch.Padding = new DevExpress.XtraPrinting.PaddingInfo() { All = 0 };
                    ch.TopF = yy;
                    ch.WidthF = 650;
                    ch.HeightF = 290;
                    yy += ch.HeightF;
                    d.AxisY.Range.AlwaysShowZeroLevel = showZero;
                    panel.Controls.Add(ch);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Floating-window variant: every row pushes a value into a sliding window, and the extreme
        /// window sum seen since the last close becomes the point for that window. The window data
        /// is passed on between intervals through the copy constructor.
        /// </summary>
        public class AveragePropFloating : AverageProp
		{
            public struct DateFloat
            {
                public DateTime time;
                public float val;
            }
            /// <summary>
            /// Negative window length in ticks, as passed from CreateReportAvg.
            /// </summary>
            long interval;
			List<DateFloat> data = new List<DateFloat>();
			/// <summary>
			/// Largest and smallest running window sums since the last Sum; max left at MinValue
			/// means no value arrived.
			/// </summary>
			float max = float.MinValue;
			float min = float.MaxValue;
			public AveragePropFloating(Row r, long interval) : base(r) { this.interval = interval; }
			public AveragePropFloating(AveragePropFloating avg, bool clear)
			{
                PropName = avg.PropName;
                prop = avg.prop;
                minOK = avg.minOK;
                maxOK = avg.maxOK;
                OKstr = avg.OKstr;
                minWarning = avg.minWarning;
                maxWarning = avg.maxWarning;
				X = new List<DateTime>();
				Y = new List<float>();
				// Takes over the data list itself and its sum; clear replaces both with an empty
				// window, as at the start of a record.
				data = avg.data;
				interval = avg.interval;
				max = float.MinValue;
				min = float.MaxValue;
                mul = avg.mul;
                unit = avg.unit;
				sum = avg.sum;
				if (clear)
				{
					data = new List<DateFloat>();
					sum = 0;
				}
			}

			public override void Add(KmbStructure row, DateTime time)
			{
				float val = (float)prop.GetValue(row);
				if (!KMBConvert.IsNaNInfinityOrMaxMin(val))
				{
					data.Add(new DateFloat { time = time, val = val });
					sum += val;
					int n = data.Count;
					// tt is the row time minus the window length. Entries from the front are
					// dropped while they are not newer than tt. E.g. with a 15-minute window and
					// rows every 5 minutes, at 10:15 the 10:00 entry is removed, leaving 10:05,
					// 10:10 and 10:15.
					DateTime tt = time.AddTicks(interval);
					for (int i = 0; i < n; i++)
					{
						DateFloat old = data[0];
						if (old.time > tt) break;
						sum -= old.val;
						data.RemoveAt(0);
					}

					// The sum is tracked after trimming, so max and min are extremes of sums of
					// whole windows.
					if (sum > max) max = sum;
					if (sum < min) min = sum;
				}
			}

			public override void Sum(DateTime time)
			{
				// No value since the last close: the window is emptied and no point is produced.
				if (max == float.MinValue)
				{
					data.Clear();
					sum = 0;
					return;
				}
				float val;
				int c = data.Count;
				// The extreme with the larger magnitude is divided by the number of entries in the
				// window at close time, giving the point value.
				val = Math.Abs(min) > Math.Abs(max) ? (min / c) : (max / c);
				max = float.MinValue;
				min = float.MaxValue;
				// The sum is rebuilt from the entries still in the window, so the sliding window
				// goes on into the next period.
				sum = 0;
				foreach (var t in data)
					sum += t.val;

				float d;
				if (val >= minOK && val <= maxOK)
				{
					d = OKstr > val ? OKstr - val : val - OKstr;
					if (d > WorstOKD)
					{
						WorstOKD = d;
						WorstOK = val;
					}
				}
				else if (val > maxWarning)
				{
					CriticalCnt++;
					d = val - maxWarning;
					if (d > WorstCritD)
					{
						WorstCritD = d;
						WorstCrit = val;
					}
				}
				else if (val < minWarning)
				{
					CriticalCnt++;
					d = minWarning - val;
					if (d > WorstCritD)
					{
						WorstCritD = d;
						WorstCrit = val;
					}
				}
				else
				{
					WarningCnt++;
					d = val > maxOK ? val - maxOK : minOK - val;
					if (d > WorstWarnD)
					{
						WorstWarnD = d;
						WorstWarn = val;
					}
				}
				X.Add(time.ToLocalTime());
				Y.Add(val);
			}
		}
        #endregion

        /// <summary>
        /// Maximum-demand state for one quantity. Rows give a value and its own demand time; the
        /// highest value per report interval is kept. The results are written into DateVal arrays,
        /// one per interval, stored in a dictionary shared by all quantities of a record; id is
        /// this quantity's slot.
        /// </summary>
        private class DemandProp
        {
            public int id;
            public int cnt;

            public string name, shName;
            public string nameTime;
            public PropertyDescEx prop, propTime;
            public DateTime IntervalStart, IntervalEnd, TimeMax;
            public ReportInterval interval;

            public float ValMax;
            public double mul;
            public string unit;

            /// <summary>
            /// Current interval's shared array. Before the first interval change it is the array
            /// from setCount, which is not in the dictionary, so the first write into it is
            /// dropped.
            /// </summary>
            private DateVal[] vals;
            public DateTime rFrom;

            public DemandProp(int id, ReportInterval interval, double mul, string unit, string shName, string name, string nameTime, DateTime rFrom)
            {
                this.id = id;
                this.name = name;
                this.nameTime = nameTime;
                this.interval = interval;
                this.mul = mul;
                this.unit = unit.Trim();
                this.shName = shName;
                // MaxValue bounds put the first row outside any interval, so it always opens a new
                // one.
                this.IntervalStart = DateTime.MaxValue;
                this.IntervalEnd = DateTime.MaxValue;
                this.rFrom = rFrom;
            }

            public void Add(object row, SortedDictionary<DateTime, DateVal[]> Data)
            {
                DateTime time = (DateTime)propTime.GetValue(row);
                float val = (float)prop.GetValue(row);
                // Invalid values and times not after the range start are ignored.
                if (KMBConvert.IsNaNorInfinity(val) || time <= rFrom)
                    return;
                // Intervals are half-open (start, end]; inside the current one only a new maximum
                // is kept.
                if (time > IntervalStart && time <= IntervalEnd)
                {
                    if (val > ValMax)
                    {
                        ValMax = val;
                        TimeMax = time;
                    }
                }
                else
                {
                    // Stores the finished interval's maximum into its slot before moving on.
                    vals[id] = new DateVal(TimeMax, ValMax);

                    // One millisecond is taken off the time so a time exactly on a boundary falls
                    // in the interval that ends there. E.g. hourly, 11:00:00 gives the 10:00 to
                    // 11:00 interval.
                    IntervalStart = interval.Value == ReportIntervalEnum.AllData ? DateTime.MinValue : interval.GetStartOfInterval(time.AddMilliseconds(-1));
                    interval.AddInterval(IntervalStart, ref IntervalEnd);
                    // If another quantity, or an earlier pass, already opened this interval, that
                    // array is reused and its stored maximum continues.
                    if (Data.TryGetValue(IntervalStart, out vals))
                    {
                        TimeMax = vals[id].Time;
                        ValMax = vals[id].Value;
                        if (val > ValMax)
                        {
                            ValMax = val;
                            TimeMax = time;
                        }
                    }
                    else
                    {
                        vals = new DateVal[cnt];
                        for (int i = 0; i < cnt; i++)
                        {
                            // -∞ with a default Time of MinValue marks a slot with no value;
                            // CreateDemandReport leaves such cells blank.
                            vals[i].Value = float.NegativeInfinity;
                        }
                        Data.Add(IntervalStart, vals);

                        TimeMax = time;
                        ValMax = val;
                    }
                }
            }

            /// <summary>
            /// Flushes the last open interval at the end of a record and resets the bounds so the
            /// next record starts fresh.
            /// </summary>
            public void Add(SortedDictionary<DateTime, DateVal[]> Data)
            {
                vals[id] = new DateVal(TimeMax, ValMax);

                IntervalStart = DateTime.MaxValue;
                IntervalEnd = DateTime.MaxValue;
            }

            #region DemandProp
            /// <summary>
            /// Both the value and the time property must exist on the row type for this quantity to
            /// be fed.
            /// </summary>
            public bool Set(Type t)
            {
                prop = PropertyDescEx.GetByName2(name, t);
                propTime = PropertyDescEx.GetByName2(nameTime, t);
                return (prop != null && propTime != null);
            }

            /// <summary>
            /// Must be called before Add, because Add stores into vals and sizes new arrays from
            /// cnt.
            /// </summary>
            public void setCount(int cnt)
            {
                this.cnt = cnt;
                vals = new DateVal[cnt];
            }
            #endregion
        }

        private struct DateVal
        {
            public DateTime Time;
            public float Value;
            public DateVal(DateTime Time, float Value) { this.Time = Time; this.Value = Value; }
        }

        #region CreateReportDemand
        /// <summary>
        /// Builds a DemandProp for each selected quantity named 3P, P1, P2 or P3; other quantities
        /// are skipped. It then reads every record's rows, fills a fresh interval dictionary for
        /// each record and renders a table for any record with at least one interval.
        /// </summary>
        public void CreateReportDemand(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager,
            Setting set, ref XtraReport_TT report, ref float y, bool isNL)
        {
            List<DemandProp> Props = new List<DemandProp>();
            DemandProp p;
            int cnt = 0;
            DateTime rFrom = range.DateMin.ToLocalTime();
            // ids are given in the order of set.Quants and count only the matched quantities, so
            // they are dense and match the table columns.
            foreach (var qua in set.Quants) // creates metadata for each quanity (PQd, Pqh) that we want to watch
            {
                switch (qua.Quantity.Name)
                {
                    case "3P": p = new DemandProp(cnt++, interval, qua.mul, qua.Unit, "3MD", "Demand_3MD_C", "Demand_Time_3MD_C", rFrom); break;
                    case "P1": p = new DemandProp(cnt++, interval, qua.mul, qua.Unit, "MD1", "Demand_MD1_C", "Demand_Time_MD1_C", rFrom); break;
                    case "P2": p = new DemandProp(cnt++, interval, qua.mul, qua.Unit, "MD2", "Demand_MD2_C", "Demand_Time_MD2_C", rFrom); break;
                    case "P3": p = new DemandProp(cnt++, interval, qua.mul, qua.Unit, "MD3", "Demand_MD3_C", "Demand_Time_MD3_C", rFrom); break;
                    default: continue;
                }
                Props.Add(p);
            }

            int propsCount = Props.Count;
            List<DemandProp> PropsView = new List<DemandProp>();

            // Every quantity gets the final count, so all arrays in a dictionary have one slot per
            // quantity.
            foreach (var pr in Props)
                pr.setCount(propsCount);

            XRLabel parBookMark = null;
            SortedDictionary<DateTime, DateVal[]> Data;
            ArchDescriptionDB descrDB;
            RowCollection rows;
            // rowTypePrev lives outside the record loop, so a record whose rows have the same type
            // as the previous record keeps the same active list.
            Type rowType, rowTypePrev = null;
            foreach (var rec in records)
            {
                Data = new SortedDictionary<DateTime, DateVal[]>();
                // Archive type 14 is passed here, unlike the average part.
                descrDB = new ArchDescriptionDB(14, rec.identifyDB); // typ archivu nezajima, nebot id okruhu je jednoznacne a rozsahy jsou globalni
                using (rows = ds.GetRows(rec, descrDB, range, session, 0))
                    foreach (var row in rows)
                    {
                        rowType = row.GetType();
                        if (rowType != rowTypePrev)
                        {
                            // update property objects for current msg type;
                            PropsView = new List<DemandProp>();
                            foreach (var pr in Props)
                            {
                                if (pr.Set(rowType))
                                    PropsView.Add(pr);
                            }

                            rowTypePrev = rowType;
                        }

                        foreach (var pr in PropsView)
                        {
                            pr.Add(row, Data);
                        }
                    }
                // Only quantities active for the last row type are flushed.
                foreach (var pr in PropsView)
                {
                    pr.Add(Data);
                }

                if (Data.Count > 0)
                    CreateDemandReport(Data, Props, rec, range, ds, session, interval, ref parBookMark, ref report, ref y, isNL);
            }
        }

        /// <summary>
        /// Adds one panel per record: the part heading on the first call, a bookmarked path label,
        /// the configuration text for universal archives, and a table with a row per interval and a
        /// value and time column per quantity.
        /// </summary>
        private void CreateDemandReport(SortedDictionary<DateTime, DateVal[]> Data, List<DemandProp> propsL, 
            SmpMeasNameDB rec, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, 
            ref XRLabel parBookMark, ref XtraReport_TT report, ref float y, bool isNL)
        {
            float yy = 0;
            XRPanel panel;
            int propCnt = propsL.Count;
            // The first record with data creates the report and the heading bookmark that later
            // path labels hang under.
            if (report == null)
            {
                report = new XtraReport_TT(false, false);
                report.BeginUpdate();
                panel = AddPanel(report, ref y, ref yy);
                parBookMark = Report_UT.CreateLabel(Resources.Translation.MaximumDemand, DevExpress.XtraPrinting.TextAlignment.MiddleCenter, ref yy);
                parBookMark.Bookmark = parBookMark.Text;
                parBookMark.BookmarkParent = null;
                panel.Controls.Add(parBookMark);
            }
            else
            {
                panel = AddPanel(report, ref y, ref yy);
            }

            XRLabel pathLabel = Report_UT.CreateLabel(rec.MeasurementPath, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, ref yy);
            pathLabel.Bookmark = rec.MeasurementPath;
            pathLabel.BookmarkParent = parBookMark;
            panel.Controls.Add(pathLabel);

            try
            {
                // Walks the configuration history: a change of averaging type records that
                // configuration's time as minTime, a change of interval records it as maxTime. The
                // last type and interval, with those times, produce the descriptive text.
                if (rec.identifyDB.IsUniArch)
                {
                    DateTime minTime = DateTime.MinValue;
                    DateTime maxTime = DateTime.MinValue;
                    int avTypeP_prev = int.MaxValue;
                    byte avTypeP_cur = 0;
                    int av_intervalP_prev = int.MaxValue;
                    int av_intervalP_cur = 0;
                    var configs = ds.DataStore.GetConfs(rec, range, session as DevExpress.Xpo.Session);
                    foreach (var c in configs)
                    {
                        var conf = new UniversalConfigs();
                        conf.SetConfigDescription(new ByteArray(c.Description.Data));
                        conf.SetConfigData(new ByteArray(c.Data.Data));
                        int ic = conf.GetConfIC("General");

                        avTypeP_cur = conf.GetValue<byte>(ic, "AV_typeP", 0);
                        av_intervalP_cur = conf.GetValue<int>(ic, "AV_IntervalP", 0);

                        // int.MaxValue marks that no configuration has been read yet, so the first
                        // one is not compared.
                        if (avTypeP_prev != int.MaxValue)
                        {
                            if (avTypeP_prev != avTypeP_cur)
                            {
                                minTime = c.key.TimeLocal;
                            }
                            if (av_intervalP_prev != av_intervalP_cur)
                            {
                                maxTime = c.key.TimeLocal;
                            }
                        }

                        avTypeP_prev = avTypeP_cur;
                        av_intervalP_prev = av_intervalP_cur;
                    }
                    if (avTypeP_prev != int.MaxValue)
                    {
                        var text = QUADETOR.GUILib.C_UNI_General.GetDemandTxt(avTypeP_cur, av_intervalP_cur, minTime, maxTime);
                        panel.Controls.Add(Report_UT.CreateLabel(text, 0, yy, 650, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error("Error add config info", e);
            }

            // Two header rows sit above one row per interval. With a fixed interval an extra first
            // column shows the interval start; e.g. 2 quantities and 24 hourly intervals give 26
            // rows by 5 columns.
            int cols = Data.Count;
            bool statictime = interval.Value != ReportIntervalEnum.AllData;
            int stat = statictime ? 1 : 0;

            Report_UT rep;
            if (statictime)
            {
                rep = new Report_UT(cols + 2, propCnt * 2 + 1, 1.8f);
            }
            else
            {
                rep = new Report_UT(cols + 2, propCnt * 2, 650, true, 1f, Report_UT.HeaderColor, DevExpress.XtraPrinting.TextAlignment.MiddleLeft, 1, 2);
            }
            // Widens each quantity's time column.
            for (int i = 0; i < propCnt; i++)
                rep.SetColumnWeight(i * 2 + stat + 1, 1.3f);

            var cells0 = rep.Table.Rows[0].Cells;
            var cells1 = rep.Table.Rows[1].Cells;
            foreach (XRTableCell tc in cells1)
            {
                tc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                tc.BackColor = Report_UT.HeaderColor;
                tc.Font = Report_UT.font;
                tc.BorderWidth = 2;
            }

            double[] mul = new double[propCnt];
            if (statictime)
            {
                cells0[0].Text = "";
                cells0[0].Borders = (DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom);
                cells0[0].BackColor = Color.Transparent;
                cells1[0].Text = Resources.Translation.Interval;
            }
            // Row 0 is addressed by i + stat and row 1 by i * 2 + stat: each quantity's two header
            // cells in row 0 are merged, and the code relies on each earlier merge leaving one
            // cell per quantity.
            for (var i = 0; i < propCnt; i++)
            {
                rep.MergeCells(0, i + stat, i + stat + 1);
                cells0[i + stat].Text = propsL[i].shName + " [" + propsL[i].unit + "]";
                cells1[i * 2 + stat].Text = Resources.Translation.Value;
                cells1[i * 2 + stat + 1].Text = Resources.Translation.Time;
                mul[i] = propsL[i].mul;
            }

            int col = 2;
            int def = KMB.GUILib.GridFunctions.Digits;
            DateVal val;

            // Time format follows the interval length; the default with the year is kept for all
            // data.
            string format = "dd.M.yy HH:mm";
            switch (interval.Value)
            {
                case ReportIntervalEnum.Hour:
                case ReportIntervalEnum.Day:
                case ReportIntervalEnum.Minute:
                    format = "HH:mm"; break;
                case ReportIntervalEnum.Week:
                    format = "dd.M HH:mm"; break;
                case ReportIntervalEnum.Month:
                case ReportIntervalEnum.Quarter:
                case ReportIntervalEnum.Year:
                    format = "dd.M HH:mm"; break;
            }

            // The dictionary is sorted by interval start, so rows come out in time order.
            foreach (var intervalVal in Data)
            {
                cells0 = rep.Table.Rows[col++].Cells;
                if (statictime)
                    cells0[0].Text = interval.TimeToStringShort(intervalVal.Key);
                for (int i = 0; i < propCnt; i++)
                {
                    val = intervalVal.Value[i];
                    // Slots still at the default Time (never filled) are left blank.
                    if (val.Time != DateTime.MinValue)
                    {
                        cells0[i * 2 + stat].Text = KMBConvert.DoubleToString2((double)val.Value / mul[i], def);
                        cells0[i * 2 + stat + 1].Text = val.Time.ToString(format);
                    }
                }
            }
            if (isNL)
                panel.Controls.Add(Report_UT.CreateNonLicenceText(yy, rep.Table.HeightF));
            rep.Table.LocationF = new PointF(0, yy);
            panel.Controls.Add(rep.Table);
        }
        #endregion


        #region AddPanel
        /// <summary>
        /// Adds an empty panel at the current y, moves y down by 10 and resets yy to 0; callers
        /// place controls inside the panel using yy.
        /// </summary>
        static XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
        {
            XRPanel panel = new XRPanel() { WidthF = 650, HeightF = 5, LocationF = new DevExpress.Utils.PointFloat(0, y) };
            report.Detail.Controls.Add(panel);
            y += 10;
            yy = 0;
            return panel;
        }
        #endregion
    }
}
