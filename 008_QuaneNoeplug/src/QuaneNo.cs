/*
 * Exports one measurement record to a semicolon-separated file made of a header block, one line of
 * statistics per ten-minute interval, and an optional section of event rows. Export reads up to
 * three archives of the record and merges the first two by time. Each row of the first archive is
 * fed into StatsFloat accumulators whose properties are bound by reflection to the row type;
 * alternative names and scale factors apply when a per-phase property is missing. The accumulators
 * are sorted by name so that the StatsRes columns, built in header order, can find them by binary
 * search, and all of them are reset after each line. The start and end dates in the header are
 * first written as placeholders and then overwritten in place once the data pass has found them.
 */
using ENVIS.Model;
using ENVIS.Model.Resources;
using ENVIS.Facade;
using KMB.Structures;
using KMB.Structures.SMP;
using KMB.Structures.SMP.Additional;
using KMB.Types;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Collections.Generic;
using System.Text;

namespace QuaneNo.eplug
{
    /// <summary>
    /// Implements IExportPlugin; the attributes carry the numeric plugin identifier and a
    /// description per language.
    /// </summary>
    [PluginID(1538)]
    [PluginDesc("de", "QuaneNo", "Datensatz nach WELNELIX exportieren.")]
    [PluginDesc("QuaneNo", "Export One Record to WELNELIX format.")]
    [PluginDesc("cs", "QuaneNo", "Umožňuje exportovat jeden záznam do WELNELIX fomátu.")]
    public class QuaneNo : IExportPlugin
    {
        /// <summary>
        /// Digit count passed to KMBConvert.DoubleToString for every numeric cell this exporter
        /// writes, so changing it changes statistic, energy and event values all at once.
        /// </summary>
        public const int Cislic = 5;
        /// <summary>
        /// Holds the thread culture that was current when Export started; Export switches to en-GB
        /// and its finally block restores this value.
        /// </summary>
        public CultureInfo lastCI;

        /// <summary>
        /// False, and Export only ever reads record[0]; any further records passed in are ignored.
        /// </summary>
        public bool SupportMultyRecords
        {
            get
            {
                return false;
            }
        }

        public bool SupportProps
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// These three values are the ones Export maps to its three reads: 0 feeds the interval
        /// statistics, ArchivM the energy columns and ArchivH the event section.
        /// </summary>
        public SmpArchiveTypes[] SupportedArchives
        {
            get
            {
                return new SmpArchiveTypes[] {
                    0,
                    SmpArchiveTypes.ArchivM,
                    SmpArchiveTypes.ArchivH 
                };
            }
        }

        public bool ShowMainConfig { get { return false; } }

        /// <summary>
        /// Windows Forms file-dialog filter: display text, a bar, then the file pattern.
        /// </summary>
        public string GetFilter()
        {
            return Resources.Translation.WELNELIXCommaSeparetedFile + " (*.csv)|*.csv";
        }

        /// <summary>
        /// No settings panel is offered; together with a null setting type and ShowMainConfig
        /// false, the export runs without user configuration.
        /// </summary>
        public ENVIS.Facade.SettingPanel CreatePanel()
        {
            return null;
        }

        public Type GetSettingType()
        {
            return null;
        }


        /// <summary>
        /// Maps one energy output column to a property of the second archive's row type, with a
        /// fallback property and divisor for when the primary name is absent. It keeps no running
        /// totals; GetResult formats the value of whatever row it is given.
        /// </summary>
        private class ElmerS
        {
            private double div;
            private double divAlt;
            private double divS;

            private string name;
            private string alt;

            private PropertyDescEx prop;

            public ElmerS( string name, double div, string alt, double divAlt )
            {
                this.name = name;
                this.alt = alt;

                this.div = div;
                this.divAlt = divAlt;
            }

            /// <summary>
            /// Must run again whenever the row type changes, because both the bound property and
            /// the divisor depend on the type. Example: if 'Phase 1_EP1+_C' is missing but '3EP+_C'
            /// exists, divS becomes 3 and the column shows a third of the three-phase value. If
            /// neither name exists, prop stays null and the column stays empty.
            /// </summary>
            public void SetProp( Type t )
            {
                prop = PropertyDescEx.GetByName2( name, t );
                if( prop == null )
                {
                    prop = PropertyDescEx.GetByName2( alt, t );
                    divS = divAlt;
                }
                else
                {
                    divS = div;
                }
            }

            /// <summary>
            /// Returns an empty cell when nothing is bound, when no row of that archive has been
            /// seen yet (archive is null), or when the value is null, NaN or infinite. Doubles and
            /// floats are divided by divS, e.g. 300 with divS 3 gives 100; any other type is
            /// written with its own ToString.
            /// </summary>
            public string GetResult( UniArchiveBase archive )
            {
                if( prop == null || archive == null )
                {
                    return "";
                }

                object val = prop.GetValue( archive );
                if( val == null )
                {
                    return "";
                }

                if( val is double )
                {
                    double v = (double)val;
                    if( KMBConvert.IsNaNorInfinity(v) )
                    {
                        return "";
                    }
                    return KMBConvert.DoubleToString( v / divS, QuaneNo.Cislic );
                }
                else if( val is float )
                {
                    float v = (float)val;
                    if( KMBConvert.IsNaNorInfinity(v) )
                    {
                        return "";
                    }
                    return KMBConvert.DoubleToString( v / divS, QuaneNo.Cislic );
                }
                return val.ToString();
            }
        }

        /// <summary>
        /// Accumulates one quantity over one output interval: the sum and count of the average
        /// property, plus a minimum and maximum taken either from the averages or from dedicated
        /// min/max properties. Names come as a primary set and an alternative set, and SetProp
        /// picks whichever set matches the current row type.
        /// </summary>
        private class StatsFloat
        {
            /// <summary>
            /// Orders by nAvg only. Export sorts statsN with it and AddToRes searches with it, so
            /// both must use this same comparer, and the sort must come before any search.
            /// </summary>
            public static CompareByAvgName Comparer = new CompareByAvgName();

            protected PropertyDescEx pAvg;
            protected PropertyDescEx pMin;
            protected PropertyDescEx pMax;

            protected string nAvg;
            protected string nMin;
            protected string nMax;
            protected string nAvgA;
            protected string nMinA;
            protected string nMaxA;

            /// <summary>
            /// mul and mulA are the scale factors of the primary and alternative name sets; mulS is
            /// the one chosen by SetProp, and it is applied when formatting, not while
            /// accumulating.
            /// </summary>
            private float mul;
            private float mulA;
            private float mulS;

            /// <summary>
            /// cnt and Sum are internal so that a StatsPerc can read another instance's average
            /// when it computes a percentage.
            /// </summary>
            internal int cnt;

            /// <summary>
            /// After Reset, Min and Max start at opposite extremes, so the first accepted value
            /// replaces both; the Get methods treat an untouched extreme as no data.
            /// </summary>
            private float Min;
            private float Max;
            internal double Sum;

            /// <summary>
            /// Average-only statistic with both scale factors set to 1.
            /// </summary>
            public StatsFloat( string nAvg, string nAvgA )
                : this( nAvg, null, null, 1.0f, nAvgA, null, null, 1.0f )
            {
            }
            public StatsFloat( string nAvg, string nMin, string nMax, string nAvgA, string nMinA, string nMaxA )
                : this( nAvg, nMin, nMax, 1.0f, nAvgA, nMinA, nMaxA, 1.0f )
            {
            }

            /// <summary>
            /// Reset runs here so that Min and Max hold their start values before the first Add.
            /// </summary>
            public StatsFloat( string nAvg, string nMin, string nMax, float mul, string nAvgA, string nMinA, string nMaxA, float mulA )
            {
                this.nAvg = nAvg;
                this.nMin = nMin;
                this.nMax = nMax;
                this.nAvgA = nAvgA;
                this.nMinA = nMinA;
                this.nMaxA = nMaxA;

                this.mulA = mulA;
                this.mul = mul;

                Reset();
            }

            /// <summary>
            /// True when the last SetProp bound a min or a max property; Export then feeds this
            /// statistic through AddMM instead of Add.
            /// </summary>
            public bool haveMM
            {
                get
                {
                    return pMax != null || pMin != null;
                }
            }

            /// <summary>
            /// Looks up the primary average first. Only when it is missing and an alternative
            /// exists are min, max and scale taken from the alternative set, so the two sets are
            /// never mixed for one row type. The nMin/nMax null checks apply in both branches: a
            /// statistic built without min/max names gets none from its alternative set either. The
            /// return value tells Export whether rows of this type can feed this statistic at all.
            /// </summary>
            public virtual bool SetProp( Type t )
            {
                pAvg = PropertyDescEx.GetByName2( nAvg, t );
                if( pAvg == null && nAvgA != null )
                {
                    pAvg = PropertyDescEx.GetByName2( nAvgA, t );
                    pMin = nMin == null ? null : PropertyDescEx.GetByName2( nMinA, t );
                    pMax = nMax == null ? null : PropertyDescEx.GetByName2( nMaxA, t );

                    mulS = mulA;
                }
                else
                {
                    pMin = nMin == null ? null : PropertyDescEx.GetByName2( nMin, t );
                    pMax = nMax == null ? null : PropertyDescEx.GetByName2( nMax, t );

                    mulS = mul;
                }

                return pAvg != null;
            }

