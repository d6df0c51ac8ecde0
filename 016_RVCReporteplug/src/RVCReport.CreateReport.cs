/*
 * Builds the rapid-voltage-change subreport for a set of measurements. CreateReport reads each
 * measurement's PQ or main archive rows into one RVCCalculator per measurement. Depending on the
 * settings, it then adds a summary section, a details section, or both. The summary merges all
 * measurements into hour, day, week and month totals with worst-period tables. The details section
 * regroups each measurement's buckets into one table per period. A running float y is passed by
 * ref to every label and table builder, so each control lands below the previous one, and a
 * cancellation request makes the method return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using KMB.Types;
using System.Linq;
using ENVIS.Model.DB;
using KMB.Structures.SMP;
using KMB.GUILib;
using KMB.GUILib.TT;
using KMB.GUILib.QT;
using KMB;
using RVCReport.eplug.Resources;
using DevExpress.XtraEditors.Repository;

namespace RVCReport.eplug
{
    [PluginDesc("de", "RVC Report", "Report mit Auswertung von schnellen Spannungsänderungen.")]
    [PluginID(515u)]
    [PluginDesc("RVC Report", "Create report with Rapid voltage changes")]
    [PluginDesc("cs", "RVC Report", "Vytvaří protokoly z rychlých změn napětí")]
	public partial class RVCReport : IReportPlugin
    {
        /// <summary>
        /// Created on first access of SettingPanel and then reused, so CreateReport reads the same
        /// settings object the panel edits.
        /// </summary>
        private SettingPanel settingPanel;

        public ReportPage SettingPanel
        {
            get
            {
                if (settingPanel == null)
                    settingPanel = new SettingPanel();
                return settingPanel;
            }
        }

		/// <summary>
		/// Vytvoří report
		/// </summary>
		public DevExpress.XtraReports.UI.XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
            // If the panel's setting is not a Setting, a fresh Setting(null) supplies defaults, so
            // the code below never sees a null setting.
            Setting setting = this.SettingPanel.setting as Setting;
            if (setting == null) setting = new Setting(null);

            // A DataSource value of 1 selects the PQ archive; any other value reads the main
            // archive.
            bool isPq = (setting.DataSource == 1);
            SmpArchiveTypes type = isPq ? SmpArchiveTypes.PQ : SmpArchiveTypes.Main;
            // AllData has no fixed period, so it is grouped as Month in the details. Stored
            // buckets are Day-sized, or Hour-sized when the period is Day.
            ReportInterval okInterval = interval == ReportInterval.AllData ? ReportInterval.Month: interval;
            ReportInterval rvcInterval = ReportInterval.Day;
            if (okInterval == ReportInterval.Day) rvcInterval = ReportInterval.Hour;

            var list = new Dictionary<SmpMeasNameDB, RVCCalculator>();

            RVCCalculator calculator;

            // Jsou ve všech měřeních PQ nebo MAIN a pokud je u PQ nová verze načte že jí nejsou
            bool setPq = true;
            bool setSimon = true;
            foreach (var rec in records)
            {
                // Records with a unified archive get no calculator, so they appear in neither
                // section.
                if (rec.identifyDB.IsUniArch) continue;
                var archDesc = new ArchDescriptionDB((byte)type, rec.identifyDB);
                var data = ds.GetRows(rec, archDesc, range, session);
                foreach (var cfg in ds.GetConfigs(rec, archDesc, range, session))
                {
                    var meas = cfg as SmpConfigsDB;
                    if (meas == null || meas.pqSetting == null) continue;
                    if (meas.pqSetting.MessageVerzion < 2) setPq = false;
                    else setSimon = false;
                }
                calculator = new RVCCalculator(rvcInterval);
                list.Add(rec, calculator);

                if (isPq)
                {
                    // The foreach casts every row, so PQ archive rows must be SmpArchivePQMainDB
                    // here, and main rows must be SmpSimonMainDBBase below.
                    foreach (SmpArchivePQMainDB kmb in data)
                    {
                        // Going back 10000 ticks (one millisecond) puts a record stamped exactly
                        // on a boundary into the interval ending there. For example, 01:00:00
                        // becomes 00:59:59.999, which falls in the 00:00 hour.
                        calculator.Add(kmb.RVC_US, kmb.RVC_UM, kmb.key.TimeLocal.AddTicks(-10000L));
                        if (opManager.isCanceling) return null;
                    }

                }
                else foreach (SmpSimonMainDBBase kmb in data)
                {
                    // Main rows without additional data add nothing, so their periods can be
                    // missing from the calculator.
                    if (kmb.additional != null)
                        calculator.Add(kmb.additional.RVC_US, kmb.additional.RVC_UM, kmb.key.TimeLocal.AddTicks(-10000L));
                    if (opManager.isCanceling) return null;
                }
                data.Dispose();
            }
            // If no configuration reports MessageVerzion 2 or higher, null is returned and no
            // subreport is produced. This includes an empty record list.
            if (setSimon) return null;

            VerifyPluginLicense verify = new VerifyPluginLicense();
            // An unlicensed plugin still builds the report, but non-licence text is drawn over the
            // table areas.
            bool showLicenceNog = !verify.isPluginLicensed(typeof(RVCReport));

                var report = new XtraReport_TT(false, false);
                var subreport = new XRSubreport()
                {
                    ReportSource = report
                };

                // Vertical position in report units. Every label and table builder below advances
                // it past what it placed.
                float y = 0f;

                XRLabel titleLbl = null;
                titleLbl = Report_UT.CreateLabel(Translation.RapidVolatageChanges, TextAlignment.BottomCenter, ref y);
                report.AddLabelBM(titleLbl, null);
                if (!setPq) report.AddMessage(Translation.PartOfTheDataDoesNotContainRVCRecords, System.Drawing.SystemIcons.Warning.ToBitmap(), ref y);

            // This is set once the summary is drawn, so the first details period starts on a new
            // page. Without a summary, the first period follows the title directly.
            bool needPageBreak = false;
            if (setting.Summary)
            {
                needPageBreak = true;
                var sum = new RVCData(0, 0);
                RVCCalculator inRange = null;
                RVCCalculator day = null;
                WorstInt hourWorst = null;

                // Hourly buckets are first merged hour by hour across measurements; for example, 3
                // in one measurement's 10:00 bucket and 2 in another's give 5. The merged hours
                // then roll up into days, while hourWorst tracks the worst merged hour.
                if (rvcInterval == ReportInterval.Hour)
                {
                    inRange = new RVCCalculator(ReportInterval.Hour);
                    foreach (var calc in list)
                    {
                        foreach (var it in calc.Value.dataList)
                        {
                            inRange.Add(it.Value.Stationary, it.Value.Maximum, it.Key);
                        }
                    }
                    hourWorst = new WorstInt();
                    day = new RVCCalculator(ReportInterval.Day);
                    foreach (var it in inRange.dataList)
                    {
                        day.Add(it.Value.Stationary, it.Value.Maximum, it.Key);
                        hourWorst.Add(it);
                    }
                }
                else
                {
                    // Daily buckets are merged straight into days, and no hourly worst table is
                    // made.
                    day = new RVCCalculator(ReportInterval.Day);
                    foreach (var calc in list)
                    {
                        foreach (var it in calc.Value.dataList)
                        {
                            day.Add(it.Value.Stationary, it.Value.Maximum, it.Key);
                        }
                    }
                }
                var week = new RVCCalculator(ReportInterval.Week);
                var month = new RVCCalculator(ReportInterval.Month);
                var dayWorst = new WorstInt();
                // Each merged day feeds the week totals, the month totals and dayWorst, so every
                // coarser figure derives from the same merged days.
                foreach (var it in day.dataList)
                {
                    week.Add(it.Value.Stationary, it.Value.Maximum, it.Key);
                    month.Add(it.Value.Stationary, it.Value.Maximum, it.Key);
                    dayWorst.Add(it);
                }
                // Summing the months gives the grand total over all measurements.
                foreach (var it in month.dataList)
                {
                    sum.Add(it.Value);
                }
                var weekWorst = new WorstInt(week.dataList);
                var monthSumWorst = new WorstInt(month.dataList);

                // Remembers the section top, so the licence overlay spans the whole summary block.
                float TxtTop = y;
                // Two rows of four cells: the column headings and the grand total.
                var TableH = new Report_UT(2, 4, 1f);
                TableH.SetText(0, "", Resources.Translation.Time, Resources.Translation.deltaUStationary, Resources.Translation.deltaUMaximum);
                TableH.SetText(1,Resources.Translation.Total, "", sum.Stationary.ToString(), sum.Maximum.ToString());
                TableH.Table.LocationF = new PointF(0f, y);
                y += TableH.Table.Height;

                // A missing range counts as unlimited, so GetSumTable's short-range check never
                // hides a table.
                var rangeSpan = range == null ? TimeSpan.MaxValue : range.timeSpan;

                Report_UT TableM = GetSumTable(monthSumWorst, month, rangeSpan, report, ref y);
                Report_UT TableD = GetSumTable(weekWorst, week, rangeSpan, report, ref y);
                // With daily buckets, the day worst table is drawn whenever dayWorst has data.
                // With hourly buckets, the day table is subject to the range check and the hour
                // table is drawn instead.
                Report_UT TableC = hourWorst == null ? dayWorst.CreateTable(day.interval, report, ref y) : GetSumTable(dayWorst, day, rangeSpan, report, ref y);
                Report_UT TableHc = hourWorst == null ? null : hourWorst.CreateTable(inRange.interval, report, ref y);

                if (showLicenceNog) Report_UT.DrawNonLicenceText(report, TxtTop, y - TxtTop);

                // TableH is always built. The other tables are null when empty or suppressed, and
                // are then left out.
                if (TableH != null) report.Detail.Controls.Add(TableH.Table);
                if (TableM != null) report.Detail.Controls.Add(TableM.Table);
                if (TableD != null) report.Detail.Controls.Add(TableD.Table);
                if (TableC != null) report.Detail.Controls.Add(TableC.Table);
                if (TableHc != null) report.Detail.Controls.Add(TableHc.Table);

                report.Detail.Controls.Add(Report_UT.CreateLabel(Resources.Translation.ThisTableShowsTheWorstPeriodsForTheSumOfAllTheSelectedMeasurement, TextAlignment.BottomCenter, ref y));
			}

            if (setting.Details)
            {
                // ri is the bucket size inside each details table: 10- and 30-minute periods use
                // Hour, Hour and Day use Day, and Week and Month use Month. Any other value keeps
                // Hour.
                ReportInterval ri = ReportInterval.Hour;
                switch (okInterval.Value)
                {
                    case ReportIntervalEnum.Minute10:
                    case ReportIntervalEnum.Minute30: ri = ReportInterval.Hour;  break;
                    case ReportIntervalEnum.Hour: ri = ReportInterval.Day; break;
                    case ReportIntervalEnum.Day: ri = ReportInterval.Day; break;
                    case ReportIntervalEnum.Week: ri = ReportInterval.Month; break;
                    case ReportIntervalEnum.Month: ri = ReportInterval.Month; break;
                }

                // Maps each period start to one calculator per measurement, holding only that
                // period's buckets regrouped at ri.
                var dictTime = new Dictionary<DateTime, Dictionary<SmpMeasNameDB, RVCCalculator>>();

                // Přerovnají se data
                foreach (var m in list)
                {
                    var meas = m.Key;
                    foreach (var v in m.Value.dataList)
                    {
                        // První roztřídím do měsíce/dne/hod
                        var time = okInterval.GetStartOfInterval(v.Key);

                        Dictionary<SmpMeasNameDB, RVCCalculator> measList;
                        if (!dictTime.TryGetValue(time, out measList))
                        {
                            measList = new Dictionary<SmpMeasNameDB, RVCCalculator>();
                            dictTime.Add(time, measList);
                        }
                        // A calculator is created only when a value arrives, so every calculator
                        // in dictTime holds at least one bucket.
                        if (!measList.TryGetValue(meas, out calculator))
                        {
                            calculator = new RVCCalculator(ri);
                            measList.Add(meas, calculator);
                        }

                        // Druhý projdu znovu a seřadím je do agregačních skupin
                        calculator.Add(v.Value.Stationary, v.Value.Maximum, v.Key);
                        if (opManager.isCanceling) return null;
                    }
                }

                #region Vytvoření Reportu

                // Limiy
                RVCLimit limit = null;
                RVCLimit limitM = null;
                foreach (var v in setting.Limits)
                {
                    if (v.Interval == ri)
                    {
                        limit = v;
                        break;
                    }
                }
                foreach (var v in setting.Limits)
                {
                    if (v.Interval == okInterval)
                    {
                        limitM = v;
                        break;
                    }
                }

                // Popisek
                string periodText = null;

                // Řazení
                foreach (KeyValuePair<DateTime, Dictionary<SmpMeasNameDB, RVCCalculator>> pair in SortByKey(dictTime))
                {
                    // Each period starts on a new page, except the first one when no summary
                    // precedes it.
                    if (needPageBreak) report.Detail.Controls.Add(Report_UT.CreatePageBreak(ref y));
                    needPageBreak = true;

                    // Top of the current page, used to measure how much has been placed since the
                    // last break.
                    float yPBreak = y;
                    periodText = null;

                    foreach (KeyValuePair<SmpMeasNameDB, RVCCalculator> mt in pair.Value)
                    {
                        XRLabel label = null;
                        if (periodText == null)
                        {
                            // The period text is formatted once per period. The first label call
                            // passes true, and later calls in the same period pass false.
                            periodText = okInterval.TimeToString(pair.Key);
                            label = Report_UT.CreateLabels(mt.Key.MeasurementPath, periodText, ref y, titleLbl, true);
                        }
                        else label = Report_UT.CreateLabels(mt.Key.MeasurementPath, periodText, ref y, titleLbl, false);

                        // Each calculator here holds at least one bucket, so CreateTable returns a
                        // table and label and table are non-null below.
                        var table = mt.Value.CreateTable(report, ref y, limit, limitM);

                        // Odříznu text
                        if ((y - yPBreak) > 876f)
                        {
                            yPBreak = y - label.HeightF - table.Table.HeightF;
                            report.Detail.Controls.Add(new XRPageBreak()
                            {
                                LeftF = 0f,
                                TopF = yPBreak,
                                HeightF = 2f
                            });
                            // y, the label, the table and yPBreak all move down by the break's
                            // 2-unit height, so later positions and the next overflow check stay
                            // consistent.
                            y += 2;
                            label.TopF += 2;
                            table.Table.TopF += 2;
                            yPBreak += 2;
                        }

                        report.Detail.Controls.Add(label);
                        if (showLicenceNog)
                            Report_UT.DrawNonLicenceText(report, table.Table.TopF, table.Table.HeightF);
                        report.Detail.Controls.Add(table.Table);
                        
                        // Cancelling after any table returns null and discards the partial report.
                        if (opManager.isCanceling) return null;
                    }
                }
                #endregion
            }

            return subreport;
        }

        /// <summary>
        /// Returns null for an empty calculator, or when the range is at most two of calc's
        /// intervals long. An interval's length is how far AddInterval moves endT from a fixed
        /// reference start. If a week moves it seven days, a 10-day range (10 ≤ 14) shows no week
        /// table, while a 20-day range does.
        /// </summary>
        public Report_UT GetSumTable(WorstInt wrst, RVCCalculator calc, TimeSpan ts, XtraReport_TT report, ref float y)
        {
            if (calc.dataList == null || calc.dataList.Count < 1) return null;

            var startT = new DateTime(2000, 01, 01);
            var endT = startT;
            calc.interval.AddInterval(startT, ref endT);
            if (ts.Ticks <= (endT - startT).Ticks * 2) return null;
            return wrst.CreateTable(calc.interval, report, ref y);
        }

        /// <summary>
        /// Sorts in ascending key order with OrderBy. Evaluation is deferred until the caller's
        /// foreach enumerates the result.
        /// </summary>
        public IOrderedEnumerable<KeyValuePair<T, T2>> SortByKey<T, T2>(Dictionary<T, T2> dictionary) 
           => dictionary.OrderBy(kp => kp.Key);
    }
}
