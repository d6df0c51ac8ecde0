// Stand-in for the host's rows and records as the reports read them: row bases, row times, archive row type, record path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KMB.Structures;
using KMB.Structures.SMP;

namespace ENVIS.Model
{
	public partial class UniArchiveBase
	{
		/// <summary>The row's time in UTC.</summary>
		public DateTime Time { get { return TimeLocal.ToUniversalTime(); } set { TimeLocal = value.ToLocalTime(); } }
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

		public string Name { get { return "Archive " + ArchiveType; } }
	}

	public partial class SmpMeasNameDB
	{
		/// <summary>The object and the record name, as reports name the record.</summary>
		public string MeasurementPath { get { return ObjectName + "\\" + measName; } }

		/// <summary>The record's path with the whole object path; the object tree is flat here.</summary>
		public string MeasurementPathFull { get { return MeasurementPath; } }
	}
}

namespace KMB.Types
{
	public partial class PropertyDescEx
	{
		/// <summary>The public properties of the type; with a configuration, only those it records.</summary>
		public static List<PropertyDescEx> GetProperties(Type type, SmpArcConfig cfg)
		{
			return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(p => cfg == null || cfg.Props == null || cfg.Props.Contains(p.Name)).Select(p => new PropertyDescEx(p)).ToList();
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
