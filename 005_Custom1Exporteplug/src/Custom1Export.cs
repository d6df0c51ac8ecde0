/*
 * Exports one measurement record to a summary spreadsheet. Init shows a modal settings dialog that
 * stores the mode and part flags in fields, then builds a name string from the device notebook
 * configuration. Export opens or reuses a data session and transaction, counts archive rows to
 * size the sheet and to skip files that would be empty, then writes its sections in a fixed order
 * while one shared row cursor, irow, moves down the sheet: configuration header, profiles,
 * histograms, histogram extremes, events, meter totals, message log and waveform records. Helper
 * classes CIO, CM and CTR/CTRi parse device settings, merge flicker and RMS rows by timestamp, and
 * group waveform chunks by event time. Most sections sit in their own try block, so a failure
 * there ends only that section.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ENVIS.Model;
using ENVIS.Facade;
using System.Windows.Forms;
using KMB.Structures.SMP;
using ENVIS.Business;
using KMB.GUILib;
using KMB.Structures;
using KMB.Types;
using KMB.Lib;

namespace Custom1Export.eplug
{
    /// <summary>
    /// Export reads the settings that Init stores in the public fields. If Export runs without
    /// Init, mode keeps its default of Lehky, the first enum member, and Download stays 0.
    /// </summary>
    [PluginID(1541)]
    [PluginDesc("cs", "Custom1Export", "Umožňuje exportovat záznamy do výstupu." )]
    [PluginDesc("Custom1Export", "Export to Summary")]
    [PluginDesc("cs", "Custom1Export", "Export als Zusammenfassung.")]
    public class Custom1Export : IExportPlugin
    {
        /// <summary>
        /// Lehky leaves out the profile section and the flicker row count. Tezky writes every
        /// section. Custom writes the profiles, and writes the histograms, histogram extremes and
        /// meter totals only when their Eparts bit is set in Download. Init also uses the mode to
        /// pick the suffix of the returned name.
        /// </summary>
        public enum Emode { Lehky, Tezky, Custom }
        /// <summary>
        /// The values are distinct powers of two, so they combine in Download. They are tested with
        /// a bitwise AND, and only in Custom mode. Example: Download = 5 (1 | 4) writes the
        /// histograms and the meter totals but leaves out the histogram extremes.
        /// </summary>
        public enum Eparts { Histogram = 1, Histogram_maxima = 2, electricity_all = 4 }
        /// <summary>
        /// Set from the settings dialog in CreateSettingFrm. Export and Init read it to decide
        /// which sections to write and which suffix to use.
        /// </summary>
        public Custom1Export.Emode mode;
        /// <summary>
        /// Bitmask of Eparts values copied from the dialog. Export ignores it unless mode is
        /// Custom.
        /// </summary>
        public int Download;
        /// <summary>
        /// Copied from the dialog together with the other settings.
        /// </summary>
        public int Clear;
        /// <summary>
        /// Both times start as the moment the plugin object is created and are replaced by the
        /// dialog's values in CreateSettingFrm.
        /// </summary>
        public DateTime FromTime = DateTime.Now;
        public DateTime ToTime = DateTime.Now;
            
        /// <summary>
        /// Returning false fits Export, which uses only record[0] even when more records are
        /// passed.
        /// </summary>
        public bool SupportMultyRecords
        {
            get { return false; }
        }

        public bool SupportProps
        {
            get { return false; }
        }

        public bool ShowMainConfig
        {
            get { return false; }
        }

        /// <summary>
        /// Standard file dialog filter, with the description and the pattern separated by '|'.
        /// </summary>
        public string GetFilter()
        {
            return "export (*.xls)|*.xls";
        }

        /// <summary>
        /// Shows the dialog modally, so the call blocks until the user closes it. It then copies
        /// the dialog's values into this object's fields and returns null, so the host gets no form
        /// to embed. No dialog result is checked, so the values are copied however the dialog was
        /// closed.
        /// </summary>
        public Form CreateSettingFrm()
        {
            SettingForm set = new SettingForm();
            set.StartPosition = FormStartPosition.CenterScreen;
            set.ShowDialog();
            mode = set.mode;
            FromTime = set.FromTime;
            ToTime = set.ToTime;
            Download = set.Download;
            Clear = set.Clear;
            // The values are read before Dispose. Moving the disposal above the copies would read
            // from a disposed form.
            set.Dispose();
            return null;
        }

        public SettingPanel CreatePanel()
        {
            return null;
        }

        public Type GetSettingType()
        {
            return null;
        }

        /// <summary>
        /// Runs the settings dialog first, so mode is already set when the suffix is chosen, and
        /// then returns a name string built from the notebook configuration. Any exception in
        /// parsing or indexing is swallowed and the method returns an empty string.
        /// </summary>
        public string Init(UniversalConfigs uni)
        {
            try
            {
                this.CreateSettingFrm();
                Dictionary<string, string> nb = new Dictionary<string, string>();
                // The Notebook2 bytes become text split on '|' into alternating keys and values,
                // as in "Key1|Val1|Key2|Val2".
                string[] sa = KMBConvert.BytesToString(uni.GetValue<Byte[]>(uni.GetConfIC("General"), "Notebook2", null)).Split('|');
                // Sa.Length / 2 pairs are read, so a trailing key without a value is dropped. A
                // duplicate key keeps its first value. Example: "A|1|B|2|A|3|C" yields A=1 and
                // B=2.
                for (int i = 0; i < sa.Length / 2; i++)
                {
                    if (!nb.ContainsKey(sa[2 * i]))
                        nb.Add(sa[2 * i], sa[2 * i + 1]);
                }
                // If UVNinfo is missing or empty, sa still holds the '|' tokens, so the name below
                // starts with the first notebook key and its value.
                string uvn = "";
                if (nb.TryGetValue("UVNinfo", out uvn))
                {
                    if (!string.IsNullOrEmpty(uvn))
                        sa = Zapamatuj.Split(uvn, "@@");
                }

                // Example shape: parts "1234" and "North" in Tezky mode give "1234_North_"
                // followed by day_month_year_hour_minute_second and "_TEZKY". Fewer than two parts
                // makes sa[1] throw, and Init returns an empty string.
                if (mode == Custom1Export.Emode.Lehky)
                    return sa[0] + "_" + sa[1] + "_" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss") + "_LEHKY";
                else if (mode == Custom1Export.Emode.Tezky)
                    return sa[0] + "_" + sa[1] + "_" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss") + "_TEZKY";
                else if (mode == Custom1Export.Emode.Custom)
                    return sa[0] + "_" + sa[1] + "_" + DateTime.Now.ToString("dd_MM_yyyy_HH_mm_ss") + "_UZIVATELSKY";
                // Reached only if mode holds a value outside the three named enum members. The two
                // parts are then joined with no separator.
                return sa[0] + sa[1];
            }
            catch { }
            // Returned after any exception in the try block, including a failure inside the dialog
            // call.
            return "";
        }

        /// <summary>
        /// Writes one histogram as two rows starting at row y. Column 0 holds the name on both rows
        /// and column 1 holds the two units. From column 2 on, the upper row gets one value per bin
        /// and the lower row gets that bin's count. The caller must advance y by 2 after each call.
        /// </summary>
        private void AddHistRow(ExportXlsProviderN xls, HistogramCreate hc, int id, int y, string Name, string Unit1, string Unit2)
        {
            xls.SetCellData(0, y, Name);
            xls.SetCellData(1, y, Unit1);
            xls.SetCellData(0, y + 1, Name);
            xls.SetCellData(1, y + 1, Unit2);

            // The id indexes the Histograms list in the order Export added the HistogramData
            // entries, so 0 to 17 follow that order.
            var h = hc.Histograms[id];
            // Bin i is labelled Min + (i + 1) * step. Example: Min 0, Max 130, 13 bins gives step
            // 10 and labels 10, 20, ..., 130. An empty Data array writes only the name and unit
            // cells.
            float step = (h.Max - h.Min) / h.Data.Length;
            float start = h.Min + step;
            for (int i = 0; i < h.Data.Length; i++)
            {
                xls.SetCellData(2 + i, y, start + i * step);
                xls.SetCellData(2 + i, y + 1, h.Data[i]);
            }
        }

        /// <summary>
        /// Writes the summary sheet for record[0] to fileName and returns null on every path. The
        /// result is the file itself. The caller's session and transaction flag are honoured: a
        /// passed session is used but never committed or disposed here, and transactionStarted may
        /// be left true for the caller to finish.
        /// </summary>
        public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, KMB.Structures.SMP.SmpArcConfig arc, ENVIS.Model.SmpMeasNameDB[] record, ENVIS.Facade.IDataSource ds, ENVIS.Facade.IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref ENVIS.Model.ResultEnum Auto, bool firstArchOnly)
        {
            // With no record, nothing is opened or written.
            if (record == null || record.Length <= 0)
                return null;

            IDisposable mySession = null;
            int irow = 0;
            Type lt = null, ltypeE = null;
            // Only the first record is exported. Every archive query below is keyed on sr and its
            // identifyDB.
            SmpMeasNameDB sr = record[0];
            DownloadProgressSummary DPS = new DownloadProgressSummary(0, null);
            try
            {
                // mySession is owned here only when session is null. The finally block uses the
                // same test to decide whether to commit and dispose.
                mySession = session != null ? session : ds.NewSession();

                // A transaction is started only if the caller has not started one. Setting the ref
                // flag tells the caller, and the finally block, that a transaction is open.
                if (!transactionStarted)
                {
                    ds.DataStore.BeginTransactionG(mySession as DevExpress.Xpo.Session);
                    transactionStarted = true;
                }
                // IrowMax estimates the sheet height: rows per archive plus a fixed allowance of
                // header rows per section. Each row collection is disposed right after its Count
                // is read.
                int irowMax = 0;
                // Flicker rows feed the profile section, which Lehky mode leaves out, so they are
                // counted only in the other modes.
                if (mode != Emode.Lehky)
                {
                    using (var rc0 = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.Flicker, sr.identifyDB),
                       null, mySession, 0))
                        irowMax += rc0.Count + 5;
                }

                using (var rc1 = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.SmpEvent, sr.identifyDB),
                        null, mySession, 0))
                    irowMax += rc1.Count + 4;

                using (var rc2 = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.MsgLog, sr.identifyDB),
                      null, mySession, 0))
                    irowMax += rc2.Count + 2;
                // Each waveform record is counted as 7 rows, matching the seven rows (time plus
                // six channels) that a waveform group prints.
                using (var rc3 = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.WaveForm, sr.identifyDB),
                      null, mySession, 0))
                    irowMax += rc3.Count * 7 + 4;
                irowMax += 6;
                
                // With every archive empty, Lehky gives 4 + 2 + 4 + 6 = 16 and the other modes add
                // 5 more, giving 21. Unless CreateEmptyFiles is set, such a record is skipped
                // before any file is touched.
                if (!config.CreateEmptyFiles && ((mode == Emode.Lehky) ? irowMax == 16 : irowMax == 21))
                    return null;
                // FileName is passed by ref, so the path used from here on is whatever ExistFile
                // leaves in it. A true result skips the export.
                if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
                    return null;

                string dir = Path.GetDirectoryName(fileName);
                // The target directory is created so that the provider can write the file even
                // when the folder does not exist yet.
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                ExportXlsProviderN exp = new ExportXlsProviderN(fileName);
                // Reserves 400 columns and 114 rows beyond the counted archive rows. The fixed
                // part covers the header block and the section headers written later.
                exp.SetRange(400, 114 + irowMax, true);
                exp.SetColumnWidth(0, 250);
                exp.SetColumnWidth(1, 250);

                // Rows 0 to 22 get their labels in column 0 here. Their values are later written
                // to column 1 by absolute row numbers, so inserting or reordering a label requires
                // changing those numbers as well.
                irow = 0;
                {
                    exp.SetCellData(0, irow, "Obecné informace o měření");
                    irow++;

                    exp.SetCellData(0, irow, "Číslo trafostanice");
                    irow++;

                    exp.SetCellData(0, irow, "Název trafostanice");
                    irow++;

                    exp.SetCellData(0, irow, "Název transformátoru");
                    irow++;

                    exp.SetCellData(0, irow, "Poznámka");
                    irow++;

                    exp.SetCellData(0, irow, "Typ přístroje");
                    irow++;

                    exp.SetCellData(0, irow, "Výrobní číslo přístroje");
                    irow++;

                    exp.SetCellData(0, irow, "Verze FW");
                    irow++;

                    exp.SetCellData(0, irow, "Měřící rozsah měničů proudu [A]");
                    irow++;

                    exp.SetCellData(0, irow, "Interval měření");
                    irow++;

                    exp.SetCellData(0, irow, "Přepočet napětí na VN");
                    irow++;

                    exp.SetCellData(0, irow, "Primární napětí [V]");
                    irow++;

                    exp.SetCellData(0, irow, "Sekundární napětí transformátoru [V]");
                    irow++;

                    exp.SetCellData(0, irow, "Jmenovitý výkon  [kVA]");
                    irow++;

                    exp.SetCellData(0, irow, "Jmenovitý proud  [A]");
                    irow++;

                    exp.SetCellData(0, irow, "Ztráty naprázdno [W]");
                    irow++;

                    exp.SetCellData(0, irow, "Ztráty nakrátko [W]");
                    irow++;

                    exp.SetCellData(0, irow, "Proud naprázdno [%]");
                    irow++;

                    exp.SetCellData(0, irow, "Napětí nakrátko uk=4 %");
                    irow++;

                    exp.SetCellData(0, irow, "Odbočka transformátoru [V]");
                    irow++;

                    exp.SetCellData(0, irow, "UdálostU-převýšení [%]");
                    irow++;

                    exp.SetCellData(0, irow, "UdálostU-pokles [%]");
                    irow++;

                    exp.SetCellData(0, irow, "UdálostU-hystereze [%]");
                    irow++;

                    // The device configuration in force at the current time is loaded. UN, IN and
                    // SN from the Install group are kept for the percentage figures in the
                    // extremes and events sections.
                    UniversalConfigs uni = new UniversalConfigs();
                    UniConfig c = ds.DataStore.GetConf(sr, DateTime.Now, mySession as DevExpress.Xpo.Session);
                    uni.SetConfigDescription(new ByteArray(c.Description.Data));
                    uni.SetConfigData(new ByteArray(c.Data.Data));
                    float UN = uni.GetValue<float>(uni.GetConfIC("Install"), "Unom", 1);
                    float IN = uni.GetValue<float>(uni.GetConfIC("Install"), "Inom", 1);
                    float SN = uni.GetValue<float>(uni.GetConfIC("Install"), "Pnom", 1);

                    // If anything here throws, the rest of the header values and the settings
                    // block are lost, but irow is still forced to 63 below, so later sections keep
                    // their place.
                    try
                    {
                        // Same key/value parsing as in Init: pairs from '|' tokens, first value
                        // wins on duplicate keys.
                        Dictionary<string, string> nb = new Dictionary<string, string>();
                        string[] sa = KMBConvert.BytesToString(uni.GetValue<Byte[]>(uni.GetConfIC("General"), "Notebook2", null)).Split('|');
                        for (int i = 0; i < sa.Length / 2; i++)
                        {
                            if (!nb.ContainsKey(sa[2 * i]))
                                nb.Add(sa[2 * i], sa[2 * i + 1]);
                        }
                        string uvn = "";
                        if (nb.TryGetValue("UVNinfo", out uvn))
                        {
                            if (!string.IsNullOrEmpty(uvn))
                            {
                                sa = Zapamatuj.Split(uvn, "@@");
                                // Only an entry with exactly five "@@" parts is written. Its parts
                                // go to rows 1 to 4 and row 8. Any other count leaves those cells
                                // empty.
                                if (sa.Length == 5)
                                {
                                    exp.SetCellData(1, 1, sa[0]);
                                    exp.SetCellData(1, 2, sa[1]);
                                    exp.SetCellData(1, 3, sa[2]);
                                    exp.SetCellData(1, 4, sa[3]);
                                    exp.SetCellData(1, 8, sa[4]);
                                }
                            }
                        }

                        CIO cio = new CIO(uni);

                        int cg = uni.GetConfIC("Install");
                        // Device type, serial number and firmware version are each read from a new
                        // SmpIdentify built from the same identifyDB bytes.
                        exp.SetCellData(1, 5, new SmpIdentify(sr.identifyDB).Identifycation.GetDeviceTypeString());
                        exp.SetCellData(1, 6, new SmpIdentify(sr.identifyDB).DeviceNo.ToString());
                        exp.SetCellData(1, 7, new SmpIdentify(sr.identifyDB).SoftwareVersion.ToString());
                        // Row 8 is written again here from the MTP value, so this value replaces
                        // the fifth UVNinfo part.
                        exp.SetCellData(1, 8, uni.GetValue<uint>(cg, "MTP", 1).ToString());

                        // Example: Interval_0 = 0 gives "200 ms". A value of 50 gives 50 / 5 = "10
                        // sec". A value of 300 gives 300 / 5 / 60 = "1 min". Integer division
                        // drops remainders, so 450 gives "1 min".
                        var interval = uni.GetValue<int>(uni.GetConfIC("Archive"), "Interval_0", 0);
                        if (interval == 0)
                            exp.SetCellData(1, 9, "200 ms");
                        else if (interval < 300)
                            exp.SetCellData(1, 9, (interval / 5).ToString() + " sec");
                        else
                            exp.SetCellData(1, 9, (interval / 5 / 60).ToString() + " min");

                        exp.SetCellData(1, 11, uni.GetValue<float>(cg, "UVNUpn", 1).ToString());
                        exp.SetCellData(1, 12, uni.GetValue<float>(cg, "UVNUsn", 1).ToString());
                        // UVNSn is divided by 1000 before printing.
                        exp.SetCellData(1, 13, (uni.GetValue<float>(cg, "UVNSn", 1) / 1000).ToString());
                        exp.SetCellData(1, 14, uni.GetValue<float>(cg, "Inom", 1).ToString());
                        exp.SetCellData(1, 15, uni.GetValue<float>(cg, "UVNP0", 1).ToString());
                        exp.SetCellData(1, 16, uni.GetValue<float>(cg, "UVNPk", 1).ToString());
                        exp.SetCellData(1, 17, uni.GetValue<float>(cg, "UVNi0", 1).ToString());
                        exp.SetCellData(1, 18, uni.GetValue<float>(cg, "UVNuk", 1).ToString());
                        // Rounds by adding 0.5 before truncating to int. Example: UVNo 0.025 and
                        // UVNUpn 22000 give 1.025 * 22000 + 0.5 = 22550.5, printed as 22550.
                        exp.SetCellData(1, 19, ((int)((1f + uni.GetValue<float>(cg, "UVNo", 1)) * uni.GetValue<float>(cg, "UVNUpn", 1) + 0.5f)).ToString());

                        // Rows 20 to 22 take their values from the PowerQuality group instead of
                        // Install.
                        cg = uni.GetConfIC("PowerQuality");
                        exp.SetCellData(1, 20, uni.GetValue<float>(cg, "VEpre", 1).ToString());
                        exp.SetCellData(1, 21, uni.GetValue<float>(cg, "VEpod", 1).ToString());
                        exp.SetCellData(1, 22, uni.GetValue<float>(cg, "VEh", 1).ToString());

                        // From here on rows are appended through irow, which is 23 after the 23
                        // fixed rows above.
                        exp.SetCellData(0, irow, "Zpráva o události na linku");
                        // Bits 0x0200 and 0x0400 of PEON.mode are read together. Only 0x0200 gives
                        // "ETH", only 0x0400 gives "485", and neither or both give "None".
                        exp.SetCellData(1, irow, (cio.PEON.mode & (0x0200 | 0x0400)) == 0x0200 ? "ETH" : ((cio.PEON.mode & (0x0200 | 0x0400)) == 0x0400 ? "485" : "None"));
                        irow++;

                        exp.SetCellData(0, irow, "Komunikační cíl");
                        exp.SetCellData(1, irow, string.Format("{0:D}.{1:D}.{2:D}.{3:D}", (byte)((cio.PEON.IP & 0xFF000000) >> 24), (byte)((cio.PEON.IP & 0xFF0000) >> 16),
                            (byte)((cio.PEON.IP & 0xFF00) >> 8), (byte)((cio.PEON.IP & 0xFF) >> 0)) + ":" + cio.PEON.Port.ToString());
                        irow++;

                        exp.SetCellData(0, irow, "Binární vstupy");
                        irow++;

                        {
                            exp.SetCellData(0, irow, "Trigger \"DI1\"");
                            // The printed value is inverted: a set bit (bit 0 for DI1, bit 3 for
                            // DI2) prints "0" and a clear bit prints "1".
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 0)) == (1 << 0)) ? "0" : "1");
                            irow++;

                            exp.SetCellData(0, irow, "Trigger \"DI2\"");
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 3)) == (1 << 3)) ? "0" : "1");
                            irow++;
                        }
                        
                        exp.SetCellData(0, irow, "Napěťová ochrana");
                        irow++;

                        {
                            exp.SetCellData(0, irow, "Sepnout relé");
                            // Prints the relay text when bit 6 is set, or when bits 5 and 4 are
                            // both set. Otherwise it prints the other text.
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 6)) != 0 || (((cio.PEON.mode & (1 << 5)) != 0) && ((cio.PEON.mode & (1 << 4)) != 0))) ? "relé 1" : "nic");
                            irow++;

                            exp.SetCellData(0, irow, "Sledovat převýšení napětí");
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 4)) != 0) ? "ano" : "ne");
                            irow++;

                            exp.SetCellData(0, irow, "Doba sepnutí relé [s]");
                            // TimHJ is unsigned, so dividing by 5 truncates. Example: 27 gives 5.
                            // The same value is printed again in the two later relay sections.
                            exp.SetCellData(1, irow, cio.PEON.TimHJ / 5);
                            irow++;

                            exp.SetCellData(0, irow, "Blokace ochrany při U< [%]");
                            // Umin, Udip and Uswell are stored as fractions and printed multiplied
                            // by 100. Example: 0.85 gives 85.
                            exp.SetCellData(1, irow, cio.PEON.Umin * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Dolní mez napětí [%]");
                            exp.SetCellData(1, irow, cio.PEON.Udip * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Horní mez napětí [%]");
                            exp.SetCellData(1, irow, cio.PEON.Uswell * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Doba detekce [s]");
                            // When the dip and swell times differ, both are printed as
                            // "dip/swell". Example: 10 and 25 give "2/5". When they are equal, the
                            // single value is printed.
                            exp.SetCellData(1, irow, (cio.PEON.TimUdip != cio.PEON.TimUswell) ? (cio.PEON.TimUdip / 5).ToString() + "/" + (cio.PEON.TimUswell / 5).ToString() : (cio.PEON.TimUswell / 5).ToString());
                            irow++;
                        }

                        exp.SetCellData(0, irow, "Ochrana nesymetrie");
                        irow++;

                        {
                            exp.SetCellData(0, irow, "Sepnout relé");
                            // Bit 7 of PEON.mode selects the relay text for this section.
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 7)) != 0) ? "relé 1" : "nic");
                            irow++;

                            exp.SetCellData(0, irow, "Doba sepnutí relé [s]");
                            exp.SetCellData(1, irow, cio.PEON.TimHJ / 5);
                            irow++;

                            exp.SetCellData(0, irow, "Blokace ochrany při U< [%]");
                            exp.SetCellData(1, irow, cio.PEON.Umin * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Min rozdíl napětí [%]");
                            // Unes is printed as stored, without the factor of 100 used for Umin.
                            exp.SetCellData(1, irow, cio.PEON.Unes);
                            irow++;

                            exp.SetCellData(0, irow, "Doba detekce [s]");
                            exp.SetCellData(1, irow, cio.PEON.TimUnes / 5);
                            irow++;
                        }

                        exp.SetCellData(0, irow, "Porucha VN pojistky v mřížové síti NN");
                        irow++;
                        {
                            exp.SetCellData(0, irow, "Sledovat i rozdíl napětí");
                            // Only bit 0 of HISTE.Cfg is tested.
                            exp.SetCellData(1, irow, ((cio.HISTE.Cfg & 1) == 1) ? "ano" : "ne");
                            irow++;

                            exp.SetCellData(0, irow, "Min rozdíl činných výkonů [%]");
                            exp.SetCellData(1, irow, cio.HISTE.dP);
                            irow++;

                            exp.SetCellData(0, irow, "Min rozdíl napětí [%]");
                            exp.SetCellData(1, irow, cio.HISTE.dU);
                            irow++;

                            exp.SetCellData(0, irow, "Počet měřicích intervalů [ks]");
                            exp.SetCellData(1, irow, cio.HISTE.Tmin);
                            irow++;
                        }

                        exp.SetCellData(0, irow, "Výkyvy napětí");
                        irow++;
                        {
                            exp.SetCellData(0, irow, "Počet půlperiod zpoždění [ks]");
                            exp.SetCellData(1, irow, cio.VF.N);
                            irow++;

                            exp.SetCellData(0, irow, "Min hloubka výkyvu napětí [V]");
                            exp.SetCellData(1, irow, cio.VF.dU);
                            irow++;

                            exp.SetCellData(0, irow, "Min doba trvání v počtu půlperiod [ks]");
                            // Tmin and Tmax are unsigned and divided by 10 with truncation.
                            // Example: 95 gives 9.
                            exp.SetCellData(1, irow, cio.VF.Tmin / 10);
                            irow++;

                            exp.SetCellData(0, irow, "Max doba trvání v počtu půlperiod [ks]");
                            exp.SetCellData(1, irow, cio.VF.Tmax / 10);
                            irow++;
                        }

                        exp.SetCellData(0, irow, "Automatické zapnutí hl. jističe");
                        irow++;
                        {
                            exp.SetCellData(0, irow, "Sepnout relé");
                            // Bit 11 of PEON.mode selects the relay text for this section.
                            exp.SetCellData(1, irow, ((cio.PEON.mode & (1 << 11)) != 0) ? "relé 2" : "nic");
                            irow++;

                            exp.SetCellData(0, irow, "Doba sepnutí relé [s]");
                            exp.SetCellData(1, irow, cio.PEON.TimHJ / 5);
                            irow++;

                            exp.SetCellData(0, irow, "Dolní mez napětí [%]");
                            // UminOK and UmaxOK are fractions scaled by 100. UnesOK is printed
                            // unscaled, like Unes.
                            exp.SetCellData(1, irow, cio.PEON.UminOK * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Horní mez napětí [%]");
                            exp.SetCellData(1, irow, cio.PEON.UmaxOK * 100);
                            irow++;

                            exp.SetCellData(0, irow, "Maximální rozdíl napětí [%]");
                            exp.SetCellData(1, irow, cio.PEON.UnesOK);
                            irow++;

                            exp.SetCellData(0, irow, "Doba detekce [s]");
                            exp.SetCellData(1, irow, cio.PEON.TimOK / 5);
                            irow++;
                        }
                        {
                            exp.SetCellData(0, irow, "Zbytkové napětí před výpadkem");
                            irow++;

                            exp.SetCellData(0, irow, "Zbytkové napětí výpadku [%]");
                            exp.SetCellData(1, irow, cio.PEON.ZNVN_Unom);
                            irow++;

                            exp.SetCellData(0, irow, "Počet půlperiod od vzniku [ks]");
                            exp.SetCellData(1, irow, cio.PEON.ZNVN_N);
                            irow++;

                            // This blank row is row 62, so irow reaches 63 when the whole settings
                            // block succeeds.
                            exp.SetCellData(0, irow, "");
                            irow++;
                        }
                    }
                    catch { }

                    // Setting irow to 63 keeps the profile section at the same row whether or not
                    // the settings block above ran to the end. Adding rows to the settings block
                    // requires raising this number to match.
                    irow = 63;
                    try
                    {
                        // The profile table is built in Tezky and Custom modes, regardless of the
                        // Download flags.
                        if (mode != Emode.Lehky)
                        {
                            // The order of the AddMh calls fixes the column index 0 to 21 used by
                            // the value arrays and by the scaling in CM.AddMd (index 3, and 10 to
                            // 17). The AddEh order fixes the indexes 0 to 23 for the energy
                            // columns. Reordering these calls changes which values get divided by
                            // 1000.
                            CM cm = new CM();

                            cm.AddMh("U1prum", "[V]", "U_avg_U1");
                            cm.AddMh("U2prum", "[V]", "U_avg_U2");
                            cm.AddMh("U3prum", "[V]", "U_avg_U3");
                            cm.AddMh("Uvnprum", "[kV]", "U_avg_UVN");
                            cm.AddMh("I1prum", "[A]", "I_avg_I1");
                            cm.AddMh("I2prum", "[A]", "I_avg_I2");
                            cm.AddMh("I3prum", "[A]", "I_avg_I3");
                            cm.AddMh("I1rmsmax", "[A]", "Slow transients/10ms_max_I1max10ms");
                            cm.AddMh("I2rmsmax", "[A]", "Slow transients/10ms_max_I2max10ms");
                            cm.AddMh("I3rmsmax", "[A]", "Slow transients/10ms_max_I3max10ms");
                            cm.AddMh("P1", "[kW]", "P_avg_P1");
                            cm.AddMh("P2", "[kW]", "P_avg_P2");
                            cm.AddMh("P3", "[kW]", "P_avg_P3");
                            cm.AddMh("Psum", "[kW]", "P_avg_3P");
                            cm.AddMh("Q1", "[kVAr]", "Q_avg_Q1");
                            cm.AddMh("Q2", "[kVAr]", "Q_avg_Q2");
                            cm.AddMh("Q3", "[kVAr]", "Q_avg_Q3");
                            cm.AddMh("Qsum", "[kVAr]", "Q_avg_3Q");
                            cm.AddMh("PF1", "[-]", "PF_PF1");
                            cm.AddMh("PF2", "[-]", "PF_PF2");
                            cm.AddMh("PF3", "[-]", "PF_PF3");
                            cm.AddMh("PFsum", "[-]", "PF_3PF");
                            cm.AddEh("EPsum+", "[kWh]", "3EP+");
                            cm.AddEh("EPsum-", "[kWh]", "3EP-");
                            cm.AddEh("EQLsum/EP+", "[kVArh]", "3EQL+");
                            cm.AddEh("EQCsum/EP+", "[kVArh]", "3EQC+");
                            cm.AddEh("EQLsum/EP-", "[kVArh]", "3EQL-");
                            cm.AddEh("EQCsum/EP-", "[kVArh]", "3EQC-");
                            cm.AddEh("EP+1", "[kWh]", "Phase 1_EP1+");
                            cm.AddEh("EP-1", "[kWh]", "Phase 1_EP1-");
                            cm.AddEh("EQL/EP+1", "[kVArh]", "Phase 1_EQL1+");
                            cm.AddEh("EQC/EP+1", "[kVArh]", "Phase 1_EQC1+");
                            cm.AddEh("EQL/EP-1", "[kVArh]", "Phase 1_EQL1-");
                            cm.AddEh("EQC/EP-1", "[kVArh]", "Phase 1_EQC1-");
                            cm.AddEh("EP+2", "[kWh]", "Phase 2_EP2+");
                            cm.AddEh("EP-2", "[kWh]", "Phase 2_EP2-");
                            cm.AddEh("EQL/EP+2", "[kVArh]", "Phase 2_EQL2+");
                            cm.AddEh("EQC/EP+2", "[kVArh]", "Phase 2_EQC2+");
                            cm.AddEh("EQL/EP-2", "[kVArh]", "Phase 2_EQL2-");
                            cm.AddEh("EQC/EP-2", "[kVArh]", "Phase 2_EQC2-");
                            cm.AddEh("EP+3", "[kWh]", "Phase 3_EP3+");
                            cm.AddEh("EP-3", "[kWh]", "Phase 3_EP3-");
                            cm.AddEh("EQL/EP+3", "[kVArh]", "Phase 3_EQL3+");
                            cm.AddEh("EQC/EP+3", "[kVArh]", "Phase 3_EQC3+");
                            cm.AddEh("EQL/EP-3", "[kVArh]", "Phase 3_EQL3-");
                            cm.AddEh("EQC/EP-3", "[kVArh]", "Phase 3_EQC3-");

                            // Flicker rows fill the measurement columns. Property descriptors are
                            // looked up again only when a row's runtime type differs from the
                            // cached ltypeE. The val array is reused for every row because AddMd
                            // copies its contents.
                            using (var rc = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.Flicker, sr.identifyDB), null, mySession, 0))
                            {
                                float[] val = new float[22];
                                foreach (UniArchiveBase t in rc)
                                {
                                    lt = t.GetType();
                                    if (lt != ltypeE)
                                    {
                                        for (int i1 = 0; i1 < cm.pM.Length; i1++)
                                            if (!string.IsNullOrEmpty(cm.psM[i1]))
                                                cm.pM[i1] = PropertyDescEx.GetByName2(cm.psM[i1] + "_C", lt);
                                        ltypeE = lt;
                                    }

                                    for (int i1 = 0; i1 < cm.pM.Length; i1++)
                                        if (cm.pM[i1] != null)
                                            val[i1] = (float)cm.pM[i1].GetValue(t);
                                        else
                                            val[i1] = float.NaN;
                                    cm.AddMd(((IUniArchive)t).TimeLocal, val);
                                }
                            }

                            // RMS rows supply the energy columns. They are merged into the entries
                            // already created from flicker rows, so this loop must run after the
                            // flicker loop.
                            using (var rc = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.RMS, sr.identifyDB), null, mySession, 0))
                            {
                                float[] val = new float[24];
                                foreach (UniArchiveBase t in rc)
                                {
                                    lt = t.GetType();
                                    if (lt != ltypeE)
                                    {
                                        for (int i1 = 0; i1 < cm.pE.Length; i1++)
                                            if (!string.IsNullOrEmpty(cm.psE[i1]))
                                                cm.pE[i1] = PropertyDescEx.GetByName2(cm.psE[i1] + "_C", lt);
                                        ltypeE = lt;
                                    }

                                    for (int i1 = 0; i1 < cm.pE.Length; i1++)
                                        if (cm.pE[i1] != null)
                                            val[i1] = (float)(double)cm.pE[i1].GetValue(t);
                                        else
                                            val[i1] = float.NaN;
                                    // AddEd finds the entry with exactly the same TimeLocal. An
                                    // RMS row with no flicker row at that time is dropped.
                                    cm.AddEd(((IUniArchive)t).TimeLocal, val);
                                }
                            }

                            exp.SetCellData(0, irow, "Profily");
                            irow++;

                            exp.SetCellData(0, irow, "Doba měření");
                            // If no flicker rows were read, minT and maxT keep their initial
                            // values from CM and are printed as they are.
                            exp.SetCellData(1, irow, cm.minT.ToString("dd.MM.yyyy H:mm") + "-" + cm.maxT.ToString("dd.MM.yyyy H:mm"));
                            irow++;

                            exp.SetCellData(0, irow, "Čas");
                            // Column 0 holds the time, columns 1 to 22 the measurements and
                            // columns 23 to 46 the energies. Names go on one row and units on the
                            // row below, hence irow += 2.
                            for (int i = 0; i < 22; i++)
                            {
                                exp.SetCellData(1 + i, irow, cm.nameM[i]);
                                exp.SetCellData(1 + i, irow + 1, cm.unitM[i]);
                            }
                            for (int i = 0; i < 24; i++)
                            {
                                exp.SetCellData(23 + i, irow, cm.nameE[i]);
                                exp.SetCellData(23 + i, irow + 1, cm.unitE[i]);
                            }
                            irow += 2;

                            // One row per flicker timestamp, in the order the rows were read. NaN
                            // cells are skipped, so energy columns stay blank where no RMS row
                            // matched.
                            for (int i = 0; i < cm.d.Count; i++)
                            {
                                exp.SetCellData(0, irow, cm.d[i].time.ToString("dd.MM.yyyy H:mm:ss"));
                                for (int j = 0; j < 22; j++)
                                    if (!float.IsNaN(cm.d[i].dM[j]))
                                        exp.SetCellData(1 + j, irow, cm.d[i].dM[j].ToString("0.00"));
                                for (int j = 0; j < 24; j++)
                                    if (!float.IsNaN(cm.d[i].dE[j]))
                                        exp.SetCellData(23 + j, irow, cm.d[i].dE[j].ToString("0.00"));
                                irow++;
                            }

                            // Leaves one blank row after the profile table.
                            irow++;
                        }  
                    }
                    catch (Exception) { }

                    try
                    {
                        // The order of the hs.Add calls sets histogram indexes 0 to 17 (U1..U3,
                        // UVN, I1..I3, Imax1..3, P1..P3, 3P, Q1..Q3, 3Q). AddHistRow and the
                        // MinMax lookups below rely on that order. Each HistogramGraph groups the
                        // entries added right after it.
                        HistogramCreate createH = new HistogramCreate();

                        List<HistogramData> hs = new List<HistogramData>();
                        List<HistogramGraph> gs = new List<HistogramGraph>();
                        HistogramGraph g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("U_U1_C", "U1", "V", 206, 254f, 48, g1, true));
                        hs.Add(new HistogramData("U_U2_C", "U2", "V", 206, 254f, 48, g1, false));
                        hs.Add(new HistogramData("U_U3_C", "U3", "V", 206, 254f, 48, g1, false));
                        // Each graph gets its own InitCategories call after its histograms are
                        // added and before CreateHistograms runs.
                        g1.InitCategories(207, 253, 46);

                        g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("U_UVN_C", "UVN", "V", 19700, 24300f, 46, g1, true));
                        g1.InitCategories(19800, 24200, 44);

                        g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("I_I1_C", "I1", "A", 0f, 130f, 13, g1, true));
                        hs.Add(new HistogramData("I_I2_C", "I2", "A", 0f, 130f, 13, g1, false));
                        hs.Add(new HistogramData("I_I3_C", "I3", "A", 0f, 130f, 13, g1, false));
                        g1.InitCategories(10, 120f, 11);

                        g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("I_Imax1_C", "Imax1", "A", 0f, 140f, 14, g1, true));
                        hs.Add(new HistogramData("I_Imax2_C", "Imax2", "A", 0f, 140f, 14, g1, false));
                        hs.Add(new HistogramData("I_Imax3_C", "Imax3", "A", 0f, 140f, 14, g1, false));
                        g1.InitCategories(10, 120f, 11);

                        g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("P_P1_C", "P1", "W", -130, 130f, 26, g1, true));
                        hs.Add(new HistogramData("P_P2_C", "P2", "W", -130, 130f, 26, g1, false));
                        hs.Add(new HistogramData("P_P3_C", "P3", "W", -130, 130f, 26, g1, false));
                        hs.Add(new HistogramData("P_3P_C", "3P", "W", -130, 130f, 26, g1, false));
                        g1.InitCategories(-120, 120f, 24);

                        g1 = new HistogramGraph(0, 0, false, false, " ", 0);
                        gs.Add(g1);
                        hs.Add(new HistogramData("Q_Q1_C", "Q1", "var", -55f, 55f, 22, g1, true));
                        hs.Add(new HistogramData("Q_Q2_C", "Q2", "var", -55f, 55f, 22, g1, false));
                        hs.Add(new HistogramData("Q_Q3_C", "Q3", "var", -55f, 55f, 22, g1, false));
                        hs.Add(new HistogramData("Q_3Q_C", "3Q", "var", -55f, 55f, 22, g1, false));
                        g1.InitCategories(-55f, 50f, 22);

                        createH.Histograms = hs;
                        createH.Graphs = gs;

                        // Histograms are built over a fixed wide date range, not from FromTime and
                        // ToTime. They are computed in every mode, even when neither histogram
                        // part is printed.
                        createH.CreateHistograms(sr, new DateTime(2001, 1, 1), new DateTime(3001, 1, 1), ds.DataStore, mySession as DevExpress.Xpo.Session, true);
                        // Written in Lehky and Tezky modes, and in Custom mode only when the
                        // Histogram bit is set.
                        if (this.mode != Emode.Custom || ((this.Download & (int)Eparts.Histogram) != 0))
                        {
                            exp.SetCellData(0, irow, "Histogramy");
                            irow++;

                            exp.SetCellData(0, irow, "Doba měření");
                            exp.SetCellData(1, irow, createH.FromRow.ToLocalTime().ToString("dd.MM.yyyy H:mm") + "-" + createH.ToRow.ToLocalTime().ToString("dd.MM.yyyy H:mm"));
                            irow++;

                            // Each of the 18 calls fills two rows, so this part uses 2 header rows
                            // plus 36 histogram rows and one trailing blank row.
                            AddHistRow(exp, createH, 0, irow, "U1", "[V]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 1, irow, "U2", "[V]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 2, irow, "U3", "[V]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 3, irow, "Uvn", "[V]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 4, irow, "I1", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 5, irow, "I2", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 6, irow, "I3", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 7, irow, "Imax1", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 8, irow, "Imax2", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 9, irow, "Imax3", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 10, irow, "P1", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 11, irow, "P2", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 12, irow, "P3", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 13, irow, "Psum", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 14, irow, "Q1", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 15, irow, "Q2", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 16, irow, "Q3", "[%]", "[ks]");
                            irow += 2;

                            AddHistRow(exp, createH, 17, irow, "Qsum", "[%]", "[ks]");
                            irow += 2;
                            irow++;
                        }
                        // Written in Lehky and Tezky modes, and in Custom mode only when the
                        // Histogram_maxima bit is set.
                        if (this.mode != Emode.Custom || ((this.Download & (int)Eparts.Histogram_maxima) != 0))
                        {

                            exp.SetCellData(0, irow, "Extrémní hodnoty histogramů");
                            irow++;

                            exp.SetCellData(0, irow, "Doba měření");
                            exp.SetCellData(1, irow, createH.FromRow.ToLocalTime().ToString("dd.MM.yyyy H:mm") + "-" + createH.ToRow.ToLocalTime().ToString("dd.MM.yyyy H:mm"));
                            irow++;

                            // The extremes run across columns 0 to 29. Each has a name row, a unit
                            // row and a truncated integer value row. Irow += 4 then covers those
                            // three rows plus one blank row.
                            exp.SetCellData(0, irow, "U1prum min");
                            exp.SetCellData(0, irow + 1, "[V]");
                            exp.SetCellData(0, irow + 2, (int)createH.MinMax[0].min);

                            exp.SetCellData(1, irow, "U2prum min");
                            exp.SetCellData(1, irow + 1, "[V]");
                            exp.SetCellData(1, irow + 2, (int)createH.MinMax[1].min);

                            exp.SetCellData(2, irow, "U3prum min");
                            exp.SetCellData(2, irow + 1, "[V]");
                            exp.SetCellData(2, irow + 2, (int)createH.MinMax[2].min);

                            exp.SetCellData(3, irow, "Uvnprum min");
                            exp.SetCellData(3, irow + 1, "[kV]");
                            // The UVN extreme is divided by 1000 and truncated. Example: 22850
                            // gives 22.
                            exp.SetCellData(3, irow + 2, (int)(createH.MinMax[3].min / 1000f));

                            exp.SetCellData(4, irow, "U1prum max");
                            exp.SetCellData(4, irow + 1, "[V]");
                            exp.SetCellData(4, irow + 2, (int)createH.MinMax[0].max);

                            exp.SetCellData(5, irow, "U2prum max");
                            exp.SetCellData(5, irow + 1, "[V]");
                            exp.SetCellData(5, irow + 2, (int)createH.MinMax[1].max);

                            exp.SetCellData(6, irow, "U3prum max");
                            exp.SetCellData(6, irow + 1, "[V]");
                            exp.SetCellData(6, irow + 2, (int)createH.MinMax[2].max);

                            exp.SetCellData(7, irow, "Uvnprum max");
                            exp.SetCellData(7, irow + 1, "[kV]");
                            exp.SetCellData(7, irow + 2, (int)(createH.MinMax[3].max / 1000f));

                            exp.SetCellData(8, irow, "I1prum max");
                            exp.SetCellData(8, irow + 1, "[%]");
                            // Currents are percentages of IN. Example: max 97.5 A with IN 130
                            // gives 75.
                            exp.SetCellData(8, irow + 2, (int)(createH.MinMax[4].max / IN * 100f));

                            exp.SetCellData(9, irow, "I2prum max");
                            exp.SetCellData(9, irow + 1, "[%]");
                            exp.SetCellData(9, irow + 2, (int)(createH.MinMax[5].max / IN * 100f));

                            exp.SetCellData(10, irow, "I3prum max");
                            exp.SetCellData(10, irow + 1, "[%]");
                            exp.SetCellData(10, irow + 2, (int)(createH.MinMax[6].max / IN * 100f));

                            exp.SetCellData(11, irow, "I1rmsmax max");
                            exp.SetCellData(11, irow + 1, "[%]");
                            exp.SetCellData(11, irow + 2, (int)(createH.MinMax[7].max / IN * 100f));

                            exp.SetCellData(12, irow, "I2rmsmax max");
                            exp.SetCellData(12, irow + 1, "[%]");
                            exp.SetCellData(12, irow + 2, (int)(createH.MinMax[8].max / IN * 100f));

                            exp.SetCellData(13, irow, "I3rmsmax max");
                            exp.SetCellData(13, irow + 1, "[%]");
                            exp.SetCellData(13, irow + 2, (int)(createH.MinMax[9].max / IN * 100f));

                            exp.SetCellData(14, irow, "P1 min");
                            exp.SetCellData(14, irow + 1, "[%]");
                            exp.SetCellData(14, irow + 2, (int)(createH.MinMax[10].min / SN * 100f));

                            exp.SetCellData(15, irow, "P2 min");
                            exp.SetCellData(15, irow + 1, "[%]");
                            exp.SetCellData(15, irow + 2, (int)(createH.MinMax[11].min / SN * 100f));

                            exp.SetCellData(16, irow, "P3 min");
                            exp.SetCellData(16, irow + 1, "[%]");
                            exp.SetCellData(16, irow + 2, (int)(createH.MinMax[12].min / SN * 100f));

                            exp.SetCellData(17, irow, "Psum min");
                            exp.SetCellData(17, irow + 1, "[%]");
                            // Sums are compared with three times SN, while single phases use SN.
                            // Example: sum -390 with SN 130 gives -100.
                            exp.SetCellData(17, irow + 2, (int)(createH.MinMax[13].min / (SN * 3) * 100f));

                            exp.SetCellData(18, irow, "P1 max");
                            exp.SetCellData(18, irow + 1, "[%]");
                            exp.SetCellData(18, irow + 2, (int)(createH.MinMax[10].max / SN * 100f));

                            exp.SetCellData(19, irow, "P2 max");
                            exp.SetCellData(19, irow + 1, "[%]");
                            exp.SetCellData(19, irow + 2, (int)(createH.MinMax[11].max / SN * 100f));

                            exp.SetCellData(20, irow, "P3 max");
                            exp.SetCellData(20, irow + 1, "[%]");
                            exp.SetCellData(20, irow + 2, (int)(createH.MinMax[12].max / SN * 100f));

                            exp.SetCellData(21, irow, "Psum max");
                            exp.SetCellData(21, irow + 1, "[%]");
                            exp.SetCellData(21, irow + 2, (int)(createH.MinMax[13].max / (SN * 3) * 100f));

                            exp.SetCellData(22, irow, "Q1 min");
                            exp.SetCellData(22, irow + 1, "[%]");
                            exp.SetCellData(22, irow + 2, (int)(createH.MinMax[14].min / SN * 100f));

                            exp.SetCellData(23, irow, "Q2 min");
                            exp.SetCellData(23, irow + 1, "[%]");
                            exp.SetCellData(23, irow + 2, (int)(createH.MinMax[15].min / SN * 100f));

                            exp.SetCellData(24, irow, "Q3 min");
                            exp.SetCellData(24, irow + 1, "[%]");
                            exp.SetCellData(24, irow + 2, (int)(createH.MinMax[16].min / SN * 100f));

                            exp.SetCellData(25, irow, "Qsum min");
                            exp.SetCellData(25, irow + 1, "[%]");
                            exp.SetCellData(25, irow + 2, (int)(createH.MinMax[17].min / (SN * 3) * 100f));

                            exp.SetCellData(26, irow, "Q1 max");
                            exp.SetCellData(26, irow + 1, "[%]");
                            exp.SetCellData(26, irow + 2, (int)(createH.MinMax[14].max / SN * 100f));

                            exp.SetCellData(27, irow, "Q2 max");
                            exp.SetCellData(27, irow + 1, "[%]");
                            exp.SetCellData(27, irow + 2, (int)(createH.MinMax[15].max / SN * 100f));

                            exp.SetCellData(28, irow, "Q3 max");
                            exp.SetCellData(28, irow + 1, "[%]");
                            exp.SetCellData(28, irow + 2, (int)(createH.MinMax[16].max / SN * 100f));

                            exp.SetCellData(29, irow, "Qsum max");
                            exp.SetCellData(29, irow + 1, "[%]");
                            exp.SetCellData(29, irow + 2, (int)(createH.MinMax[17].max / (SN * 3) * 100f));
                            irow += 4;
                        }
                    }
                    catch (Exception) { }

                    try
                    {
                        // The event table has a title row, a column header row and a unit row,
                        // followed by one row per written event.
                        exp.SetCellData(0, irow, "Události");
                        irow++;

                        exp.SetCellData(0, irow, "Čas začátku");
                        exp.SetCellData(1, irow, "Čas konce");
                        exp.SetCellData(2, irow, "Doba trvání");
                        exp.SetCellData(3, irow, "Typ události");
                        exp.SetCellData(4, irow, "U1");
                        exp.SetCellData(5, irow, "U2");
                        exp.SetCellData(6, irow, "U3");
                        irow++;

                        exp.SetCellData(0, irow, "[dd.mm.rrrr hh:mm:ss]");
                        exp.SetCellData(1, irow, "[dd.mm.rrrr hh:mm:ss]");
                        exp.SetCellData(2, irow, "hod min s");
                        exp.SetCellData(3, irow, "pokles, přerušení, překročení");
                        exp.SetCellData(4, irow, "[%]");
                        exp.SetCellData(5, irow, "[%]");
                        exp.SetCellData(6, irow, "[%]");
                        irow++;

                        // Accessors for start time, duration, maximum, phase and type are cached
                        // per runtime type, as in the profile loops.
                        using (var rc = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.SmpEvent, sr.identifyDB), null, mySession, 0))
                        {
                            PropertyDescEx pStart = null;
                            PropertyDescEx pDur = null;
                            PropertyDescEx pMax = null;
                            FieldAcces.FieldGetDelegate<byte> pPhase = null;
                            FieldAcces.FieldGetDelegate<byte> pType = null;
                            Type ltype = null;

                            foreach (var a in rc)
                            {
                                var smpEvent = (UniArchiveBase)a;
                                if (smpEvent.GetType() != ltype)
                                {
                                    ltype = smpEvent.GetType();
                                    pStart = PropertyDescEx.GetByName2("Time_Start Time_C", ltype);
                                    pDur = PropertyDescEx.GetByName2("Time_Duration_C", ltype);
                                    pMax = PropertyDescEx.GetByName2("Max_C", ltype);
                                    pPhase = FieldAcces.GetFieldGetDelegate<byte>(ltype.GetField("Phase"));
                                    pType = FieldAcces.GetFieldGetDelegate<byte>(ltype.GetField("Type"));
                                }

                                // The casts require boxed DateTime, TimeSpan and float values. A
                                // mismatch throws and ends the whole event section.
                                var dStart = (DateTime)pStart.GetValue(smpEvent);
                                var dDur = (TimeSpan)pDur.GetValue(smpEvent);
                                var dEnd = dStart + dDur;
                                var nPhase = pPhase(smpEvent);
                                var nType = pType(smpEvent);
                                var dMax = (float)pMax.GetValue(smpEvent);

                                // Type 1 and type 3 get fixed labels. Type 2 is labelled by
                                // comparing the maximum with 5 % of UN. Any other type hits
                                // continue before irow advances, so it leaves no row at all.
                                switch (nType)
                                {
                                    case 1: exp.SetCellData(3, irow, "překročení"); break;
                                    // Example: UN 230 gives a threshold of 11.5, so dMax 150 takes
                                    // the first label and dMax 8 the second.
                                    case 2: exp.SetCellData(3, irow, dMax > (UN * 0.05f) ? "pokles" : "přerušení"); break;
                                    case 3: exp.SetCellData(3, irow, "přerušení"); break;
                                    default: continue;
                                }
                                exp.SetCellData(0, irow, dStart.ToString("dd.MM.yyyy HH:mm:ss"));
                                exp.SetCellData(1, irow, dEnd.ToString("dd.MM.yyyy HH:mm:ss"));
                                // Whole days are folded into hours. Example: 1 day 2 h 3 min 4.5 s
                                // prints "26hod 03min 04,500s".
                                exp.SetCellData(2, irow,
                                    string.Format("{0:00}hod {1:00}min {2:00},{3:000}s",
                                        dDur.Days * 24 + dDur.Hours, dDur.Minutes, dDur.Seconds, dDur.Milliseconds));
                                // Each phase bit (0x01, 0x02, 0x04) writes the same dMax, as a
                                // percentage of UN, into column 4, 5 or 6. Example: dMax 207 with
                                // UN 230 gives "90.00".
                                if ((nPhase & 0x01) != 0)
                                    exp.SetCellData(4, irow, (dMax / UN * 100f).ToString("0.00"));
                                if ((nPhase & 0x02) != 0)
                                    exp.SetCellData(5, irow, (dMax / UN * 100f).ToString("0.00"));
                                if ((nPhase & 0x04) != 0)
                                    exp.SetCellData(6, irow, (dMax / UN * 100f).ToString("0.00"));

                                irow++;
                            }
                        }

                        // Leaves one blank row after the event table.
                        irow++;
                    }
                    catch { }

                    try
                    {
                        // The first and last RMS rows are found by searching forward from one end
                        // and backward from the other end of a wide fixed range. The meter totals
                        // are the difference between the two.
                        UniArchiveBase smpWattMetr = ds.DataStore.FindRow(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.RMS, sr.identifyDB),
                            false, new DateTime(2001, 1, 1), mySession as DevExpress.Xpo.Session);

                        UniArchiveBase smpLastWattMetr = ds.DataStore.FindRow(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.RMS, sr.identifyDB),
                            true, new DateTime(3001, 1, 1), mySession as DevExpress.Xpo.Session);

                        // Item1 is the column name, Item2 the unit, Item3 the property base name,
                        // and Item4 is filled with the difference below.
                        List<TupleC<string, string, string, float>> wl = new List<TupleC<string, string, string, float>>();
                        wl.Add(new TupleC<string, string, string, float>("EPsum+", "[kWh]", "3EP+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EPsum-", "[kWh]", "3EP-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQLsum/EP+", "[kVArh]", "3EQL+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQCsum/EP+", "[kVArh]", "3EQC+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQLsum/EP-", "[kVArh]", "3EQL-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQCsum/EP-", "[kVArh]", "3EQC-", 0));

                        wl.Add(new TupleC<string, string, string, float>("EP+1", "[kWh]", "Phase 1_EP1+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EP-1", "[kWh]", "Phase 1_EP1-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP+1", "[kVArh]", "Phase 1_EQL1+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP+1", "[kVArh]", "Phase 1_EQC1+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP-1", "[kVArh]", "Phase 1_EQL1-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP-1", "[kVArh]", "Phase 1_EQC1-", 0));

                        wl.Add(new TupleC<string, string, string, float>("EP+2", "[kWh]", "Phase 2_EP2+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EP-2", "[kWh]", "Phase 2_EP2-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP+2", "[kVArh]", "Phase 2_EQL2+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP+2", "[kVArh]", "Phase 2_EQC2+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP-2", "[kVArh]", "Phase 2_EQL2-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP-2", "[kVArh]", "Phase 2_EQC2-", 0));

                        wl.Add(new TupleC<string, string, string, float>("EP+3", "[kWh]", "Phase 3_EP3+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EP-3", "[kWh]", "Phase 3_EP3-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP+3", "[kVArh]", "Phase 3_EQL3+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP+3", "[kVArh]", "Phase 3_EQC3+", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQL/EP-3", "[kVArh]", "Phase 3_EQL3-", 0));
                        wl.Add(new TupleC<string, string, string, float>("EQC/EP-3", "[kVArh]", "Phase 3_EQC3-", 0));
                        
                        // Written in Lehky and Tezky modes, and in Custom mode only when the
                        // electricity_all bit is set.
                        if (this.mode != Emode.Custom || ((this.Download & (int)Eparts.electricity_all) != 0))
                        {
                            exp.SetCellData(0, irow, "Elektroměr");
                            irow++;

                            exp.SetCellData(0, irow, "Doba měření");
                            // If FindRow gives null for either end, this access throws and the
                            // catch ends the meter section.
                            exp.SetCellData(1, irow, smpWattMetr.TimeLocal.ToString("dd.MM.yyyy H:mm") + "-" + smpLastWattMetr.TimeLocal.ToString("dd.MM.yyyy H:mm"));

                            irow++;

                            lt = smpWattMetr.GetType();

                            for (int i = 0; i < wl.Count; i++)
                            {
                                var p = PropertyDescEx.GetByName2(wl[i].Item3 + "_C", lt);
                                // Each counter value must be a boxed double. The total is the last
                                // row's counter minus the first row's counter.
                                wl[i].Item4 = (float)((double)p.GetValue(smpLastWattMetr) - (double)p.GetValue(smpWattMetr));
                                exp.SetCellData(i, irow, wl[i].Item1);
                                exp.SetCellData(i, irow + 1, wl[i].Item2);
                                // Example: counters 1,000,000 and 1,234,567 give a difference of
                                // 234,567, printed as "234.57" after the division by 1000.
                                exp.SetCellData(i, irow + 2, (wl[i].Item4 / 1000.0).ToString("0.00"));
                            }

                            // Covers the name, unit and value rows plus one blank row.
                            irow += 4;
                        }
                    }
                    catch (Exception) { }

                    try
                    {
                        exp.SetCellData(0, irow, "Vstupy, výstupy, působení ochran");
                        irow++;

                        // Message, id and type accessors are cached per runtime type. Lt is reset
                        // first so that the first message always resolves them.
                        using (var rc = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.MsgLog, sr.identifyDB),
                        null, mySession, 0))
                        {
                            string s1 = "";
                            UInt16 id = 0;
                            PropertyDescEx pSMsg = null;
                            PropertyDescEx pID = null;
                            PropertyDescEx pType = null;
                            lt = null;

                            foreach (var a in rc)
                            {
                                var sMsg = (UniArchiveBase)a;

                                if (sMsg.GetType() != lt)
                                {
                                    lt = sMsg.GetType();
                                    pSMsg = PropertyDescEx.GetByName2("Header_Message_C", lt);
                                    pID = PropertyDescEx.GetByName2("Header_Id_C", lt);
                                    pType = PropertyDescEx.GetByName2("Header_Type_C", lt);
                                }
                                // The id must be boxed as UInt16 and the type as byte. A mismatch
                                // throws outside the inner try and ends the message section.
                                s1 = (string)pSMsg.GetValue(sMsg);
                                id = (UInt16)pID.GetValue(sMsg);
                                var type = (byte)pType.GetValue(sMsg);

                                exp.SetCellData(0, irow, sMsg.TimeLocal.ToString("dd.MM.yyyy H:mm:ss"));

                                // The inner try keeps a single malformed message from ending the
                                // section: the time cell is already written and irow still
                                // advances.
                                try
                                {
                                    switch (id)
                                    {
                                        case 0x0004: exp.SetCellData(1, irow, "Výpadek VN pojistky v mřížové síti NN"); break;
                                        case 0x8002: exp.SetCellData(1, irow, "Hl. jistič"); exp.SetCellData(2, irow, "stav zapnuto"); break;
                                        case 0x8003: exp.SetCellData(1, irow, "Hl. jistič"); exp.SetCellData(2, irow, "stav vypnuto"); break;
                                        case 0x8009: exp.SetCellData(1, irow, "Pojistka NN"); exp.SetCellData(2, irow, "stav zapnuto"); break;
                                        case 0x800A: exp.SetCellData(1, irow, "Pojistka NN"); exp.SetCellData(2, irow, "stav vypnuto"); break;
                                        // The last character of the message text is dropped. An
                                        // empty text throws, the inner catch handles it, and only
                                        // the state text is lost.
                                        case 0x800E: exp.SetCellData(1, irow, s1.Remove(s1.Length - 1)); exp.SetCellData(2, irow, "stav zapnuto"); break;
                                        case 0x800F: exp.SetCellData(1, irow, s1.Remove(s1.Length - 1)); exp.SetCellData(2, irow, "stav vypnuto"); break;
                                        case 0x8004:
                                        case 0x8005:
                                            exp.SetCellData(1, irow, "Napěťová ochrana");
                                            // A 4-part message puts parts 1 to 3 in columns 2 to
                                            // 4. Part 0 is replaced by the fixed label.
                                            string[] ss = s1.Split('|');
                                            if (ss.Length == 4)
                                            {
                                                exp.SetCellData(2, irow, ss[1]);
                                                exp.SetCellData(3, irow, ss[2]);
                                                exp.SetCellData(4, irow, ss[3]);
                                            }
                                            break;
                                        case 0x8006:
                                            exp.SetCellData(1, irow, "Ochrana nesymetrie napětí");
                                            ss = s1.Split('|');
                                            // Only a 2-part message fills column 3, with its
                                            // second part.
                                            if (ss.Length == 2)
                                                exp.SetCellData(3, irow, ss[1]);
                                            break;
                                        case 0x800D:
                                            exp.SetCellData(1, irow, "Obnovení napětí po poruše");
                                            ss = s1.Split('|');
                                            if (ss.Length == 4)
                                            {
                                                exp.SetCellData(2, irow, ss[1]);
                                                exp.SetCellData(3, irow, ss[2]);
                                                exp.SetCellData(4, irow, ss[3]);
                                            }
                                            else
                                                exp.SetCellData(1, irow, s1);
                                            break;
                                        case 0x8007:
                                            // Column 1 is left blank for this id.
                                            exp.SetCellData(2, irow, "Puls sepnuti HJ.");
                                            break;
                                        case 0x800B:
                                            exp.SetCellData(1, irow, "Zbytkové napětí před výpadkem [kV]");
                                            // The text after '=' loses its 'V' and is parsed as a
                                            // number in the current culture. Example: "x=23500V"
                                            // gives 23500 / 1000 = "23.50".
                                            ss = s1.Split('=');
                                            if (ss.Length == 2)
                                                exp.SetCellData(2, irow, (float.Parse(ss[1].Replace("V", "")) / 1000f).ToString("0.00"));
                                            break;
                                        // Unknown ids show a 4-part message across columns 1 to 4,
                                        // and any other text as one cell.
                                        default:
                                            ss = s1.Split('|');
                                            if (ss.Length == 4)
                                            {
                                                exp.SetCellData(1, irow, ss[0]);
                                                exp.SetCellData(2, irow, ss[1]);
                                                exp.SetCellData(3, irow, ss[2]);
                                                exp.SetCellData(4, irow, ss[3]);
                                            }
                                            else
                                            {
                                                exp.SetCellData(1, irow, s1);
                                            }
                                            break;
                                    }
                                }
                                catch { }
                                irow++;
                            }
                        }

                        irow++;
                    }
                    catch { }

                    try
                    {
                        // Waveform rows are collected into CTR first and printed afterwards,
                        // because several consecutive rows with the same event time form one
                        // group.
                        CTR ctr = new CTR();
                        PropertyDescEx timeOfEvent_C = null;
                        PropertyDescEx type_C = null;
                        // Channel slots 0 to 5 are U1, U2, U3, I1, I2 and I3, in the same order as
                        // the six labelled rows printed per group.
                        PropertyDescEx[] channel_C = new PropertyDescEx[6];
                        ushort type = 0;
                        int ms_off = 0;
                        float[][] vals = new float[6][];
                        lt = null;

                        using (var rc = ds.GetRows(sr, new ArchDescriptionDB((Byte)SmpArchiveTypes.WaveForm, sr.identifyDB),
                        null, mySession, 0))
                        {
                            foreach (var a1 in rc)
                            {
                                UniArchiveBase smpMeas = (UniArchiveBase)a1;

                                if (smpMeas.GetType() != lt)
                                {
                                    lt = smpMeas.GetType();
                                    timeOfEvent_C = PropertyDescEx.GetByName2("Time of event_C", lt);
                                    type_C = PropertyDescEx.GetByName2("Type_C", lt);
                                    channel_C[0] = PropertyDescEx.GetByName2("U1_C", lt);
                                    channel_C[1] = PropertyDescEx.GetByName2("U2_C", lt);
                                    channel_C[2] = PropertyDescEx.GetByName2("U3_C", lt);
                                    channel_C[3] = PropertyDescEx.GetByName2("I1_C", lt);
                                    channel_C[4] = PropertyDescEx.GetByName2("I2_C", lt);
                                    channel_C[5] = PropertyDescEx.GetByName2("I3_C", lt);
                                }
                                // Rows whose type has no Type_C property get
                                // UniArchiveType.undefined. The group then has an empty name
                                // unless that value matches one of the ids CTRi names.
                                if (type_C != null)
                                    type = (ushort)type_C.GetValue(smpMeas);
                                else
                                    type = (ushort)UniArchiveType.undefined;

                                DateTime evTime = (DateTime)timeOfEvent_C.GetValue(smpMeas);
                                // The row's offset from the event time is rounded half away from
                                // zero to a multiple of 10 ms. Example: 123.4 gives (int)128.4 =
                                // 128, which becomes 120. -17 gives (int)-22 = -22, which becomes
                                // -20.
                                var lms = (float)(smpMeas.TimeLocal - evTime).TotalMilliseconds;
                                if (lms >= 0)
                                    ms_off = ((int)(lms + 5) / 10) * 10;
                                else
                                    ms_off = ((int)(lms - 5) / 10) * 10;

                                // A missing channel property stores null, and CTRi.Add skips that
                                // channel for this row.
                                for (int i1 = 0; i1 < 6; i1++)
                                    if (channel_C[i1] != null)
                                        vals[i1] = (float[])channel_C[i1].GetValue(smpMeas);
                                    else
                                        vals[i1] = null;
                                ctr.Add(type, evTime, ms_off, vals);
                            }

                            exp.SetCellData(0, irow, "Poruchové záznamy");
                            irow++;

                            // Each group is trimmed to its time window, then printed as a title
                            // row with the event time and seven rows: time in seconds and the six
                            // channels.
                            for (int i = 0; i < ctr.l.Count; i++)
                            {
                                ctr.l[i].Trim();
                                exp.SetCellData(0, irow, ctr.l[i].name);
                                exp.SetCellData(1, irow, ctr.l[i].eventT.ToString("dd.MM.yyyy H:mm:ss"));
                                irow++;

                                exp.SetCellData(0, irow, "Čas [s]");
                                exp.SetCellData(0, irow + 1, "U1 [V]");
                                exp.SetCellData(0, irow + 2, "U2 [V]");
                                exp.SetCellData(0, irow + 3, "U3 [V]");
                                exp.SetCellData(0, irow + 4, "I1 [A]");
                                exp.SetCellData(0, irow + 5, "I2 [A]");
                                exp.SetCellData(0, irow + 6, "I3 [A]");

                                // At most 398 samples per group are printed, in columns 1 to 398.
                                // SetString writes nothing once a sample index passes channel 0's
                                // data.
                                for (int j = 0; j < 398; j++)
                                    ctr.l[i].SetString(exp, irow, j);
                                irow += 7;
                            }
                        }

                        irow++;
                    }
                    catch (Exception) { }

                    // Commit writes the workbook to fileName. It is reached even when sections
                    // fail, because each section catches its own exceptions.
                    exp.Commit();
                    exp.Dispose();

                    return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the session, counting or file checks reach here and go to the
                // caller. The finally block still runs first.
                throw ex;
            }
            finally
            {
                // Cleanup happens only when this method created the session. It then commits a
                // transaction marked as started, clears the flag and disposes the session.
                if (session == null && mySession != null)
                {
                    if (transactionStarted)
                    {
                        ds.DataStore.CommitTransactionG(mySession as DevExpress.Xpo.Session);
                        transactionStarted = false;
                    }
                    mySession.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a string.Format template with {0} as a date-time and {1} as an open field,
        /// together with values from the General notebook and the Unbalance group. The out
        /// parameter mzs returns the notebook value placed in the second field.
        /// </summary>
        private string GetCfgStr(UniConfig cfg, bool isI, out string mzs)
        {
            mzs = null;
            // Without a configuration, the template keeps only the placeholders and the
            // separators, with empty fields.
            if (cfg == null)
                return "{0:MM/dd/yy HH:mm:ss.fffffff}, , , {1}, , , , , , , , A";

            UniversalConfigs uni = new UniversalConfigs();
            uni.SetConfigDescription(new ByteArray(cfg.Description.Data));
            uni.SetConfigData(new ByteArray(cfg.Data.Data));
            int cg = uni.GetConfIC("General");
            byte[] notebook = uni.GetValue<byte[]>(cg, "Notebook2", null);

            string mzsP = null;
            string mzsN = null;
            string rDts = null;
            string noDts = null;
            string noRvn = null;
            if (notebook != null)
            {
                // Keys are read at even indexes and their values at the following index. Later
                // duplicates overwrite earlier ones, and keys not listed in the switch are
                // ignored.
                string[] sa = KMBConvert.BytesToString(notebook).Split('|');
                for (int i = 0; i < sa.Length; i += 2)
                {
                    switch (sa[i])
                    {
                        case "No_MZSP": mzsP = sa[i + 1]; break;
                        case "No_MZSN": mzsN = sa[i + 1]; break;
                        // R_DTS commas are turned into dots before the value is placed in the
                        // template.
                        case "R_DTS": rDts = sa[i + 1].Replace(",", "."); break;
                        case "No_DTS": noDts = sa[i + 1]; break;
                        case "No_RVN": noRvn = sa[i + 1]; break;
                    }
                }
            }

            cg = uni.GetConfIC("Unbalance");
            // Time settings are multiplied by k and rounded through their format. Example: u2Tph
            // 900 gives 900 * 0.00111111 + 0.0001 = 1.0000990, printed as "1".
            float k = 0.00111111f;
            string u2U = uni.GetValue<float>(cg, "u2Uph", 1).ToString();
            string u2T = (uni.GetValue<int>(cg, "u2Tph", 1) * k + 0.0001f).ToString("0.###");
            string npp = (uni.GetValue<int>(cg, "Npp", 1) * 0.5f).ToString("0.#");
            // Equals (dTpp - Npp) * 0.01. Example: dTpp 110 and Npp 10 give 1.00, printed as "1".
            string dTpp = (uni.GetValue<int>(cg, "dTpp", 1) * 0.5f * 0.02f - uni.GetValue<int>(cg, "Npp", 1) * 0.5f * 0.02f).ToString("0.##");
            // Tpre and Tpost add 0.0025 before the one-decimal format "0.#".
            string tPre = (uni.GetValue<int>(cg, "Tpre", 1) * k + 0.0025f).ToString("0.#");
            string tPost = (uni.GetValue<int>(cg, "Tpost", 1) * k + 0.0025f).ToString("0.#");
            string u0U = uni.GetValue<float>(cg, "u0Uph", 1).ToString();
            string u0T = (uni.GetValue<int>(cg, "u0Tph", 1) * k + 0.0001f).ToString("0.###");
            string modeI = null;
            // Mode values 0, 1 and 2 map to the three labels. Any other value leaves modeI null,
            // which string concatenation writes as an empty field.
            switch (uni.GetValue<int>(cg, "modeI", -1))
            {
                case 0: modeI = "dI2"; break;
                case 1: modeI = "U0"; break;
                case 2: modeI = "dI2&U0"; break;
            }

            // With isI, mzs prefers No_MZSP and falls back to No_MZSN. This template includes the
            // u0 values, No_RVN and modeI.
            if (isI)
            {
                mzs = mzsP == null ? mzsN : mzsP;
                return "{0:MM/dd/yy HH:mm:ss.fffffff}, " + mzs + ", {1}, " + u2U + ", " + u2T + ", " + u0U + ", " + u0T + ", " +
                    npp + ", " + dTpp + ", " + tPre + ", " + tPost + ", " + noRvn + ", " + modeI + ", A";
            }

            // Without isI, mzs prefers No_MZSN and falls back to No_MZSP. This template includes
            // R_DTS, leaves out u0 and modeI, and ends with No_DTS.
            mzs = mzsN == null ? mzsP : mzsN;
            return "{0:MM/dd/yy HH:mm:ss.fffffff}, " + mzs + ", " + rDts + ", {1}, " + u2U + ", " + u2T + ", " +
                npp + ", " + dTpp + ", " + tPre + ", " + tPost + ", " + noDts + ", A";
        }

        /// <summary>
        /// Gathers the settings the header block prints, read from a UniversalConfigs. Every field
        /// starts with a default instance, so a failed read leaves usable zero values rather than
        /// nulls.
        /// </summary>
        private class CIO
        {
            /// <summary>
            /// Set only when an input record in IO_D has function 110 and parameter 12.
            /// </summary>
            public bool NapOch;
            public C_HISTE HISTE = new C_HISTE();
            public C_VF VF = new C_VF();
            public C_PEON PEON = new C_PEON();
            public C_TREND TREND = new C_TREND();

            public CIO(UniversalConfigs uni)
            {
                try
                {
                    int cgIO = uni.GetConfIC("InputOutput");
                    int cgOsc = uni.GetConfIC("GeneralOscillogram");
                    HISTE.SetToGUI(uni);
                    VF.SetToGUI(uni);
                    // PEON is replaced with the instance parsed from the PEON_D bytes. If that
                    // read throws earlier, the default instance from the field initializer stays.
                    PEON = new C_PEON(new ByteArray(uni.GetValue<byte[]>(cgIO, "PEON_D", null)));
                    TREND.U = uni.GetValue<int>(cgOsc, "TR_U", 0);
                    TREND.I = uni.GetValue<int>(cgOsc, "TR_I", 0);
                    TREND.Pre = uni.GetValue<int>(cgOsc, "TR_Pre", 1);
                    TREND.Post = uni.GetValue<int>(cgOsc, "TR_Post", 1);

                    int inputs = uni.GetValue<int>(cgIO, "IO_I", 0);
                    int outputs = uni.GetValue<int>(cgIO, "IO_O", 0);
                    uni.GetValue<int>(cgIO, "IO_V", 0);
                    // Each input record is 13 bytes (three u8, two big-endian floats and one u16)
                    // and is read in full, so the next record starts at the right offset.
                    ByteArray ba = new ByteArray(uni.GetValue<byte[]>(cgIO, "IO_D", new byte[1]));
                    for (int i = 0; i < inputs; i++)
                    {
                        int func = ba.read_u8();
                        int par = ba.read_u8();
                        ba.read_u8();
                        ba.read_float_BE();
                        ba.read_float_BE();
                        ba.read_u16_BE();
                        if (func == 110 && par == 12)
                            NapOch = true;
                    }
                    // Each output record is 4 bytes and is read and discarded.
                    for (int i = 0; i < outputs; i++)
                    {
                        ba.read_u8();
                        ba.read_u8();
                        ba.read_u16_BE();
                    }
                }
                catch { }
            }

            /// <summary>
            /// Defaults U = 7 and Post = 1 remain when the oscillogram group cannot be read, since
            /// the constructor's catch skips the assignments.
            /// </summary>
            public class C_TREND
            {
                public int I;
                public int Pre;
                public int U = 7;
                public int Post = 1;
            }

            /// <summary>
            /// Holds four values from the Histogram config group.
            /// </summary>
            public class C_HISTE
            {
                public ushort Cfg;
                public ushort Tmin;
                public float dP;
                public float dU;

                /// <summary>
                /// Copies the config values into the fields. A failure keeps whatever values were
                /// already set.
                /// </summary>
                public void SetToGUI(UniversalConfigs uni)
                {
                    try
                    {
                        int cg = uni.GetConfIC("Histogram");
                        Cfg = uni.GetValue<ushort>(cg, "Cfg", 0);
                        Tmin = uni.GetValue<ushort>(cg, "Tmin", 0);
                        dP = uni.GetValue<float>(cg, "dP", 0);
                        dU = uni.GetValue<float>(cg, "dU", 0);
                    }
                    catch { }
                }

                /// <summary>
                /// Writes the fields back into the same keys, the reverse of SetToGUI.
                /// </summary>
                public void SetFromGUI(UniversalConfigs uni)
                {
                    try
                    {
                        int cg = uni.GetConfIC("Histogram");
                        uni.SetValue<ushort>(cg, "Cfg", Cfg);
                        uni.SetValue<ushort>(cg, "Tmin", Tmin);
                        uni.SetValue<float>(cg, "dP", dP);
                        uni.SetValue<float>(cg, "dU", dU);
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Holds values from the InputOutput group under the VF_ keys.
            /// </summary>
            public class C_VF
            {
                public ushort Cfg;
                public uint Tmin;
                public uint Tmax;
                public float dU;
                public byte N;

                public void SetToGUI(UniversalConfigs uni)
                {
                    try
                    {
                        int cg = uni.GetConfIC("InputOutput");
                        Cfg = uni.GetValue<ushort>(cg, "VF_Cfg", 0);
                        Tmin = uni.GetValue<uint>(cg, "VF_Tmin", 0);
                        Tmax = uni.GetValue<uint>(cg, "VF_Tmax", 0);
                        dU = uni.GetValue<float>(cg, "VF_dU", 0);
                        N = uni.GetValue<byte>(cg, "VF_N", 0);
                    }
                    catch { }
                }

                public void SetFromGUI(UniversalConfigs uni)
                {
                    try
                    {
                        int cg = uni.GetConfIC("InputOutput");
                        uni.SetValue<ushort>(cg, "VF_Cfg", Cfg);
                        uni.SetValue<uint>(cg, "VF_Tmin", Tmin);
                        uni.SetValue<uint>(cg, "VF_Tmax", Tmax);
                        uni.SetValue<float>(cg, "VF_dU", dU);
                        uni.SetValue<byte>(cg, "VF_N", N);
                    }
                    catch { }
                }
            }

            /// <summary>
            /// Mirrors the PEON_D byte layout. In big-endian order: mode (4 bytes), four floats,
            /// five u16 timings, one byte, four floats, a 25-byte name, IP (4 bytes) and port (2
            /// bytes), 78 bytes in all. Reading and ToBA must keep the same order.
            /// </summary>
            public class C_PEON
            {
                public uint mode;
                public float Umin;
                public float Uswell;
                public float Udip;
                public float Unes;
                public float UminOK;
                public float UmaxOK;
                public float UnesOK;
                public uint TimHJ;
                public uint TimUswell;
                public uint TimUdip;
                public uint TimUnes;
                public uint TimOK;
                public byte ZNVN_N;
                public float ZNVN_Unom;
                public string DI2n;
                public uint IP;
                public ushort Port;

                /// <summary>
                /// Leaves every field at its zero value. The CIO field initializer uses it until
                /// the parsed instance replaces it.
                /// </summary>
                public C_PEON()
                {
                }

                /// <summary>
                /// Fields are read in layout order. A short array throws midway, which the catch
                /// swallows, so the fields read so far keep their values and the rest stay zero.
                /// </summary>
                public C_PEON(ByteArray ba)
                {
                    try
                    {
                        mode = ba.read_u32_BE();
                        Umin = ba.read_float_BE();
                        Uswell = ba.read_float_BE();
                        Udip = ba.read_float_BE();
                        Unes = ba.read_float_BE();
                        TimHJ = ba.read_u16_BE();
                        TimUswell = ba.read_u16_BE();
                        TimUdip = ba.read_u16_BE();
                        TimUnes = ba.read_u16_BE();
                        TimOK = ba.read_u16_BE();
                        ZNVN_N = ba.read_u8();
                        ZNVN_Unom = ba.read_float_BE();
                        UminOK = ba.read_float_BE();
                        UmaxOK = ba.read_float_BE();
                        UnesOK = ba.read_float_BE();
                        // The name always uses exactly 25 bytes, so IP and Port are read at fixed
                        // offsets after it.
                        DI2n = Zapamatuj.ByteArrayToString(ba.read_ByteArray(25));
                        IP = ba.read_u32_BE();
                        Port = ba.read_u16_BE();
                    }
                    catch (Exception) { }
                }

                /// <summary>
                /// Writes the fields in the same order the constructor reads them. The timings are
                /// cast to ushort, so values above 65535 wrap. Example: 70000 becomes 4464.
                /// </summary>
                public void ToBA(ByteArray ba)
                {
                    try
                    {
                        ba.append_u32_BE(mode);
                        ba.append_float_BE(Umin);
                        ba.append_float_BE(Uswell);
                        ba.append_float_BE(Udip);
                        ba.append_float_BE(Unes);
                        ba.append_u16_BE((ushort)TimHJ);
                        ba.append_u16_BE((ushort)TimUswell);
                        ba.append_u16_BE((ushort)TimUdip);
                        ba.append_u16_BE((ushort)TimUnes);
                        ba.append_u16_BE((ushort)TimOK);
                        ba.append_u8(ZNVN_N);
                        ba.append_float_BE(ZNVN_Unom);
                        ba.append_float_BE(UminOK);
                        ba.append_float_BE(UmaxOK);
                        ba.append_float_BE(UnesOK);
                        // The name is packed into a fixed 25-byte buffer so that the layout length
                        // does not depend on the string.
                        byte[] name = new byte[25];
                        Zapamatuj.StringToBytes(ref name, DI2n);
                        ba.append_Bytes(name);
                        ba.append_u32_BE(IP);
                        ba.append_u16_BE(Port);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Collects one waveform event: up to six channels of (millisecond offset, value) samples
        /// from all chunks sharing the same event time.
        /// </summary>
        private class CTRi
        {
            public int type;
            public DateTime eventT;
            public string name = "";
            /// <summary>
            /// Slots 0 to 5 follow the channel order used in Export (U1..U3, I1..I3). Each list is
            /// filled in the order the chunks are added.
            /// </summary>
            public List<TupleC<int, float>>[] data = new List<TupleC<int, float>>[6];

            /// <summary>
            /// Only ids 0x8004 to 0x8006 and 0x800B to 0x800D get a title. Other types keep an
            /// empty name.
            /// </summary>
            public CTRi(int type, DateTime eventT)
            {
                this.type = type;
                this.eventT = eventT;
                switch (type)
                {
                    case 0x8004:
                    case 0x8005: name = "Napěťová ochrana"; break;
                    case 0x8006: name = "Ochrana nesymetrie napětí"; break;
                    case 0x800B: name = "Zbytkové napětí před výpadkem"; break;
                    case 0x800C: name = "Hloubka výkyvu napětí"; break;
                    case 0x800D: name = "Obnovení napětí po poruše"; break;
                }
                for (int i = 0; i < 6; i++)
                    data[i] = new List<TupleC<int, float>>();
            }

            /// <summary>
            /// Appends one chunk. Sample j of channel i gets offset msOff + j * 10.
            /// </summary>
            public void Add(int msOff, float[][] d)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (d[i] != null)
                    {
                        // The last stored offset is taken once per channel before the chunk is
                        // appended.
                        int last = data[i].Count == 0 ? -1 : data[i][data[i].Count - 1].Item1;
                        for (int j = 0; j < d[i].Length; j++)
                        {
                            // When the new chunk starts at the last stored offset, the stored
                            // sample is replaced. Example: the list ends at 390 and a chunk has
                            // msOff 390, so the old 390 entry is removed and the new one added.
                            if (last == msOff + j * 10)
                                data[i].RemoveAt(data[i].Count - 1);
                            data[i].Add(new TupleC<int, float>(msOff + j * 10, d[i][j]));
                        }
                    }
                }
            }

            /// <summary>
            /// Drops samples outside the window: -500 to 500 ms by default, -200 to 1800 for
            /// 0x800B, and -100 to 2000 for 0x800C. The window bounds are inclusive.
            /// </summary>
            public void Trim()
            {
                int from = -500;
                int to = 500;
                switch (type)
                {
                    case 0x800B: from = -200; to = 1800; break;
                    case 0x800C: from = -100; to = 2000; break;
                }
                for (int i = 0; i < data.Length; i++)
                {
                    for (int j = 0; j < data[i].Count; j++)
                    {
                        if (data[i][j].Item1 < from || data[i][j].Item1 > to)
                        {
                            // After RemoveAt the next element moves into index j, so j is
                            // decremented so that it is checked too.
                            data[i].RemoveAt(j);
                            j--;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes sample i into column i + 1. Row y gets the time in seconds from channel 0's
            /// offset, for example 250 ms as "0.25". Rows y + 1 to y + 6 get the six channel
            /// values.
            /// </summary>
            public void SetString(ExportXlsProviderN xls, int y, int i)
            {
                try
                {
                    // Channel 0 drives the time row, so a sample index beyond channel 0's data
                    // writes nothing, even for channels that have more samples.
                    if (data[0] == null || data[0].Count <= i)
                        return;
                    xls.SetCellData(i + 1, y, (data[0][i].Item1 / 1000f).ToString("0.00"));
                    for (int k = 0; k < 6; k++)
                        if (data[k].Count > i)
                            xls.SetCellData(i + 1, y + 1 + k, data[k][i].Item2.ToString("0.00"));
                }
                catch { }
            }
        }

        /// <summary>
        /// Groups consecutive waveform rows by event time into CTRi entries, in arrival order.
        /// </summary>
        private class CTR
        {
            public CTRi ltr;
            public List<CTRi> l = new List<CTRi>();
            /// <summary>
            /// Starting at the creation time makes the first Add open a new group, unless the first
            /// event time equals that instant exactly.
            /// </summary>
            public DateTime ld = DateTime.Now;

            public void Add(int type, DateTime eventT, int msOff, float[][] d)
            {
                // Only consecutive rows are merged. Event times A, A, B, A give three groups.
                if (ld != eventT)
                {
                    ld = eventT;
                    ltr = new CTRi(type, eventT);
                    l.Add(ltr);
                }
                ltr.Add(msOff, d);
            }
        }

        /// <summary>
        /// One profile row. Every field is filled by AddMd, and dE stays NaN until AddEd finds the
        /// matching time.
        /// </summary>
        private class CMi
        {
            public DateTime time;
            public float[] dM = new float[22];
            public float[] dE = new float[24];
        }

        /// <summary>
        /// Collects the profile table: column definitions from AddMh and AddEh, then data rows from
        /// AddMd, with AddEd merging energy values into them. It also tracks the earliest and
        /// latest row times.
        /// </summary>
        private class CM
        {
            public int cntM;
            public int cntE;
            /// <summary>
            /// minT starts later than any expected time and maxT earlier, so the first AddMd sets
            /// both.
            /// </summary>
            public DateTime minT = new DateTime(3001, 1, 1);
            public DateTime maxT = new DateTime(2001, 1, 1);
            public string[] nameM = new string[22];
            public string[] unitM = new string[22];
            public string[] psM = new string[22];
            public PropertyDescEx[] pM = new PropertyDescEx[22];
            public string[] nameE = new string[24];
            public string[] unitE = new string[24];
            public string[] psE = new string[24];
            public PropertyDescEx[] pE = new PropertyDescEx[24];
            public List<CMi> d = new List<CMi>();

            public CM()
            {
                cntM = 0;
                cntE = 0;
            }

            /// <summary>
            /// Fills the next of the 22 measurement slots. A 23rd call would index past the arrays
            /// and throw.
            /// </summary>
            public void AddMh(string n, string u, string p)
            {
                nameM[cntM] = n;
                unitM[cntM] = u;
                psM[cntM] = p;
                cntM++;
            }

            /// <summary>
            /// Fills the next of the 24 energy slots in call order.
            /// </summary>
            public void AddEh(string n, string u, string p)
            {
                nameE[cntE] = n;
                unitE[cntE] = u;
                psE[cntE] = p;
                cntE++;
            }

            /// <summary>
            /// Copies the 22 values into a new row and divides index 3 and indexes 10 to 17 by
            /// 1000. In Export's order these are UVN and the P and Q columns headed kV, kW and
            /// kVAr. Example: 22500 becomes 22.5.
            /// </summary>
            public void AddMd(DateTime time, float[] val)
            {
                CMi item = new CMi();
                item.time = time;
                for (int i = 0; i < 22; i++)
                    item.dM[i] = val[i];
                item.dM[3] /= 1000f;
                for (int i = 10; i < 18; i++)
                    item.dM[i] /= 1000f;
                for (int i = 0; i < 24; i++)
                    item.dE[i] = float.NaN;
                d.Add(item);
                if (time < minT)
                    minT = time;
                if (time > maxT)
                    maxT = time;
            }

            /// <summary>
            /// Finds the row with exactly the same time by linear search and overwrites its 24
            /// energy values, each divided by 1000. No match means the values are dropped.
            /// </summary>
            public void AddEd(DateTime time, float[] val)
            {
                CMi item = null;
                for (int i = 0; i < d.Count; i++)
                {
                    if (d[i].time == time)
                    {
                        item = d[i];
                        break;
                    }
                }
                if (item == null)
                    return;
                for (int i = 0; i < 24; i++)
                    item.dE[i] = val[i];
                for (int i = 0; i < 24; i++)
                    item.dE[i] /= 1000f;
            }
        }
    }
}