            /// <summary>
            /// Used when no min/max property is bound. NaN and infinite values are dropped
            /// completely; a valid average updates the sum, the count, the minimum and the maximum.
            /// The cast expects the bound property to yield a float.
            /// </summary>
            public virtual void Add( UniArchiveBase archive )
            {
                float val = (float)pAvg.GetValue( archive );
                if( KMBConvert.IsNaNorInfinity(val) )
                {
                    return;
                }
                Sum += val;
                cnt++;

                if( val < Min )
                {
                    Min = val;
                }
                if( val > Max )
                {
                    Max = val;
                }

            }
            /// <summary>
            /// Adds the average to the sum and count only when it is finite. Max comes from the max
            /// property and Min from the min property when they are bound, and from the average
            /// otherwise. Each extreme is checked for NaN on its own, so an invalid average does
            /// not hide a valid extreme, and the reverse also holds.
            /// </summary>
            public virtual void AddMM( UniArchiveBase archive )
            {
                float val = (float)pAvg.GetValue( archive );
                if( !KMBConvert.IsNaNorInfinity(val) )
                {
                    Sum += val;
                    cnt++;
                }

                float active = val;
                if( pMax != null )
                {
                    active = (float)pMax.GetValue( archive );
                }
                if( !KMBConvert.IsNaNorInfinity(active) )
                {
                    if( active > Max )
                    {
                        Max = active;
                    }
                }

                active = val;
                if( pMin != null )
                {
                    active = (float)pMin.GetValue( archive );
                }
                if( !KMBConvert.IsNaNorInfinity(active) )
                {
                    if( active < Min )
                    {
                        Min = active;
                    }
                }

            }

            /// <summary>
            /// Returns the interval mean times the chosen scale. Example: rows of 230, 231 and 229
            /// with mulS 1 give 230. With the AddStatsMM3P alternative, one row holding a total of
            /// 690 with mulS 1/3 also gives 230. An interval with no counted values gives an empty
            /// cell.
            /// </summary>
            public virtual string GetAvgString()
            {
                if( cnt == 0 )
                {
                    return "";
                }
                return KMBConvert.DoubleToString( Sum / cnt * mulS, Cislic );
            }
            /// <summary>
            /// Empty when nothing was counted, or when Min still holds its start value, which
            /// happens if every min value in the interval was NaN.
            /// </summary>
            public virtual string GetMinString()
            {
                if( cnt == 0 || Min == float.MaxValue )
                {
                    return "";
                }
                return KMBConvert.DoubleToString( Min * mulS, Cislic );
            }
            /// <summary>
            /// Mirrors GetMinString: empty when nothing was counted or Max was never raised above
            /// its start value.
            /// </summary>
            public virtual string GetMaxString()
            {
                if( cnt == 0 || Max == float.MinValue )
                {
                    return "";
                }
                return KMBConvert.DoubleToString( Max * mulS, Cislic );
            }
            /// <summary>
            /// Called after every written line and also from the constructor. It clears only the
            /// accumulated data; the bound properties and the chosen scale stay as they are.
            /// </summary>
            public virtual void Reset()
            {
                cnt = 0;
                Max = float.MinValue;
                Min = float.MaxValue;
                Sum = 0;
            }

            public override string ToString()
            {
                return nAvg + "; " + nMin + "; " + nMax +
                    ";Min=" + KMBConvert.DoubleToString( Min, Cislic ) +
                    ";Max=" + KMBConvert.DoubleToString( Max, Cislic ) +
                    ";Avg=" + KMBConvert.DoubleToString( Sum / cnt, Cislic );
            }

            public class CompareByAvgName : IComparer<StatsFloat>
            {
                public int Compare( StatsFloat x, StatsFloat y )
                {
                    return x.nAvg.CompareTo( y.nAvg );
                }
            }
        }

        /// <summary>
        /// ORs a UInt32 field across the interval, so the cell shows every flag bit seen in any row
        /// of that interval; rows holding 1, 4 and 4 give 5. It reads a public field through
        /// reflection instead of a PropertyDescEx. With no min or max bound it is always fed
        /// through Add.
        /// </summary>
        private class StatsFlag : QuaneNo.StatsFloat
        {
            private System.Reflection.FieldInfo fAvg;
            private UInt32 val;

            public StatsFlag( string nAvg )
                : base( nAvg, null )
            {
            }

            /// <summary>
            /// Returns false when the row type has no field of this name, and the statistic is then
            /// left out for rows of that type.
            /// </summary>
            public override bool SetProp( Type t )
            {
                pMin = null;
                pMax = null;
                fAvg = t.GetField( nAvg );
                return fAvg != null;
            }
            /// <summary>
            /// A value of any other type is skipped and leaves the collected bits unchanged.
            /// </summary>
            public override void Add( UniArchiveBase archive )
            {
                object val = fAvg.GetValue( archive );
                if( val is UInt32 )
                {
                    this.val |= (UInt32)val;
                }
            }

            /// <summary>
            /// Written in decimal; the base average formula is not used.
            /// </summary>
            public override string GetAvgString()
            {
                return val.ToString();
            }
            /// <summary>
            /// Clears only the flag bits; the base counters play no part in this class.
            /// </summary>
            public override void Reset()
            {
                val = 0;
            }
        }

        /// <summary>
        /// Expresses a harmonic average as a percentage of the average of a reference statistic
        /// over the same interval. The reference is another StatsFloat that Export feeds in the
        /// same pass and resets together with this one after each line.
        /// </summary>
        private class StatsPerc : QuaneNo.StatsFloat
        {
            /// <summary>
            /// The reference in use for the current row type, chosen by SetProp between Perc100 and
            /// Perc100A.
            /// </summary>
            private QuaneNo.StatsFloat Perc100s;

            private QuaneNo.StatsFloat Perc100;
            private QuaneNo.StatsFloat Perc100A;

            public StatsPerc( string nAvg, QuaneNo.StatsFloat Perc100 )
                : base( nAvg, null )
            {
                this.Perc100 = Perc100;
            }

            public StatsPerc( string nAvg, QuaneNo.StatsFloat Perc100, string alt, QuaneNo.StatsFloat Perc100A )
                : base( nAvg, alt )
            {
                this.Perc100 = Perc100;
                this.Perc100A = Perc100A;
            }

            /// <summary>
            /// Percentage = (own sum / own count) / (reference sum / reference count) * 100; a
            /// harmonic mean of 4.6 against a reference mean of 230 gives 2. The cnt test comes
            /// first, so Perc100s is not read while nothing has been added. A reference with no
            /// data or a zero sum gives an empty cell.
            /// </summary>
            public override string GetAvgString()
            {
                if( cnt == 0 || Perc100s.cnt == 0 || Perc100s.Sum == 0 )
                {
                    return "";
                }
                return KMBConvert.DoubleToString( this.Sum / cnt / (Perc100s.Sum / Perc100s.cnt) * 100.0, Cislic );
            }

            /// <summary>
            /// Binds only the average property. When the alternative name is used, the alternative
            /// reference is taken too, so an alternative-name harmonic is always divided by the
            /// alternative reference it was created with. Min and max are never bound here, so
            /// Export feeds this class through Add.
            /// </summary>
            public override bool SetProp( Type t )
            {
                pAvg = PropertyDescEx.GetByName2( nAvg, t );
                if( pAvg == null && nAvgA != null )
                {
                    pAvg = PropertyDescEx.GetByName2( nAvgA, t );

                    Perc100s = Perc100A;
                }
                else
                {
                    Perc100s = Perc100;
                }
                return pAvg != null;
            }

        }

        /// <summary>
        /// One output column: a statistic, or null when its name was not found, and which of its
        /// three values to print. Export writes its ToString for each cell, and a null statistic
        /// still yields an empty cell, so the number of columns stays fixed.
        /// </summary>
        private class StatsRes
        {
            private QuaneNo.StatsFloat stats;
            private MM typ;
            public StatsRes( QuaneNo.StatsFloat stats, MM typ )
            {
                this.stats = stats;
                this.typ = typ;
            }

            public override string ToString()
            {
                switch( typ )
                {
                case MM.AVG:
                    if( stats == null )
                    {
                        return "";
                    }
                    return stats.GetAvgString();
                case MM.MIN:
                    if( stats == null )
                    {
                        return "";
                    }
                    return stats.GetMinString();
                case MM.MAX:
                    if( stats == null )
                    {
                        return "";
                    }
                    return stats.GetMaxString();
                default:
                    return "";
                }
            }
        }
        /// <summary>
        /// Selects the value of a StatsFloat that a StatsRes column prints.
        /// </summary>
        private enum MM
        {
            AVG = 0,
            MIN = 1,
            MAX = 2
        }


