/*
 * Exports the archive rows of one measurement record into a single PQDIF file. Export reads rows
 * per archive type, with row-count and seven-day caps when the plugin is unlicensed, builds the
 * file under a random temporary path and passes each non-empty row set to AddArchive. AddArchive
 * writes PQ oscillogram, event-trend and event rows as one observation per row, universal-archive
 * waveforms through AddOscillogramUni, and other archives as one periodic observation built by
 * GetChannels. The nested classes carry channel, series and record data between these steps. The
 * helpers map unit strings, quantity names and property metadata to PQDIF phases, units and
 * identifier arrays. The finally block disposes rows, closes a session it opened itself and moves
 * the temporary file to the requested name.
 */
using System;
using System.Collections.Generic;
using PQDIFNet;
using ENVIS.Model;
using ENVIS.Facade;
using KMB.Types;
using KMB.Structures.SMP;
using System.IO;
using System.Threading;
using System.Data;
using KMB.Structures;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using log4net;
using System.Globalization;
using DevExpress.Xpo;

namespace PQDif
{
    public partial class PQDif
    {
        /// <summary>
        /// Logger for the start, cancel, size warning and timing messages of the export.
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(typeof(PQDif));
        #region Exp

        /// <summary>
        /// Parameterless delegate that ShowMessage passes to Invoke so MessageBox.Show runs on the
        /// form's thread.
        /// </summary>
        public delegate void SimpleDelegate();

        /// <summary>
        /// Bundles the arguments of one export with the culture and UI culture to use for it.
        /// </summary>
        private class ExportWorkItem
        {
            public string fileName;
            public SmpArchiveTypes[] archList;
            public DateRange range;
            public SmpArcConfig arc;
            public SmpMeasNameDB Record;
            public IDataSource DataSource;
            public CultureInfo Culture;
            public CultureInfo UiCulture;
            public ExportWorkItem(string fileName, SmpArchiveTypes[] archList, DateRange dr, SmpArcConfig arc, SmpMeasNameDB record, IDataSource ds, CultureInfo cc, CultureInfo cUIc)
            {
                this.fileName = fileName;
                this.archList = archList;
                this.arc = arc;
                DataSource = ds;
                range = dr;
                Record = record;
                Culture = cc;
                UiCulture = cUIc;
            }
        }

        /// <summary>
        /// Runs one export and returns the union of the time ranges written. It returns null when
        /// the user cancels at the license warning, when there are no rows and createEmptyFiles is
        /// false, or when ExistFile stops the export. Rows are read first for every type in
        /// archList, with null meaning all archive numbers, then written archive by archive. A
        /// session passed in is used but never disposed. transactionStarted is passed by reference,
        /// so a transaction begun here is visible to the caller.
        /// </summary>
        public static DateRange Export(string fileName, SmpArchiveTypes[] archList,
            string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB record, IDataSource ds,
            IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm,
            ref ResultEnum Auto, bool createEmptyFiles, bool firstArchOnly)
        {
            // q is the session used for every read: either the caller's session or a new one that
            // the finally block disposes.
            IDisposable q = null;
            List<RowCollection> Rows = null;
            string newFn = null;
            try
            {
                // Keeps only the first entry, so archList must then be non-null and non-empty.
                if (firstArchOnly) archList = new SmpArchiveTypes[] { archList[0] };

                VerifyPluginLicense vpl = new VerifyPluginLicense();
                // Without a license, at most limitRow rows in total are exported and the range is
                // cut to seven days.
                bool limitRecords = !vpl.isPluginLicensed(typeof(PQDifExport));

                Log.Debug(string.Format("PQDif Export start: {0}\r\nRecord:{1}", fileName, record.MeasurementPathFull));
                Int32 OperatinCount = 0;
                // OperationCount grows as rows are fetched and OperationsCompleted as they are
                // written; both are shown through OM.
                DownloadProgressSummary dps = new DownloadProgressSummary((UInt32)OperatinCount, null);
                q = session == null ? ds.NewSession() : session;
                Rows = new List<RowCollection>();
                int limitRow = 10000;
                bool WarningShow = false;
                bool LimitDaterange = false;
                if (limitRecords)
                {
                    // With no range given, dr is built as the union of each archive's range,
                    // starting from null and using DateRange's + operator. It is then cut to its
                    // first seven days, for example a union of 20 days gets DateMax = DateMin + 7
                    // days. If the union is seven days or less, dr goes back to null, meaning no
                    // range limit.
                    if (dr == null)
                    {
                        dr = null;
                        if (archList == null)
                        {
                            for (byte arcTp = 0; arcTp <= (byte)SmpArchiveTypes.DT_UNIARCHIVE; arcTp++)
                                dr += ds.GetDateRange(record, new ArchDescriptionDB(arcTp, record.identifyDB), q);
                        }
                        else
                        {
                            foreach (SmpArchiveTypes arcTp in archList)
                                dr += ds.GetDateRange(record, new ArchDescriptionDB((byte)arcTp, record.identifyDB), q);
                        }
                        if (dr.timeSpan.TotalDays > 7)
                        {
                            dr.DateMax = dr.DateMin.AddDays(7);
                            LimitDaterange = true;
                        }
                        else
                            dr = null;
                    }
                    else if (dr.timeSpan.TotalDays > 7)
                    {
                        dr.DateMax = dr.DateMin.AddDays(7);
                        LimitDaterange = true;
                    }
                }
                // Universal-archive records are read inside a transaction begun here; the flag
                // prevents a second begin when one is already running.
                if (((SmpIdentify)record.identifyDB).IsUniArch && !transactionStarted)
                {
                    ds.DataStore.BeginTransactionG(q as Session);
                    transactionStarted = true;
                }
                // A null archList stands for every archive number from 0 up to DT_UNIARCHIVE.
                if (archList == null)
                {
                    archList = new SmpArchiveTypes[(int)SmpArchiveTypes.DT_UNIARCHIVE + 1];
                    for (int arcNum = 0; arcNum < archList.Length; arcNum++)
                        archList[arcNum] = (SmpArchiveTypes)arcNum;
                }
                foreach (SmpArchiveTypes arctp in archList)
                {
                    // Types the record cannot describe get a null placeholder so Rows[i] keeps
                    // matching archList[i], which the write loop relies on.
                    ArchDescriptionDB archDesc = ArchDescriptionDB.CreateArchiveDescription((byte)arctp, record.identifyDB);
                    if (archDesc == null)
                    {
                        Rows.Add(null);
                        continue;
                    }
                    // arctp == 6 or 0 or 2 or 7 or 5 or 9 or 8 or (4,11,1)
                    if (arctp != SmpArchiveTypes.DT_SMY_STAT_ARCHIVE && (ushort)arctp != 0 && arctp != SmpArchiveTypes.DT_613_ARCHIVE
                        && arctp != SmpArchiveTypes.DT_LIMIT_ARCHIVE && arctp != SmpArchiveTypes.DT_TREND_ARCHIVE
                        && arctp != SmpArchiveTypes.DT_MEASUREMENTS_ARCHIVE && arctp != SmpArchiveTypes.DT_CHANNEL_ARCHIVE
                        && arctp != SmpArchiveTypes.DT_OSCILLOGRAM_ARCHIVE && arctp != SmpArchiveTypes.DT_UNIARCHIVE
                        && arctp != SmpArchiveTypes.DT_FVR_ARCHIVE)
                    {
                        // Types outside the supported set also get a null placeholder, for the
                        // same alignment.
                        Rows.Add(null);
                        continue;
                    }
                    // Licensed runs pass 0 as the row limit. Unlicensed runs pass the rows still
                    // allowed, for example 10000 - 9200 = 800 after earlier archives returned
                    // 9200.
                    RowCollection reordCollection;
                    if (limitRecords)
                        reordCollection = ds.GetRows(record, archDesc, dr, q, (limitRow - OperatinCount), false);
                    else
                        reordCollection = ds.GetRows(record, archDesc, dr, q, 0, false);
                    // Empty collections are stored as null so the write loop skips them.
                    if (reordCollection.Count > 0)
                    {
                        OperatinCount += reordCollection.Count;
                        dps.OperationCount = (uint)OperatinCount;
                        if (OM != null) OM.ReportProgress(dps, null);
                        // On reaching the limit this collection is kept, no further archive types
                        // are read and the warning below is shown.
                        if (limitRecords && OperatinCount >= limitRow)
                        {
                            Rows.Add(reordCollection);
                            WarningShow = true;
                            break;
                        }
                    }
                    else
                        reordCollection = null;
                    Rows.Add(reordCollection);
                }
                // The warning appears when either cap cut the data, and Cancel ends the export
                // with null before any file exists. Without a parent form, ShowMessage returns OK
                // and the export goes on without asking.
                if (limitRecords)
                {
                    if (LimitDaterange || WarningShow)
                        if (ShowMessage(parentForm, Resources.Translation.ExportOfRecordsIntoPQDIFIsLimitedInThisUnregisteredVersionOfPQDIFPluginPleaseApplyForLicenceForUnlimitedPQDIFFeatures, Resources.Translation.Warning,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, DialogResult.OK) == DialogResult.Cancel)
                        {
                            if (OM != null) OM.CancelOperation();
                            Log.Debug("PQDif Export was canceled after unlicensed limit reached");
                            return null;
                        }
                }
                // With nothing read, no file is made unless empty files were requested.
                if (OperatinCount == 0 && !createEmptyFiles)
                    return null;
                // ExistFile may change fileName by reference; a true result ends the export with
                // null.
                if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
                    return null;
                string directory = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);
                // The file is first built under a random directory at the root of the target
                // drive, so the path the library writes to holds no characters from fileName
                // (compare the write error text below). If the directory cannot be made, newFn
                // stays equal to fileName and the file is written directly.
                string tempDir = null;
                newFn = fileName;
                try
                {
                    tempDir = Path.GetPathRoot(fileName) + Path.GetRandomFileName();
                    if (!Directory.Exists(tempDir))
                        Directory.CreateDirectory(tempDir);
                    newFn = tempDir + @"\" + Path.GetRandomFileName();
                }
                catch (Exception ex)
                {
                    Log.Error("Can't create dir: " + tempDir, ex);
                }

                // The container, data source and settings records must exist, in this order,
                // before any archive adds channels or observations. The data source is named after
                // the record's measurement path and carries the product version.
                PQDif pqDif = new PQDif(newFn);
                bool succeed = pqDif.CreateContainer(new RecordInfo(null, null));
                succeed = pqDif.CreateDataSource(new DataSourceInfo(record.MeasurementPath, Application.ProductVersion));
                succeed = pqDif.CreateSetting();
                // Passed by reference to every AddArchive call, so the too-much-data dialog
                // appears at most once per file.
                bool tooMuchDataWarningShown = false;
                DateRange ExportdateRange = null;
                // Rows[i] was read for archList[i], so the description is rebuilt from the same
                // index. Each collection is disposed and cleared right after it is written, so the
                // finally block only disposes what is left.
                for (int i = 0; i < Rows.Count; i++)
                {
                    // Cancelling stops further archives, but the part already built is still
                    // written and moved into place.
                    if (OM != null && OM.isCanceling)
                        break;
                    if (Rows[i] != null)
                    {
                        ArchDescriptionDB archDesc = ArchDescriptionDB.CreateArchiveDescription((byte)archList[i], record.identifyDB);
                        if (archDesc != null)
                        {
                            ExportdateRange += AddArchive(pqDif, Rows[i], archDesc, arc, ds, record, dps, OM, ref tooMuchDataWarningShown, parentForm);
                            Rows[i].Dispose();
                            Rows[i] = null;
                        }
                    }
                }
                if (OM != null && OM.isCanceling)
                    Log.Debug("PQDif Export was canceled!");
                if (OM != null) OM.ReportProgress(dps, null);
                Log.Debug(String.Format("PQDif Exported: {0}/{1}", dps.OperationsCompleted, dps.OperationCount));
                // Write is reported to OM as a separate Compressing stage.
                if (OM != null) OM.ReportProgress(null, "Compressing");
                succeed = pqDif.Write();
                // The finally block still runs after this exception, including the move of any
                // temporary file that exists.
                if (!succeed)
                    throw new Exception("PQDif write error. This may occur because PQDIFNet.CPQDIFNet contains an error and does not support some characters in the file path (ěščřž...)");
                succeed = pqDif.pqdComm.Close();
                Log.Debug(String.Format("PQDif Export finish in:{0}", (DateTime.Now - dps.StartTime)));
                if (OM != null) OM.ReportProgress(null, null);
                return ExportdateRange;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Disposes collections never written, for example after a cancel or an exception.
                if (Rows != null)
                    for (int j = 0; j < Rows.Count; j++)
                        if (Rows[j] != null)
                            Rows[j].Dispose();
                // Only a session opened here is rolled back and disposed; a caller's session and
                // its transaction are left to the caller.
                if (session == null && q != null)
                {
                    if (transactionStarted)
                    {
                        ds.DataStore.RollBackTransactionG(q as Session);
                        transactionStarted = false;
                    }
                    q.Dispose();
                }
                // Moves the finished temporary file to the requested name and removes the
                // temporary directory; nothing happens when the file was written directly or never
                // created.
                if (newFn != null && newFn != fileName && File.Exists(newFn))
                {
                    File.Move(newFn, fileName);
                    Directory.Delete(Path.GetDirectoryName(newFn));
                }
            }
        }


