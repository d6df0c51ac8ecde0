// Stand-in for the host's power-quality week statistics: the limits (SmpPqSettings) and, for each part of a
// report interval, the share of the rows' values within them (TWeekStatus), computed from the rows handed in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;

namespace KMB.Structures.SMP
{
	/// <summary>
	/// Power-quality limits. Bands and limits are in 1/100 %: frequency bands of NomF, voltage bands of NomU
	/// (times √3 when bit 0 of pqSetup is set: the phase values are line-to-line), unbalance, THD and
	/// harmonics (harm_Limit[h - 1], 0 for no limit) in % of the fundamental; Pst and Plt in 1/100.
	/// </summary>
	public class SmpPqSettings : KmbStructure
	{
		public float NomU;
		public float NomF;
		public byte cType;
		public byte pqSetup;
		public ushort f_allLowBand, f_allHighBand, f_mostLowBand, f_mostHighBand;
		public ushort U_allLowBand, U_allHighBand, U_mostLowBand, U_mostHighBand;
		public ushort UNB_U_allLimit, UNB_U_mostLimit;
		public ushort THDU_Limit;
		public ushort Pst_mostLimit, Plt_mostLimit;
		public ushort[] harm_Limit = new ushort[64];

		public SmpPqSettings() { }

		/// <summary>The settings of their byte form (toByteArray).</summary>
		public SmpPqSettings(byte[] data)
		{
			object read = loadStructureFromStream(new MemoryStream(data), typeof(SmpPqSettings));
			foreach (FieldInfo f in typeof(SmpPqSettings).GetFields()) f.SetValue(this, f.GetValue(read));
		}

		public byte[] toByteArray()
		{
			MemoryStream m = new MemoryStream();
			saveStructureToStream(m, this);
			return m.ToArray();
		}

		/// <summary>
		/// The EN 50160 limits at 230 V, 50 Hz: frequency 99..101 % in 99.5 % of the values, 94..104 % in all;
		/// voltage 90..110 % in 95 %, 85..110 % in all; unbalance 2 %, THD 8 %, Plt 1 (and Pst 1); harmonics
		/// 2..25 as the standard's table.
		/// </summary>
		public void SetDefaultValues()
		{
			NomU = 230;
			NomF = 50;
			cType = 0;
			pqSetup = 0;
			f_mostLowBand = 9900;
			f_mostHighBand = 10100;
			f_allLowBand = 9400;
			f_allHighBand = 10400;
			U_mostLowBand = 9000;
			U_mostHighBand = 11000;
			U_allLowBand = 8500;
			U_allHighBand = 11000;
			UNB_U_mostLimit = UNB_U_allLimit = 200;
			THDU_Limit = 800;
			Pst_mostLimit = Plt_mostLimit = 100;
			harm_Limit = new ushort[64];
			ushort[] en50160 = { 200, 500, 100, 600, 50, 500, 50, 150, 50, 350, 50, 300, 50, 50, 50, 200, 50, 150, 50, 50, 50, 150, 50, 150 };
			en50160.CopyTo(harm_Limit, 1);
		}
	}

	/// <summary>
	/// The statistics of one part of the report interval (a week for ReportInterval.Week): the shares in % of the
	/// rows' values within the limits, NaN where no row has the quantity; per phase where it has phases.
	/// </summary>
	public class TWeekStatus
	{
		/// <summary>Start of the part, local time; the part holds the rows after it up to its end.</summary>
		public DateTime CasZacatkuTydne;
		/// <summary>The rows of the part.</summary>
		public int PocetMereni;
		/// <summary>The rows with a frequency value.</summary>
		public int f_count;
		/// <summary>Frequency within f_all..Band (100 % required) and within f_most..Band (99.5 %).</summary>
		public float f_vzdy, f_vetsinou;
		/// <summary>Voltage within U_most..Band (95 %) and within U_all..Band (100 %).</summary>
		public float[] U_vetsinou, U_vzdy;
		/// <summary>Unbalance up to UNB_U_mostLimit (95 %) and up to UNB_U_allLimit.</summary>
		public float UNB_vetsinou, UNB_vzdy;
		/// <summary>Every harmonic with a limit up to it (95 %); Harm2[phase][h - 1] each harmonic alone.</summary>
		public float[] Harm;
		public float[][] Harm2;
		/// <summary>THD (95 %), Plt (flicker, 95 %) and Pst up to their limits.</summary>
		public float[] THD, flicker, flickerPst;
		/// <summary>Every share meets the share EN 50160 requires (a share without values does not).</summary>
		public bool OK;
		/// <summary>Frequency, voltage and unbalance in their whole bands, harmonics, THD, Pst and Plt: all at 100 %.</summary>
		public bool OK100;
		/// <summary>The rows' averaging period in ms; 0 when they have none, uint.MaxValue when it changes.</summary>
		public uint Period;
		/// <summary>The settings used in the part, in the order first used; pqSet is left for the caller.</summary>
		public List<SmpPqSettings> pqSets = new List<SmpPqSettings>();
		public SmpPqSettings pqSet;
	}

