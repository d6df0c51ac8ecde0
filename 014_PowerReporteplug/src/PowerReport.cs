/*
 * Builds the IEEE1459 power analysis subreport from the settings panel. CreateReport walks every
 * row of every selected record and groups rows into PowerValsSum buckets per record and report
 * interval. Each bucket is fed from PowerCalc when per-phase output is enabled and from
 * Power3PCalc when three-phase output is enabled. Buckets are then sorted by date, records without
 * data are listed in a warning, and each bucket adds its own section.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using KMB.Structures;
using ENVIS.Model;
using ENVIS.Facade;
using KMB.Lib;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using KMB.GUILib.TT.Reports;
using ENVIS.Model.Formatters;
using DevExpress.XtraReports.UI;
using KMB.GUILib.TT.UserControl;
using KMB.Types;
using KMB.GUILib;
using PowerReport.eplug.Resources;

namespace PowerReport.eplug
{
	[PluginDesc("IEEE1459 Power analysis Report", "Create report with evaluation of powers"), 
	PluginDesc("de", "IEEE1459 Power-Analyse-Bericht", "Report mit Auswertung der Leistungen."),
	PluginDesc("cs", "Report IEEE1459 Analýza výkonů", "Vytvaří protokol s vyhodnocením výkonů"), PluginID(519u)]
	public class PowerReport : IReportPlugin
	{
		private SettingPanel settingPanel;
		/// <summary>
		/// Created on first access and kept for the plugin's lifetime.
		/// </summary>
		public ReportPage SettingPanel { get { if (settingPanel == null) { settingPanel = new SettingPanel(); } return settingPanel; } }

		public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
			VerifyPluginLicense lic = new VerifyPluginLicense();
			// True when the plugin is not licensed; handed to every section.
			bool licCheck = !lic.isPluginLicensed(typeof(PowerReport));


			Setting st = this.SettingPanel.setting as Setting;
			if (st == null)
				st = new Setting();

			bool ph3 = st.Phase3;
			bool phases = st.Phases;
			bool maxi = st.Maximum;

			PowerCalc pc = phases ? new PowerCalc() : null;
			Power3PCalc pc3 = ph3 ? new Power3PCalc() : null;
			PowerValsSum pvs = null;
			List<PowerValsSum> pvss = new List<PowerValsSum>();

			int recid = 0;
			// For whole-period and relative intervals each record gets a single bucket, since maxt
			// becomes DateTime.MaxValue after the first row.
			bool wholeInterval = interval.Value == ReportIntervalEnum.wholePeriod || interval.Value == ReportIntervalEnum.relative;
			foreach (SmpMeasNameDB r in records)
			{
				// Reset per record, so the first row of every record opens a new bucket.
				DateTime maxt=DateTime.MinValue;

				ArchDescriptionDB ad = new ArchDescriptionDB(0, r.identifyDB);

				bool uni = ad.archType == typeof(UniArchiveBase);
				
				using (RowCollection rows = ds.GetRows(r, ad, range, session, 0,false))
				{
					foreach (KmbStructure row in rows)
					{
					DateTime t = uni ? ((UniArchiveBase) row).Time : ((SmpSimonMainDBBase) row).key.Time;
					if (t > maxt)
					{
						DateTime stop;
						// Bounds are worked out in local time, and maxt is stored in UTC to
						// compare with row times.
						if (wholeInterval)
						{
							maxt = DateTime.MaxValue;
							stop = range.DateMax.ToLocalTime();
						}
						else
						{
							stop = interval.GetStartOfInterval(t.ToLocalTime());
							interval.AddInterval(stop, ref stop);
							maxt = stop.ToUniversalTime();
						}

						// Buckets without data are dropped.
						if (pvs != null && pvs.AnyData)
							pvss.Add(pvs);

						pvs = new PowerValsSum(stop, recid, phases, ph3);
					}
					if (phases)
					{
						if (pc.Calculate(row))
							pvs.Add(pc);
					}
					if (ph3)
					{
						if (pc3.Calculate(row))
							pvs.Add3P(pc3);
					}
				}
				}
				recid++;
			}
			if (pvs != null && pvs.AnyData)
				pvss.Add(pvs);
			pvss.Sort(PowerValsSum.SortByDate);
			int ri = records.Count;
			// RecID indexes records, because recid advances once per record in the same order.
			bool[] used = new bool[ri];
			foreach (PowerValsSum s in pvss)
			{
				used[s.RecID] = true;
			}
			List<SmpMeasNameDB> noData = new List<SmpMeasNameDB>();
			for (int i = 0; i < ri; i++)
			{
				if (!used[i])
					noData.Add(records[i]);
			}
			// Null when no record produced any data.
			if (noData.Count == ri)
				return null;

			XtraReport_TT report = new XtraReport_TT(false, false);
			report.BeginUpdate();
			XRSubreport xrs = new XRSubreport();
			xrs.ReportSource = report;

			float crY = 0;

			XRPanel pCaption = new XRPanel
			{
				WidthF = 650,
				HeightF = 10,
				LocationF = new PointFloat(0, crY += 20)
			};
			report.Detail.Controls.Add(pCaption);

			float x = 0;
			XRLabel xrl = Report_UT.CreateLabel(Translation.IEEE1459PowerAnalysis, TextAlignment.MiddleCenter, ref x);
			xrl.Bookmark = xrl.Text;
			pCaption.Controls.Add(xrl);

			if (noData.Count > 0)
			{
				XRLabel xrlNoData = Report_UT.CreateLabel(Translation.ThereIsNoRequiredDataToCreateReportInFollowedRecords, TextAlignment.MiddleLeft, ref x);
				xrlNoData.BackColor = Report_UT.WarningColor;
				pCaption.Controls.Add(xrlNoData);

				foreach (SmpMeasNameDB nodat in noData)
				{
					xrlNoData = Report_UT.CreateLabel(nodat.MeasurementPath, 10, x, 650, TextAlignment.MiddleLeft,
																	Report_UT.fontN, ref x);
					pCaption.Controls.Add(xrlNoData);
				}
			}

			DateTime lastDate = DateTime.MinValue;
			bool newPage = false;

			string locale = Thread.CurrentThread.CurrentCulture.Name;

			foreach (PowerValsSum sum in pvss)
			{
				SmpMeasNameDB rec = records[sum.RecID];
				DateTime maxt = sum.eTime;
				// A new page starts when the bucket end time changes; buckets sharing an end time
				// stay on one page.
				if (maxt != lastDate)
				{
					newPage = true;
					lastDate = maxt;
				}
				sum.AddToReport(report, rec, xrl, interval, ref crY, newPage, phases, ph3, maxi, pCaption, ref x, locale, licCheck);
				// Only the first section receives the caption panel.
				pCaption = null;
				newPage = false;
			}


			report.EndUpdate();
			return xrs;
		}
	}
}
