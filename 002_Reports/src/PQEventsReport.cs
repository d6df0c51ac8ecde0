/*
 * Builds a voltage-event subreport by walking the date range in report intervals and, for each
 * measurement record, loading event-archive rows, converting universal-archive rows into
 * SmpArchivePQEventDB objects and tallying counts and total durations per event type and phase. In
 * the same pass it bins dips and swells by their extreme percentage and duration into
 * classification tables for each phase and the three-phase column. On the first interval that
 * yields events it writes a heading, the duration-limit table and the threshold table built from
 * pqset. All tables are placed using a running y coordinate passed by reference and flushed
 * through ReportBlok.AddToReport.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Xpo;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using KMB.Structures;
using KMB.Structures.SMP;

namespace Reports
{
	[PluginDesc("cs", "Report napěťových událostí", "Vytvaří protokoly z napěťových událostí")]
	[PluginDesc("Voltage Events Report", "Create report with Voltage Events")]
	[PluginDesc("de", "Voltage Events Report", "Report der Spannungsereignisse.")]
	[PluginID(513)]
	public class PQEventsReport: IReportPlugin
	{
		/// <summary>
		/// Created lazily by SettingPanel and then reused, so the setting the user chose stays
		/// available across calls.
		/// </summary>
		private SettingPanel settingPanel;
		/// <summary>
		/// Assigned in CreateReport before AddSetting runs, because AddSetting reads selEvents from
		/// this field.
		/// </summary>
		private Setting setting;
		#region IReportPlugin Members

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
		/// Turns universal-archive rows into SmpArchivePQEventDB objects that all share one
		/// configuration. That configuration's nominal voltage comes from the "Install" config
		/// active at tim, and it stays 230 when no config is found. Loading is disabled on the
		/// returned collection, so it holds only the objects added here.
		/// </summary>
		public XPBaseCollection Convert(XPBaseCollection col, IDataSource ds, SmpMeasNameDB rec, DateTime tim, Session s)
		{
			UniConfig uc = ds.DataStore.GetConf(rec, tim, s);
			float unom = 230;
			if (uc != null)
			{
				UniversalConfigs uconf = new UniversalConfigs();
				uconf.SetConfigDescription(new ByteArray(uc.Description.Data));
				uconf.SetConfigData(new ByteArray(uc.Data.Data));

				int confIC = uconf.GetConfIC("Install");
				unom = uconf.GetValue<float>(confIC, "Unom", 230);
			}
			SmpConfigsDB conf = new SmpConfigsDB();
			conf.installConfig = new SmpInstallConfigDB
			{
				MTN = 1,
				MTNN = 1,
				NomU = unom
			};
			XPCollection<SmpArchivePQEventDB> c = new XPCollection<SmpArchivePQEventDB>();
			c.LoadingEnabled = false;
			Type oldType = null;
			System.Reflection.FieldInfo phaseI = null;
			System.Reflection.FieldInfo typeI = null;
			System.Reflection.FieldInfo timeI = null;
			System.Reflection.FieldInfo extr = null;
			// Reflection lookups are cached per runtime type and refreshed only when the row type
			// changes, so a run of rows of one type looks its fields up once.
			foreach (UniArchiveBase uab in col)
			{
				Type type = uab.GetType();
				if (type != oldType)
				{
					phaseI = type.GetField("Phase");
					typeI = type.GetField("Type");
					timeI = type.GetField("Time_Start Time");
					oldType = type;
					extr = type.GetField("Max");
				}
				byte phase = (byte)phaseI.GetValue(uab);
				if (phase == 3)
					continue;
				byte eventType = (byte)typeI.GetValue(uab);
				// Event types above 5 are dropped. The remaining types are matched later against
				// the selected events.
				if (eventType > 5)
				{
					continue;
				}
				// With bit 7 set, the low three bits are a mask of phases, and one event is
				// produced for each set bit, numbered 1 to 3. For example, 133 (128+4+1) yields
				// events for phases 1 and 3.
				if ((phase & 128) == 128)
				{
					for (int i = 0; i < 3; i ++)
					{
						if ((phase & (1 << i)) != 0)
						{
							SmpArchivePQEventDB pqArch = new SmpArchivePQEventDB();
							pqArch.phaseN = (byte)(i + 1);
							pqArch.TimeN = (DateTime)timeI.GetValue(uab);
							pqArch.stopTimeN = uab.Time;
							pqArch.extreme = (float)extr.GetValue(uab);
							pqArch.type = eventType;
							pqArch.conf = conf;
							c.Add(pqArch);
						}	
					}
				}
				else
				{
					// Without bit 7, phase is a zero-based index made 1-based: 0, 1 and 2 become
					// 1, 2 and 3, and any value above 3 is clamped first and so becomes 4. Value 3
					// itself was skipped above.
					if (phase > 3)
						phase = 3;
					phase++;
					SmpArchivePQEventDB pqArch = new SmpArchivePQEventDB();
					pqArch.phaseN = phase;
					pqArch.TimeN = (DateTime)timeI.GetValue(uab);
					pqArch.stopTimeN = uab.Time;
					pqArch.extreme = (float)extr.GetValue(uab);
					pqArch.type = eventType;
					pqArch.conf = conf;
					c.Add(pqArch);
				}
			}
			return c;
		}

		/// <summary>
		/// Vytvoreni reportu
		/// </summary>
		public XRSubreport CreateReport(List<SmpMeasNameDB> records, KMB.Types.DateRange range, IDataSource ds, IDisposable session, ENVIS.Model.ReportInterval Interval, IOperationManager opManager)
		{
			// When the plugin is unlicensed, each summary table still appears but gets a
			// non-licence text block placed over it.
			VerifyPluginLicense lic = new VerifyPluginLicense();
			bool noLic = !lic.isPluginLicensed(typeof(PQEventsReport));
			float y = 0;
			XtraReport_TT report = new XtraReport_TT(false, false);
			XRSubreport subReport = new XRSubreport();
			subReport.ReportSource = report;
			DateTime start, end;
			bool first = false;
			bool bMore;
			// The loop below covers the range in slices. t2d, updated by Interval.AddInterval, is
			// the end of the current slice, rows are fetched in UTC, and t1 moves to t2d until it
			// reaches t2.
			DateTime t1 = Interval.GetStartOfInterval(range.DateMin.ToLocalTime());
			DateTime t2 = range.DateMax.ToLocalTime();
			DateTime t2d = t2;
			XRLabel parBookMark = null;
			ReportBlok rb = new ReportBlok(y);
			do
			{
				bMore = false;
				Interval.AddInterval(t1, ref t2d);
				start = t1.ToUniversalTime();
				end = t2d.ToUniversalTime();
				foreach (SmpMeasNameDB record in records)
				{
					// Records without this archive description are skipped, as are records with no
					// rows in the slice.
					ArchDescriptionDB adb = ArchDescriptionDB.CreateArchiveDescription(5, record.identifyDB);
					if (adb == null)
						continue;
					XPBaseCollection xbc = ds.GetRows(record, adb, new KMB.Types.DateRange(start, end), 0, session, false);
					if (xbc.Count == 0)
						continue;
					if (adb.archType == typeof(UniArchiveBase))
					{
						// The universal config is taken as of the slice end, so one nominal
						// voltage applies to every converted event of this slice.
						xbc = Convert(xbc, ds, record, end, session as Session);
						if (xbc.Count == 0)
							continue;
					}
					setting = this.SettingPanel.setting as Setting;
					// The setting is read again for each record; a default Setting is used when
					// the panel holds none.
					if (setting == null) setting = new Setting(null);
					bool Ph1 = setting.Phases1;
					bool Ph3 = setting.Phases3;
					if (Ph1 || Ph3)
					{
						TimeSpan Td = new TimeSpan(0, 0, 0, 0, setting.Interval);
						// Both limits are in milliseconds. A maximum above one day (86,400,000 ms)
						// removes the upper bound.
						TimeSpan Td2 = setting.MaxInterval > 24 * 60 * 60 * 1000 ? TimeSpan.MaxValue : new TimeSpan(0, 0, 0, 0, setting.MaxInterval);
						if (setting.selEvents != null && setting.selEvents.Length > 0)
						{
							int eventCount = setting.selEvents.Length;
							// With single phases enabled there are four columns: phases 1 to 3,
							// then the three-phase column with phase 4. Otherwise there is one
							// column, and its phase is forced to 4.
							int columnCount = (Ph1 ? 3 : 0) + 1;
							EventSum[,] data = new EventSum[eventCount, columnCount];
							for (int i = 0; i < eventCount; i++)
							{
								for (int j = 0; j < columnCount; j++)
								{
									data[i, j] = new EventSum((byte)(columnCount == 1 ? 4 : j + 1), setting.selEvents[i]);
								}
							}
							if (Ph3)
							{
								// The events returned by ModelFunc.Generate3PEvents are appended
								// to the same collection, so they go through the same tally as the
								// per-phase events.
								xbc.AddRange(ModelFunc.Generate3PEvents(ref xbc));
							}
							// First index: phase 0 to 2, or 3 for three-phase. dipCounts then has
							// 5 duration bins by 5 residual-voltage rows; swellCounts has 3
							// duration bins by 2 maximum-voltage rows.
							int[,,] dipCounts = new int[4, 5, 5];
							int[,,] swellCounts = new int[4, 3, 2];
							foreach (KmbStructure ks in xbc)
							{
								SmpArchivePQEventDB pqEvent = ks as SmpArchivePQEventDB;
								if (pqEvent == null)
									continue;
								TimeSpan ts = pqEvent.Trvani;
								byte phase = pqEvent.phaseN;
								// Any phase above 4 counts toward the three-phase column.
								if (phase > 4)
									phase = 4;
								foreach (EventSum x in data)
								{
									// The duration limits filter only these type and phase sums;
									// the dip and swell classification below counts every event.
									if (ts >= Td && ts <= Td2)
									{
										if (x.Type == pqEvent.type && x.Phase == phase)
										{
											DateTime eventStart = pqEvent.TimeN;
											DateTime eventEnd = pqEvent.stopTimeN;
											// Each event is clipped to the slice, so an event from
											// 09:59:58 to 10:00:02 in a slice starting at 10:00
											// adds only 2 s.
											if (eventStart < start)
												eventStart = start;
											if (eventEnd > end)
												eventEnd = end;
											x.AddPqEvent(eventEnd - eventStart);
										}
									}
								}
								float val = pqEvent.MinMaxProc;
								int ms = (int)pqEvent.Trvani.TotalMilliseconds;
								// Shifts to a zero-based index; a phase of 0 wraps to 255 and is
								// skipped by the check below.
								phase--;
								if (phase > 3)
									continue;
								// The extreme is a percentage of nominal. Above 110 it is a swell:
								// row 0 for 120 and above, row 1 for 110 to 120. For example, 115%
								// lasting 300 ms increments swellCounts[phase, 0, 1].
								if (val > 110)
								{
									int row;
									if (val >= 120)
									{
										row = 0;
									}
									else
									{
										row = 1;
									}
									// Only durations from 10 ms to 60,000 ms are counted. Each bin
									// includes its upper bound, and these bounds match the swell
									// table headers.
									if (ms >= 10)
									{
										if (ms <= 500)
										{
											swellCounts[phase, 0, row]++;
										}
										else if (ms <= 5000)
										{
											swellCounts[phase, 1, row]++;
										}
										else if (ms <= 60000)
										{
											swellCounts[phase, 2, row]++;
										}
									}
								}
								else if (val < 90)
								{
									// Rows run from 80 up to 90 (row 0) down to below 5 (row 4).
									// For example, 60% lasting 300 ms increments dipCounts[phase,
									// 1, 2]; values from 90 to 110 are neither dip nor swell.
									int row;
									if (val >= 80)
									{
										row = 0;
									}
									else if (val >= 70)
									{
										row = 1;
									}
									else if (val >= 40)
									{
										row = 2;
									}
									else if (val >= 5)
									{
										row = 3;
									}
									else
									{
										row = 4;
									}
									if (ms >= 10)
									{
										if (ms <= 200)
										{
											dipCounts[phase, 0, row]++;
										}
										else if (ms <= 500)
										{
											dipCounts[phase, 1, row]++;
										}
										else if (ms <= 1000)
										{
											dipCounts[phase, 2, row]++;
										}
										else if (ms <= 5000)
										{
											dipCounts[phase, 3, row]++;
										}
										else if (ms <= 60000)
										{
											dipCounts[phase, 4, row]++;
										}
									}
								}
								// Cancelling returns null instead of a partial subreport.
								if (opManager.isCanceling)
										return null;
							}
						
							// The heading, the duration-limit table and the threshold settings are
							// written only once, before the first table of the whole report.
							if (first == false)
							{
								first = true;
								parBookMark = Report_UT.CreateLabel(Reports.Resources.Translation.EvaluationOfRecordedPQEvents, TextAlignment.MiddleCenter, ref y);
								rb.AddLabelBM(parBookMark, null);

								Report_UT table0 = new Report_UT(2, 2, 300, true, 1F, Report_UT.HeaderColor, TextAlignment.MiddleLeft, 1, 2);
								table0.SetText(0, Reports.Resources.Translation.MinimumInterval, Reports.Resources.Translation.MaximumInterval);
								// Limits are shown in seconds, for example 10 ms becomes 0.01s; an
								// unbounded maximum is shown as ∞.
								table0.SetText(1, (setting.Interval / 1000F) + "s", setting.MaxInterval > 24 * 60 * 60 * 1000 ? "∞" : (setting.MaxInterval / 1000F) + "s");
								table0.Table.LocationF = new PointF(175, y);
								rb.Add(table0.Table);
								y += table0.Table.HeightF + 5;

								AddSetting(records, range, ds, session, report, rb, ref y);

							}
							rb.Add(Report_UT.CreateLabels(record.MeasurementPath, t1.ToString("F") + " - " + t2d.ToString("F"), ref y, parBookMark, Interval != ReportInterval.AllData && !bMore));
							bMore = true;
							// With single phases but no three-phase column, the three-phase column
							// is dropped from the display. Its sums in data still exist and are
							// used for type 5 below.
							if (Ph3 == false)
								columnCount--;
							// Layout: one header row, two rows per selected event type (count,
							// then total duration), and two total rows, which are highlighted in
							// green.
							Report_UT table = new Report_UT(eventCount * 2 + 3, columnCount + 1);
							table.SetRowBackColor(eventCount * 2 + 1, System.Drawing.Color.FromArgb(215, 255, 215));
							table.SetRowBackColor(eventCount * 2 + 2, System.Drawing.Color.FromArgb(215, 255, 215));
							table.SetColumnWeight(0, 26f / 15f);
							EventSum[] ssum = new EventSum[columnCount];
							for (int i = 0; i < columnCount; i++)
							{
								// These accumulators only gather counts and durations; their phase
								// and type values are never compared.
								ssum[i] = new EventSum((byte)(i + 1), 255);
							}
							if (columnCount >= 1)
							{
								int row = 1;
								string[] sdata = Ph1 == false ? new string[2] { Reports.Resources.Translation.Phase + ":", "3p" } : new string[5] { Reports.Resources.Translation.Phase + ":", "1.", "2.", "3.", "3p" };
								table.SetText(0, sdata);
								SmpArchivePQEventDB pqEvent = new SmpArchivePQEventDB();
								for (int i = 0; i < eventCount; i++)
								{
									byte type = data[i, 0].Type;
									pqEvent.type = type;
									// With single phases shown, type 5 events are shown only from
									// the three-phase column, in merged cells. The same sum is
									// added to every total column.
									if (Ph1 && type == 5)
									{
										EventSum d = data[i, 3];
										table.MergeCells(row, 1, 10);
										table.SetText(row, pqEvent.EventTypeC, d.cnt.ToString());
										table.Table.Rows[row].Cells[1].TextAlignment = TextAlignment.MiddleCenter;
										row++;
										table.MergeCells(row, 1, 10);
										// The second row of each event type holds its summed
										// duration, with an empty label cell.
										table.SetText(row, "", KMB.Types.KMBConvert.TimeSpanToString(d.ts));
										table.Table.Rows[row].Cells[1].TextAlignment = TextAlignment.MiddleCenter;
										row++;
										for (int j = 0; j < columnCount; j++)
										{
											ssum[j].AddPqEvent(d);
										}
									}
									else
									{
										sdata[0] = pqEvent.EventTypeC;
										for (int j = 0; j < columnCount; j++)
										{
											sdata[j + 1] = data[i, j].cnt.ToString();
										}
										table.SetText(row, sdata);
										row++;
										sdata[0] = "";
										for (int j = 0; j < columnCount; j++)
										{
											EventSum d = data[i, j];
											sdata[j + 1] = KMB.Types.KMBConvert.TimeSpanToString(d.ts);
											ssum[j].AddPqEvent(d);
										}
										table.SetText(row, sdata);
										row++;
									}
								}
								sdata[0] = Reports.Resources.Translation.Total;
								for (int j = 0; j < columnCount; j++)
								{
									sdata[j + 1] = ssum[j].cnt.ToString();
								}
								table.SetText(row, sdata);
								row++;
								sdata[0] = "";
								for (int j = 0; j < columnCount; j++)
								{
									EventSum d = ssum[j];
									sdata[j + 1] = KMB.Types.KMBConvert.TimeSpanToString(d.ts);
								}
								table.SetText(row, sdata);
								table.Table.LocationFloat = new PointFloat(0, y);

								if (noLic)
									rb.Add(Report_UT.CreateNonLicenceText(y, table.Table.SizeF.Height));

								// Advances y past the table plus an 8-unit gap, then flushes the
								// block into the report.
								y += table.Table.SizeF.Height + 8;
								rb.Add(table.Table);
								rb.AddToReport(report, y);
							}

							// The three-phase classification (index 3) comes first, followed by
							// one set of tables for each single phase 0 to 2.
							if (setting.Phases3)
							{
								AddDISDipTable(dipCounts, swellCounts, 3, rb, ref y, parBookMark, report);
							}
							
							if (setting.Phases1)
							{
								for (int i = 0; i < 3; i ++)
								{
									AddDISDipTable(dipCounts, swellCounts, i, rb, ref y, parBookMark, report);
								}
							}
						}
					}
				}
				t1 = t2d;
			} while (t1 < t2);
			// When no slice produced events, the report contains only a heading saying no events
			// were found.
			if (first == false)
			{
				parBookMark = Report_UT.CreateLabel(Reports.Resources.Translation.EvaluationOfRecordedPQEvents + ": " +
				                                    Reports.Resources.Translation.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref y);
				report.AddLabelBM(parBookMark, null);
			}
			return subReport;
		}

		/// <summary>
		/// Writes the dip table and the swell table for one phase index, where 0 to 2 are single
		/// phases and 3 is three-phase. Table row r+2 shows the counts for residual or
		/// maximum-voltage row r, and each column is one duration bin. Each table is flushed to the
		/// report right after it is placed.
		/// </summary>
		private void AddDISDipTable(int[,,] dips, int[,,] swells, int phase, ReportBlok rb, ref float y, XRLabel parBookMark, XtraReport_TT report)
		{
			string s = string.Format(Reports.Resources.Translation.Phase0, phase + 1);
			if (phase == 3)
			{
				s = Reports.Resources.Translation.Phase3;
			}
			//Table 2 - Classification of voltage dips by Residual voltage and Duration
			rb.Add(Report_UT.CreateLabel(Reports.Resources.Translation.Table2ClassificationOfVoltageDipsByResidualVoltageAndDuration, TextAlignment.MiddleLeft, ref y));
			Report_UT table = new Report_UT(7, 6);
			table.SetRowBackColor(1, Report_UT.HeaderColor);
			table.MergeCells(0, 1, 5);
			for (int i = 0; i < 6; i++)
			{
				table.Table.Rows[1].Cells[i].TextAlignment = TextAlignment.MiddleCenter;
			}
			for (int i = 0; i < 7; i++)
			{
				table.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
			}
			table.SetColumnWeight(0, 26/12F);
			table.SetText(0, Reports.Resources.Translation.ResidualVoltageU, Reports.Resources.Translation.DurationTMs);
			// These column headers must match the millisecond boundaries used when filling dipCounts
			// and swellCounts.
			table.SetText(1, s, "10 ≤ t≤ 200", "200 < t ≤ 500", "500 < t ≤ 1000", "1000< t ≤5000", "5000<t≤60000");
			table.SetText(2, "90 > u ≥ 80", dips[phase, 0, 0].ToString(), dips[phase, 1, 0].ToString(), dips[phase, 2, 0].ToString(), dips[phase, 3, 0].ToString(), dips[phase, 4, 0].ToString());
			table.SetText(3, "80 > u ≥ 70", dips[phase, 0, 1].ToString(), dips[phase, 1, 1].ToString(), dips[phase, 2, 1].ToString(), dips[phase, 3, 1].ToString(), dips[phase, 4, 1].ToString());
			table.SetText(4, "70 > u ≥ 40", dips[phase, 0, 2].ToString(), dips[phase, 1, 2].ToString(), dips[phase, 2, 2].ToString(), dips[phase, 3, 2].ToString(), dips[phase, 4, 2].ToString());
			table.SetText(5, "40 > u ≥ 5", dips[phase, 0, 3].ToString(), dips[phase, 1, 3].ToString(), dips[phase, 2, 3].ToString(), dips[phase, 3, 3].ToString(), dips[phase, 4, 3].ToString());
			table.SetText(6, "5 > u", dips[phase, 0, 4].ToString(), dips[phase, 1, 4].ToString(), dips[phase, 2, 4].ToString(), dips[phase, 3, 4].ToString(), dips[phase, 4, 4].ToString());
			table.Table.LocationFloat = new PointFloat(0, y);
			y += table.Table.SizeF.Height + 8;
			rb.Add(table.Table);
			rb.AddToReport(report, y);
			//Table 3 - Classification of temporary voltage swell by Maximum voltage and Duration
			rb.Add(Report_UT.CreateLabel(Reports.Resources.Translation.Table3ClassificationOfTemporaryVoltageSwellByMaximumVoltageAndDuration, TextAlignment.MiddleLeft, ref y));
			table = new Report_UT(4, 4);
			table.SetRowBackColor(1, Report_UT.HeaderColor);
			table.MergeCells(0, 1, 3);
			for (int i = 0; i < 4; i++)
			{
				table.Table.Rows[1].Cells[i].TextAlignment = TextAlignment.MiddleCenter;
			}
			for (int i = 0; i < 4; i++)
			{
				table.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
			}
			table.SetColumnWeight(0, 13/10F);
			table.SetText(0, Reports.Resources.Translation.TemporaryVoltageSwellU, Reports.Resources.Translation.DurationTMs);
			table.SetText(1, s, "10 ≤ t ≤ 500", "500 < t ≤ 5000", "5000<t≤60000");
			table.SetText(2, "u ≥ 120", swells[phase, 0, 0].ToString(), swells[phase, 1, 0].ToString(), swells[phase, 2, 0].ToString());
			table.SetText(3, "120 > u > 110", swells[phase, 0, 1].ToString(), swells[phase, 1, 1].ToString(), swells[phase, 2, 1].ToString());
			table.Table.LocationFloat = new PointFloat(0, y);
			y += table.Table.SizeF.Height + 8;
			rb.Add(table.Table);
			rb.AddToReport(report, y);
		}

		/// <summary>
		/// Shows the dip, swell or interruption thresholds only for the selected event types, and
		/// returns without output when none of the three is selected. When every record's
		/// thresholds agree, one table captioned Limits is written; otherwise there is one table
		/// per record.
		/// </summary>
		private void AddSetting(List<SmpMeasNameDB> records, KMB.Types.DateRange range, IDataSource ds, IDisposable session, XtraReport_TT report, ReportBlok rb, ref float y)
		{
			List<pqset> list = new List<pqset>();
			pqset pq;
			pqset oldpq =null;
			bool same = true;
			bool testDip = false;
			bool testSwell = false;
			bool testFail = false;
			foreach (byte b in setting.selEvents)
			{
				switch (b)
				{
					case (int)SmpArchivePQEventDB.PQevent.pqDip:
						testDip = true;
						break;
					case (int)SmpArchivePQEventDB.PQevent.pqSwell:
						testSwell = true;
						break;
					case (int)SmpArchivePQEventDB.PQevent.pqInterruption:
						testFail = true;
						break;
				}
			}
			if (testDip == false && testSwell == false && testFail == false)
				return;
			foreach (SmpMeasNameDB record in records)
			{
				ArchDescriptionDB adb;
				if (record.identifyDB.IsUniArch)
				{
					adb = ArchDescriptionDB.CreateArchiveDescription(5, record.identifyDB);
					pq = pqset.Get(ds.DataStore.GetConfs(record, range, session as Session), record);
				}
				else
				{
					adb = ArchDescriptionDB.CreateArchiveDescription(5, record.identifyDB);
					pq = pqset.Get(ds.GetConfigs(record, adb, range, session),record);
				}
				// Once a mismatch is found, comparison stops and stays false. Records whose pqset
				// is null are ignored in the comparison but still added to the list.
				if (same && pq != null)
				{
					if (oldpq != null)
					{
						same = pq.isSame(oldpq, testDip, testSwell, testFail);
					}
					oldpq = pq;
				}
				list.Add(pq);
			}
			if (same)
			{
				if (oldpq != null)
				{
					oldpq.AddToReport(Reports.Resources.Translation.Limits,rb, report, ref y, testDip , testSwell, testFail);
				}
			}
			else
			{
				foreach (pqset pqS in list)
				{
					if(pqS!=null)
						pqS.AddToReport(null, rb, report, ref y, testDip, testSwell, testFail);
				}
			}
		}

		#endregion

		/// <summary>
		/// Holds the threshold percentages from one or more configurations. A value that differs
		/// between merged configurations becomes float.MaxValue and is printed as MixedConfigs.
		/// </summary>
		public class pqset
		{
			public float dipLimit;
			public float swellLimit;
			public float powerFailLimit;
			public float hysteresis;
			SmpMeasNameDB record;

			public pqset(SmpPQSettingsDB pcfg)
			{
				// Stored values are in hundredths, so 9000 becomes 90 and is printed as 90%.
				dipLimit = pcfg.dipLimit / 100f;
				swellLimit = pcfg.swellLimit / 100f;
				powerFailLimit = pcfg.powerFailLimit / 100f;
				hysteresis = pcfg.hysteresis / 100f;
			}

			public pqset(UniConfig cfg)
			{
				UniversalConfigs uconf = new UniversalConfigs();
				uconf.SetConfigDescription(new ByteArray(cfg.Description.Data));
				uconf.SetConfigData(new ByteArray(cfg.Data.Data));

				// Values are read from the "PowerQuality" group as they stand, without the /100
				// scaling, and default to 0.
				int confIC = uconf.GetConfIC("PowerQuality");
				
				float VEpre = uconf.GetValue<float>(confIC, "VEpre", 0);
				float VEpod = uconf.GetValue<float>(confIC, "VEpod", 0);
				float vev = uconf.GetValue<float>(confIC, "VEv", 0);
				float vehe = uconf.GetValue<float>(confIC, "VEh", 0);
				dipLimit = VEpod;
				swellLimit = VEpre;
				powerFailLimit = vev;
				hysteresis = vehe;
			}
			/// <summary>
			/// Marks each field as mixed when it differs from the merged configuration. A field
			/// already marked mixed stays marked against any ordinary value.
			/// </summary>
			private void Add(pqset pcfg)
			{
				if (pcfg.dipLimit != dipLimit)
				{
					dipLimit = float.MaxValue;
				}
				if (pcfg.swellLimit != swellLimit)
				{
					swellLimit = float.MaxValue;
				}
				if (pcfg.powerFailLimit != powerFailLimit)
				{
					powerFailLimit = float.MaxValue;
				}
				if (pcfg.hysteresis != hysteresis)
				{
					hysteresis = float.MaxValue;
				}
			}
			/// <summary>
			/// Entries that are not SmpConfigsDB or have no PQ settings are skipped. The result is
			/// null when nothing usable is found; otherwise it keeps the record, which supplies the
			/// table caption.
			/// </summary>
			public static pqset Get(KmbStructure[] confs, SmpMeasNameDB record)
			{
				pqset set =null;
				if (confs == null)
					return null;
				foreach (KmbStructure s in confs)
				{
					SmpConfigsDB sc = s as SmpConfigsDB;
					if (sc == null)
						continue;
					SmpPQSettingsDB pqSettings = sc.pqSetting;
					if (pqSettings == null)
						continue;
					if (set == null)
					{
						set = new pqset(pqSettings); 
					}
					else
					{
						set.Add(new pqset(pqSettings));
					}
				}
				if (set != null)
				{
					set.record = record;
				}
				return set;
			}
			/// <summary>
			/// The first config seeds the set and each later one is merged into it. An empty list
			/// gives null.
			/// </summary>
			public static pqset Get(IList<UniConfig> confs, SmpMeasNameDB record)
			{
				pqset set = null;
				if (confs == null)
					return null;
				foreach (UniConfig cfg in confs)
				{
					if (set == null)
					{
						set = new pqset(cfg);
					}
					else
					{
						set.Add(new pqset(cfg));
					}
				}
				if (set != null)
				{
					set.record = record;
				}
				return set;
			}
			/// <summary>
			/// A null comparand counts as equal. Hysteresis is always compared, while the other
			/// limits are compared only when their event type is selected.
			/// </summary>
			public bool isSame(pqset a, bool testdip, bool testSwell, bool testFail)
			{
				if (a == null)
					return true;
				if (testdip && dipLimit != a.dipLimit)
					return false;
				if (testSwell && swellLimit != a.swellLimit)
					return false;
				if (testFail && powerFailLimit != a.powerFailLimit)
					return false;
				if (hysteresis != a.hysteresis)
					return false;
				return true;
			}
			public void AddToReport(string caption, ReportBlok rb, XtraReport_TT report, ref float y, bool testdip, bool testSwell, bool testFail)
			{
				// Rows are a caption row, one row per selected threshold and a hysteresis row.
				// With dip and swell selected that makes 4 rows.
				int row = testdip ? 3 : 2;
				if (testSwell) row++;
				if (testFail) row++;
				Report_UT table = new Report_UT(row, 2, 450, true, 1F, Report_UT.HeaderColor, TextAlignment.MiddleLeft, 1, 2);
				row = 1;
				table.MergeCells(0, 0, 1);
				if (caption == null)
				{
					// With no caption given, the record stored by Get names the table.
					caption = record.RecordAndObject;
				}
				table.SetText(0, caption);
				if (testdip)
					table.SetText(row++, Reports.Resources.Translation.DipSagThreshold, GetVal(dipLimit));
				if (testSwell)
					table.SetText(row++, Reports.Resources.Translation.SwellThreshold, GetVal(swellLimit));
				if (testFail)
					table.SetText(row++, Reports.Resources.Translation.InterruptionThreshold, GetVal(powerFailLimit));
				table.SetText(row++, Reports.Resources.Translation.Hysteresis, GetVal(hysteresis));
				table.Table.LocationF = new System.Drawing.PointF(100, y);
				rb.Add(table.Table);
				y += table.Table.HeightF + 5;
				rb.AddToReport(report, y);


			}
			string GetVal(float val)
			{
				if (val == float.MaxValue)
					return Reports.Resources.Translation.MixedConfigs;
				return val.ToString("0.##") + "%";
			}
		}

		/// <summary>
		/// Holds the count and summed duration for one event type in one phase column. The second
		/// overload merges another sum into this one, as the totals row does.
		/// </summary>
		private class EventSum
		{
			public int cnt;
			public TimeSpan ts;
			public byte Phase;
			public byte Type;
			public EventSum(byte Phase, byte Type)
			{
				this.Phase = Phase;
				this.Type = Type;
				cnt = 0;
				ts = TimeSpan.Zero;
			}
			public void AddPqEvent(TimeSpan ts)
			{
				cnt++;
				this.ts += ts;
			}
			public void AddPqEvent(EventSum es)
			{
				cnt += es.cnt;
				ts += es.ts;
			}
		}
	}
}
