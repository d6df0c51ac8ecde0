// Stand-in for the host's store, older devices: an old record's archive rows are objects of the host's
// row classes with their fields filled by name (dotted names for members of members), its
// configurations SmpConfigsDB objects (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ENVIS.Model;
using KMB.Structures;
using KMB.Types;

namespace QUADETOR.IO
{
	public partial class DataFile
	{
		/// <summary>The member of SmpConfigsDB that each section of an old record's configuration fills.</summary>
		static readonly Dictionary<string, string> configMembers = new Dictionary<string, string> {
			{ "Install", "installConfig" }, { "PowerQuality", "pqSetting" },
		};

		/// <summary>The row class of the given name: SmpSimonMainDBBase or one derived from it.</summary>
		static Type OldRowType(string name)
		{
			Type t = typeof(SmpSimonMainDBBase).Assembly.GetTypes().FirstOrDefault(c => c.Name == name && typeof(SmpSimonMainDBBase).IsAssignableFrom(c));
			if (t == null) throw new FormatException("unknown row class '" + name + "'");
			return t;
		}

		/// <summary>A row of an old archive from a row line: the time into key.TimeLocal, each value into its member.</summary>
		static SmpSimonMainDBBase OldRow(Archive arc, string[] p)
		{
			SmpSimonMainDBBase row = (SmpSimonMainDBBase)Activator.CreateInstance(arc.RowType);
			row.key.TimeLocal = ParseTime(p[1]);
			for (int i = 0; i < arc.Members.Length; i++) SetMember(row, arc.Members[i], i + 2 < p.Length ? p[i + 2] : "");
			return row;
		}

		/// <summary>The public field or property of the name, with its type.</summary>
		static MemberInfo Member(object obj, string name, out Type type)
		{
			MemberInfo m = obj.GetType().GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
			if (m == null) throw new FormatException(obj.GetType().Name + " has no member '" + name + "'");
			type = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
			return m;
		}

		static object GetValue(MemberInfo m, object obj) { return m is FieldInfo ? ((FieldInfo)m).GetValue(obj) : ((PropertyInfo)m).GetValue(obj, null); }

		static void SetValue(MemberInfo m, object obj, object value)
		{
			if (m is FieldInfo) ((FieldInfo)m).SetValue(obj, value);
			else ((PropertyInfo)m).SetValue(obj, value, null);
		}

		/// <summary>Sets the member that the dotted path names to the text's value, making the members on the way that are null.</summary>
		static void SetMember(object obj, string path, string text)
		{
			string[] names = path.Split('.');
			Type type;
			for (int i = 0; i < names.Length - 1; i++) {
				MemberInfo m = Member(obj, names[i], out type);
				object next = GetValue(m, obj);
				if (next == null) SetValue(m, obj, next = Activator.CreateInstance(type));
				obj = next;
			}
			MemberInfo last = Member(obj, names[names.Length - 1], out type);
			SetValue(last, obj, Parse(text, TypeName(type)));
		}

		/// <summary>The row's time: TimeLocal of a uni row, key.TimeLocal of an older device's row.</summary>
		public static DateTime TimeOf(KmbStructure row)
		{
			UniArchiveBase u = row as UniArchiveBase;
			return u != null ? u.TimeLocal : ((SmpSimonMainDBBase)row).key.TimeLocal;
		}

		/// <summary>The configurations of an old record in force in the range (all for none), oldest first.</summary>
		public IEnumerable<SmpConfigsDB> OldConfigs(SmpMeasNameDB rec, DateRange dr)
		{
			List<Config> list;
			if (rec == null || !configs.TryGetValue(rec, out list)) return Enumerable.Empty<SmpConfigsDB>();
			list = list.Where(c => c.Old != null).OrderBy(c => c.ValidFrom).ToList();
			return list.Where((c, i) => dr == null || c.ValidFrom <= dr.DateMax.ToUniversalTime() && (i + 1 == list.Count || list[i + 1].ValidFrom > dr.DateMin.ToUniversalTime())).Select(c => c.Old);
		}

		/// <summary>A row that refers to its configuration (a conf member) gets the record's configuration in force at the row's time.</summary>
		void SetConf(SmpMeasNameDB rec, KmbStructure row)
		{
			FieldInfo conf = row.GetType().GetField("conf");
			DateTime t = TimeOf(row);
			if (conf != null) conf.SetValue(row, OldConfigs(rec, new DateRange(t, t)).LastOrDefault());
		}

		/// <summary>An old archive's archive line and row lines, as Load reads them.</summary>
		static IEnumerable<string> OldArchiveLines(Archive a)
		{
			yield return "archive\t" + a.Number + "\t" + a.RowType.Name + string.Concat(a.Members.Select(m => "\t" + m));
			foreach (KmbStructure row in a.Rows)
				yield return "row\t" + TimeOf(row).ToString(TimeFormat) + string.Concat(a.Members.Select(m => "\t" + Format(row.GetMemberValue(m))));
		}
	}
}
