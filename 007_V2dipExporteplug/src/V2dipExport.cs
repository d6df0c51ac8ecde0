/*
 * Exports RMS archive rows of one or more measurement records to V2dip-style text files, one file
 * per distinct event time. Export first collects the rows of each record from the data source. It
 * then walks every row, looking up property descriptors again only when the row type changes, and
 * opens a new file when the event time changes. Each file gets a header built by GetCfgStr from
 * the configuration in force at that time, then one line per sample. The thread culture is set to
 * en-GB for the whole run and restored in finally, where a session created here is also committed
 * and disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ENVIS.Facade;
using KMB.Structures.SMP;
using KMB.Types;
using System.Windows.Forms;
using ENVIS.Model;
using KMB.Structures;
using System.Globalization;
using System.Threading;
using DevExpress.Xpo;
using QUADETOR.IO;
using System.IO;
using KMB.Lib;

namespace V2dipExport.eplug
{
	[PluginIDAttribute(1540)] // MUST BE the same as ID in Database
	[PluginDescAttribute("V2dipExport", "Export to V2dip format.")]
	[PluginDescAttribute("cs", "V2dipExport", "Umožňuje exportovat záznamy do V2dip fomátu.")]
	[PluginDescAttribute("de", "V2dipExport", "Nach V2dip exportieren.")]
	public class V2dipExport : IExportPlugin
	{
		public const int Cislic = 5;
		public CultureInfo lastCI;
		#region ISmpPlugin Members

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
			get
			{
				return 
					new SmpArchiveTypes[]{ 
						SmpArchiveTypes.RMS
					};
			}
		}

		public bool ShowMainConfig
		{
			get { return false; }
		}

		#endregion

		#region IExportPlugin Members

		/// <summary>
		/// Only the folder of the chosen file is used; Export builds its own file names inside it.
		/// </summary>
		public string GetFilter()
		{
			return "V2dip text file (*.txt) Select directory (file is not used!)|*.txt";
		}

		#endregion

		#region ISettingPlugin Members

		public SettingPanel CreatePanel()
		{
			return null;
		}

		public Type GetSettingType()
		{
			return null;
		}
		#endregion

		#region ISmpPlugin Members


		/// <summary>
		/// Returns null on every path. An empty or null record list returns before the culture or
		/// session is touched. Nothing is exported unless archList is null or, after trimming to
		/// its first entry when firstArchOnly is set, still contains RMS.
		/// </summary>
		public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref ResultEnum Auto, bool firstArchOnly)
		{
			if (record == null || record.Length <= 0) {
				return null;
			}
			lastCI = Thread.CurrentThread.CurrentCulture;
			// Fixes number and date formatting for every string.Format and ToString call below;
			// lastCI holds the caller's culture so the finally block can restore it.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			IDisposable aSession = null;
			try {
				bool RMS = false;
				if(archList == null)
				{
					//no problem
					RMS = true;
				}
				else
				{
					if (firstArchOnly) {
						archList = new SmpArchiveTypes[] { archList[0] };
					}
					foreach (SmpArchiveTypes arch in archList) {
						if (arch == SmpArchiveTypes.RMS) {
							RMS = true;
							break;
						}
					}
				}
				if (!RMS) {
					return null;			
				}
				int cnt = 0;
				DownloadProgressSummary pr = new DownloadProgressSummary(0, null);
				// A caller-supplied session is used as is; otherwise a new one is created, which
				// the finally block commits and disposes. The ref flag tells the caller that a
				// transaction is now open.
				aSession = session == null ? ds.NewSession() : session;
				if (!transactionStarted) {
					ds.DataStore.BeginTransactionG(aSession as Session);
					transactionStarted = true;
				}
				List<TupleC<SmpMeasNameDB, RowCollection>> datas = new List<TupleC<SmpMeasNameDB, RowCollection>>();
				foreach (SmpMeasNameDB r in record) {
						ENVIS.Model.ArchDescriptionDB descr = ArchDescriptionDB.CreateArchiveDescription((byte)SmpArchiveTypes.RMS, r.identifyDB);
						if (descr == null)
						{
							//no problem
							continue;
						}
						// Records without rows are disposed at once and left out of datas; kept
						// collections are disposed after they are written.
						RowCollection rows = ds.GetRows(r, descr, dr, aSession, 0, false);
						if (rows.Count > 0)
						{
							cnt += rows.Count;
							if (OM != null)
							{
								OM.ReportProgress(pr, null);
							}
							pr.OperationCount = (uint)cnt;
							datas.Add(new TupleC<SmpMeasNameDB, RowCollection>(r, rows));
						}
						else
						{
							rows.Dispose();
							rows = null;
						}
				}

				// With no rows but CreateEmptyFiles set, execution goes on, yet with datas empty
				// no file is opened.
				if (cnt == 0 && !config.CreateEmptyFiles) return null;

				string folderName = Path.GetDirectoryName(fileName);
				#region Variables

				
				StreamWriter stream = null;

				PropertyDescEx pd_TimeLocal = null;
				PropertyDescEx pd_DU = null;
				PropertyDescEx pd_U = null;
				PropertyDescEx pd_Skip = null;
				PropertyDescEx pd_SampleRate = null;
				PropertyDescEx pd_phiU = null;



				DateTime lastProgress = DateTime.Now;

				ushort Skip = 0;
				float SampleRate = 0;
				int _cnt = 0;
				string headerFormat = null;
				string measNo = null;
				#endregion

				foreach (TupleC<SmpMeasNameDB, RowCollection> data in datas) {



					// Per-record state: tk is the row type whose descriptors are loaded, skipRows
					// marks rows of that type as unusable, and lastTime is the event time of the
					// open file.
					bool skipRows = true;
					Type tk = null;
					DateTime lastTime = DateTime.MinValue;
					bool isI = false;
					IList<UniConfig> configs = ds.DataStore.GetConfs(data.Item1, dr, aSession as Session);
					headerFormat = "{0:MM/dd/yy HH:mm:ss.fffffff}, , , {1}, , , , , , , , A";
					measNo = null;
					int cfgcnt;
					DateTime nextCfg;
					// With no configurations, nextCfg is MaxValue, so the lookup below never runs
					// and the default header is kept; otherwise MinValue forces a lookup at the
					// first event.
					if (configs == null || configs.Count == 0) {
						cfgcnt = 0;
						nextCfg = DateTime.MaxValue;
					} else {
						cfgcnt = configs.Count;
						nextCfg = DateTime.MinValue;
					}
					int cfgIndex = 0;
					foreach (UniArchiveBase item in data.Item2) {



						if (OM != null) {
							if ((DateTime.Now - lastProgress).TotalMilliseconds > 200) {
								pr.OperationsCompleted = _cnt;
								OM.ReportProgress(pr, null);
								lastProgress = DateTime.Now;
							}
						}
						Type ti = item.GetType();
						// If the type has no ΔU2 property, the ΔI2 names are tried and the record
						// is written in the current layout (isI).
						if (ti != tk) {
							isI = false;
							#region Definition
							pd_TimeLocal = PropertyDescEx.GetByName2("Time of event_C", ti);
							pd_DU = PropertyDescEx.GetByName2("ΔU2_C", ti);
							if (pd_DU == null) {
								pd_DU = PropertyDescEx.GetByName2("ΔI2_C", ti);
								isI = true;
							}
							if (isI) {
								pd_U = PropertyDescEx.GetByName2("I2_C", ti);
								pd_phiU = PropertyDescEx.GetByName2("φI2_C", ti);
							} else {
								pd_U = PropertyDescEx.GetByName2("U2_C", ti);
								pd_phiU = PropertyDescEx.GetByName2("φU2_C", ti);
							}
							pd_SampleRate = PropertyDescEx.GetByName2("Sample Rate_C", ti);
							pd_Skip = PropertyDescEx.GetByName2("Skip_C", ti);

							tk = ti;

							// Rows of a type lacking the time, delta or sample-rate property are
							// skipped and not counted.
							skipRows = pd_TimeLocal == null || pd_DU == null || pd_SampleRate == null;
							#endregion
						}

						if (skipRows) continue;

						_cnt++;
						DateTime timeOnly = item.TimeLocal;
						float[] DU = (float[])pd_DU.GetValue(item);
						Skip = pd_Skip == null ? (ushort)0 : (ushort)pd_Skip.GetValue(item);
						SampleRate = (float)pd_SampleRate.GetValue(item);
						DateTime timeDateU = (DateTime)pd_TimeLocal.GetValue(item);
						// A new event time opens a new file. The config lookup compares the
						// event's UTC time with each key.Time from cfgIndex on and takes the first
						// one that is later. Example: configs at 10:00 and 12:00, event at 11:00
						// gives the 12:00 header and nextCfg 12:00; a later event at 13:00 runs
						// past the end, so the last config is used and nextCfg becomes MaxValue.
						if (timeDateU != lastTime) {
							DateTime _timeDateU = timeDateU.ToUniversalTime();
							//next time
							if (_timeDateU >= nextCfg) {
								//next index
								while (true) {
									if (cfgIndex >= cfgcnt) {
										if (cfgcnt > 0) {
											headerFormat = GetCfgStr(configs[cfgcnt - 1], isI, out measNo);
										}
										nextCfg = DateTime.MaxValue;
										break;
									} else {
										nextCfg = configs[cfgIndex].key.Time;
										if (_timeDateU < nextCfg) {
											headerFormat = GetCfgStr(configs[cfgIndex++], isI, out measNo);
											break;
										}
										cfgIndex++;
									}
								}
							}

							//new file
							if (stream == null){ 
								if (!Directory.Exists(folderName)) 
								{
									Directory.CreateDirectory(folderName);
								}
							}
							else
							{
								stream.Flush();
								stream.Close();
							}

							fileName = folderName + "\\" + KMBConvert.CorrectFileName(((isI)? "I" : "U") + string.Format("_{0:yy.MM.dd_HHmmss.ff}_{1}.txt", timeDateU, measNo), '_');
							// When ExistFile returns true, the whole export stops with null; the
							// finally block still restores the culture and commits.
							if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
							{
								return null;
							}
							
							stream = new StreamWriter(fileName, false, Encoding.UTF8, 250000);
							stream.WriteLine();
							stream.WriteLine(isI ? "tZS, No_MZSP, fVZ, dI2PH, tPH_I, U0PH, tPH_U, NF1_2, dtF1_2, tPre, tPost, No_RVN, Popud, Typ_F" : "tZS, No_MZSN, R_DTS, fVZ, dU2PH, tPH, NF1_2, dtF1_2, tPre, tPost, No_DTS, Typ_F");
							// In headerFormat, {0} is the event time and {1} the sample rate; the
							// other fields were filled in by GetCfgStr.
							stream.WriteLine(string.Format(headerFormat, timeDateU, SampleRate));
							stream.WriteLine();
							string str;
							if (isI) {
								str = "t, dI2";
								if(pd_U != null) str += ", I2";
								if(pd_phiU != null) str += ", fiI2";
							} else {
								str = "t, dU2";
								if(pd_U != null) str += ", U2";
								if(pd_phiU != null) str += ", fiU2";
							}
							stream.WriteLine(str);

							lastTime = timeDateU;
						}
						// sr is the last sample index, and the loops start at Skip, so the first
						// Skip samples are not written. Each sample is stamped at item.TimeLocal
						// plus i/SampleRate seconds in ticks; with SampleRate 1000 and i = 5, that
						// is 50000 ticks, or 5 ms.
						int sr = DU.Length - 1;
						float[] U = pd_U == null ? null : (float[])pd_U.GetValue(item);
						float[] phi = pd_phiU == null ? null : (float[])pd_phiU.GetValue(item);
						#region write
						// Magnitude and phase columns are only written when their arrays hold
						// index sr.
						if (U == null || U.Length <= sr) {
							if (phi == null || phi.Length <= sr) {
								for (int i = Skip; i <= sr; i++) {
									stream.WriteLine(string.Format("{0:HH:mm:ss.fffffff}, {1}", timeOnly.AddTicks((long)(i / SampleRate * 10000000)), DU[i]));
								}
							} else {
								for (int i = Skip; i <= sr; i++) {
									stream.WriteLine(string.Format("{0:HH:mm:ss.fffffff}, {1}, {2}", timeOnly.AddTicks((long)(i / SampleRate * 10000000)), DU[i], phi[i]));
								}
							}
						} else {
							if (phi == null || phi.Length <= sr) {
								for (int i = Skip; i <= sr; i++) {
									stream.WriteLine(string.Format("{0:HH:mm:ss.fffffff}, {1}, {2}", timeOnly.AddTicks((long)(i / SampleRate * 10000000)), DU[i], U[i]));
								}
							} else {
								for (int i = Skip; i <= sr; i++) {
									stream.WriteLine(string.Format("{0:HH:mm:ss.fffffff}, {1}, {2}, {3}", timeOnly.AddTicks((long)(i / SampleRate * 10000000)), DU[i], U[i], phi[i]));
								}
							}
						}
						#endregion
					}
					data.Item2.Dispose();
					data.Item2 = null;
				}
				// Closes the last open file, since files are otherwise closed only when the next
				// one opens.
				if (stream != null) { stream.Flush(); stream.Close(); }
				pr.OperationsCompleted = _cnt;
				if (OM != null) {
					OM.ReportProgress(pr, null);
				}

			}
			catch (Exception ex) {
				throw ex;
			} finally {
				Thread.CurrentThread.CurrentCulture = lastCI;
				// Only a session created here is committed and disposed; a caller's session keeps
				// its transaction open, and transactionStarted stays true.
				if (session == null && aSession != null) {
					if (transactionStarted) {
						ds.DataStore.CommitTransactionG(aSession as Session);
						transactionStarted = false;
					}
					aSession.Dispose();
				}
			};

			return null;
		}

		/// <summary>
		/// Builds the header format from a stored configuration and returns the measurement number
		/// through mzs. A null config gives the default header with blank fields. Placeholders {0}
		/// and {1} are left for the caller.
		/// </summary>
		private string GetCfgStr(UniConfig cfg, bool isI, out string mzs) {
			mzs = null;
			if (cfg == null) {
				return "{0:MM/dd/yy HH:mm:ss.fffffff}, , , {1}, , , , , , , , A";
			}
					UniversalConfigs configsGen = new UniversalConfigs();
					configsGen.SetConfigDescription(new ByteArray(cfg.Description.Data));
					configsGen.SetConfigData(new ByteArray(cfg.Data.Data));
					int ic = configsGen.GetConfIC("General");
					byte[] note2 = configsGen.GetValue<byte[]>(ic, "Notebook2", null);
					string tableIn_MZSP = null;
					string tableIn_MZSN = null;
					string tableIn_RDTS = null;
					string tableIn_NoDTS = null;
					string tableIn_NoRVN = null;
					if (note2 != null) {
						string[] parts = KMBConvert.BytesToString(note2).Split('|');
						// Notebook2 holds '|'-separated key/value pairs. For example,
						// "No_MZSN|12|R_DTS|1,5" gives MZSN "12" and RDTS "1.5". Unknown keys are
						// ignored.
						for (int i = 0, len = parts.Length; i < len; i += 2) {
							switch (parts[i]) {
								case "No_MZSP":
									tableIn_MZSP = parts[i + 1];
									break;
								case "No_MZSN":
									tableIn_MZSN = parts[i + 1];
									break;
								case "R_DTS":
									tableIn_RDTS = parts[i + 1].Replace(",",".");
									break;
								case "No_DTS":
									tableIn_NoDTS = parts[i + 1];
									break;
								case "No_RVN":
									tableIn_NoRVN = parts[i + 1];
									break;
							}
						}
					}
					ic = configsGen.GetConfIC("Unbalance");
					float dt = 0.00111111f;
					string tableIn_U2 = null;
					string tableIn_U2time = null;
					string tableIn_dtFStart = null;
					string tableIn_dtFEnd = null;
					string tableIn_Tpre = null;
					string tableIn_Tpost = null;
					string tableIn_U0 = null;
					string tableIn_U0time = null;
					string tableIn_TypF = null;

					float f1 = configsGen.GetValue<float>(ic, "u2Uph", 1);
					tableIn_U2 = f1.ToString();

					// Example: u2Tph 900 gives 900 × 0.00111111 + 0.0001 ≈ 1.0001, written as "1".
					f1 = configsGen.GetValue<int>(ic, "u2Tph", 1) * dt + 0.0001f;
					tableIn_U2time = f1.ToString("0.###");

					f1 = configsGen.GetValue<int>(ic, "Npp", 1) * 0.5f;
					tableIn_dtFStart = f1.ToString("0.#");

					// Equals (dTpp − Npp) × 0.01. For example, dTpp 10 and Npp 4 give "0.06",
					// while dtFStart above gives "2".
					f1 = configsGen.GetValue<int>(ic, "dTpp", 1) * 0.5f * 0.02f - configsGen.GetValue<int>(ic, "Npp", 1) * 0.5f * 0.02f;
					tableIn_dtFEnd = f1.ToString("0.##");

					f1 = configsGen.GetValue<int>(ic, "Tpre", 1) * dt + 0.0025f;
					tableIn_Tpre = f1.ToString("0.#");

					f1 = configsGen.GetValue<int>(ic, "Tpost", 1) * dt + 0.0025f;
					tableIn_Tpost = f1.ToString("0.#");


					f1 = configsGen.GetValue<float>(ic, "u0Uph", 1);
					tableIn_U0 = f1.ToString();

					f1 = configsGen.GetValue<int>(ic, "u0Tph", 1) * dt + 0.0001f;
					tableIn_U0time = f1.ToString("0.###");

					// A modeI that is missing (-1) or outside 0–2 leaves Typ_F empty; only the
					// current layout writes it.
					int modeI = configsGen.GetValue<int>(ic, "modeI", -1);
					switch (modeI) {
						case 0:
							tableIn_TypF = "dI2";
							break;
						case 1:
							tableIn_TypF = "U0";
							break;
						case 2:
							tableIn_TypF = "dI2&U0";
							break;
					}
					if (isI) {
						// Current mode prefers No_MZSP and voltage mode prefers No_MZSN, each
						// falling back to the other. The field order matches the column line
						// written at file start.
						mzs = (tableIn_MZSP == null) ? tableIn_MZSN : tableIn_MZSP;
						return "{0:MM/dd/yy HH:mm:ss.fffffff}, " + mzs + ", {1}, " + tableIn_U2 + ", " + tableIn_U2time + ", " + tableIn_U0 + ", " + tableIn_U0time + ", " + tableIn_dtFStart + ", " + tableIn_dtFEnd + ", " + tableIn_Tpre + ", " + tableIn_Tpost + ", " + tableIn_NoRVN + ", " + tableIn_TypF + ", A";
					} else {
						mzs = (tableIn_MZSN == null) ? tableIn_MZSP : tableIn_MZSN;
						return "{0:MM/dd/yy HH:mm:ss.fffffff}, " + mzs + ", " + tableIn_RDTS + ", {1}, " + tableIn_U2 + ", " + tableIn_U2time + ", " + tableIn_dtFStart + ", " + tableIn_dtFEnd + ", " + tableIn_Tpre + ", " + tableIn_Tpost + ", " + tableIn_NoDTS + ", A";
					}
		}

		#endregion
	}
}