        /// <summary>
        /// Writes one archive's rows into pqDif and returns the time range they cover, or the part
        /// covered before a cancel. PQ oscillogram and event-trend rows each become a
        /// channel-triggered observation with waveforms. PQ event rows each become an observation
        /// with time, per-unit magnitude and duration. Any other archive becomes one periodic
        /// observation whose series are its numeric properties over all rows. WarningShow is shared
        /// across the calls of one export.
        /// </summary>
        private static DateRange AddArchive(PQDif pqDif, RowCollection rc, ArchDescriptionDB arc, SmpArcConfig arccfg, IDataSource ds,
            SmpMeasNameDB record, DownloadProgressSummary dps, IOperationManager OM, ref bool WarningShow, Form parentForm)
        {
            bool uniArch = ((SmpIdentify)record.identifyDB).IsUniArch;
            DateTime tt = DateTime.MinValue;
            if (uniArch && (SmpArchiveTypes)arc.ArchNum == SmpArchiveTypes.DT_UNIARCHIVE)
                return AddOscillogramUni(pqDif, rc, arc, arccfg, ds, record, dps, OM, ref WarningShow);
            int lastDivider = 0;
            Type t = arc.archType;
            DateRange ExportDateRange = null;
            List<Channel> Channels;
            // New Channel objects are built and defined for this archive, then refilled for each
            // row.
            if (t == typeof(SmpArchivePqOscilogramDB) || t == typeof(SmpArchivePqEventTrendArchiveDB))
            {
                // Event number used in observation names, counting from 1.
                int index = 1;
                Channels = GetPQChannels(t == typeof(SmpArchivePqOscilogramDB));
                pqDif.AddChannelsToDataSource(Channels);
                KmbStructure data = null;
                foreach (KmbStructure row in rc)
                {
                    data = row;
                    if (OM != null && OM.isCanceling)
                        return ExportDateRange;
                    DateTime start;
                    DateTime triggerTime;
                    float[] times;
                    // Fills the VOLTS and AMPS series of the shared channels with this row's
                    // waveforms and returns the start time, trigger time and time axis.
                    AddDataToChannelsPQ(Channels, data, out start, out triggerTime, out times);
                    // The covered range runs from start to trigger time plus the last time offset;
                    // for example, a last offset of 0.2 gives trigger time + 0.2 s as its end.
                    if (times != null && times.Length > 0)
                        ExportDateRange = ExportDateRange + new DateRange(start, triggerTime.AddSeconds(times[times.Length - 1]));
                    ObservationInfo oi = new ObservationInfo(arc.Name + " - Event:" + index.ToString(), start, triggerTime, TriggerMethod.CHANNEL);
                    // RemoveData true clears the waveform arrays after writing, before the next
                    // row fills them again.
                    pqDif.AddObservation(oi, Channels, times, true);
                    dps.OperationsCompleted++;
                    // Progress is reported each time the completed count enters a new hundred, for
                    // example going from 199 to 200; a forced collection runs every 5000 rows.
                    if (dps.OperationsCompleted / 100 != lastDivider)
                    {
                        if (OM != null) OM.ReportProgress(dps, null);
                        lastDivider = dps.OperationsCompleted / 100;
                    }
                    if (dps.OperationsCompleted % 5000 == 0)
                        GC.Collect();
                    index++;
                }
                // The nominal frequency comes from the configuration of the last row only.
                if (data != null)
                {
                    SmpConfigsDB conf = ((XPBaseObject)data).GetMemberValue("conf") as SmpConfigsDB;
                    if (conf != null && conf.installConfig != null)
                        pqDif.pqdComm.SettingsSetNominalFrequency(pqDif.SetingPtr, ((SmpInstallConfig)conf.installConfig).defFreq);
                }
            }
            else if (t == typeof(SmpArchivePQEventDB))
            {
                // Event rows reuse three channels. Each row fills only the affected phase, or all
                // three for TOTAL.
                Channels = GetPQEventChannels();
                pqDif.AddChannelsToDataSource(Channels);
                SmpArchivePQEventDB data = null;
                foreach (KmbStructure row in rc)
                {
                    data = row as SmpArchivePQEventDB;
                    if (OM != null && OM.isCanceling)
                        return ExportDateRange;
                    // Values below 4 are used directly as a Phase (1 to 3 give AN, BN, CN); 4 and
                    // above mean TOTAL.
                    Phase phase = data.key.phase < 4 ? (Phase)data.key.phase : Phase.TOTAL;
                    // The channel trigger is the int value of TOTAL for all-phase events and 1
                    // otherwise.
                    ObservationInfo oi = new ObservationInfo(data.EventTypeC, data.key.Time, data.key.Time, TriggerMethod.CHANNEL, phase == Phase.TOTAL ? (int)phase : 1);
                    // Clears every series first, so channels not hit by this event hold no values
                    // and AddObservation leaves them out.
                    for (int i = 0; i < 3; i++)
                        foreach (Series ser in Channels[i].Series)
                            ser.data = null;

                    // Each affected channel gets a time of 0, the magnitude MinMaxProc / 100 as
                    // per unit with NomU as its base, and the duration in seconds. For example,
                    // MinMaxProc 85 lasting 0.3 s gives 0.85 and 0.3.
                    if (phase == Phase.TOTAL)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            Channel ch = Channels[i];
                            ch.Series[0].data = new float[] { 0 };
                            ch.Series[1].data = new float[] { data.MinMaxProc / 100f };
                            ch.Series[1].NominalValue = ((SmpInstallConfig)data.conf.installConfig).NomU;
                            ch.Series[2].data = new float[] { (float)(data.key.stopTime - data.key.Time).TotalSeconds };
                        }
                    }
                    else
                    {
                        // The channels are ordered u1, u2, u3, so phase 1 maps to index 0.
                        Channel ch = Channels[(int)phase - 1];
                        ch.Series[0].data = new float[] { 0 };
                        ch.Series[1].data = new float[] { data.MinMaxProc / 100f };
                        ch.Series[1].NominalValue = ((SmpInstallConfig)data.conf.installConfig).NomU;
                        ch.Series[2].data = new float[] { (float)(data.key.stopTime - data.key.Time).TotalSeconds };
                    }
                    // No shared time axis is passed; every series here carries its own data.
                    pqDif.AddObservation(oi, Channels, null, true);
                    ExportDateRange = ExportDateRange + new DateRange(data.key.Time, data.key.stopTime);
                    dps.OperationsCompleted++;
                    if (dps.OperationsCompleted / 100 != lastDivider)
                    {
                        if (OM != null) OM.ReportProgress(dps, null);
                        lastDivider = dps.OperationsCompleted / 100;
                    }
                    if (dps.OperationsCompleted % 5000 == 0)
                        GC.Collect();
                }
                // The nominal frequency again comes from the last event's configuration.
                if (data != null && data.conf != null && data.conf.installConfig != null)
                    pqDif.pqdComm.SettingsSetNominalFrequency(pqDif.SetingPtr, ((SmpInstallConfig)data.conf.installConfig).defFreq);
            }
            else
            {
                // cfg picks which properties exist. For main-archive subclasses it is the sum of
                // all stored archive configs, narrowed by arccfg when both exist. For archive 0 of
                // SmyzArchiveDataDB it is the OR of the status of every SMYConfigs. Otherwise it
                // stays null.
                KmbStructure cfg = null;
                if (arc.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
                {
                    SmpArcConfigDB[] cfgDb = null;
                    cfgDb = ds.GetAllArcConfigs(record);

                    SmpArcConfig sumCfg = SmpArcConfigDB.GetSumArcConfig(cfgDb);
                    if (arccfg != null && sumCfg != null)
                        sumCfg &= arccfg;
                    cfg = sumCfg;
                }
                else if (arc.archType == typeof(SmyzArchiveDataDB) && arc.ArchNum == 0)
                {
                    SmyzStatusDB sum = null;
                    KmbStructure[] cnfs = ds.GetConfigs(record, arc, null, ds.DefaultSession);
                    for (int cnsi = 0; cnsi < cnfs.Length; cnsi++)
                    {
                        if (cnfs[cnsi] is SMYConfigs)
                        {
                            sum = sum | (cnfs[cnsi] as SMYConfigs).status;
                        }
                    }
                    cfg = sum;
                }

                List<PropertyDescEx> Props = PropertyDescEx.GetProperties(arc.archType, cfg as SmpArcConfig);
                if (arc.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
                    Props = QuantityDescriptAttribute.sortProps(Props, SmpSimonMainDBBase.BandOrder);
                ModelFunc.ExtractArrays(Props, cfg, true);
                // Universal archives replace the list with the property descriptions stored for
                // this record and archive number.
                if (uniArch)
                {
                    Props = new List<PropertyDescEx>();
                    List<PropDescMulty> Props0 = ds.DataStore.GetProperties(record, arc.ArchNum, null, false);
                    foreach (PropDescMulty pr in Props0)
                        Props.Add(pr);
                }
                SmpArchiveTypes arctp = (SmpArchiveTypes)arc.ArchNum;

                // Filters the list in place; RemoveAt(i--) makes the next pass look at the element
                // that moved into the freed slot. Only float and double properties stay.
                for (int i = 0; i < Props.Count; i++)
                {
                    PropertyDescEx pr = Props[i];
                    Type ret = pr.GetReturnType();
                    if (ret != typeof(float) && ret != typeof(double))
                    {
                        Props.RemoveAt(i--);
                        continue;
                    }

                    // Two-index arrays with a first index of 16 or more are dropped.
                    // GetPQDifParams adds that index to GENERAL_1 or AN, so 15 with SimonPQ gives
                    // GENERAL_16, the last general phase.
                    if (pr is PropertyDescExFloatArray2 && (pr as PropertyDescExFloatArray2).i1 >= 16)
                    {
                        Props.RemoveAt(i--);
                        continue;
                    }
                    QuantityDescriptAttribute qatr = pr.QuantityAtribute;
                    if (qatr != null)
                    {
                        // Missing attribute texts become empty strings, so the string tests below
                        // never meet null.
                        string userName = qatr.userName ?? "";
                        string group = qatr.group ?? "";
                        string subgroup = qatr.subgroup ?? "";
                        // Measurements archives use their own two rules; every other archive uses
                        // the long list below. In that list the two harmonic groups and the
                        // fundamental group are dropped only when their unit is not degrees,
                        // because && binds tighter than ||. Every other listed group or name is
                        // dropped whatever its unit.
                        if (arctp == SmpArchiveTypes.DT_MEASUREMENTS_ARCHIVE)
                        {
                            if (uniArch)
                            {
                                //1. EQ+/EQ-, T-AVMx, T-MXMx, TR-MXxx
                                if ((userName.Contains("EQ") && (userName.EndsWith("+") || userName.EndsWith("-")))
                                    || group.StartsWith("T") || subgroup.StartsWith("T"))
                                {
                                    Props.RemoveAt(i--);
                                    continue;
                                }
                            }
                            else
                                //2. Per Tariff(3phase)
                                if (group == "Per Tariff(3phase)")
                                {
                                    Props.RemoveAt(i--);
                                    continue;
                                }
                        }
                        else
                        {
                            // Remove not needed quantities
                            if ((group == "Fund. Harmonic" || group == "Harmonics/Ufh" || group == "Harmonics/Ifh") && qatr.unit != "°"
                                || (group == "cos φ"
                                || group == "D"
                                || userName.Contains("P+") || userName.Contains("P-") || userName.Contains("Q+") || userName.Contains("Q-")
                                || userName.Contains("Pfh+") || userName.Contains("Pfh-") || userName.Contains("Qfh+") || userName.Contains("Qfh-")
                                || subgroup.StartsWith("F5") || subgroup.StartsWith("F6") || subgroup.StartsWith("F7") || subgroup.StartsWith("F8")
                                || subgroup.StartsWith("F9") || subgroup.StartsWith("F10") || subgroup.StartsWith("F11") || subgroup.StartsWith("F12")
                                || subgroup.StartsWith("F13") || subgroup.StartsWith("F14") || subgroup.StartsWith("F15") || subgroup.StartsWith("F16")

                                || group == "RVC Counters"
                                || group == "Status"
                                || group == "Cos"
                                || group == "RCS"
                                || group == "Battery"
                                || group == "Comm"
                                || ((group == "P" || group == "Q" || group == "Pfh" || group == "Qfh" || group == "Harmonics/Pfh" || group == "Harmonics/Qfh")
                                && (userName.Contains("+") || userName.Contains("-")))

                                || (group == "Symmetrical Components"
                                && (userName == "Unba" || qatr.unit == "°"))
                                ))
                            {
                                Props.RemoveAt(i--);
                                continue;
                            }
                        }
                    }
                }

                // Warns once when properties times rows is above 28,000,000 values. Any answer but
                // Yes cancels the operation and returns the range so far; without a parent form
                // ShowMessage returns Yes.
                if (Props.Count * rc.Count > 28000000 && !WarningShow)
                {
                    WarningShow = true;
                    Log.Debug("PQDif Export contains too much data. The file may not be stored correctly!");
                    if (ShowMessage(parentForm, Resources.Translation.ExportContainsTooMuchDataTheFileMayNotBeStoredCorrectlyContinueAnyway, Resources.Translation.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, DialogResult.Yes) != DialogResult.Yes)
                    {
                        if (OM != null) OM.CancelOperation();
                        Log.Debug("PQDif Export was canceled");
                        return ExportDateRange;
                    }
                }
                float Nominalfreq;
                float[] times;
                // The first flag marks SIMONArchiveMainDB and its subclasses. The second is a
                // device-type test that reaches GetPQDifParams as Temp, where Analog is then
                // treated as °C.
                Channels = GetChannels(ref Props, rc, out tt, out times, OM, dps,
                    (t == typeof(SIMONArchiveMainDB) || t.IsSubclassOf(typeof(SIMONArchiveMainDB))),
                    ((SmpIdentify)record.identifyDB).Identifycation.isDeviceType(new KMB.Lib.EDeviceType[] { (KMB.Lib.EDeviceType)554696716 }),
                    out Nominalfreq);
                // GetChannels leaves nomFreq at 0 when no install configuration was found, and the
                // setting is then left unchanged.
                if (Nominalfreq > 0)
                {
                    pqDif.pqdComm.SettingsSetNominalFrequency(pqDif.SetingPtr, Nominalfreq);
                }
                // GetChannels returns early on cancel with partly filled arrays, so nothing is
                // written then.
                if (OM != null && OM.isCanceling)
                    return ExportDateRange;
                pqDif.AddChannelsToDataSource(Channels);
                // The range ends at the first row time plus the last offset in seconds.
                if (times != null && times.Length > 0)
                    ExportDateRange = ExportDateRange + new DateRange(tt, tt.AddSeconds(times[times.Length - 1]));
                // All rows go into one periodic observation, and every channel shares its time
                // axis.
                ObservationInfo oi = new ObservationInfo(arc.Name, tt, tt, TriggerMethod.PERIODIC);
                pqDif.AddObservation(oi, Channels, times, true);
            }
            return ExportDateRange;
        }



        /// <summary>
        /// Definition and data holder for one PQDIF channel. The first constructor keeps the
        /// VALUELOG quantity type and the second takes a type array. ChIndex is -1 until
        /// AddChannelsToDataSource defines the channel. Prop, PropMul and Data are used by the
        /// universal oscillogram path, which collects samples in Data before moving them to
        /// Series[1].
        /// </summary>
        public class Channel
        {
            public string Name;
            public Phase Phase = Phase.AN;
            public QuantityMeasured QuantityMeasured = QuantityMeasured.VOLTAGE;
            public List<Series> Series;
            /// <summary>
            /// Four-int array passed through ToGuid; any other object becomes Guid.Empty.
            /// </summary>
            public object QuantityType = QuantityTypeID.VALUELOG;
            public int ChIndex = -1;
            /// <summary>
            /// -1 means no group. GetChannels also matches channels by name and group, so equal
            /// names with different groups stay apart; values above zero are written as
            /// ChannelGroupID scalars.
            /// </summary>
            public int GroupID = -1;
            public Channel(string Name, Phase phase, QuantityMeasured quantityMeasured)
            {
                this.Name = Name;
                this.Phase = phase;
                this.QuantityMeasured = quantityMeasured;
            }
            public Channel(string Name, Phase phase, QuantityMeasured quantityMeasured, int[] quantityType)
            {
                this.Name = Name;
                this.Phase = phase;
                this.QuantityMeasured = quantityMeasured;
                this.QuantityType = quantityType;
            }
            public PropertyDescEx Prop;
            public PropDescMulty PropMul;
            public List<float> Data;
            /// <summary>
            /// Picks the property variant for row type t from PropMul. A false result leaves the
            /// channel out of AddOscillogramUni's current observation.
            /// </summary>
            public bool SetPropByType(Type t)
            {
                Prop = PropMul.GetPropByType(t);
                return Prop != null;
            }
        }

        /// <summary>
        /// One series of a channel: its data, unit, value type and characteristic arrays. A SECONDS
        /// series with null data is a time series that AddObservation fills from the observation's
        /// time axis.
        /// </summary>
        public class Series
        {
            public float[] data;
            public QuantityUnits Unit = QuantityUnits.VOLTS;
            public object ValueType = ValueTypeID.VAL;
            public object QuantityCharacteristic = QuantityCharacteristicID.RMS;
            public SeriesMethod SeriesMethod = SeriesMethod.VALUES;
            /// <summary>
            /// float.MinValue means no nominal value, so no base quantity is written for the
            /// series.
            /// </summary>
            public float NominalValue = float.MinValue;
            public Series(float[] data, QuantityUnits Unit, int[] ValueType, int[] QuantityCharacteristic)
            {
                this.data = data;
                this.Unit = Unit;
                this.ValueType = ValueType;
                this.QuantityCharacteristic = QuantityCharacteristic;
            }
        }

        /// <summary>
        /// Descriptive text for the container record. Fields not set stay null, Language is the
        /// current culture's display name, and AppName is the product name followed by its version.
        /// </summary>
        public class RecordInfo
        {
            public string Language;
            public string Title;
            public string Subject;
            public string Author;
            public string Keywords;
            public string Comments;
            public string LastSavedBy;
            public string AppName;
            public string Security;
            public string Owner;
            public string CopyRights;
            public string TradeMark;
            public string Notes;
            public RecordInfo(string Title, string Author)
            {
                this.Title = Title;
                this.Language = System.Threading.Thread.CurrentThread.CurrentCulture.DisplayName;
                this.Author = Author;
                AppName = Application.ProductName + " " + Application.ProductVersion;
            }
        }

        /// <summary>
        /// Name, times and trigger of one observation; createTime is the moment of construction.
        /// ChannelTrigger is unboxed to int in AddObservation, so it must hold an int or an
        /// int-based enum; the first constructor uses ChannelTriggerType.NONE.
        /// </summary>
        public class ObservationInfo
        {
            public string Name;
            public DateTime startTime;
            public DateTime createTime;
            public DateTime triggerTime;
            public TriggerMethod trigger;
            public object ChannelTrigger;
            public ObservationInfo(string Name, DateTime startTime, DateTime triggerTime, TriggerMethod trigger)
            {
                this.Name = Name;
                this.startTime = startTime;
                this.triggerTime = triggerTime;
                createTime = DateTime.Now;
                this.trigger = trigger;
                ChannelTrigger = ChannelTriggerType.NONE;
            }
            public ObservationInfo(string Name, DateTime startTime, DateTime triggerTime, TriggerMethod trigger, object ChannelTrigger)
            {
                this.Name = Name;
                this.startTime = startTime;
                this.triggerTime = triggerTime;
                createTime = DateTime.Now;
                this.trigger = trigger;
                this.ChannelTrigger = ChannelTrigger;
            }
        }

        /// <summary>
        /// Identity of the data source. The ID fields are four-int arrays, EquipmentId stays null
        /// and becomes Guid.Empty through ToGuid, the text fields default to N/A, and the time zone
        /// to UTC.
        /// </summary>
        public class DataSourceInfo
        {
            public object DataSourceId = DataSourceID.MEASURE;
            public object VendorID = PQDif.VendorID.PUBLICDOMAIN;
            public object EquipmentId;
            public string SerialNumberDS = "N/A";
            public string VersionDS = "N/A";
            public string Name = "N/A";
            public string OwnerDS = "N/A";
            public string LocationDS = "N/A";
            public string TimeZoneDs = "UTC";
            public DataSourceInfo(string Name, string Version)
            {
                this.Name = Name;
                this.VersionDS = Version;
            }
        }

        #endregion Exp

        #region Gets

        /// <summary>
        /// Builds channels u1 to u3 on phases AN to CN, each with a time series, a per-unit
        /// magnitude series and a duration series, all instantaneous. The event path fills them by
        /// position 0, 1 and 2.
        /// </summary>
        private static List<PQDif.Channel> GetPQEventChannels()
        {
            List<Channel> retVal = new List<Channel>();
            Channel Channel;
            int[] chrChar = QuantityCharacteristicID.INSTANTANEOUS;
            int[] typeChar = QuantityTypeID.MAGDURTIME;
            for (int i = 1; i <= 3; i++)
            {
                Channel = new Channel("u" + i.ToString(), (Phase)i, QuantityMeasured.VOLTAGE, typeChar);
                Channel.Series = new List<Series>();
                Channel.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.TIME, chrChar));
                Channel.Series.Add(new Series(null, QuantityUnits.PERUNIT, ValueTypeID.VAL, chrChar));
                Channel.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.DURATION, chrChar));

                retVal.Add(Channel);
            }

            return retVal;
        }
        /// <summary>
        /// Builds the voltage channels, then the current channels, each with a time series and a
        /// value series. With inst true there are four of each, the fourth named N on phase NG,
        /// with waveform type and instantaneous characteristic. Otherwise there are three of each,
        /// with phasor type and RMS.
        /// </summary>
        private static List<PQDif.Channel> GetPQChannels(bool inst)
        {
            List<Channel> retVal = new List<Channel>();
            Channel Channel;
            int[] chrChar = inst ? QuantityCharacteristicID.INSTANTANEOUS : QuantityCharacteristicID.RMS;
            int[] typeChar = inst ? QuantityTypeID.WAVEFORM : QuantityTypeID.PHASOR;
            // i3 is the exclusive loop bound: 5 gives phases 1 to 4, and 4 gives 1 to 3.
            int i3 = inst ? 5 : 4;
            for (int i = 1; i < i3; i++)
            {
                Channel = new Channel("u" + (i == 4 ? "N" : i.ToString()), (Phase)i, QuantityMeasured.VOLTAGE, typeChar);
                Channel.Series = new List<Series>();
                Channel.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.TIME, chrChar));
                Channel.Series.Add(new Series(null, QuantityUnits.VOLTS, ValueTypeID.VAL, chrChar));
                retVal.Add(Channel);
            }
            for (int i = 1; i < i3; i++)
            {
                Channel = new Channel("i" + (i == 4 ? "N" : i.ToString()), (Phase)i, QuantityMeasured.CURRENT, typeChar);
                Channel.Series = new List<Series>();
                Channel.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.TIME, chrChar));
                Channel.Series.Add(new Series(null, QuantityUnits.AMPS, ValueTypeID.VAL, chrChar));
                retVal.Add(Channel);
            }

            return retVal;
        }

        /// <summary>
        /// Chooses the overload by the row's runtime type. Any row that is not an oscillogram is
        /// cast as an event-trend row, and a failed cast gives null, which the overload treats as
        /// no data.
        /// </summary>
        private static void AddDataToChannelsPQ(List<Channel> channels, KmbStructure data,
            out DateTime start, out DateTime triggerTime, out float[] Times)
        {
            if (data is SmpArchivePqOscilogramDB)
                AddDataToChannelsPQ(channels, data as SmpArchivePqOscilogramDB, out start, out triggerTime, out Times);
            else
                AddDataToChannelsPQ(channels, data as SmpArchivePqEventTrendArchiveDB, out start, out triggerTime, out Times);
        }

        /// <summary>
        /// Fills every VOLTS and AMPS series with the row's wave for the channel's phase, using
        /// phase minus one as the wave index, so AN is 0 and NG is 3. Voltage series get NomU as
        /// nominal except on NG, and current series get none. Also returns the row's time axis,
        /// start time and event time; on null input these stay at MinValue and null.
        /// </summary>
        private static void AddDataToChannelsPQ(List<Channel> channels, SmpArchivePqOscilogramDB data,
            out DateTime start, out DateTime triggerTime, out float[] Times)
        {
            start = DateTime.MinValue;
            triggerTime = DateTime.MinValue;
            Times = null;
            if (channels == null || data == null) return;
            float nomU = float.MinValue;
            if (data.conf != null && data.conf.installConfig != null)
                nomU = ((SmpInstallConfig)data.conf.installConfig).NomU;
            foreach (Channel channel in channels)
            {
                foreach (Series ser in channel.Series)
                {
                    if (ser.Unit == QuantityUnits.VOLTS)
                    {
                        ser.data = data.getWave(true, (byte)(channel.Phase - 1));
                        ser.NominalValue = (channel.Phase == Phase.NG) ? float.MinValue : nomU;
                    }
                    if (ser.Unit == QuantityUnits.AMPS)
                    {
                        ser.data = data.getWave(false, (byte)(channel.Phase - 1));
                        ser.NominalValue = float.MinValue;
                    }
                }
            }

            Times = data.getTimeSeries();
            start = data.StartTime;
            triggerTime = data.TimeOfEventN;
        }
        /// <summary>
        /// Same filling as the oscillogram overload, reading the waves, times and event time of an
        /// event-trend row.
        /// </summary>
        private static void AddDataToChannelsPQ(List<Channel> channels, SmpArchivePqEventTrendArchiveDB data,
            out DateTime start, out DateTime triggerTime, out float[] Times)
        {
            start = DateTime.MinValue;
            triggerTime = DateTime.MinValue;
            Times = null;
            if (channels == null || data == null) return;
            float nomU = float.MinValue;
            if (data.conf != null && data.conf.installConfig != null)
                nomU = ((SmpInstallConfig)data.conf.installConfig).NomU;
            foreach (Channel channel in channels)
            {
                foreach (Series ser in channel.Series)
                {
                    if (ser.Unit == QuantityUnits.VOLTS)
                    {
                        ser.data = data.getWave(true, (byte)(channel.Phase - 1));
                        ser.NominalValue = (channel.Phase == Phase.NG) ? float.MinValue : nomU;
                    }
                    if (ser.Unit == QuantityUnits.AMPS)
                    {
                        ser.data = data.getWave(false, (byte)(channel.Phase - 1));
                        ser.NominalValue = float.MinValue;
                    }
                }
            }

            Times = data.getTimeSeries();
            start = data.StartTime;
            triggerTime = data.TimeOfEventN;
        }

        /// <summary>
        /// Writes universal-archive oscillograms. Each float[] property becomes a waveform channel.
        /// Consecutive rows are merged into one observation until the row type or event time
        /// changes or 40 rows are merged. After the first skp samples of each row are dropped, the
        /// samples are appended to the channels' Data lists. A double time axis is built from the
        /// first channel's sample count and the sample rate. Returns the range from the first to
        /// the last row time, or null if no row was read.
        /// </summary>
        private static DateRange AddOscillogramUni(PQDif pqDif, RowCollection rc, ArchDescriptionDB arc, SmpArcConfig arccfg, 
            IDataSource ds, SmpMeasNameDB record, DownloadProgressSummary dps, IOperationManager OM, ref bool WarningShow)
        {
            DateTime tt = DateTime.MinValue;
            Type typ;
            QuantityDescriptAttribute qd;
            List<PropDescMulty> props = ds.DataStore.GetProperties(record, arc.ArchNum, null, false);
            PropDescMulty tim = null;
            PropDescMulty skip = null;
            PropDescMulty rate = null;
            List<Channel> channels = new List<Channel>();
            // Sorts the properties: float[] ones become channels, while the event-time, skip and
            // sample-rate properties are found by user name, unit and type. Each row reads tim,
            // skip and rate, so all three must be found.
            foreach (PropDescMulty pr in props)
            {
                typ = pr.GetReturnType();
                qd = pr.QuantityAtribute;
                if (typ == typeof(float[]))
                {
                    channels.Add(GetOscChannel(pr));
                    continue;
                }
                if (qd.unit=="s" && qd.userName == "Time of event" && typ == typeof(DateTime))
                {
                    tim = pr;
                    continue;
                }
                if (qd.userName == "Skip" && typ == typeof(UInt16))
                {
                    skip = pr;
                    continue;
                }
                if (qd.userName == "Sample Rate" && typ == typeof(float))
                {
                    rate = pr;
                    continue;
                }
            }
            pqDif.AddChannelsToDataSource(channels);
            DateTime triggerTime = DateTime.MinValue;
            DateTime eventTime = DateTime.MinValue;
            DateTime rangeStart = DateTime.MinValue;
            DateTime eventTimeFirst = DateTime.MinValue;
            DateTime eventTimeSec = DateTime.MinValue;
            List<double> times = new List<double>();
            Object o;
            float[] waveForm;
            UInt16 skp;
            float rt;
            int column;
            int acnlCount = 0;
            int chCount = 0;
            double tmSt = 0;
            float nf;
            double rat = 0;
            double didt = 0;
            // Tolerance in seconds between where a row is expected to start and its own time.
            double jitt = 0.005;
            List<Channel> curChannels=new List<Channel>();
            Channel channel;
            int index = 0;
            UniArchiveBase uab = null;
            Type lastType = null;
            foreach (KmbStructure row in rc)
            {
                // On cancel, returns the range up to the last row time; merged data not yet
                // written is dropped.
                if (OM != null && OM.isCanceling)
                {
                    if (triggerTime != DateTime.MinValue)
                        return new DateRange(rangeStart, triggerTime);
                    else
                        return null;
                }
                uab = row as UniArchiveBase;
                typ = uab.GetType();
                triggerTime = uab.Time;
                // eventTime keeps its previous value when the row holds none.
                o = tim.GetValue(uab);
                if (o != null)
                    eventTime = (DateTime)o;
                o = skip.GetValue(uab);
                // skp is the number of leading samples dropped from every waveform in this row.
                skp = o == null ? (ushort)0 : (ushort)o;
                // tmSt is the row time in seconds after the event time converted by
                // ToUniversalTime; for example, a row 2.5 s after the event gives 2.5.
                tmSt = (triggerTime - eventTime.ToUniversalTime()).TotalSeconds;
                // A new group starts when the row type or event time changes, or after 40 merged
                // rows; the very first row only records rangeStart.
                if (typ != lastType || eventTime != eventTimeSec || acnlCount >= 40)
                {
                    if (lastType == null)
                        rangeStart = triggerTime;
                    else
                    {
                        // Closes the previous group: each channel's Data moves into its value
                        // series, Data is reset, and the group is written with the collected time
                        // axis. The group starts at its first row's time, and its trigger is the
                        // event time.
                        GC.Collect();
                        index++;
                        ObservationInfo oi = new ObservationInfo(arc.Name + " - Event:" + index.ToString(), eventTimeFirst, eventTimeSec, TriggerMethod.CHANNEL);
                        foreach (Channel ch in curChannels)
                        {
                            ch.Series[1].data = ch.Data.ToArray();
                            ch.Data = new List<float>();
                            GC.Collect();
                        }
                        pqDif.AddObservation(oi, curChannels, times.ToArray(), true);
                        times = new List<double>();
                        GC.Collect();
                    }
                    eventTimeFirst = triggerTime;
                    lastType = typ;
                    // didt holds the expected start of the next row; a new group starts from this
                    // row's own time.
                    didt = tmSt;
                    eventTimeSec = eventTime;
                    curChannels.Clear();
                    // Only channels with a property for this row type take part, and SetPropByType
                    // sets their Prop.
                    foreach (Channel ch in channels)
                        if (ch.SetPropByType(typ))
                            curChannels.Add(ch);
                    chCount = curChannels.Count;
                    acnlCount = 0;
                }
                acnlCount++;
                // Time values are added only while reading channel 0, so the length of the time
                // axis follows channel 0's sample count.
                channel = curChannels[0];
                o = channel.Prop.GetValue(uab);
                waveForm = (float[])o;
                column = waveForm.Length;
                o = rate.GetValue(uab);
                // Without a rate value the rate is five times the sample count; for example, 128
                // samples give 640 per second and a step of 1/640 s.
                rt = o == null ? column * 5 : (float)o;
                rat = 1d / rt;
                // Moves the expected start back by the skipped samples, so that sample skp, at
                // start + skp * rat, lands right after the previous row's last sample.
                didt -= skp * rat;
                // If this row is more than jitt from the expected start, every channel gets a
                // NegativeInfinity sample at the row's own time to mark a break, and the row keeps
                // its own start. Otherwise the row is placed on the continuous axis.
                if (didt - tmSt > jitt || tmSt - didt > jitt)//time trap
                {
                    foreach (Channel curCh in curChannels)
                        curCh.Data.Add(float.NegativeInfinity);
                    times.Add(tmSt);
                }
                else
                {
                    tmSt = didt;
                }
                for (int colInd = skp; colInd < column; colInd++)
                {
                    didt = tmSt + colInd * rat;
                    nf = waveForm[colInd];
                    // Values beyond ±4E+13 are clamped to that bound.
                    if (nf > 4E+13f)
                        nf = 4E+13f;
                    else if (nf < -4E+13f)
                        nf = -4E+13f;
                    channel.Data.Add(nf);
                    // Time of this sample: the row start plus its index times the step.
                    times.Add(didt);
                }
                // didt becomes the end of this row, which is the expected start of the next.
                didt = tmSt + column * rat;
                for (int chInd = 1; chInd < chCount; chInd++)
                {
                    channel = curChannels[chInd];
                    o = channel.Prop.GetValue(uab);
                    waveForm = (float[])o;
                    column = waveForm.Length;
                    for (int colInd = skp; colInd < column; colInd++)
                    {
                        nf = waveForm[colInd];
                        if (nf > 4E+13f)
                            nf = 4E+13f;
                        else if (nf < -4E+13f)
                            nf = -4E+13f;
                        channel.Data.Add(nf);
                    }
                }
                dps.OperationsCompleted++;
                // Progress is reported at most every 200 ms; tt starts at MinValue, so the first
                // row reports.
                if ((DateTime.Now - tt).TotalMilliseconds > 200)
                {
                    if (OM != null) OM.ReportProgress(dps, null);
                    tt = DateTime.Now;
                }
            }
            // Writes the last open group, which no type or time change has closed.
            if (lastType != null)
            {
                GC.Collect();
                index++;
                ObservationInfo oi = new ObservationInfo(arc.Name + " - Event:" + index.ToString(), eventTimeFirst, eventTimeSec, TriggerMethod.CHANNEL);
                foreach (Channel ch in curChannels)
                {
                    ch.Series[1].data = ch.Data.ToArray();
                    ch.Data = new List<float>();
                    GC.Collect();
                }
                pqDif.AddObservation(oi, curChannels, times.ToArray(), true);
                times = new List<double>();
                GC.Collect();

            }
            if (OM != null) OM.ReportProgress(dps, null);
            if (triggerTime != DateTime.MinValue)
                return new DateRange(rangeStart, triggerTime);
            else
                return null;
        }

        /// <summary>
        /// Builds a waveform channel for a float[] property. Unit and quantity come from the
        /// attribute's unit, and the phase from its user name, with GENERAL_4 turned into NG. The
        /// channel gets a time series, an instantaneous value series in that unit, and an empty
        /// Data list.
        /// </summary>
        private static PQDif.Channel GetOscChannel(PropDescMulty prop)
        {
            QuantityDescriptAttribute qd = prop.QuantityAtribute;
            QuantityMeasured quantityMeasured = QuantityMeasured.NONE;
            QuantityUnits unit = QuantityUnitFromString(qd.unit, out quantityMeasured);
            Phase ph = GetPhaseFromQuantity(qd.userName);
            if (ph == Phase.GENERAL_4)
                ph = Phase.NG;
            Channel c = new Channel(prop.GetUserName(false, false), ph, quantityMeasured, QuantityTypeID.WAVEFORM);
            c.PropMul = prop;
            c.Data = new List<float>();
            c.Series = new List<Series>();
            c.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.TIME, QuantityCharacteristicID.INSTANTANEOUS));
            c.Series.Add(new Series(null, unit, ValueTypeID.VAL, QuantityCharacteristicID.INSTANTANEOUS));
            return c;
        }

        /// <summary>
        /// Turns numeric properties over all rows into the channels of one periodic observation.
        /// First, properties are grouped into channels by the name and group that GetPQDifParams
        /// returns; each channel starts with a time series and gains one value series per property.
        /// The row loop then stores each row's offset in TimeSer and each value in
        /// Values[property][row]. Last, NomU from the last row's configuration becomes the nominal
        /// of the VOLTS series of U1, U2, U3 and Extreme, and defFreq is returned in nomFreq (0
        /// when unavailable).
        /// </summary>
        public static List<Channel> GetChannels(ref List<PropertyDescEx> props, RowCollection rc, out DateTime Start, out float[] TimeSer, IOperationManager OM,
            DownloadProgressSummary dps, bool SimonPQ, bool temp,out float nomFreq)
        {
            nomFreq = 0;
            List<Channel> Channels = new List<Channel>();
            string channelName;
            Channel channel = null;
            PropertyDescEx prop = null;
            Phase phase = Phase.AN;
            QuantityMeasured qMeas = QuantityMeasured.VOLTAGE;
            QuantityUnits qUnit = QuantityUnits.VOLTS;
            int[] qChar = new int[4];
            int[] valType = new int[4];
            List<float[]> Values = new List<float[]>();
            float[] vals = null;
            int count = rc.Count;

            #region PHASE 1

            int groupId;
            for (int j = 0; j < props.Count; j++)
            {
                prop = props[j];
                channel = null;

                GetPQDifParams(prop, SimonPQ, temp, out qMeas, out qUnit, out phase, out qChar, out valType, out channelName, out groupId);
                // Properties with the same name and group share a channel; for example, the avg,
                // min and max of one quantity become three series of it.
                foreach (Channel ch in Channels)
                {
                    if (ch.Name == channelName && ch.GroupID == groupId)
                    {
                        channel = ch;
                        break;
                    }
                }
                if (channel == null)
                {
                    channel = new Channel(channelName, phase, qMeas);
                    if (groupId != -1)
                        channel.GroupID = groupId;
                    Channels.Add(channel);
                    channel.Series = new List<Series>();
                    channel.Series.Add(new Series(null, QuantityUnits.SECONDS, ValueTypeID.TIME, QuantityCharacteristicID.INSTANTANEOUS));
                }
                // Values[j] is the same array object as the series data, so filling Values fills
                // the series.
                vals = new float[count];
                channel.Series.Add(new Series(vals, qUnit, valType, qChar));
                Values.Add(vals);
            }


            #endregion PHASE 1

            TimeSer = new float[count];
            Start = DateTime.MinValue;
            int index = 0;
            Object objvalue;
            float value;
            DateTime t = DateTime.MinValue;
            KmbStructure record = null;
            foreach (KmbStructure row in rc)
            {
                record = row;
                if (OM != null && OM.isCanceling)
                    return Channels;
                // Each row must expose key.Time. The first row's time becomes Start and each row
                // is stored as seconds after it; for example, a row 15 minutes later gives 900.
                DateTime time = (DateTime)((XPBaseObject)record).GetMemberValue("key.Time");
                if (index == 0)
                {
                    Start = time;
                }
                TimeSer[index] = (float)(time - Start).TotalSeconds;
                for (int currPr = 0; currPr < props.Count; currPr++)
                {
                    objvalue = props[currPr].GetValue(record);
                    // Values that are not float are converted with Convert.ToSingle.
                    value = objvalue is float?(float)objvalue:Convert.ToSingle(objvalue);
                    // Only infinities pass this test, for example a double too large for float
                    // that became infinity in the conversion; they are stored as NaN.
                    if (value < float.MinValue || value > float.MaxValue)
                    {
                        value = float.NaN;
                    }
                    Values[currPr][index] = value;
                }
                index++;

                dps.OperationsCompleted++;
                if ((DateTime.Now - t).TotalMilliseconds > 200)
                {
                    if (OM != null) OM.ReportProgress(dps, null);
                    t = DateTime.Now;
                }
                if (dps.OperationsCompleted % 5000 == 0)
                    GC.Collect();
            }
            SmpConfigsDB conf;
            SMYConfigs smyconf;
            object obj = null;
            float nominalU;
            if (record != null)
            {
                try
                {
                    // A row without a conf member makes GetMemberValue throw; the error is
                    // ignored, and the nominals stay at float.MinValue.
                    obj = ((XPBaseObject)record).GetMemberValue("conf");
                }catch (Exception){}
                nominalU = float.MinValue;
                if (obj is SmpConfigsDB)
                {
                    conf = obj as SmpConfigsDB;
                    if (conf.installConfig != null)
                    {
                        nominalU = ((SmpInstallConfig)conf.installConfig).NomU;
                        nomFreq = ((SmpInstallConfig)conf.installConfig).defFreq;
                    }
                }
                else if (obj is SMYConfigs)
                {
                    smyconf = obj as SMYConfigs;
                    if(smyconf.config!=null)
                        nominalU = ((KMB.Structures.SMY_Z.SmyzConfig)smyconf.config).NomU;
                }
                // The Extreme channel is matched by its translated name, while U1 to U3 are
                // matched literally.
                string extrem = QuantityDescriptAttribute.Translate("Extreme");
                foreach (Channel chan in Channels)
                {
                    if (chan.Name == "U1" || chan.Name == "U2" || chan.Name == "U3" || chan.Name == extrem)
                    {
                        foreach (Series ser in chan.Series)
                        {
                            if (ser.Unit == QuantityUnits.VOLTS)
                            {
                                ser.NominalValue = nominalU;
                            }
                        }
                    }
                }
            }
            if (OM != null) OM.ReportProgress(dps, null);
            return Channels;
        }

        #endregion Gets

        #region Help

        /// <summary>
        /// Maps a unit string to a PQDIF unit and sets the measured quantity; Hz counts as a
        /// voltage quantity. Text from the first '(' on is dropped, for example "V(rms)" becomes
        /// "V". Unknown units give NONE for both, and unit must not be null.
        /// </summary>
        public static QuantityUnits QuantityUnitFromString(string unit, out QuantityMeasured QuantityMeas)
        {

            QuantityMeas = QuantityMeasured.NONE;
            // A '(' at index 0 is not trimmed, so such a string falls to the default case.
            int parenIndex = unit.IndexOf('(');
            if (parenIndex > 0)
                unit = unit.Remove(parenIndex);
            switch (unit)
            {
                case "V":
                    QuantityMeas = QuantityMeasured.VOLTAGE;
                    return QuantityUnits.VOLTS;
                case "A":
                    QuantityMeas = QuantityMeasured.CURRENT;
                    return QuantityUnits.AMPS;
                case "Hz": QuantityMeas = QuantityMeasured.VOLTAGE;
                    return QuantityUnits.HERTZ;
                case "":
                case " ":
                case "-":
                    QuantityMeas = QuantityMeasured.NONE;
                    return QuantityUnits.NONE;
                case "%":
                    QuantityMeas = QuantityMeasured.NONE;
                    return QuantityUnits.PERCENT;
                case "W":
                    QuantityMeas = QuantityMeasured.POWER;
                    return QuantityUnits.WATTS;
                case "VA":
                    QuantityMeas = QuantityMeasured.POWER;
                    return QuantityUnits.VA;
                case "var":
                    QuantityMeas = QuantityMeasured.POWER;
                    return QuantityUnits.VARS;
                case "Wh":
                    QuantityMeas = QuantityMeasured.ENERGY;
                    return QuantityUnits.WATTHOURS;
                case "VAh":
                    QuantityMeas = QuantityMeasured.ENERGY;
                    return QuantityUnits.VAHOURS;
                case "varh":
                    QuantityMeas = QuantityMeasured.ENERGY;
                    return QuantityUnits.VARHOURS;
                case "°C":
                    QuantityMeas = QuantityMeasured.TEMPERATURE;
                    return QuantityUnits.CELCIUS;
                case "°":
                    QuantityMeas = QuantityMeasured.NONE;
                    return QuantityUnits.DEGREES;
                default:
                    return QuantityUnits.NONE;
            }
        }

        /// <summary>
        /// Derives the phase from a quantity name. The text before any comma, with a trailing fh,
        /// ih or h removed, is tested for a leading 3 or ∑ (TOTAL), then the endings 12, 23 and 31,
        /// then 1 to 4 and N. For example, "U12h,5" becomes "U12" and gives AB.
        /// </summary>
        public static Phase GetPhaseFromQuantity(string Name)
        {
            string[] strs = Name.Split(',');
            Name = strs[0];
            if (Name.EndsWith("fh"))
                Name = Name.Remove(Name.Length - 2);
            else if (Name.EndsWith("ih"))
                Name = Name.Remove(Name.Length - 2);
            else if (Name.EndsWith("h"))
                Name = Name.Remove(Name.Length - 1);

            // The two-digit endings are tested before the single digits, so "U31" gives CA rather
            // than AN.
            if (Name.StartsWith("3") || Name.StartsWith("∑"))
                return Phase.TOTAL;
            if (Name.EndsWith("12")) return Phase.AB;
            if (Name.EndsWith("23")) return Phase.BC;
            if (Name.EndsWith("31")) return Phase.CA;
            if (Name.EndsWith("1")) return Phase.AN;
            if (Name.EndsWith("2")) return Phase.BN;
            if (Name.EndsWith("3")) return Phase.CN;
            if (Name.EndsWith("4")) return Phase.GENERAL_4;
            if (Name.EndsWith("N")) return Phase.NG;
            return Phase.NONE;
        }

        /// <summary>
        /// Phase from a user name plus the display name. Analog gives GENERAL_1; 3 or ∑ at the
        /// start gives TOTAL; 12, 23 or 31 anywhere give the line-to-line phases. Endings 1 to 4
        /// and N give AN, BN, CN, GENERAL_4 and NG, unless Name starts with F1 to F4, which picks
        /// general phases in blocks of four; for example, ending 2 with Name F3 gives GENERAL_10.
        /// </summary>
        public static Phase GetPhaseFromQuantity(string velicina, string Name)
        {
            if (velicina == "Analog")
                return Phase.GENERAL_1;
            // The suffix is removed only when there is exactly one comma and an integer follows
            // it.
            if (velicina.Contains(","))
            {
                string[] strs = velicina.Split(',');
                int i = -1;
                if (strs.Length == 2 && int.TryParse(strs[1], out i))
                    velicina = strs[0];
            }
            if (velicina.EndsWith("+") || velicina.EndsWith("-"))
                velicina = velicina.Remove(velicina.Length - 1);
            if (velicina.EndsWith("fh"))
                velicina = velicina.Remove(velicina.Length - 2);
            if (velicina.StartsWith("3") || velicina.StartsWith("∑"))
                return Phase.TOTAL;
            if (velicina.Contains("12"))
                return Phase.AB;
            if (velicina.Contains("23"))
                return Phase.BC;
            if (velicina.Contains("31"))
                return Phase.CA;
            if (velicina.EndsWith("1"))
            {
                if (Name.StartsWith("F1"))
                    return Phase.GENERAL_1;
                else if (Name.StartsWith("F2"))
                    return Phase.GENERAL_5;
                else if (Name.StartsWith("F3"))
                    return Phase.GENERAL_9;
                else if (Name.StartsWith("F4"))
                    return Phase.GENERAL_13;
                else
                    return Phase.AN;
            }
            if (velicina.EndsWith("2"))
            {
                if (Name.StartsWith("F1"))
                    return Phase.GENERAL_2;
                else if (Name.StartsWith("F2"))
                    return Phase.GENERAL_6;
                else if (Name.StartsWith("F3"))
                    return Phase.GENERAL_10;
                else if (Name.StartsWith("F4"))
                    return Phase.GENERAL_14;
                else
                    return Phase.BN;
            }
            if (velicina.EndsWith("3"))
            {
                if (Name.StartsWith("F1"))
                    return Phase.GENERAL_3;
                else if (Name.StartsWith("F2"))
                    return Phase.GENERAL_7;
                else if (Name.StartsWith("F3"))
                    return Phase.GENERAL_11;
                else if (Name.StartsWith("F4"))
                    return Phase.GENERAL_15;
                else
                    return Phase.CN;
            }
            if (velicina.EndsWith("4"))
            {
                if (Name.StartsWith("F1"))
                    return Phase.GENERAL_4;
                else if (Name.StartsWith("F2"))
                    return Phase.GENERAL_8;
                else if (Name.StartsWith("F3"))
                    return Phase.GENERAL_12;
                else if (Name.StartsWith("F4"))
                    return Phase.GENERAL_16;
                else
                    return Phase.GENERAL_4;
            }

            if (velicina.EndsWith("N"))
            {
                if (Name.StartsWith("F1"))
                    return Phase.GENERAL_4;
                else if (Name.StartsWith("F2"))
                    return Phase.GENERAL_8;
                else if (Name.StartsWith("F3"))
                    return Phase.GENERAL_12;
                else if (Name.StartsWith("F4"))
                    return Phase.GENERAL_16;
                else
                    return Phase.NG;
            }
            return Phase.NONE;
        }

        /// <summary>
        /// Derives the PQDIF parameters of one property: measured quantity, unit, phase,
        /// characteristic and value-type arrays, channel name and group. Frequency and HDO counters
        /// are handled first and return early. The others take unit and quantity from the attribute
        /// unit and the name from GetUserName, with an avg, min or max marker turned into the value
        /// type. The phase comes from array indices or the name, and the characteristic from the
        /// unit and attribute group.
        /// </summary>
        public static void GetPQDifParams(PropertyDescEx Prop, bool SimonPQ, bool Temp, out QuantityMeasured qMeas, out QuantityUnits qUnit, 
            out Phase phase, out int[] quantityCharacteristic, out int[] valueTypeID, out string Name, out int GroupID)
        {
            GroupID = -1;
            string nm = Prop.GetName();
            // The fdb. prefix is removed before the name is compared with the counter names.
            if (nm.StartsWith("fdb."))
                nm = nm.Remove(0, 4);
            if (nm == "fTotalC" || nm == "f95C" || nm == "f100C")
            {
                qMeas = QuantityMeasured.VOLTAGE;
                qUnit = QuantityUnits.NONE;
                phase = Phase.NONE;
                valueTypeID = nm == "fTotalC" ? ValueTypeID.COUNT_TOTAL : ValueTypeID.COUNT;
                Name = "Frequency Counters";
                quantityCharacteristic = QuantityCharacteristicID.FrequencyCounter;
                return;
            }
            QuantityDescriptAttribute QP = Prop.QuantityAtribute;
            string userName = QP.userName;
            string group = QP.group;
            string subgroup = QP.subgroup;
            string unit = QP.unit;
            if (group == "HDO Counters")
            {
                qMeas = QuantityMeasured.VOLTAGE;
                qUnit = QuantityUnits.NONE;
                // The last character of the user name picks HDO1 to HDO3 and the phase, so
                // userName must not be empty.
                char lastChar = userName[userName.Length - 1];
                switch (lastChar)
                {
                    case '1': phase = Phase.AN; Name = "HDO1"; break;
                    case '2': phase = Phase.BN; Name = "HDO2"; break;
                    case '3': phase = Phase.CN; Name = "HDO3"; break;
                    default: phase = Phase.NONE; Name = "HDO"; break;
                }
                valueTypeID = userName.Contains("Total") ? ValueTypeID.COUNT_TOTAL : ValueTypeID.COUNT;
                quantityCharacteristic = QuantityCharacteristicID.HDO;
                return;
            }
            // With Temp set, Analog values are treated as °C.
            if (userName == "Analog" && Temp)
                unit = "°C";

            qUnit = QuantityUnitFromString(unit, out qMeas);
            quantityCharacteristic = QuantityCharacteristicID.RMS;

            if (unit == "°")
            {
                quantityCharacteristic = QuantityCharacteristicID.ANGLE_FUND;
            }
            valueTypeID = ValueTypeID.VAL;
            Name = Prop.GetUserName(Temp, SimonPQ);
            string[] strs;
            // Harmonic names of the form name,order are split: the name keeps the part before the
            // comma, the value type becomes AVG and the order becomes GroupID. For example, "Uh,5"
            // gives Uh and group 5; a non-numeric order leaves GroupID 0.
            if (group != null && group.StartsWith("Harmonics"))
            {
                strs = Name.Split(',');
                if (strs.Length > 1)
                {
                    Name = strs[0];
                    valueTypeID = ValueTypeID.AVG;
                    int.TryParse(strs[1], out GroupID);
                }
            }
            // Markers are compared in translated form, and only the first one found is applied.
            // Forms with a dot before or after the marker are removed before the bare word; for
            // example, with the marker avg, "U1.avg" becomes "U1".
            string avgStr = QuantityDescriptAttribute.Translate("avg");
            string minStr = QuantityDescriptAttribute.Translate("min");
            string maxStr = QuantityDescriptAttribute.Translate("max");
            if (Name.Contains(avgStr))
            {
                valueTypeID = ValueTypeID.AVG;
                Name = Name.Replace(avgStr + ".", "").Replace("." + avgStr, "").Replace(avgStr, "");
            }
            else if (Name.Contains(minStr))
            {
                valueTypeID = ValueTypeID.MIN;
                Name = Name.Replace(minStr + ".", "").Replace("." + minStr, "").Replace(minStr, "");
            }
            else if (Name.Contains(maxStr))
            {
                valueTypeID = ValueTypeID.MAX;
                Name = Name.Replace(maxStr + ".", "").Replace("." + maxStr, "").Replace(maxStr, "");
            }

            if (Prop is PropertyDescExFloatArray2)
            {
                // For two-index arrays the second index plus one is the group, and the first index
                // offsets the phase from GENERAL_1 (SimonPQ) or AN. For example, i1 = 2 and i2 = 0
                // give group 1 and phase CN, or GENERAL_3 for SimonPQ.
                GroupID = (Prop as PropertyDescExFloatArray2).i2+1;
                if (SimonPQ)
                {
                    phase = (Phase)((Prop as PropertyDescExFloatArray2).i1 + (int)Phase.GENERAL_1);
                }
                else
                {
                    phase = (Phase)((Prop as PropertyDescExFloatArray2).i1 + (int)Phase.AN);
                }
            }
            else if (group != null && group.StartsWith("Harmonics"))
            {
                phase = GetPhaseFromQuantity(Name);
            }
            else
            {
                phase = GetPhaseFromQuantity(userName, Name);
            }

            // The energy units pick integrated characteristics from letters in the user name; all
            // other units fall through to the group table.
            switch (qUnit)
            {
                case QuantityUnits.VARHOURS:
                    if (userName.Contains("L"))
                        quantityCharacteristic = QuantityCharacteristicID.Q_INTG_POS;
                    else if (userName.Contains("C"))
                        quantityCharacteristic = QuantityCharacteristicID.Q_INTG_NEG;
                    else
                        quantityCharacteristic = QuantityCharacteristicID.Q_INTG;
                    break;
                case QuantityUnits.WATTHOURS:
                    if (userName.Contains("EP"))
                    {
                        if (userName.Contains("+"))
                            quantityCharacteristic = QuantityCharacteristicID.P_INTG_POS;
                        else if (userName.Contains("-"))
                            quantityCharacteristic = QuantityCharacteristicID.P_INTG_NEG;
                        else
                            quantityCharacteristic = QuantityCharacteristicID.P_INTG;
                    }
                    else if (userName.Contains("I"))
                        quantityCharacteristic = QuantityCharacteristicID.P_INTG_POS;
                    else if (userName.Contains("E"))
                        quantityCharacteristic = QuantityCharacteristicID.P_INTG_NEG;
                    else
                        quantityCharacteristic = QuantityCharacteristicID.P_INTG;
                    break;
                case QuantityUnits.VAHOURS:
                    quantityCharacteristic = QuantityCharacteristicID.S_INTG;
                    break;

                default:
                    // The outer list only decides whether the inner switch runs; that switch sets
                    // the characteristic, and sometimes the quantity, for each group. Groups
                    // outside the list keep RMS, or ANGLE_FUND for degrees.
                    switch (group)
                    {
                        case "Harmonics":
                        case "Harmonics/Uh":
                        case "Harmonics/Uih":
                        case "Harmonics/Ih":
                        case "Harmonics/Iih":
                        case "P":
                        case "Harmonics/Pfh":
                        case "Pfh":
                        case "Q":
                        case "Harmonics/Qfh":
                        case "Qfh":
                        case "S":
                        case "f":
                        case "PF":
                        case "Flicker":
                        case "Harmonics/THDU":
                        case "THDU":
                        case "Harmonics/THDI":
                        case "THDI":
                        case "TIDU":
                        case "TIDI":
                        case "Symmetrical Components":
                            {

                                switch (group)
                                {
                                    case "Harmonics":
                                        quantityCharacteristic = subgroup.Contains("ih") 
                                            ? QuantityCharacteristicID.SPECTRA_IGROUP
                                            : QuantityCharacteristicID.SPECTRA_HGROUP;
                                        if (userName == "I")
                                            qMeas = QuantityMeasured.CURRENT;
                                        else if (userName == "U")
                                            qMeas = QuantityMeasured.VOLTAGE;
                                        break;
                                    case "Harmonics/Uh":

                                        quantityCharacteristic = QuantityCharacteristicID.SPECTRA_HGROUP;
                                        qMeas = QuantityMeasured.VOLTAGE;
                                        break;
                                    case "Harmonics/Uih":
                                        quantityCharacteristic = QuantityCharacteristicID.SPECTRA_IGROUP;
                                        qMeas = QuantityMeasured.VOLTAGE;
                                        break;
                                    case "Harmonics/Ih":
                                        quantityCharacteristic = QuantityCharacteristicID.SPECTRA_HGROUP;
                                        qMeas = QuantityMeasured.CURRENT;
                                        break;
                                    case "Harmonics/Iih":
                                        quantityCharacteristic = QuantityCharacteristicID.SPECTRA_IGROUP;
                                        qMeas = QuantityMeasured.CURRENT;
                                        break;
                                    case "P":
                                        quantityCharacteristic = QuantityCharacteristicID.P;
                                        break;
                                    case "Harmonics/Pfh":
                                    case "Pfh":
                                        quantityCharacteristic = QuantityCharacteristicID.P_FUND;
                                        break;
                                    case "Q":
                                        quantityCharacteristic = QuantityCharacteristicID.Q;
                                        break;
                                    case "Harmonics/Qfh":
                                    case "Qfh":
                                        quantityCharacteristic = QuantityCharacteristicID.Q_FUND;
                                        break;
                                    case "S":
                                        quantityCharacteristic = QuantityCharacteristicID.S;
                                        break;
                                    case "f":
                                        quantityCharacteristic = QuantityCharacteristicID.FREQUENCY;
                                        break;
                                    case "PF":
                                        qMeas = QuantityMeasured.POWER;
                                        quantityCharacteristic = QuantityCharacteristicID.PF;
                                        break;
                                    case "Flicker":
                                        qMeas = QuantityMeasured.VOLTAGE;
                                        if(userName.Contains("Pst"))
                                            quantityCharacteristic = QuantityCharacteristicID.FLKR_PST;
                                        else if(userName.Contains("Plt"))
                                            quantityCharacteristic = QuantityCharacteristicID.FLKR_PLT;
                                        else
                                            quantityCharacteristic = QuantityCharacteristicID.FLKR_PIMAX;
                                        break; 
                                    case "Harmonics/THDU":
                                    case "THDU":
                                        qMeas = QuantityMeasured.VOLTAGE;
                                        quantityCharacteristic = !userName.StartsWith("THD-R") ? QuantityCharacteristicID.TOTAL_THD : QuantityCharacteristicID.TOTAL_THD_RMS;
                                        break;
                                    case "Harmonics/THDI":
                                    case "THDI":
                                        qMeas = QuantityMeasured.CURRENT;
                                        quantityCharacteristic = !userName.StartsWith("THD-R") ? QuantityCharacteristicID.TOTAL_THD : QuantityCharacteristicID.TOTAL_THD_RMS;
                                        break;
                                    case "TIDU":
                                        qMeas = QuantityMeasured.VOLTAGE;
                                        quantityCharacteristic = QuantityCharacteristicID.TID;
                                        break;
                                    case "TIDI":
                                        qMeas = QuantityMeasured.CURRENT;
                                        quantityCharacteristic = QuantityCharacteristicID.TID;
                                        break;

                                    case "Symmetrical Components":
                                        {
                                            if (!userName.Contains("I") && !userName.Contains("i")) qMeas = QuantityMeasured.VOLTAGE;
                                            else qMeas = QuantityMeasured.CURRENT;
                                            if (subgroup == "Zero") quantityCharacteristic = QuantityCharacteristicID.SZERO;
                                            else if (subgroup == "Positive") quantityCharacteristic = QuantityCharacteristicID.SPOS;
                                            else if (subgroup == "Negative") quantityCharacteristic = QuantityCharacteristicID.SNEG;
                                            else if (userName.EndsWith("0")) quantityCharacteristic = QuantityCharacteristicID.S0S1;
                                            else quantityCharacteristic = QuantityCharacteristicID.S2S1;
                                            phase = Phase.TOTAL;
                                            valueTypeID = ValueTypeID.AVG;
                                        }
                                        break;
                                }
                            }
                            break;
                    }
                    break;
            }

            // Extreme replaces any characteristic chosen above with PEAK.
            if (userName == "Extreme")
                quantityCharacteristic = QuantityCharacteristicID.PEAK;
            if (qMeas == QuantityMeasured.NONE)
            {
                if (Name.Contains("φ"))
                {
                    if (Name.Contains("Δ"))
                        qMeas = QuantityMeasured.POWER;
                    else if (Name.Contains("I"))
                        qMeas = QuantityMeasured.CURRENT;
                    else if (Name.Contains("U"))
                        qMeas = QuantityMeasured.VOLTAGE;
                    else
                        qMeas = QuantityMeasured.POWER;
                }
                else if (userName == "Min/Max")
                {
                    qMeas = QuantityMeasured.VOLTAGE;
                }
            }
        }

        /// <summary>
        /// Returns the name of the first public static int[] field of t whose four values equal
        /// obj; for example, ValueTypeID.AVG gives "AVG". With no match it returns the four values
        /// as eight-digit hex joined by colons. Anything that is not a four-int array gives N/A.
        /// </summary>
        public static string StaticToString(Type t, object obj)
        {
            int[] data = obj as int[];
            if (data == null || data.Length != 4)
                return "N/A";

            FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Static);
            foreach (FieldInfo fi in fields)
            {
                int[] fidata = fi.GetValue(null) as int[];
                if (fidata != null && data.Length == 4
                    && data[0] == fidata[0] && data[1] == fidata[1]
                    && data[2] == fidata[2] && data[3] == fidata[3])
                    return fi.Name;
            }
            return String.Format("{0:X8}:{1:X8}:{2:X8}:{3:X8}", data[0], data[1], data[2], data[3]);
        }

        /// <summary>
        /// Days, with fraction, since the base date in the code, the same base as OLE Automation
        /// dates; for example, 36 hours after the base gives 1.5.
        /// </summary>
        public static double GetTime(DateTime time)
        {
            return (time - new DateTime(1899, 12, 30)).TotalDays;
        }

        /// <summary>
        /// Builds a Guid from a four-int array. Int 0 is the first field, int 1 split into low and
        /// high 16 bits gives the next two, and ints 2 and 3 give the last eight bytes, lowest byte
        /// first. For example, int 1 = 0x00030002 gives 0x0002 and then 0x0003. A value that is not
        /// an int[] gives Guid.Empty, and an array shorter than four throws.
        /// </summary>
        public static Guid ToGuid(object val)
        {
            if (val is int[])
            {
                int[] i = val as int[];
                int i2 = i[2];
                int i3 = i[3];
                return new Guid(i[0],
                    (short)(i[1] & 0xFFFF),
                    (short)(i[1] >> 0x10),
                    (byte)(i2 & 0xFF),
                    (byte)((i2 >> 0x8) & 0xFF),
                    (byte)((i2 >> 0x10) & 0xFF),
                    (byte)((i2 >> 0x18) & 0xFF),
                    (byte)(i3 & 0xFF),
                    (byte)((i3 >> 0x8) & 0xFF),
                    (byte)((i3 >> 0x10) & 0xFF),
                    (byte)((i3 >> 0x18) & 0xFF));
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Shows a message box on frm's thread through Invoke and returns the answer. Without a
        /// form it returns defaultRes without asking, so exports can run with no UI.
        /// </summary>
        public static DialogResult ShowMessage(Form frm, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultRes)
        {
            if (frm == null) return defaultRes;
            DialogResult r = DialogResult.None;
            frm.Invoke(new SimpleDelegate(delegate
            {
                r = MessageBox.Show(text, caption, buttons, icon);
            }));
            return r;
        }
        #endregion Help
    }
}
