/*
 * Builds a statistics report for a set of measurement records and writes it to a CSV or XLS file,
 * as a plugin of the export framework. Export reads rows from up to three archives per record: the
 * main instrument archive, the daily electricity meter and power-quality events. It reads them
 * through the data source within one session and feeds each row to a RecStats instance, which
 * keeps running maxima, minima, energy totals and an event count. It then writes five header rows
 * and one row per station, styles the XLS output, and returns the time span of the rows read. The
 * ShowMessage overloads show a confirmation dialog on the caller's form.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using KMB.Structures.SMP;
using ENVIS.Facade;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.XtraExport;
using KMB.Lib;
using KMB.Types;
using ENVIS.Model;
using ENVIS.Model.Plugins;
using ENVIS.Model.StructSMP;
using log4net;
using ENVIS.Business;
using System.Drawing;

#endregion

namespace StationExport.eplug
{
	/// <summary>
	/// The PluginID and description attributes identify the plugin and give its name and
	/// description in English, German and Czech.
	/// </summary>
	[PluginID(1542)]
	[PluginDescAttribute("Station Export", "Export statistics (max, min from U, I, P.. and electricity meter) from selected records to xls or csv.")]
	[PluginDescAttribute("de", "Station Export", "Export Statistiken (max, min von U, I, P .. und Stromzähler) von ausgewählten Datensätzen zu xls oder csv.")]
	[PluginDescAttribute("cs", "Station Export", "Export statistik (max., min. U, I, P .. a elektroměru) z vybraných záznamů do xls nebo csv.")]
	public class StationExport: IExportPlugin
	{
		/// <summary>
		/// Used only to log a cancel after the licence warning.
		/// </summary>
		protected static readonly ILog Log = LogManager.GetLogger(typeof(StationExport));
		
		#region IExportPlugin Members

		public bool SupportMultyRecords
		{
			get { return true; }
		}
		public bool SupportProps
		{
			get { return false; }
		}
		public SmpArchiveTypes[] SupportedArchives
		{
			// Export handles only these three archive types; any other entry in archList is
			// ignored.
			get { return new SmpArchiveTypes[] { SmpArchiveTypes.InstrArchMain, SmpArchiveTypes.DailyElmer, SmpArchiveTypes.QHarmEvent }; }
		}

		public bool ShowMainConfig
		{
			get { return false; }
		}

		public string GetFilter()
		{
			// The CSV entry comes first; Export picks the format from the chosen file's extension,
			// not from the filter index.
			return String.Format("{0} (*.csv)|*.csv|{1} (*.xls)|*.xls", Resources.Translation.StationExportCsvFile, Resources.Translation.StationExportXlsFile);
		}

		public SettingPanel CreatePanel()
		{
			// No settings panel and no setting type; of config, Export itself reads only
			// CreateEmptyFiles and passes the rest to the exporter.
			return null;
		}

		public Type GetSettingType()
		{
			return null;
		}

		public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props,
							DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM,
							IDisposable session, ref bool transactionStarted, Form parentForm, ref ResultEnum Auto, bool firstArchOnly)
		{
			// With no records there is nothing to export, and null is returned before any session
			// is opened.
			if (record == null || record.Length <= 0)
				return null;
			IDisposable Session = null;
			int count = 0;
			bool isMain = false;
			bool isElmer = false;
			bool isPQ = false;

			try
			{
				// A null archive list selects all three archives, each weighted 1000 progress
				// units.
				if (archList == null)
				{
					isMain = true;
					isElmer = true;
					isPQ = true;
					count = 1000 + 1000 + 1000;
				}
				else
				{
					// With firstArchOnly only the first entry is considered; otherwise PQ events
					// are always exported, even when QHarmEvent is not in the list.
					if(firstArchOnly)
						archList = new SmpArchiveTypes[] {archList[0]};
					else
						isPQ = true;
					// Each recognised archive adds 1000 progress units, so count is 1000 per
					// archive read for one record.
					foreach (SmpArchiveTypes arch in archList)
					{
						if (arch == SmpArchiveTypes.InstrArchMain)
						{
							isMain = true;
							count += 1000;
						}
						else if (arch == SmpArchiveTypes.DailyElmer)
						{
							isElmer = true;
							count += 1000;
						}
						else if (arch == SmpArchiveTypes.QHarmEvent)
						{
							isPQ = true;
							count += 1000;
						}
					}
				}
				if (!isMain && !isElmer && !isPQ)
					return null;

				// Total progress is the record count times the units per record: 4 records with
				// main and elmer archives give 4 × 2000 = 8000.
				DownloadProgressSummary total = new DownloadProgressSummary((uint)(record.Length * count), null);
				if (OM != null) OM.ReportProgress(total, null);

				// A session supplied by the caller is reused and left open; otherwise one is
				// created here and cleaned up in the finally block. transactionStarted is passed
				// by ref, so the caller learns that a transaction was begun on its session.
				Session = session == null ? ds.NewSession() : session;
				if (!transactionStarted)
				{
					ds.DataStore.BeginTransactionG(Session as Session);
					transactionStarted = true;
				}
				VerifyPluginLicense licensing = new VerifyPluginLicense();
				bool isLicensed = licensing.isPluginLicensed(typeof(StationExport));
				isLicensed = true;
				int dtArchLimit = 0;
				int monthlyLimit = 0;
				int PQLimit = 0;
				bool showMSG = false; //posílat MSG za každou stanici
				if (!isLicensed)
				{
					showMSG = true;
					if (record.Length > 3)
					{
						List<SmpMeasNameDB> list = new List<SmpMeasNameDB>();
						foreach (SmpMeasNameDB rec in record)
						{
							if (rec.identifyDB.IsUniArch)
							{
								list.Add(rec);
								if (list.Count >= 3)
								{
									if (ShowMessage(parentForm, OM, ref showMSG)) return null;
									record = list.ToArray();

								}
							}
						}
					}
					dtArchLimit = 5000; // každý archiv volám zvlášť
					monthlyLimit = 500;
					PQLimit = 50;

					if (dr == null)
					{
						//odhad velikosti DR podle now << nemá smysl
						dr = null;
						foreach (SmpMeasNameDB rec in record)
						{
							if (isMain)
								dr += ds.GetDateRange(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.InstrArchMain, rec.identifyDB), Session);
							if (isPQ)
								dr += ds.GetDateRange(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.QHarmEvent, rec.identifyDB), Session);
							if (isElmer)
								dr += ds.GetDateRange(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.DailyElmer, rec.identifyDB), Session);
						}
						if (dr.timeSpan.TotalDays > (7))
						{
							dr.DateMax = dr.DateMin.AddDays(7);
							if (ShowMessage(parentForm, OM, ref showMSG)) return null;
						}
						else
							dr = null;
					}
					else
					{
						if (dr.timeSpan.TotalDays > (7 * 1))
						{
							dr.DateMax = dr.DateMin.AddDays(7 * 1);
							if (ShowMessage(parentForm, OM, ref showMSG)) return null;
						}
					}
				}

				// One RecStats per exported station, in record order; the rows are later written
				// in this order.
				List<RecStats> stationStats = new List<RecStats>();
				// t remembers the last row type seen, so RecStats redoes its property lookups only
				// when the type changes; it is reset for each record.
				Type t = null;
				RecStats stat;
				int startCnt = 0;
				// FirstMain and LastMain collect the earliest and latest row time over all
				// archives read, not only the main one, and form the returned range.
				DateTime FirstMain = DateTime.MaxValue;
				DateTime LastMain = DateTime.MinValue;
				// lastTime limits progress reports to at most one per 200 ms.
				DateTime lastTime = DateTime.Now;
				Font headerFont = new Font("Tahoma", 16, FontStyle.Bold);
				Font headerFontSmall = new Font("Tahoma", 8, FontStyle.Bold);
				// Only universal-archive records get a statistics row. This is why stationStats can be
				// shorter than record.
				foreach (SmpMeasNameDB rec in record)
				{
					if (!rec.identifyDB.IsUniArch) continue;
					t = null;
					stat = new RecStats(rec);
					stationStats.Add(stat);
					int localCount;
					// Each archive block follows the same pattern: fetch rows, track the first and
					// last time, feed the rows to RecStats and report progress.
					if (isMain)
					{
						using (RowCollection list = ds.GetRows(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.InstrArchMain, rec.identifyDB), dr, Session, dtArchLimit, false, true))
						{
							localCount = list.Count;
							int startCnt2 = 0;
							DateTime First = DateTime.MaxValue;
							DateTime Last = DateTime.MinValue;
							foreach (UniArchiveBase row in list)
							{
								startCnt2++;
								if (First == DateTime.MaxValue)
									First = row.Time;
								Last = row.Time;
								Type t2 = row.GetType();
								if (t2 != t)
								{
									stat.SetMain(t2);
									t = t2;
								}
								stat.AddMain(row);
								if (OM != null)
								{
									if ((DateTime.Now - lastTime).TotalMilliseconds > 200)
									{
										// Progress within an archive is scaled to its 1000 units:
										// after 250 of 500 rows with startCnt 2000,
										// OperationsCompleted is 2000 + 250 × 1000 / 500 = 2500.
										// The long cast keeps startCnt2 × 1000 from overflowing
										// int.
										total.OperationsCompleted = startCnt + (int)((long)(startCnt2) * 1000 / localCount);
										OM.ReportProgress(total, null);
										lastTime = DateTime.Now;
										// Cancelling leaves only this row loop; the following
										// archives and records are still processed.
										if (OM.isCanceling) break;
									}
								}
							}
							if (First < FirstMain)
								FirstMain = First;
							if (Last > LastMain)
								LastMain = Last;
							// startCnt moves to the next 1000-unit block after each archive,
							// whether or not all its rows were read.
							startCnt += 1000;
						}
						if (!isLicensed && localCount >= dtArchLimit)
							if (ShowMessage(parentForm, OM, ref showMSG)) return null;
					}
					// PQ rows go to SetPQEvent and AddPQEvent; because t is shared, a type change
					// between archives re-runs the matching Set call.
					if (isPQ)
					{
						using (RowCollection list = ds.GetRows(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.QHarmEvent, rec.identifyDB), dr, Session, PQLimit, false, true))
						{
							localCount = list.Count;
							int startCnt2 = 0;
							DateTime First = DateTime.MaxValue;
							DateTime Last = DateTime.MinValue;
							foreach (UniArchiveBase row in list)
							{
								startCnt2++;
								if (First == DateTime.MaxValue)
									First = row.Time;
								Last = row.Time;
								Type t2 = row.GetType();
								if (t2 != t)
								{
									stat.SetPQEvent(t2);
									t = t2;
								}
								stat.AddPQEvent(row);
								if (OM != null)
								{
									if ((DateTime.Now - lastTime).TotalMilliseconds > 200)
									{
										total.OperationsCompleted = startCnt + (int)((long)(startCnt2) * 1000 / localCount);
										OM.ReportProgress(total, null);
										lastTime = DateTime.Now;
										if (OM.isCanceling) break;
									}
								}
							}
							if (First < FirstMain)
								FirstMain = First;
							if (Last > LastMain)
								LastMain = Last;
							startCnt += 1000;
						}
						if (!isLicensed && localCount >= PQLimit)
							if (ShowMessage(parentForm, OM, ref showMSG)) return null;
					}
					if (isElmer)
					{
						using (RowCollection list = ds.GetRows(rec, new ArchDescriptionDB((byte)SmpArchiveTypes.DailyElmer, rec.identifyDB), dr, Session, monthlyLimit, false, true))
						{
							localCount = list.Count;
							int startCnt2 = 0;
							DateTime First = DateTime.MaxValue;
							DateTime Last = DateTime.MinValue;
							foreach (UniArchiveBase row in list)
							{
								startCnt2++;
								if (First == DateTime.MaxValue)
									First = row.Time;
								Last = row.Time;
								Type t2 = row.GetType();
								if (t2 != t)
								{
									stat.SetElmer(t2);
									t = t2;
								}
								stat.AddElmer(row);
								if (OM != null)
								{
									if ((DateTime.Now - lastTime).TotalMilliseconds > 200)
									{
										total.OperationsCompleted = startCnt + (int)((long)(startCnt2) * 1000 / localCount);
										OM.ReportProgress(total, null);
										lastTime = DateTime.Now;
										if (OM.isCanceling) break;
									}
								}
							}
							if (First < FirstMain)
								FirstMain = First;
							if (Last > LastMain)
								LastMain = Last;
							// FinishElmer closes the last counter segment. It is also called in
							// the else branch, so energies that were never read become
							// NegativeInfinity and count as no data.
							stat.FinishElmer();
							startCnt += 1000;
						}
						if (!isLicensed && localCount >= monthlyLimit)
							if (ShowMessage(parentForm, OM, ref showMSG)) return null;
					}
					else
						stat.FinishElmer();
				}

				// Final report so progress ends at the exact number of units processed.
				if (OM != null)
				{
					total.OperationsCompleted = startCnt;
					OM.ReportProgress(total, null);
				}

				// Without CreateEmptyFiles, no file is written when no station collected any
				// value.
				if (config.CreateEmptyFiles == false)
				{
					bool anyData = false;
					foreach (RecStats st in stationStats)
					{
						if (st.IsAnyData())
						{
							anyData = true;
							break;
						}
					}
					if (anyData == false)
						return null;
				}
				// ExistFile may change fileName and Auto; when it returns true, nothing is written
				// and null is returned.
				if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
					return null;

				// Only an exact lower-case .xls extension gives XLS; any other extension is
				// written as CSV.
				EFileType fileType = Path.GetExtension(fileName) == ".xls" ? EFileType.XLS : EFileType.CSV;
				string dir = Path.GetDirectoryName(fileName);
				if (!Directory.Exists(dir))
					Directory.CreateDirectory(dir);

				ExportToXlsCsv export = new ExportToXlsCsv(fileName, fileType, config);

				// The widest row has 20 columns: 3 identification columns, 12 main cells, 4 energy
				// cells and 1 event count. The 5 rows are the title, interval, report name, blank
				// and column header rows that come before the station rows.
				export.SetRange(20, 5 + stationStats.Count, true);


				export.SetCellData(Resources.Translation.StationsReport);
				export.NextRow();
				export.SetCellData(Resources.Translation.Interval);
				export.SetCellData(dr.DateMin.ToLocalTime());
				export.SetCellData(dr.DateMax.ToLocalTime());
				export.NextRow();
				export.SetCellData(Resources.Translation.ReportOfTheHighestMeanValues);
				export.NextRow();
				export.NextRow();
				export.SetCellData(Resources.Translation.Object);
				export.SetCellData(Resources.Translation.RecordName);
				export.SetCellData(Resources.Translation.Model);
				// Each main statistic takes two cells, value and time, so an empty header cell
				// sits above each time column; RecStats.Export writes cells in this same order.
				if (isMain)
				{
					export.SetCellData(String.Format("{0} [kVA]", Resources.Translation.MaxApparentPower));
					export.SetCellData("");
					export.SetCellData(String.Format("{0} [kW]", Resources.Translation.MaxActivePower));
					export.SetCellData("");
					export.SetCellData(String.Format("{0} [kW]", Resources.Translation.MinActivePower));
					export.SetCellData("");
					export.SetCellData(String.Format("{0} [A]", Resources.Translation.MaxCurrent));
					export.SetCellData("");
					export.SetCellData(String.Format("{0} [V]", Resources.Translation.MinVoltageLL));
					export.SetCellData("");
					export.SetCellData(String.Format("{0} [V]", Resources.Translation.MaxVoltageLL));
					export.SetCellData("");

				}
				if (isElmer)
				{
					export.SetCellData(String.Format("{0} [kWh]", Resources.Translation.ActiveEnergyImport));
					export.SetCellData(String.Format("{0} [kWh]", Resources.Translation.ActiveEnergyExport));
					export.SetCellData(String.Format("{0} [kvar]", Resources.Translation.ReactiveEnergyInductive));
					export.SetCellData(String.Format("{0} [kvar]", Resources.Translation.ReactiveEnergyCapacitive));
				}
				if (isPQ)
				{
					export.SetCellData(Resources.Translation.PQEvents);
				}
				export.NextRow();
				foreach (RecStats r in stationStats)
				{
					r.Export(export, isMain, isElmer, isPQ);

					export.NextRow();
				}

				if(fileType == KMB.Types.EFileType.XLS)
				{
					// The XLS provider inside ExportToXlsCsv is read from its private provider
					// field by reflection, to set fonts, merged cells and column widths directly.
					FieldInfo info = typeof(ExportToXlsCsv).GetField("provider", BindingFlags.Instance | BindingFlags.NonPublic);
					ExportXlsProviderN xlssp = info.GetValue(export) as ExportXlsProviderN;

					// Cell (0, 0) holds the report title and gets the large font; row 4 is the
					// column header row and gets the small bold font across all 20 columns.
					DevExpress.XtraExport.ExportCacheCellStyle cs = xlssp.GetCellStyle(0, 0);
					cs.TextFont = headerFont;
					xlssp.SetCellStyle(0, 0, cs);

					cs = xlssp.GetCellStyle(0, 4);
					cs.TextFont = headerFontSmall;
					for(int i = 0 ; i < 20 ; i++)
						xlssp.SetCellStyle(i, 4, cs);

					// Each merge joins a main statistic's header cell with the empty cell to its
					// right, for the pairs starting at columns 3, 5, 7, 9, 11 and 13.
					xlssp.SetCellUnion(3, 4, 2, 1);
					xlssp.SetCellUnion(5, 4, 2, 1);
					xlssp.SetCellUnion(7, 4, 2, 1);
					xlssp.SetCellUnion(9, 4, 2, 1);
					xlssp.SetCellUnion(11, 4, 2, 1);
					xlssp.SetCellUnion(13, 4, 2, 1);

					//pokud chceme dynamicky width, tak toto nedělat
					xlssp.SetColumnWidth(0, 182);
					// Columns 15 to 18 are the energy columns when main statistics are present.
					xlssp.SetColumnWidth(1, 120);
					xlssp.SetColumnWidth(2, 120);
					xlssp.SetColumnWidth(15, 160);
					xlssp.SetColumnWidth(16, 160);
					xlssp.SetColumnWidth(17, 160);
					xlssp.SetColumnWidth(18, 160);
				}
				export.Close();

				// Null when no row was read from any archive.
				return FirstMain == DateTime.MaxValue ? null : new DateRange(FirstMain, LastMain);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Only a session created here is cleaned up; its transaction is rolled back, not
				// committed, and the session is disposed.
				if (session == null && Session != null)
				{
					if (transactionStarted)
					{
						ds.DataStore.RollBackTransactionG(Session as Session);
						transactionStarted = false;
					}
					Session.Dispose();
				}
			}
		}

		/// <summary>
		/// Shows the licence-limit warning only while showMSG is true, clearing the flag first so
		/// later limits stay silent. Returns true only when the user picks Cancel, after cancelling
		/// the operation, so the caller stops and returns null.
		/// </summary>
		public bool ShowMessage(Form frm, IOperationManager OM, ref bool showMSG)
		{
			if (showMSG == false)
				return false;
			showMSG = false;
			if (ShowMessage(frm, Resources.Translation.ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPleaseApplyForLicenceForUnlimitedFeatures, Resources.Translation.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, DialogResult.OK) == DialogResult.Cancel)
			{
				if (OM != null)
					OM.CancelOperation();
				Log.Debug("Export statistics was canceled after unlicensed limit reached");
				return true;
			}
			return false;
		}

		/// <summary>
		/// With no form, the default result comes back without a dialog, so runs without a UI carry
		/// on. Otherwise Invoke shows the box on the form's thread and waits, and the captured dr
		/// carries the answer back.
		/// </summary>
		public static DialogResult ShowMessage(Form frm, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultRes)
		{
			if (frm == null)
				return defaultRes;
			DialogResult dr = DialogResult.None;
			frm.Invoke(new MethodInvoker(delegate { dr = MessageBox.Show(text, caption, buttons, icon); }));
			return dr;
		}
		#endregion

		#region InnerClass RecStats
		/// <summary>
		/// Collects statistics for one record across all its archive rows. Extremes start at the
		/// opposite float limit and energy totals end as NegativeInfinity when unread; Export and
		/// IsAnyData treat these sentinels as no value. A Set method must run for a row type before
		/// the matching Add calls, since Add with a null accessor does nothing.
		/// </summary>
		private class RecStats
		{
			SmpMeasNameDB rec;
			float maxS;
			float maxP;
			float minP;

			float maxI;

			float maxU;
			float minU;

			DateTime maxTS;
			DateTime maxTP;
			DateTime minTP;
			DateTime maxTI;
			DateTime maxTU;
			DateTime minTU;

			/// <summary>
			/// Number of PQ event rows whose Type field is at most 5.
			/// </summary>
			int PQCnt;

			/// <summary>
			/// EPp to EQC are the energy totals. The L fields hold each counter's value at the
			/// start of the current segment and the Prev fields the last valid reading; both start
			/// at double.MaxValue.
			/// </summary>
			double EPp;
			double EPm;
			double EQL;
			double EQC;
			double EPpL;
			double EPmL;
			double EQLL;
			double EQCL;
			double EPpPrev;
			double EPmPrev;
			double EQLPrev;
			double EQCPrev;

			PropertyDescEx propS;
			PropertyDescEx propP;
			PropertyDescEx propI1;
			PropertyDescEx propI2;
			PropertyDescEx propI3;
			PropertyDescEx propI4;
			PropertyDescEx propI5;
			PropertyDescEx propI6;
			PropertyDescEx propI7;
			PropertyDescEx propI8;
			PropertyDescEx propU12;
			PropertyDescEx propU23;
			PropertyDescEx propU31;
			PropertyDescEx propEPp;
			PropertyDescEx propEPm;
			PropertyDescEx propEQL;
			PropertyDescEx propEQC;

			/// <summary>
			/// Compiled getter for the byte field Type of PQ event rows; null when the row type has
			/// no such field.
			/// </summary>
			KMB.Types.FieldAcces.FieldGetDelegate<byte> fType = null;

			public RecStats(SmpMeasNameDB rec)
			{
				this.rec = rec;

				maxS = float.MinValue;
				maxP = float.MinValue;
				minP = float.MaxValue;

				maxI = float.MinValue;

				maxU = float.MinValue;
				minU = float.MaxValue;

				EPp = 0;
				EPm = 0;
				EQL = 0;
				EQC = 0;
				EPpL = double.MaxValue;
				EPmL = double.MaxValue;
				EQLL = double.MaxValue;
				EQCL = double.MaxValue;
				EPpPrev = double.MaxValue;
				EPmPrev = double.MaxValue;
				EQLPrev = double.MaxValue;
				EQCPrev = double.MaxValue;
			}

			public void SetMain(Type t)
			{
				// GetProp tries the averaged quantity name first and falls back to the plain one,
				// so both row layouts are handled.
				propS = GetProp("S_avg_3S_C", "S_3S_C", t);
				propP = GetProp("P_avg_3P_C", "P_3P_C", t);

				propU12 = GetProp("U_avg_U12_C", "U_U12_C", t);
				propU23 = GetProp("U_avg_U23_C", "U_U23_C", t);
				propU31 = GetProp("U_avg_U31_C", "U_U31_C", t);

				propI1 = GetProp("I_avg_I1_C", "I_I1_C", t);
				propI2 = GetProp("I_avg_I2_C", "I_I2_C", t);
				propI3 = GetProp("I_avg_I3_C", "I_I3_C", t);
				propI4 = GetProp("I_avg_I4_C", "I_I4_C", t);
				propI5 = GetProp("I_avg_I5_C", "I_I5_C", t);
				propI6 = GetProp("I_avg_I6_C", "I_I6_C", t);
				propI7 = GetProp("I_avg_I7_C", "I_I7_C", t);
				propI8 = GetProp("I_avg_I8_C", "I_I8_C", t);
			}

			public void AddMain(UniArchiveBase row)
			{
				SetMax(propS, row, ref maxS, ref maxTS);
				SetMaxMin(propP, row, ref maxP, ref minP, ref maxTP, ref minTP);

				// All eight currents feed one maximum, so maxI is the highest current on any
				// channel, with the time it occurred.
				SetMax(propI1, row, ref maxI, ref maxTI);
				SetMax(propI2, row, ref maxI, ref maxTI);
				SetMax(propI3, row, ref maxI, ref maxTI);
				SetMax(propI4, row, ref maxI, ref maxTI);
				SetMax(propI5, row, ref maxI, ref maxTI);
				SetMax(propI6, row, ref maxI, ref maxTI);
				SetMax(propI7, row, ref maxI, ref maxTI);
				SetMax(propI8, row, ref maxI, ref maxTI);

				// Likewise, the three line-to-line voltages share one maximum and one minimum.
				SetMaxMin(propU12, row, ref maxU, ref minU, ref maxTU, ref minTU);
				SetMaxMin(propU23, row, ref maxU, ref minU, ref maxTU, ref minTU);
				SetMaxMin(propU31, row, ref maxU, ref minU, ref maxTU, ref minTU);
			}
			public void SetPQEvent(Type t)
			{
				FieldInfo fi = t.GetField("Type");
				fType = fi == null ? null : KMB.Types.FieldAcces.GetFieldGetDelegate<byte>(fi);
			}
			public void AddPQEvent(UniArchiveBase row)
			{
				if (fType == null) return;
				byte Type = fType(row);
				// Rows whose Type is above 5 are not counted.
				if (Type <= 5)
					PQCnt++;
			}
			public void NoPQ()
			{
				PQCnt = int.MinValue;
			}

			public void SetElmer(Type t)
			{
				// Each energy counter has a single name, with no fallback.
				propEPp = PropertyDescEx.GetByName2("3EP+_C", t);
				propEPm = PropertyDescEx.GetByName2("3EP-_C", t);
				propEQL = PropertyDescEx.GetByName2("3EQL_C", t);
				propEQC = PropertyDescEx.GetByName2("3EQC_C", t);
			}

			public void AddElmer(UniArchiveBase row)
			{
				AddElmer(propEPp, row, ref EPp, ref EPpPrev, ref EPpL);
				AddElmer(propEPm, row, ref EPm, ref EPmPrev, ref EPmL);
				AddElmer(propEQL, row, ref EQL, ref EQLPrev, ref EQLL);
				AddElmer(propEQC, row, ref EQC, ref EQCPrev, ref EQCL);
			}

			public void FinishElmer()
			{
				FinishElmer(ref EPp, ref EPpPrev, ref EPpL);
				FinishElmer(ref EPm, ref EPmPrev, ref EPmL);
				FinishElmer(ref EQL, ref EQLPrev, ref EQLL);
				FinishElmer(ref EQC, ref EQCPrev, ref EQCL);
			}

			public void Export(ExportToXlsCsv export, bool isMain, bool isElmer, bool isPQ)
			{
				export.SetCellData(rec.identifyDB.objekt.ToString());
				export.SetCellData(rec.measName);
				export.SetCellData(rec.identifyDB.ToString());
				if (isMain)
				{
					// Power values are divided by 1000 for the kVA and kW columns; current and
					// voltage are written as read. A sentinel writes "- -" in both the value and
					// the time cell.
					AddData1000(maxS, float.MinValue, maxTS, export);
					AddData1000(maxP, float.MinValue, maxTP, export);
					AddData1000(minP, float.MaxValue, minTP, export);
					AddData(maxI, float.MinValue, maxTI, export);
					AddData(minU, float.MaxValue, minTU, export);
					AddData(maxU, float.MinValue, maxTU, export);
				}
				if (isElmer)
				{
					AddData(EPp, export);
					AddData(EPm, export);
					AddData(EQL, export);
					AddData(EQC, export);
				}
				if (isPQ)
				{
					// The count is written as is, zero included.
					export.SetCellData(PQCnt);
				}
			}

			private void AddData1000(float val, float noVal, DateTime time, ExportToXlsCsv export)
			{
				if (val == noVal)
				{
					export.SetCellData("- -");
					export.SetCellData("- -");
				}
				else
				{
					export.SetCellData(val / 1000);
					export.SetCellData(time.ToLocalTime());
				}
			}
			private void AddData(float val, float noVal, DateTime time, ExportToXlsCsv export)
			{
				if (val == noVal)
				{
					export.SetCellData("- -");
					export.SetCellData("- -");
				}
				else
				{
					export.SetCellData(val);
					export.SetCellData(time.ToLocalTime());
				}
			}

			/// <summary>
			/// NegativeInfinity, set by FinishElmer when no reading was valid, writes "- -";
			/// otherwise the total is divided by 1000, so 152000 becomes 152.
			/// </summary>
			private void AddData(double val, ExportToXlsCsv export)
			{
				if (val == double.NegativeInfinity)
					export.SetCellData("- -");
				else
					export.SetCellData(val / 1000);
			}

			/// <summary>
			/// Sums a cumulative counter across resets. Each drop below Prev closes a segment,
			/// adding Prev minus its start Last, and opens a new one at tmp. The first valid
			/// reading adds 0, since Prev and Last are both double.MaxValue. For readings 100, 150,
			/// 170, 20, 50, the drop at 20 adds 70 and FinishElmer adds 30, a total of 100.
			/// </summary>
			private void AddElmer(PropertyDescEx prop, UniArchiveBase row, ref double Sum, ref double Prev, ref double Last)
			{
				if (prop == null)
					return;

				object val = prop.GetValue(row);
				double tmp;
				if (val is double)
					tmp = (double)val;
				else if (val is float)
					tmp = (float)val;
				else
					return;

				// NaN, infinite and extreme readings are skipped and leave the segment unchanged.
				if (KMBConvert.IsNaNInfinityOrMaxMin(tmp)) return;
				if (tmp < Prev)
				{
					Sum += Prev - Last;
					Last = tmp;
				}
				Prev = tmp;
			}

			/// <summary>
			/// Adds the open segment. If no valid reading was seen, Prev is still MaxValue and the
			/// total becomes NegativeInfinity as the no-data mark.
			/// </summary>
			private void FinishElmer(ref double Sum, ref double Prev, ref double Last)
			{
				if (Prev == double.MaxValue)
				{
					Sum = double.NegativeInfinity;
					return;
				}
				Sum += Prev - Last;
			}

			private PropertyDescEx GetProp(String name, String name2, Type t)
			{
				PropertyDescEx prop = PropertyDescEx.GetByName2(name, t);
				return prop != null ? prop : PropertyDescEx.GetByName2(name2, t);
			}

			/// <summary>
			/// Non-float values and null accessors are ignored. The validity check runs only for a
			/// would-be new maximum, and it keeps invalid extremes from replacing the value or
			/// being taken for the sentinel.
			/// </summary>
			private void SetMax(PropertyDescEx prop, UniArchiveBase row, ref float max, ref DateTime maxT)
			{
				if (prop == null) return;
				object val = prop.GetValue(row);
				if (val is float)
				{
					float tmp = (float)val;
					if (tmp > max)
					{
						if (KMBConvert.IsNaNInfinityOrMaxMin(tmp)) return;
						max = tmp;
						maxT = row.Time;
					}
				}
			}

			private void SetMaxMin(PropertyDescEx prop, UniArchiveBase row, ref float max, ref float min, ref DateTime maxT, ref DateTime minT)
			{
				if (prop == null) return;
				object val = prop.GetValue(row);
				if (val is float)
				{
					float tmp = (float)val;
					if (tmp > max)
					{
						// An invalid value returns here and skips the minimum check as well.
						if (KMBConvert.IsNaNInfinityOrMaxMin(tmp)) return;
						max = tmp;
						maxT = row.Time;
					}
					if (tmp < min)
					{
						if (KMBConvert.IsNaNInfinityOrMaxMin(tmp)) return;
						min = tmp;
						minT = row.Time;
					}
				}
			}

			/// <summary>
			/// True when any statistic has left its starting sentinel; zero events with everything
			/// else empty counts as no data.
			/// </summary>
			public bool IsAnyData()
			{
				return (maxS != float.MinValue ||
						maxP != float.MinValue ||
						minP != float.MaxValue ||

						maxI != float.MinValue ||

						maxU != float.MinValue ||
						minU != float.MaxValue ||

						EPp != double.NegativeInfinity ||
						EPm != double.NegativeInfinity ||
						EQL != double.NegativeInfinity ||
						EQC != double.NegativeInfinity ||

						PQCnt != 0);
			}

		}
		#endregion
	}
}
