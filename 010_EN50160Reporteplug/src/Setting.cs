/*
 * Holds a report's options as public fields and moves them to and from the RegENVIS store under a
 * key the caller supplies, falling back to built-in defaults. Load with a null key assigns the
 * defaults directly. With a key, it reads each value and passes the matching default along. Save
 * with a null key writes nothing. Both methods end by calling the PageSetup base with the same
 * key, so the base page settings travel alongside these fields. Booleans are stored as the
 * integers 1 and 0, and the small numeric fields are narrowed back from int when read.
 */
using System.Windows.Forms;
using KMB.Lib;
using System.Xml.Serialization;
using QUADETOR.IO;
using DevExpress.XtraReports.UI;
using QUADETOR.GUILib.Templates;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraReports.Parameters;
using QUADETOR.GUILib;
using DevExpress.XtraEditors.Controls;
using DevExpress.Data.Filtering;
using QUADETOR.PQA;
using QUADETOR.Model;
using SourcePlugin;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using QUADETOR.Structures.Defaults;
using DevExpress.XtraReports.UserDesigner;
using QUADETOR.Structures.Channels;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.Parameters;
using QUADETOR.Structures.CW;
using QUADETOR.DSP.PQA;
using QUADETOR.Lib.Maths;
using KMB.Structures.SMP;
using QUADETOR.GUILib.TT.ELData;
using KMB.GUILib.TT.Reports;

namespace EN50160Report.eplug
{
    /// <summary>
    /// XmlSerializer puts the root element in the EN50160Report namespace, serializes the public
    /// fields and needs the public parameterless constructor below.
    /// </summary>
    [XmlRoot(Namespace = "EN50160Report")]
    public class Setting : PageSetup
    {
        public bool UsePQMain;
        public bool UseCustomLimits;
        public bool ShowGraph;
        public bool ShowGraphLegend;
        public bool ShowTable;
        public bool ShowHarmTable;
        /// <summary>
        /// This field is persisted under the name ShowEvents rather than its field name, so Save
        /// and Load must keep using that name.
        /// </summary>
        public bool ShowDISDIP;
        public string ZeroValue;
        public SmpPqSettings pqConf;
        public string[] plugs;
        public ushort MaxUnder;
        public ushort MaxOver;
        public byte Sort;
        public byte Selection;
        public bool HideOK;
        public bool ShowSumPQ;
        public bool ShowSumUnder;
        public bool ShowSumOver;
        public bool Summary;
        public bool Details;

        /// <summary>
        /// Loads from the store at once; a null key gives the same defaults as the parameterless
        /// constructor.
        /// </summary>
        public Setting(string key)
        {
            this.Load(key);
        }

        public Setting()
        {
            // The cast selects Load(string), whose null branch assigns the defaults without
            // touching the store.
            this.Load((string)null);
        }

        public override void Save(string key)
        {
            // Returns without writing anything, and base.Save is skipped as well.
            if (key == null)
                return;

            RegENVIS.writeInt(key, "UsePQMain", this.UsePQMain ? 1 : 0);
            RegENVIS.writeInt(key, "UseCustomLimits", this.UseCustomLimits ? 1 : 0);
            RegENVIS.writeInt(key, "ShowGraph", this.ShowGraph ? 1 : 0);
            RegENVIS.writeInt(key, "ShowGraphLegend", this.ShowGraphLegend ? 1 : 0);
            RegENVIS.writeInt(key, "ShowTable", this.ShowTable ? 1 : 0);
            RegENVIS.writeInt(key, "ShowHarmTable", this.ShowHarmTable ? 1 : 0);
            RegENVIS.writeInt(key, "ShowEvents", this.ShowDISDIP ? 1 : 0);
            RegENVIS.writeString(key, "ZeroValue", this.ZeroValue);
            RegENVIS.writeStringArray(key, "Plugs", this.plugs);
            // Written as plain ints; Load narrows them back to ushort and byte.
            RegENVIS.writeInt(key, "MaxUnder", MaxUnder);
            RegENVIS.writeInt(key, "MaxOver", MaxOver);
            RegENVIS.writeInt(key, "Sort", Sort);
            RegENVIS.writeInt(key, "Selection", Selection);
            RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumPQ", ShowSumPQ ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumUnder", ShowSumUnder ? 1 : 0);
            RegENVIS.writeInt(key, "ShowSumOver", ShowSumOver ? 1 : 0);
            RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
            RegENVIS.writeInt(key, "Details", Details ? 1 : 0);

            base.Save(key);
        }

        public override void Load(string key)
        {
            if (key == null)
            {
                this.UsePQMain = true;
                this.UseCustomLimits = false;
                this.ShowGraph = true;
                this.ShowGraphLegend = true;
                this.ShowTable = true;
                this.ShowHarmTable = true;
                this.ShowDISDIP = true;
                this.ZeroValue = "- -";
                this.plugs = new string[] { };
                MaxUnder = 10;
                MaxOver = 10;
                Sort = 0;
                Selection = 0;
                HideOK = false;
                ShowSumPQ = true;
                ShowSumUnder = true;
                ShowSumOver = true;
                Summary = true;
                Details = true;

            }
            else
            {
                // Only a stored 1 counts as true, and any other integer reads as false. The third
                // argument matches the default the null-key branch assigns to that field.
                this.UsePQMain = RegENVIS.Read(key, "UsePQMain", (int)1) == 1;
                this.UseCustomLimits = RegENVIS.Read(key, "UseCustomLimits", (int)0) == 1;
                this.ShowGraph = RegENVIS.Read(key, "ShowGraph", (int)1) == 1;
                this.ShowGraphLegend = RegENVIS.Read(key, "ShowGraphLegend", (int)1) == 1;
                this.ShowTable = RegENVIS.Read(key, "ShowTable", (int)1) == 1;
                this.ShowHarmTable = RegENVIS.Read(key, "ShowHarmTable", (int)1) == 1;
                this.ShowDISDIP = RegENVIS.Read(key, "ShowEvents", (int)1) == 1;
                this.ZeroValue = RegENVIS.Read(key, "ZeroValue", "- -");
                this.plugs = RegENVIS.Read(key, "Plugs", new string[] { });
                // The int is narrowed without a range check. In an unchecked context, a stored
                // 70000 becomes 4464 for MaxUnder, and a stored 300 becomes 44 for Sort.
                MaxUnder = (ushort)RegENVIS.Read(key, "MaxUnder", 10);
                MaxOver = (ushort)RegENVIS.Read(key, "MaxOver", 10);
                Sort = (byte)RegENVIS.Read(key, "Sort", 0);
                Selection = (byte)RegENVIS.Read(key, "Selection", 0);
                HideOK = RegENVIS.Read(key, "HideOK", 0) == 1;
                ShowSumPQ = RegENVIS.Read(key, "ShowSumPQ", 1) == 1;
                ShowSumUnder = RegENVIS.Read(key, "ShowSumUnder", 1) == 1;
                ShowSumOver = RegENVIS.Read(key, "ShowSumOver", 1) == 1;
                Summary = RegENVIS.Read(key, "Summary", 1) == 1;
                Details = RegENVIS.Read(key, "Details", 1) == 1;


            }

            // Runs after either branch, so the base class receives the same key, null included.
            base.Load(key);
        }
    }
}