        /// <summary>
        /// Returns null without writing anything in these cases: there is no first record, it is
        /// not a universal-archive record, no archive is selected, there are no rows and empty
        /// files are not wanted, or the file check declines. Otherwise it returns the range between
        /// the first and last interval boundaries, or null when no rows were read. A session passed
        /// in by the caller is neither committed nor disposed here, and transactionStarted is left
        /// set for the caller to finish.
        /// </summary>
        public KMB.Types.DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc,
                                             SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref ResultEnum Auto, bool firstArchOnly)
        {

            if( record == null || record.Length <= 0 )
            {
                return null;
            }
            SmpMeasNameDB r = record[0];
            if( r == null )
            {
                return null;
            }
            if( !r.identifyDB.IsUniArch )
            {
                return null;
            }

            // From here on, the sorting and searching of statistics and every number and date
            // formatted below run under en-GB; the finally block restores lastCI.
            this.lastCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo( "en-GB" );

            IDisposable sn = null;
            RowCollection known_rowsM = null;
            RowCollection known_rowsH = null;
            RowCollection known_rowsE = null;
            try
            {
                Boolean testM = false;
                Boolean testH = false;
                Boolean testE = false;
                // A null list selects all three archives. In the mapping below, archive type 0
                // sets testM, ArchivM sets testH and ArchivH sets testE.
                if( archList == null )
                {
                    testM = true;
                    testH = true;
                    testE = true;
                }
                else
                {
                    // With firstArchOnly only the first entry counts; otherwise the ArchivH rows
                    // are read whatever the list holds.
                    if( firstArchOnly )
                    {
                        archList = new SmpArchiveTypes[1] {
                            archList[0]
                        };
                    }
                    else
                    {
                        testE = true;
                    }
                    foreach( SmpArchiveTypes arch in archList )
                    {
                        if( (ushort)arch == 0 )
                        {
                            testM = true;
                        }
                        else if( arch == SmpArchiveTypes.ArchivM )
                        {
                            testH = true;
                        }
                        else if( arch == SmpArchiveTypes.ArchivH )
                        {
                            testE = true;
                        }
                    }
                }

                if( !testM && !testH && !testE )
                {
                    return null;
                }

                // Status_Progress first adds up the rows of all reads to give the total for
                // OperationCount; it is then reset and reused as the count of completed rows.
                UInt32 Status_Progress = 0;
                DownloadProgressSummary progressSummary = new DownloadProgressSummary( Status_Progress, null );

                const int maxColumn = 1000;

                // A session created here is committed and disposed in the finally block; a session
                // from the caller is left to the caller.
                sn = session == null ? ds.NewSession() : session;

                String cMax = "";
                String cPmax = "";
                String cPhv = "";

                String I1 = "";
                String PP = "";
                String RP = "";

                // Uses the device configuration in force at the end of the range; without a range
                // a far-future date is passed, so the latest configuration applies. Each header
                // value below stays an empty string when the configuration or that setting is
                // missing or zero.
                UniConfig Conf = ds.DataStore.GetConf( r, dr == null ? new DateTime( 9999, 1, 1 ) : dr.DateMax, sn as DevExpress.Xpo.Session );
                if( Conf != null )
                {
                    var U = new UniversalConfigs();
                    U.SetConfigDescription( new ByteArray( Conf.Description.Data ) );
                    U.SetConfigData( new ByteArray( Conf.Data.Data ) );
                    int install = U.GetConfIC( "Install" );

                    // cType defaults to 5 when the setting is absent.
                    int cType = U.GetValue<byte>( install, "cType", 5 );

                    float b = U.GetValue<float>( install, "Unom", 0 );
                    if( b != 0 )
                    {
                        // For cType 3 or 4 the value is multiplied by the square root of 3,
                        // divided by 1000 and rounded to one decimal, so 230 becomes 0.4. Other
                        // types write Unom as stored.
                        cMax = cType == 3 || cType == 4 ? Math.Round( b * Math.Sqrt( 3 ) / 1000.0, 1 ).ToString() : b.ToString();
                    }

                    UInt16 MTN = U.GetValue<UInt16>( install, "MTN", 0 );
                    UInt16 MTNs = U.GetValue<UInt16>( install, "MTNs", 0 );
                    // A ratio is written as 'first/second' only when both parts are non-zero.
                    if( MTN != 0 && MTNs != 0 )
                    {
                        cPhv = string.Format( "{0}/{1}", MTN, MTNs );
                    }

                    UInt16 MTP = U.GetValue<UInt16>( install, "MTP", 0 );
                    UInt16 MTPs = U.GetValue<UInt16>( install, "MTPs", 0 );
                    if( MTP != 0 && MTPs != 0 )
                    {
                        cPmax = string.Format( "{0}/{1}", MTP, MTPs );
                    }

                    // PP is Pnom divided by 1000. RP is Pnom divided by Unom, so it needs both to
                    // be non-zero.
                    float Pnom = U.GetValue<float>( install, "Pnom", 0 );
                    if( Pnom != 0 )
                    {
                        PP = ( Pnom / 1000.0f ).ToString();
                    }
                    if( Pnom != 0 && b != 0 )
                    {
                        RP = ( Pnom / b ).ToString();
                    }

                    // Semicolons are replaced so that the summary text stays inside a single cell
                    // of the semicolon-separated file.
                    I1 = KMB.GUILib.C_UNI_Install_KLASA.GetSummaryRow( U ).cValue;
                    I1 = I1.Replace( ';', ' ' );
                    I1 = I1.Replace( "&nbsp ", " " );
                }

                // Starts a transaction only when the caller has not; the flag goes back through
                // the ref parameter.
                if( !transactionStarted )
                {
                    ds.DataStore.BeginTransactionG( sn as DevExpress.Xpo.Session );
                    transactionStarted = true;
                }

                // Each archive read adds its row count to the total that is reported to the
                // operation manager before any output is written.
                if( testM )
                {
                    ArchDescriptionDB ad = new ArchDescriptionDB( 0, r.identifyDB );

                    known_rowsM = ds.GetRows( r, ad, dr, sn, 0, false, false );
                    Status_Progress += (uint)known_rowsM.Count;
                    progressSummary.OperationCount = Status_Progress;

                    if( OM != null )
                    {
                        OM.ReportProgress( progressSummary, null );
                    }
                }
                if( testH )
                {
                    ArchDescriptionDB ad = new ArchDescriptionDB( (byte)SmpArchiveTypes.ArchivM, r.identifyDB );

                    known_rowsH = ds.GetRows( r, ad, dr, sn, 0, false, false );
                    Status_Progress += (uint)known_rowsH.Count;
                    progressSummary.OperationCount = Status_Progress;

                    if( OM != null )
                    {
                        OM.ReportProgress( progressSummary, null );
                    }
                }
                if( testE )
                {
                    ArchDescriptionDB ad = new ArchDescriptionDB( (byte)SmpArchiveTypes.ArchivH, r.identifyDB );

                    known_rowsE = ds.GetRows( r, ad, dr, sn, 0, false, false );
                    Status_Progress += (uint)known_rowsE.Count;
                    progressSummary.OperationCount = Status_Progress;

                    if( OM != null )
                    {
                        OM.ReportProgress( progressSummary, null );
                    }
                }
                // There is nothing to export and empty files are not wanted, so the method returns
                // before the file is created.
                if( Status_Progress == 0 && !config.CreateEmptyFiles )
                {
                    return null;
                }

                // When this returns true, the export stops without creating the file; fileName and
                // Auto are passed by reference and may come back changed.
                if( ENVIS.Facade.Export.ExistFile( ref fileName, parentForm, ref Auto ) )
                {
                    return null;
                }
                Status_Progress = 0;

                // nuly is 999 separators and nulyL is 1000. Appending them pads each header line
                // out to a fixed column count.
                String nuly = new String( ';', maxColumn - 1 );
                String nulyL = nuly + ";";

                // Code page 1250 is single-byte, so the date placeholders take exactly as many
                // bytes as the text that later overwrites them.
                Encoding uniEncoding = Encoding.GetEncoding( 1250 );

                string dir = Path.GetDirectoryName( fileName );
                if( !Directory.Exists( dir ) )
                {
                    Directory.CreateDirectory( dir );
                }
                StreamWriter sw = new StreamWriter( fileName, false, uniEncoding );

                sw.WriteLine( "[HLAVICKA]" + nulyL );
                sw.WriteLine( "nazev_mereni;" + r.measName + nuly );
                // Flushing before reading BaseStream.Position makes the recorded offset point
                // exactly at the placeholder, not at text still held in the buffer.
                sw.Write( "datum_cas_startu;" );
                sw.Flush();
                long pozDatumStartu = sw.BaseStream.Position;
                // 19-character placeholder. The final date string and the padded 'N/A' text
                // written later are also 19 characters, so overwriting them does not shift the
                // rest of the file.
                sw.WriteLine( "dd.MM.yyyy HH:mm:ss" + nuly );
                sw.Write( "datum_cas_konce;" );
                sw.Flush();
                long pozDatumKonce = sw.BaseStream.Position;
                sw.WriteLine( "dd.MM.yyyy HH:mm:ss" + nuly );
                sw.WriteLine( "typ_pristroje;" + r.identifyDB.Identifycation.ToString() + nuly );
                sw.WriteLine( "vyrobni_cislo_pristroje;" + r.identifyDB.DeviceNo.ToString() + nuly );
                sw.WriteLine( "uzivatel;" + Environment.UserName + nuly );
                sw.WriteLine( "konfigurace_mereni;" + I1 + nuly );
                sw.WriteLine( "napetova_hladina;" + cMax + nuly );
                sw.WriteLine( "proudovy_prevod;" + cPmax + nuly );
                sw.WriteLine( "napetovy_prevod;" + cPhv + nuly );
                sw.WriteLine( "cislo_DTr;" + r.identifyDB.objekt.objekt + nuly );
                sw.WriteLine( "vykon_DTr;" + PP + nuly );
                sw.WriteLine( "hodnota_jistice;" + RP + nuly );
                sw.WriteLine();

                sw.WriteLine( "[KVALITA]" + nulyL );

                // 86 separators, appended to the data header and to every data line.
                String nulyL2 = new String( ';', maxColumn - 914 );
                // The column order here must match the order in which StatsRes and ElmerS columns
                // are added below; there is no name lookup between the header and the data.
                sw.WriteLine( "Datum;cas;UL1;UL2;UL3;U4;F;FMIN;FMAX;UNES;THDUL1;THDUL2;THDUL3;" +
                    "PLTL1;PLTL2;PLTL3;PSTL1;PSTL2;PSTL3;" +
                    "IL1;IL2;IL3;IL0;" +
                    "PL1;PL2;PL3;QL1;QL2;QL3;" +
                    "THDIL1;THDIL2;THDIL3;" +
                    "UL1max;UL1min;UL2max;UL2min;UL3max;UL3min;" +
                    "IL1max;IL1min;IL2max;IL2min;IL3max;IL3min;" +
                    "PL1max;PL1min;PL2max;PL2min;PL3max;PL3min;" +
                    "QL1max;QL1min;QL2max;QL2min;QL3max;QL3min;" +
                    "HDO3SEC;HDOL1;HDOL2;HDOL3;HDOmaxL1;HDOmaxL2;HDOmaxL3;HDOL13SEC;HDOL23SEC;HDOL33SEC;" +
                    "UL1SS;UL2SS;UL3SS;" +
                    "Flag;" +
                    "U1_1HARM;U1_2HARM;U1_3HARM;U1_4HARM;U1_5HARM;U1_6HARM;U1_7HARM;U1_8HARM;U1_9HARM;U1_10HARM;U1_11HARM;U1_12HARM;U1_13HARM;U1_14HARM;U1_15HARM;U1_16HARM;U1_17HARM;U1_18HARM;U1_19HARM;U1_20HARM;U1_21HARM;U1_22HARM;U1_23HARM;U1_24HARM;U1_25HARM;U1_26HARM;U1_27HARM;U1_28HARM;U1_29HARM;U1_30HARM;U1_31HARM;U1_32HARM;U1_33HARM;U1_34HARM;U1_35HARM;U1_36HARM;U1_37HARM;U1_38HARM;U1_39HARM;U1_40HARM;U1_41HARM;U1_42HARM;U1_43HARM;U1_44HARM;U1_45HARM;U1_46HARM;U1_47HARM;U1_48HARM;U1_49HARM;U1_50HARM;" +
                    "U2_1HARM;U2_2HARM;U2_3HARM;U2_4HARM;U2_5HARM;U2_6HARM;U2_7HARM;U2_8HARM;U2_9HARM;U2_10HARM;U2_11HARM;U2_12HARM;U2_13HARM;U2_14HARM;U2_15HARM;U2_16HARM;U2_17HARM;U2_18HARM;U2_19HARM;U2_20HARM;U2_21HARM;U2_22HARM;U2_23HARM;U2_24HARM;U2_25HARM;U2_26HARM;U2_27HARM;U2_28HARM;U2_29HARM;U2_30HARM;U2_31HARM;U2_32HARM;U2_33HARM;U2_34HARM;U2_35HARM;U2_36HARM;U2_37HARM;U2_38HARM;U2_39HARM;U2_40HARM;U2_41HARM;U2_42HARM;U2_43HARM;U2_44HARM;U2_45HARM;U2_46HARM;U2_47HARM;U2_48HARM;U2_49HARM;U2_50HARM;" +
                    " U3_1HARM;U3_2HARM;U3_3HARM;U3_4HARM;U3_5HARM;U3_6HARM;U3_7HARM;U3_8HARM;U3_9HARM;U3_10HARM;U3_11HARM;U3_12HARM;U3_13HARM;U3_14HARM;U3_15HARM;U3_16HARM;U3_17HARM;U3_18HARM;U3_19HARM;U3_20HARM;U3_21HARM;U3_22HARM;U3_23HARM;U3_24HARM;U3_25HARM;U3_26HARM;U3_27HARM;U3_28HARM;U3_29HARM;U3_30HARM;U3_31HARM;U3_32HARM;U3_33HARM;U3_34HARM;U3_35HARM;U3_36HARM;U3_37HARM;U3_38HARM;U3_39HARM;U3_40HARM;U3_41HARM;U3_42HARM;U3_43HARM;U3_44HARM;U3_45HARM;U3_46HARM;U3_47HARM;U3_48HARM;U3_49HARM;U3_50HARM;" +
                    "I1_1HARM;I1_2HARM;I1_3HARM;I1_4HARM;I1_5HARM;I1_6HARM;I1_7HARM;I1_8HARM;I1_9HARM;I1_10HARM;I1_11HARM;I1_12HARM;I1_13HARM;I1_14HARM;I1_15HARM;I1_16HARM;I1_17HARM;I1_18HARM;I1_19HARM;I1_20HARM;I1_21HARM;I1_22HARM;I1_23HARM;I1_24HARM;I1_25HARM;I1_26HARM;I1_27HARM;I1_28HARM;I1_29HARM;I1_30HARM;I1_31HARM;I1_32HARM;I1_33HARM;I1_34HARM;I1_35HARM;I1_36HARM;I1_37HARM;I1_38HARM;I1_39HARM;I1_40HARM;I1_41HARM;I1_42HARM;I1_43HARM;I1_44HARM;I1_45HARM;I1_46HARM;I1_47HARM;I1_48HARM;I1_49HARM;I1_50HARM;" +
                    "I2_1HARM;I2_2HARM;I2_3HARM;I2_4HARM;I2_5HARM;I2_6HARM;I2_7HARM;I2_8HARM;I2_9HARM;I2_10HARM;I2_11HARM;I2_12HARM;I2_13HARM;I2_14HARM;I2_15HARM;I2_16HARM;I2_17HARM;I2_18HARM;I2_19HARM;I2_20HARM;I2_21HARM;I2_22HARM;I2_23HARM;I2_24HARM;I2_25HARM;I2_26HARM;I2_27HARM;I2_28HARM;I2_29HARM;I2_30HARM;I2_31HARM;I2_32HARM;I2_33HARM;I2_34HARM;I2_35HARM;I2_36HARM;I2_37HARM;I2_38HARM;I2_39HARM;I2_40HARM;I2_41HARM;I2_42HARM;I2_43HARM;I2_44HARM;I2_45HARM;I2_46HARM;I2_47HARM;I2_48HARM;I2_49HARM;I2_50HARM;" +
                    " I3_1HARM;I3_2HARM;I3_3HARM;I3_4HARM;I3_5HARM;I3_6HARM;I3_7HARM;I3_8HARM;I3_9HARM;I3_10HARM;I3_11HARM;I3_12HARM;I3_13HARM;I3_14HARM;I3_15HARM;I3_16HARM;I3_17HARM;I3_18HARM;I3_19HARM;I3_20HARM;I3_21HARM;I3_22HARM;I3_23HARM;I3_24HARM;I3_25HARM;I3_26HARM;I3_27HARM;I3_28HARM;I3_29HARM;I3_30HARM;I3_31HARM;I3_32HARM;I3_33HARM;I3_34HARM;I3_35HARM;I3_36HARM;I3_37HARM;I3_38HARM;I3_39HARM;I3_40HARM;I3_41HARM;I3_42HARM;I3_43HARM;I3_44HARM;I3_45HARM;I3_46HARM;I3_47HARM;I3_48HARM;I3_49HARM;I3_50HARM;" +
                    "UL1_0-1meziharm;UL1_1-2meziharm;UL1_2-3meziharm;UL1_3-4meziharm.;UL1_4-5meziharm.;UL1_5-6meziharm.;UL1_6-7meziharm.;UL1_7-8meziharm.;UL1_8-9meziharm.;UL1_9-10meziharm.;UL1_10-11meziharm.;UL1_11-12meziharm.;UL1_12-13meziharm.;UL1_13-14meziharm.;UL1_14-15meziharm.;UL1_15-16meziharm.;UL1_16-17meziharm.;UL1_17-18meziharm.;UL1_18-19meziharm.;UL1_19-20meziharm.;UL1_20-21meziharm.;UL1_21-22meziharm.;UL1_22-23meziharm.;UL1_23-24meziharm.;UL1_24-25meziharm.;UL1_25-26meziharm.;UL1_26-27meziharm.;UL1_27-28meziharm.;UL1_28-29meziharm.;UL1_29-30meziharm.;UL1_30-31meziharm.;UL1_31-32meziharm.;UL1_32-33meziharm.;UL1_33-34meziharm.;UL1_34-35meziharm.;UL1_35-36meziharm.;UL1_36-37meziharm.;UL1_37-38meziharm.;UL1_38-39meziharm.;UL1_39-40meziharm.;UL1_40-41meziharm.;UL1_41-42meziharm.;UL1_42-43meziharm.;UL1_43-44meziharm.;UL1_44-45meziharm.;UL1_45-46meziharm.;UL1_46-47meziharm.;UL1_47-48meziharm.;UL1_48-49meziharm.;UL1_49-50meziharm.;UL1_50-51meziharm.;UL1_51-52meziharm.;UL1_52-53meziharm.;UL1_53-54meziharm.;UL1_54-55meziharm.;UL1_55-56meziharm.;UL1_56-57meziharm.;UL1_57-58meziharm.;UL1_58-59meziharm.;UL1_59-60meziharm.;UL1_60-61meziharm.;UL1_61-62meziharm.;UL1_62-63meziharm.;UL1_63-64meziharm.;UL1_64-65meziharm.;UL1_65-66meziharm.;UL1_66-67meziharm.;UL1_67-68meziharm.;UL1_68-69meziharm.;UL1_69-70meziharm.;UL1_70-71meziharm.;UL1_71-72meziharm.;UL1_72-73meziharm.;UL1_73-74meziharm.;UL1_74-75meziharm.;UL1_75-76meziharm.;UL1_76-77meziharm.;UL1_77-78meziharm.;UL1_78-79meziharm.;UL1_79-80meziharm.;UL1_80-81meziharm.;UL1_81-82meziharm.;UL1_82-83meziharm.;UL1_83-84meziharm.;UL1_84-85meziharm.;UL1_85-86meziharm.;UL1_86-87meziharm.;UL1_87-88meziharm.;UL1_88-89meziharm.;UL1_89-90meziharm.;UL1_90-91meziharm.;UL1_91-92meziharm.;UL1_92-93meziharm.;UL1_93-94meziharm.;UL1_94-95meziharm.;UL1_95-96meziharm.;UL1_96-97meziharm.;UL1_97-98meziharm.;UL1_98-99meziharm.;UL1_99-100meziharm.;UL1_100-101meziharm.;UL1_101-102meziharm.;UL1_102-103meziharm.;UL1_103-104meziharm.;UL1_104-105meziharm.;UL1_105-106meziharm.;UL1_106-107meziharm.;UL1_107-108meziharm.;UL1_108-109meziharm.;UL1_109-110meziharm.;UL1_110-111meziharm.;UL1_111-112meziharm.;UL1_112-113meziharm.;UL1_113-114meziharm.;UL1_114-115meziharm.;UL1_115-116meziharm.;UL1_116-117meziharm.;UL1_117-118meziharm.;UL1_118-119meziharm.;UL1_119-120meziharm.;UL1_120-121meziharm.;UL1_121-122meziharm.;UL1_122-123meziharm.;UL1_123-124meziharm.;UL1_124-125meziharm.;" +
                    "UL2_0-1meziharm.;UL2_1-2meziharm.;UL2_2-3meziharm.;UL2_3-4meziharm.;UL2_4-5meziharm.;UL2_5-6meziharm.;UL2_6-7meziharm.;UL2_7-8meziharm.;UL2_8-9meziharm.;UL2_9-10meziharm.;UL2_10-11meziharm.;UL2_11-12meziharm.;UL2_12-13meziharm.;UL2_13-14meziharm.;UL2_14-15meziharm.;UL2_15-16meziharm.;UL2_16-17meziharm.;UL2_17-18meziharm.;UL2_18-19meziharm.;UL2_19-20meziharm.;UL2_20-21meziharm.;UL2_21-22meziharm.;UL2_22-23meziharm.;UL2_23-24meziharm.;UL2_24-25meziharm.;UL2_25-26meziharm.;UL2_26-27meziharm.;UL2_27-28meziharm.;UL2_28-29meziharm.;UL2_29-30meziharm.;UL2_30-31meziharm.;UL2_31-32meziharm.;UL2_32-33meziharm.;UL2_33-34meziharm.;UL2_34-35meziharm.;UL2_35-36meziharm.;UL2_36-37meziharm.;UL2_37-38meziharm.;UL2_38-39meziharm.;UL2_39-40meziharm.;UL2_40-41meziharm.;UL2_41-42meziharm.;UL2_42-43meziharm.;UL2_43-44meziharm.;UL2_44-45meziharm.;UL2_45-46meziharm.;UL2_46-47meziharm.;UL2_47-48meziharm.;UL2_48-49meziharm.;UL2_49-50meziharm.;UL2_50-51meziharm.;UL2_51-52meziharm.;UL2_52-53meziharm.;UL2_53-54meziharm.;UL2_54-55meziharm.;UL2_55-56meziharm.;UL2_56-57meziharm.;UL2_57-58meziharm.;UL2_58-59meziharm.;UL2_59-60meziharm.;UL2_60-61meziharm.;UL2_61-62meziharm.;UL2_62-63meziharm.;UL2_63-64meziharm.;UL2_64-65meziharm.;UL2_65-66meziharm.;UL2_66-67meziharm.;UL2_67-68meziharm.;UL2_68-69meziharm.;UL2_69-70meziharm.;UL2_70-71meziharm.;UL2_71-72meziharm.;UL2_72-73meziharm.;UL2_73-74meziharm.;UL2_74-75meziharm.;UL2_75-76meziharm.;UL2_76-77meziharm.;UL2_77-78meziharm.;UL2_78-79meziharm.;UL2_79-80meziharm.;UL2_80-81meziharm.;UL2_81-82meziharm.;UL2_82-83meziharm.;UL2_83-84meziharm.;UL2_84-85meziharm.;UL2_85-86meziharm.;UL2_86-87meziharm.;UL2_87-88meziharm.;UL2_88-89meziharm.;UL2_89-90meziharm.;UL2_90-91meziharm.;UL2_91-92meziharm.;UL2_92-93meziharm.;UL2_93-94meziharm.;UL2_94-95meziharm.;UL2_95-96meziharm.;UL2_96-97meziharm.;UL2_97-98meziharm.;UL2_98-99meziharm.;UL2_99-100meziharm.;UL2_100-101meziharm.;UL2_101-102meziharm.;UL2_102-103meziharm.;UL2_103-104meziharm.;UL2_104-105meziharm.;UL2_105-106meziharm.;UL2_106-107meziharm.;UL2_107-108meziharm.;UL2_108-109meziharm.;UL2_109-110meziharm.;UL2_110-111meziharm.;UL2_111-112meziharm.;UL2_112-113meziharm.;UL2_113-114meziharm.;UL2_114-115meziharm.;UL2_115-116meziharm.;UL2_116-117meziharm.;UL2_117-118meziharm.;UL2_118-119meziharm.;UL2_119-120meziharm.;UL2_120-121meziharm.;UL2_121-122meziharm.;UL2_122-123meziharm.;UL2_123-124meziharm.;UL2_124-125meziharm.;" +
                    "UL3_0-1meziharm.;UL3_1-2meziharm.;UL3_2-3meziharm.;UL3_3-4meziharm.;UL3_4-5meziharm.;UL3_5-6meziharm.;UL3_6-7meziharm.;UL3_7-8meziharm.;UL3_8-9meziharm.;UL3_9-10meziharm.;UL3_10-11meziharm.;UL3_11-12meziharm.;UL3_12-13meziharm.;UL3_13-14meziharm.;UL3_14-15meziharm.;UL3_15-16meziharm.;UL3_16-17meziharm.;UL3_17-18meziharm.;UL3_18-19meziharm.;UL3_19-20meziharm.;UL3_20-21meziharm.;UL3_21-22meziharm.;UL3_22-23meziharm.;UL3_23-24meziharm.;UL3_24-25meziharm.;UL3_25-26meziharm.;UL3_26-27meziharm.;UL3_27-28meziharm.;UL3_28-29meziharm.;UL3_29-30meziharm.;UL3_30-31meziharm.;UL3_31-32meziharm.;UL3_32-33meziharm.;UL3_33-34meziharm.;UL3_34-35meziharm.;UL3_35-36meziharm.;UL3_36-37meziharm.;UL3_37-38meziharm.;UL3_38-39meziharm.;UL3_39-40meziharm.;UL3_40-41meziharm.;UL3_41-42meziharm.;UL3_42-43meziharm.;UL3_43-44meziharm.;UL3_44-45meziharm.;UL3_45-46meziharm.;UL3_46-47meziharm.;UL3_47-48meziharm.;UL3_48-49meziharm.;UL3_49-50meziharm.;UL3_50-51meziharm.;UL3_51-52meziharm.;UL3_52-53meziharm.;UL3_53-54meziharm.;UL3_54-55meziharm.;UL3_55-56meziharm.;UL3_56-57meziharm.;UL3_57-58meziharm.;UL3_58-59meziharm.;UL3_59-60meziharm.;UL3_60-61meziharm.;UL3_61-62meziharm.;UL3_62-63meziharm.;UL3_63-64meziharm.;UL3_64-65meziharm.;UL3_65-66meziharm.;UL3_66-67meziharm.;UL3_67-68meziharm.;UL3_68-69meziharm.;UL3_69-70meziharm.;UL3_70-71meziharm.;UL3_71-72meziharm.;UL3_72-73meziharm.;UL3_73-74meziharm.;UL3_74-75meziharm.;UL3_75-76meziharm.;UL3_76-77meziharm.;UL3_77-78meziharm.;UL3_78-79meziharm.;UL3_79-80meziharm.;UL3_80-81meziharm.;UL3_81-82meziharm.;UL3_82-83meziharm.;UL3_83-84meziharm.;UL3_84-85meziharm.;UL3_85-86meziharm.;UL3_86-87meziharm.;UL3_87-88meziharm.;UL3_88-89meziharm.;UL3_89-90meziharm.;UL3_90-91meziharm.;UL3_91-92meziharm.;UL3_92-93meziharm.;UL3_93-94meziharm.;UL3_94-95meziharm.;UL3_95-96meziharm.;UL3_96-97meziharm.;UL3_97-98meziharm.;UL3_98-99meziharm.;UL3_99-100meziharm.;UL3_100-101meziharm.;UL3_101-102meziharm.;UL3_102-103meziharm.;UL3_103-104meziharm.;UL3_104-105meziharm.;UL3_105-106meziharm.;UL3_106-107meziharm.;UL3_107-108meziharm.;UL3_108-109meziharm.;UL3_109-110meziharm.;UL3_110-111meziharm.;UL3_111-112meziharm.;UL3_112-113meziharm.;UL3_113-114meziharm.;UL3_114-115meziharm.;UL3_115-116meziharm.;UL3_116-117meziharm.;UL3_117-118meziharm.;UL3_118-119meziharm.;UL3_119-120meziharm.;UL3_120-121meziharm.;UL3_121-122meziharm.;UL3_122-123meziharm.;UL3_123-124meziharm.;UL3_124-125meziharm.;" +
                    "IL1_0-1meziharm.;IL1_1-2meziharm.;IL1_2-3meziharm.;IL1_3-4meziharm.;IL1_4-5meziharm.;IL1_5-6meziharm.;IL1_6-7meziharm.;IL1_7-8meziharm.;IL1_8-9meziharm.;IL1_9-10meziharm.;IL1_10-11meziharm.;IL1_11-12meziharm.;IL1_12-13meziharm.;IL1_13-14meziharm.;IL1_14-15meziharm.;IL1_15-16meziharm.;IL1_16-17meziharm.;IL1_17-18meziharm.;IL1_18-19meziharm.;IL1_19-20meziharm.;IL1_20-21meziharm.;IL1_21-22meziharm.;IL1_22-23meziharm.;IL1_23-24meziharm.;IL1_24-25meziharm.;IL1_25-26meziharm.;IL1_26-27meziharm.;IL1_27-28meziharm.;IL1_28-29meziharm.;IL1_29-30meziharm.;IL1_30-31meziharm.;IL1_31-32meziharm.;IL1_32-33meziharm.;IL1_33-34meziharm.;IL1_34-35meziharm.;IL1_35-36meziharm.;IL1_36-37meziharm.;IL1_37-38meziharm.;IL1_38-39meziharm.;IL1_39-40meziharm.;IL1_40-41meziharm.;IL1_41-42meziharm.;IL1_42-43meziharm.;IL1_43-44meziharm.;IL1_44-45meziharm.;IL1_45-46meziharm.;IL1_46-47meziharm.;IL1_47-48meziharm.;IL1_48-49meziharm.;IL1_49-50meziharm.;" +
                    "IL2_0-1meziharm.;IL2_1-2meziharm.;IL2_2-3meziharm.;IL2_3-4meziharm.;IL2_4-5meziharm.;IL2_5-6meziharm.;IL2_6-7meziharm.;IL2_7-8meziharm.;IL2_8-9meziharm.;IL2_9-10meziharm.;IL2_10-11meziharm.;IL2_11-12meziharm.;IL2_12-13meziharm.;IL2_13-14meziharm.;IL2_14-15meziharm.;IL2_15-16meziharm.;IL2_16-17meziharm.;IL2_17-18meziharm.;IL2_18-19meziharm.;IL2_19-20meziharm.;IL2_20-21meziharm.;IL2_21-22meziharm.;IL2_22-23meziharm.;IL2_23-24meziharm.;IL2_24-25meziharm.;IL2_25-26meziharm.;IL2_26-27meziharm.;IL2_27-28meziharm.;IL2_28-29meziharm.;IL2_29-30meziharm.;IL2_30-31meziharm.;IL2_31-32meziharm.;IL2_32-33meziharm.;IL2_33-34meziharm.;IL2_34-35meziharm.;IL2_35-36meziharm.;IL2_36-37meziharm.;IL2_37-38meziharm.;IL2_38-39meziharm.;IL2_39-40meziharm.;IL2_40-41meziharm.;IL2_41-42meziharm.;IL2_42-43meziharm.;IL2_43-44meziharm.;IL2_44-45meziharm.;IL2_45-46meziharm.;IL2_46-47meziharm.;IL2_47-48meziharm.;IL2_48-49meziharm.;IL2_49-50meziharm.;" +
                    "IL3_0-1meziharm.;IL3_1-2meziharm.;IL3_2-3meziharm.;IL3_3-4meziharm.;IL3_4-5meziharm.;IL3_5-6meziharm.;IL3_6-7meziharm.;IL3_7-8meziharm.;IL3_8-9meziharm.;IL3_9-10meziharm.;IL3_10-11meziharm.;IL3_11-12meziharm.;IL3_12-13meziharm.;IL3_13-14meziharm.;IL3_14-15meziharm.;IL3_15-16meziharm.;IL3_16-17meziharm.;IL3_17-18meziharm.;IL3_18-19meziharm.;IL3_19-20meziharm.;IL3_20-21meziharm.;IL3_21-22meziharm.;IL3_22-23meziharm.;IL3_23-24meziharm.;IL3_24-25meziharm.;IL3_25-26meziharm.;IL3_26-27meziharm.;IL3_27-28meziharm.;IL3_28-29meziharm.;IL3_29-30meziharm.;IL3_30-31meziharm.;IL3_31-32meziharm.;IL3_32-33meziharm.;IL3_33-34meziharm.;IL3_34-35meziharm.;IL3_35-36meziharm.;IL3_36-37meziharm.;IL3_37-38meziharm.;IL3_38-39meziharm.;IL3_39-40meziharm.;IL3_40-41meziharm.;IL3_41-42meziharm.;IL3_42-43meziharm.;IL3_43-44meziharm.;IL3_44-45meziharm.;IL3_45-46meziharm.;IL3_46-47meziharm.;IL3_47-48meziharm.;IL3_48-49meziharm.;IL3_49-50meziharm.;" +
                    "EP+L1;EP+L2;EP+L3;EP-L1;EP-L2;EP-L3;" +
                    "EQC/EP+L1;EQC/EP+L2;EQC/EP+L3;EQL/EP+L1;EQL/EP+L2;EQL/EP+L3;" +
                    "EQC/EP-L1;EQC/EP-L2;EQC/EP-L3;EQL/EP-L1;EQL/EP-L2;EQL/EP-L3;" +
                    nulyL2 );

                // tM and tE remember the row type the properties were last bound for, so SetProp
                // runs again only when the type changes.
                Type tM = null;
                Type tE = null;

                // statsN holds the statistics that are sorted and searched for output. statsP_M
                // holds voltage statistics used only as percentage references. statsP_N and
                // statsP_H are the subsets bound for the current row type, split by whether
                // min/max properties exist.
                List<StatsFloat> statsN = new List<StatsFloat>();
                List<StatsFloat> statsP_M = new List<StatsFloat>();

                List<StatsFloat> statsP_N = new List<StatsFloat>();
                List<StatsFloat> statsP_H = new List<StatsFloat>();

                List<StatsRes> stats = new List<StatsRes>();

                List<ElmerS> elmS = new List<ElmerS>();

                // faze and zdruz are the references for voltage harmonics: faze uses names ending
                // in 1 to 4, and zdruz names ending in 12, 23, 31 and 42. Both go to statsP_M, not
                // statsN, so they are fed and reset but never written as columns.
                List<StatsFloat> faze = AddStatsMMFaze( statsP_M, 4, "U", "U" );
                List<StatsFloat> zdruz = AddStatsMMZdruz( statsP_M, 4, "U", "U" );
                // Same primary U names as faze, but these separate instances carry the paired
                // names as alternatives and are the ones that get written out.
                AddStatsMM( statsN, 4, "U", "U" );

                statsN.Add( new StatsFloat( "f_avg_f_C", "f_min_f_C", "f_max_f_C", "f_f_C", null, null ) );
                statsN.Add( new StatsFloat( "Symmetrical Components_u2_C", "Symmetrical Components_u2_C" ) );

                AddStatsMM( statsN, 3, "Harmonics/THDU", "THDU" );
                AddStats( statsN, 3, "Flicker_Plt_Plt" );
                AddStats( statsN, 3, "Flicker_Pst_Pst" );

                // These current statistics also serve as the references for the current harmonics
                // through proudy[0..2].
                List<StatsFloat> proudy = AddStatsMM( statsN, 4, "I", "I" );
                AddStatsMM3P( statsN, 3, "P", "P" );
                AddStatsMM3P( statsN, 3, "Q", "Q" );
                AddStatsMM( statsN, 3, "Harmonics/THDI", "THDI" );

                // Voltage harmonics 1 to 50 and interharmonics 1 to 125 use faze as the reference
                // for primary names and zdruz for alternative names; the current harmonics have no
                // alternative.
                AddStatsHarm( statsN, 1, 50, "Harmonics/Uh_U1_h,", faze[0], "Harmonics/Uh_U12_h,", zdruz[0] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Uh_U2_h,", faze[1], "Harmonics/Uh_U23_h,", zdruz[1] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Uh_U3_h,", faze[2], "Harmonics/Uh_U31_h,", zdruz[2] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Ih_I1_h,", proudy[0] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Ih_I2_h,", proudy[1] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Ih_I3_h,", proudy[2] );

                AddStatsHarm( statsN, 1, 125, "Harmonics/Uih_U1_ih,", faze[0], "Harmonics/Uih_U12_ih,", zdruz[0] );
                AddStatsHarm( statsN, 1, 125, "Harmonics/Uih_U2_ih,", faze[1], "Harmonics/Uih_U23_ih,", zdruz[1] );
                AddStatsHarm( statsN, 1, 125, "Harmonics/Uih_U3_ih,", faze[2], "Harmonics/Uih_U31_ih,", zdruz[2] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Iih_I1_ih,", proudy[0] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Iih_I2_ih,", proudy[1] );
                AddStatsHarm( statsN, 1, 50, "Harmonics/Iih_I3_ih,", proudy[2] );

                statsN.Add( new StatsFlag( "Status_Flags" ) );

                // Must come before the AddToRes calls, which find statistics by binary search on
                // the average name.
                statsN.Sort( QuaneNo.StatsFloat.Comparer );

                // Output columns in header order. Names that are never added to statsN, such as
                // the HDO and SS columns below, resolve to a null statistic and always produce
                // empty cells.
                AddToRes( statsN, stats, "U_avg_U", MM.AVG, 4 );
                // Frequency gives three columns, average, min and max, matching F;FMIN;FMAX.
                AddToResAMM( statsN, stats, "f_avg_f_C" );
                AddToRes( statsN, stats, "Symmetrical Components_u2_C", MM.AVG );
                AddToRes( statsN, stats, "Harmonics/THDU_avg_THDU", MM.AVG, 3 );
                AddToRes( statsN, stats, "Flicker_Plt_Plt", MM.AVG, 3 );
                AddToRes( statsN, stats, "Flicker_Pst_Pst", MM.AVG, 3 );
                AddToRes( statsN, stats, "I_avg_I", MM.AVG, 4 );
                AddToRes( statsN, stats, "P_avg_P", MM.AVG, 3 );
                AddToRes( statsN, stats, "Q_avg_Q", MM.AVG, 3 );
                AddToRes( statsN, stats, "Harmonics/THDI_avg_THDI", MM.AVG, 3 );
                // Min/max columns are listed as max then min for each phase, matching
                // UL1max;UL1min in the header.
                AddToResMM( statsN, stats, "U_avg_U", 3 );
                AddToResMM( statsN, stats, "I_avg_I", 3 );
                AddToResMM( statsN, stats, "P_avg_P", 3 );
                AddToResMM( statsN, stats, "Q_avg_Q", 3 );
                AddToRes( statsN, stats, "HDO3SEC", MM.AVG );
                AddToRes( statsN, stats, "HDOL1", MM.AVG );
                AddToRes( statsN, stats, "HDOL2", MM.AVG );
                AddToRes( statsN, stats, "HDOL3", MM.AVG );
                AddToRes( statsN, stats, "HDOmaxL1", MM.AVG );
                AddToRes( statsN, stats, "HDOmaxL2", MM.AVG );
                AddToRes( statsN, stats, "HDOmaxL3", MM.AVG );
                AddToRes( statsN, stats, "HDOL13SEC", MM.AVG );
                AddToRes( statsN, stats, "HDOL23SEC", MM.AVG );
                AddToRes( statsN, stats, "HDOL33SEC", MM.AVG );
                AddToRes( statsN, stats, "UL1SS", MM.AVG );
                AddToRes( statsN, stats, "UL2SS", MM.AVG );
                AddToRes( statsN, stats, "UL3SS", MM.AVG );
                AddToRes( statsN, stats, "Status_Flags", MM.AVG );
                AddToRes( statsN, stats, "Harmonics/Uh_U1_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Uh_U2_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Uh_U3_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Ih_I1_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Ih_I2_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Ih_I3_h,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Uih_U1_ih,", MM.AVG, 125 );
                AddToRes( statsN, stats, "Harmonics/Uih_U2_ih,", MM.AVG, 125 );
                AddToRes( statsN, stats, "Harmonics/Uih_U3_ih,", MM.AVG, 125 );
                AddToRes( statsN, stats, "Harmonics/Iih_I1_ih,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Iih_I2_ih,", MM.AVG, 50 );
                AddToRes( statsN, stats, "Harmonics/Iih_I3_ih,", MM.AVG, 50 );



                // Per-phase energy columns. When a row type lacks the per-phase property, each of
                // the three phase columns shows the three-phase total divided by 3.
                elmS.Add( new ElmerS( "Phase 1_EP1+_C", 1, "3EP+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EP2+_C", 1, "3EP+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EP3+_C", 1, "3EP+_C", 3 ) );

                elmS.Add( new ElmerS( "Phase 1_EP1-_C", 1, "3EP-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EP2-_C", 1, "3EP-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EP3-_C", 1, "3EP-_C", 3 ) );


                elmS.Add( new ElmerS( "Phase 1_EQC1+_C", 1, "3EQC+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EQC2+_C", 1, "3EQC+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EQC3+_C", 1, "3EQC+_C", 3 ) );

                elmS.Add( new ElmerS( "Phase 1_EQL1+_C", 1, "3EQL+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EQL2+_C", 1, "3EQL+_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EQL3+_C", 1, "3EQL+_C", 3 ) );


                elmS.Add( new ElmerS( "Phase 1_EQC1-_C", 1, "3EQC-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EQC2-_C", 1, "3EQC-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EQC3-_C", 1, "3EQC-_C", 3 ) );

                elmS.Add( new ElmerS( "Phase 1_EQL1-_C", 1, "3EQL-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 2_EQL2-_C", 1, "3EQL-_C", 3 ) );
                elmS.Add( new ElmerS( "Phase 3_EQL3-_C", 1, "3EQL-_C", 3 ) );


                // Only the first two archives are merged by time here; the third is written after
                // the loop.
                var kn_it = known_rowsM == null ? null : known_rowsM.GetEnumerator();
                var kn_ie = known_rowsH == null ? null : known_rowsH.GetEnumerator();

                bool bn = false;
                bool be = false;
                UniArchiveBase _it = null;
                UniArchiveBase _ie = null;
                if( kn_it != null )
                {
                    bn = kn_it.MoveNext();
                    _it = kn_it.Current as UniArchiveBase;
                }
                if( kn_ie != null )
                {
                    be = kn_ie.MoveNext();
                    _ie = kn_ie.Current as UniArchiveBase;
                }
                // A missing or exhausted stream gets DateTime.MaxValue, so Math.Min below always
                // picks the stream that still has rows.
                DateTime uar_rowN = bn ? _it.Time : DateTime.MaxValue;
                DateTime uar_rowE = be ? _ie.Time : DateTime.MaxValue;

                // lastN and lastE carry over from one interval to the next, so an interval with no
                // new row of one archive repeats that archive's previous time or energy values.
                UniArchiveBase lastN = null;
                UniArchiveBase lastE = null;
                DateTime lastTime1 = DateTime.MinValue;
                DateTime tk = DateTime.MinValue;

                Status_Progress = 0;

                if( bn )
                {
                    Status_Progress++;
                }
                if( be )
                {
                    Status_Progress++;
                }

                // 6000000000 ticks are 10 minutes and 2000000 ticks are 0.2 seconds, so this gives
                // the first boundary of the form k*10min + 0.2s strictly after the earliest head
                // row. A row at 10:03:00 gives 10:10:00.2, and a row at exactly 10:10:00.2 gives
                // 10:20:00.2. The bn || be guard keeps DateTime.MaxValue out of the calculation.
                DateTime tFirst = bn || be ? new DateTime( ( Math.Min( uar_rowN.Ticks, uar_rowE.Ticks ) + 5998000000 ) / 6000000000 * 6000000000 + 2000000 ) : DateTime.MinValue;
                DateTime ProgressTime = DateTime.Now;

                // Each pass writes one line and consumes every row of both archives that lies
                // before the boundary tk.
                while( bn || be )
                {
                    tk = new DateTime( ( Math.Min( uar_rowN.Ticks, uar_rowE.Ticks ) + 5998000000 ) / 6000000000 * 6000000000 + 2000000 );

                    // Rows of the first archive feed the statistics.
                    while( uar_rowN < tk )
                    {
                        Type uar_rowType = _it.GetType();
                        // On a new row type every statistic is rebound and regrouped. A statistic
                        // whose properties are missing for that type is left out of both lists,
                        // and its columns stay empty.
                        if( uar_rowType != tM )
                        {
                            tM = uar_rowType;
                            statsP_N.Clear();
                            statsP_H.Clear();
                            foreach( StatsFloat st in statsN )
                            {
                                if( st.SetProp( uar_rowType ) )
                                {
                                    if( st.haveMM )
                                    {
                                        statsP_H.Add( st );
                                    }
                                    else
                                    {
                                        statsP_N.Add( st );
                                    }
                                }
                            }
                            foreach( StatsFloat st in statsP_M )
                            {
                                if( st.SetProp( uar_rowType ) )
                                {
                                    if( st.haveMM )
                                    {
                                        statsP_H.Add( st );
                                    }
                                    else
                                    {
                                        statsP_N.Add( st );
                                    }
                                }
                            }
                        }

                        foreach( StatsFloat s in statsP_N )
                        {
                            s.Add( _it );
                        }
                        foreach( StatsFloat s in statsP_H )
                        {
                            s.AddMM( _it );
                        }
                        lastN = _it;
                        // When this stream ends, its time becomes MaxValue, which ends this inner
                        // loop and removes the stream from the boundary calculation.
                        bn = kn_it.MoveNext();
                        if( bn )
                        {
                            Status_Progress++;
                            _it = kn_it.Current as UniArchiveBase;
                            uar_rowN = _it.Time;
                        }
                        else
                        {
                            uar_rowN = DateTime.MaxValue;
                        }
                    }
                    // Rows of the second archive are only stepped over; the last one before tk is
                    // kept for the energy columns.
                    while( uar_rowE < tk )
                    {
                        lastE = _ie;
                        be = kn_ie.MoveNext();
                        if( be )
                        {
                            Status_Progress++;
                            _ie = kn_ie.Current as UniArchiveBase;
                            uar_rowE = _ie.Time;
                        }
                        else
                        {
                            uar_rowE = DateTime.MaxValue;
                        }
                    }
                    // The line is stamped with the later of the two last-consumed row times,
                    // converted to local time, not with tk.
                    if( lastN != null )
                    {
                        lastTime1 = lastN.Time;
                    }
                    if( lastE != null && lastE.Time > lastTime1 )
                    {
                        lastTime1 = lastE.Time;
                    }
                    sw.Write( lastTime1.ToLocalTime().ToString( "dd.MM.yyyy" ) + ";" + lastTime1.ToLocalTime().ToString( "HH:mm:ss" ) + ";" );

                    foreach( StatsRes s in stats )
                    {
                        sw.Write( s.ToString() + ";" );
                    }

                    // Energy properties are rebound when the second archive's row type changes.
                    // Until a first such row arrives, lastE is null and the energy cells stay
                    // empty.
                    if( lastE != null )
                    {
                        Type uar_rowType = lastE.GetType();
                        if( uar_rowType != tE )
                        {
                            foreach( ElmerS s in elmS )
                            {
                                s.SetProp( uar_rowType );
                            }
                            tE = uar_rowType;
                        }
                    }
                    foreach( ElmerS s in elmS )
                    {
                        sw.Write( s.GetResult( lastE ) + ";" );
                    }


                    sw.WriteLine( nulyL2 );
                    // This clears the accumulation, the harmonic references included, so that each
                    // line holds a single interval.
                    foreach( StatsFloat s in statsN.Concat( statsP_M ) )
                    {
                        s.Reset();
                    }

                    // During the loop, progress is pushed to the manager at most every 200 ms; one
                    // more report follows after the loop.
                    progressSummary.OperationsCompleted = (int)Status_Progress;
                    if( OM != null )
                    {
                        if( ( DateTime.Now - ProgressTime ).TotalMilliseconds > 200 )
                        {
                            OM.ReportProgress( progressSummary, null );
                            ProgressTime = DateTime.Now;
                        }
                    }
                }
                if( OM != null )
                {
                    OM.ReportProgress( progressSummary, null );
                }

                // The last boundary reached. It stays DateTime.MinValue when no row was read, and
                // both the header and the return value treat that as no data.
                DateTime tk2 = tk;

                Type ef = null;
                PropertyDescEx maxEv = null;
                PropertyDescEx dateEv = null;

                // Writes one line per row of the third archive in collection order: 8 columns
                // followed by 992 padding separators.
                if( known_rowsE != null )
                {
                    sw.WriteLine();
                    sw.WriteLine();
                    sw.WriteLine( "[UDALOSTI]" + nulyL );
                    nuly = new String( ';', maxColumn - 8 );
                    sw.WriteLine( "Datum_pocatek; cas_pocatek; cas_pocatek_msec; doba_trvani_sec; minmax; L1; L2; L3;" + nuly );
                    foreach( UniArchiveBase eb in known_rowsE )
                    {
                        // Properties are looked up only when the row type changes.
                        if( eb.GetType() != ef )
                        {
                            maxEv = PropertyDescEx.GetByName2( "Max_C", eb.GetType() );
                            dateEv = PropertyDescEx.GetByName2( "Time_Start Time_C", eb.GetType() );
                            PropertyDescEx.GetByName2( "Phase_C", eb.GetType() );
                            ef = eb.GetType();
                        }
                        if( dateEv != null )
                        {
                            DateTime bd = (DateTime)dateEv.GetValue( eb );
                            // Writes the start date, the time, the millisecond part and the
                            // duration: TimeLocal minus the start time in seconds, with three
                            // decimals.
                            sw.Write( bd.ToString( "dd.MM.yyyy" ) + ";" + bd.ToString( "HH:mm:ss" ) + ";" + bd.ToString( "fff" ) + ";" + ( ( eb.TimeLocal - bd ).TotalSeconds ).ToString( "0.000" ) + ";" );
                        }
                        else
                        {
                            sw.Write( ";;;;" );
                        }
                        if( maxEv != null )
                        {
                            float maxVal = (float)maxEv.GetValue( eb );
                            sw.Write( KMBConvert.DoubleToString( maxVal, Cislic ) + ";" );
                        }
                        else
                        {
                            sw.Write( ";" );
                        }
                        // The three phase columns are always written as -1.
                        sw.Write( "-1;-1;-1;" );
                        sw.WriteLine( nuly );
                    }
                    // The event rows are counted as completed in one step after all of them are
                    // written.
                    Status_Progress += (uint)known_rowsE.Count;
                    progressSummary.OperationsCompleted = (int)Status_Progress;
                    if( OM != null )
                    {
                        OM.ReportProgress( progressSummary, null );
                    }
                }
                // Goes back to the recorded offsets and overwrites the two placeholders. Flushing
                // before each Position change keeps buffered text from landing at the wrong
                // offset.
                sw.Flush();
                sw.BaseStream.Position = pozDatumStartu;
                sw.Write( tFirst == DateTime.MinValue ? "N/A                " : tFirst.ToLocalTime().ToString( "dd.MM.yyyy HH:mm:ss" ) );
                sw.Flush();
                sw.BaseStream.Position = pozDatumKonce;
                sw.Write( tk2 == DateTime.MinValue ? "N/A                " : tk2.ToLocalTime().ToString( "dd.MM.yyyy HH:mm:ss" ) );
                sw.Flush();
                sw.Close();
                sw.Dispose();

                // tFirst is the end boundary of the first interval, not the time of the first row.
                return tFirst == DateTime.MinValue ? null : new DateRange( tFirst, tk2 );
            }
            catch( Exception e )
            {
                throw e;
            }
            finally
            {
                // The row collections are disposed and the culture is restored whether or not the
                // export succeeded.
                if( known_rowsM != null )
                {
                    known_rowsM.Dispose();
                }
                if( known_rowsH != null )
                {
                    known_rowsH.Dispose();
                }
                if( known_rowsE != null )
                {
                    known_rowsE.Dispose();
                }

                Thread.CurrentThread.CurrentCulture = this.lastCI;

                // Only a session created by this call is committed and disposed here.
                if( session == null && sn != null )
                {
                    if( transactionStarted )
                    {
                        ds.DataStore.CommitTransactionG( sn as DevExpress.Xpo.Session );
                        transactionStarted = false;
                    }

                    sn.Dispose();
                }

            }
        }

        /// <summary>
        /// Builds cnt statistics whose average, min and max names end in 1..cnt, with no
        /// alternative set. They are added to stats and also returned in order for use as harmonic
        /// references.
        /// </summary>
        private List<StatsFloat> AddStatsMMFaze( List<StatsFloat> stats, int cnt, String n1, String n2 )
        {
            var sts = new List<StatsFloat>();

            for( int i = 1; i <= cnt; i++ )
            {
                var p = n2 + i + "_C";
                var s = new StatsFloat( n1 + "_avg_" + p, n1 + "_min_" + p, n1 + "_max_" + p, null, null, null );
                stats.Add( s );
                sts.Add( s );
            }
            return sts;
        }
        /// <summary>
        /// Same as AddStatsMMFaze but with the suffix i followed by (i % 3) + 1: 1 gives 12, 2
        /// gives 23, 3 gives 31 and 4 gives 42.
        /// </summary>
        private List<StatsFloat> AddStatsMMZdruz( List<StatsFloat> stats, int cnt, String n1, String n2 )
        {
            var sts = new List<StatsFloat>();

            for( int i = 1; i <= cnt; i++ )
            {
                var p = n2 + i + ( ( i % 3 ) + 1 ) + "_C";
                var s = new StatsFloat( n1 + "_avg_" + p, n1 + "_min_" + p, n1 + "_max_" + p, null, null, null );
                stats.Add( s );
                sts.Add( s );
            }
            return sts;
        }

        /// <summary>
        /// Primary names end in i and alternative names in the paired suffix used by
        /// AddStatsMMZdruz. Both sets carry min and max names and use a scale of 1.
        /// </summary>
        private List<StatsFloat> AddStatsMM( List<StatsFloat> stats, int cnt, String n1, String n2 )
        {
            var sts = new List<StatsFloat>();

            for( int i = 1; i <= cnt; i++ )
            {
                var p2 = n2 + i + ( ( i % 3 ) + 1 ) + "_C";
                var p1 = n2 + i + "_C";
                var s = new StatsFloat( n1 + "_avg_" + p1, n1 + "_min_" + p1, n1 + "_max_" + p1, n1 + "_avg_" + p2, n1 + "_min_" + p2, n1 + "_max_" + p2 );
                stats.Add( s );
                sts.Add( s );
            }
            return sts;
        }

        /// <summary>
        /// The alternative set is one three-phase total, the same for every i, scaled by 1/3. Each
        /// phase column therefore shows a third of the total when per-phase values are absent.
        /// </summary>
        private List<StatsFloat> AddStatsMM3P( List<StatsFloat> stats, int cnt, String n1, String n2 )
        {
            var sts = new List<StatsFloat>();

            for( int i = 1; i <= cnt; i++ )
            {
                var p1 = n2 + i + "_C";
                var s = new StatsFloat( n1 + "_avg_" + p1, n1 + "_min_" + p1, n1 + "_max_" + p1, 1.0f, n1 + "_avg_3" + n2 + "_C", n1 + "_min_3" + n2 + "_C", n1 + "_max_3" + n2 + "_C", 1.0f / 3.0f );
                stats.Add( s );
                sts.Add( s );
            }
            return sts;
        }

        /// <summary>
        /// Average-only statistics named n + i + '_C', with the paired suffix as the alternative
        /// name.
        /// </summary>
        private void AddStats( List<StatsFloat> stats, int cnt, String n )
        {
            for( int i = 1; i <= cnt; i++ )
            {
                stats.Add( new QuaneNo.StatsFloat( n + i + "_C", n + i + ((i%3)+1) + "_C" ) );
            }
        }

        /// <summary>
        /// Adds one StatsPerc per order from..to inclusive; the primary name is divided by s100 and
        /// the alternative name by s100A.
        /// </summary>
        private void AddStatsHarm( List<StatsFloat> stats, int from, int to, String n, StatsFloat s100, String alt, StatsFloat s100A )
        {
            for( int i = from; i <= to; i++ )
            {
                stats.Add( new QuaneNo.StatsPerc( n + i + "_C", s100, alt + i + "_C", s100A ) );
            }
        }
        /// <summary>
        /// Same as the overload above but with no alternative name, so s100 is always the
        /// reference.
        /// </summary>
        private void AddStatsHarm( List<StatsFloat> stats, int from, int to, String n, StatsFloat s100 )
        {
            for( int i = from; i <= to; i++ )
            {
                stats.Add( new QuaneNo.StatsPerc( n + i + "_C", s100 ) );
            }
        }

        /// <summary>
        /// Searches with a throwaway StatsFloat because the comparer only looks at nAvg; stats must
        /// already be sorted with that same comparer. A name that is not found still adds a column,
        /// holding a null statistic.
        /// </summary>
        private void AddToRes( List<StatsFloat> stats, List<StatsRes> res, String name, MM typ )
        {
            var x = stats.BinarySearch( new QuaneNo.StatsFloat( name, name ), QuaneNo.StatsFloat.Comparer );
            if( x >= 0 )
            {
                res.Add( new QuaneNo.StatsRes( stats[x], typ ) );
            }
            else
            {
                res.Add( new QuaneNo.StatsRes( null, typ ) );
            }
        }
        /// <summary>
        /// Appends i + '_C' for i = 1..cnt, so 'U_avg_U' with cnt 4 gives U_avg_U1_C up to
        /// U_avg_U4_C.
        /// </summary>
        private void AddToRes( List<StatsFloat> stats, List<StatsRes> res, String name, MM typ, int cnt )
        {
            for( int i = 1; i <= cnt; i++ )
            {
                AddToRes( stats, res, name + i + "_C", typ );
            }
        }
        private void AddToResMM( List<StatsFloat> stats, List<StatsRes> res, String name, int cnt )
        {
            for( int i = 1; i <= cnt; i++ )
            {
                AddToRes( stats, res, name + i + "_C", MM.MAX );
                AddToRes( stats, res, name + i + "_C", MM.MIN );
            }
        }
        /// <summary>
        /// Adds three columns from one statistic, in the order average, min, max.
        /// </summary>
        private void AddToResAMM( List<StatsFloat> stats, List<StatsRes> res, String name )
        {
            AddToRes( stats, res, name, MM.AVG );
            AddToRes( stats, res, name, MM.MIN );
            AddToRes( stats, res, name, MM.MAX );
        }
    }
}
