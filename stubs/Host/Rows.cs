// Stand-in for the host's rows and records as the reports read them: row bases, row times, archive row type, record path.
using System;
using System.Linq;
using System.Reflection;
using KMB.Structures;

namespace ENVIS.Model
{
	public partial class UniArchiveBase
	{
		/// <summary>The row's time in UTC.</summary>
		public DateTime Time { get { return TimeLocal.ToUniversalTime(); } set { TimeLocal = value.ToLocalTime(); } }

		/// <summary>The row's time, in UTC, at both ends.</summary>
		public override KMB.Types.DateRange GetDateRange() { return new KMB.Types.DateRange(Time, Time); }
	}

	public partial class SmpSimonMainDBKey
	{
		/// <summary>The row's time in UTC.</summary>
		public DateTime Time;
	}

	/// <summary>Base of the archive rows of the older devices.</summary>
	public partial class SmpSimonMainDBBase : KmbStructure
	{
		public SmpSimonMainDBKey key = new SmpSimonMainDBKey();
	}

	public partial class ArchDescriptionDB
	{
		/// <summary>The base type of the archive's rows: UniArchiveBase for a uni device.</summary>
		public Type archType { get { return Identify != null && Identify.IsUni ? typeof(UniArchiveBase) : typeof(SmpSimonMainDBBase); } }
	}

	public partial class SmpMeasNameDB
	{
		/// <summary>The object and the record name, as reports name the record.</summary>
		public string MeasurementPath { get { return ObjectName + "\\" + measName; } }
	}
}

namespace KMB.Types
{
	public partial class PropertyDescEx
	{
		/// <summary>The public properties of the type, or those of the given names.</summary>
		public static PropertyDescEx[] GetProperties(Type type, string[] names)
		{
			return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => names == null || names.Contains(p.Name)).Select(p => new PropertyDescEx(p)).ToArray();
		}
	}
}

// Namespaces that the plug-ins import without using a type of them; each holds a marker so that the
// using directives resolve.
namespace ENVIS.Model.Formatters { internal static partial class Marker { } }
namespace ENVIS.Model.Structures { internal static partial class Marker { } }
namespace KMB.ITable { internal static partial class Marker { } }
namespace KMB.Tables { internal static partial class Marker { } }
namespace KMB.GUILib.TT.UserControl { internal static partial class Marker { } }
