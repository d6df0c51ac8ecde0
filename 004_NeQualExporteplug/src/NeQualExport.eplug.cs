/*
 * Exports one recorded measurement to a UTF-8 XML file under a messreihe root. The file holds an
 * identification block, then interval data from the UniArchB archive and an event table from the
 * UniArchE archive. Export opens or reuses a data session, fetches both row sets and lets
 * IdentifyNeQual fill in device and nominal-voltage details. It streams each row through ExRow
 * column descriptors, which are built by reflection whenever the row type changes. The thread
 * culture is switched to en-GB for the run, and the finally block restores it and releases the
 * rows, the session and the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ENVIS.Facade;
using KMB.Structures;
using KMB.Structures.SMP;
using ENVIS.Model;
using KMB.Types;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Threading;
using log4net;
using System.Xml.Serialization;
using KMB.Lib;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace NeQualExport.eplug
    {
    /// <summary>
    /// PluginDesc entries give the plugin's name and description, one per language code.
    /// </summary>
    [PluginID (0x603), PluginDesc ("NeQual", "Export One Record to NeQual xml format.")]
    [PluginDesc ("cs", "NeQual", "Umožňuje exportovat jeden záznam do xml souboru ve formátu NeQual.")]
    [PluginDesc ("de", "NeQual", "Datensatz nach XML exportieren.")]
    public class NeQualExport : IExportPlugin
        {
        protected static readonly ILog Log = LogManager.GetLogger(typeof(NeQualExport));
        /// <summary>
        /// Export reads only record[0], so only one record is ever written.
        /// </summary>
        public bool SupportMultyRecords {get { return false; }}
        public bool SupportProps {get { return false; }}

        /// <summary>
        /// Culture in effect before Export switched to en-GB; the finally block in Export restores
        /// it from this field.
        /// </summary>
        public CultureInfo lastCI;

        /// <summary>
        /// Identification data for the export header. Fields without XmlIgnore are user settings
        /// kept in the registry by LoadReg and SaveReg. XmlIgnore fields are left out of XML
        /// serialization and are filled anew for each export by Set and Export.
        /// </summary>
        public class IdentifyNeQual : IExportSetting
            {
            public string PlantIdentifier;
            public string PlantName;
            public string MeasurementLocation;
            public string CommentOnLocation;
            public string Street;
            public string No;
            /// <summary>
            /// Clamped to 9999 by CorrectVals and written with four digits, so 800 is written as
            /// 0800.
            /// </summary>
            public int PostalCode;
            public string CityTown;
            public string Coordinates;
            /// <summary>
            /// Zero-based codes: ToString writes value + 1, and CorrectVals resets values outside
            /// 0..2 to 0.
            /// </summary>
            public byte MeasurementRegion;
            /// <summary>
            /// Zero-based like MeasurementRegion; valid range 0..4.
            /// </summary>
            public byte CustomerStructure;
            public bool DEAavailable;
            public float ShortCircuitPower;
            public int TRAfrequency;
            /// <summary>
            /// Zero-based; valid range 0..5, written as value + 1.
            /// </summary>
            public byte Reason;
            [XmlIgnore]
            public int MeasurementPeriod;
            [XmlIgnore]
            public string MeasurementDeviceID;
            [XmlIgnore]
            public string MeasurementDeviceSeriesNumber;
            [XmlIgnore]
            public float Unom;

            public IdentifyNeQual() {}
            /// <summary>
            /// With readFromReg true the saved settings are loaded and corrected. The parameterless
            /// constructor leaves every field at its default, so strings are null.
            /// </summary>
            public IdentifyNeQual(bool readFromReg)
                {
                if (readFromReg)
                    LoadReg();
                }

            /// <summary>
            /// Fills the per-export fields from the record. The device ID is cut to 24 characters.
            /// Unom comes from the "Unom" value of the "Install" configuration, defaulting to 0
            /// when that value is absent. When no configuration is found or any step throws, Unom
            /// falls back to 230.
            /// </summary>
            public void Set(SmpMeasNameDB record, UniDataStore ds, DateRange dr, DevExpress.Xpo.Session s)
                {
                MeasurementDeviceID = record.identifyDB.IdentifyString;
                if (MeasurementDeviceID.Length > 24)
                    MeasurementDeviceID = MeasurementDeviceID.Remove(24);
                MeasurementDeviceSeriesNumber = record.identifyDB.DeviceNo.ToString();

                try
                    {
                    // Without a date range, a fixed range of years 9000 to 9999 is queried;
                    // otherwise the query is the single instant at the end of the range.
                    IList<UniConfig> list = ds.GetConfs(record, dr == null ? new DateRange(new DateTime(9000, 1, 1), new DateTime(9999, 1, 1)) : new DateRange(dr.DateMax, dr.DateMax), s);
                    if (list != null && list.Count > 0)
                        {
                        // The last configuration in the returned list wins when the range yields
                        // several.
                        UniversalConfigs ucs = list[list.Count - 1].ToUniversalConfigs();
                        int cix = ucs.GetConfIC("Install");
                        Unom = ucs.GetValue<float>(cix, "Unom", 0);
                        }
                    else
                        Unom = 230.0f;
                    }
                catch (Exception)
                    {
                    Unom = 230.0f;
                    }
                }

            /// <summary>
            /// Forces the settings into the limits of the output fields. A PlantIdentifier that is
            /// not 11 characters starting with "CH" becomes the placeholder; for example "CH123" is
            /// replaced. Text fields are cut to their maximum length, and coordinates must be
            /// exactly 17 characters.
            /// </summary>
            public void CorrectVals()
                {
                if (PlantIdentifier == null || PlantIdentifier.Length != 11 || !PlantIdentifier.StartsWith("CH"))
                    PlantIdentifier = "CH000000000";
                CutString(ref PlantName, 24);
                CutString(ref MeasurementLocation, 24);
                CutString(ref CommentOnLocation, 24);
                CutString(ref Street, 24);
                CutString(ref No, 4);
                if (PostalCode > 9999)
                    PostalCode = 9999;
                CutString(ref CityTown, 24);
                if (Coordinates == null || Coordinates.Length != 17)
                    Coordinates = "N0000000E00000000";
                if (MeasurementRegion >= 3)
                    MeasurementRegion = 0;
                if (CustomerStructure >= 5)
                    CustomerStructure = 0;
                if (Reason >= 6)
                    Reason = 0;
                }

            /// <summary>
            /// Truncates in place to len characters and leaves shorter strings unchanged; expects a
            /// non-null string.
            /// </summary>
            void CutString(ref string val, int len)
                {
                if (val.Length > len)
                    val = val.Remove(len);
                }

            /// <summary>
            /// Bounds are checked in ascending order and the first one not exceeded wins. For
            /// example, 400 V gives NS2, 22000 V gives MS2, and anything above 250000 V gives HHS2.
            /// </summary>
            public string UNomCode
                {
                get
                    {
                    if (Unom <= 230.0f)
                        return "NS1";
                    if (Unom <= 1000.0f)
                        return "NS2";
                    if (Unom <= 12000.0f)
                        return "MS1";
                    if (Unom <= 36000.0f)
                        return "MS2";
                    if (Unom <= 72500.0f)
                        return "HS1";
                    if (Unom <= 150000.0f)
                        return "HS2";
                    if (Unom <= 250000.0f)
                        return "HHS1";
                    return "HHS2";
                    }
                }

            /// <summary>
            /// The identification text fields are XML-escaped, so text containing '&lt;' or '&amp;'
            /// is written as entities.
            /// </summary>
            public override string ToString()
                {
                // Numbers are formatted with the current culture; Export sets en-GB before calling
                // this, so decimals use a point.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<identifikationsdaten>");
                sb.AppendLine("<werksidentifikator>" + System.Security.SecurityElement.Escape(PlantIdentifier) + "</werksidentifikator>");
                sb.AppendLine("<werksbezeichnung>" + System.Security.SecurityElement.Escape(PlantName) + "</werksbezeichnung>");
                sb.AppendLine("<messort>" + System.Security.SecurityElement.Escape(MeasurementLocation) + "</messort>");
                sb.AppendLine("<bemerkung>" + System.Security.SecurityElement.Escape(CommentOnLocation) + "</bemerkung>");
                sb.AppendLine("<strasse>" + System.Security.SecurityElement.Escape(Street) + "</strasse>");
                sb.AppendLine("<nr>" + System.Security.SecurityElement.Escape(No) + "</nr>");
                sb.AppendLine("<postleitzahl>" + PostalCode.ToString("0000") + "</postleitzahl>");
                sb.AppendLine("<ort>" + System.Security.SecurityElement.Escape(CityTown) + "</ort>");
                sb.AppendLine("<koordinaten>" + System.Security.SecurityElement.Escape(Coordinates) + "</koordinaten>");
                // Zero-based codes are shifted by one, so region 0 is written as 1.
                sb.AppendLine("<messgebiet>" + (MeasurementRegion + 1).ToString() + "</messgebiet>");
                sb.AppendLine("<kundenstruktur>" + (CustomerStructure + 1).ToString() + "</kundenstruktur>");
                // Written as bool.ToString gives it, "True" or "False".
                sb.AppendLine("<dea>" + DEAavailable.ToString() + "</dea>");
                sb.AppendLine("<nennspannung>" + Unom.ToString() + "</nennspannung>");
                sb.AppendLine("<spannungscode>" + UNomCode + "</spannungscode>");
                sb.AppendLine("<kurzschlussleistung>" + ShortCircuitPower.ToString() + "</kurzschlussleistung>");
                sb.AppendLine("<trafrequenz>" + TRAfrequency.ToString() + "</trafrequenz>");
                sb.AppendLine("<anlass>" + (Reason + 1).ToString() + "</anlass>");

                // measurement period (in seconds; average values)
                sb.AppendLine("<messperiode>" + MeasurementPeriod.ToString() + "</messperiode>");
                sb.AppendLine("<messgeraet>" + MeasurementDeviceID + "</messgeraet>");
                sb.AppendLine("<serienummer>" + MeasurementDeviceSeriesNumber + "</serienummer>");
                sb.AppendLine("<xmlerzeuger>" + Application.ProductName + "</xmlerzeuger>");
                // For UtcNow the K specifier yields a trailing "Z".
                sb.AppendLine("<xmlerzeugungszeit>" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssK") + "</xmlerzeugungszeit>");
                sb.AppendLine("</identifikationsdaten>");
                return sb.ToString();
                }

            #region Reg

            /// <summary>
            /// Each user field is read from the Export\NeQual key with its default. CorrectVals
            /// then runs, so values loaded here always meet the output limits.
            /// </summary>
            public void LoadReg()
                {
                PlantIdentifier = RegENVIS.Read("Export\\NeQual", "PlantIdentifier", "CH000000000");
                PlantName = RegENVIS.Read("Export\\NeQual", "PlantName", "");
                MeasurementLocation = RegENVIS.Read("Export\\NeQual", "MeasurementLocation", "");
                CommentOnLocation = RegENVIS.Read("Export\\NeQual", "CommentOnLocation", "");
                Street = RegENVIS.Read("Export\\NeQual", "Street", "");
                No = RegENVIS.Read("Export\\NeQual", "No", "");
                PostalCode = RegENVIS.Read("Export\\NeQual", "PostalCode", 0);
                CityTown = RegENVIS.Read("Export\\NeQual", "CityTown", "");
                Coordinates = RegENVIS.Read("Export\\NeQual", "Coordinates", "N0000000E00000000");
                MeasurementRegion = (byte)RegENVIS.Read("Export\\NeQual", "MeasurementRegion", 0);
                CustomerStructure = (byte)RegENVIS.Read("Export\\NeQual", "CustomerStructure", 0);
                // Stored as an int; only the value 1 reads as true.
                DEAavailable = RegENVIS.Read("Export\\NeQual", "DEAavailable", 0) == 1;
                Reason = (byte)RegENVIS.Read("Export\\NeQual", "Reason", 0);
                ShortCircuitPower = RegENVIS.Read("Export\\NeQual", "ShortCircuit", 0.0f);
                CorrectVals();
                }

            /// <summary>
            /// Uses the same keys as LoadReg, including "ShortCircuit" for ShortCircuitPower. The
            /// XmlIgnore fields are not stored because Set and Export refill them.
            /// </summary>
            public void SaveReg()
                {
                RegENVIS.writeString("Export\\NeQual", "PlantIdentifier", PlantIdentifier);
                RegENVIS.writeString("Export\\NeQual", "PlantName", PlantName);
                RegENVIS.writeString("Export\\NeQual", "MeasurementLocation", MeasurementLocation);
                RegENVIS.writeString("Export\\NeQual", "CommentOnLocation", CommentOnLocation);
                RegENVIS.writeString("Export\\NeQual", "Street", Street);
                RegENVIS.writeString("Export\\NeQual", "No", No);
                RegENVIS.writeInt("Export\\NeQual", "PostalCode", PostalCode);
                RegENVIS.writeString("Export\\NeQual", "CityTown", CityTown);
                RegENVIS.writeString("Export\\NeQual", "Coordinates", Coordinates);
                RegENVIS.writeInt("Export\\NeQual", "MeasurementRegion", MeasurementRegion);
                RegENVIS.writeInt("Export\\NeQual", "CustomerStructure", CustomerStructure);
                RegENVIS.writeInt("Export\\NeQual", "DEAavailable", DEAavailable ? 1 : 0);
                RegENVIS.writeInt("Export\\NeQual", "Reason", Reason);
                RegENVIS.writeFloat("Export\\NeQual", "ShortCircuit", ShortCircuitPower);
                }
            #endregion

            /// <summary>
            /// Field-by-field equality including the per-export fields; a null argument or another
            /// type gives false. Floats are compared exactly with ==.
            /// </summary>
            public bool Compare(object obj)
                {
                IdentifyNeQual qp = obj as IdentifyNeQual;
                if (qp == null)
                    return false;
                return CityTown == qp.CityTown &&
                    CommentOnLocation == qp.CommentOnLocation &&
                    Coordinates == qp.Coordinates &&
                    CustomerStructure == qp.CustomerStructure &&
                    DEAavailable == qp.DEAavailable &&
                    MeasurementDeviceID == qp.MeasurementDeviceID &&
                    MeasurementDeviceSeriesNumber == qp.MeasurementDeviceSeriesNumber &&
                    MeasurementLocation == qp.MeasurementLocation &&
                    MeasurementPeriod == qp.MeasurementPeriod &&
                    MeasurementRegion == qp.MeasurementRegion &&
                    No == qp.No &&
                    PlantIdentifier == qp.PlantIdentifier &&
                    PlantName == qp.PlantName &&
                    PostalCode == qp.PostalCode &&
                    Reason == qp.Reason &&
                    ShortCircuitPower == qp.ShortCircuitPower &&
                    Street == qp.Street &&
                    TRAfrequency == qp.TRAfrequency &&
                    Unom == qp.Unom;
                }
            }

        /// <summary>
        /// Describes one XML element for a measured quantity. lTag and rTag wrap it, and Vals holds
        /// per-line child elements, each bound through PropertyDescEx to a property of the archive
        /// row type. Export builds the list once per row type and reuses it for every row of that
        /// type.
        /// </summary>
        public class ExRow
            {
            internal string lTag;
            internal string rTag;
            internal ExVal[] Vals;

            public ExRow(string ltag, string rTag)
                {
                this.lTag = ltag;
                this.rTag = rTag;
                }

            /// <summary>
            /// Looks the property up on type t by name. If it is missing, the method returns false
            /// and adds nothing; otherwise Vals grows by one entry.
            /// </summary>
            public bool AddVal(string tag, Type t, string pname)
                {
                PropertyDescEx PropertyDescEx = PropertyDescEx.GetByName2(pname, t);
                if (PropertyDescEx == null)
                    return false;
                if (Vals == null)
                    Vals = new ExVal[] { new ExVal(tag, PropertyDescEx) };
                else
                    {
                    int x = Vals.Length;
                    Array.Resize<ExVal>(ref Vals, x + 1);
                    Vals[x] = new ExVal(tag, PropertyDescEx);
                    }
                return true;
                }

            /// <summary>
            /// Tries each candidate name with "{}" replaced by ph, and the first one found wins.
            /// For example, ph "2" with "U_avg_U{}_C" and "U_U{}_C" tries U_avg_U2_C, then U_U2_C.
            /// </summary>
            public bool AddVal(string tag, Type t, string ph, params string[] pname)
                {
                PropertyDescEx PropertyDescEx = null;
                foreach (string s in pname)
                    {
                    PropertyDescEx = PropertyDescEx.GetByName2(s.Replace("{}", ph), t);
                    if (PropertyDescEx != null)
                        break;
                    }
                if (PropertyDescEx == null)
                    return false;
                if (Vals == null)
                    Vals = new ExVal[] { new ExVal(tag, PropertyDescEx) };
                else
                    {
                    int x = Vals.Length;
                    Array.Resize<ExVal>(ref Vals, x + 1);
                    Vals[x] = new ExVal(tag, PropertyDescEx);
                    }
                return true;
                }

            /// <summary>
            /// Adds children l1, l2 and l3, then n, where n tries the "N" placeholder first and "4"
            /// second. Lines whose property is missing are skipped, so a row type without a neutral
            /// gets no n child.
            /// </summary>
            public void AddVals(Type t, int cnt, params string[] pname)
                {
                AddVal("l1", t, "1", pname);
                AddVal("l2", t, "2", pname);
                AddVal("l3", t, "3", pname);
                if (!AddVal("n", t, "N", pname))
                    AddVal("n", t, "4", pname);
                }

            /// <summary>
            /// True once at least one child value was added.
            /// </summary>
            public bool anyProp
                {
                get { return Vals != null; }
                }

            /// <summary>
            /// The row is added only when the type has at least one matching property, so
            /// quantities the row type lacks produce no element at all.
            /// </summary>
            public static void AddToList(List<ExRow> lst, Type t, string ltag, string rtag, int cnt, params string[] pname)
                {
                ExRow erow = new ExRow(ltag, rtag);
                erow.AddVals(t, cnt, pname);
                if (erow.anyProp)
                    lst.Add(erow);
                }

            /// <summary>
            /// Same as the overload above, but builds an ExRowP whose values are written as percent
            /// of P100.
            /// </summary>
            public static void AddToList(List<ExRow> lst, Type t, string ltag, string rtag, int cnt, float P100, params string[] pname)
                {
                ExRowP erow = new ExRowP(ltag, rtag) { P100 = P100 };
                erow.AddVals(t, cnt, pname);
                if (erow.anyProp)
                    lst.Add(erow);
                }

            /// <summary>
            /// Concatenates the child elements between the outer tags. A child whose value is null
            /// returns null, which concatenates as empty, so that line is left out.
            /// </summary>
            public virtual string ToString(object obj)
                {
                string ss = lTag;
                foreach (ExVal val in Vals)
                    {
                    ss += val.ToString(obj);
                    }
                return ss + rTag;
                }

            /// <summary>
            /// One child element: the tag pair plus the property whose value goes between them.
            /// </summary>
            internal struct ExVal
                {
                string lTag;
                string rTag;
                PropertyDescEx Prop;

                public ExVal(string t, PropertyDescEx prop)
                    {
                    lTag = "<" + t + ">";
                    rTag = "</" + t + ">";
                    Prop = prop;
                    }

                public string ToString(object obj)
                    {
                    obj = Prop.GetValue(obj);
                    return obj != null ? lTag + obj + rTag : null;
                    }

                /// <summary>
                /// Scales float or double values to percent of P100, for example 11.5 with P100 230
                /// gives 5. Any other value type returns null, and that child is left out.
                /// </summary>
                public string ToStringPerc(object obj, float P100)
                    {
                    obj = Prop.GetValue(obj);
                    if (obj is float)
                        return lTag + ((float)obj / P100 * 100.0f).ToString() + rTag;
                    if (obj is double)
                        return lTag + ((double)obj / P100 * 100.0).ToString() + rTag;
                    return null;
                    }

                }

            }

        /// <summary>
        /// Writes every child as percent of P100; Export uses it for voltage harmonics and
        /// interharmonics with Unom as P100.
        /// </summary>
        public class ExRowP : ExRow
            {
            public float P100;

            public ExRowP(string ltag, string rTag)
                : base(ltag, rTag)
                {
                }

            public override string ToString(object obj)
                {
                string ss = lTag;
                foreach (ExVal val in Vals)
                    {
                    ss += val.ToStringPerc(obj, P100);
                    }
                return ss + rTag;
                }

            }

        public SmpArchiveTypes[] SupportedArchives { get { return new SmpArchiveTypes[] { SmpArchiveTypes.UniArchB, SmpArchiveTypes.UniArchE }; } }
        public bool ShowMainConfig { get { return false; } }

        /// <summary>
        /// File dialog filter in "description (*.xml)|*.xml" form.
        /// </summary>
        public string GetFilter()
            {
            return Resources.Translation.NeQualXmlFile + " (*.xml)|*.xml";
            }

        public SettingPanel CreatePanel()
            {
            return new NeQualSetting();
            }

        public Type GetSettingType()
            {
            return typeof(IdentifyNeQual);
            }

        /// <summary>
        /// Writes the file for record[0] and returns the time span covered by the written rows.
        /// Returns null when nothing is written: no usable record, no archive selected, no rows
        /// with empty files disabled, or ExistFile declining.
        /// </summary>
        public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref ResultEnum Auto, bool firstArchOnly)
            {
            #region Init
            // Only a non-null first record from a UniArch device can be exported.
            if (record == null || record.Length <= 0)
                return null;
            SmpMeasNameDB rec = record[0];
            if (rec == null)
                return null;
            if (!rec.identifyDB.IsUniArch)
                return null;

            // en-GB makes the float and date formatting below use a decimal point and fixed
            // digits; the finally block restores the old culture.
            lastCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");

            IDisposable dispose = null;
            RowCollection recordsB = null;
            RowCollection recordsE = null;
            StreamWriter sw = null;
            #endregion

            try
                {
                bool ArchB = false;
                bool ArchE = false;
                // A null archList selects both archives; with firstArchOnly only its first entry
                // is considered.
                if (archList == null)
                    {
                    ArchB = true;
                    ArchE = true;
                    }
                else
                    {
                    if (firstArchOnly)
                        archList = new SmpArchiveTypes[] { archList[0] };
                    else
                        ArchE = true;
                    foreach (var a in archList)
                        {
                        if (a == SmpArchiveTypes.UniArchB)
                            ArchB = true;
                        else if (a == SmpArchiveTypes.UniArchE)
                            ArchE = true;
                        }
                    }
                if (!ArchB && !ArchE)
                    return null;

                uint opCnt = 0;
                DownloadProgressSummary downloadProgress = new DownloadProgressSummary(opCnt, null);

                #region GetRecordsB,E
                // A caller-supplied session is reused; otherwise a new one is opened and disposed
                // in finally. A transaction is begun only if none is started, and the flag goes
                // back to the caller by ref.
                dispose = session == null ? ds.NewSession() : session;
                if (!transactionStarted)
                    {
                    ds.DataStore.BeginTransactionG(dispose as DevExpress.Xpo.Session);
                    transactionStarted = true;
                    }

                VerifyPluginLicense verifyPluginLicense = new VerifyPluginLicense();
                verifyPluginLicense.isPluginLicensed(typeof(NeQualExport));

                int maxCnt = 0;

                if (ArchB)
                    {
                    ArchDescriptionDB archDescription = new ArchDescriptionDB((byte)SmpArchiveTypes.UniArchB, rec.identifyDB);

                    // opCnt sums the fetched row counts of both archives and serves as the
                    // progress total.
                    recordsB = ds.GetRows(rec, archDescription, dr, dispose, maxCnt, false, false);
                    opCnt += (uint) recordsB.Count;
                    downloadProgress.OperationCount = opCnt;
                    if (OM != null)
                        OM.ReportProgress(downloadProgress);
                    }
                if (ArchE)
                    {
                    ArchDescriptionDB archDescription = new ArchDescriptionDB((byte)SmpArchiveTypes.UniArchE, rec.identifyDB);
                    recordsE = ds.GetRows(rec, archDescription, dr, dispose, maxCnt, false, false);
                    opCnt += (uint) recordsE.Count;
                    downloadProgress.OperationCount = opCnt;
                    if (OM != null)
                        OM.ReportProgress(downloadProgress);
                    }
                #endregion

                if (opCnt == 0 && !config.CreateEmptyFiles)
                    return null;
                // When ExistFile returns true nothing is written. fileName and Auto are passed by
                // ref, so the call can change them.
                if (ENVIS.Facade.Export.ExistFile(ref fileName, parentForm, ref Auto))
                    return null;

                #region Init Write
                DateTime keepInformedTime = DateTime.Now;

                string dirName = Path.GetDirectoryName(fileName);
                if (!Directory.Exists(dirName))
                    Directory.CreateDirectory(dirName);

                // Overwrites any existing file; the UTF-8 encoding matches the declaration written
                // next.
                sw = new StreamWriter(fileName, false, Encoding.UTF8);
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                sw.WriteLine("<messreihe>");
                sw.WriteLine("<version>1.3</version>");

                // Uses the identification from the export configuration if it has the right type;
                // otherwise the saved registry settings are loaded.
                IdentifyNeQual inq = config.PluginConfig as IdentifyNeQual;
                if (inq == null)
                    inq = new IdentifyNeQual(true);
                inq.Set(rec, ds.DataStore, dr, dispose as DevExpress.Xpo.Session);
                float Unom = inq.Unom;

                Type type = null;

                // Start at MaxValue and MinValue so the final range shows whether any UniArchB row
                // was written. eix counts intervals here and keeps counting events later as the
                // shared progress figure.
                DateTime dtB1 = DateTime.MaxValue;
                DateTime dtB2 = DateTime.MinValue;
                int eix = 0;

                // Makes sure the identification block is written exactly once, whether or not
                // UniArchB rows exist.
                bool identWritten = false;
                #endregion

                #region MessDaten
                if (ArchB)
                    {
                    IEnumerator<KmbStructure> enB = recordsB.GetEnumerator();
                    // The identification is written only after the first row is read, because
                    // MeasurementPeriod comes from that row, for example a Period of 600000 gives
                    // 600.
                    if (enB.MoveNext())
                        {
                        #region Init
                        ExRow erow = null;
                        ExRow[] cols = null;
                        UniArchiveBase sarb = enB.Current as UniArchiveBase;

                        inq.MeasurementPeriod = (int)(sarb.Period / 1000);
                        sw.Write(inq.ToString());
                        identWritten = true;

                        sw.WriteLine("<messdaten>");

                        dtB1 = sarb.Time;
                        #endregion

                        do
                            {
                            sarb = enB.Current as UniArchiveBase;

                            dtB2 = sarb.Time;
                            Type t = sarb.GetType();
                            // Column descriptors are rebuilt only when the row's runtime type
                            // differs from the previous row's, so property lookups are not
                            // repeated for every row.
                            if (t != type)
                                {
                                List<ExRow> erows = new List<ExRow>();
                                // Each quantity tries the averaged property name first and the
                                // plain name second.
                                ExRow.AddToList(erows, t, "<urms unit=\"V\" mode=\"avg\">", "</urms>", 3, "U_avg_U{}_C", "U_U{}_C");
                                ExRow.AddToList(erows, t, "<irms unit=\"A\" mode=\"avg\">", "</irms>", 4, "I_avg_I{}_C", "I_I{}_C");

                                ExRow.AddToList(erows, t, "<thdu unit=\"%\" mode=\"avg\">", "</thdu>", 3, "Harmonics/THDU_avg_THDU{}_C", "THDU_avg_THDU{}_C");
                                ExRow.AddToList(erows, t, "<thdi unit=\"%\" mode=\"avg\">", "</thdi>", 4, "Harmonics/THDI_avg_THDI{}_C", "THDI_avg_THDI{}_C");
                                ExRow.AddToList(erows, t, "<f_pst unit=\"\" mode=\"smp\">", "</f_pst>", 3, "Flicker_Pst_Pst{}_C");

                                // Voltage unbalance has a single l123 child instead of per-line
                                // values.
                                erow = new ExRow("<symu unit=\"%\" mode=\"avg\">", "</symu>");
                                erow.AddVal("l123", t, "Symmetrical Components_u2_C");
                                if (erow.anyProp)
                                    erows.Add(erow);

                                // Voltage harmonic orders 1 to 50, written as percent of Unom
                                // through ExRowP.
                                for (int h = 1; h <= 50; h++)
                                    {
                                    string s = h.ToString();
                                    ExRow.AddToList(erows, t, "<hmu unit=\"%\" mode=\"avg\" ord=\"" + s + "\">", "</hmu>", 3, Unom, "Harmonics/Uh_U{}_h," + s + "_C");
                                    }

                                // Current harmonics are written as absolute values in amperes.
                                for (int h = 1; h <= 50; h++)
                                    {
                                    string s = h.ToString();
                                    ExRow.AddToList(erows, t, "<hmi unit=\"A\" mode=\"avg\" ord=\"" + s + "\">", "</hmi>", 4, "Harmonics/Ih_I{}_h," + s + "_C");
                                    }

                                // The ord label is h - 1 followed by ".5" while the property index
                                // stays h. For example, h = 1 writes ord "0.5" from Uih_U1_ih,1_C.
                                for (int h = 1; h <= 50; h++)
                                    {
                                    string s = (h - 1).ToString() + ".5";
                                    ExRow.AddToList(erows, t, "<ihmu unit=\"%\" mode=\"avg\" ord=\"" + s + "\">", "</ihmu>", 3, Unom, "Harmonics/Uih_U{}_ih," + h.ToString() + "_C");
                                    }

                                for (int h = 1; h <= 50; h++)
                                    {
                                    string s = (h - 1).ToString() + ".5";
                                    ExRow.AddToList(erows, t, "<ihmi unit=\"A\" mode=\"avg\" ord=\"" + s + "\">", "</ihmi>", 4, "Harmonics/Iih_I{}_ih," + h.ToString() + "_C");
                                    }

                                cols = erows.ToArray();
                                erows = null;
                                type = t;
                                }

                            // Intervals are numbered from 0. The Z is literal text in this format,
                            // so the row time is written as stored, without conversion.
                            sw.WriteLine("<messintervall no=\"" + (eix++).ToString() + "\" timestamp=\"" + dtB2.ToString(@"yyyy-MM-ddTHH:mm:ssZ") + "\">");

                            foreach (ExRow e in cols)
                                {
                                sw.WriteLine(e.ToString(sarb));
                                }

                            sw.WriteLine("</messintervall>");

                            // Progress is reported at most every 200 ms, and cancellation is
                            // checked only then. A break still closes the messdaten element below.
                            if (OM != null)
                                {
                                TimeSpan ts = DateTime.Now - keepInformedTime;
                                if (ts.TotalMilliseconds > 200)
                                    {
                                    downloadProgress.OperationsCompleted = eix;
                                    OM.ReportProgress(downloadProgress);
                                    keepInformedTime = DateTime.Now;

                                    if (OM.isCanceling)
                                        break;
                                    }
                                }
                            } while (enB.MoveNext());
                        sw.WriteLine("</messdaten>");

                        downloadProgress.OperationsCompleted = eix;
                        if (OM != null)
                            OM.ReportProgress(downloadProgress);
                        }

                    // Released as soon as the data is written; nulling it stops finally from
                    // disposing it again.
                    recordsB.Dispose();
                    recordsB = null;
                    }
                #endregion

                #region Ereignisdaten
                // Resetting type forces a fresh reflection lookup for the first event row.
                type = null;

                DateTime dtE1 = DateTime.MaxValue;
                DateTime dtE2 = DateTime.MinValue;
                if (ArchE)
                    {
                    if (!identWritten)
                        sw.Write(inq.ToString());

                    IEnumerator<KmbStructure> enEv = recordsE.GetEnumerator();

                    // Events are skipped entirely if the operation was cancelled during the
                    // interval data.
                    if ((OM == null || !OM.isCanceling) && enEv.MoveNext())
                        {
                        UniArchiveBase sarev = enEv.Current as UniArchiveBase;


                        int evno = 0;

                        sw.WriteLine("<ereignisdaten>");

                        sw.WriteLine("<tab_ereignisse>");
                        dtE1 = sarev.Time;

                        PropertyDescEx PropertyDescEx = null;
                        FieldInfo timefield = null;
                        FieldInfo phasefield = null;
                        FieldInfo typefield = null;
                        // Arguments: event number, start with milliseconds, type letter, line,
                        // value and duration with up to three decimals.
                        string format = "<evt no=\"{0}\" start=\"{1:yyyy-MM-ddTHH:mm:ss.fffZ}\" typ=\"{2}\" line=\"l{3}\" val=\"{4}\" dur=\"{5:0.###}\"/>";
                        do
                            {
                            sarev = enEv.Current as UniArchiveBase;
                            dtE2 = sarev.Time;
                            eix++;

                            Type t = sarev.GetType();
                            if (t != type)
                                {
                                // Fields are found by exact name, including the space in
                                // "Time_Start Time".
                                PropertyDescEx = PropertyDescEx.GetByName2("Max_C", t);
                                timefield = t.GetField("Time_Start Time");
                                phasefield = t.GetField("Phase");
                                typefield = t.GetField("Type");
                                type = t;
                                }

                            DateTime t_Start = (DateTime) timefield.GetValue(sarev);
                            byte eventType = (byte) typefield.GetValue(sarev);
                            byte phide = (byte) phasefield.GetValue(sarev);

                            float val = (float) PropertyDescEx.GetValue(sarev);

                            // Duration runs from the start field to the row time; for example, a
                            // start of 10:00:00.000 and a row time of 10:00:01.500 give 1.5.
                            TimeSpan ts = dtE2 - t_Start;
                            double dur = ts.TotalSeconds;

                            string typ;
                            // Type code 1 maps to h, 2 to l, and 3 and 5 to i; any other code
                            // gives an empty typ.
                            switch (eventType)
                                {
                                case 1:
                                    typ = "h";
                                    break;
                                case 2:
                                    typ = "l";
                                    break;
                                case 3:
                                case 5:
                                    typ = "i";
                                    break;
                                default:
                                    typ = "";
                                    break;
                                }

                            // With bit 128 set, bits 1, 2 and 4 each select a line, and each
                            // selected line gets its own numbered evt; for example, 133 writes l1
                            // and l3. Without bit 128, values 0 to 3 write l1 to l4, 4 writes
                            // l123, and larger values write nothing.
                            if ((phide & 128) == 128)
                                {
                                if ((phide & 1) == 1)
                                    sw.WriteLine(String.Format(format, (evno++).ToString(), t_Start, typ, 1, val, dur));
                                if ((phide & 2) == 2)
                                    sw.WriteLine(String.Format(format, (evno++).ToString(), t_Start, typ, 2, val, dur));
                                if ((phide & 4) == 4)
                                    sw.WriteLine(String.Format(format, (evno++).ToString(), t_Start, typ, 3, val, dur));
                                }
                            else if (phide < 4)
                                {
                                sw.WriteLine(String.Format(format, (evno++).ToString(), t_Start, typ, phide + 1, val, dur));
                                }
                            else if (phide == 4)
                                {
                                sw.WriteLine(String.Format(format, (evno++).ToString(), t_Start, typ, 123, val, dur));
                                }

                            if (OM != null)
                                {
                                TimeSpan ts2 = DateTime.Now - keepInformedTime;
                                if (ts2.TotalMilliseconds > 200)
                                    {
                                    downloadProgress.OperationsCompleted = eix;
                                    OM.ReportProgress(downloadProgress);
                                    keepInformedTime = DateTime.Now;

                                    if (OM.isCanceling)
                                        break;
                                    }
                                }
                            } while (enEv.MoveNext());

                        sw.WriteLine("</tab_ereignisse>");

                        sw.WriteLine("</ereignisdaten>");

                        downloadProgress.OperationsCompleted = eix;
                        if (OM != null)
                            OM.ReportProgress(downloadProgress);
                        }
                    }
                #endregion

                sw.WriteLine("</messreihe>");

                sw.Flush();

                // Combines the UniArchB and UniArchE spans, each added only when that archive
                // wrote at least one row; xdr stays null if neither did.
                DateRange xdr = null;
                if (dtB2 != DateTime.MinValue)
                    xdr += new DateRange(dtB1, dtB2);
                if (dtE2 != DateTime.MinValue)
                    xdr += new DateRange(dtE1, dtE2);
                return xdr;
                }
            finally
                {
                // Runs on every exit path: the culture is restored and any row sets still held are
                // disposed. A session opened here has its transaction rolled back and is disposed,
                // while a caller's session stays open with its transaction flag unchanged.
                Thread.CurrentThread.CurrentCulture = lastCI;
                if (recordsB != null)
                    recordsB.Dispose();
                if (recordsE != null)
                    recordsE.Dispose();
                if (session == null && dispose != null)
                    {
                    if (transactionStarted)
                        {
                        ds.DataStore.RollBackTransactionG(dispose as DevExpress.Xpo.Session);
                        transactionStarted = false;
                        }
                    dispose.Dispose();
                    }
                // The writer is closed last, after the data objects are released.
                if (sw != null)
                    sw.Close();
                }
            }

        /// <summary>
        /// Without a form, the method returns defaultRes and shows nothing. Otherwise the box is
        /// shown on the form's thread through a synchronous Invoke, and the user's choice is
        /// returned.
        /// </summary>
        public static DialogResult ShowMessage(Form frm, String text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, DialogResult defaultRes)
            {
            if (frm == null)
                return defaultRes;
            DialogResult dr = DialogResult.None;
            frm.Invoke(new MethodInvoker(()=>
                {
                dr = MessageBox.Show(text, caption, buttons, icon);
                }));
            return (dr);
            }
        }
    }
