// Stand-in for the host's power-quality rows and configurations of the older devices as the PQDIF export
// reads them: event oscillograms and event trends, the installation configuration, the archive
// configurations and the configurations and status of the SMY devices.
using System;
using System.Collections.Generic;
using System.Linq;
using KMB.Structures;
using KMB.Structures.SMP;

namespace ENVIS.Model
{
	/// <summary>
	/// What an event oscillogram and an event trend of an older device hold: the values of U1..U3, UN and
	/// I1..I3, IN taken at SampleRate from the row's time (StartTime); the event itself is at TimeOfEventN.
	/// </summary>
	public abstract partial class SmpArchivePqWaveDB : SmpSimonMainDBBase
	{
		public float[] U1, U2, U3, UN, I1, I2, I3, IN;
		public float SampleRate;
		public DateTime TimeOfEventN;
		public SmpConfigsDB conf;

		public DateTime StartTime { get { return key.Time; } }

		/// <summary>The samples of a voltage (u) or a current of phase 0..3 (3 the neutral).</summary>
		public float[] getWave(bool u, byte phase) { return (u ? new[] { U1, U2, U3, UN } : new[] { I1, I2, I3, IN })[phase]; }

		/// <summary>The time of each sample in s from StartTime.</summary>
		public float[] getTimeSeries()
		{
			int n = new[] { U1, U2, U3, UN, I1, I2, I3, IN }.Max(a => a == null ? 0 : a.Length);
			return Enumerable.Range(0, n).Select(i => i / SampleRate).ToArray();
		}
	}

	/// <summary>The samples of an event of an older device.</summary>
	public partial class SmpArchivePqOscilogramDB : SmpArchivePqWaveDB
	{
	}

	/// <summary>The RMS values of an event of an older device, one a half period.</summary>
	public partial class SmpArchivePqEventTrendArchiveDB : SmpArchivePqWaveDB
	{
	}

	/// <summary>The installation: nominal voltage in V and nominal frequency in Hz.</summary>
	public partial class SmpInstallConfig
	{
		public float NomU;
		public ushort defFreq;
	}

	/// <summary>The stored configuration of an archive: the quantities it records.</summary>
	public partial class SmpArcConfigDB : SmpArcConfig
	{
		/// <summary>The quantities that any of the configurations records; null for none.</summary>
		public static SmpArcConfig GetSumArcConfig(SmpArcConfigDB[] configs)
		{
			SmpArcConfig sum = null;
			foreach (SmpArcConfigDB c in configs) sum = SmpArcConfig.Union(sum, c);
			return sum;
		}
	}

	/// <summary>A configuration of an SMY device: its status (the quantities it records) and its settings.</summary>
	public partial class SMYConfigs : KmbStructure
	{
		public SmyzStatusDB status;
		public KMB.Structures.SMY_Z.SmyzConfig config;
	}

	public partial class SmyzStatusDB : SmpArcConfig
	{
		/// <summary>The quantities that either status records.</summary>
		public static SmyzStatusDB operator |(SmyzStatusDB a, SmyzStatusDB b)
		{
			SmpArcConfig u = Union(a, b);
			return u == null ? null : new SmyzStatusDB { Props = u.Props };
		}
	}

	/// <summary>A row of the data archive of an SMY device.</summary>
	public partial class SmyzArchiveDataDB : SmpSimonMainDBBase
	{
	}

	/// <summary>A row of the main archive of a SIMON device.</summary>
	public partial class SIMONArchiveMainDB : SmpSimonMainDBBase
	{
	}
}

namespace KMB.Structures.SMY_Z
{
	public partial class SmyzConfig
	{
		public float NomU;
	}
}

namespace KMB.Structures
{
	public partial class KmbStructure : DevExpress.Xpo.XPBaseObject
	{
	}
}

namespace KMB.Structures.SMP
{
	/// <summary>The quantities (property names) that an archive records; Props null for all.</summary>
	public partial class SmpArcConfig : KmbStructure
	{
		public HashSet<string> Props;

		/// <summary>The quantities both record.</summary>
		public static SmpArcConfig operator &(SmpArcConfig a, SmpArcConfig b)
		{
			if (a.Props == null) return b;
			if (b.Props == null) return a;
			return new SmpArcConfig { Props = new HashSet<string>(a.Props.Intersect(b.Props)) };
		}

		/// <summary>The quantities either records; a null side gives the other.</summary>
		public static SmpArcConfig Union(SmpArcConfig a, SmpArcConfig b)
		{
			if (a == null || b == null) return a ?? b;
			if (a.Props == null || b.Props == null) return new SmpArcConfig();
			return new SmpArcConfig { Props = new HashSet<string>(a.Props.Union(b.Props)) };
		}
	}
}
