/*
 * Holds the report's selected event type codes, two phase flags and a minimum and maximum interval
 * in milliseconds, on top of the PageSetup settings. Both constructors go through Load. A null key
 * gives hard-coded defaults, and a key reads stored values with those same defaults as fallback.
 * Save writes the same five values under the same names, then lets the base class save its part.
 */
namespace Reports {
    using System.Xml.Serialization;
    using KMB.Lib;
    using KMB.GUILib.TT.Reports;

    [XmlRootAttribute(Namespace = "PQEventsReport")]
    public class Setting : PageSetup {
        public byte[] selEvents;
        public bool Phases3;
        public bool Phases1;
        public int Interval;
        public int MaxInterval;

        public Setting() {
            Load(null);
        }

        public Setting(string key) {
            Load(key);
        }

        /// <summary>
        /// Parameter order puts phase3 before phase1, the reverse of the assignments below. The
        /// array reference is kept as passed, not copied.
        /// </summary>
        public void Set(byte[] events, bool phase3, bool phase1, int interval, int maxInterval) {
            MaxInterval = maxInterval;
            Interval = interval;
            Phases1 = phase1;
            Phases3 = phase3;
            selEvents = events;
       }

        /// <summary>Saves settings to user registry.</summary>
        public override void Save(string key) {
            // With a null key nothing is written, not even the base class part.
            if (key != null) {
                RegENVIS.writeBytes(key, "Events", selEvents);
                RegENVIS.writeInt(key, "Phase3", Phases3 ? 1 : 0);
                RegENVIS.writeInt(key, "Phase1", Phases1 ? 1 : 0);
                RegENVIS.writeInt(key, "Interval", Interval);
                RegENVIS.writeInt(key, "MaxInterval", MaxInterval);
                base.Save(key);
            }
        }

        /// <summary>Loads settings from user registry.</summary>
        public override void Load(string key) {
            if (key == null) {
                selEvents = new byte[] { 1, 2, 3, 5 };
                Phases3 = true;
                Phases1 = true;
                // Both intervals are milliseconds. SettingPanel divides by 1000, so 180000 shows
                // as 180 s and 86401000 as 86401 s, above the 86400 limit where the panel shows
                // the maximum as ∞.
                Interval = 180000;
                MaxInterval = 86401000;
            } else {
                selEvents = RegENVIS.Read(key, "Events", new byte[] { 1, 2, 3, 5 });
                Phases3 = RegENVIS.Read(key, "Phase3", 1) == 1;
                Phases1 = RegENVIS.Read(key, "Phase1", 1) == 1;
                Interval = RegENVIS.Read(key, "Interval", 180000);
                MaxInterval = RegENVIS.Read(key, "MaxInterval", 86401000);
            }
            // Runs in both branches, so the base settings load after this class's own fields are
            // set.
            base.Load(key);
        }
    }
}
