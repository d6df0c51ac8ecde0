/*
 * Holds the report's limit values and display flags, and keeps them in storage through RegENVIS
 * under a caller-given key. Both constructors go through Load, so a new instance never has unset
 * fields. A null key skips storage and applies fixed defaults. Save writes every float as is and
 * every flag as 1 or 0, then calls base.Save. Load reads each entry back with a fallback default,
 * then calls base.Load.
 */
using System;
using System.Xml.Serialization;
using KMB.GUILib.TT.Reports;
using KMB.Lib;

namespace RCMReport.eplug
{
	[XmlRootAttribute(Namespace = "RCMReport")]
	public class Setting : PageSetup
	{
		/// <summary>
		/// When there is no key, or an entry is missing, these load as 100 (warning), 200
		/// (critical) and 5 (low).
		/// </summary>
		public float WarningLimit;
		public float CriticalLimit;
		public float LowLimit;

		public bool Warning;
		public bool Critical;
		public bool Low;
		public bool Percent;
		public bool UseSavedLimits;
		public bool HideOK;
		public bool DetailedSummary;
		public bool Details;
		public bool CalcFromMax;

		public Setting(string key)
		{
			Load(key);
		}

		public Setting()
		{
			Load(null);
		}

		public override void Save(String key)
		{
			// A null key writes nothing at all, not even the base page settings.
			if (key == null)
				return;
			RegENVIS.writeFloat(key, "WarningLimit", WarningLimit);
			RegENVIS.writeFloat(key, "CriticalLimit", CriticalLimit);
			RegENVIS.writeFloat(key, "LowLimit", LowLimit);
			// Flags are stored as 1 or 0. Load counts only exactly 1 as true, so any other stored
			// number reads as false.
			RegENVIS.writeInt(key, "Warning", Warning ? 1 : 0);
			RegENVIS.writeInt(key, "Critical", Critical ? 1 : 0);
			RegENVIS.writeInt(key, "Low", Low ? 1 : 0);
			RegENVIS.writeInt(key, "Percent", Percent ? 1 : 0);
			RegENVIS.writeInt(key, "UseSavedLimits", UseSavedLimits ? 1 : 0);
			RegENVIS.writeInt(key, "HideOK", HideOK ? 1 : 0);
			RegENVIS.writeInt(key, "DetailedSummary", DetailedSummary ? 1 : 0);
			RegENVIS.writeInt(key, "Details", Details ? 1 : 0);
			RegENVIS.writeInt(key, "CalcFromMax", CalcFromMax ? 1 : 0);
			base.Save(key);
		}

		public override void Load(String key)
		{
			// A null key applies fixed defaults without reading storage, but base.Load still runs
			// with null.
			if (key == null)
			{
				LowLimit = 5.0f;
				WarningLimit = 100.0f;
				CriticalLimit = 200.0f;
				Warning = true;
				Critical = true;
				Low = true;
				Percent = false;
				UseSavedLimits = true;
				DetailedSummary = true;
				Details = true;
				HideOK = false;
				CalcFromMax = false;
			}
			else
			{
				LowLimit = RegENVIS.Read(key, "LowLimit", 5.0f);
				WarningLimit = RegENVIS.Read(key, "WarningLimit", 100.0f);
				CriticalLimit = RegENVIS.Read(key, "CriticalLimit", 200.0f);

				Warning = RegENVIS.Read(key, "Warning", 1) == 1;
				Critical = RegENVIS.Read(key, "Critical", 1) == 1;
				Low = RegENVIS.Read(key, "Low", 1) == 1;
				Percent = RegENVIS.Read(key, "Percent", 0) == 1;
				UseSavedLimits = RegENVIS.Read(key, "UseSavedLimits", 1) == 1;
				// The fallback of 1 means a missing HideOK entry loads as true, while a null key
				// sets it to false.
				HideOK = RegENVIS.Read(key, "HideOK", 1) == 1;
				DetailedSummary = RegENVIS.Read(key, "DetailedSummary", 1) == 1;
				Details = RegENVIS.Read(key, "Details", 1) == 1;
				CalcFromMax = RegENVIS.Read(key, "CalcFromMax", 0) == 1;
			}
			base.Load(key);
		}
	}
}