	public class PqStatistics
	{
		public List<TWeekStatus> WeekStatus = new List<TWeekStatus>();
	}
}

namespace ENVIS.Facade
{
	public partial class EnvisFacade
	{
		public static readonly EnvisFacade Instance = new EnvisFacade();

		/// <summary>
		/// The statistics of the rows, one TWeekStatus a part of the interval (the whole range for a whole-range
		/// interval). Each row is judged by the settings given, else by the PowerQuality and Install values of
		/// the configuration in force at its time (README), else by SmpPqSettings.SetDefaultValues(). The older
		/// devices' configurations are not read: none of the callers passes them.
		/// </summary>
		public PqStatistics PqWeekCalculateStatistics(RowCollection rows, ReportInterval interval, SmpPqSettings settings, KmbStructure[] oldConfigs, IList<UniConfig> confs)
		{
			List<UniConfig> configs = confs == null ? new List<UniConfig>() : confs.OrderBy(c => c.key.Time).ToList();
			Dictionary<UniConfig, SmpPqSettings> fromConfig = new Dictionary<UniConfig, SmpPqSettings>();
			SmpPqSettings defaults = new SmpPqSettings();
			defaults.SetDefaultValues();
			List<PqPart> parts = new List<PqPart>();
			foreach (KmbStructure row in rows) {
				DateTime t = QUADETOR.IO.DataFile.TimeOf(row);
				DateTime start = interval.Whole ? (parts.Count > 0 ? parts[0].Status.CasZacatkuTydne : t) : interval.GetStartOfInterval(t.AddTicks(-1));
				PqPart part = parts.Find(p => p.Status.CasZacatkuTydne == start);
				if (part == null) parts.Add(part = new PqPart(start));
				SmpPqSettings set = settings;
				if (set == null) {
					UniConfig conf = configs.LastOrDefault(c => c.key.Time <= t.ToUniversalTime());
					if (conf != null && !fromConfig.TryGetValue(conf, out set)) fromConfig[conf] = set = FromConfig(conf);
				}
				part.Add(row, set ?? defaults);
			}
			PqStatistics stat = new PqStatistics();
			foreach (PqPart p in parts) stat.WeekStatus.Add(p.Finish());
			return stat;
		}

		/// <summary>The defaults with the configuration's values: Install Unom, Fnom, cType; PowerQuality in % (README).</summary>
		static SmpPqSettings FromConfig(UniConfig conf)
		{
			SmpPqSettings s = new SmpPqSettings();
			s.SetDefaultValues();
			UniversalConfigs u = conf.ToUniversalConfigs();
			int ic = u.GetConfIC("Install");
			s.NomU = u.GetValue<float>(ic, "Unom", s.NomU);
			s.NomF = u.GetValue<float>(ic, "Fnom", s.NomF);
			s.cType = u.GetValue<byte>(ic, "cType", s.cType);
			if (s.cType == 3 || s.cType == 4) s.pqSetup |= 1;
			ic = u.GetConfIC("PowerQuality");
			Func<string, ushort, ushort> pct = (name, def) => (ushort)Math.Round(u.GetValue<float>(ic, name, def / 100f) * 100);
			s.f_mostLowBand = pct("F95L", s.f_mostLowBand);
			s.f_mostHighBand = pct("F95H", s.f_mostHighBand);
			s.f_allLowBand = pct("F100L", s.f_allLowBand);
			s.f_allHighBand = pct("F100H", s.f_allHighBand);
			s.U_mostLowBand = pct("U95L", s.U_mostLowBand);
			s.U_mostHighBand = pct("U95H", s.U_mostHighBand);
			s.U_allLowBand = pct("U100L", s.U_allLowBand);
			s.U_allHighBand = pct("U100H", s.U_allHighBand);
			s.UNB_U_mostLimit = pct("Unb95", s.UNB_U_mostLimit);
			s.UNB_U_allLimit = pct("Unb100", s.UNB_U_allLimit);
			s.THDU_Limit = pct("THDu", s.THDU_Limit);
			s.Pst_mostLimit = pct("PST", s.Pst_mostLimit);
			s.Plt_mostLimit = pct("PLT", s.Plt_mostLimit);
			float[] harm = u.GetValue<float[]>(ic, "HARM", null);
			if (harm != null)
				for (int i = 0; i < harm.Length && i + 1 < s.harm_Limit.Length; i++) s.harm_Limit[i + 1] = (ushort)Math.Round(harm[i] * 100);
			return s;
		}

