// Stand-in for the host's configurations of the older devices (installation and PQ settings, read from
// a record's configuration sections Install and PowerQuality) and the data source's ways to them.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Model;
using KMB.Structures;
using KMB.Types;

namespace ENVIS.Model
{
	/// <summary>The installation: transformer ratios and the nominal voltage.</summary>
	public partial class SmpInstallConfigDB
	{
		public float MTN = 1, MTNN = 1;
		public float NomU = 230;
	}

	/// <summary>The PQ event settings: limits and hysteresis in 1/100 % of the nominal voltage, and the message version.</summary>
	public partial class SmpPQSettingsDB
	{
		public int dipLimit, swellLimit, powerFailLimit, hysteresis;
		public int MessageVerzion;
	}

	/// <summary>A configuration of an older device; a part the configuration lacks is null.</summary>
	public partial class SmpConfigsDB : KmbStructure
	{
		public SmpInstallConfigDB installConfig;
		public SmpPQSettingsDB pqSetting;

		/// <summary>The configuration with the values of its sections Install and PowerQuality, read by their names.</summary>
		public static SmpConfigsDB From(UniConfig config)
		{
			UniversalConfigs u = config.ToUniversalConfigs();
			SmpConfigsDB c = new SmpConfigsDB();
			int ic = u.GetConfIC("Install");
			if (ic >= 0)
				c.installConfig = new SmpInstallConfigDB { MTN = u.GetValue<float>(ic, "MTN", 1), MTNN = u.GetValue<float>(ic, "MTNN", 1), NomU = u.GetValue<float>(ic, "NomU", 230) };
			ic = u.GetConfIC("PowerQuality");
			if (ic >= 0)
				c.pqSetting = new SmpPQSettingsDB {
					dipLimit = u.GetValue<int>(ic, "dipLimit", 0), swellLimit = u.GetValue<int>(ic, "swellLimit", 0), powerFailLimit = u.GetValue<int>(ic, "powerFailLimit", 0),
					hysteresis = u.GetValue<int>(ic, "hysteresis", 0), MessageVerzion = u.GetValue<int>(ic, "MessageVerzion", 0),
				};
			return c;
		}
	}
}

namespace ENVIS.Facade
{
	public partial interface IDataSource
	{
		/// <summary>The record's configurations valid from before the end of the range, oldest first, as the older devices' configurations.</summary>
		KmbStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session);
	}

	public partial class FileDataSource
	{
		public KmbStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session)
		{
			return DataStore.GetConfs(record, dr, null).Select(c => (KmbStructure)SmpConfigsDB.From(c)).ToArray();
		}
	}

	public partial class DataStore
	{
		/// <summary>The record's configuration in force at the time (UTC), null before its first one.</summary>
		public UniConfig GetConf(SmpMeasNameDB record, DateTime time, Session session)
		{
			return file.Configs(record).LastOrDefault(c => c.key.Time <= time);
		}
	}
}
