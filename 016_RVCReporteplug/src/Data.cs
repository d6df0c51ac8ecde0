/*
 * Holds the settings of the RVC report and moves them between memory, XML and the ENVIS registry
 * store through RegENVIS under a caller-supplied key. Setting.Load always rebuilds six RVCLimit
 * objects, Year down to Hour, and each one reads its own pair of values under key\Limits. A null
 * key means defaults are used and nothing is read or written. For XML, each interval travels as an
 * enum through IntervalSer. The T-suffixed properties are what the limits grid in SettingPanel
 * binds to.
 */
using System.Xml.Serialization;
using KMB.Lib;
using KMB.GUILib.TT.Reports;
using ENVIS.Model;

namespace RVCReport.eplug
{
    public class RVCLimit
    {
        /// <summary>
        /// Interval is kept out of XML. IntervalSer writes and restores it as a ReportIntervalEnum
        /// instead.
        /// </summary>
        [XmlIgnore]
        public ReportInterval Interval;
        public int Stationary;
        public int Maximum;

        /// <summary>
        /// These wrappers are the grid's bound fields (IntervalT, StationaryT, MaximumT). They are
        /// XML-ignored so the values are not serialized a second time.
        /// </summary>
        [XmlIgnore]
        public ReportInterval IntervalT
        {
            get { return Interval; }
        }
        [XmlIgnore]
        public int StationaryT 
        {
            get { return Stationary; }
            set { Stationary = value; }
        }
        [XmlIgnore]
        public int MaximumT
        {
            get { return Maximum; }
            set { Maximum = value; }
        }

        public ReportIntervalEnum IntervalSer
        {
            // A null Interval is written as Hour.
            get { return (Interval == null) ? ReportIntervalEnum.Hour : Interval.Value; }
            // On deserialization, the interval object is looked up again from the stored enum
            // value.
            set { Interval = ReportInterval.GetByValue(value); }
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor. An instance made this way has a null
        /// Interval until IntervalSer is set.
        /// </summary>
        public RVCLimit()
        {
        }

        public RVCLimit(ReportInterval interval, string key, int defStationary, int defMaximum)
        {
            Interval = interval;
            Load(key, defStationary, defMaximum);
        }

        public void Load(string key, int defStationary, int defMaximum)
        {
            // With no key, the defaults are taken directly and the store is not touched.
            if (key == null)
            {
                Stationary = defStationary;
                Maximum = defMaximum;
                return;
            }

            // The value names carry the interval's enum name. For an interval whose Value is
            // ReportIntervalEnum.Hour, they are StationaryHour and MaximumHour under key\Limits.
            Stationary = RegENVIS.Read(key + "\\Limits", "Stationary" + Interval.Value.ToString(), defStationary);
            Maximum = RegENVIS.Read(key + "\\Limits", "Maximum" + Interval.Value.ToString(), defMaximum);
        }

        /// <summary>
        /// There is no null-key guard here. Setting.Save checks the key before it calls this.
        /// </summary>
        public void Save(string key)
        {
            RegENVIS.writeInt(key + "\\Limits", "Stationary" + Interval.Value.ToString(), Stationary);
            RegENVIS.writeInt(key + "\\Limits", "Maximum" + Interval.Value.ToString(), Maximum);
        }
    }

    [XmlRoot(Namespace = "RVCReport")]
    public class Setting : PageSetup
    {
        #region Поля

        /// <summary>
        /// Свод РВС.
        /// </summary>
        public bool Summary;
        /// <summary>
        /// Детализация РВС.
        /// </summary>
        public bool Details;
        /// <summary>
        /// Источник данных
        /// </summary>
        public int DataSource;
        /// <summary>
        /// Предельные значения РВС
        /// </summary>
        public RVCLimit[] Limits;

        #endregion

        #region Конструкторы

        public Setting()
            : base()
        {
            // Loads with a null key, so every field gets its default.
            Load(null);
        }

        public Setting(string key) : base () { Load(key); }

        #endregion

        #region Методы

        /// <summary>
        /// With a null key nothing is written, including the base settings.
        /// </summary>
        public override void Save(string key)
        {
            if (key == null)
                return;

            RegENVIS.writeInt(key, "Summary", Summary ? 1 : 0);
            RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
            RegENVIS.writeInt(key, "DataSource", DataSource);
            // Limits can be null after SettingPanel copies them from the grid's data source.
            if (Limits != null)
            {
                foreach (RVCLimit limit in Limits)
                {
                    limit.Save(key);
                }
            }
            base.Save(key);
        }
        public override void Load(string key)
        {
            // Limits are replaced on every Load, so any earlier array is dropped. The order here
            // is the row order of the grid. Each interval's default is the same for both values,
            // e.g. Day gets 24 and 24.
            Limits = new RVCLimit[] { 
                new RVCLimit(ReportInterval.Year, key, 4000, 4000),
                new RVCLimit(ReportInterval.Quarter, key, 1200, 1200),
                new RVCLimit(ReportInterval.Month, key, 500, 500),
                new RVCLimit(ReportInterval.Week, key, 150, 150),
                new RVCLimit(ReportInterval.Day, key, 24, 24),
                new RVCLimit(ReportInterval.Hour, key, 1, 1)
            };
            if (key == null)
            {
                Summary = true;
                Details = true;
                DataSource = 1;
            }
            else
            {
                // Flags are stored as 1 or 0. Any stored value other than 1 reads as false.
                Summary = (RegENVIS.Read(key, "Summary", 1) == 1);
                Details = (RegENVIS.Read(key, "Details", 1) == 1);
                DataSource = RegENVIS.Read(key, "DataSource", 1);
            }
            base.Load(key);
        }

        public override void CheckAndFix()
        {
            // Only 0 and 1 are valid, which matches the two entries of the data-source combo. A
            // value of -1 or 2 becomes 1.
            if ((DataSource < 0) || (DataSource > 1))
                DataSource = 1;
        }

        #endregion
    }
}
