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

		/// <summary>The text of a voltage event's Type, as the PQ events' types: 1 swell, 2 dip, 3 interruption.</summary>
		public static string GetVEType(byte type)
		{
			string text;
			return SmpArchivePQEventDB.eventTypeTable.TryGetValue(type, out text) ? text : type.ToString();
		}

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

		/// <summary>The row's time, in UTC, at both ends.</summary>
		public override KMB.Types.DateRange GetDateRange() { return new KMB.Types.DateRange(key.Time, key.Time); }
	}

	/// <summary>A row of the main archive of the older devices of one kind.</summary>
	public partial class SmpArchiveMainDB : SmpSimonMainDBBase
	{
	}

	/// <summary>A row of the main archive of the older devices of the other kind.</summary>
	public partial class SIMONArchiveMainDB : SmpSimonMainDBBase
	{
	}

	public partial class ArchDescriptionDB
	{
		/// <summary>The type of the archive's rows: UniArchiveBase for a uni device, the archive's row class for an older one.</summary>
		public Type archType { get { return Identify != null && Identify.IsUni ? typeof(UniArchiveBase) : Identify != null && Identify.RowTypes.ContainsKey(ArchiveType) ? Identify.RowTypes[ArchiveType] : typeof(SmpSimonMainDBBase); } }

		public string Name { get { return "Archive " + ArchiveType; } }
	}

	public partial class SmpMeasNameDB
	{
		/// <summary>The object and the record name, as reports name the record.</summary>
		public string MeasurementPath { get { return ObjectName + "\\" + measName; } }

		/// <summary>The record's path with the whole object path; the object tree is flat here.</summary>
		public string MeasurementPathFull { get { return MeasurementPath; } }
		/// <summary>The record's name and, in brackets, its object's.</summary>
		public string RecordAndObject { get { return measName + " (" + ObjectName + ")"; } }

		public override string ToString() { return MeasurementPath; }
	}

	/// <summary>A row of a uni archive.</summary>
	public interface IUniArchive
	{
		DateTime TimeLocal { get; }
	}

	public partial class UniArchiveBase : IUniArchive
	{
	}

	/// <summary>The kind of a uni archive's record; undefined where a row does not tell it.</summary>
	public enum UniArchiveType : ushort
	{
		undefined,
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

		/// <summary>
		/// The member of the type by its name, a dotted name for a member of a member (avg_Pc.p1C); each part a
		/// property or a field. Null when a part is missing.
		/// </summary>
		public static PropertyDescEx GetByName(string name, Type type)
		{
			string[] parts = name.Split('.');
			MemberInfo[] path = new MemberInfo[parts.Length];
			for (int i = 0; i < parts.Length; i++) {
				path[i] = type.GetProperty(parts[i]) ?? (MemberInfo)type.GetField(parts[i]);
				if (path[i] == null) return null;
				type = path[i] is PropertyInfo p ? p.PropertyType : ((FieldInfo)path[i]).FieldType;
			}
			return new MemberPath(path);
		}

		sealed class MemberPath : PropertyDescEx
		{
			readonly MemberInfo[] path;

			public MemberPath(MemberInfo[] path) : base(path[path.Length - 1] as PropertyInfo) { this.path = path; }

			public override object GetValue(object row)
			{
				foreach (MemberInfo m in path)
					row = m is PropertyInfo p ? p.GetValue(row, null) : ((FieldInfo)m).GetValue(row);
				return row;
			}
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
namespace ENVIS.Model.Resources { internal static partial class Marker { } }
namespace KMB.Structures.SMP.Additional { internal static partial class Marker { } }
namespace ENVIS.Model.DB { internal static partial class Marker { } }
namespace KMB.GUILib.QT { internal static partial class Marker { } }
namespace QUADETOR.GUILib.Templates { internal static partial class Marker { } }
namespace QUADETOR.GUILib.TT.ELData { internal static partial class Marker { } }
namespace QUADETOR.PQA { internal static partial class Marker { } }
namespace QUADETOR.Model { internal static partial class Marker { } }
namespace QUADETOR.Structures.Defaults { internal static partial class Marker { } }
namespace QUADETOR.Structures.Channels { internal static partial class Marker { } }
namespace QUADETOR.Structures.CW { internal static partial class Marker { } }
namespace QUADETOR.DSP.PQA { internal static partial class Marker { } }
namespace QUADETOR.Lib.Maths { internal static partial class Marker { } }
namespace SourcePlugin { internal static partial class Marker { } }
namespace ENVIS.Facade.TT { internal static partial class Marker { } }
namespace ENVIS.Model.Plugins { internal static partial class Marker { } }
namespace ENVIS.Model.StructSMP { internal static partial class Marker { } }
namespace ENVIS.Business { internal static partial class Marker { } }
