/*
 * Holds the report's page settings: the display choice, the trend source, graphs per page, and the
 * before, after and length values for the oscillogram and trend windows, on top of the PageSetup
 * base fields. Both constructors go through Load. With a null key every field takes a built-in
 * default and nothing is read. With a key, each value is read from the registry under the same
 * default and then clamped by CheckAndFix. Save writes the same value names back.
 */
using KMB.GUILib.TT.Reports;
using KMB.Lib;

namespace PQTrendOscilogramReport
{
    [System.Xml.Serialization.XmlRoot(Namespace = "PQTrendOscilogramReport")]
    public class Setting : PageSetup
    {
        public int Show;
        public int TrendSource;
        public int GraphsPerPage;

        public int OscBefore;
        public int OscAfter;
        public int OscLen;

        public int TrendBefore;
        public int TrendAfter;
        public int TrendLen;

        public Setting()
            : base()
        {
            // A null key gives the built-in defaults without any registry access.
            Load(null);
        }

        public Setting(string key)
            : base()
        {
            Load(key);
        }

        /// <summary>
        /// When the key is null, nothing is written, not even the base class fields, because
        /// base.Save sits inside the check.
        /// </summary>
        public override void Save(string key)
        {
            if (key != null)
            {
                RegENVIS.writeInt(key, "Show", this.Show);
                RegENVIS.writeInt(key, "TrendSource", this.TrendSource);
                RegENVIS.writeInt(key, "GraphsPerPage", this.GraphsPerPage);

                RegENVIS.writeInt(key, "OscBefore", this.OscBefore);
                RegENVIS.writeInt(key, "OscAfter", this.OscAfter);
                RegENVIS.writeInt(key, "OscLen", this.OscLen);

                RegENVIS.writeInt(key, "TrendBefore", this.TrendBefore);
                RegENVIS.writeInt(key, "TrendAfter", this.TrendAfter);
                RegENVIS.writeInt(key, "TrendLen", this.TrendLen);

                base.Save(key);
            }
        }

        public override void Load(string key)
        {
            if (key != null)
            {
                // The value names and defaults here must match those in Save and CheckAndFix, or
                // round-tripped values drift.
                this.Show = RegENVIS.Read(key, "Show", 0);                
                this.TrendSource = RegENVIS.Read(key, "TrendSource", 0);
                this.GraphsPerPage = RegENVIS.Read(key, "GraphsPerPage", 2);

                this.OscBefore = RegENVIS.Read(key, "OscBefore", 10);
                this.OscAfter = RegENVIS.Read(key, "OscAfter", 10);
                this.OscLen = RegENVIS.Read(key, "OscLen", 600);

                this.TrendBefore = RegENVIS.Read(key, "TrendBefore", 10);
                this.TrendAfter = RegENVIS.Read(key, "TrendAfter", 10);
                this.TrendLen = RegENVIS.Read(key, "TrendLen", 60);

                // Only registry values are clamped, since the defaults in the else branch already
                // lie within every range.
                this.CheckAndFix();
            }
            else
            {
                this.Show = 0;
                this.TrendSource = 0;
                this.GraphsPerPage = 2;

                this.OscBefore = 10;
                this.OscAfter = 10;
                this.OscLen = 600;

                this.TrendBefore = 10;
                this.TrendAfter = 10;
                this.TrendLen = 60;
            }
            // The base class loads its own fields for both branches, including a null key.
            base.Load(key);
        }

        /// <summary>
        /// Each field is checked on its own, and only an out-of-range one is reset to its default.
        /// For example, GraphsPerPage 5 becomes 2 while the other fields keep their values.
        /// </summary>
        public override void CheckAndFix()
        {
            if(this.Show < 0 || this.Show > 3)
                this.Show = 0;

            if (this.TrendSource < 0 || this.TrendSource > 3)
                this.TrendSource = 0;

            if (this.GraphsPerPage < 1 || this.GraphsPerPage > 4)
                this.GraphsPerPage = 2;

            if (this.OscBefore < 0 || this.OscBefore > 1000)
                this.OscBefore = 10;
            if (this.OscAfter < 0 || this.OscAfter > 1000)
                this.OscAfter = 10;
            // OscLen has a higher floor than the other fields, so a stored 10 resets to 600.
            if (this.OscLen < 20 || this.OscLen > 5000)
                this.OscLen = 600;

            if (this.TrendBefore < 0 || this.TrendBefore > 1000)
                this.TrendBefore = 10;
            if (this.TrendAfter < 0 || this.TrendAfter > 1000)
                this.TrendAfter = 10;
            // TrendLen accepts values from 1 through 3600, and 0 resets to 60.
            if (this.TrendLen < 1 || this.TrendLen > 3600)
                this.TrendLen = 60;
        }
    }
}
