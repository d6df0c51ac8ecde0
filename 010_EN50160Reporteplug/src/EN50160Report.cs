/*
 * Builds a power-quality report as a DevExpress subreport for a list of measurement records. It
 * judges frequency, voltage, unbalance, harmonics, THD and flicker against compliance limits and
 * tallies voltage events by duration and level. CreateReport first reads event archives into
 * per-interval DISDIP matrices and event lists, then reads weekly compliance statistics; both go
 * into one shared list of IntervalData buckets, keyed by interval end time and merged per record.
 * After sorting that list by time, it lays out an optional summary grid (SummaryData) and then,
 * per interval and record, the detail sections: chart, compliance table, harmonic tables, event
 * tables and the output of the chosen value-list plugins. The settings object is stored in a field
 * before any calculation, since every helper reads it. The ShowNonLic flag is raised per record
 * and cleared by the first section that draws the non-licence overlay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using ENVIS.Model;
using KMB.Types;
using KMB.GUILib.TT.Reports;
using ENVIS.Facade;
using KMB.Structures;
using KMB.Structures.SMP;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using KMB.GUILib;
using System.Reflection;
using EN50160Report.eplug.Resources;

namespace EN50160Report.eplug
{
	/// <summary>
	/// Report plugin that offers a settings page and CreateReport, which returns a subreport
	/// holding all generated output.
	/// </summary>
	[PluginDesc("cs", "EN50160 Report", "Vytvaří protokol dle EN50160")]
	[PluginDesc("EN50160 Report", "Create report with EN50160 evaluation")]
	[PluginDesc("de", "EN50160 Bericht", "Report nach EN 50160 erstellen.")]	
	[PluginID(520)]
	public class EN50160Report : ENVIS.Facade.IReportPlugin
	{
		#region IReportPlugin Members
		/// <summary>
		/// Archive type codes passed to CreateArchiveDescription and GetTypes. Compliance data
		/// comes from the short-average archive unless UsePQMain selects the simple archive; the
		/// events archive feeds the DISDIP matrices and event lists.
		/// </summary>
		private const byte ArchAverageShort = 0;
		private const byte ArchSimple = 4;
		private const byte ArchPQEvents = 5;

		/// <summary>
		/// Created on first access of SettingPanel and then kept, so the values entered on that
		/// page are the ones CreateReport reads later.
		/// </summary>
		private SettingPanel _SettingPanel = null;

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
		/// Starts a new 650-wide panel 10 units below the previous offset in the report's Detail
		/// band. It resets yy to 0 because the controls added afterwards are placed in the panel's
		/// own coordinates, while y keeps the running offset across the whole report.
		/// </summary>
		private XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
		{
			XRPanel panel = new XRPanel();
			panel.WidthF = 650;
			panel.HeightF = 5;
			panel.LocationF = new PointF(0, y += 10);

			report.Detail.Controls.Add(panel);

			yy = 0;

			return panel;

		}

		/// <summary>
		/// Font for the bar-series labels in the compliance chart.
		/// </summary>
		private Font lFnt = new Font("Tahoma", 7);
		/// <summary>
		/// When true, the next chart or table drawn gets the non-licence overlay.
		/// DrawNonLicenceText clears it, so each detail record shows the overlay once.
		/// </summary>
		private bool ShowNonLic = false;

		/// <summary>
		/// Settings of the current CreateReport call, read by every helper that runs after it.
		/// </summary>
		private Setting setting;

		/// <summary>
		/// Collects events and weekly compliance for every record, then builds the report in a
		/// fixed order: limits per record, data collection, sorting the buckets by time, summary
		/// tables, then detail sections. A database transaction is opened lazily on the first
		/// record stored in a universal archive. The finally block commits it, so it also closes
		/// when layout throws or the operation is cancelled midway.
		/// </summary>
		public XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager)
		{
			// The licence is checked once. Without one the report is still produced, only with
			// overlay text on the summary and detail sections.
			bool notLic = !(new VerifyPluginLicense()).isPluginLicensed(this.GetType());
			ShowNonLic = false;

			// Falls back to default settings when the page holds no Setting instance.
			Setting set = this.SettingPanel.setting as Setting;
			if (set == null)
			{
				set = new Setting(null);
			}

			this.setting = set;

			// The start is aligned to the beginning of its interval, so the bucket boundaries
			// computed later fall on interval edges rather than on the raw range start.
			DateTime startTimeL_range = interval.GetStartOfInterval(range.DateMin.ToLocalTime());
			DateTime endTimeL = range.DateMax.ToLocalTime();
			List<IntervalData> Data = new List<IntervalData>();

			// Derived switches: z_PQ means PQ details are drawn, z_calcPQ means weekly statistics
			// are needed for the details or the summary, z_array means event output appears in
			// details, and z_DISDIP means the event archives must be read at all. Example: Details
			// off, Summary on and only ShowSumOver set give z_calcPQ false and z_DISDIP true.
			bool z_detail = set.Details;
			bool z_summary = set.Summary;
			bool z_graph = set.ShowGraph;
			bool z_table = set.ShowTable;
			bool z_PQ = z_detail && (z_graph || z_table);
			bool z_calcPQ = z_PQ || z_summary && set.ShowSumPQ;
			bool z_array = z_detail && (set.ShowDISDIP || set.MaxOver > 0 || set.MaxUnder > 0);
			bool z_DISDIP = z_array || z_summary && (set.ShowSumOver || set.ShowSumUnder);

			UniDataStore store = ds.DataStore;

			int cRec = records.Count;
			// One harmonic-limit array per record, indexed by harmonic order; PreparePlugins reads
			// entries 2 to 25.
			float[][] harmLimits = new float[cRec][];
			// Default per-order limits used when neither custom limits nor a device configuration
			// supply them. Only entries 2 to 25 are read as harmonic limits.
			float[] defLim = new float[]{1,1, 
		0.020F, 0.050F,
		0.010F, 0.060F,
		0.005F, 0.050F,
		0.005F, 0.015F,
		0.005F, 0.035F,
		0.005F, 0.030F,
		0.005F, 0.005F,
		0.005F, 0.020F,
		0.005F, 0.015F,
		0.005F, 0.005F,
		0.005F, 0.015F,
		0.005F, 0.015F};
			// With custom limits, the shared default array itself is overwritten from
			// pqConf.harm_Limit divided by 10000. Entry j goes to index j+1, so harm_Limit[1]
			// lands at index 2, and a stored 600 becomes 0.06. At most 25 entries are copied,
			// filling indices 1 to 25.
			if (setting.UseCustomLimits && setting.pqConf != null)
			{
				ushort[] harms = setting.pqConf.harm_Limit;
				if (harms != null)
				{
					int len = harms.Length;
					if (len > 25) len = 25;
					for (int j = 0; j < len; j++)
					{
						defLim[j + 1] = (float)(harms[j] / 10000.0);
					}
				}

			}
			SmpMeasNameDB rec;
			IList<UniConfig> confs;
			bool transactionStarted = false;
			try
			{
				for (int i = 0; i < cRec; i++)
				{
					rec = records[i];
					// Only records in universal archives have a configuration history. For the
					// others confs stays null, and CalculatePQEvents uses a fixed nominal voltage.
					if (rec.identifyDB.IsUniArch)
					{
						// The transaction starts once, before the first configuration read, and
						// covers the rest of the method.
						if (!transactionStarted)
						{
							transactionStarted = true;
							store.BeginTransactionG(session as DevExpress.Xpo.Session);
						}
						confs = store.GetConfs(rec, range, session as DevExpress.Xpo.Session);
					}
					else
					{
						confs = null;
					}

					float[] lim = null;
					// Without custom limits, harmonic limits come from the PowerQuality section of
					// the last configuration in the range. A fresh 26-entry copy of the defaults
					// is made, so records do not share these edits. Up to 24 HARM values, each
					// divided by 100, go to indices 2 to 25; a first HARM value of 5 becomes 0.05
					// at index 2.
					if (!setting.UseCustomLimits && confs != null && confs.Count > 0)
					{
						UniConfig config = confs[confs.Count - 1];
						UniversalConfigs cf = new UniversalConfigs();
						cf.SetConfigDescription(new ByteArray(config.Description.Data));
						cf.SetConfigData(new ByteArray(config.Data.Data));
						int intIC = cf.GetConfIC("PowerQuality");
						float[] harms = cf.GetValue<float[]>(intIC, "HARM", null);
						if (harms != null && harms.Length > 0)
						{
							lim = new float[26];
							Array.Copy(defLim, lim, 26);
							int len = harms.Length;
							if (len > 24) len = 24;
							for (int j = 0; j < len; j++)
							{
								lim[j + 2] = (float)(harms[j] / 100.0);
							}
						}


					}
					// Records without a usable configuration share the default array.
					if (lim == null)
					{
						lim = defLim;
					}

					harmLimits[i] = lim;


					// Events are read before weekly statistics for each record. IntervalData.Add
					// for the week can then find and fill the RecData already created for that
					// record and bucket instead of appending a second one.
					if (z_DISDIP)
					{
						CalculatePQEvents(rec, Data, startTimeL_range, endTimeL, range, interval, ds, session, confs);
					}

					if (z_calcPQ)
					{
						CalculatePQWeek(rec, Data, startTimeL_range, endTimeL, range, interval, ds, session, confs);
					}
				}

				// Buckets were appended in discovery order per record. They are sorted by end time
				// before layout, and the summary grid relies on that order to place its gap
				// columns.
				DataSort(Data);


				float y = 0;
				// The report is built between BeginUpdate and EndUpdate; both return paths call
				// EndUpdate.
				XtraReport_TT GPEEreport = new XtraReport_TT(false, false);
				GPEEreport.BeginUpdate();

				XRSubreport subRep = new XRSubreport();
				subRep.ReportSource = GPEEreport;

				// newCaption records whether the title label exists. The first shown detail record
				// adds the title when the summary did not.
				bool newCaption = false;
				XRLabel caption = null;
				float yy = 0;

				// Unlicensed summary output gets a single overlay near the top of the report.
				if (notLic && setting.Summary && (setting.ShowSumPQ || setting.ShowSumUnder || setting.ShowSumOver))
				{
					GPEEreport.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 300));
				}

				// First content panel. Later sections replace panel with new ones created by
				// AddPanel.
				XRPanel panel = AddPanel(GPEEreport, ref y, ref yy);

				List<Control> ctrls = null;
				DateRange dateR = null;

				List<ArchProps> props;

				IValueListFunction plugin;
				List<PluginInfo> infos;
				List<IValueListFunction> plugs;

				// Plugins receive a wrapper around opManager that passes cancellation through but
				// drops progress reports.
				OPP opp = new OPP(opManager);

				// Plugin instances and their per-record property lists are prepared once, before
				// the detail loop; plugDic holds an entry for every record.
				Dictionary<SmpMeasNameDB, List<ArchProps>> plugDic = PreparePlugins(records, range, ds, harmLimits, out plugs, out infos);
				int cplug = plugs.Count;

				// The summary grid comes first, right after the title. SummaryData may replace
				// panel and advance y and yy through the ref arguments.
				if (setting.Summary)
				{
					caption = AddTitle(panel, ref newCaption, ref yy);
					if (ShowNonLic)
					{
						GPEEreport.Detail.Controls.Add(Report_UT.CreateNonLicenceText(0, 280));
					}
					SummaryData.AddTablesToReport(Data, records, interval, startTimeL_range,
						endTimeL, GPEEreport, ref panel, ref y,
						ref yy, setting.HideOK, false
						, setting.ShowSumPQ, setting.ShowSumUnder, setting.ShowSumOver);
				}
				// CReation of details
				if (z_detail)
				{
					// Detail sections run in bucket time order and, within each bucket, in the
					// order the records were added.
					foreach (IntervalData d in Data)
					{
						string tStr = null;
						foreach (RecData r in d.data)
						{
							rec = r.rec;
							// Null placeholders from cyclic lists are removed before the emptiness
							// checks below, so Count reflects real events only.
							r.SortEvents(setting.Sort, setting.Selection);
							// When unlicensed, the first drawn section of each record gets the
							// overlay.
							if (notLic)
							{
								ShowNonLic = true;
							}

							bool isZeroArray = r.isZeroDISDIP();
							bool isZeroOVER = r.lstOver == null || r.lstOver.Count == 0;
							bool isZeroUNDER = r.lstUnder == null || r.lstUnder.Count == 0;

							// A record appears only when it has events or weekly statistics. With
							// HideOK, a record that has statistics but no events is shown only
							// when PQ details are drawn and its week is not OK.
							if (!isZeroArray || !isZeroOVER || !isZeroUNDER || r.PQWeek != null)
							{
								if (!setting.HideOK || (z_PQ && (r.PQWeek == null || !r.PQWeek.OK))
									|| (!isZeroArray || !isZeroOVER || !isZeroUNDER)
									)
								{
									if (!newCaption)
									{
										caption = AddTitle(panel, ref newCaption, ref yy);
									}

									// The first shown record of a bucket prints the interval
									// label. The label's end is the bucket end d.time and its
									// start is derived by SubInterval; later records in the same
									// bucket reuse the text. dateR is converted to universal time
									// and is the range passed to the plugins.
									if (tStr == null)
									{
										DateTime xSTL = startTimeL_range;
										interval.SubInterval(d.time, ref xSTL);
										dateR = new DateRange(xSTL, d.time);
										tStr = dateR.InteliString(false);
										dateR = dateR.ToUniversal();
										panel.Controls.Add(Report_UT.CreateLabels(r.rec.MeasurementPath, tStr, ref yy, caption, interval != ReportInterval.AllData));
									}
									else
									{
										panel.Controls.Add(Report_UT.CreateLabels(r.rec.MeasurementPath, tStr, ref yy, caption, false));
									}

									// Each section ends with AddPanel, so the next section starts
									// in a new panel below it.
									if (r.PQWeek != null)
									{
										if (z_graph)
										{
											AddPQWeekGraph(r.PQWeek, panel, ref yy, setting.ShowGraphLegend);
											panel = AddPanel(GPEEreport, ref y, ref yy);
										}
										if (z_table)
										{

											AddPQWeekTable(r.PQWeek, panel, ref yy);
											panel = AddPanel(GPEEreport, ref y, ref yy);

											if (setting.ShowHarmTable)
											{
												AddHarmTable(r.PQWeek.Harm2[0], r.PQWeek.pqSet, panel, ref yy, 1);
												panel = AddPanel(GPEEreport, ref y, ref yy);

												AddHarmTable(r.PQWeek.Harm2[1], r.PQWeek.pqSet, panel, ref yy, 2);
												panel = AddPanel(GPEEreport, ref y, ref yy);

												AddHarmTable(r.PQWeek.Harm2[2], r.PQWeek.pqSet, panel, ref yy, 3);
												// The footnote label is pulled back by 14 and then
												// restored, which places it in the 14-unit gap that
												// AddHarmTable leaves under its table.
												yy -= 14;
												panel.Controls.Add(Report_UT.CreateLabel(String.Format("* {0}({1})", Translation.Limit, String.Format(Translation.OfSamplesInOne1, 95, Translation.Week)), TextAlignment.MiddleLeft, ref yy));
												yy += 14;

												panel = AddPanel(GPEEreport, ref y, ref yy);
											}
										}
									}
									if (z_array)
									{
										// When event output is requested but nothing was recorded,
										// a single 'no events' line replaces the tables.
										if (isZeroArray && isZeroUNDER && isZeroOVER)
										{
											panel.Controls.Add(Report_UT.CreateLabel(Translation.VoltageEvents + ": " + Translation.NoEventsHaveBeenFound, TextAlignment.MiddleCenter, ref yy));

											panel = AddPanel(GPEEreport, ref y, ref yy);
										}
										else
										{
											// The DISDIP matrix is shown only with ShowDISDIP,
											// whereas event lists show whenever they hold entries.
											// A list whose capacity was 0 only counts Total, so it
											// stays empty here.
											if (!isZeroArray && setting.ShowDISDIP)
											{
												AddDISDIPTable(r.table, panel, ref yy);
												panel = AddPanel(GPEEreport, ref y, ref yy);
											}
											if (!isZeroOVER)
											{
												AddEventsTable(r.lstOver, panel, ref yy, Translation.Overvoltage);
												panel = AddPanel(GPEEreport, ref y, ref yy);
											}
											if (!isZeroUNDER)
											{
												AddEventsTable(r.lstUnder, panel, ref yy, Translation.Undervoltage);
												panel = AddPanel(GPEEreport, ref y, ref yy);
											}
										}
									}

									// Each selected plugin renders controls for this record over
									// dateR. Every returned control is converted to a report
									// control and followed by a new panel.
									props = plugDic[rec];
									for (int i = 0; i < cplug; i++)
									{
										plugin = plugs[i];

										ctrls = plugin.Do(rec, dateR, props, ds, null, opp, session, false);
										if (ctrls != null)
										{
											panel.Controls.Add(Report_UT.CreateLabel(infos[i].Name, TextAlignment.MiddleCenter, ref yy));
											foreach (Control ctr in ctrls)
											{
												panel.Controls.Add(Report_UT.GetXRControl(ctr, 650, 315, ref yy));
												panel = AddPanel(GPEEreport, ref y, ref yy);
											}
										}
									}
									// Cancellation is checked after each shown record. On cancel
									// the method returns the partly built report, still closed by
									// EndUpdate.
									if (opManager != null && opManager.isCanceling)
									{
										GPEEreport.EndUpdate();
										return subRep;
									}
								}
							}
						}
					}
				}
				// The last panel created by AddPanel may have stayed empty, and an empty one is
				// removed.
				if (panel.Controls.Count == 0)
				{
					GPEEreport.Detail.Controls.Remove(panel);
				}

				GPEEreport.EndUpdate();

				return subRep;
			}
			finally
			{
				if (transactionStarted)
				{
					store.CommitTransactionG(session as DevExpress.Xpo.Session);
				}
			}

		}

		/// <summary>
		/// Instantiates the value-list plugins chosen in the settings and builds, per record, the
		/// archive description and property list they receive. GrafPlugin is inserted at the front
		/// of the discovered list so it can be chosen like the others. Chosen plugins keep the
		/// order of that list, not the order of setting.plugs. A null or empty selection yields no
		/// plugins, but the property lists are still built.
		/// </summary>
		private Dictionary<SmpMeasNameDB, List<ArchProps>> PreparePlugins(List<SmpMeasNameDB> records, DateRange range
			, IDataSource ds, float[][] harmLimits, out List<IValueListFunction> plugs, out List<PluginInfo> plugsInf)
		{
			plugs = new List<IValueListFunction>();
			plugsInf = new List<PluginInfo>();

			List<PluginInfo> infos = PluginCollection.GetPlugins<IValueListFunction>();
			infos.Insert(0, new PluginInfo(typeof(GrafPlugin)));

			string[] pl = setting.plugs;

			if (pl != null && pl.Length > 0)
			{
				string name;
				foreach (PluginInfo info in infos)
				{
					name = info.Name;
					for (int i = 0; i < pl.Length; i++)
					{
						if (name == pl[i])
						{
							plugs.Add(info.Create() as IValueListFunction);
							plugsInf.Add(info);
							break;
						}
					}
				}
			}

			UniDataStore store = ds.DataStore;
			int cRecords = records.Count;

			Dictionary<SmpMeasNameDB, List<ArchProps>> dic = new Dictionary<SmpMeasNameDB, List<ArchProps>>();

			// With UsePQMain the simple archive and its property names are used. Otherwise the
			// short-average archive is used, and AddProp tries the averaged names before the plain
			// ones.
			if (setting.UsePQMain)
			{
				ArchDescriptionDB arch;
				Type[] types;
				List<PropertyDescEx> lst;
				string unit = "% Limit";
				float[] lim;

				for (int j = 0; j < cRecords; j++)
				{
					arch = ArchDescriptionDB.CreateArchiveDescription(ArchSimple, records[j].identifyDB);
					types = ds.DataStore.GetTypes(records[j], ArchSimple, range);

					lst = new List<PropertyDescEx>();

					// Each AddProp call adds at most one property: the first listed name that the
					// archive types provide, or nothing.
					AddProp(lst, types, store, "Frequency_f_C");
					AddProp(lst, types, store, "U_U1_C");
					AddProp(lst, types, store, "U_U2_C");
					AddProp(lst, types, store, "U_U3_C");
					AddProp(lst, types, store, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C");

					// Harmonic orders 2 to 25 are added per phase with the record's limit for that
					// order and the '% Limit' unit. GetPropertyPerc receives the order's name and
					// the first-order name, and null results are skipped.
					if (setting.ShowHarmTable)
					{
						lim = harmLimits[j];
						PropertyDescEx prp;
						for (int i = 2; i <= 25; i++)
						{
							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U1_h," + i.ToString() + "_C", "Harmonics/Uh_U1_h,1_C" });
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
						for (int i = 2; i <= 25; i++)
						{
							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U2_h," + i.ToString() + "_C", "Harmonics/Uh_U2_h,1_C" });
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
						for (int i = 2; i <= 25; i++)
						{
							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U3_h," + i.ToString() + "_C", "Harmonics/Uh_U3_h,1_C" });
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
					}

					AddProp(lst, types, store, "Harmonics/THDU_THDU1_C");
					AddProp(lst, types, store, "Harmonics/THDU_THDU2_C");
					AddProp(lst, types, store, "Harmonics/THDU_THDU3_C");
					AddProp(lst, types, store, "Flicker_Plt1_C");
					AddProp(lst, types, store, "Flicker_Plt2_C");
					AddProp(lst, types, store, "Flicker_Plt3_C");

					List<ArchProps> lstDesc = new List<ArchProps>();
					lstDesc.Add(new ArchProps(arch, lst));

					// A record listed twice makes Dictionary.Add throw.
					dic.Add(records[j], lstDesc);
				}
			}
			else
			{
				ArchDescriptionDB arch;
				Type[] types;
				List<PropertyDescEx> lst;
				string unit = "% Limit";
				float[] lim;

				for (int j = 0; j < cRecords; j++)
				{
					arch = ArchDescriptionDB.CreateArchiveDescription(ArchAverageShort, records[j].identifyDB);
					types = ds.DataStore.GetTypes(records[j], ArchAverageShort, range);

					lst = new List<PropertyDescEx>();

					AddProp(lst, types, store, "f_avg_f10s_C", "f_avg_f_C", "f_f10s_C", "f_f_C");
					AddProp(lst, types, store, "U_avg_U1_C", "U_U1_C");
					AddProp(lst, types, store, "U_avg_U2_C", "U_U2_C");
					AddProp(lst, types, store, "U_avg_U3_C", "U_U3_C");
					AddProp(lst, types, store, "Symmetrical Components_u2_C", "Symmetrical components_UnbU_C");

					if (setting.ShowHarmTable)
					{
						lim = harmLimits[j];
						PropertyDescEx prp;
						for (int i = 2; i <= 25; i++)
						{

							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U1_h," + i.ToString() + "_C",
									"Harmonics/Uh_U1_h,1_C" }
								);
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
						for (int i = 2; i <= 25; i++)
						{

							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U2_h," + i.ToString() + "_C",
									"Harmonics/Uh_U2_h,1_C" }
								);
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
						for (int i = 2; i <= 25; i++)
						{

							prp = ds.DataStore.GetPropertyPerc(types, unit, lim[i],
								new String[] { "Harmonics/Uh_U3_h," + i.ToString() + "_C",
									"Harmonics/Uh_U3_h,1_C" }
								);
							if (prp != null)
							{
								lst.Add(prp);
							}
						}
					}

					AddProp(lst, types, store, "Harmonics/THDU_avg_THDU1_C", "Harmonics/THDU_THDU1_C", "THD_THDU1_C");
					AddProp(lst, types, store, "Harmonics/THDU_avg_THDU2_C", "Harmonics/THDU_THDU2_C", "THD_THDU2_C");
					AddProp(lst, types, store, "Harmonics/THDU_avg_THDU3_C", "Harmonics/THDU_THDU3_C", "THD_THDU3_C");
					AddProp(lst, types, store, "Flicker_Plt_Plt1_C");
					AddProp(lst, types, store, "Flicker_Plt_Plt2_C");
					AddProp(lst, types, store, "Flicker_Plt_Plt3_C");

					List<ArchProps> lstDesc = new List<ArchProps>();
					lstDesc.Add(new ArchProps(arch, lst));

					dic.Add(records[j], lstDesc);
				}
			}

			return dic;
		}

		/// <summary>
		/// Adds the first property found among the given names, in order, and stops there. When no
		/// name matches, nothing is added.
		/// </summary>
		private void AddProp(List<PropertyDescEx> prps, Type[] t, UniDataStore ds, params String[] names)
		{
			PropertyDescEx prp;
			foreach (string name in names)
			{
				prp = ds.GetProperty(name, t);
				if (prp != null)
				{
					prps.Add(prp);
					break;
				}
			}
		}

		/// <summary>
		/// Adds the report title label, registers it as a top-level bookmark and sets isCaption, so
		/// callers add it only once.
		/// </summary>
		private XRLabel AddTitle(XRPanel panel, ref bool isCaption, ref float yy)
		{
			isCaption = true;

			XRLabel caption = Report_UT.CreateLabel(Translation.PowerQualityEvaluation, TextAlignment.MiddleCenter, ref yy);
			caption.Bookmark = caption.Text;
			caption.BookmarkParent = null;
			panel.Controls.Add(caption);

			return caption;
		}


		/// <summary>
		/// Orders the buckets by interval end time, ascending.
		/// </summary>
		private void DataSort(List<IntervalData> Data)
		{

			Data.Sort(delegate(IntervalData a, IntervalData b)
			{
				return a.time.CompareTo(b.time);
			});

		}

		/// <summary>
		/// Draws a framed legend centred under the chart: a header, a multiline explanation, and a
		/// small bitmap with a red limit line and green, red and blue swatches. Four text lines sit
		/// at 16-unit steps level with those marks. The blue matches the colour
		/// chart_CustomDrawSeriesPoint uses for missing values. y grows by the legend height.
		/// </summary>
		private void AddPQWeekGraphLegend(XRPanel panel, ref float y)
		{
			float hMax = 470;

			XRPanel legend = new XRPanel();
			legend.SizeF = new SizeF(hMax, 100);
			legend.LocationF = new PointF((650 - hMax) / 2, y);
			legend.Borders = BorderSide.All;

			XRLabel leg = Report_UT.CreateLabel(Translation.Legend, 5, 5, 55, TextAlignment.TopLeft, Report_UT.font8B);
			leg.Borders = BorderSide.None;
			legend.Controls.Add(leg);

			leg = Report_UT.CreateLabel(Translation.EachColumnRepresentsOfAllSamplesWhichValuesAreInsideOfTheComplianceLimit, 60, 5, hMax - 60, TextAlignment.TopLeft, Report_UT.font8);
			leg.Multiline = true;
			leg.Borders = BorderSide.None;
			legend.Controls.Add(leg);

			XRCompressedPictureBox pictureBox;
			System.Drawing.Image img;
			// The bitmap is handed to XRCompressedPictureBox inside the using block, before the
			// bitmap is disposed.
			using (img = new Bitmap(25, 58))
			{

				Graphics g = Graphics.FromImage(img);
				g.Clear(Color.White);

				g.DrawLine(Pens.Red, 0, 5, 25, 5);

				g.FillRectangle(new SolidBrush(Color.Green), 0, 16, 24, 9);
				g.DrawRectangle(Pens.Black, 0, 16, 24, 9);

				g.FillRectangle(new SolidBrush(Color.Red), 0, 32, 24, 9);
				g.DrawRectangle(Pens.Black, 0, 32, 24, 9);

				g.FillRectangle(new SolidBrush(Color.FromArgb(50, 50, 255)), 0, 48, 24, 9);
				g.DrawRectangle(Pens.Black, 0, 48, 24, 9);
				g.Dispose();

				pictureBox = new XRCompressedPictureBox(img);

				pictureBox.LocationFloat = new DevExpress.Utils.PointFloat(60, 30);
				pictureBox.SizeF = new SizeF(img.Width, img.Height);
			}

			pictureBox.Borders = BorderSide.None;

			legend.Controls.Add(pictureBox);

			DrawLegendTxt(legend, Translation.OfTimeForComplianceForSingleParameters, 90, 30);
			DrawLegendTxt(legend, Translation.CompliantParameter, 90, 46);
			DrawLegendTxt(legend, Translation.NonCompliantParameter, 90, 62);
			DrawLegendTxt(legend, Translation.MissingParameter, 90, 78);

			y += legend.HeightF;

			panel.Controls.Add(legend);

		}

		/// <summary>
		/// Places a one-line label that starts at x, one unit above y, and reaches the parent's
		/// right edge.
		/// </summary>
		private void DrawLegendTxt(XRControl parent, String text, float x, float y)
		{
			XRLabel up = Report_UT.CreateLabel(text, x, y - 1, parent.WidthF - x, TextAlignment.TopLeft, Report_UT.font8);
			up.HeightF = 16;
			up.Borders = BorderSide.None;
			parent.Controls.Add(up);
		}


		/// <summary>
		/// Fills the drawn bounds with a red-on-white diamond hatch.
		/// </summary>
		private void l_Draw(object sender, DevExpress.XtraReports.UI.DrawEventArgs e)
		{
			//Set background style
			HatchBrush backBrush = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Red, Color.White);
			//Fill background
			e.UniGraphics.FillRectangle(backBrush, e.Bounds);
		}

		/// <summary>
		/// Builds a bar chart of compliance rates with the y axis from 0 to 100.5. Series order
		/// matters: 0 is a zero-valued point series that fixes the categories, 1 holds single-value
		/// parameters, 2 to 4 hold phases U1 to U3, and 5 holds the red limit marks. AddPoint,
		/// AddPoint3 and chart_CustomDrawSeriesPoint address series by these indices, so adding or
		/// reordering series breaks them.
		/// </summary>
		private void AddPQWeekGraph(TWeekStatus PQWeek, XRPanel panel, ref float yy, bool showLegend)
		{
			if (PQWeek == null)
			{
				return;
			}

			DevExpress.XtraReports.UI.XRChart chart = new DevExpress.XtraReports.UI.XRChart();
			chart.LocationF = new PointF(0, yy);
			chart.SizeF = new SizeF(650, 250);


			chart.Legend.Visible = false;


			DevExpress.XtraCharts.Series orderSrs = new DevExpress.XtraCharts.Series("Order", DevExpress.XtraCharts.ViewType.Point);
			orderSrs.Label.Visible = false;
			chart.Series.Add(orderSrs);

			DevExpress.XtraCharts.Series serSrs = AddBarSeries("Ux", chart);
			serSrs.Label.Visible = false;
			AddBarSeries("U1", chart);
			AddBarSeries("U2", chart);
			AddBarSeries("U3", chart);

			DevExpress.XtraCharts.Series perLim = new DevExpress.XtraCharts.Series("Compliance Limits", DevExpress.XtraCharts.ViewType.Stock);
			perLim.Label.Visible = false;
			DevExpress.XtraCharts.StockSeriesView dv = (perLim.View as DevExpress.XtraCharts.StockSeriesView);
			dv.Color = Color.Red;
			dv.LevelLineLength = 0.5;
			dv.ReductionOptions.Visible = false;
			dv.LineThickness = 1;
			chart.Series.Add(perLim);

			// The upper bound of 100.5 leaves room for full-height bars and the mark at 100.
			DevExpress.XtraCharts.XYDiagram diag = chart.Diagram as DevExpress.XtraCharts.XYDiagram;
			diag.AxisY.Range.SetMinMaxValues(0, 100.5);
			diag.AxisY.MinorCount = 1;

			chart.CustomDrawSeriesPoint += new DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler(chart_CustomDrawSeriesPoint);

			// Each category gets its limit mark, 100, 99.5 or 95, and bars below their mark are
			// drawn red.
			AddPoint(chart, Translation.Frequency + " 1", 100f, PQWeek.f_vzdy);
			AddPoint(chart, Translation.Frequency + " 2", 99.5f, PQWeek.f_vetsinou);
			AddPoint3(chart, Translation.Voltage + " 1", 95, PQWeek.U_vetsinou);
			AddPoint3(chart, Translation.Voltage + " 2", 100f, PQWeek.U_vzdy);
			AddPoint(chart, Translation.Unbalance, 95, PQWeek.UNB_vetsinou);

			AddPoint3(chart, Translation.HarmonicVoltage, 95, PQWeek.Harm);
			AddPoint3(chart, Translation.THD, 95, PQWeek.THD);
			AddPoint3(chart, Translation.PLT, 95, PQWeek.flicker);

			// The overlay is sized to the chart and placed at the chart's top.
			if (ShowNonLic)
			{
				DrawNonLicenceText(panel, yy, chart);
			}


			yy += chart.HeightF;
			panel.Controls.Add(chart);

			if (showLegend)
			{
				AddPQWeekGraphLegend(panel, ref yy);
			}
			yy += 10;
		}

		/// <summary>
		/// Adds one category for a parameter with a single value: a zero point in series 0, the
		/// value in series 1, and a stock point in series 5 whose four values all equal the limit,
		/// so it draws as one horizontal mark.
		/// </summary>
		private void AddPoint(DevExpress.XtraReports.UI.XRChart chart, String Name
			, float limit, float val)
		{
			chart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { 0 }));

			chart.Series[1].Points.Add(GetGraphPoint(Name, val));

			chart.Series[5].Points.Add(new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { limit, limit, limit, limit }));
		}

		/// <summary>
		/// Same as AddPoint for per-phase values. val must hold at least three entries, one each
		/// for series 2, 3 and 4.
		/// </summary>
		private void AddPoint3(DevExpress.XtraReports.UI.XRChart chart, String Name, float limit
			, float[] val)
		{
			chart.Series[0].Points.Add(new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { 0 }));

			chart.Series[2].Points.Add(GetGraphPoint(Name, val[0]));
			chart.Series[3].Points.Add(GetGraphPoint(Name, val[1]));
			chart.Series[4].Points.Add(GetGraphPoint(Name, val[2]));

			chart.Series[5].Points.Add(new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { limit, limit, limit, limit }));
		}

		/// <summary>
		/// NaN, infinite or extreme values become a full-height bar of 100 with a Tag set, which
		/// the draw handler paints blue. Valid values are plotted as they are and carry no Tag.
		/// </summary>
		private DevExpress.XtraCharts.SeriesPoint GetGraphPoint(String Name, float val)
		{
			if (KMBConvert.IsNaNInfinityOrMaxMin(val))
			{
				DevExpress.XtraCharts.SeriesPoint p = new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { 100.0 });
				p.Tag = false;
				return p;
			}
			else
			{
				return new DevExpress.XtraCharts.SeriesPoint(Name, new Double[] { val });
			}
		}

		/// <summary>
		/// Creates a solid green bar series with black borders; its labels sit at the bar bottom
		/// and show the series name, which is prefixed with a space.
		/// </summary>
		private DevExpress.XtraCharts.Series AddBarSeries(String Name, DevExpress.XtraReports.UI.XRChart chart)
		{
			DevExpress.XtraCharts.Series serSrs = new DevExpress.XtraCharts.Series(" " + Name, DevExpress.XtraCharts.ViewType.Bar);
			serSrs.PointOptions.PointView = DevExpress.XtraCharts.PointView.SeriesName;
			DevExpress.XtraCharts.BarSeriesView s = (serSrs.View as DevExpress.XtraCharts.BarSeriesView);
			s.Color = Color.Green;

			s.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
			s.Border.Color = Color.Black;

			DevExpress.XtraCharts.SideBySideBarSeriesLabel serLab = serSrs.Label as DevExpress.XtraCharts.SideBySideBarSeriesLabel;
			serLab.Font = lFnt;
			serLab.TextColor = Color.Black;
			serLab.Border.Visible = false;
			serLab.BackColor = Color.Transparent;
			serLab.Indent = 0;
			serLab.Position = DevExpress.XtraCharts.BarSeriesLabelPosition.BottomInside;

			chart.Series.Add(serSrs);
			return serSrs;
		}


		/// <summary>
		/// Colours the bars at draw time. Points of the limit and category series are left alone,
		/// and tagged points turn blue. Every other point turns red when it is below the limit mark
		/// that has the same category argument, and a category with no mark uses 100. Example:
		/// unbalance at 94.2 against a mark of 95 is drawn red, while at 95 it stays green.
		/// </summary>
		private void chart_CustomDrawSeriesPoint(object sender, DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs e)
		{

			DevExpress.XtraReports.UI.XRChart chart = sender as DevExpress.XtraReports.UI.XRChart;
			if (chart == null)
			{
				return;
			}

			DevExpress.XtraCharts.Series limitsSeries = chart.Series[5];
			if(e.Series == limitsSeries || e.Series == chart.Series[0])
			{
				return;
			}

			double val = e.SeriesPoint.Values[0];
			if (e.SeriesPoint.Tag != null)
			{
				e.SeriesDrawOptions.Color = Color.FromArgb(50, 50, 255);
				return;
			}

			String str = e.SeriesPoint.Argument;
			double limit = 100;
			foreach (DevExpress.XtraCharts.SeriesPoint p in limitsSeries.Points)
			{
				if (p.Argument == str)
				{
					limit = p.Values[0];
					break;
				}
			}

			if (val < limit)
			{
				e.SeriesDrawOptions.Color = Color.Red;
			}
		}

		/// <summary>
		/// Builds the 9-row, 5-column compliance table: a header, two frequency rows, two voltage
		/// rows, unbalance, harmonics, THD and flicker. Limit texts come from the week's merged
		/// pqSet, so any limit that differed between configurations prints as '???'. The row
		/// indices passed to SetRow and SetRow3 must match this layout.
		/// </summary>
		private void AddPQWeekTable(TWeekStatus PQWeek, XRPanel panel, ref float y)
		{
			if (PQWeek == null)
			{
				return;
			}

			Report_UT table = new Report_UT(9, 5, 650, true, 1, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			table.Table.LocationF = new PointF(0, y);

			table.SetColumnWeight(0, 372);
			table.SetColumnWeight(1, 175);
			table.SetColumnWeight(2, 466);
			table.SetColumnWeight(3, 200);
			table.SetColumnWeight(4, 173);

			table.Table.Rows[0].Cells[0].Borders = BorderSide.Right | BorderSide.Bottom;
			table.Table.Rows[0].Cells[0].BorderWidth = 2;
			table.Table.Rows[0].Cells[0].BackColor = Color.Transparent;

			table.SetText(0, "", Translation.MeasuredSamples, Translation.ComplianceCondition, Translation.ComplianceRate, Translation.Complies);

			SmpPqSettings set = PQWeek.pqSet;

			float Nom = set.NomF;

			SetRow(table, 1, Translation.Frequency + " 1", PQWeek.f_count, String.Format("{0}Hz < f < {1}Hz", LimStrF(set.f_allLowBand, Nom), LimStrF(set.f_allHighBand, Nom)), 100f, PQWeek.f_vzdy);
			SetRow(table, 2, Translation.Frequency + " 2", PQWeek.f_count, String.Format("{0}Hz < f < {1}Hz", LimStrF(set.f_mostLowBand, Nom), LimStrF(set.f_mostHighBand, Nom)), 99.5f, PQWeek.f_vetsinou);

			SetRow3P(table, 3, Translation.Voltage + " 1", PQWeek.PocetMereni, String.Format("{0}% < Un < {1}%", LimStr(set.U_mostLowBand), LimStr(set.U_mostHighBand)), 95, PQWeek.U_vetsinou);
			SetRow3P(table, 4, Translation.Voltage + " 2", PQWeek.PocetMereni, String.Format("{0}% < Un < {1}%", LimStr(set.U_allLowBand), LimStr(set.U_allHighBand)), 100f, PQWeek.U_vzdy);
			SetRow(table, 5, Translation.Unbalance, PQWeek.PocetMereni, String.Format("unb < {0}%", LimStr(set.UNB_U_mostLimit)), 95, PQWeek.UNB_vetsinou);
			SetRow3(table, 6, Translation.HarmonicVoltage, PQWeek.PocetMereni, String.Format(Translation.SeeTables0, Translation.IndividualHarmonicLimits), 95, PQWeek.Harm);
			SetRow3P(table, 7, Translation.THD, PQWeek.PocetMereni, String.Format("THD < {0}%", LimStr(set.THDU_Limit)), 95, PQWeek.THD);
			SetRow3P(table, 8, Translation.PLT, PQWeek.PocetMereni, String.Format("PLT < {0}", LimStr(set.Plt_mostLimit)), 95, PQWeek.flicker);


			if (ShowNonLic)
			{
				// The overlay uses a fixed height of 370 from the top of the table.
				DrawNonLicenceText(panel, y, 370);
			}

			y += table.Table.HeightF + 5;
			panel.Controls.Add(table.Table);
		}

		/// <summary>
		/// Divides a stored limit by 100, so 1000 gives '10'. ushort.MaxValue, the mark GetSumSet
		/// sets for conflicting limits, gives '???'.
		/// </summary>
		private string LimStr(ushort val)
		{
			if (val == ushort.MaxValue)
			{
				return "???";
			}
			return (val / 100.0f).ToString();
		}
		/// <summary>
		/// Multiplies a stored band by NomF and divides by 10000, so 9950 with NomF 50 gives 49.75.
		/// A conflicting limit, or a NomF set to negative infinity by GetSumSet, gives '???'.
		/// </summary>
		private string LimStrF(ushort val, float dFreq)
		{
			if (val == ushort.MaxValue || dFreq == float.NegativeInfinity)
			{
				return "???";
			}
			return (val * dFreq / 10000.0f).ToString();
		}

		/// <summary>
		/// Per-phase row whose condition cell starts with the share-of-samples line for climit,
		/// followed by the given condition text.
		/// </summary>
		private void SetRow3P(Report_UT table, int row, String ParName, int cnt, string cc, float climit, params float[] val)
		{
			SetRow3(table, row, ParName, cnt, String.Format(Translation.OfSamplesInOne1, climit, Translation.Week) + "\r\n" + cc, climit, val);
		}

		/// <summary>
		/// Fills a row for three phases. The first cell is split into the parameter name and a
		/// three-line phase list, and the sample-count, rate and verdict cells are split into three
		/// lines each. A phase complies when its rate is at least climit; a NaN rate fails that
		/// test and shows '- - -' in red with 'No'.
		/// </summary>
		private void SetRow3(Report_UT table, int row, String ParName, int cnt, string cc, float climit, params float[] val)
		{
			table.SetText(row, "", cnt.ToString(), cc, "", "");
			table.Table.Rows[row].Cells[2].Multiline = true;

			XRTable tab = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1);

			tab.Rows[0].Cells[0].Text = ParName;
			tab.Rows[0].Cells[0].Font = Report_UT.font;
			tab.Rows[0].Cells[0].Weight = 223;
			tab.Rows[0].Cells[1].Weight = 149;

			XRTable tab1 = Report_UT.AddInnerTable(tab, 0, 1, 3, 1, 1);
			XRTable tab2 = Report_UT.AddInnerTable(table.Table, row, 1, 3, 1, 1);
			XRTable tab3 = Report_UT.AddInnerTable(table.Table, row, 3, 3, 1, 1);
			XRTable tab4 = Report_UT.AddInnerTable(table.Table, row, 4, 3, 1, 1);

			string[] ff = new string[] {String.Format(Translation.Phase0, 1),String.Format(Translation.Phase0, 2)
			,String.Format(Translation.Phase0, 3) };

			bool v;
			for (int i = 0; i < 3; i++)
			{
				v = val[i] >= climit;
				tab1.Rows[i].Cells[0].Text = ff[i];
				tab2.Rows[i].Cells[0].Text = cnt.ToString();

				tab3.Rows[i].Cells[0].Text = valToStr(val[i]);
				tab4.Rows[i].Cells[0].Text = v ? Translation.Yes : Translation.No;
				tab3.Rows[i].Cells[0].ForeColor = v ? Color.Green : Color.Red;
				tab4.Rows[i].Cells[0].ForeColor = v ? Color.Green : Color.Red;
			}
		}

		/// <summary>
		/// Single-value row. The verdict is val &gt;= climit, and the rate and verdict cells take
		/// the same colour. The first cell gets an inner table with the parameter name beside an
		/// empty part, using the same weights as three-phase rows.
		/// </summary>
		private void SetRow(Report_UT table, int row, String ParName, int cnt, string cc, float climit, float val)
		{
			bool isGreen = val >= climit;
			table.SetText(row, "", cnt.ToString(), String.Format(Translation.OfSamplesInOne1, climit, Translation.Week) + "\r\n" + cc, valToStr(val), isGreen ? Translation.Yes : Translation.No);
			table.Table.Rows[row].Cells[2].Multiline = true;
			table.Table.Rows[row].Cells[2].Padding = new PaddingInfo(0, 0, 0, 0);
			table.Table.Rows[row].Cells[3].ForeColor = isGreen ? Color.Green : Color.Red;
			table.Table.Rows[row].Cells[4].ForeColor = isGreen ? Color.Green : Color.Red;

			XRTable tab = Report_UT.AddInnerTable(table.Table, row, 0, 1, 2, 1, 34);

			tab.Rows[0].Cells[0].Text = ParName;
			tab.Rows[0].Cells[0].Font = Report_UT.font;
			tab.Rows[0].Cells[0].Weight = 223;
			tab.Rows[0].Cells[1].Weight = 149;
		}

		/// <summary>
		/// Truncates rather than rounds to two decimals, so 99.456 becomes '99.45'. NaN, infinite
		/// or extreme values print as '- - -'.
		/// </summary>
		private string valToStr(float val)
		{
			if (!KMBConvert.IsNaNInfinityOrMaxMin(val))
			{
				return ((int)(val * 100) / 100.0f).ToString("0.00");
			}
			return "- - -";
		}

		/// <summary>
		/// Formats like valToStr and colours the cell green at or above the limit. It colours red
		/// below the limit or when the value is invalid.
		/// </summary>
		private void setCellVal(XRTableCell cell, float val, float limit)
		{
			if (KMBConvert.IsNaNInfinityOrMaxMin(val))
			{
				cell.Text = "- - -";
				cell.ForeColor = Color.Red;
			}
			else
			{
				cell.Text = ((int)(val * 100) / 100.0f).ToString("0.00");
				cell.ForeColor = val >= limit ? Color.Green : Color.Red;
			}
		}

		/// <summary>
		/// Draws one phase's harmonic table: a title, a header with even harmonics and with odd
		/// harmonics split into non-multiples and multiples of 3, then three sub-tables of orders.
		/// Limits come from the merged settings and rates from cRate, both indexed by order minus
		/// one. y ends 14 below the table, space the caller uses for the footnote.
		/// </summary>
		private void AddHarmTable(float[] cRate, SmpPqSettings setting, XRPanel panel, ref float y, int phase)
		{
			XRLabel harmL = Report_UT.CreateLabel(Translation.IndividualHarmonicLimits + string.Format(" " + Translation.Phase0, phase), 0, y, 650, TextAlignment.MiddleCenter
				, Report_UT.font, ref y);
			panel.Controls.Add(harmL);

			Report_UT harmT = new Report_UT(3, 3, 650, true, 1, Report_UT.HeaderColor, TextAlignment.MiddleCenter, 2, 2);
			harmT.Table.LocationF = new PointF(0, y);

			harmT.MergeCells(0, 0, 1);
			harmT.SetText(0, "", Translation.EvenHarmonics);
			XRTable innerTable = Report_UT.AddInnerTable(harmT.Table, 0, 0, 2, 2, 2);
			innerTable.Rows[0].Cells.RemoveAt(1);
			innerTable.Rows[0].Cells[0].Text = Translation.OddHarmonics;
			innerTable.Rows[1].Cells[0].Text = Translation.NotMultiplesOf3;
			innerTable.Rows[1].Cells[1].Text = Translation.MultiplesOf3;

			ushort[] HarmLimit = setting.harm_Limit;

			// Column 0 lists odd orders not divisible by 3, column 1 odd multiples of 3 and column
			// 2 even orders. Each column gets 8 rows except column 1, which gets 4 and a bottom
			// border on its last row.
			AddHarmSubTable(harmT, cRate, HarmLimit, 0, 8, 5, 7, 11, 13, 17, 19, 23, 25);

			innerTable = AddHarmSubTable(harmT, cRate, HarmLimit, 1, 4, 3, 9, 15, 21);
			foreach (XRTableCell c in innerTable.Rows[3].Cells)
			{
				c.Borders |= BorderSide.Bottom;
			}

			AddHarmSubTable(harmT, cRate, HarmLimit, 2, 8, 2, 4, 6, 8, 10, 12, 14, 16);

			y += harmT.Table.HeightF + 14;

			panel.Controls.Add(harmT.Table);
		}

		/// <summary>
		/// Adds a header sub-table (order, limit, compliance rate) in row 1 and a data sub-table
		/// with the given row count in row 2 of the chosen column. For order 5 the limit is
		/// harmLimit[4]: 600 shows as '6.0 %' and ushort.MaxValue as '???'. Rates below 95, and
		/// missing rates, appear red. The number of listed orders must not exceed rows; leftover
		/// rows get blank text.
		/// </summary>
		private XRTable AddHarmSubTable(Report_UT table, float[] harm, ushort[] harmLimit, int cell, int rows, params int[] index)
		{
			XRTable innerTable = Report_UT.AddInnerTable(table.Table, 1, cell, 1, 3, 1, 25f, 0.4f);
			innerTable.Rows[0].Cells[0].Text = "H #";
			innerTable.Rows[0].Cells[0].Font = Report_UT.font;
			innerTable.Rows[0].Cells[1].Text = Translation.Limit + " *";
			innerTable.Rows[0].Cells[1].Font = Report_UT.font;
			innerTable.Rows[0].Cells[2].Text = Translation.ComplianceRate;
			innerTable.Rows[0].Cells[2].Font = Report_UT.font;

			innerTable = Report_UT.AddInnerTable(table.Table, 2, cell, rows, 3, 1, 25f, 0.4f);

			int dd = index.Length;
			for (int i = 0; i < dd; i++)
			{
				innerTable.Rows[i].Cells[0].Text = index[i].ToString();
				int harmIndex = index[i] - 1;
				ushort lim = harmLimit[index[i] - 1];
				innerTable.Rows[i].Cells[1].Text = lim == ushort.MaxValue ? "???" : (lim / 100.0f).ToString("0.0#") + " %";

				if (harm == null || harm.Length <= harmIndex)
				{
					innerTable.Rows[i].Cells[2].Text = "- - -";
					innerTable.Rows[i].Cells[2].ForeColor = Color.Red;
				}
				else
				{
					setCellVal(innerTable.Rows[i].Cells[2], harm[harmIndex], 95);
				}
			}
			for (int i = dd; i < rows; i++)
			{
				innerTable.Rows[i].Cells[0].Text = " ";
			}
			return innerTable;
		}

		/// <summary>
		/// Renders the 9-by-10 event matrix as a 13-row table: duration headers, an overvoltage
		/// caption, five overvoltage level rows, an undervoltage caption and five undervoltage
		/// level rows. Matrix rows 0 to 4 feed the overvoltage block and rows 5 to 9 the
		/// undervoltage block, matching the level rows CalculatePQEvents assigns.
		/// </summary>
		private void AddDISDIPTable(UInt32[,] data, XRPanel panel, ref float y)
		{
			panel.Controls.Add(Report_UT.CreateLabel(Translation.VoltageEventsInDISDIPTable, TextAlignment.MiddleCenter, ref y));

			Report_UT table = new Report_UT(13, 10, 1.19f);
			table.Table.LocationF = new PointF(0, y);

			for (int i = 0; i < 13; i++)
			{
				table.Table.Rows[i].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
			}

			// Duration headers match the bounds in GetDurationColumn, one column per bound.
			table.SetText(0, "",
		"10ms≤t <100ms",
		"100ms≤t <200ms",
		"200ms≤t <500ms",
		"500ms≤t <1s",
		"1s≤t<3s",
		"3s≤t<20s",
		"20s≤t <1min",
		"1min≤t <3min",
		"t≥3min");
			table.Table.Rows[0].Cells[0].Borders = BorderSide.Bottom;
			table.Table.Rows[0].Cells[0].BorderWidth = 1;
			table.Table.Rows[0].Cells[0].BackColor = Color.Transparent;

			table.MergeCells(1, 0, 9);
			table.SetText(1, Translation.Overvoltage);
			table.Table.Rows[1].Cells[0].TextAlignment = TextAlignment.MiddleCenter;
			SetTable(table, data, 2, 0, "U>200",
				"160<U≤200",
				"140<U≤160",
				"120<U≤140",
				"115<U≤120");

			table.MergeCells(7, 0, 9);
			table.SetText(7, Translation.Undervoltage);
			table.Table.Rows[7].Cells[0].TextAlignment = TextAlignment.MiddleCenter;

			SetTable(table, data, 8, 5, "85≤U<90",
				"70≤U<85",
				"40≤U<70",
				"5≤U<40",
				"U<5"
				);

			if (ShowNonLic)
			{
				DrawNonLicenceText(panel, y, table.Table);
			}

			y += table.Table.HeightF + 5;

			panel.Controls.Add(table.Table);
		}

		/// <summary>
		/// Lists the kept events in their current order, one table row each. When more events were
		/// counted than kept, the caption states how many are shown out of the total. The 'last'
		/// wording is used when Selection is 1, where cyclic lists keep the latest events;
		/// otherwise the 'worst' wording is used.
		/// </summary>
		private void AddEventsTable(SortedList<EventRow> list, XRPanel panel, ref float y, string caption)
		{
			if (list.Total > list.Count)
			{
				string countFormat = Translation.WorstOutOf1;
				if (setting.Selection == 1)
				{
					countFormat = Translation.LastOutOf1;
				}
				caption = caption + " (" + String.Format(countFormat, list.Count, list.Total) + ")";
			}

			panel.Controls.Add(Report_UT.CreateLabel(caption, TextAlignment.MiddleCenter, ref y));

			int cList = list.Count;
			Report_UT table = new Report_UT(cList + 1, 5);
			table.Table.LocationF = new PointF(0, y);

			XRTableRowCollection row = table.Table.Rows;
			table.SetText(0, Translation.StartOfEvent, Translation.Duration, Translation.Phase, Translation.Type, Translation.Maximum);
			for (int i = 0; i < cList; i++)
			{
				list[i].WriteToXR(row[i + 1]);
			}

			if (ShowNonLic)
			{
				DrawNonLicenceText(panel, y, table.Table);
			}

			y += table.Table.HeightF + 5;

			panel.Controls.Add(table.Table);

		}

		/// <summary>
		/// Writes a block of level rows, where column j+1 of row i shows data[j, i+startData]. j is
		/// incremented while reading, so the same j then addresses the next cell and skips label
		/// cell 0. A zero count shows setting.ZeroValue in green; any other count shows the number
		/// in red.
		/// </summary>
		private void SetTable(Report_UT table, UInt32[,] data, int startRow, int startData, params string[] str)
		{
			int cRows = str.Length;
			int cData = data.GetLength(0);
			for (int i = 0; i < cRows; i++)
			{
				int row = i + startRow;
				table.Table.Rows[row].Cells[0].Text = str[i];

				for (int j = 0; j < cData; )
				{
					UInt32 val = data[j++, i + startData];
					XRTableCell cell = table.Table.Rows[row].Cells[j];
					cell.TextAlignment = TextAlignment.MiddleCenter;

					if (val == 0)
					{
						cell.Text = setting.ZeroValue;
						cell.ForeColor = Color.Green;
					}
					else
					{
						cell.Text = val.ToString();
						cell.ForeColor = Color.Red;
						cell.Font = Report_UT.font;
					}
				}
			}
		}

		/// <summary>
		/// Adds the overlay at y with the parent's height and clears ShowNonLic, so later sections
		/// of the same record draw none.
		/// </summary>
		private void DrawNonLicenceText(XRControl panel, float y, XRControl parent)
		{
			panel.Controls.Add(Report_UT.CreateNonLicenceText(y, parent.HeightF));
			ShowNonLic = false;
		}

		private void DrawNonLicenceText(XRControl panel, float y, float Height)
		{
			panel.Controls.Add(Report_UT.CreateNonLicenceText(y, Height));
			ShowNonLic = false;
		}

		/// <summary>
		/// Maps a duration in ticks of 100 ns to a DISDIP column; the bounds are 100 ms, 200 ms,
		/// 500 ms, 1 s, 3 s, 20 s, 1 min and 3 min. Example: 250 ms is 2,500,000 ticks, not below
		/// 2,000,000 but below 5,000,000, so it goes to column 2. Callers pass only durations of at
		/// least 10 ms.
		/// </summary>
		private int GetDurationColumn(long duration)
		{
			if (duration < 1000000) return 0;
			if (duration < 2000000) return 1;
			if (duration < 5000000) return 2;
			if (duration < 10000000) return 3;
			if (duration < 30000000) return 4;
			if (duration < 200000000) return 5;
			if (duration < 600000000) return 6;
			if (duration < 1800000000) return 7;
			return 8;
		}

		/// <summary>
		/// Reads the record's event archive over the range and fills, per interval bucket, the
		/// DISDIP matrix and optionally the over- and undervoltage event lists. Universal archive
		/// rows give the extreme voltage, which is compared with the nominal voltage from the
		/// configuration active at the event time; other rows give a ready-made percentage. Buckets
		/// are found in Data by end time or created there, and a RecData for this record is added
		/// on the bucket's first event.
		/// </summary>
		private void CalculatePQEvents(SmpMeasNameDB rec, List<IntervalData> Data, DateTime sTL, DateTime eTL, DateRange range
			, ReportInterval interval, IDataSource ds, IDisposable session, IList<UniConfig> confsUNI)
		{
			UInt32[,] table = null;
			int col, row;
			int confIndex = 0;
			float ratio, max;
			float uNom = 230;
			long duration;
			DateTime intStart = sTL;
			DateTime intEnd = eTL;
			DateTime time;
			Type type;
			Type lastType = null;
			PropertyDescEx maxProp = null;
			PropertyDescEx durationProp = null;
			PropertyDescEx phaseProp = null;
			FieldAcces.FieldGetDelegate<byte> typeGetter = null;
			bool invalidType = true;
			// Selection 1 keeps the latest events in cyclic lists; otherwise sorted lists keep the
			// largest deviations.
			bool lastEvents = setting.Selection == 1;
			IntervalData iData = null;
			DateTime nextConfTime = DateTime.MinValue;
			byte evType;

			// List capacity is set to zero unless details are on, so lists made only for the
			// summary count Total without storing any events.
			int maxUnder = setting.MaxUnder;
			int maxOver = setting.MaxOver;
			bool detailUnder = maxUnder > 0 && setting.Details;
			bool detailOver = maxOver > 0 && setting.Details;
			bool sumUnder = setting.ShowSumUnder && setting.Summary;
			bool sumOver = setting.ShowSumOver && setting.Summary;
			bool useUnder = detailUnder || sumUnder;
			bool useOver = detailOver || sumOver;
			if (!detailUnder)
			{
				maxUnder = 0;
			}
			if (!detailOver)
			{
				maxOver = 0;
			}

			SortedList<EventRow> lstOver = null;
			SortedList<EventRow> lstUnder = null;
			EventRow ev;

			ArchDescriptionDB arch = ArchDescriptionDB.CreateArchiveDescription(ArchPQEvents, rec.identifyDB);
			if (arch == null)
			{
				return;
			}

			// Rows are consumed in the order returned, and the bucket and configuration pointers
			// only move forward. A row earlier than the current bucket is therefore counted in the
			// current one.
			RowCollection rows = ds.GetRows(rec, arch, range, session, 0, true);

			if (arch.archType == typeof(UniArchiveBase))
			{
				foreach (object item in rows)
				{
					UniArchiveBase uni = (UniArchiveBase)item;
					time = uni.TimeLocal;
					// Steps forward one interval at a time until the event time is no longer after
					// the current start; each new end becomes the next start. The event thus falls
					// in the interval ending at intEnd, which keys its bucket, and an event
					// exactly on a boundary belongs to the interval ending there.
					while (time > intStart)
					{
						interval.AddInterval(intStart, ref intEnd);
						intStart = intEnd;
						iData = null;
					}

					// On the first event of a bucket, an existing IntervalData with that end time
					// is reused or a new one is appended.
					if (iData == null)
					{
						foreach (IntervalData d in Data)
						{
							if (d.time == intEnd)
							{
								iData = d;
								break;
							}
						}
						if (iData == null)
						{
							iData = new IntervalData(intEnd);
							Data.Add(iData);
						}

						// Fresh lists are made per bucket, so kept events and totals are per
						// interval and per record.
						if (lastEvents)
						{
							if (useOver)
							{
								lstOver = new CyclicList<EventRow>(maxOver);
							}
							if (useUnder)
							{
								lstUnder = new CyclicList<EventRow>(maxUnder);
							}
						}
						else
						{
							if (useOver)
							{
								lstOver = new SortedList<EventRow>(new EventRow.CompByMaxDesc(), maxOver);
							}
							if (useUnder)
							{
								lstUnder = new SortedList<EventRow>(new EventRow.CompByMax(), maxUnder);
							}
						}
						// table now points at this bucket's new matrix for this record, and later
						// events in the bucket increment it.
						table = iData.Add(rec, lstOver, lstUnder);
					}

					// Property accessors are looked up only when the row type changes. A type
					// lacking the max or duration property, or a byte Type field, has its rows
					// skipped.
					type = uni.GetType();
					if (type != lastType)
					{
						maxProp = PropertyDescEx.GetByName2("Max_C", type);
						durationProp = PropertyDescEx.GetByName2("Time_Duration_C", type);
						phaseProp = PropertyDescEx.GetByName2("Phase_C", type);
						FieldInfo typeField = type.GetField("Type");
						typeGetter = typeField == null || typeField.FieldType != typeof(byte) ? null : FieldAcces.GetFieldGetDelegate<byte>(typeField);
						lastType = type;
						invalidType = maxProp == null || durationProp == null || typeGetter == null;
					}

					if (invalidType)
					{
						continue;
					}

					// Only event type codes 1 to 3 are processed; GetVEType turns the code into
					// the displayed type text.
					evType = typeGetter(uni);
					if (evType < 1 || evType > 3)
					{
						continue;
					}

					// The nominal voltage is refreshed only when an event reaches the next
					// configuration's time. The loop moves confIndex to the first configuration
					// dated after the event and uses the one before it. Example: with
					// configurations at t0 and t1 and an event between them, confIndex becomes 1,
					// nextConfTime becomes t1, and configuration 0 applies. Without
					// configurations, 230 is used for the remaining rows.
					if (time >= nextConfTime)
					{
						if (confsUNI == null || confsUNI.Count == 0)
						{
							uNom = 230;
							nextConfTime = DateTime.MaxValue;
						}
						else
						{
							do
							{
								confIndex++;
								if (confIndex >= confsUNI.Count)
								{
									nextConfTime = DateTime.MaxValue;
									break;
								}
								nextConfTime = confsUNI[confIndex].key.Time;
							} while (time >= nextConfTime);

							UniversalConfigs cf = confsUNI[confIndex - 1].ToUniversalConfigs();
							int installIC = cf.GetConfIC("Install");
							uNom = cf.GetValue<float>(installIC, "Unom", 230);
							byte cType = cf.GetValue<byte>(installIC, "cType", 0);
							// For cType 3 or 4 Unom is multiplied by √3 before events are compared
							// with it, so 230 becomes about 398.4.
							if (cType == 3 || cType == 4)
							{
								uNom *= (float)Math.Sqrt(3);
							}
						}
					}

					duration = ((TimeSpan)durationProp.GetValue(uni)).Ticks;
					max = (float)maxProp.GetValue(uni);
					// ratio is the event's extreme voltage over nominal. Below 1 the event is an
					// undervoltage, otherwise an overvoltage. Detail lists store the event;
					// summary-only lists just count it.
					ratio = max / uNom;

					if (ratio < 1)
					{
						if (detailUnder)
						{
							ev = new EventRow();
							ev.Duration = duration;
							ev.Max = max;
							ev.Start = time;
							ev.Phase = phaseProp.GetValue(uni) as string;
							ev.Typ = UniArchiveBase.GetVEType(evType);
							lstUnder.AddSort(ev);
						}
						else if (sumUnder)
						{
							lstUnder.Total++;
						}
					}
					else if (detailOver)
					{
						ev = new EventRow();
						ev.Duration = duration;
						ev.Max = max;
						ev.Start = time;
						ev.Phase = phaseProp.GetValue(uni) as string;
						ev.Typ = UniArchiveBase.GetVEType(evType);
						lstOver.AddSort(ev);
					}
					else if (sumOver)
					{
						lstOver.Total++;
					}

					// events shorter than 10 ms and inside 90 % - 115 % are not counted
					if (duration >= 100000 && (!(ratio <= 1.15f) || !(ratio >= 0.9f)))
					{
						col = GetDurationColumn(duration);

						// Level row by ratio: row 0 above 2, rows 1 to 4 for bands up to 2, 1.6,
						// 1.4 and 1.2, then rows 5 to 9 for bands from below 0.9 down to below
						// 0.05. Example: 230 V nominal and a 100 V dip give a ratio of about 0.43,
						// so row 7. Counted events lie outside 0.9 to 1.15, so row 4 only receives
						// ratios above 1.15 up to 1.2.
						if (ratio < 0.05f) row = 9;
						else if (ratio < 0.4f) row = 8;
						else if (ratio < 0.7f) row = 7;
						else if (ratio < 0.85f) row = 6;
						else if (ratio < 0.9f) row = 5;
						else if (ratio <= 1.2f) row = 4;
						else if (ratio <= 1.4f) row = 3;
						else if (ratio <= 1.6f) row = 2;
						else if (ratio <= 2f) row = 1;
						else row = 0;

						table[col, row]++;
					}
				}
			}
			else
			{
				// Other archives carry a stop time, duration and percentage. The bucket is chosen
				// by stop time and no event lists are created, so only the matrix is filled.
				foreach (object item in rows)
				{
					SmpArchivePQEventDB pqEvent = (SmpArchivePQEventDB)item;
					time = pqEvent.key.stopTimeLocal;
					while (time > intStart)
					{
						interval.AddInterval(intStart, ref intEnd);
						intStart = intEnd;
						iData = null;
					}

					if (iData == null)
					{
						foreach (IntervalData d in Data)
						{
							if (d.time == intEnd)
							{
								iData = d;
								break;
							}
						}
						if (iData == null)
						{
							iData = new IntervalData(intEnd);
							Data.Add(iData);
						}
						table = iData.Add(rec, null, null);
					}

					duration = pqEvent.Trvani.Ticks;
					ratio = pqEvent.MinMaxProc;

					if (duration >= 100000 && (!(ratio <= 115f) || !(ratio >= 90f)))
					{
						col = GetDurationColumn(duration);

						// Same thresholds as above, expressed in percent: 43 goes to row 7.
						if (ratio < 5f) row = 9;
						else if (ratio < 40f) row = 8;
						else if (ratio < 70f) row = 7;
						else if (ratio < 85f) row = 6;
						else if (ratio < 90f) row = 5;
						else if (ratio <= 120f) row = 4;
						else if (ratio <= 140f) row = 3;
						else if (ratio <= 160f) row = 2;
						else if (ratio <= 200f) row = 1;
						else row = 0;

						table[col, row]++;
					}
				}
			}

			rows.Dispose();
		}

		/// <summary>
		/// Computes weekly compliance statistics over the record's compliance archive through the
		/// facade, applying the custom limits only when they are enabled. Weeks without samples are
		/// dropped. Each remaining week is attached to the bucket keyed by the interval end derived
		/// from its start. False means no archive, no statistics or no remaining weeks.
		/// </summary>
		private bool CalculatePQWeek(SmpMeasNameDB rec, List<IntervalData> Data, DateTime sTL, DateTime eTL, DateRange range
			, ReportInterval interval, IDataSource ds, IDisposable session, IList<UniConfig> confsUNI)
		{
			byte archType = setting.UsePQMain ? ArchSimple : ArchAverageShort;
			ArchDescriptionDB arch = ArchDescriptionDB.CreateArchiveDescription(archType, rec.identifyDB);
			if (arch == null)
			{
				return false;
			}

			IntervalData iData = null;
			PqStatistics stat = null;
			using (RowCollection rows = ds.GetRows(rec, arch, range, session, 0, false))
			{
				stat = EnvisFacade.Instance.PqWeekCalculateStatistics(rows, interval, setting.UseCustomLimits ? setting.pqConf : null, null, confsUNI);
			}

			if (stat == null)
			{
				return false;
			}

			List<TWeekStatus> weeks = stat.WeekStatus;
			if (weeks == null)
			{
				return false;
			}

			weeks.RemoveAll(delegate(TWeekStatus w)
			{
				return w.PocetMereni == 0;
			});

			if (weeks.Count <= 0)
			{
				return false;
			}

			DateTime time;
			foreach (TWeekStatus week in weeks)
			{
				// The week's settings are merged into pqSet before the week is stored, since the
				// tables read limits only from pqSet.
				GetSumSet(week);
				time = eTL;
				// Bucket keys are compared by exact DateTime equality, so a week joins an events
				// bucket only when AddInterval from the week start yields that bucket's end time.
				interval.AddInterval(week.CasZacatkuTydne, ref time);

				iData = null;
				foreach (IntervalData d in Data)
				{
					if (d.time == time)
					{
						iData = d;
						break;
					}
				}
				if (iData == null)
				{
					iData = new IntervalData(time);
					Data.Add(iData);
				}
				iData.Add(rec, week);
			}

			return true;
		}

		/// <summary>
		/// Keeps a limit when both settings agree and returns ushort.MaxValue when they differ.
		/// Example: 1000 and 1000 give 1000, while 1000 and 1100 give the mark printed as '???'.
		/// </summary>
		private static ushort MergeLimit(ushort a, ushort b)
		{
			return a == b ? a : ushort.MaxValue;
		}

		/// <summary>
		/// Folds all of the week's settings into one. With a single entry that entry is used as it
		/// is; with several, a new object keeps only the limits every entry shares, and a differing
		/// NomF becomes negative infinity. Each harm_Limit array needs at least 64 entries. With no
		/// entries pqSet becomes null.
		/// </summary>
		private void GetSumSet(TWeekStatus PQWeek)
		{
			SmpPqSettings sum = null;
			SmpPqSettings newSet;

			foreach (SmpPqSettings set in PQWeek.pqSets)
			{
				if (sum == null)
				{
					sum = set;
				}
				else
				{
					newSet = new SmpPqSettings();
					newSet.f_allHighBand = MergeLimit(sum.f_allHighBand, set.f_allHighBand);
					newSet.f_allLowBand = MergeLimit(sum.f_allLowBand, set.f_allLowBand);
					newSet.f_mostHighBand = MergeLimit(sum.f_mostHighBand, set.f_mostHighBand);
					newSet.f_mostLowBand = MergeLimit(sum.f_mostLowBand, set.f_mostLowBand);
					newSet.Plt_mostLimit = MergeLimit(sum.Plt_mostLimit, set.Plt_mostLimit);
					newSet.Pst_mostLimit = MergeLimit(sum.Pst_mostLimit, set.Pst_mostLimit);
					newSet.THDU_Limit = MergeLimit(sum.THDU_Limit, set.THDU_Limit);
					newSet.U_allHighBand = MergeLimit(sum.U_allHighBand, set.U_allHighBand);
					newSet.U_allLowBand = MergeLimit(sum.U_allLowBand, set.U_allLowBand);
					newSet.U_mostHighBand = MergeLimit(sum.U_mostHighBand, set.U_mostHighBand);
					newSet.U_mostLowBand = MergeLimit(sum.U_mostLowBand, set.U_mostLowBand);
					newSet.UNB_U_allLimit = MergeLimit(sum.UNB_U_allLimit, set.UNB_U_allLimit);
					newSet.UNB_U_mostLimit = MergeLimit(sum.UNB_U_mostLimit, set.UNB_U_mostLimit);
					newSet.NomF = sum.NomF == set.NomF ? sum.NomF : float.NegativeInfinity;
					newSet.harm_Limit = new ushort[64];
					for (int i = 0; i < 64; i++)
					{
						newSet.harm_Limit[i] = MergeLimit(sum.harm_Limit[i], set.harm_Limit[i]);
					}
					sum = newSet;
				}
			}

			PQWeek.pqSet = sum;
		}

		#endregion

		/// <summary>
		/// One report interval identified by its end time. It holds a RecData for each record that
		/// had events or statistics in that interval.
		/// </summary>
		public class IntervalData
		{
			public System.DateTime time;
			public List<RecData> data;
			public IntervalData(System.DateTime time)
			{
				this.time = time;
				this.data = new List<RecData>();
			}

			/// <summary>
			/// Always appends a new RecData with a zeroed matrix and returns that matrix for
			/// counting. CalculatePQEvents calls it once per record and bucket.
			/// </summary>
			public UInt32[,] Add(SmpMeasNameDB rec, SortedList<EventRow> lstOver, SortedList<EventRow> lstUnder)
			{
				RecData rr = new RecData(rec);
				rr.lstOver = lstOver;
				rr.lstUnder = lstUnder;

				data.Add(rr);
				return rr.table;
			}

			/// <summary>
			/// Attaches weekly statistics to the record's existing entry, matched by reference, or
			/// appends an entry without a matrix.
			/// </summary>
			public void Add(SmpMeasNameDB rec, TWeekStatus PQWeek)
			{
				foreach (RecData d in data)
				{
					if (d.rec == rec)
					{
						d.PQWeek = PQWeek;
						return;
					}
				}
				data.Add(new RecData(rec, PQWeek));
			}
		}

		/// <summary>
		/// Per-record results for one interval: the weekly status, the DISDIP matrix indexed
		/// [duration column, level row] and optional event lists. The matrix is null when the entry
		/// came only from weekly statistics.
		/// </summary>
		public class RecData
		{
			public SmpMeasNameDB rec;
			public TWeekStatus PQWeek;
			public UInt32[,] table;

			public SortedList<EventRow> lstOver;
			public SortedList<EventRow> lstUnder;

			public RecData(SmpMeasNameDB rec)
			{
				this.rec = rec;
				// Nine duration columns by ten level rows, as filled by CalculatePQEvents.
				this.table = new uint[9, 10];
				for (int i = 0; i < 9; i++)
				{
					for (int j = 0; j < 10; j++)
					{
						table[i, j] = 0;
					}
				}
			}
			public RecData(SmpMeasNameDB rec, TWeekStatus PQWeek)
			{
				this.rec = rec;
				this.PQWeek = PQWeek;
			}

			/// <summary>
			/// True when there is no matrix or every cell is zero.
			/// </summary>
			public bool isZeroDISDIP()
			{
				if (table == null) return true;

				foreach (uint val in table)
				{
					if (val > 0) return false;
				}

				return true;
			}

			/// <summary>
			/// Removes the null slots left by cyclic lists, then sorts by start time when Sort is
			/// 1. Otherwise, with Selection 1, it sorts the kept events by extreme voltage:
			/// descending for overvoltage, ascending for undervoltage. Sorted lists are already in
			/// comparer order and stay as they are.
			/// </summary>
			public void SortEvents(byte Sort, byte Selection)
			{
				if (lstOver != null)
				{
					lstOver.RemoveAll(ISNULL);
					if (Sort == 1)
					{
						lstOver.Sort(new EventRow.CompByStart());
					}
					else if (Selection == 1)
					{
						lstOver.Sort(new EventRow.CompByMaxDesc());
					}
				}

				if (lstUnder != null)
				{
					lstUnder.RemoveAll(ISNULL);
					if (Sort == 1)
					{
						lstUnder.Sort(new EventRow.CompByStart());
						return;
					}
					else if (Selection == 1)
					{
						lstUnder.Sort(new EventRow.CompByMax());
					}
				}
			}

			private static bool ISNULL(EventRow a)
			{
				return a == null;
			}


		}

		/// <summary>
		/// Wraps the caller's operation manager for plugins: cancellation state and requests pass
		/// through, and progress reports are dropped.
		/// </summary>
		public class OPP : IOperationManager
		{
			private IOperationManager parent;

			public OPP(IOperationManager parent)
			{
				this.parent = parent;
			}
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
		}

		/// <summary>
		/// One voltage event as listed in the detail tables: start, duration in ticks, extreme
		/// voltage, phase and type text.
		/// </summary>
		public class EventRow
		{
			public DateTime Start;
			public long Duration;
			public float Max;
			public string Phase;
			public string Typ;

			public override string ToString()
			{
				return Start.ToString("F") + " " + ReportInterval.GetInflectedStringShort(Duration / TimeSpan.TicksPerMillisecond) + " " + Phase + " " + Typ + " " + Max.ToString();
			}

			/// <summary>
			/// Fills a five-cell row. The duration is converted to milliseconds for display. The
			/// maximum is scaled by the factor GetPrefixUnit returns for volts, and the matching
			/// prefixed unit is appended.
			/// </summary>
			public void WriteToXR(XRTableRow r)
			{
				r.Cells[0].Text = this.Start.ToString("F");
				r.Cells[1].Text = ReportInterval.GetInflectedStringShort(this.Duration / TimeSpan.TicksPerMillisecond);
				r.Cells[2].Text = this.Phase;
				r.Cells[3].Text = Typ;
				double c = 1;
				string u = KMBConvert.GetPrefixUnit("V", this.Max, ref c);
				r.Cells[4].Text = KMBConvert.DoubleToString2(this.Max * c, GridFunctions.Digits) + u;
			}

			/// <summary>
			/// Ascending by extreme voltage, so the lowest undervoltage comes first.
			/// </summary>
			public class CompByMax : IComparer<EventRow>
			{
				#region IComparer<EventRow> Members

				public int Compare(EventRow x, EventRow y)
				{
					return x.Max.CompareTo(y.Max);
				}

				#endregion
			}
			public class CompByStart : IComparer<EventRow>
			{
				#region IComparer<EventRow> Members

				public int Compare(EventRow x, EventRow y)
				{
					return x.Start.CompareTo(y.Start);
				}

				#endregion
			}
			/// <summary>
			/// Descending by extreme voltage, so the highest overvoltage comes first.
			/// </summary>
			public class CompByMaxDesc : IComparer<EventRow>
			{
				#region IComparer<EventRow> Members

				public int Compare(EventRow x, EventRow y)
				{
					return y.Max.CompareTo(x.Max);
				}

				#endregion
			}
		}

		/// <summary>
		/// List that keeps at most max entries in comparer order while counting every offered item
		/// in Total, so the report can say how many of how many are shown.
		/// </summary>
		public class SortedList<T> : List<T>
		{
			public int Total = 0;
			internal int max;
			int max1;
			IComparer<T> comparer;

			public SortedList(IComparer<T> comparer, int maxCapacity)
			{
				this.comparer = comparer;
				this.max = maxCapacity;
				this.max1 = this.max - 1;
			}

			#region my

			/// <summary>
			/// Finds the insertion point by binary search. Items whose position lies beyond the
			/// capacity are counted but not stored, and when the list is full the last entry is
			/// dropped before inserting. Example with capacity 3 in descending order: [9, 7, 5]
			/// plus 6 gives [9, 7, 6], then 4 lands at position 3 and is only counted, leaving
			/// Total at 5.
			/// </summary>
			public virtual void AddSort(T val)
			{
				this.Total++;

				int pos = base.BinarySearch(val, comparer);
				if (pos < 0) pos = ~pos;
				if (pos < this.max)
				{
					if (this.Count == max)
					{
						base.RemoveAt(this.max1);
					}
					base.Insert(pos, val);
				}
			}

			#endregion
		}


		/// <summary>
		/// Fixed-size ring that holds the latest max items; the constructor fills it with default
		/// entries. AddSort overwrites slot Total mod max and ignores order. Example with capacity
		/// 3 and events a to e: the slots end as d, e, c. CalculatePQEvents calls AddSort only on
		/// lists whose capacity is above 0.
		/// </summary>
		public class CyclicList<T> : SortedList<T>
		{
			public CyclicList(int maxCapacity) : base(null, maxCapacity)
			{
				this.AddRange(new T[maxCapacity]);
			}

			#region SortedList<T> Members

			public override void AddSort(T val)
			{
				int idx = this.Total++;

				base[idx % max] = val;
			}

			#endregion
		}

		/// <summary>
		/// Summary grid with one column per entry of times and, per record, one tuple per column.
		/// Item1 is the PQ verdict (-1 none, 0 complies, 1 fails), Item2 the overvoltage total and
		/// Item3 the undervoltage total.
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

			/// <summary>
			/// Builds the full grid from the sorted buckets. For interval kinds other than AllData
			/// and Custom, empty columns fill the intervals without data between buckets and after
			/// the last bucket, up to the interval holding the range end. Every column starts as
			/// (-1, 0, 0) and is overwritten for the records present in its bucket. A record listed
			/// twice makes recDic.Add throw.
			/// </summary>
			public static SummaryData GetAllData(List<IntervalData> Data, List<SmpMeasNameDB> records
				, ReportInterval interval, DateTime startTimeL, DateTime endTimeL)
			{
				List<SummaryRow> lstForSum = new List<SummaryRow>();

				int cRecords = records.Count;
				int cData = Data.Count;

				Dictionary<SmpMeasNameDB, int> recDic = new Dictionary<SmpMeasNameDB, int>();

				int j = 0;
				SmpMeasNameDB rec;
				while (j < cRecords)
				{
					rec = records[j];
					recDic.Add(rec, j++);
					lstForSum.Add(new SummaryRow(rec));
				}

				IntervalData d;

				List<DateTime> times = new List<DateTime>();
				TupleS<int, int, int> emptyVal = new TupleS<int, int, int>(-1, 0, 0);
				TupleS<int, int, int> newVal = emptyVal;
				bool addGap = interval.Value != ReportIntervalEnum.AllData && interval.Value != ReportIntervalEnum.Custom;

				int cTimes = 0;

				DateTime t = interval.GetStartOfInterval(startTimeL);

				DateTime dT;
				for (int i = 0; i < cData; i++)
				{
					d = Data[i];
					dT = d.time;
					// Steps one interval past the previous column time and adds empty columns
					// until the bucket time is reached; t then jumps to the bucket time. Example
					// with daily buckets on day 1 and day 3: an empty column for day 2 is inserted
					// between them.
					if (addGap)
					{
						interval.AddInterval(t, ref t);
						while (t < dT)
						{
							times.Add(t);
							j = 0;
							while (j < cRecords)
							{
								lstForSum[j++].data.Add(emptyVal);
							}
							cTimes++;
							interval.AddInterval(t, ref t);
						}

						t = dT;
					}

					times.Add(dT);
					j = 0;
					while (j < cRecords)
					{
						lstForSum[j++].data.Add(emptyVal);
					}

					foreach (RecData recD in d.data)
					{
						if (recD.PQWeek == null)
						{
							newVal.Item1 = -1;
						}
						else if (recD.PQWeek.OK)
						{
							newVal.Item1 = 0;
						}
						else
						{
							newVal.Item1 = 1;
						}

						if (recD.lstOver == null)
						{
							newVal.Item2 = 0;
						}
						else
						{
							newVal.Item2 = recD.lstOver.Total;
						}
						if (recD.lstUnder == null)
						{
							newVal.Item3 = 0;
						}
						else
						{
							newVal.Item3 = recD.lstUnder.Total;
						}

						// cTimes is this bucket's column, counted over both gap and data columns.
						lstForSum[recDic[recD.rec]].data[cTimes] = newVal;
					}
					cTimes++;
				}

				// Trailing empty columns run up to and including the end of the interval that
				// contains the last millisecond before endTimeL.
				if (addGap)
				{
					interval.AddInterval(t, ref t);
					interval.AddInterval(interval.GetStartOfInterval(endTimeL.AddMilliseconds(-1)), ref endTimeL);
					while (t <= endTimeL)
					{
						times.Add(t);
						j = 0;
						while (j < cRecords)
						{
							lstForSum[j++].data.Add(emptyVal);
						}
						interval.AddInterval(t, ref t);
					}
				}


				return new SummaryData(times, lstForSum);
			}

			/// <summary>
			/// Splits the records into those whose every column is (0, 0, 0), returned in okRecs,
			/// and the rest; a missing verdict of -1 counts as not OK. Only columns in which some
			/// remaining record has a nonzero entry in a requested category are kept, and okCnt is
			/// the number of dropped columns. At least one record is needed, because the column
			/// count is read from the first row.
			/// </summary>
			public static SummaryData GetErrData(List<IntervalData> Data, List<SmpMeasNameDB> records, ReportInterval interval, DateTime startTimeL, DateTime endTimeL
				, out List<SmpMeasNameDB> okRecs, out int okCnt, bool PQ, bool UnderV, bool OverV)
			{
				SummaryData sd = GetAllData(Data, records, interval, startTimeL, endTimeL);

				List<DateTime> allTimes = sd.times;

				okRecs = new List<SmpMeasNameDB>();
				List<SummaryRow> errorRecs = new List<SummaryRow>();
				List<SummaryRow> newErrLst = new List<SummaryRow>();
				List<DateTime> newTimes = new List<DateTime>();
				int allTimeC = sd.data[0].data.Count;

				foreach (SummaryRow row in sd.data)
				{
					if (row.IsAllOK())
					{
						okRecs.Add(row.record);
					}
					else
					{
						errorRecs.Add(row);
						newErrLst.Add(new SummaryRow(row.record));
					}
				}

				int cErrRecs = errorRecs.Count;
				for (int i = 0; i < allTimeC; i++)
				{
					for (int j = 0; j < cErrRecs; j++)
					{
						TupleS<int, int, int> v = errorRecs[j].data[i];
						// On the first record that flags the column, the column is copied for
						// every error record. Reusing j for the copy leaves it at cErrRecs, which
						// ends the scan of this column.
						if ((v.Item1 != 0 && PQ) || (v.Item2 != 0 && OverV) || (v.Item3 != 0 && UnderV))
						{
							newTimes.Add(allTimes[i]);

							for (j = 0; j < cErrRecs; j++)
							{
								newErrLst[j].data.Add(errorRecs[j].data[i]);
							}

							break;
						}
					}
				}

				okCnt = allTimes.Count - newTimes.Count;

				return new SummaryData(newTimes, newErrLst);

			}

			/// <summary>
			/// Renders records rowStart to rowEnd-1 and columns colStart to colEnd-1 as one table
			/// with a record-name column, a category-label column and one column per time; an empty
			/// range adds nothing. Widths depend on the column count. Above 12 columns, the time
			/// headers are rotated 90 degrees in a 100-high header row. Above 8, they get narrower
			/// fixed weights. Otherwise weights scale with the count, so 6 columns give record
			/// weight 5 and label weight 2. A new panel is started afterwards.
			/// </summary>
			public void AddReportTable(int rowStart, int rowEnd, int colStart, int colEnd
				, ReportInterval interval, DateTime startTimeL
				, XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool PQ, bool UnderV, bool OverV)
			{
				int colS = colEnd - colStart;
				int rowS = rowEnd - rowStart;

				if (colS <= 0 || rowS <= 0) return;

				bool oneRow = colS > 12;

				float XWide = 1;
				float COLWide = 1;

				if (oneRow)
				{
					XWide = 38 - colS;
					COLWide = 16.0f / 3.0f;
				}
				else if (colS > 8)
				{
					XWide = (15 - colS);
					COLWide = 40.0f / 19.0f;
				}
				else
				{
					XWide = colS * 250f / 300f;
					COLWide = colS * 100f / 300f;
				}

				Report_UT rep = new Report_UT(rowS + 1, colS + 2, 650, false, XWide, Color.White);
				rep.SetColumnWeight(1, COLWide);

				XRTableCell cell = rep.Table.Rows[0].Cells[0];
				cell.Text = Translation.Record;
				cell.BackColor = Report_UT.HeaderColor;
				cell.TextAlignment = TextAlignment.BottomLeft;

				if (oneRow)
				{
					rep.Table.HeightF = 100 * (rowS + 1);
					rep.Table.Rows[0].HeightF = 100;
				}

				int i = 1;
				int j = 0;
				SummaryRow r;
				XRTableRow row;
				XRTableCellCollection cells;

				row = rep.Table.Rows[j++];
				cells = row.Cells;
				cell = cells[i++];
				cell.BackColor = oneRow ? Color.White : Report_UT.HeaderColor;

				DateTime t = DateTime.MinValue;
				if (oneRow)
				{
					for (int col = colStart; col < colEnd; col++)
					{
						cell = cells[i++];
						cell.Padding = new PaddingInfo(4, 0, 0, 0);
						// Headers show the start of each column's interval, derived from the
						// stored end time by SubInterval.
						interval.SubInterval(times[col], ref t);
						cell.Text = interval.TimeToStringShort(t);
						cell.TextAlignment = TextAlignment.MiddleCenter;
						cell.BackColor = Color.White;
						((XRLabel)cell).Angle = 90;
					}
				}
				else if (interval.Value == ReportIntervalEnum.AllData || interval.Value == ReportIntervalEnum.Custom)
				{
					for (int col = colStart; col < colEnd; col++)
					{
						cell = cells[i++];
						cell.Text = new DateRange(startTimeL, times[col]).InteliString(false);
						cell.TextAlignment = TextAlignment.MiddleCenter;
						cell.BackColor = Report_UT.HeaderColor;
					}
				}
				else
				{
					for (int col = colStart; col < colEnd; col++)
					{
						cell = cells[i++];
						cell.Padding = new PaddingInfo(0, 0, 0, 0);
						interval.SubInterval(times[col], ref t);
						cell.Text = interval.TimeToStringShort(t);
						cell.TextAlignment = TextAlignment.MiddleCenter;
						cell.BackColor = Report_UT.HeaderColor;
					}
				}

				XRTableRowCollection addedRows;
				TupleS<int, int, int> val;

				int categoryCount = 0;
				if (PQ)
				{
					categoryCount++;
				}
				if (OverV)
				{
					categoryCount++;
				}
				if (UnderV)
				{
					categoryCount++;
				}
				int cAdd;
				// With more than one category, each cell holds a stacked inner table with one line
				// per category, in the order PQ, overvoltage, undervoltage. With a single category
				// the cells are filled directly.
				bool more = categoryCount > 1;

				for (int rec = rowStart; rec < rowEnd; rec++)
				{
					r = this.data[rec];
					row = rep.Table.Rows[j++];
					row.HeightF = Report_UT.RowHeight;
					cells = row.Cells;
					cells[0].Text = r.record.ToString();
					i = 1;
					if (more)
					{
						addedRows = Report_UT.AddInnerTable(rep.Table, cells[i++], categoryCount, 1, 1, 22f, 1f).Rows;
						cAdd = 0;
						if (PQ)
						{
							SetCell(addedRows[cAdd++].Cells[0], Translation.Complies);
						}
						if (OverV)
						{
							SetCell(addedRows[cAdd++].Cells[0], Translation.OvervoltageShort);
						}
						if (UnderV)
						{
							SetCell(addedRows[cAdd++].Cells[0], Translation.UndervoltageShort);
						}

						for (int col = colStart; col < colEnd; col++)
						{
							val = r.data[col];
							addedRows = Report_UT.AddInnerTable(rep.Table, cells[i++], categoryCount, 1, 1, 22f, 1f).Rows;
							cAdd = 0;
							if (PQ)
							{
								// Verdicts 0 and 1 are shown as symbol characters in the Wingdings
								// font with green or red styling; no verdict shows '-' on the
								// warning colour.
								if (val.Item1 == 0)
								{
									addedRows[cAdd].Cells[0].Font = Report_UT.fontWingdings;
									SetCell(addedRows[cAdd++].Cells[0], "ü", 0);
								}
								else if (val.Item1 == 1)
								{
									addedRows[cAdd].Cells[0].Font = Report_UT.fontWingdings;
									SetCell(addedRows[cAdd++].Cells[0], "û", 1);
								}
								else
								{
									SetCell(addedRows[cAdd++].Cells[0], "-", -1);
								}
							}
							if (OverV)
							{
								SetCell(addedRows[cAdd++].Cells[0], val.Item2);
							}
							if (UnderV)
							{
								SetCell(addedRows[cAdd++].Cells[0], val.Item3);
							}
						}
					}
					else
					{
						if (PQ)
						{
							SetCell(cells[i++], Translation.Complies);
							for (int col = colStart; col < colEnd; col++)
							{
								val = r.data[col];

								if (val.Item1 == 0)
								{
									cells[i].Font = Report_UT.fontWingdings;
									SetCell(cells[i++], "ü", 0);
								}
								else if (val.Item1 == 1)
								{
									cells[i].Font = Report_UT.fontWingdings;
									SetCell(cells[i++], "û", 1);
								}
								else
								{
									SetCell(cells[i++], "-", -1);
								}
							}
						}
						else if (OverV)
						{
							SetCell(cells[i++], Translation.OvervoltageShort);
							for (int col = colStart; col < colEnd; col++)
							{
								SetCell(cells[i++], r.data[col].Item2);
							}
						}
						else if (UnderV)
						{
							SetCell(cells[i++], Translation.UndervoltageShort);
							for (int col = colStart; col < colEnd; col++)
							{
								SetCell(cells[i++], r.data[col].Item3);
							}
						}
					}
				}

				rep.Table.LocationF = new PointF(0, yy);
				panel.Controls.Add(rep.Table);

				panel = AddPanel(report, ref y, ref yy);
			}

			/// <summary>
			/// Background for cells with no verdict.
			/// </summary>
			static Color warnColor = Color.FromArgb(255, 219, 150);

			/// <summary>
			/// Count cells: a negative value prints '-' on the warning colour and 0 prints in
			/// green. Any positive count is clamped to state 1, so 3 prints '3' white on red.
			/// </summary>
			private static void SetCell(XRTableCell cel, int value)
			{
				SetCell(cel, value < 0 ? "-" : value.ToString(), value > 1 ? 1 : value);
			}

			/// <summary>
			/// State -1 sets the warning background, 0 green text and 1 white text on red; other
			/// states leave the colours unchanged.
			/// </summary>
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
			/// Summary entry point. It returns false without output when no category is requested.
			/// With ErrOnly, compliant records are listed first in a one-column table of all-zero
			/// values, and only the columns with problems are drawn; otherwise all columns are
			/// drawn. Wide grids are split into several tables, and a closing note gives how many
			/// compliant intervals were hidden.
			/// </summary>
			public static bool AddTablesToReport(List<IntervalData> Data, List<SmpMeasNameDB> records
				, ReportInterval interval, DateTime startTimeL, DateTime endTimeL
				, XtraReport_TT report, ref XRPanel panel, ref float y, ref float yy, bool ErrOnly, bool big
				, bool PQ, bool UnderV, bool OverV
				)
			{
				if (!PQ && !UnderV && !OverV) return false;

				List<SmpMeasNameDB> okRecs = null;
				int cOkTimes = 0;

				SummaryData sd = ErrOnly ? GetErrData(Data, records, interval, startTimeL, endTimeL
					, out okRecs, out cOkTimes, PQ, UnderV, OverV)
					: GetAllData(Data, records, interval, startTimeL, endTimeL);

				if (okRecs!=null &&  okRecs.Count > 0)
				{
					List<DateTime> okTimes = new List<DateTime>();

					// The single column of the compliant-records table has the range end as its
					// time and is drawn as Custom, so its header shows the span from startTimeL to
					// endTimeL.
					okTimes.Add(endTimeL);

					List<SummaryRow> lr = new List<SummaryRow>();
					SummaryRow r;
					foreach (SmpMeasNameDB rr in okRecs)
					{
						r = new SummaryRow(rr);
						r.data.Add(new TupleS<int, int, int>(0, 0, 0));
						lr.Add(r);
					}
					SummaryData newSD = new SummaryData(okTimes, lr);
					newSD.AddReportTable(0, lr.Count, 0, 1, ReportInterval.Custom, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
				}

				List<DateTime> times = sd.times;
				int rows = times.Count;

				int rowMax = sd.data.Count;
				// Up to 12 columns, or 31 with big, fit into one table.
				int maxCols = big ? 31 : 12;
				int col;

				if (rows > maxCols)
				{
					col = 0;
					// Error-only grids are cut into fixed chunks of 10 or 30 columns. Example: 25
					// columns in chunks of 10 give tables for columns 0-10, 10-20 and 20-25.
					if (ErrOnly)
					{
						maxCols = big ? 30 : 10;
						while (col < rows)
						{
							col += maxCols;
							sd.AddReportTable(0, rowMax, col - maxCols, col > rows ? rows : col, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
						}
					}
					else
					{
						// Otherwise columns are grouped by a period chosen from the interval kind;
						// kinds not listed group by AllData.
						ReportInterval newInterval = ReportInterval.AllData;
						switch (interval.Value)
						{
						case ReportIntervalEnum.Hours12:
							{
								newInterval = big ? ReportInterval.Hours6 : ReportInterval.Hours2;
								break;
							}
						case ReportIntervalEnum.Day:
							{
								newInterval = big ? ReportInterval.Day : ReportInterval.Hours8;
								break;
							}
						case ReportIntervalEnum.Week:
							{
								newInterval = big ? ReportInterval.Month : ReportInterval.Week;
								break;
							}
						case ReportIntervalEnum.Month:
							{
								newInterval = big ? ReportInterval.Month6 : ReportInterval.Month2;
								break;
							}
						case ReportIntervalEnum.Month3:
							{
								newInterval = big ? ReportInterval.Year2 : ReportInterval.Year;
								break;
							}
						case ReportIntervalEnum.Month6:
							{
								newInterval = big ? ReportInterval.Year5 : ReportInterval.Year2;
								break;
							}
						case ReportIntervalEnum.Year:
							{
								newInterval = big ? ReportInterval.Year25 : ReportInterval.Year10;
								break;
							}
						}

						int lastCol = 0;
						DateTime prev = DateTime.MinValue;
						DateTime prev1 = DateTime.MinValue;

						// A table is emitted whenever a column's period start differs from the
						// previous one. The first column always differs from MinValue, but that
						// call covers an empty range and adds nothing. The last group is emitted
						// after the loop.
						while (col < rows)
						{
							interval.SubInterval(times[col], ref prev);
							prev = newInterval.GetStartOfInterval(prev);
							if (prev != prev1)
							{
								sd.AddReportTable(0, rowMax, lastCol, col, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
								lastCol = col;
								prev1 = prev;
							}
							col++;
						}

						sd.AddReportTable(0, rowMax, lastCol, rows, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
					}
				}
				else
				{
					sd.AddReportTable(0, rowMax, 0, rows, interval, startTimeL, report, ref panel, ref y, ref yy, PQ, UnderV, OverV);
				}

				if (cOkTimes > 0)
				{
					panel.Controls.Add(Report_UT.CreateLabel(string.Format(Translation.IntervalsComplyToTheRequirementsOfTheStandardAndWereHiden, cOkTimes), 0, yy, 650, TextAlignment.MiddleLeft, Report_UT.fontN, ref yy));
				}
				return true;
			}

			/// <summary>
			/// Same as the outer AddPanel but with a 7-unit gap between panels.
			/// </summary>
			private static XRPanel AddPanel(XtraReport_TT report, ref float y, ref float yy)
			{
				XRPanel panel = new XRPanel();
				panel.WidthF = 650;
				panel.HeightF = 5;
				panel.LocationF = new PointF(0, y += 7);

				report.Detail.Controls.Add(panel);

				yy = 0;

				return panel;

			}
		}

		/// <summary>
		/// One record's column tuples in the summary grid.
		/// </summary>
		class SummaryRow
		{
			public SmpMeasNameDB record;
			public List<TupleS<int, int, int>> data;

			public SummaryRow(SmpMeasNameDB record)
			{
				this.record = record;
				this.data = new List<TupleS<int, int, int>>();
			}

			/// <summary>
			/// True only when every column is (0, 0, 0). A missing verdict of -1 makes it false,
			/// and an empty row counts as true.
			/// </summary>
			public bool IsAllOK()
			{
				foreach (TupleS<int, int, int> v in data)
				{
					if (v.Item1 != 0 ||
						v.Item2 != 0 ||
						v.Item3 != 0)
					{
						return false;
					}
				}
				return true;
			}
		}
	}
}