		/// <summary>The values within the limit of a quantity: the count of values and of those within.</summary>
		sealed class Share
		{
			int count, within;

			public void Add(bool isWithin)
			{
				count++;
				if (isWithin) within++;
			}

			/// <summary>A value in 1/100 % (NaN: none) against the band.</summary>
			public void Add(double value, int low, int high)
			{
				if (!double.IsNaN(value)) Add(In(value, low, high));
			}

			/// <summary>Within the band, both ends within (to 1/1000 of the unit, against rounding).</summary>
			public static bool In(double value, int low, int high)
			{
				value = Math.Round(value, 3);
				return value >= low && value <= high;
			}

			public float Value { get { return count == 0 ? float.NaN : 100f * within / count; } }

			public static Share[] Of(int n) { return Enumerable.Range(0, n).Select(i => new Share()).ToArray(); }

			public static float[] Values(Share[] s) { return s.Select(x => x.Value).ToArray(); }
		}

		/// <summary>The columns a row type has for each quantity, found by the names the reports' property lists use.</summary>
		sealed class PqColumns
		{
			public readonly PropertyInfo f, unb;
			public readonly PropertyInfo[] U = new PropertyInfo[3], THD = new PropertyInfo[3], Pst = new PropertyInfo[3], Plt = new PropertyInfo[3];
			public readonly PropertyInfo[,] Harm = new PropertyInfo[3, 65];

			public PqColumns(Type t)
			{
				f = Find(t, "Frequency_f_C", "f_avg_f10s_C", "f_avg_f_C", "f_f10s_C", "f_f_C");
				unb = Find(t, "Symmetrical Components_u2_C", "Symmetrical Components_unbU_C", "Symmetrical components_UnbU_C");
				for (int p = 0; p < 3; p++) {
					int n = p + 1;
					U[p] = Find(t, "U_U" + n + "_C", "U_avg_U" + n + "_C");
					THD[p] = Find(t, "Harmonics/THDU_THDU" + n + "_C", "Harmonics/THDU_avg_THDU" + n + "_C", "THD_THDU" + n + "_C");
					Pst[p] = Find(t, "Flicker_Pst" + n + "_C", "Flicker_Pst_Pst" + n + "_C");
					Plt[p] = Find(t, "Flicker_Plt" + n + "_C", "Flicker_Plt_Plt" + n + "_C");
					for (int h = 1; h <= 64; h++) Harm[p, h] = Find(t, "Harmonics/Uh_U" + n + "_h," + h + "_C");
				}
			}

			static PropertyInfo Find(Type t, params string[] names)
			{
				return names.Select(n => t.GetProperty(n)).FirstOrDefault(p => p != null);
			}

			public static double Get(PropertyInfo p, object row)
			{
				object v = p == null ? null : p.GetValue(row, null);
				return v == null ? double.NaN : Convert.ToDouble(v);
			}
		}

		static readonly Dictionary<Type, PqColumns> columns = new Dictionary<Type, PqColumns>();

