/*
 * Reads oscillogram rows from an archive and computes RMS, THD and selected harmonic values for
 * each chosen channel. The results go into a newly created archive under a new record. Do walks
 * every input row and splits each channel's sample array into blocks of one period, or half a
 * period. Samples go in through ChanelCalculator.AddValue, SumST closes each block, and Sum writes
 * one output row after a set number of blocks. CreateArchive must run before any samples are fed,
 * because its Set call sizes the FFT and buffers that AddValue and SumST use. All writes share one
 * transaction, which is committed at the end or rolled back when an exception is thrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Lib;
using KMB.Structures;
using KMB.Structures.SMP;
using KMB.Types;
using Meta.Numerics;
using Meta.Numerics.SignalProcessing;

namespace OscillogramCalculation.eplug
{
    /// <summary>
    /// Registration metadata: the plugin's description and menu caption in several languages, its
    /// numeric id, and the archive row base type it accepts.
    /// </summary>
    [PluginDesc("Oscillogram Calculations", "Calculate quantities from oscilogram (U, I, THD, Harmonics....) and save to archive")]
    [PluginDesc("cs", "Oscilogram Výpočty", "Vypočítá veličiny z oscilogramu (U, I, THD, Harmonické....) a uloží je do archivu")]
    [PluginMenu("Oscillogram Calculations")]
    [PluginMenu("cs", "Oscilogram Výpočty")]
    [PluginMenu("de", "Oszillogramm-Berechnung")]
    [PluginID(1281)]
    [PluginTypeSupport(typeof(UniArchiveBase), 11)]
    public class OscillogramCalculation : IDataProcessing
    {
        /// <summary>
        /// Holds the per-channel state. It reads one float sample array per input row and builds
        /// squared sums for RMS and a complex buffer for the FFT within a block. Across blocks it
        /// keeps minimum, maximum and sum until Sum writes them into an output row and resets them.
        /// The flags passed to the constructor decide which outputs exist.
        /// </summary>
        public class ChanelCalculator
        {
            /// <summary>
            /// Degrees per radian, used to turn the Atan2 phase of a harmonic into degrees.
            /// </summary>
            const float C180Pi = 57.29578f;
            /// <summary>
            /// Combined with 1/spp in lensqrt to turn an unnormalized FFT magnitude into an RMS
            /// value. A sine of amplitude A gives |X| = A*spp/2, and multiplying by sqrt2/spp
            /// leaves A/sqrt2. Example: spp 128 and A 10 give |X| 640, and 640*1.4142/128 = 7.07.
            /// </summary>
            const float sqrt2 = 1.4142135f;

            /// <summary>
            /// Sample array of the current input row for this channel; ReadData replaces it on
            /// every row.
            /// </summary>
            public float[] oscData;

            string chName;
            string Unit;
            string bName;
            int Phase;
            string ph;
            /// <summary>
            /// Accessor for this channel's sample array on the current input row type. It stays
            /// null when that type has no such member, and GetActive then leaves the channel out.
            /// </summary>
            public PropertyDescEx prop;

            /// <summary>
            /// PD* descriptors are registered into the output type and stay null when that output
            /// is off. The matching P* accessors are resolved on the generated type by SetProp.
            /// </summary>
            public PropDesc PDrmsAvg;
            public PropDesc PDrmsMin;
            public PropDesc PDrmsMax;
            public PropertyDescEx PrmsAvg;
            public PropertyDescEx PrmsMin;
            public PropertyDescEx PrmsMax;
            /// <summary>
            /// rmsSum is the sum of squares within the current block, and rmsSumHW is the sum of
            /// block RMS values within the current output row. Min and max start at the opposite
            /// extremes so the first block always replaces them.
            /// </summary>
            float rmsSum = 0;
            float rmsMin = float.MaxValue;
            float rmsMax = float.MinValue;
            float rmsSumHW = 0;
            bool rmsMinE;
            bool rmsMaxE;
            bool rmsAvgE;

            public PropDesc PDharmAmp;
            public PropDesc PDharmAng;
            public PropDesc PDharmMin;
            public PropDesc PDharmMax;
            public PropDesc PDTHD;
            public PropDesc PDTHDMin;
            public PropDesc PDTHDMax;
            public PropertyDescEx PTHD;
            public PropertyDescEx PTHDMin;
            public PropertyDescEx PTHDMax;
            /// <summary>
            /// The array-valued harmonic outputs are public fields of the generated type and are
            /// written as packed byte arrays.
            /// </summary>
            public FieldInfo PharmAmp;
            public FieldInfo PharmAng;
            public FieldInfo PharmMin;
            public FieldInfo PharmMax;
            /// <summary>
            /// harmCnt, lensqrt, FT, data, harms and cntHarms are all set by Set from the block
            /// length. harmsO keeps the requested harmonic orders unfiltered.
            /// </summary>
            int harmCnt;
            float lensqrt;
            FourierTransformer FT;
            Complex[] data;
            int[] harmsO;
            int[] harms;
            int cntHarms;
            bool harmMinMaxE;
            bool harmMinE;
            bool harmMaxE;
            bool harmAvgE;
            bool harmAngE;
            bool thdAvgE;
            bool thdMinE;
            bool thdMaxE;
            bool thdE;
            /// <summary>
            /// harmMin and harmMax hold squared magnitudes until Sum takes roots. harmSum adds the
            /// complex bins, so the average is a vector average that keeps phase.
            /// </summary>
            Complex[] harmSum = null;
            float[] harmMin = null;
            float[] harmMax = null;
            float thdSum = 0;
            float thdMin = float.MaxValue;
            float thdMax = float.MinValue;
            bool harmE = false;

            /// <summary>
            /// ph is the one-based phase used in output names; phase 0 gives "1". harmE is true
            /// when any THD or harmonic output is requested, and only then is an FFT run.
            /// </summary>
            public ChanelCalculator(string chName, string bName, int phase, string Unit,
                                    bool rmsAvg, bool rmsMin, bool rmsMax,
                                    bool thdAvg, bool thdMin, bool thdMax,
                                    bool harmAvg, bool harmMin, bool harmMax, bool harmAng, int[] harms)
            {
                this.Unit = Unit;
                this.bName = bName;
                this.chName = chName;
                Phase = phase;
                ph = (phase + 1).ToString();
                rmsAvgE = rmsAvg;
                rmsMinE = rmsMin;
                rmsMaxE = rmsMax;
                thdAvgE = thdAvg;
                thdMinE = thdMin;
                thdMaxE = thdMax;
                thdE = thdAvg || thdMin || thdMax;
                harmAvgE = harmAvg;
                harmMinE = harmMin;
                harmMaxE = harmMax;
                harmMinMaxE = harmMin || harmMax;
                harmAngE = harmAng;
                harmE = thdE || harmMinMaxE || harmAvgE || harmAngE;
                harmsO = harms;
            }

            /// <summary>
            /// True when at least one output is requested for this channel. harmE already includes
            /// the THD flags.
            /// </summary>
            public bool isAny
            {
                get { return (thdE || harmE || rmsAvgE || rmsMaxE || rmsMinE); }
            }

            /// <summary>
            /// Must be called whenever the input row type changes, before ReadData, so that prop
            /// matches the row's type.
            /// </summary>
            public void SetByType(Type t)
            {
                prop = PropertyDescEx.GetByName2(chName, t);
            }

            /// <summary>
            /// The cast yields null when the member is not a float array.
            /// </summary>
            public void ReadData(UniArchiveBase row)
            {
                oscData = prop.GetValue(row) as float[];
            }

            /// <summary>
            /// index selects the sample in the row, and cntS is the sample's position inside the
            /// current block. The complex buffer is written only when harmE is set, and it must
            /// hold at least cntS+1 entries, as sized by Set.
            /// </summary>
            public void AddValue(int index, int cntS)
            {
                float val = oscData[index];
                rmsSum += val * val;
                if (harmE)
                    data[cntS] = new Complex(val, 0);
            }

            /// <summary>
            /// Closes one block. RMS is the square root of the mean square: samples 1,-1,1,-1 give
            /// sum 4, 4/4 = 1, and RMS 1. Then the block is transformed when harmonic or THD
            /// outputs are on.
            /// </summary>
            public void SumST(int cntS)
            {
                float rms = (float)Math.Sqrt(rmsSum / cntS);
                rmsSum = 0;
                rmsSumHW += rms;
                if (rms > rmsMax) rmsMax = rms;
                if (rms < rmsMin) rmsMin = rms;
                if (harmE)
                {
                    // Transforms the whole buffer, so FT's length must equal the block length. Do
                    // passes the same cntT to Set and uses it as the block size.
                    Complex[] fa = FT.Transform(data);
                    if (thdE)
                    {
                        Complex res;
                        float hthd = 0;
                        // THD is the root of the summed squared magnitudes of bins 2 to harmCnt-1,
                        // divided by bin 1's magnitude, times 100. The scale factors cancel, so
                        // lensqrt is not applied. Example: bin 1 magnitude 100 and higher bins
                        // squared sum 25 give 5/100*100 = 5%.
                        for (int i = 2; i < harmCnt; i++)
                        {
                            res = fa[i];
                            hthd += (float)(res.Im * res.Im + res.Re * res.Re);
                        }
                        hthd = (float)Math.Sqrt(hthd) / (float)Math.Sqrt(fa[1].Im * fa[1].Im + fa[1].Re * fa[1].Re) * 100;
                        thdSum += hthd;
                        if (hthd > thdMax) thdMax = hthd;
                        if (hthd < thdMin) thdMin = hthd;
                    }
                    // For each kept harmonic order, adds the complex bin to harmSum and tracks the
                    // min and max of its squared magnitude; the square root waits until Sum.
                    // Without min/max outputs only the sum is kept.
                    if (harmMinMaxE)
                    {
                        Complex res;
                        double w;
                        for (int i = 0; i < cntHarms; i++)
                        {
                            res = fa[harms[i]];
                            harmSum[i] += res;
                            w = (res.Im * res.Im + res.Re * res.Re);
                            if (w > harmMax[i]) harmMax[i] = (float)w;
                            if (w < harmMin[i]) harmMin[i] = (float)w;
                        }
                    }
                    else
                        for (int i = 0; i < cntHarms; i++) harmSum[i] += fa[harms[i]];
                }
            }

            /// <summary>
            /// Packs each float into four bytes through ByteArray.append_float, so the result
            /// length is 4 times the input length.
            /// </summary>
            byte[] ToBA(float[] data)
            {
                int l = data.Length;
                ByteArray ba = new ByteArray(l * 4);
                for (int i = 0; i < l; i++)
                    ba.append_float(data[i]);
                return ba.bytes;
            }

            /// <summary>
            /// Closes the row's last block via SumST, then writes the results. cntP is the number
            /// of blocks in the row, so the RMS average is the mean of block RMS values. Every
            /// written accumulator is reset to its start value for the next row.
            /// </summary>
            public void Sum(UniArchiveBase row, int cntS, int cntP)
            {
                SumST(cntS);
                if (PrmsAvg != null) PrmsAvg.SetValue(row, rmsSumHW / cntP);
                if (PrmsMin != null) PrmsMin.SetValue(row, rmsMin);
                if (PrmsMax != null) PrmsMax.SetValue(row, rmsMax);
                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;
                if (harmE)
                {
                    Complex res;

                    // Converts only the enabled min/max arrays from squared FFT magnitude to RMS
                    // with sqrt*lensqrt, stores them, then resets them to the extremes.
                    if (harmMinE)
                    {
                        if (harmMaxE)
                        {
                            for (int i = 0; i < cntHarms; i++)
                            {
                                harmMin[i] = (float)Math.Sqrt(harmMin[i]) * lensqrt;
                                harmMax[i] = (float)Math.Sqrt(harmMax[i]) * lensqrt;
                            }
                            PharmMin.SetValue(row, ToBA(harmMin));
                            PharmMax.SetValue(row, ToBA(harmMax));
                            for (int i = 0; i < cntHarms; i++)
                            {
                                harmMin[i] = float.MaxValue;
                                harmMax[i] = float.MinValue;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < cntHarms; i++)
                            {
                                harmMin[i] = (float)Math.Sqrt(harmMin[i]) * lensqrt;
                            }
                            PharmMin.SetValue(row, ToBA(harmMin));
                            for (int i = 0; i < cntHarms; i++)
                            {
                                harmMin[i] = float.MaxValue;
                            }
                        }
                    }
                    else if (harmMaxE)
                    {
                        for (int i = 0; i < cntHarms; i++)
                        {
                            harmMax[i] = (float)Math.Sqrt(harmMax[i]) * lensqrt;
                        }
                        PharmMax.SetValue(row, ToBA(harmMax));
                        for (int i = 0; i < cntHarms; i++)
                        {
                            harmMax[i] = float.MinValue;
                        }
                    }
                    // The magnitude of the summed bins divided by the block count is the magnitude
                    // of the mean vector, and lensqrt scales it to RMS. Example: spp 128 gives
                    // lensqrt about 0.01105, and cntP 10 gives tlen about 0.001105.
                    float tlen = lensqrt / cntP;
                    if (harmAvgE)
                    {
                        float[] harmAmp = new float[cntHarms];
                        if (harmAngE)
                        {
                            float[] harmFi = new float[cntHarms];

                            for (int i = 0; i < cntHarms; i++)
                            {
                                res = harmSum[i];
                                harmAmp[i] = (float)Math.Sqrt(res.Im * res.Im + res.Re * res.Re) * tlen;
                                // Angle of the summed vector in degrees, within -180 to 180. Both
                                // branches reset harmSum for the next row.
                                harmFi[i] = (float)Math.Atan2(res.Im, res.Re) * C180Pi;
                                harmSum[i] = new Complex(0, 0);
                            }
                            PharmAng.SetValue(row, ToBA(harmFi));
                        }
                        else
                        {
                            for (int i = 0; i < cntHarms; i++)
                            {
                                res = harmSum[i];
                                harmAmp[i] = (float)Math.Sqrt(res.Im * res.Im + res.Re * res.Re) * tlen;
                                harmSum[i] = new Complex(0, 0);
                            }
                        }
                        PharmAmp.SetValue(row, ToBA(harmAmp));
                    }
                    else if (harmAngE)
                    {
                        float[] harmFi = new float[cntHarms];
                        for (int i = 0; i < cntHarms; i++)
                        {
                            res = harmSum[i];
                            harmFi[i] = (float)Math.Atan2(res.Im, res.Re) * C180Pi;
                            harmSum[i] = new Complex(0, 0);
                        }
                        PharmAng.SetValue(row, ToBA(harmFi));
                    }

                    // THD min and max come from block values; the average is the block THD sum
                    // divided by the block count. Each is reset after it is written.
                    if (thdMaxE)
                    {
                        PTHDMax.SetValue(row, thdMax);
                        thdMax = float.MinValue;
                    }
                    if (thdMinE)
                    {
                        PTHDMin.SetValue(row, thdMin);
                        thdMin = float.MaxValue;
                    }
                    if (thdAvgE)
                    {
                        PTHD.SetValue(row, thdSum / cntP);
                        thdSum = 0;
                    }
                }
            }

            /// <summary>
            /// Must run after the output type is generated. Scalar outputs are looked up as a
            /// property named PropName plus "_C", and array outputs as a public field named
            /// PropName.
            /// </summary>
            public void SetProp(Type t)
            {
                PrmsAvg = PDrmsAvg == null ? null : PropertyDescEx.GetByName2(PDrmsAvg.PropName + "_C", t);
                PrmsMin = PDrmsMin == null ? null : PropertyDescEx.GetByName2(PDrmsMin.PropName + "_C", t);
                PrmsMax = PDrmsMax == null ? null : PropertyDescEx.GetByName2(PDrmsMax.PropName + "_C", t);
                if (harmE)
                {
                    PharmAmp = PDharmAmp == null ? null : t.GetField(PDharmAmp.PropName);
                    PharmMin = PDharmMin == null ? null : t.GetField(PDharmMin.PropName);
                    PharmMax = PDharmMax == null ? null : t.GetField(PDharmMax.PropName);
                    PharmAng = PDharmAng == null ? null : t.GetField(PDharmAng.PropName);
                    PTHD = PDTHD == null ? null : PropertyDescEx.GetByName2(PDTHD.PropName + "_C", t);
                    PTHDMin = PDTHDMin == null ? null : PropertyDescEx.GetByName2(PDTHDMin.PropName + "_C", t);
                    PTHDMax = PDTHDMax == null ? null : PropertyDescEx.GetByName2(PDTHDMax.PropName + "_C", t);
                }
            }

            /// <summary>
            /// Resets all accumulators without resizing buffers. Do calls it after a time gap and
            /// also sets its own block counters to zero, so the next block fills the buffer from
            /// index 0 again.
            /// </summary>
            public void Clear()
            {
                rmsSum = 0;
                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;
                thdSum = 0;
                thdMin = float.MaxValue;
                thdMax = float.MinValue;
                if (harmE)
                    for (int i = 0; i < cntHarms; i++)
                    {
                        harmMax[i] = float.MinValue;
                        harmMin[i] = float.MaxValue;
                        harmSum[i] = new Complex(0, 0);
                    }
            }

            /// <summary>
            /// spp is the block length in samples. Example: spp 128 gives harmCnt 64 and keeps only
            /// orders below 64, so requested orders {1,3,5,70} become {1,3,5}. Arrays are allocated
            /// to that count, and min, max and sum start at their reset values.
            /// </summary>
            public void Set(int spp)
            {
                rmsSum = 0;
                rmsSumHW = 0;
                rmsMin = float.MaxValue;
                rmsMax = float.MinValue;
                thdSum = 0;
                thdMin = float.MaxValue;
                thdMax = float.MinValue;
                if (harmE)
                {
                    FT = new FourierTransformer(spp, FourierSign.Positive, FourierNormalization.None);
                    harmCnt = spp / 2;
                    lensqrt = sqrt2 / spp;
                    List<int> hl = new List<int>();
                    foreach (int n in harmsO)
                        if (n < harmCnt) hl.Add(n);
                    cntHarms = hl.Count;
                    harms = hl.ToArray();
                    data = new Complex[spp];
                    harmMax = new float[cntHarms];
                    harmMin = new float[cntHarms];
                    harmSum = new Complex[cntHarms];
                    for (int i = 0; i < cntHarms; i++)
                    {
                        harmMax[i] = float.MinValue;
                        harmMin[i] = float.MaxValue;
                        harmSum[i] = new Complex(0, 0);
                    }
                }
            }

            /// <summary>
            /// The AddPropDesc* methods append this channel's descriptors when the matching output
            /// is enabled. CreateArchive calls each of them over all channels in turn, which groups
            /// the output columns by quantity.
            /// </summary>
            public void AddPropDescRMSAvg(List<PropDesc> props)
            {
                PDrmsAvg = rmsAvgE ? GetPD(bName + ph, bName, "avg", Unit, props) : null;
            }

            public void AddPropDescRMSMin(List<PropDesc> props)
            {
                PDrmsMin = rmsMinE ? GetPD(bName + ph, bName, "min", Unit, props) : null;
            }

            public void AddPropDescRMSMax(List<PropDesc> props)
            {
                PDrmsMax = rmsMaxE ? GetPD(bName + ph, bName, "max", Unit, props) : null;
            }

            public void AddPropDescHarm(List<PropDesc> props)
            {
                if (harmE)
                {
                    // Uses harms as the array indexes, so Set must run before this; CreateArchive
                    // keeps that order.
                    PDharmAmp = harmAvgE ? GetPDH("h,", "Harmonics/" + bName + "h", bName + ph, Unit, harms, props) : null;
                    PDharmAng = harmAngE ? GetPDH("h,", "Harmonics/φ" + bName + "h", "φ" + bName + ph, "°", harms, props) : null;
                }
            }

            public void AddPropDescHarmMin(List<PropDesc> props)
            {
                if (harmE)
                {
                    PDharmMin = harmMinE ? GetPDH("h,", "Harmonics/" + bName + "h/min", bName + ph, Unit, harms, props) : null;
                }
            }

            public void AddPropDescHarmMax(List<PropDesc> props)
            {
                if (harmE)
                {
                    PDharmMax = harmMaxE ? GetPDH("h,", "Harmonics/" + bName + "h/max", bName + ph, Unit, harms, props) : null;
                }
            }

            public void AddPropDescTHDAvg(List<PropDesc> props)
            {
                if (harmE)
                {
                    PDTHD = thdAvgE ? GetPD("THD" + bName + ph, "THD" + bName, "avg", "%", props) : null;
                }
            }

            public void AddPropDescTHDMin(List<PropDesc> props)
            {
                if (harmE)
                {
                    PDTHDMin = thdMinE ? GetPD("THD" + bName + ph, "THD" + bName, "min", "%", props) : null;
                }
            }

            public void AddPropDescTHDMax(List<PropDesc> props)
            {
                if (harmE)
                {
                    PDTHDMax = thdMaxE ? GetPD("THD" + bName + ph, "THD" + bName, "max", "%", props) : null;
                }
            }

            /// <summary>
            /// Keeps only the channels whose sample member was found on the current row type by
            /// SetByType.
            /// </summary>
            public static ChanelCalculator[] GetActive(ChanelCalculator[] chanels)
            {
                List<ChanelCalculator> lcc = new List<ChanelCalculator>();
                foreach (ChanelCalculator cc in chanels)
                {
                    if (cc.prop != null)
                        lcc.Add(cc);
                }
                return lcc.ToArray();
            }

            /// <summary>
            /// Builds the column name from Group, SubGroup and Name joined with underscores,
            /// skipping empty parts. Example: Name "U1", Group "U", SubGroup "avg" give "U_avg_U1".
            /// A float column is registered in props and returned.
            /// </summary>
            PropDesc GetPD(string Name, string Group, string SubGroup, string Unit, List<PropDesc> props)
            {
                string gName = null;
                if (!string.IsNullOrEmpty(Group))
                    gName += Group + "_";
                if (!string.IsNullOrEmpty(SubGroup))
                    gName += SubGroup + "_";
                gName += Name;
                UniPropDesc pd = new UniPropDesc(typeof(float), gName, Name, Unit, Group, SubGroup, 1);
                props.Add(pd);
                return pd;
            }

            /// <summary>
            /// Same naming as GetPD, but for a float[] column whose ArrayIndexes are the harmonic
            /// orders and whose len is their count. Example: Group "Harmonics/Uh" and SubGroup "U1"
            /// give "Harmonics/Uh_U1_h,".
            /// </summary>
            PropDesc GetPDH(string Name, string Group, string SubGroup, string Unit, int[] harms, List<PropDesc> props)
            {
                string gName = null;
                if (!string.IsNullOrEmpty(Group))
                    gName += Group + "_";
                if (!string.IsNullOrEmpty(SubGroup))
                    gName += SubGroup + "_";
                gName += Name;

                UniPropDesc pd = new UniPropDesc(typeof(float[]), gName, Name, Unit, Group, SubGroup, 1)
                                 {
                                     ArrayIndexes = harms,
                                     len = (ushort)(harms.Length)
                                 };
                props.Add(pd);
                return pd;
            }
        }

        /// <summary>
        /// Do reads its settings back from the form returned here.
        /// </summary>
        public Form CreateSetting(List<SmpMeasNameDB> records, DateRange selRange, List<ArchDescriptionDB> archs, IDataSource ds)
        {
            return new SettingForm(records, selRange, archs, ds);
        }

        /// <summary>
        /// Runs the whole calculation. Per source record it creates a target record, and it starts
        /// a new output archive whenever samples per period changes. Rows are then streamed through
        /// the channel calculators and the results appended.
        /// </summary>
        public void Do(Form settingFrm, IOperationManager opManager)
        {
            RowCollection[] rowsCollections = null;
            UniAppender rowAppender = null;
            IDataSource ds = null;
            Session ses = null;
            bool transaction = false;
            try
            {
                SettingForm sf = settingFrm as SettingForm;
                SettingForm.Setting setting = sf.setting;
                ArchDescriptionDB arch = setting.arch;
                ds = setting.ds;
                DateRange range = setting.range;

                // Falls back to the default XPO session when the data source returns none.
                ses = ds.NewSession() as Session;
                if (ses == null) ses = Session.DefaultSession;

                List<SmpMeasNameDB> recs = setting.recs;
                ChanelCalculator[] chanels = setting.Chanels.ToArray();

                // Returns before opening a transaction when no channel is selected.
                if (chanels.Length == 0) return;

                ds.DataStore.BeginTransactionG(ses);
                transaction = true;

                int cntR = recs.Count;
                int interval = setting.Interval;

                DownloadProgressSummary progressRows = new DownloadProgressSummary(0, (DownloadManager)null);

                // Loads every row collection first so the total row count is known for progress
                // reporting.
                rowsCollections = new RowCollection[cntR];
                for (int i = 0; i < cntR; i++)
                {
                    rowsCollections[i] = ds.GetRows(recs[i], arch, range, ses, 0, false);
                    progressRows.OperationCount += (uint)rowsCollections[i].Count;
                    opManager.ReportProgress(progressRows, null);
                }

                SmpMeasNameDB rec;
                RowCollection rows;
                Type rowsTyp, appenderTyp = null;
                PropertyDescEx PETskip = null, PESperPeriod = null, PESampleRate = null;
                ChanelCalculator[] ccorg = null;

                ushort skip;
                ushort sper;
                ushort sperOld = 0;
                int cnt10ms = 0, cnt = 0;
                int lenArr = 0;
                int cntT = 0, blocksPerRow = 0;

                for (int ir = 0; ir < cntR; ir++)
                {
                    rowAppender = null;
                    rec = recs[ir];
                    rows = rowsCollections[ir];

                    bool firstApp = false;
                    // A target record is created only for sources that have rows.
                    SmpMeasNameDB targetRec = rows.Count > 0 ? CreateRecord(rec, setting.Record, setting.Objekt, ds, ses) : null;

                    rowsTyp = null;
                    cnt = 0;
                    DateTime timeOld = DateTime.MinValue;

                    foreach (UniArchiveBase row in rows)
                    {
                        UniArchiveBase ul = row;

                        Type typ = ul.GetType();
                        DateTime time = ul.key.Time;
                        // On a new row type, re-resolves the skip, samples-per-period and
                        // sample-rate accessors and each channel's member. lenArr is taken from
                        // the first active channel's array length and used as the sample count for
                        // all channels. Setting sperOld to 0 forces the archive rebuild below.
                        if (rowsTyp != typ)
                        {
                            rowsTyp = typ;
                            lenArr = 0;
                            sperOld = 0;

                            PETskip = PropertyDescEx.GetByName2("Skip_C", typ);
                            PESperPeriod = PropertyDescEx.GetByName2("Samples per Period_C", typ);
                            PESampleRate = PropertyDescEx.GetByName2("Sample Rate_C", typ);

                            foreach (ChanelCalculator cc in chanels)
                                cc.SetByType(typ);

                            ccorg = ChanelCalculator.GetActive(chanels);
                            if (ccorg.Length > 0)
                            {
                                ccorg[0].ReadData(ul);
                                lenArr = ccorg[0].oscData.Length;
                            }
                        }
                        // skip is the first sample index processed in each row; sper is the
                        // samples per period.
                        skip = (ushort)PETskip.GetValue(ul);
                        sper = (ushort)PESperPeriod.GetValue(ul);
                        // When the block length is unchanged but more than 300 ms passed since the
                        // previous row, the partly filled block and all accumulators are
                        // discarded.
                        if (sper == sperOld)
                        {
                            if (timeOld.AddMilliseconds(300) < time)
                            {
                                cnt10ms = 0;
                                cnt = 0;
                                foreach (ChanelCalculator cc in chanels)
                                {
                                    cc.Clear();
                                }
                            }
                        }
                        else
                        {
                            cnt10ms = 0;
                            cnt = 0;
                            // Intervals under 20 use half-period blocks with one block per output
                            // row. Otherwise blocks are one period long and blocksPerRow blocks make
                            // a row. Example: lenArr = 1280 and sper = 128 give 10 periods per
                            // row, 200/10 = 20, and interval 200 then gives blocksPerRow = 10. A
                            // row shorter than one period, or empty for want of a chosen channel,
                            // counts as one period.
                            if (interval < 20)
                            {
                                cntT = sper / 2;
                                blocksPerRow = 1;
                            }
                            else
                            {
                                cntT = sper;
                                blocksPerRow = interval / (200 / Math.Max(1, lenArr / sper));
                            }
                            sperOld = sper;
                            // A change of block length closes the current appender and creates a
                            // new archive whose output type and FFT size match cntT.
                            if (rowAppender != null)
                                rowAppender.Finish(true);
                            rowAppender = CreateArchive(ccorg, ds, ses, targetRec, (uint)interval, out appenderTyp, cntT);
                        }
                        timeOld = time;

                        // Channels found on the current row type; each one loads this row's
                        // samples.
                        ChanelCalculator[] active = ChanelCalculator.GetActive(chanels);
                        foreach (ChanelCalculator cc in active)
                        {
                            cc.ReadData(ul);
                        }

                        // The block counter cnt carries over between rows, so a block can span two
                        // consecutive input rows.
                        for (int i = skip; i < lenArr; i++)
                        {
                            foreach (ChanelCalculator cc in active)
                            {
                                cc.AddValue(i, cnt);
                            }

                            cnt++;

                            // A block is complete. It either finishes an output row once
                            // blocksPerRow blocks are collected, or it only updates the running
                            // statistics through SumST.
                            if (cnt >= cntT)
                            {
                                cnt10ms++;
                                if (cnt10ms >= blocksPerRow)
                                {
                                    // The output row's time is the input row's time plus
                                    // (i+1)/freq seconds, the time just after the block's last
                                    // sample. Example: i 1279 and a rate of 12800 give +0.1 s.
                                    UniArchiveBase resultRow = (UniArchiveBase)Activator.CreateInstance(appenderTyp, ses);
                                    float freq = (float)PESampleRate.GetValue(ul);

                                    resultRow.Time = time.AddSeconds((i + 1) / freq);

                                    foreach (ChanelCalculator cc in active)
                                    {
                                        cc.Sum(resultRow, cnt, cnt10ms);
                                    }

                                    rowAppender.AddRow(
                                        resultRow.toByteArray(),
                                        out firstApp);
                                    cnt10ms = 0;
                                }
                                else
                                {
                                    foreach (ChanelCalculator cc in active)
                                    {
                                        cc.SumST(cnt);
                                    }
                                }
                                cnt = 0;
                            }
                        }
                        // Reports progress and checks for cancellation every 100 rows.
                        progressRows.OperationsCompleted++;
                        if (progressRows.OperationsCompleted % 100 == 0)
                        {
                            opManager.ReportProgress(progressRows, null);
                            if (opManager.isCanceling)
                            {
                                break;
                            }
                        }
                    }

                    // Finishes each record's appender so the next record starts a fresh archive on
                    // its first row.
                    rows.Dispose();
                    if (rowAppender != null)
                    {
                        rowAppender.Finish(true);
                        rowAppender = null;
                    }
                    // On cancellation, disposes the remaining collections and stops. The
                    // transaction is still committed with the rows written so far.
                    if (opManager.isCanceling)
                    {
                        for (int i = ir; i < cntR; i++)
                        {
                            rowsCollections[i].Dispose();
                            rowsCollections[i] = null;
                        }
                        break;
                    }
                    else
                    {
                        rowsCollections[ir] = null;
                    }
                }

                // Clearing the flag after commit keeps the catch block from rolling back an
                // already committed transaction.
                ds.DataStore.CommitTransactionG(ses);
                ds.SetUnsavedChange();
                transaction = false;
                opManager.ReportProgress(progressRows, null);
            }
            catch (Exception ex)
            {
                // Each cleanup step has its own try, so a failure in one does not skip the others.
                // The original exception is then rethrown.
                try
                {
                    if (rowsCollections != null)
                        foreach (RowCollection row in rowsCollections)
                        {
                            if (row != null) row.Dispose();
                        }
                }
                catch (Exception) { }
                try
                {
                    if (rowAppender != null)
                        rowAppender.Finish(false);
                }
                catch (Exception) { }
                try
                {
                    if (transaction)
                        ds.DataStore.RollBackTransactionG(ses);
                }
                catch (Exception) { }
                throw ex;
            }
        }

        /// <summary>
        /// Copies the source record's identification bytes and fills the $Record$ and $Object$
        /// placeholders with the measurement name and object path. It then saves a new record named
        /// objName/recName.
        /// </summary>
        SmpMeasNameDB CreateRecord(SmpMeasNameDB rec, string recName, string objName, IDataSource ds, object session)
        {
            SmpIdentify ident = new SmpIdentify(rec.identifyDB.toByteArray());
            string path = rec.identifyDB.objekt.GetPath(null, 0);
            recName = recName.Replace("$Record$", rec.measName).Replace("$Object$", path);
            objName = objName.Replace("$Record$", rec.measName).Replace("$Object$", path);
            return ds.DataStore.SaveRecord(new SmpMeasNameDB(objName + "/" + recName, ident, session as Session));
        }

        /// <summary>
        /// Builds the output archive for a block length of pShort samples. Set must run first
        /// because the harmonic descriptors use the filtered orders. SetProp must follow Get
        /// because it resolves members on the generated type.
        /// </summary>
        UniAppender CreateArchive(ChanelCalculator[] chanels, IDataSource ds, object session, SmpMeasNameDB record, uint period, out Type appenderTyp, int pShort)
        {
            UniTypeDescription typeDesc = new UniTypeDescription();
            List<PropDesc> propDescs = new List<PropDesc>();

            foreach (ChanelCalculator cc in chanels)
                cc.Set(pShort);

            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescRMSAvg(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescRMSMin(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescRMSMax(propDescs);

            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescTHDAvg(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescTHDMin(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescTHDMax(propDescs);

            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescHarm(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescHarmMin(propDescs);
            foreach (ChanelCalculator cc in chanels)
                cc.AddPropDescHarmMax(propDescs);
            typeDesc.Props = propDescs;
            appenderTyp = typeDesc.Get();

            foreach (ChanelCalculator cc in chanels)
                cc.SetProp(appenderTyp);

            // Saves the archive definition and returns an appender for the target record, with the
            // chosen interval as its period.
            UniArchiveDefinition archiveDef = new UniArchiveDefinition(typeDesc, session as Session);
            archiveDef = ds.DataStore.SaveArchiveDef(archiveDef);
            return new UniAppender(
                record,
                archiveDef,
                (byte)0,
                period, ds.DataStore, session as Session, 0, true
                );
        }
    }
}
