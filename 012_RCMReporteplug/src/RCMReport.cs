using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using KMB.Structures;
using KMB.Types;
using RCMReport.eplug.Resources;

namespace RCMReport.eplug
{
	/// <summary>
	/// The states of a residual-current value, from the best to the worst.
	/// </summary>
	public enum RCMState { OK, Low, Warning, Critical }

	[PluginDesc("RCM Report", "Create report with evaluation of residual currents"),
	PluginDesc("de", "RCM Bericht", "Report mit Auswertung der Differenzströme."),
	PluginDesc("cs", "RCM Report", "Vytváří protokol s vyhodnocením reziduálních proudů"), PluginID(516u)]
	public class RCMReport : IReportPlugin
	{
		private SettingPanel settingPanel;
		public ReportPage SettingPanel { get { if (settingPanel == null) { settingPanel = new SettingPanel(); } return settingPanel; } }

		public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
			// licCheck is true when the plug-in is not licensed.
			bool licCheck = !new VerifyPluginLicense().isPluginLicensed(typeof(RCMReport));

			Setting st = this.SettingPanel.setting as Setting;
			if (st == null)
				st = new Setting();

			XtraReport_TT report = new XtraReport_TT(false, false);
			report.BeginUpdate();
			XRSubreport xrs = new XRSubreport();
			xrs.ReportSource = report;

			float y = 0;
			XRLabel xrl = Report_UT.CreateLabel(Translation.ResidualCurrentReport, TextAlignment.MiddleCenter, ref y);
			xrl.Bookmark = xrl.Text;
			report.Detail.Controls.Add(xrl);

			// Whole-period and relative intervals give one part per record.
			bool wholeInterval = interval.Value == ReportIntervalEnum.wholePeriod || interval.Value == ReportIntervalEnum.relative;
			string subgroup = st.CalcFromMax ? "max" : "avg";
			List<SmpMeasNameDB> noData = new List<SmpMeasNameDB>();
			foreach (SmpMeasNameDB rec in records)
			{
				List<UniArchiveBase> rows;
				using (RowCollection rc = ds.GetRows(rec, new ArchDescriptionDB(0, rec.identifyDB), range, session, 0, false))
					rows = rc.OfType<UniArchiveBase>().ToList();
				// One residual-current quantity a channel: group RCM, subgroup avg or max.
				PropertyDescEx[] props = rows.Count == 0 ? new PropertyDescEx[0] : ds.DataStore.GetProperties(rec, 0, null, false)
					.Where(p => p.QuantityAtribute.group == "RCM" && p.QuantityAtribute.subgroup == subgroup).ToArray();
				if (props.Length == 0)
				{
					noData.Add(rec);
					continue;
				}
				float[] limits = GetLimits(st, rec, range, ds, session);

				RCMChannel[] channels = null;
				DateTime maxt = DateTime.MinValue;
				string time = null;
				for (int i = 0; i < rows.Count; i++)
				{
					DateTime t = rows[i].Time;
					// A row opens the next part when it reaches the end of the current one.
					if (t >= maxt)
					{
						AddToReport(report, rec, time, channels, limits, st, xrl, ref y, licCheck);
						DateTime start = interval.GetStartOfInterval(t.ToLocalTime());
						maxt = DateTime.MaxValue;
						if (!wholeInterval)
						{
							interval.AddInterval(start, ref maxt);
							maxt = maxt.ToUniversalTime();
						}
						time = wholeInterval ? range.ToString("g", false) : interval.TimeToString(start);
						channels = props.Select(p => new RCMChannel(p)).ToArray();
					}
					// A row lasts until the next row; the last row as long as the one before it.
					TimeSpan length = i + 1 < rows.Count ? rows[i + 1].Time - t : i > 0 ? t - rows[i - 1].Time : TimeSpan.Zero;
					foreach (RCMChannel ch in channels)
						ch.Add(rows[i], t, length, st, limits);
				}
				AddToReport(report, rec, time, channels, limits, st, xrl, ref y, licCheck);
			}