		/// <summary>One part of the interval while its rows are added.</summary>
		sealed class PqPart
		{
			public readonly TWeekStatus Status = new TWeekStatus();
			readonly Share f100 = new Share(), f995 = new Share(), unb95 = new Share(), unb100 = new Share();
			readonly Share[] u95 = Share.Of(3), u100 = Share.Of(3), harm = Share.Of(3), thd = Share.Of(3), pst = Share.Of(3), plt = Share.Of(3);
			readonly Share[][] harmH = { Share.Of(64), Share.Of(64), Share.Of(64) };
			bool periodSet;

			public PqPart(DateTime start) { Status.CasZacatkuTydne = start; }

			public void Add(KmbStructure row, SmpPqSettings s)
			{
				PqColumns c;
				if (!columns.TryGetValue(row.GetType(), out c)) columns[row.GetType()] = c = new PqColumns(row.GetType());
				Status.PocetMereni++;
				if (!Status.pqSets.Contains(s)) Status.pqSets.Add(s);
				UniArchiveBase uni = row as UniArchiveBase;
				uint period = uni == null ? 0 : uni.Period;
				Status.Period = !periodSet || Status.Period == period ? period : uint.MaxValue;
				periodSet = true;

				double f = PqColumns.Get(c.f, row) / s.NomF * 10000;
				if (!double.IsNaN(f)) Status.f_count++;
				f100.Add(f, s.f_allLowBand, s.f_allHighBand);
				f995.Add(f, s.f_mostLowBand, s.f_mostHighBand);
				double unb = PqColumns.Get(c.unb, row) * 100;
				unb95.Add(unb, 0, s.UNB_U_mostLimit);
				unb100.Add(unb, 0, s.UNB_U_allLimit);
				double uNom = s.NomU * ((s.pqSetup & 1) != 0 ? Math.Sqrt(3) : 1);
				for (int p = 0; p < 3; p++) {
					double u = PqColumns.Get(c.U[p], row) / uNom * 10000;
					u95[p].Add(u, s.U_mostLowBand, s.U_mostHighBand);
					u100[p].Add(u, s.U_allLowBand, s.U_allHighBand);
					thd[p].Add(PqColumns.Get(c.THD[p], row) * 100, 0, s.THDU_Limit);
					pst[p].Add(PqColumns.Get(c.Pst[p], row) * 100, 0, s.Pst_mostLimit);
					plt[p].Add(PqColumns.Get(c.Plt[p], row) * 100, 0, s.Plt_mostLimit);
					double h1 = PqColumns.Get(c.Harm[p, 1], row);
					if (!(h1 > 0)) continue;
					bool any = false, all = true;
					for (int h = 2; h <= 64 && h <= s.harm_Limit.Length; h++) {
						double v = PqColumns.Get(c.Harm[p, h], row) / h1 * 10000;
						if (s.harm_Limit[h - 1] == 0 || double.IsNaN(v)) continue;
						harmH[p][h - 1].Add(v, 0, s.harm_Limit[h - 1]);
						any = true;
						all &= Share.In(v, 0, s.harm_Limit[h - 1]);
					}
					if (any) harm[p].Add(all);
				}
			}

			public TWeekStatus Finish()
			{
				TWeekStatus w = Status;
				w.f_vzdy = f100.Value;
				w.f_vetsinou = f995.Value;
				w.UNB_vetsinou = unb95.Value;
				w.UNB_vzdy = unb100.Value;
				w.U_vetsinou = Share.Values(u95);
				w.U_vzdy = Share.Values(u100);
				w.Harm = Share.Values(harm);
				w.Harm2 = harmH.Select(Share.Values).ToArray();
				w.THD = Share.Values(thd);
				w.flicker = Share.Values(plt);
				w.flickerPst = Share.Values(pst);
				w.OK = w.f_vzdy >= 100 && w.f_vetsinou >= 99.5f && w.UNB_vetsinou >= 95
					&& new[] { w.U_vetsinou, w.Harm, w.THD, w.flicker }.All(a => a.All(v => v >= 95)) && w.U_vzdy.All(v => v >= 100);
				w.OK100 = new[] { w.f_vzdy, w.UNB_vzdy }.Concat(w.U_vzdy).Concat(w.Harm).Concat(w.THD).Concat(w.flickerPst).Concat(w.flicker).All(v => v >= 100);
				return w;
			}
		}
	}
}
