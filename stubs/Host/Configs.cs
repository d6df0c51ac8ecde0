// Stand-in for the host's configurations of the older devices: installation and power-quality settings,
// filled from an old record's Install and PowerQuality sections of the data file (see README).
using KMB.Structures;

namespace ENVIS.Model
{
	/// <summary>One configuration of an older device.</summary>
	public partial class SmpConfigsDB : KmbStructure
	{
		public SmpInstallConfigDB installConfig;
		public SmpPQSettingsDB pqSetting;
	}

	/// <summary>The installation: voltage transformer ratio (MTN / MTNN) and the nominal values.</summary>
	public partial class SmpInstallConfigDB : SmpInstallConfig
	{
		public int MTN;
		public int MTNN;
	}

	/// <summary>The power-quality settings: event limits and hysteresis in 1/100 % of the nominal voltage, and the message version.</summary>
	public partial class SmpPQSettingsDB
	{
		public float dipLimit;
		public float swellLimit;
		public float powerFailLimit;
		public float hysteresis;
		public byte MessageVerzion;
	}
}
