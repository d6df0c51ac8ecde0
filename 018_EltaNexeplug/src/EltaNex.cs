/*
 * Builds a power-quality compliance report for a set of measurement records and returns it as a
 * subreport. CreateReport first calls CalculatePQWeek for each record and each selected class.
 * That method loads archive rows, asks the ENVIS facade for weekly statistics under class-specific
 * limits, and files each week under an IntervalData keyed by time. The intervals are then sorted.
 * SummaryData draws the optional pass/fail grid, and the detail pass draws limit tables, harmonic
 * tables and outputs of value-list plugins. The instance fields setting, limits, norma and
 * ShowNonLic carry state between these steps. Their order matters: calculation fills limits before
 * PreparePlugins reads it, and AddTitle sets norma before AddPQWeekTable prints it.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using System.Windows.Forms;

using ENVIS.Facade;
using ENVIS.Model;

using KMB.GUILib.TT.Reports;
using KMB.Structures;
using KMB.Structures.SMP;

using KMB.Types;

using DevExpress.Xpo;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Data.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraBars.Docking;

namespace EltaNex.eplug
{
	#region Plugin Descriptors
	// Registers the plugin under ID 521, with a default name and description plus Czech and German
	// ones.
	[PluginDescAttribute("RENRILIO_LF Report", "Create report with EN61000-2... evaluation")]
	[PluginDescAttribute("cs", "RENRILIO_LF Report", "Vytvaří protokol dle EN61000-2...")]
	[PluginIDAttribute(521)]
	[PluginDescAttribute("de", "RENRILIO_LF Report", "Report nach EN 61000-2... erstellen.")]
	#endregion
	public class EltaNex :IReportPlugin
	{
		/// <summary>
		/// class holds a data for one interval
		/// </summary>
		public class IntervalData
		{
			/// <summary>
			/// Key of this interval. CalculatePQWeek looks for an exact match on it, so results
			/// from different records and classes for the same period end up in one entry.
			/// </summary>
			public DateTime time;
			/// <summary>
			/// Holds at most one entry per record, because both Add overloads update an existing
			/// entry before appending a new one.
			/// </summary>
			public List<RecData> data;

			public IntervalData(DateTime time)
			{
				this.time = time;
				data = new List<RecData>();
			}

			/// <summary>
			/// Stores a result in the class-1 slot. If the record is already present (compared with
			/// ==), its slot is overwritten instead of a second entry being added.
			/// </summary>
			public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek)
			{
				foreach(RecData recData in data)
				{
					if (recData.rec == rec)
					{
						recData.PQWeek = PQWeek;
						return;
					}
				}
				data.Add(new RecData(rec, PQWeek));
			}

			/// <summary>
			/// Chooses the slot from cls: 2 goes to PQWeekC2, 3 goes to PQWeekC3, and any other
			/// value (including 1) goes to PQWeek. An existing entry for the record is updated in
			/// place; otherwise a new RecData with only that slot set is appended.
			/// </summary>
			public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek, int cls)
			{
				foreach (RecData recData in data)
				{
					if (recData.rec == rec)
					{
						if (cls == 2)
							recData.PQWeekC2 = PQWeek;
						else if (cls == 3)
							recData.PQWeekC3 = PQWeek;
						else
							recData.PQWeek = PQWeek;
						return;
					}
				}
				RecData newRecData = new RecData();
				newRecData.rec = rec;
				if (cls == 2)
					newRecData.PQWeekC2 = PQWeek;
				else if (cls == 3)
					newRecData.PQWeekC3 = PQWeek;
				else
					newRecData.PQWeek = PQWeek;
				data.Add(newRecData);
			}
		}

		/// <summary>
		/// class holds a record data
		/// </summary>
		public class RecData
		{
			public SmpMeasNameDB rec;
			/// <summary>
			/// Result for class 1, or for any cls other than 2 and 3. Null means no week was
			/// calculated for that class, and the summary shows it as -1.
			/// </summary>
			public TWeekStatus PQWeek;
            public TWeekStatus PQWeekC2;
            public TWeekStatus PQWeekC3;

			public RecData()
			{
			}

			public RecData(SmpMeasNameDB rec, TWeekStatus PQWeek)
			{
				this.rec = rec;
				this.PQWeek = PQWeek;
			}
		}

		/// <summary>
		/// Wraps the caller's operation manager for plugin calls: cancel checks and cancel requests
		/// go through to it, while progress reports are dropped, so plugins cannot move the
		/// caller's progress display.
		/// </summary>
		public class OPP : IOperationManager
		{
			IOperationManager parent;

			public OPP(IOperationManager parent)
			{
				this.parent = parent;
			}

			#region IOperationManager Members

			public bool isCanceling
			{
                get { return parent.isCanceling; }
			}

			public void CancelOperation()
			{
                parent.CancelOperation();
			}

			public void ReportProgress(DownloadProgressSummary DPS, string Text)
			{
			}

			#endregion
		}

		#region IReportPlugin Members

		private SettingPanel _SettingPanel;
		/// <summary>
		/// Created on first access and then reused, so CreateReport reads the settings the user
		/// entered in this same panel instance.
		/// </summary>
		public ReportPage SettingPanel
		{
			get
			{
				if (_SettingPanel == null) 
				{
					_SettingPanel = new SettingPanel();
				}
				return _SettingPanel;
			}
		}

		/// <summary>
		/// Set when an unlicensed detail record is drawn. DrawNonLicenceText clears it, so the
		/// watermark goes onto the next week table only.
		/// </summary>
		bool ShowNonLic = false;
		/// <summary>
		/// Overwritten by AddTitle for the chosen standard and used in the compliance-condition
		/// header of AddPQWeekTable.
		/// </summary>
		string norma = "EN 61000-2";
		/// <summary>
		/// Settings for the running CreateReport call. PreparePlugins and CalculatePQWeek read them
		/// from here and not from the panel.
		/// </summary>
		Setting setting;
		/// <summary>
		/// Harmonic limits as fractions, indexed by harmonic order 1..50 (index 0 unused). Filled
		/// by CalculatePQWeek only while null; PreparePlugins needs it to add percent-of-limit
		/// properties.
		/// </summary>
		float[] limits;

		/// <summary>
		/// Starts a new 650-wide panel 10 units below the running report position y, moving y
		/// forward in place. It resets yy, which is the write cursor inside the panel, to 0.
		/// </summary>
		private XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
		{
			XRPanel panel = new XRPanel();
			panel.WidthF = 650;
			panel.HeightF = 5;
			panel.LocationF = new PointFloat(0, y += 10);
			report.Detail.Controls.Add(panel);
			yy = 0;
			return panel;
		}

		/// <summary>
		/// Tries the names in order and adds only the first property the store resolves for the
		/// given types. Example: if "f_avg_f10s_C" is not found but "f_avg_f_C" is, the second is
		/// added and the rest are not tried. If none resolves, nothing is added.
		/// </summary>
		private void AddProp(List<PropertyDescEx> prps, Type[] t, UniDataStore ds, params string[] names)
		{
			PropertyDescEx prop;
			foreach (string name in names)
			{
				prop = ds.GetProperty(name, t);
				if (prop != null)
				{
					prps.Add(prop);
					return;
				}
			}
		}

		/// <summary>
		/// Three phases. First, compute weekly statistics for every record and class into Data.
		/// Second, build the report, with an optional summary grid and optional per-interval
		/// details that include plugin outputs. Third, commit any transaction that was opened.
		/// Returns early, with what has been drawn so far, when the operation is cancelled.
		/// </summary>
		public XRSubreport CreateReport(
			List<SmpMeasNameDB> records,
			DateRange range,
			IDataSource ds,
			IDisposable session,
			ReportInterval interval,
			IOperationManager opManager)
		{
			VerifyPluginLicense lok = new VerifyPluginLicense();
			// When the plugin is unlicensed, the report is still built but gets non-licence
			// watermarks.
			bool nonLic = !lok.isPluginLicensed(typeof(EltaNex));

			ShowNonLic = false;
			Setting setting = SettingPanel.setting as Setting;

			// Without panel settings a default Setting(null) is used, so later code never meets a
			// null setting.
			if(setting == null)
            {
				setting = new Setting(null);
            }
		
			this.setting = setting;

			// The start is moved back to the beginning of its interval in local time; the end
			// stays the raw local maximum of the range.
			DateTime startTimeL = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
			DateTime endTimeL = range.DateMax.ToLocalTime();
			DateTime subIntervalTime;

			List<IntervalData> Data = new List<IntervalData>();

			bool anyWeekCalculated = false;
			bool transactionOpen = false;
			try
			{
				UniDataStore dataStore = ds.DataStore;

				bool mainPQ = setting.UsePQMain;
				IList<UniConfig> confsUNI = null;

				bool hideOK = setting.HideOK;

                bool class1, class2, class3;
                // EN value 1 is EN 61000-2-4 (see AddTitle), the only standard with selectable
                // classes. Every other standard evaluates only the class-2 limits.
                int en = setting.EN;
				bool en4 = en == 1;
				if (en4)
				{
					class1 = setting.Class1;
					class2 = setting.Class2;
					class3 = setting.Class3;
				}
				else
				{
					class1 = false;
					class2 = true;
					class3 = false;
				}

				int recCnt = records.Count;
				for (int j = 0; j < recCnt; j++)
				{
					SmpMeasNameDB rec = records[j];

					// A single transaction is opened at the first universal-archive record and
					// kept open across the whole method. The finally block commits it.
					if(((SmpIdentify)rec.identifyDB).IsUniArch && !transactionOpen)
                    {
						transactionOpen = true;
						dataStore.BeginTransactionG(session as Session);
					}
					// Only universal archives supply configurations. With null, CalculatePQWeek
					// keeps its default nominal voltage and frequency.
					confsUNI = ((SmpIdentify)rec.identifyDB).IsUniArch ? dataStore.GetConfs(rec, range, session as Session) : null;

					// The call sits before || on purpose, so it always runs; a short-circuit on
					// anyWeekCalculated would skip later classes.
					if (class1)
						anyWeekCalculated = CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval, ds, session, confsUNI, 1) || anyWeekCalculated;
					if (class2)
						anyWeekCalculated = CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval, ds, session, confsUNI, 2) || anyWeekCalculated;
					if (class3)
						anyWeekCalculated = CalculatePQWeek(rec, Data, startTimeL, endTimeL, range, interval, ds, session, confsUNI, 3) || anyWeekCalculated;
				}
				// CalculatePQWeek appends intervals in the order each record and class finds them.
				// The summary and detail passes need them in ascending time order.
				DataSort(Data);

				float y = 0;

				// table initialization
				XtraReport_TT report = new XtraReport_TT(false, false);
				// Paired with the EndUpdate calls at both return points.
				report.BeginUpdate();
				XRSubreport sr = new XRSubreport();
				sr.ReportSource = report;

				// Keeps the title label to one per report; AddTitle sets it to true.
				bool isCaption = false;

				XRLabel label = null;
				float yy = 0;
				if(setting.Summary)
                {
					if (nonLic)
					{
						report.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 300));
					}
				}
				XRPanel panel = AddPanel(report, ref y, ref yy);
				List<System.Windows.Forms.Control> controls = null;
				DateRange dateRange = null;

				EltaNex.OPP opp = new OPP(opManager);

				List<IValueListFunction> plugs;
				List<PluginInfo> plugsInf;
				// Called after the calculation loop, so limits is already filled and the harmonic
				// properties can be built.
				Dictionary<SmpMeasNameDB, List<ArchProps>> pluginParams = PreparePlugins(records, range, ds,
					out plugs,
					out plugsInf);

				int plugsCnt = plugs.Count;

				if (setting.Summary)
				{
					label = AddTitle(panel, en, ref isCaption, ref yy);
					// hideOK is passed as ErrOnly, so the summary then hides records and columns
					// that pass.
					SummaryData.AddTablesToReport(Data, records, interval, startTimeL, endTimeL, report, ref panel, ref y, ref yy, hideOK, false, en4, class1, class2, class3);
				}

				if (setting.Details)
				{
					// The detail pass walks intervals in sorted order, and within each one the
					// records in the order they were added.
					foreach (IntervalData intData in Data)
					{
						string intStr = null;
						foreach (RecData recData in intData.data)
						{
							SmpMeasNameDB rec = recData.rec;

							if (nonLic)
							{
								ShowNonLic = true;
							}
							// Records with no result in any class get no detail block.
							if (recData.PQWeek != null || recData.PQWeekC2 != null || recData.PQWeekC3 != null)
							{
								// Example: with hideOK on and only class 2 selected, a record
								// whose class-2 week has OK100 true gives false and is skipped. A
								// missing class-2 result gives true.
								bool showDetail = !hideOK ||
									(class1 && (recData.PQWeek == null || !recData.PQWeek.OK100))
									||(class2 &&(recData.PQWeekC2 == null || !recData.PQWeekC2.OK100))
									||(class3 &&(recData.PQWeekC3 == null || !recData.PQWeekC3.OK100));

								if (showDetail)
								{
									if (!isCaption)
									{
										label = AddTitle(panel, en, ref isCaption, ref yy);
									}
									// The first record shown in an interval computes the period
									// text and the date range. The range is turned to UTC for the
									// plugin calls and reused for the interval's other records.
									if (intStr == null)
									{
										subIntervalTime = startTimeL;
										interval.SubInterval(intData.time, ref subIntervalTime);
										dateRange = new DateRange(subIntervalTime, intData.time);
										intStr = dateRange.InteliString(false);
										dateRange = dateRange.ToUniversal();
										panel.Controls.Add(Report_UT.CreateLabels(recData.rec.MeasurementPath, intStr, ref yy, label, interval != ReportInterval.AllData));
									}
									else
									{
										panel.Controls.Add(Report_UT.CreateLabels(recData.rec.MeasurementPath, intStr, ref yy, label));
									}

									string sourceText = null;
									// Classes are drawn in the order 1, 2, 3. A null slot draws
									// nothing.
									for (int cls = 1; cls <= 3; cls++)
									{
                                        TWeekStatus PQWeek;
										switch (cls)
										{
											case 3:
												PQWeek = recData.PQWeekC3;
												break;
											case 2:
                                                PQWeek = recData.PQWeekC2;
												break;
											default:
                                                PQWeek = recData.PQWeek;
												break;
										}
                                        if (PQWeek != null)
										{
											// The source line is written once per record, from the
											// first class that has a result.
											if (sourceText == null)
											{
												sourceText = Resources.Translation.Source + ": " + SmpArchiveBase.archiveNames[mainPQ ? 4 : 0];
												// The aggregation period is printed only when Period
												// lies strictly between 0 and uint.MaxValue - 1.
												if (PQWeek.Period > 0 && PQWeek.Period < uint.MaxValue - 1)
												{
													sourceText += ", " + Resources.Translation.AggregationInterval + ": " + ReportInterval.GetInflectedString((int)PQWeek.Period);
												}
												panel.Controls.Add(Report_UT.CreateLabel(sourceText, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
											}
											AddPQWeekTable(PQWeek, panel, ref yy, cls, en4);

											// Each week table ends its panel, so the next content
											// starts in a new panel below it.
											panel = AddPanel(report, ref y, ref yy);
											if (setting.HarmTable)
											{
												AddHarmTable(PQWeek.Harm2, PQWeek.pqSet, panel, ref yy);
												// AddHarmTable moved yy past the table plus 14. This
												// pulls the footnote up into that gap, then restores
												// the spacing.
												yy -= 14;
												panel.Controls.Add(Report_UT.CreateLabel("* " + Resources.Translation.Limit +
													"(" + string.Format(Resources.Translation.OfSamplesInOne1, 100, Resources.Translation.Week) + ")"
													, TextAlignment.MiddleLeft, ref yy));
												yy += 14;

												panel = AddPanel(report, ref y, ref yy);
											}
										}
									}

									// PreparePlugins adds an entry for every record in records, so
									// this lookup finds the current record.
									List<ArchProps> archpro = pluginParams[rec];

									for (int i = 0; i < plugsCnt; i++)
									{
										IValueListFunction pl = plugs[i];

										// Each plugin gets the record, the UTC range of the
										// current interval, its prepared property list and the
										// progress-muting wrapper.
										controls = pl.Do(rec, dateRange, archpro, ds, null, opp, session, false);

										if (controls != null)
										{
											panel.Controls.Add(Report_UT.CreateLabel(plugsInf[i].Name, TextAlignment.MiddleCenter, ref yy));

											foreach (System.Windows.Forms.Control ctrl in controls)
											{
												// Each returned control becomes a 650x315 report
												// control in its own panel.
												panel.Controls.Add(Report_UT.GetXRControl(ctrl, 650, 315, ref yy));
												panel = AddPanel(report, ref y, ref yy);
											}
										}
									}

									// Cancellation is checked after each detail block. The partial
									// report is returned, and the finally block still commits.
									if (opManager != null && opManager.isCanceling)
									{
										report.EndUpdate();
										return sr;
									}
								}
							}
						}
					}
				}

				// The last AddPanel call may leave an empty panel, and it is removed here.
				if (panel.Controls.Count == 0)
				{
					report.Detail.Controls.Remove(panel);
				}
				report.EndUpdate();

				return sr;
			}
			finally
			{
				if (transactionOpen)
				{
					ds.DataStore.CommitTransactionG(session as Session);
				}
			}
		}

		/// <summary>
		/// Picks the plugins whose Name appears in setting.plugs. They keep the order of the plugin
		/// collection, with GrafPlugin first, not the order of the names. It also builds, per
		/// record, the archive description and the list of properties those plugins will read.
		/// </summary>
		Dictionary<SmpMeasNameDB, List<ArchProps>> PreparePlugins(
			List<SmpMeasNameDB> records,
			DateRange range, IDataSource ds,
			out List<IValueListFunction> plugs,
			out List<PluginInfo> plugsInf)
		{
			plugs = new List<IValueListFunction>();
			plugsInf = new List<PluginInfo>();
			List<PluginInfo> plugins = PluginCollection.GetPlugins<IValueListFunction>();
			plugins.Insert(0, new PluginInfo(typeof(GrafPlugin)));

			{
				string[] names = setting.plugs;
				// With no names no plugins are created, but the per-record property lists are
				// still built.
				if (names != null && names.Length > 0)
				{
					foreach (PluginInfo info in plugins)
					{
						string pluginName = info.Name;
						foreach (string name in names)
						{
							if (pluginName == name)
							{
								plugs.Add(info.Create() as IValueListFunction);
								plugsInf.Add(info);
								break;
							}
						}
					}
				}
			}

			UniDataStore dataStore = ds.DataStore;
			int recCnt = records.Count;
			Dictionary<SmpMeasNameDB, List<ArchProps>> pluginParams = new Dictionary<SmpMeasNameDB, List<ArchProps>>();
			
			{
				ArchDescriptionDB ad;
				List<PropertyDescEx> prps;
				PropertyDescEx prop;
				List<ArchProps> aps;
				Type[] types;

				string limName = "% Limit";

				// The main PQ archive (flag 4) uses fixed property names. The other archive (flag
				// 0) tries averaged names first and falls back to plain ones.
				if(setting.UsePQMain)
                {
					for (int i = 0; i < recCnt; i++)
					{
						ad = ArchDescriptionDB.CreateArchiveDescription((byte)4, records[i].identifyDB);
						types = ds.DataStore.GetTypes(records[i], (byte)4, range);

						prps = new List<PropertyDescEx>();

						AddProp(prps, types, dataStore, "Frequency_f_C");
                        AddProp(prps, types, dataStore, "U_U1_C");
						AddProp(prps, types, dataStore, "U_U2_C");
						AddProp(prps, types, dataStore, "U_U3_C");
						AddProp(prps, types, dataStore, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C");

						// For harmonics 2..50 of each phase, adds a percent-of-limit property
						// using limits[j] together with the harmonic's own name and its order-1
						// name. Harmonics the store cannot resolve are skipped.
						if (setting.HarmTable && limits != null)
						{
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U1_h," + j.ToString() + "_C", "Harmonics/Uh_U1_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U2_h," + j.ToString() + "_C", "Harmonics/Uh_U2_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U3_h," + j.ToString() + "_C", "Harmonics/Uh_U3_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
						}

						AddProp(prps, types, dataStore, "Harmonics/THDU_THDU1_C");
						AddProp(prps, types, dataStore, "Harmonics/THDU_THDU2_C");
						AddProp(prps, types, dataStore, "Harmonics/THDU_THDU3_C");

						AddProp(prps, types, dataStore, "Flicker_Pst1_C");
						AddProp(prps, types, dataStore, "Flicker_Pst2_C");
						AddProp(prps, types, dataStore, "Flicker_Pst3_C");

						AddProp(prps, types, dataStore, "Flicker_Plt1_C");
						AddProp(prps, types, dataStore, "Flicker_Plt2_C");
						AddProp(prps, types, dataStore, "Flicker_Plt3_C");

						aps = new List<ArchProps>();
						aps.Add(new ArchProps(ad, prps));

						pluginParams.Add(records[i], aps);
					}
				}
                else
                {
					for (int i = 0; i < recCnt; i++)
					{
						// Same layout as the flag-4 branch, but with fallback name lists for
						// frequency, voltage, unbalance and THD.
						ad = ArchDescriptionDB.CreateArchiveDescription((byte)0, records[i].identifyDB);
						types = ds.DataStore.GetTypes(records[i], (byte)0, range);

						prps = new List<PropertyDescEx>();

						AddProp(prps, types, dataStore, "f_avg_f10s_C", "f_avg_f_C", "f_f10s_C", "f_f_C");
						AddProp(prps, types, dataStore, "U_avg_U1_C", "U_U1_C");
						AddProp(prps, types, dataStore, "U_avg_U2_C", "U_U2_C");
						AddProp(prps, types, dataStore, "U_avg_U3_C", "U_U3_C");
						AddProp(prps, types, dataStore, "Symmetrical Components_u2_C", "Symmetrical components_UnbU_C");

						if (setting.HarmTable && limits != null)
						{
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U1_h," + j.ToString() + "_C", "Harmonics/Uh_U1_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U2_h," + j.ToString() + "_C", "Harmonics/Uh_U2_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
							for (int j = 2; j <= 50; j++)
							{
								prop = ds.DataStore.GetPropertyPerc(types, limName, limits[j], new string[] { "Harmonics/Uh_U3_h," + j.ToString() + "_C", "Harmonics/Uh_U3_h,1_C" });
								if (prop != null)
								{
									prps.Add(prop);
								}
							}
						}

						AddProp(prps, types, dataStore, "Harmonics/THDU_avg_THDU1_C", "Harmonics/THDU_THDU1_C", "THD_THDU1_C");
						AddProp(prps, types, dataStore, "Harmonics/THDU_avg_THDU2_C", "Harmonics/THDU_THDU2_C", "THD_THDU2_C");
						AddProp(prps, types, dataStore, "Harmonics/THDU_avg_THDU3_C", "Harmonics/THDU_THDU3_C", "THD_THDU3_C");

						AddProp(prps, types, dataStore, "Flicker_Pst_Pst1_C");
						AddProp(prps, types, dataStore, "Flicker_Pst_Pst2_C");
						AddProp(prps, types, dataStore, "Flicker_Pst_Pst3_C");

						AddProp(prps, types, dataStore, "Flicker_Plt_Plt1_C");
						AddProp(prps, types, dataStore, "Flicker_Plt_Plt2_C");
						AddProp(prps, types, dataStore, "Flicker_Plt_Plt3_C");
						
						aps = new List<ArchProps>();
						aps.Add(new ArchProps(ad, prps));

						pluginParams.Add(records[i], aps);
					}
				}
			}

			return pluginParams;
		}

		/// <summary>
		/// Maps EN 0, 1 and 2 to the standard name and caption. Any other value keeps the previous
		/// norma and an empty caption. The title gets a top-level bookmark, and the label is
		/// returned so later CreateLabels calls can refer to it.
		/// </summary>
		XRLabel AddTitle(XRPanel panel, int EN, ref bool isCaption, ref float yy)
		{
			string caption = "";
			switch (EN)
			{
				case 0:
					norma = "EN 61000-2-2";
					caption = Resources.Translation.EN61000_2_2Desc;
					break;
				case 1:
					norma = "EN 61000-2-4";
					caption = Resources.Translation.EN61000_2_4Desc;
					break;
				case 2:
					norma = "EN 61000-2-12";
					caption = Resources.Translation.EN61000_2_12Desc;
					break;
			}

			isCaption = true;
			XRLabel label = Report_UT.CreateLabel(string.Format(Resources.Translation.PowerQualityEvaluationAccordingTo0, norma), 
				TextAlignment.MiddleCenter, ref yy);
			label.Bookmark = label.Text;
			label.BookmarkParent = null;
			panel.Controls.Add(label);
			panel.Controls.Add(Report_UT.CreateLabel(caption, 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));

			return label;
		}

		/// <summary>
		/// Times are unique because CalculatePQWeek merges equal keys, so the order does not depend
		/// on sort stability.
		/// </summary>
		void DataSort(List<IntervalData> Data)
		{
			// sort Data by DateTime
			Data.Sort((a, b) => { return a.time.CompareTo(b.time); });
		}

		/// <summary>
		/// Two side-by-side columns of 25 rows. Left: odd multiples of 3 (8 orders), a separator,
		/// then the other odd orders (16). Right: the even orders 2..50. The harmonic rows show
		/// harmonic, limit and per-phase compliance rate. y moves past the table plus 14.
		/// </summary>
		void AddHarmTable(float[][] cRate, SmpPqSettings setting, XRPanel panel, ref float y)
		{
			panel.Controls.Add(Report_UT.CreateLabel(Resources.Translation.IndividualHarmonicLimits, 0, y, 650, TextAlignment.MiddleCenter, Report_UT.font, ref y));

			Report_UT CRaTable = new Report_UT(3, 2, 650, true, 1f, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			CRaTable.Table.LocationF = new PointF(0, y);
			CRaTable.SetText(0, Resources.Translation.OddHarmonics + " / " + Resources.Translation.MultiplesOf3, Resources.Translation.EvenHarmonics);
			ushort[] limitTable = setting.harm_Limit;
			AddHarmSubTable(CRaTable, cRate, limitTable, 0, 25,
				3, 9, 15, 21, 27, 33, 39, 45, -1,
				5, 7, 11, 13, 17, 19, 23, 25, 29, 31, 35, 37, 41, 43, 47, 49);

			AddHarmSubTable(CRaTable, cRate, limitTable, 1, 25,
				2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 42, 44, 46, 48, 50);

			y += CRaTable.Table.SizeF.Height + 14;
			panel.Controls.Add(CRaTable.Table);

		}

		/// <summary>
		/// Adds a header inner table in row 1 and a body inner table of `rows` rows in row 2 of the
		/// given column. An index of -1 becomes a merged separator row. Harmonic order h is read at
		/// index h-1 of both harmLimit and the phase arrays. Example: h=5 with class-2 limits reads
		/// harmLimit[4]=600 and shows "6.0 %". The value 65535 shows "???".
		/// </summary>
		XRTable AddHarmSubTable(Report_UT table, float[][] harm, ushort[] harmLimit, int cell, int rows, params int[] index)
		{
			XRTable st = Report_UT.AddInnerTable(table.Table, 1, cell, 1, 5, 1, 25, 450 / 1000f);
			st.Rows[0].Cells[0].Text = "H #";
			st.Rows[0].Cells[0].Font = Report_UT.font;
			st.Rows[0].Cells[1].Text = Resources.Translation.Limit + " *";
			st.Rows[0].Cells[1].Font = Report_UT.font;
			st.Rows[0].Cells[2].Text = string.Format(Resources.Translation.Phase0, 1);
			st.Rows[0].Cells[2].Font = Report_UT.font;
			st.Rows[0].Cells[3].Text = string.Format(Resources.Translation.Phase0, 2);
			st.Rows[0].Cells[3].Font = Report_UT.font;
			st.Rows[0].Cells[4].Text = string.Format(Resources.Translation.Phase0, 3);
			st.Rows[0].Cells[4].Font = Report_UT.font;
			st = Report_UT.AddInnerTable(table.Table, 2, cell, rows, 5, 1, 25, 450 / 1000f);
			Report_UT ta = new Report_UT(1, 1);
			ta.Table = st;
			int tmp;
			int indCnt = index.Length;
			float f;
			for (int i = 0; i < indCnt; i++)
			{
				tmp = index[i];
				if (tmp < 0)
				{
					ta.MergeCells(i, 0, 4);
					st.Rows[i].Cells[0].Text = Resources.Translation.NotMultiplesOf3;
					st.Rows[i].Cells[0].BackColor = Report_UT.HeaderColor;
					st.Rows[i].Cells[0].Font = Report_UT.font;
				}
				else
				{
					st.Rows[i].Cells[0].Text = (tmp--).ToString();
					f = harmLimit[tmp];
					st.Rows[i].Cells[1].Text = (f == 65535) ? "???" : (f / 100f).ToString("0.0#") + " %";
					// A phase with no array, or one too short for this harmonic, shows a red
					// placeholder instead of a value.
					if (harm ==null || harm.Length == 0 || harm[0] == null || harm[0].Length <= tmp)
					{
						st.Rows[i].Cells[2].Text = "- - -";
						st.Rows[i].Cells[2].ForeColor = Color.Red;
					}
					else
					{
						// The rate passes at 100 or above, meaning the limit was kept in all
						// samples of the week.
						setCellVal(st.Rows[i].Cells[2], harm[0][tmp], 100);
					}
					if (harm == null || harm.Length <= 1 || harm[1] == null || harm[1].Length <= tmp)
					{
						st.Rows[i].Cells[3].Text = "- - -";
						st.Rows[i].Cells[3].ForeColor = Color.Red;
					}
					else
					{
						setCellVal(st.Rows[i].Cells[3], harm[1][tmp], 100);
					}
					if (harm == null || harm.Length <= 2 || harm[2] == null || harm[2].Length <= tmp)
					{
						st.Rows[i].Cells[4].Text = "- - -";
						st.Rows[i].Cells[4].ForeColor = Color.Red;
					}
					else
					{
						setCellVal(st.Rows[i].Cells[4], harm[2][tmp], 100);
					}
				}
			}
			// Rows beyond the given indices are blanked.
			for (int i = indCnt; i < rows; i++)
			{
				st.Rows[i].Cells[0].Text = " ";
			}

			return st;
		}

		/// <summary>
		/// Draws an 8x5 table: a header row, then frequency, voltage, unbalance, harmonics, THD,
		/// Pst and Plt. Frequency and unbalance use a single value via SetRow; the others show
		/// three phases. Each row needs a compliance rate of 100. Limits come from the settings
		/// merged by GetSumSet.
		/// </summary>
		void AddPQWeekTable(TWeekStatus PQWeek, XRPanel panel, ref float y, int cls, bool EN4)
		{
			if (PQWeek == null)
				return;

			Report_UT summaryTable = new Report_UT(8, 5, 650, true, 1f, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			summaryTable.Table.LocationF = new PointF(0, y);

			// set column wigth
			summaryTable.SetColumnWeight(0, 18.6f * 20);
			summaryTable.SetColumnWeight(1, 8.75f * 20);
			summaryTable.SetColumnWeight(2, 26 * 20);
			summaryTable.SetColumnWeight(3, 10 * 20);
			summaryTable.SetColumnWeight(4, 8.65f * 20);

			{
				// The corner cell is styled as a label with only its right and bottom borders.
				XRTableCell cell = summaryTable.Table.Rows[0].Cells[0];
				cell.Borders = BorderSide.Right | BorderSide.Bottom;
				cell.BorderWidth = 2;
				cell.BackColor = Color.Transparent;
				cell.TextAlignment = TextAlignment.MiddleLeft;
			}

			// set header
			summaryTable.SetText(0, EN4 ? (Resources.Translation.Class + " " + cls) : "",
				Resources.Translation.MeasuredSamples, string.Format(Resources.Translation.ComplianceCondition, norma), Resources.Translation.ComplianceRate, Resources.Translation.Complies);
			SmpPqSettings pqSet = PQWeek.pqSet;
			float km = pqSet.NomF;
			float kv = pqSet.NomU;

			// Frequency bands are in hundredths of a percent of nominal. Example: 9800 and 10200
			// at 50 Hz print as 49Hz and 51Hz.
			SetRow(summaryTable, 1, Resources.Translation.Frequency,
				PQWeek.f_count,
				string.Format("{0}Hz < f < {1}Hz", LimStrF(pqSet.f_allLowBand, km), LimStrF(pqSet.f_allHighBand, km)),
				100, PQWeek.f_vzdy);

			// Example: U_allLowBand 9000 at a nominal 230 gives 207 before KMBConvert picks the
			// unit prefix; the percentage part reads (90%).
			SetRow3P(summaryTable, 2, Resources.Translation.Voltage,
				PQWeek.PocetMereni,
				string.Format("{0} < Un < {1}", LimStrF2(pqSet.U_allLowBand, kv, "V"), LimStrF2(pqSet.U_allHighBand, kv, "V")),
				100, PQWeek.U_vzdy);

			SetRow(summaryTable, 3, Resources.Translation.Unbalance,
				PQWeek.PocetMereni,
				string.Format("unb < {0}%", LimStr(pqSet.UNB_U_allLimit)),
				100, PQWeek.UNB_vzdy);

			SetRow3(summaryTable, 4, Resources.Translation.HarmonicVoltage,
				PQWeek.PocetMereni,
				string.Format(Resources.Translation.SeeTables0, Resources.Translation.IndividualHarmonicLimits),
				100, PQWeek.Harm);

			SetRow3P(summaryTable, 5, Resources.Translation.THD,
				PQWeek.PocetMereni,
				string.Format("THD < {0}%", LimStr(pqSet.THDU_Limit)),
				100, PQWeek.THD);

			SetRow3P(summaryTable, 6, Resources.Translation.PST,
				PQWeek.PocetMereni,
				string.Format("Pst < {0}", LimStr(pqSet.Pst_mostLimit)),
				100, PQWeek.flickerPst);

			SetRow3P(summaryTable, 7, Resources.Translation.PLT,
				PQWeek.PocetMereni,
				string.Format("Plt < {0}", LimStr(pqSet.Plt_mostLimit)),
				100, PQWeek.flicker);

			// The watermark goes onto the first table drawn after ShowNonLic is set.
			// DrawNonLicenceText clears the flag.
			if (ShowNonLic)
				DrawNonLicenceText(panel, y, 280);

			y += summaryTable.Table.SizeF.Height + 5;
			panel.Controls.Add(summaryTable.Table);
		}

		/// <summary>
		/// Turns hundredths into a number, for example 200 to "2". 65535 marks values that differ
		/// between settings and prints "???".
		/// </summary>
		string LimStr(ushort val)
		{
			if (val == 65535)
				return "???";
			return (val / 100f).ToString();
		}

		/// <summary>
		/// Multiplies the band by the nominal value and divides by 10000. The NegativeInfinity
		/// nominal set by GetSumSet also prints "???".
		/// </summary>
		string LimStrF(ushort val, float dFreq)
		{
			if (val == 65535 || dFreq == float.NegativeInfinity)
				return "???";
			return (val * dFreq / 10000).ToString();
		}

		/// <summary>
		/// Prints the absolute limit with a unit prefix chosen by KMBConvert, followed by the
		/// percentage in brackets.
		/// </summary>
		string LimStrF2(ushort val, float dVal, string unit)
		{
			if (val == 65535 || dVal == float.NegativeInfinity)
				return "???";
			double mult = 1;
			dVal = val * dVal / 10000;
			unit = KMBConvert.GetPrefixUnit(unit, dVal, ref mult);
			return (dVal * mult).ToString("0.#") + unit + "(" + (val / 100f).ToString() + "%)";
		}

		/// <summary>
		/// Set row in table als EN61000-2-4
		/// </summary>
		/// <param name="table"></param>
		/// <param name="row"></param>
		/// <param name="ParName"></param>
		/// <param name="cnt"></param>
		/// <param name="cc"></param>
		/// <param name="climit"></param>
		/// <param name="val"></param>
		void SetRow3P(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
		{
			// Adds the line with the required share of samples per week in front of the condition
			// text, then draws the row as SetRow3 does.
			SetRow3(table, row, ParName, cnt,
				string.Format(Resources.Translation.OfSamplesInOne1, climit, Resources.Translation.Week) + "\r\n" + cc, 
				climit, val);
		}

		/// <summary>
		/// Set row in table with 3P or 3L values
		/// </summary>
		/// <param name="table"></param>
		/// <param name="row"></param>
		/// <param name="climit"></param>
		/// <param name="val"></param>
		void SetRow3(Report_UT table, int row, string ParName, int cnt, string cc, float climit, params float[] val)
		{
			table.SetText(row, null, cnt.ToString(), cc, null, null);
			table.Table.Rows[row].Cells[2].Multiline = true;

			XRTable st = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1);
			//set name
			st.Rows[0].Cells[0].Text = ParName;
			st.Rows[0].Cells[0].Font = Report_UT.font;
			st.Rows[0].Cells[0].Weight = 223;
			st.Rows[0].Cells[1].Weight = 149;
			XRTable stx = Report_UT.AddInnerTable(st, 0, 1, 3, 1, 1);
			XRTable sty = Report_UT.AddInnerTable(table.Table, row, 1, 3, 1, 1);
			XRTable stf = Report_UT.AddInnerTable(table.Table, row, 3, 3, 1, 1);
			XRTable stm = Report_UT.AddInnerTable(table.Table, row, 4, 3, 1, 1);
			bool ok;
			for (int i = 0; i < 3; i++)
			{
				ok = val[i] >= climit;

				stx.Rows[i].Cells[0].Text = string.Format(Resources.Translation.Phase0, i + 1);
				sty.Rows[i].Cells[0].Text = cnt.ToString();
				stf.Rows[i].Cells[0].Text = valToStr(val[i]);
				stm.Rows[i].Cells[0].Text = ok ? Resources.Translation.Yes : Resources.Translation.No;

				stf.Rows[i].Cells[0].ForeColor = ok ? Color.Green : Color.Red;
				stm.Rows[i].Cells[0].ForeColor = ok ? Color.Green : Color.Red;
			}
		}

		/// <summary>
		/// Set row in table as EN61000-2-2
		/// </summary>
		/// <param name="table"></param>
		/// <param name="row"></param>
		/// <param name="climit"></param>
		/// <param name="val"></param>
		void SetRow(Report_UT table, int row, string ParName, int cnt, string cc, float climit, float val)
		{
			// A single value passes when it is at least climit. Both the value and the yes/no cell
			// turn green or red to match.
			bool ok = val >= climit;
			table.SetText(row, null, cnt.ToString(),
				string.Format(Resources.Translation.OfSamplesInOne1, climit, Resources.Translation.Week) + "\r\n" + cc,
				valToStr(val),
				ok ? Resources.Translation.Yes : Resources.Translation.No);
			table.Table.Rows[row].Cells[2].Multiline = true;
			table.Table.Rows[row].Cells[3].ForeColor = ok ? Color.Green : Color.Red;
			table.Table.Rows[row].Cells[4].ForeColor = ok ? Color.Green : Color.Red;

			// Splits column 0 into name and empty parts with the same weights as SetRow3, so
			// single and three-phase rows line up.
			XRTable st = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1, 34);
			//set name
			st.Rows[0].Cells[0].Text = ParName;
			st.Rows[0].Cells[0].Font = Report_UT.font;
			st.Rows[0].Cells[0].Weight = 223;
			st.Rows[0].Cells[1].Weight = 149;
		}

		string valToStr(float val)
		{
			// Cuts to two decimals instead of rounding. Example: 99.999 shows 99.99, so a failing
			// rate never displays as 100.00.
			return KMBConvert.IsNaNInfinityOrMaxMin(val) ? "- - -" : ((int)(val * 100) / 100f).ToString("0.00");
		}

		/// <summary>
		/// Same cut display as valToStr. Invalid values show a red placeholder, and the colour
		/// compares the raw value with limit.
		/// </summary>
		void setCellVal(XRTableCell cell, float val, float limit)
		{
			if (KMBConvert.IsNaNInfinityOrMaxMin(val))
			{
				cell.Text = "- - -";
				cell.ForeColor = Color.Red;
				return;
			}
			cell.Text = ((int)(val * 100) / 100f).ToString("0.00");
			cell.ForeColor = (val >= limit) ? Color.Green : Color.Red;
		}

		void DrawNonLicenceText(XRControl panel, float y, XRControl parent)
		{
			panel.Controls.Add(Report_UT.CreateNonLicenceText(y, parent.HeightF));
			ShowNonLic = false;
		}
		void DrawNonLicenceText(XRControl panel, float y, float Height)
		{
			panel.Controls.Add(Report_UT.CreateNonLicenceText(y, Height));
			ShowNonLic = false;
		}

		/// <summary>
		/// Returns false when the record has no archive for the chosen flag, when no statistics
		/// come back, or when every week has zero measurements. Otherwise each week is merged into
		/// Data under class cls and the method returns true.
		/// </summary>
		bool CalculatePQWeek(SmpMeasNameDB rec, List<IntervalData> Data,
			DateTime sTL, DateTime eTL,
			DateRange range, ReportInterval interval, IDataSource ds, IDisposable session,
			IList<UniConfig> confsUNI,
			int cls)
		{
			byte flags = setting.UsePQMain ? (byte)4 : (byte)0;

			ArchDescriptionDB arch = ArchDescriptionDB.CreateArchiveDescription(flags, rec.identifyDB);
			if (arch == null)
			{
				return false;	// no PQ archive 
			}

			IntervalData intData = null;

			PqStatistics PQStat = null;
			// Starts from the defaults, then applies nominal values from the latest configuration
			// (if any) and the class limits below.
			SmpPqSettings PQweek_Settings = new SmpPqSettings();
			PQweek_Settings.SetDefaultValues();

            if (confsUNI != null && confsUNI.Count > 0)
            {
				// Only the last configuration in the list is read. Defaults are 230 for voltage, 5
				// for cType and 50 Hz.
				UniversalConfigs uknf = confsUNI[confsUNI.Count - 1].ToUniversalConfigs();
				int i = uknf.GetConfIC("Install");
				PQweek_Settings.NomU = uknf.GetValue<float>(i, "Unom", 230);
				byte cType = uknf.GetValue<byte>(i, "cType", 5);
				PQweek_Settings.cType = cType;
                // cType 3 or 4 sets bit 0 of pqSetup before the statistics run.
                if (cType == 3 || cType == 4)
					PQweek_Settings.pqSetup |= 1;
				
				float nomf = uknf.GetValue<float>(i, "Fnom", 50);
				PQweek_Settings.NomF = nomf;

				// 60 Hz systems get the bands 9833..10167, about 59..61 Hz. Others get
				// 9800..10200, which is 49..51 Hz at 50 Hz.
				if (nomf == 60)
				{
					PQweek_Settings.f_allLowBand = 9833;
					PQweek_Settings.f_allHighBand = 10167;
				} 
				else
				{
					PQweek_Settings.f_allLowBand = 9800;
					PQweek_Settings.f_allHighBand = 10200;
				}

				i = uknf.GetConfIC("PowerQuality");
				// F95H and F95L are percentages turned into hundredths. The defaults 101 and 99
				// give 10100 and 9900.
				PQweek_Settings.f_mostHighBand = (ushort)(uknf.GetValue<float>(i, "F95H", 101) * 100);
				PQweek_Settings.f_mostLowBand = (ushort)(uknf.GetValue<float>(i, "F95L", 99) * 100);
            }

			// Indexed by harmonic order minus 1, in hundredths of a percent. Entries not set here,
			// including the fundamental at index 0, stay 0.
			ushort[] harmLimit = new ushort[64];
			if (cls == 1)
			{
				#region limits for harmonics 1.class
				harmLimit[2 - 1] = 200;
				harmLimit[4 - 1] = 100;
				harmLimit[6 - 1] = 50;
				harmLimit[8 - 1] = 50;
				harmLimit[10 - 1] = 50;
				for (int h = 12; h <= 50; h += 2)
				{
					// Example h=12: (0.25*10/12 + 0.25)*100 + 0.5 = 46.33, stored as 46, which is
					// 0.46%.
					harmLimit[h - 1] = (ushort)((0.25f * (10f / h) + 0.25f) * 100 + 0.5f);
				}

				harmLimit[3 - 1] = 300;
				harmLimit[5 - 1] = 300;
				harmLimit[7 - 1] = 300;
				harmLimit[9 - 1] = 150;
				harmLimit[11 - 1] = 300;
				harmLimit[13 - 1] = 300;
				harmLimit[15 - 1] = 30;
				harmLimit[17 - 1] = 200;
				harmLimit[19 - 1] = 176;
				harmLimit[21 - 1] = 20;
				for (int h = 23; h <= 50; h+=2)
				{
					// Odd multiples of 3 get 20. Others follow the formula, for example h=23:
					// (2.27*17/23 - 0.27)*100 + 0.5 = 141.28, stored as 141.
					harmLimit[h - 1] = (ushort)(h % 3 == 0 ? 20 : (((2.27f * (17f / h)) - 0.27f) * 100 + 0.5f));
				}
				#endregion
				PQweek_Settings.U_allLowBand = 9200;	// 92%
				PQweek_Settings.U_allHighBand = 10800;// 108%
				PQweek_Settings.UNB_U_allLimit = 200;	// 2%
				PQweek_Settings.THDU_Limit = 500;	// 5%
				PQweek_Settings.Pst_mostLimit = 100;	// 1.0
				PQweek_Settings.Plt_mostLimit = 80;	// 0.8
			}
			else if (cls == 2)
			{
				#region limits for harmonics 2.class
				harmLimit[2 - 1] = 200;
				harmLimit[4 - 1] = 100;
				harmLimit[6 - 1] = 50;
				harmLimit[8 - 1] = 50;
				harmLimit[10 - 1] = 50;
				for (int h = 12; h <= 50; h += 2)
				{
					harmLimit[h - 1] = (ushort)((0.25f * (10f / h) + 0.25f) * 100 + 0.5f);
				}

				harmLimit[3 - 1] = 500;
				harmLimit[5 - 1] = 600;
				harmLimit[7 - 1] = 500;
				harmLimit[9 - 1] = 150;
				harmLimit[11 - 1] = 350;
				harmLimit[13 - 1] = 300;
				harmLimit[15 - 1] = 40;
				harmLimit[17 - 1] = 200;
				harmLimit[19 - 1] = 176;
				harmLimit[21 - 1] = 30;
				for (int h = 23; h <= 50; h += 2)
				{
					harmLimit[h - 1] = (ushort)(h % 3 == 0 ? 20 : (((2.27f * (17f / h)) - 0.27f) * 100 + 0.5f));
				}
				#endregion
				PQweek_Settings.U_allLowBand = 9000;	// 90%
				PQweek_Settings.U_allHighBand = 11000;// 110%
				PQweek_Settings.UNB_U_allLimit = 200;	// 2%
				PQweek_Settings.THDU_Limit = 800;	// 8%
				PQweek_Settings.Pst_mostLimit = 100;	// 1.0
				PQweek_Settings.Plt_mostLimit = 80;	// 0.8
			}
			else if (cls == 3)
			{
				#region limits for harmonics 3.class
				harmLimit[2 - 1] = 300;
				harmLimit[4 - 1] = 150;
				for (int h = 6; h <= 50; h += 2)
				{
					harmLimit[h - 1] = 100;
				}

				harmLimit[3 - 1] = 600;
				harmLimit[5 - 1] = 800;
				harmLimit[7 - 1] = 700;
				harmLimit[9 - 1] = 250;
				harmLimit[11 - 1] = 500;
				harmLimit[13 - 1] = 450;
				harmLimit[15 - 1] = 200;
				harmLimit[17 - 1] = 400;
				harmLimit[19 - 1] = 353;
				harmLimit[21 - 1] = 175;
				for (int h = 23; h <= 50; h += 2)
				{
					// Example h=23: (4.5*17/23 - 0.5)*100 + 0.5 = 283.1, stored as 283. Odd
					// multiples of 3 get 100.
					harmLimit[h - 1] = (ushort)(h % 3 == 0 ? 100 : (((((4.5f * (17f / h)) - 0.5f)) * 100) + 0.5f));
				}
				#endregion
				PQweek_Settings.U_allLowBand = 8500;	// 85%
				PQweek_Settings.U_allHighBand = 11000;// 110%
				PQweek_Settings.UNB_U_allLimit = 300;	// 3%
				PQweek_Settings.THDU_Limit = 1000;	// 10%
				PQweek_Settings.Pst_mostLimit = 100;	// 1.0
				PQweek_Settings.Plt_mostLimit = 80;	// 0.8
			}

			PQweek_Settings.harm_Limit = harmLimit;
			// Filled only while null, so the class computed first sets the fractions. Example:
			// harmLimit[1]=200 gives limits[2]=0.02.
			if (limits == null)
			{
				limits = new float[51];
				for (int i = 0; i < 50; i++)
				{
					limits[i + 1] = harmLimit[i] / (float)10000;
				}
			}

			// The rows are disposed as soon as the statistics are computed.
			using (RowCollection data = ds.GetRows(rec, arch, range, session, 0, false))
			{
				PQStat = EnvisFacade.Instance.PqWeekCalculateStatistics(data, interval, PQweek_Settings, null, confsUNI);
			}
			if(PQStat == null)
            {
				return false;
            }

			List<TWeekStatus> weekStatuses = PQStat.WeekStatus;

			if (weekStatuses == null)
			{
				return false;
			}

			// Weeks without measurements are dropped, so they create neither intervals nor detail
			// blocks.
			weekStatuses.RemoveAll(a => a.PocetMereni == 0);

			if (weekStatuses.Count <= 0)
			{
				return false;
			}
			{
				DateTime subIntervalTime;
				foreach (TWeekStatus PQWeek in weekStatuses)
				{
					GetSumSet(PQWeek);

					// The week's key comes from interval.AddInterval applied to the week start,
					// with the ref argument seeded with eTL. Weeks that yield the same key share
					// one IntervalData.
					subIntervalTime = eTL;
					interval.AddInterval(PQWeek.CasZacatkuTydne, ref subIntervalTime);

					intData = null;
					foreach (IntervalData item in Data)
					{
						if (item.time == subIntervalTime)
						{
							intData = item;
							break;
						}
					}
					if (intData == null)
					{
						intData = new IntervalData(subIntervalTime);
						Data.Add(intData);
					}

					intData.Add(rec, PQWeek, cls);
				}
				return true;
			}
		}

		/// <summary>
		/// Folds all settings used in the week into one. A field the sets disagree on becomes 65535
		/// (NomF becomes NegativeInfinity), and the limit formatting prints those as "???". A
		/// single set is used unchanged; with no sets, pqSet becomes null.
		/// </summary>
		void GetSumSet(TWeekStatus PQWeek)
		{
			SmpPqSettings pqSet = null;

			foreach (SmpPqSettings set in PQWeek.pqSets)
			{
				if (pqSet == null)
				{
					pqSet = set;
				}
				else
				{
					SmpPqSettings sum = new SmpPqSettings();

					sum.f_allHighBand = (pqSet.f_allHighBand == set.f_allHighBand ? pqSet.f_allHighBand : (ushort)65535);
					sum.f_allLowBand = (pqSet.f_allLowBand == set.f_allLowBand ? pqSet.f_allLowBand : (ushort)65535);
					sum.f_mostHighBand = (pqSet.f_mostHighBand == set.f_mostHighBand ? pqSet.f_mostHighBand : (ushort)65535);
					sum.f_mostLowBand = (pqSet.f_mostLowBand == set.f_mostLowBand ? pqSet.f_mostLowBand : (ushort)65535);
					sum.Plt_mostLimit = (pqSet.Plt_mostLimit == set.Plt_mostLimit ? pqSet.Plt_mostLimit : (ushort)65535);
					sum.Pst_mostLimit = (pqSet.Pst_mostLimit == set.Pst_mostLimit ? pqSet.Pst_mostLimit : (ushort)65535);
					sum.THDU_Limit = (pqSet.THDU_Limit == set.THDU_Limit ? pqSet.THDU_Limit : (ushort)65535);
					sum.U_allHighBand = (pqSet.U_allHighBand == set.U_allHighBand ? pqSet.U_allHighBand : (ushort)65535);
					sum.U_allLowBand = (pqSet.U_allLowBand == set.U_allLowBand ? pqSet.U_allLowBand : (ushort)65535);
					sum.U_mostHighBand = (pqSet.U_mostHighBand == set.U_mostHighBand ? pqSet.U_mostHighBand : (ushort)65535);
					sum.U_mostLowBand = (pqSet.U_mostLowBand == set.U_mostLowBand ? pqSet.U_mostLowBand : (ushort)65535);
					sum.UNB_U_allLimit = (pqSet.UNB_U_allLimit == set.UNB_U_allLimit ? pqSet.UNB_U_allLimit : (ushort)65535);
					sum.UNB_U_mostLimit = (pqSet.UNB_U_mostLimit == set.UNB_U_mostLimit ? pqSet.UNB_U_mostLimit : (ushort)65535);
					sum.NomF = (pqSet.NomF == set.NomF ? pqSet.NomF : float.NegativeInfinity);

					sum.harm_Limit = new ushort[64];
					for (int harm = 0; harm < 64; harm++)
					{
						sum.harm_Limit[harm] =
							(pqSet.harm_Limit[harm] == set.harm_Limit[harm] ? pqSet.harm_Limit[harm] : (ushort)65535);
					}

					pqSet = sum;
				}
			}
			PQWeek.pqSet = pqSet;
		}
		#endregion

		#region Summary

		/// <summary>
		/// A grid of time columns by record rows. Each cell holds a state per class: -1 for no
		/// result, 0 for pass, 1 for fail.
		/// </summary>
		class SummaryData
		{
			public List<DateTime> times;
			public List<SummaryRow> data;

			public SummaryData(List<DateTime> times, List<SummaryRow> data)
			{
				this.times = times;
				this.data = data;
			}

			public static SummaryData GetAllData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL)
			{
				List<SummaryRow> rows = new List<SummaryRow>();

				int recCnt = records.Count;
				int dataCnt = Data.Count;

				// Maps each record to its row index, so interval entries can be placed in their
				// row.
				Dictionary<SmpMeasNameDB, int> recInds = new Dictionary<SmpMeasNameDB, int>();
				int i = 0;
				SmpMeasNameDB x;
				while (i < recCnt)
				{
					x = records[i];
					recInds.Add(x, i++);
					rows.Add(new SummaryRow(x));
				}

				IntervalData idata;
				List<DateTime> times = new List<DateTime>();
				// NON fills every cell that has no data.
				TupleS<int, int, int> NON = new TupleS<int, int, int>(-1, -1, -1);

				TupleS<int, int, int> temp = NON;

				// For quantized intervals, gaps without data get their own column filled with -1.
				// AllData and Custom reports show only the intervals that have data.
				bool AddEmptyInterval = interval.Value != ReportIntervalEnum.AllData && interval.Value != ReportIntervalEnum.Custom;
				int r = 0;
				DateTime thisind = interval.GetStartOfInterval(startTimeL);
				DateTime ind;
				
				for (int o = 0; o < dataCnt; o++)
				{
					idata = Data[o];
					ind = idata.time;

					if (AddEmptyInterval)
					{
						// Adds an empty column for each interval key between the previous key and
						// this one. Example with daily intervals: if the previous key is day 1 and
						// the next data key is day 4, empty columns for day 2 and day 3 come
						// first.
						interval.AddInterval(thisind, ref thisind);
						while (thisind < ind)
						{
							times.Add(thisind);
							i = 0;
							while (i < recCnt)
							{
								rows[i++].data.Add(NON);
							}
							r++;
							interval.AddInterval(thisind, ref thisind);
						}
						thisind = ind;
					}

					// Each data interval gets a column prefilled with NON. Records that have data
					// overwrite their cell at index r.
					times.Add(ind);
					i = 0;
					while (i < recCnt)
					{
						rows[i++].data.Add(NON);
					}
					foreach (RecData recData in idata.data)
					{
                        if (recData.PQWeek == null)
							temp.Item1 = -1;
                        else if (recData.PQWeek.OK100)
							temp.Item1 = 0;
						else
							temp.Item1 = 1;
						if (recData.PQWeekC2 == null)
							temp.Item2 = -1;
						else if (recData.PQWeekC2.OK100)
							temp.Item2 = 0;
						else
							temp.Item2 = 1;
						if (recData.PQWeekC3 == null)
							temp.Item3 = -1;
						else if (recData.PQWeekC3.OK100)
							temp.Item3 = 0;
						else
							temp.Item3 = 1;
						rows[recInds[recData.rec]].data[r] = temp;
					}
					r++;
				}

				if (AddEmptyInterval)
				{
					interval.AddInterval(thisind, ref thisind);
					// endTimeL becomes the key of the interval holding the last instant of the
					// range, and empty columns are added up to and including it.
					interval.AddInterval(interval.GetStartOfInterval(endTimeL.AddMilliseconds(-1)),
						ref endTimeL);
					while (thisind <= endTimeL)
					{
						times.Add(thisind);
						i = 0;
						while (i < recCnt)
						{
							rows[i++].data.Add(NON);
						}
						interval.AddInterval(thisind, ref thisind);
					}
				}
				return new SummaryData(times, rows);
			}

			/// <summary>
			/// Records whose every cell is 0 in all three class slots go to okRecs. A -1 anywhere,
			/// including an uncalculated class or an empty column, keeps the record among the error
			/// rows. Of those rows, only columns with a non-zero state in a selected class are
			/// kept. okCnt is the number of dropped columns.
			/// </summary>
			public static SummaryData GetErrData(List<IntervalData> Data, List<SmpMeasNameDB> records,
				ReportInterval interval, DateTime startTimeL, DateTime endTimeL, out List<SmpMeasNameDB> okRecs, out int okCnt,
				bool Class1, bool Class2, bool Class3)
			{
				SummaryData data = GetAllData(Data, records, interval, startTimeL, endTimeL);

				List<DateTime> times = data.times;
				okRecs = new List<SmpMeasNameDB>();
				List<SummaryRow> rows = new List<SummaryRow>();
				List<SummaryRow> errRows = new List<SummaryRow>();
				List<DateTime> errTimes = new List<DateTime>();
				// Reads the column count from the first row, so at least one record is needed.
				int colCnt = data.data[0].data.Count;
				foreach (SummaryRow row in data.data)
				{
					if (row.IsAllOK())
						okRecs.Add(row.record);
					else
					{
						rows.Add(row);
						errRows.Add(new SummaryRow(row.record));
					}
				}
				int ci = rows.Count;
				int j;
				TupleS<int, int, int> x;
				for (int i = 0; i < colCnt; i++)
				{
					for (j = 0; j < ci; j++)
					{
						x = rows[j].data[i];
						// -1 counts as non-zero here, so columns without data stay in the error
						// table.
						if ((x.Item1 != 0 && Class1 != false) || (x.Item2 != 0 && Class2 != false) || (x.Item3 != 0 && Class3 != false))
						{
							errTimes.Add(times[i]);
							for (j = 0; j < ci; j++)
							{
								errRows[j].data.Add(rows[j].data[i]);
							}
							break;
						}
					}
				}
				okCnt = times.Count - errTimes.Count;
				return new SummaryData(errTimes, errRows);
			}

			/// <summary>
			/// Renders the rows rowStart..rowEnd-1 and columns colStart..colEnd-1 as one table. An
			/// empty range draws nothing. Column 0 holds the record, EN4 adds a class-label column,
			/// then comes one column per time. First-column weights depend on the column count; for
			/// example, 10 columns under EN4 give fw1=5 and fw2 of about 2.1.
			/// </summary>
			public void AddReportTable(int rowStart, int rowEnd, int colStart, int colEnd,
				ReportInterval interval, DateTime startTimeL,
				XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy,
				bool Class1, bool Class2, bool Class3, bool EN4)
			{
				int colCount = colEnd - colStart;
				int rowCount = rowEnd - rowStart;
				if (colCount <= 0 || rowCount <= 0)
					return;
				// More than 12 columns switches to rotated short time headers and a 100-high
				// header row.
				bool big = colCount > 12;
				Report_UT table;
				float fw1, fw2, fw;
				if (EN4)
				{
					fw1 = 1;
					fw2 = 1;
					if (big)
					{
						fw1 = 38 - colCount;
						fw2 = 32f/6;
					}
					else if (colCount > 8)
					{
						fw1 = 15 - colCount;
						fw2 = 8f/3.8f;
					}
					else
					{
						fw1 = colCount * 250f / 300;
						fw2 = colCount * 100f / 300;
					}
					table = new Report_UT(rowCount + 1, colCount + 2, 650, false, fw1, Color.White);
					table.SetColumnWeight(1, fw2);
				}
				else
				{
					fw = 1;
					if (big)
					{
						fw = 43.333332f - colCount;
					}
					else if (colCount > 8)
					{
						fw = 17.105263f - colCount;
					}
					else
					{
						fw = colCount * 300f / 350;
					}
					table = new Report_UT(rowCount + 1, colCount + 1, 650, false, fw, Color.White);
				}

				XRTableCell cel = table.Table.Rows[0].Cells[0];
				cel.Text = Resources.Translation.Record;
				cel.BackColor = Report_UT.HeaderColor;
				cel.TextAlignment = TextAlignment.BottomLeft;
				if (big)
				{
					table.Table.HeightF = 100 * (rowCount + 1);
					table.Table.Rows[0].HeightF = 100;
				}
				int j;
				SummaryRow rec;
				int i = 1;
				int rowInd = 0;
				XRTableRow row = table.Table.Rows[rowInd++];
				XRTableCellCollection cells = row.Cells;
				
				if(EN4)
				{
					cel = cells[i++];
					cel.BackColor = !big ? Report_UT.HeaderColor : Color.White;
				}


				DateTime date = DateTime.MinValue;
				if (big)
				{
					for (j = colStart; j < colEnd; j++)
					{
						cel = cells[i++];
						cel.Padding = new PaddingInfo(4, 0, 0, 0);
						interval.SubInterval(times[j], ref date);
						cel.Text = interval.TimeToStringShort(date);
						
						cel.TextAlignment = TextAlignment.MiddleCenter;
						cel.BackColor = Color.White;
						cel.Angle = 90;
					}
				}
				else if (interval.Value == ReportIntervalEnum.AllData || interval.Value == ReportIntervalEnum.Custom)
				{
					for (j = colStart; j < colEnd; j++)
					{
						cel = cells[i++];
						cel.Text = new DateRange(startTimeL, times[j]).InteliString(false);
						cel.TextAlignment = TextAlignment.MiddleCenter;
						cel.BackColor = Report_UT.HeaderColor;
					}
				}
				else
				{
					for (j = colStart; j < colEnd; j++)
					{
						cel = cells[i++];
						cel.Padding = new PaddingInfo(0, 0, 0, 0);
						interval.SubInterval(times[j], ref date);
						cel.Text = interval.TimeToStringShort(date);
						cel.TextAlignment = TextAlignment.MiddleCenter;
						cel.BackColor = Report_UT.HeaderColor;
					}
				}

				XRTableRowCollection innerRows;
				TupleS<int, int, int> itm;
				int classCnt = 0;
				if (Class1)
					classCnt++;
				if (Class2)
					classCnt++;
				if (Class3)
					classCnt++;

				bool innerLoop;
				int k;
				// With more than one selected class, each cell is split into stacked rows, one per
				// selected class, in the order 1, 2, 3.
				innerLoop = classCnt > 1;

				for (int n = rowStart; n < rowEnd; n++)
				{
					rec = data[n];

					row = table.Table.Rows[rowInd++];
					row.HeightF = Report_UT.RowHeight;
					cells = row.Cells;
					cells[0].Text = rec.record.ToString();
					i = 1;
					if(innerLoop)
					{
						if (EN4)
						{

							innerRows = Report_UT.AddInnerTable(table.Table, cells[i++], classCnt, 1, 1, 22, 1).Rows;
							k = 0;
							if(Class1)
							{
								SetCell(innerRows[k++].Cells[0], Resources.Translation.Class + " 1");
							}
							if(Class2)
							{
								SetCell(innerRows[k++].Cells[0], Resources.Translation.Class + " 2");
							}
							if(Class3)
							{
								SetCell(innerRows[k++].Cells[0], Resources.Translation.Class + " 3");
							}
						}

						for (j = colStart; j < colEnd; j++)
						{
							itm = rec.data[j];
							innerRows = Report_UT.AddInnerTable(table.Table, cells[i++], classCnt, 1, 1, 22, 1).Rows;
							k = 0;
							if (Class1)
							{
								SetCellX(innerRows[k++].Cells[0], itm.Item1);
							}
							if (Class2)
							{
								SetCellX(innerRows[k++].Cells[0], itm.Item2);
							}
							if (Class3)
							{
								SetCellX(innerRows[k++].Cells[0], itm.Item3);
							}
						}
					}
					else
					{
						// With a single class, only that class's state fills the cells directly.
						if (Class1)
						{
							if (EN4)
							{
								SetCell(cells[i++], Resources.Translation.Class + " 1");
							}
							for (j = colStart; j < colEnd; j++)
							{
								SetCellX(cells[i++], rec.data[j].Item1);
							}
						}
						else if (Class2)
						{
							if (EN4)
							{
								SetCell(cells[i++], Resources.Translation.Class + " 2");
							}
							for (j = colStart; j < colEnd; j++)
							{
								SetCellX(cells[i++], rec.data[j].Item2);
							}
						}
						else if (Class3)
						{
							if (EN4)
							{
								SetCell(cells[i++], Resources.Translation.Class + " 3");
							}
							for (j = colStart; j < colEnd; j++)
							{
								SetCellX(cells[i++], rec.data[j].Item3);
							}
						}
					}
				}


				// The table goes at the current cursor of the panel, and a new panel is started
				// after it.
				table.Table.LocationF = new PointF(0, yy);

				panel.Controls.Add(table.Table);
				panel = AddPanel(report, ref y, ref yy);
			}

			/// <summary>
			/// 0 shows the Wingdings pass glyph in green, 1 shows the fail glyph on red, and any
			/// other value shows "-" on warnColor.
			/// </summary>
			private static void SetCellX(XRTableCell cel, int value)
			{
				switch (value)
				{
					case 0:
						cel.Font = Report_UT.fontWingdings;
						SetCell(cel, "ü", 0);
						return;
					case 1:
						cel.Font = Report_UT.fontWingdings;
						SetCell(cel, "û", 1);
						return;
					default:
						SetCell(cel, "-", -1);
						return;
				}
			}

			/// <summary>
			/// Background of cells that have no result.
			/// </summary>
			private static Color warnColor = Color.FromArgb(255, 0xDB, 0x96);
			private static void SetCell(XRTableCell cel, string text, int state)
			{
				cel.TextAlignment = TextAlignment.MiddleCenter;
				cel.Padding = new PaddingInfo(0, 0, 0, 0);
				cel.Text = text;
				switch (state)
				{
					case -1:
						cel.BackColor = warnColor;
						break;
					case 0:
						cel.ForeColor = Color.Green;
						break;
					case 1:
						cel.ForeColor = Color.White;
						cel.BackColor = Color.Red;
						break;
				}
			}

			private static void SetCell(XRTableCell cel, string text)
			{
				cel.TextAlignment = TextAlignment.MiddleCenter;
				cel.Padding = new PaddingInfo(0, 0, 0, 0);
				cel.Text = text;
			}

			/// <summary>
			/// Returns false without drawing when no class is selected. With ErrOnly, fully passing
			/// records first get a one-column table with endTimeL as its header. The main grid is
			/// split when it has more than 12 columns (31 when big).
			/// </summary>
			public static bool AddTablesToReport(List<IntervalData> Data, List<SmpMeasNameDB> records,
				ReportInterval interval, DateTime startTimeL, DateTime endTimeL,
				XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, 
				bool ErrOnly, bool big, bool EN4, bool Class1, bool Class2, bool Class3)
			{
				if (!Class1 && !Class2 && !Class3)
				{
					return false;
				}
				List<SmpMeasNameDB> okRecs = null;
				int okIntervalsCnt = 0;
				SummaryData data = ErrOnly ?
					GetErrData(Data, records, interval, startTimeL, endTimeL, out okRecs, out okIntervalsCnt, Class1, Class2, Class3) :
					GetAllData(Data, records, interval, startTimeL, endTimeL);
				List<DateTime> times;
				if (okRecs != null && okRecs.Count > 0)
				{
					times = new List<DateTime>();
					times.Add(endTimeL);
					List<SummaryRow> OKrows = new List<SummaryRow>();
					SummaryRow row;
					foreach (SmpMeasNameDB rec in okRecs)
					{
						row = new SummaryRow(rec);
						row.data.Add(new TupleS<int, int, int>(0, 0, 0));
						OKrows.Add(row);
					}
					SummaryData sd = new SummaryData(times, OKrows);
					sd.AddReportTable(0, OKrows.Count, 0, 1,
						ReportInterval.Custom, startTimeL, report, ref panel, ref y, ref yy,
						Class1, Class2, Class3, EN4);
				}

				times = data.times;
				int timesCnt = times.Count;
				int recCnt = data.data.Count;
				int stepCnt = big ? 31 : 12;
				if (timesCnt > stepCnt)
				{
					int i = 0;
					if (ErrOnly)
					{
						// Error-only grids are cut into fixed chunks. Example: 25 columns make
						// tables 0-10, 10-20 and 20-25.
						stepCnt = big ? 30 : 10;
						while (i < timesCnt)
						{
							i += stepCnt;
							data.AddReportTable(0, recCnt, i - stepCnt, i > timesCnt ? timesCnt : i,
								interval, startTimeL, report, ref panel, ref y, ref yy,
								Class1, Class2, Class3, EN4);
						}
					}
					else
					{
						// Otherwise columns are grouped by a coarser interval. Intervals not
						// listed keep AllData.
						ReportInterval newInt = ReportInterval.AllData;
						switch (interval.Value)
						{
							case ReportIntervalEnum.Hours12:
								newInt = big ? ReportInterval.Hours6 : ReportInterval.Hours2;
								break;
							case ReportIntervalEnum.Day:
								newInt = big ? ReportInterval.Day : ReportInterval.Hours8;
								break;
							case ReportIntervalEnum.Week:
								newInt = big ? ReportInterval.Month : ReportInterval.Week;
								break;
							case ReportIntervalEnum.Month:
								newInt = big ? ReportInterval.Month6 : ReportInterval.Month2;
								break;
							case ReportIntervalEnum.Month3:
								newInt = big ? ReportInterval.Year2 : ReportInterval.Year;
								break;
							case ReportIntervalEnum.Month6:
								newInt = big ? ReportInterval.Year5 : ReportInterval.Year2;
								break;
							case ReportIntervalEnum.Year:
								newInt = big ? ReportInterval.Year25 : ReportInterval.Year10;
								break;
						}

						int prev = 0;
						DateTime prevDT = DateTime.MinValue, thisDT = DateTime.MinValue;
						// A new table starts whenever a column's start, snapped to the coarser
						// interval, changes. At i=0 the first call covers an empty range and draws
						// nothing.
						while (i < timesCnt)
						{
							interval.SubInterval(times[i], ref prevDT);
							prevDT = newInt.GetStartOfInterval(prevDT);
							if (prevDT != thisDT)
							{
								data.AddReportTable(0, recCnt, prev, i,
									interval, startTimeL, report, ref panel, ref y, ref yy,
									Class1, Class2, Class3, EN4);
								prev = i;
								thisDT = prevDT;
							}
							i++;
						}
						data.AddReportTable(0, recCnt, prev, timesCnt,
							interval, startTimeL, report, ref panel, ref y, ref yy,
							Class1, Class2, Class3, EN4);
					}
				}
				else
				{
					data.AddReportTable(0, recCnt, 0, timesCnt, interval, startTimeL, report, ref panel, ref y, ref yy,
						Class1, Class2, Class3, EN4);
				}

				// Tells the reader how many passing intervals the error-only view hid.
				if (okIntervalsCnt > 0)
				{
					panel.Controls.Add(Report_UT.CreateLabel(string.Format(Resources.Translation.IntervalsComplyToTheRequirementsOfTheStandardAndWereHiden,
						okIntervalsCnt), 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
				}
				return true;
			}

			private static XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
			{
				XRPanel panel = new XRPanel();
				panel.WidthF = 650;
				panel.HeightF = 5;
				// Same as the outer AddPanel, but with a gap of 7 instead of 10 between panels.
				panel.LocationF = new PointFloat(0, y += 7);
				report.Detail.Controls.Add(panel);
				yy = 0;
				return panel;
			}
		}

		class SummaryRow
		{
			public SmpMeasNameDB record;
			public List<TupleS<int, int, int>> data;

			public SummaryRow(SmpMeasNameDB record)
			{
				this.record = record;
				data = new List<TupleS<int, int, int>>();
			}

			/// <summary>
			/// A row with no cells counts as all OK.
			/// </summary>
			public bool IsAllOK()
			{
				foreach (TupleS<int, int, int> a in data)
				{
					if (a.Item1 != 0 || a.Item2 != 0 || a.Item3 != 0)
						return false;
				}
				return true;
			}
		}
		#endregion
    }
}