			if (noData.Count > 0)
			{
				XRLabel xrlNoData = Report_UT.CreateLabel(Translation.ThereIsNoRequiredDataToCreateReportInFollowedRecords, 0, y, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref y);
				xrlNoData.BackColor = Report_UT.WarningColor;
				report.Detail.Controls.Add(xrlNoData);
				foreach (SmpMeasNameDB nodat in noData)
					report.Detail.Controls.Add(Report_UT.CreateLabel(nodat.MeasurementPath, 10, y, 640, TextAlignment.MiddleLeft, Report_UT.fontN, ref y));
			}

			report.EndUpdate();
			return xrs;
		}

		/// <summary>
		/// Warning, critical and low limit in mA: the page's, or with UseSavedLimits each one that the
		/// record's latest configuration with an RCM section holds.
		/// </summary>
		static float[] GetLimits(Setting st, SmpMeasNameDB rec, DateRange range, IDataSource ds, IDisposable session)
		{
			float[] limits = { st.WarningLimit, st.CriticalLimit, st.LowLimit };
			if (!st.UseSavedLimits)
				return limits;
			foreach (UniConfig conf in ds.DataStore.GetConfs(rec, range, session as Session))
			{
				UniversalConfigs uc = conf.ToUniversalConfigs();
				int ic = uc.GetConfIC("RCM");
				if (ic < 0)
					continue;
				limits[0] = uc.GetValue<float>(ic, "WarningLimit", st.WarningLimit);
				limits[1] = uc.GetValue<float>(ic, "CriticalLimit", st.CriticalLimit);
				limits[2] = uc.GetValue<float>(ic, "LowLimit", st.LowLimit);
			}
			return limits;
		}

		/// <summary>
		/// One part of a record: its path and time, the limits, the summary of the channels and with Details
		/// the limit crossings. With HideOK channels without a crossing are left out, and so is a part
		/// without any.
		/// </summary>
		static void AddToReport(XtraReport_TT report, SmpMeasNameDB rec, string time, RCMChannel[] channels, float[] limits, Setting st,
								XRLabel parBookMark, ref float y, bool licCheck)
		{
			if (channels == null)
				return;
			RCMChannel[] shown = channels.Where(ch => !st.HideOK || ch.Worst != RCMState.OK).ToArray();
			if (shown.Length == 0)
				return;

			y += 20;
			report.Detail.Controls.Add(Report_UT.CreateLabels(rec.MeasurementPath, time, ref y, parBookMark, true));
			List<string> limitTexts = new List<string>();
			if (st.Warning)
				limitTexts.Add(string.Format(Translation.WarningAbove0MA, limits[0]));
			if (st.Critical)
				limitTexts.Add(string.Format(Translation.CriticalAbove0MA, limits[1]));
			if (st.Low)
				limitTexts.Add(string.Format(Translation.LowBelow0MA, limits[2]));
			report.Detail.Controls.Add(Report_UT.CreateLabel(string.Join("; ", limitTexts), 0, y, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref y));

			Report_UT tSum;
			if (st.DetailedSummary)
			{
				// The time (or the share of time) in OK and in each checked state.
				RCMState[] states = Enum.GetValues(typeof(RCMState)).Cast<RCMState>().Where(s => IsChecked(s, st)).ToArray();
				tSum = new Report_UT(shown.Length + 1, states.Length + 1, 1f);
				tSum.SetText(0, new[] { Translation.Channel }.Concat(states.Select(StateText)).ToArray());
				for (int i = 0; i < shown.Length; i++)
				{
					RCMChannel ch = shown[i];
					long total = ch.Ticks.Sum();
					tSum.SetText(i + 1, new[] { ch.Name }.Concat(states.Select(s => st.Percent
						? string.Format("{0:F1} %", total == 0 ? 0 : 100.0 * ch.Ticks[(int)s] / total)
						: TimeSpan.FromTicks(ch.Ticks[(int)s]).ToString())).ToArray());
				}
			}
			else
			{
				tSum = new Report_UT(shown.Length + 1, 2, 1f);
				tSum.SetText(0, Translation.Channel, Translation.State);
				for (int i = 0; i < shown.Length; i++)
					tSum.SetText(i + 1, shown[i].Name, StateText(shown[i].Worst));
			}
			AddTable(report, tSum, ref y, licCheck);

			if (st.Details)
			{
				Crossing[] crossings = shown.SelectMany(ch => ch.Crossings).OrderBy(c => c.Start).ToArray();
				if (crossings.Length == 0)
					return;
				Report_UT tDet = new Report_UT(crossings.Length + 1, 5, 1.5f);
				tDet.SetText(0, Translation.Start, Translation.End, Translation.Channel, Translation.State, Translation.ExtremeValueMA);
				for (int i = 0; i < crossings.Length; i++)
				{
					Crossing c = crossings[i];
					tDet.SetText(i + 1, c.Start.ToLocalTime().ToString("G"), c.End.ToLocalTime().ToString("G"), c.Channel, StateText(c.State), c.Extreme.ToString());
				}
				AddTable(report, tDet, ref y, licCheck);
			}
		}

