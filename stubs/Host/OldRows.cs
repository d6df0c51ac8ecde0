// Stand-in for the archive rows of the older devices as the reports read them; the data file's old records
// fill their fields by name (see README).
using System;

namespace ENVIS.Model
{
	public partial class SmpSimonMainDBKey
	{
		/// <summary>The row's time in local time.</summary>
		public DateTime TimeLocal { get { return Time.ToLocalTime(); } set { Time = value.ToUniversalTime(); } }
	}

	public partial class SmpSimonMainDBBase
	{
		/// <summary>The additional values of a main archive row; null when the device records none.</summary>
		public SmpSimonAdditionalDB additional;
	}

	/// <summary>Additional values of a main archive row: the rapid voltage changes, stationary and maximum.</summary>
	public partial class SmpSimonAdditionalDB
	{
		public uint RVC_US;
		public uint RVC_UM;
	}

	/// <summary>A row of the power-quality archive: the rapid voltage changes, stationary and maximum.</summary>
	public partial class SmpArchivePQMainDB : SmpSimonMainDBBase
	{
		public uint RVC_US;
		public uint RVC_UM;
	}
}
