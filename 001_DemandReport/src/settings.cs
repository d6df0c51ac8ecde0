/*
 * Holds the demand report's options and the quantities it charts, and stores them through RegENVIS
 * under a caller-supplied key. Save writes the scalar options as integers and packs the Quants
 * array into one byte blob by calling Row.ToStream for each row in turn. Load reads these back,
 * passing defaults to RegENVIS.Read, and rebuilds the rows with Row.FromStream until the blob is
 * used up. Row pairs a quant with a metric prefix and symmetric warning and OK limits; AvgLen
 * labels an averaging length given in minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KMB.Lib;
using System.Xml.Serialization;
using System.IO;
using KMB.GUILib.TT.Reports;

namespace DemandReport
{
    [XmlRoot(Namespace = "DemandReport")]
    public class Setting : KMB.GUILib.TT.Reports.PageSetup
    {

        public Row[] Quants;

        public int AvgLen;

        public enum AvgTypeE { Floating, Fixed, Thermal };
        public AvgTypeE AvgType;

        public enum GraphTypeE { Bar, Area};
        public GraphTypeE GraphType;

        public enum AvgSortingE { ByDate,CriticalDuration, WarningDuration, WorstValue}
        public AvgSortingE Sorting;

        public enum AvgShowE { All, CriticalOnly, WarningAndCritical};
        public AvgShowE Show;

        public bool ShowZero;
        public bool ShowMD;
        public bool ShowAvg;

        public Setting()
        {
            // A null key sets defaults only, and base.Load still runs with null.
            Load(null);
        }

        public Setting(string key)
        {
            Load(key);
        }

        public override void Save(string key)
        {
            // With a null key nothing is written, not even the base page setup.
            if (key == null)
                return;

            RegENVIS.writeInt(key, "AvgType", (int)AvgType);
            RegENVIS.writeInt(key, "AvgLen", AvgLen);
            RegENVIS.writeInt(key, "ShowZero", ShowZero?1:0);
            RegENVIS.writeInt(key, "ShowMD", ShowMD ? 1 : 0);
            RegENVIS.writeInt(key, "ShowAvg", ShowAvg ? 1 : 0);
            if (Quants != null)
            {
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);
                // Rows go back to back with no count or separator, so Load can only split them by
                // reading field by field until the stream ends.
                foreach (Row qs in Quants)
                    qs.ToStream(bw);
                bw.Flush();
                RegENVIS.writeBytes(key, "Quants", ms.ToArray());
            }
            base.Save(key);
        }


        public override void Load(string key)
        {
            if (key == null)
            {
                Quants = null;
                AvgLen = 15;
                AvgType = AvgTypeE.Fixed;
                Show = AvgShowE.All;
                GraphType = GraphTypeE.Bar;
                Sorting = AvgSortingE.ByDate;
                ShowZero = true;
                ShowMD = true;
                ShowAvg = true;
                
            }
            else
            {
                // Show, GraphType and Sorting are never written by Save, so every load resets them
                // to these values.
                Show = AvgShowE.All;
                GraphType = GraphTypeE.Bar;
                Sorting = AvgSortingE.ByDate;
                // The default 1 casts to AvgTypeE.Fixed, matching the null-key defaults.
                AvgType = (AvgTypeE)RegENVIS.Read(key, "AvgType", 1);
                AvgLen = RegENVIS.Read(key, "AvgLen", 15);
                ShowZero = RegENVIS.Read(key, "ShowZero", 1) != 0 ? true : false;
                ShowMD = RegENVIS.Read(key, "ShowMD", 1) != 0 ? true : false;
                ShowAvg = RegENVIS.Read(key, "ShowAvg", 1) != 0 ? true : false;
                byte[] bytes = RegENVIS.Read(key, "Quants", (byte[])null);
                if (bytes != null)
                {
                    MemoryStream ms = new MemoryStream(bytes);
                    BinaryReader br = new BinaryReader(ms);
                    List<Row> rows = new List<Row>();
                    // A row that fails to read comes back null and is dropped rather than stored.
                    while (ms.Position < ms.Length)
                    {
                        Row row = Row.FromStream(br);
                        if (row != null)
                            rows.Add(row);
                    }
                    Quants = rows.ToArray();
                }
            }
   		// The page setup loads after the report fields in both branches.
   		base.Load(key);
        }
    }
    public class Row
    {
        public Row()
        {
            PrefID = 3;
        }
        /// <summary>
        /// The index into this array is PrefID; index 3 is a space for no prefix, which is why the
        /// constructor and mul treat 3 as a factor of 1.
        /// </summary>
        public static char[] Prefs = new char[] { 'n', 'µ', 'm', ' ', 'k', 'M', 'G', 'T' };
        private quant _Quantity;
        public quant Quantity { get { return _Quantity; } set { _Quantity = value; } }
        public byte PrefID;
        /// <summary>
        /// For example PrefID 4 ('k') gives 1e3, while 3 or any value above 7 gives 1.
        /// </summary>
        public double mul { get { switch (PrefID) { case 0: return 1e-9; case 1: return 1e-6; case 2: return 1e-3; case 4: return 1e3; case 5: return 1e6; case 6: return 1e9; case 7: return 1e12; default: return 1;}}}

        /// <summary>
        /// The getter joins the prefix character and the quantity unit, e.g. PrefID 4 with unit "W"
        /// gives "kW". The setter looks only at the first character: "MW" sets PrefID 5, and an
        /// unmatched character sets 3.
        /// </summary>
        [XmlIgnore]
        public string Unit { get { return _Quantity == null ? null : Prefs[PrefID] + _Quantity.Unit; } set { if (string.IsNullOrEmpty(value)) return; char unit = value[0]; for (byte i = 0; i < 8; i++) if (unit == Prefs[i]) { PrefID = i; return; } PrefID = 3; } }
        private float _OKHigh;

        /// <summary>
        /// Only the high limit is stored; the low limit mirrors it, so OKHigh 5 gives OKLow -5.
        /// </summary>
        public float OKLow { get { return -_OKHigh;} }
        public float OKHigh { get { return _OKHigh; } set { _OKHigh = value; } }

        private float _WarningHigh;

        public float WarningLow { get { return -_WarningHigh; } }
        public float WarningHigh { get {return _WarningHigh;} set {_WarningHigh = value;}}

        public void ToStream(BinaryWriter bw)
        {
            // Quantity must be set before this call, and the field order here must match
            // FromStream exactly.
            bw.Write(Quantity.Name);
            bw.Write(Quantity.Unit);
            bw.Write(PrefID);
            bw.Write(_WarningHigh);
            bw.Write(_OKHigh);
        }

        /// <summary>
        /// Any exception, such as a truncated blob, is swallowed and yields null.
        /// </summary>
        public static Row FromStream(BinaryReader br)
        {
            try
            {
                quant q = new quant(br.ReadString(), br.ReadString());
                byte prefId = br.ReadByte();
                float wh = br.ReadSingle();
                float ok = br.ReadSingle();
                Row row = new Row();
                row._Quantity = q;
                row.PrefID = prefId;
                row.WarningHigh = wh;
                row.OKHigh = ok;
                return row;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
    public class quant
    {
        public quant() { }

        public quant(string Name, string Unit) 
        {
            this.Name = Name;
            this.Unit = Unit;
        }
        
        public string Name;
        public string Unit;

        public override string ToString()
        {
            return Name;
        }
    }

    public class AvgLen
    {
        public int Minutes;
        public string Name;

        /// <summary>
        /// For example, 15 gives the name "15 min".
        /// </summary>
        public AvgLen(int Minutes)
        {
            this.Minutes = Minutes;
            Name = Minutes.ToString() + " min";
        }

        public AvgLen(int Minutes, string Name)
        {
            this.Minutes = Minutes;
            this.Name = Name;
        }
        public override string ToString()
        {
            return Name;
        }
    }

}