		static void AddTable(XtraReport_TT report, Report_UT t, ref float y, bool licCheck)
		{
			t.SetRowBackColor(0, Report_UT.HeaderColor);
			if (licCheck)
				report.Detail.Controls.Add(Report_UT.CreateNonLicenceText(y, t.Table.HeightF));
			t.Table.TopF = y;
			report.Detail.Controls.Add(t.Table);
			y += t.Table.HeightF + 15;
		}

		static bool IsChecked(RCMState s, Setting st)
		{
			return s == RCMState.OK || (s == RCMState.Low && st.Low) || (s == RCMState.Warning && st.Warning) || (s == RCMState.Critical && st.Critical);
		}

		static string StateText(RCMState s)
		{
			return new[] { Translation.OK, Translation.Low, Translation.Warning, Translation.Critical }[(int)s];
		}

		/// <summary>
		/// The state of a value against the checked limits (warning, critical, low): above critical, above
		/// warning, below low, else OK.
		/// </summary>
		public static RCMState GetState(float v, Setting st, float[] limits)
		{
			if (st.Critical && v > limits[1])
				return RCMState.Critical;
			if (st.Warning && v > limits[0])
				return RCMState.Warning;
			if (st.Low && v < limits[2])
				return RCMState.Low;
			return RCMState.OK;
		}
	}

	/// <summary>
	/// A time in one state other than OK: from the first row in it to the next row in another state.
	/// The extreme is the highest value, for Low the lowest.
	/// </summary>
	public class Crossing
	{
		public DateTime Start, End;
		public string Channel;
		public RCMState State;
		public float Extreme;
	}

	/// <summary>
	/// One channel of a record within one part of the report: the time in each state, the worst state
	/// and the limit crossings.
	/// </summary>
	public class RCMChannel
	{
		readonly PropertyDescEx prop;
		public readonly string Name;
		public readonly long[] Ticks = new long[4];
		public RCMState Worst = RCMState.OK;
		public readonly List<Crossing> Crossings = new List<Crossing>();
		Crossing run;

		public RCMChannel(PropertyDescEx prop)
		{
			this.prop = prop;
			Name = prop.QuantityAtribute.userName;
		}

		/// <summary>A row at time t that lasts length; a row without a value counts in no state.</summary>
		public void Add(KmbStructure row, DateTime t, TimeSpan length, Setting st, float[] limits)
		{
			float v = Convert.ToSingle(prop.GetValue(row) ?? float.NaN);
			if (KMBConvert.IsNaNInfinityOrMaxMin(v))
				return;
			RCMState s = RCMReport.GetState(v, st, limits);
			Ticks[(int)s] += length.Ticks;
			if (s > Worst)
				Worst = s;
			if (run != null && run.State != s)
				run = null;
			if (run == null && s != RCMState.OK)
			{
				run = new Crossing { Start = t, Channel = Name, State = s, Extreme = v };
				Crossings.Add(run);
			}
			if (run != null)
			{
				run.Extreme = s == RCMState.Low ? Math.Min(run.Extreme, v) : Math.Max(run.Extreme, v);
				run.End = t + length;
			}
		}
	}
}
