// Stand-in for the host's store: reads the plain text data file described in the README, and makes the
// uni row types at run time, one subclass of UniArchiveBase per archive number and set of columns, with the columns'
// names as fields and properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;

namespace QUADETOR.IO
{
	public partial class DataFile
	{
		public class Archive
		{
			public byte Number;
			public Type RowType;
			public uint Period;
			public List<KmbStructure> Rows = new List<KmbStructure>();
			/// <summary>The member that each column of an old archive fills, dotted for members of members; null for a uni archive.</summary>
			public string[] Members;
		}

		class Config
		{
			public DateTime ValidFrom;
			public List<string> Description = new List<string>();
			public List<string> Values = new List<string>();
			/// <summary>The configuration of an old record, null for a uni record.</summary>
			public SmpConfigsDB Old;
		}

		public readonly List<SmpMeasNameDB> Records = new List<SmpMeasNameDB>();
		readonly Dictionary<SmpMeasNameDB, List<Archive>> archives = new Dictionary<SmpMeasNameDB, List<Archive>>();
		readonly Dictionary<SmpMeasNameDB, List<Config>> configs = new Dictionary<SmpMeasNameDB, List<Config>>();

		public static DataFile Load(string path)
		{
			DataFile f = new DataFile();
			SmpMeasNameDB rec = null;
			Config cfg = null;
			string section = null;
			Archive arc = null;
			string[][] columns = null;
			int lineNo = 0;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				lineNo++;
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				string[] p = line.Split('\t');
				try {
					switch (p[0]) {
						case "record":
							rec = f.AddRecord(int.Parse(p[1]), p[2] == "uni", p[3], p[4]);
							break;
						case "device":
							SmpIdentify id = rec.identifyDB;
							id.Identifycation.TypeName = p[1];
							Enum.TryParse(p[1], out id.Identifycation.DeviceType);
							id.DeviceNo = p.Length > 2 ? uint.Parse(p[2]) : 0;
							id.SoftwareVersion = p.Length > 3 ? p[3] : "";
							id.IdentifyString = p.Length > 4 ? p[4] : null;
							break;
						case "config":
							cfg = new Config { ValidFrom = DateTime.SpecifyKind(ParseTime(p[1]), DateTimeKind.Utc) };
							if (!rec.identifyDB.IsUni) cfg.Old = new SmpConfigsDB();
							f.configs[rec].Add(cfg);
							break;
						case "section":
							section = p[1];
							break;
						case "value":
							cfg.Description.Add(section + "\t" + p[1] + "\t" + p[2]);
							cfg.Values.Add(p.Length > 3 ? p[3] : "");
							if (cfg.Old != null && configMembers.ContainsKey(section)) SetMember(cfg.Old, configMembers[section] + "." + p[1], cfg.Values.Last());
							break;
						case "archive":
							if (!rec.identifyDB.IsUni) {
								arc = f.AddArchive(rec, byte.Parse(p[1]), OldRowType(p[2]));
								arc.Members = p.Skip(3).ToArray();
								break;
							}
							columns = p.Skip(2).Select(c => (c + "::").Split(':')).ToArray();
							arc = f.AddArchive(rec, byte.Parse(p[1]), RowType(columns.Select(c => c[0]).ToArray(), columns.Select(c => TypeOf(c[1])).ToArray(), columns.Select(c => c[2]).ToArray(), byte.Parse(p[1])));
							break;
						case "repeat":
							for (int k = 1; k <= int.Parse(p[1]); k++) arc.Rows.Add(Repeated((UniArchiveBase)arc.Rows[arc.Rows.Count - 1], TimeSpan.Parse(p[2], CultureInfo.InvariantCulture)));
							break;
						case "period":
							arc.Period = uint.Parse(p[1]);
							foreach (UniArchiveBase r in arc.Rows) r.Period = arc.Period;
							break;
						case "row":
							if (arc.Members != null) {
								arc.Rows.Add(OldRow(arc, p));
								f.SetConf(rec, arc.Rows[arc.Rows.Count - 1]);
								break;
							}
							UniArchiveBase row = (UniArchiveBase)Activator.CreateInstance(arc.RowType);
							row.TimeLocal = ParseTime(p[1]);
							row.Period = arc.Period;
							for (int i = 0; i < columns.Length; i++)
								arc.RowType.GetField(columns[i][0]).SetValue(row, ColumnValue(columns[i][0], Parse(i + 2 < p.Length ? p[i + 2] : "", columns[i][1])));
							arc.Rows.Add(row);
							break;
						default:
							throw new FormatException("unknown line kind '" + p[0] + "'");
					}
				} catch (Exception ex) {
					throw new FormatException(path + ":" + lineNo + ": " + ex.Message, ex);
				}
			}
			return f;
		}

		public SmpMeasNameDB AddRecord(int id, bool uni, string objectName, string recordName)
		{
			SmpMeasNameDB rec = new SmpMeasNameDB { ObjectName = objectName, measName = recordName, identifyDB = new SmpIdentify { ID = id, IsUni = uni, objekt = new SmpObjekt(objectName) } };
			Records.Add(rec);
			archives[rec] = new List<Archive>();
			configs[rec] = new List<Config>();
			return rec;
		}

		public Archive AddArchive(SmpMeasNameDB rec, byte number, Type rowType)
		{
			Archive arc = new Archive { Number = number, RowType = rowType };
			archives[rec].Add(arc);
			rec.identifyDB.Archives.Add(number);
			rec.identifyDB.RowTypes[number] = rowType;
			return arc;
		}

		/// <summary>The rows of the record's archive in time order.</summary>
		public IEnumerable<KmbStructure> Rows(SmpMeasNameDB rec, byte number)
		{
			return Archives(rec).Where(a => a.Number == number).SelectMany(a => a.Rows).OrderBy(TimeOf);
		}

		public IEnumerable<Archive> Archives(SmpMeasNameDB rec)
		{
			List<Archive> list;
			return rec != null && archives.TryGetValue(rec, out list) ? list : Enumerable.Empty<Archive>();
		}

		public IEnumerable<UniConfig> Configs(SmpMeasNameDB rec)
		{
			List<Config> list;
			if (rec == null || !configs.TryGetValue(rec, out list)) yield break;
			foreach (Config c in list.OrderBy(c => c.ValidFrom)) {
				UniConfig u = new UniConfig();
				u.key.Time = c.ValidFrom;
				u.Description.Data = Encoding.UTF8.GetBytes(string.Join("\n", c.Description));
				u.Data.Data = Encoding.UTF8.GetBytes(string.Join("\n", c.Values));
				yield return u;
			}
		}

		static readonly string[] timeFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" };

		public static DateTime ParseTime(string text)
		{
			return DateTime.ParseExact(text.Trim(), timeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		/// <summary>A copy of the uni row, step later.</summary>
		static UniArchiveBase Repeated(UniArchiveBase row, TimeSpan step)
		{
			UniArchiveBase copy = (UniArchiveBase)Activator.CreateInstance(row.GetType());
			foreach (FieldInfo f in Columns(row.GetType())) f.SetValue(copy, f.GetValue(row));
			copy.TimeLocal = row.TimeLocal + step;
			copy.Period = row.Period;
			return copy;
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type> {
			{ "byte", typeof(byte) }, { "sbyte", typeof(sbyte) }, { "short", typeof(short) }, { "ushort", typeof(ushort) },
			{ "int", typeof(int) }, { "uint", typeof(uint) }, { "long", typeof(long) }, { "ulong", typeof(ulong) },
			{ "float", typeof(float) }, { "double", typeof(double) }, { "bool", typeof(bool) }, { "string", typeof(string) },
			{ "datetime", typeof(DateTime) }, { "bytes", typeof(byte[]) }, { "timespan", typeof(TimeSpan) },
		};

		public static Type TypeOf(string name)
		{
			if (name.EndsWith("[]") && name != "bytes") return TypeOf(name.Substring(0, name.Length - 2)).MakeArrayType();
			Type t;
			if (!types.TryGetValue(name, out t)) throw new FormatException("unknown type '" + name + "'");
			return t;
		}

		/// <summary>
		/// The value of a text in the data file's type: arrays as numbers separated by spaces, bytes as the
		/// text's own UTF-8 bytes, times as yyyy-MM-dd HH:mm:ss.fff.
		/// </summary>
		public static object Parse(string text, string type)
		{
			Type t = TypeOf(type);
			if (t == typeof(string)) return text;
			if (type == "bytes") return Encoding.UTF8.GetBytes(text);
			if (t.IsArray) {
				string[] items = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				Array a = Array.CreateInstance(t.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Parse(items[i], type.Substring(0, type.Length - 2)), i);
				return a;
			}
			if (text.Trim().Length == 0) return Activator.CreateInstance(t);
			if (t == typeof(DateTime)) return ParseTime(text);
			if (t == typeof(TimeSpan)) return TimeSpan.Parse(text.Trim(), CultureInfo.InvariantCulture);
			return Convert.ChangeType(text.Trim(), t, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A time of a column whose name does not end in "_C" is a raw field of the host's row and holds UTC; the
		/// file gives every time in local time.
		/// </summary>
		internal static object ColumnValue(string name, object value)
		{
			return value is DateTime && !name.EndsWith("_C") ? ((DateTime)value).ToUniversalTime() : value;
		}

		static ModuleBuilder module;
		static readonly Dictionary<string, Type> rowTypes = new Dictionary<string, Type>();

		/// <summary>
		/// A subclass of UniArchiveBase with one field and one property of each name, the property described
		/// by its quantity and unit; one type per archive number and set of columns, as no two archives share a row class.
		/// </summary>
		public static Type RowType(string[] names, Type[] columnTypes, string[] units, int archive = -1)
		{
			string key = archive + "\n" + string.Join("\n", names.Select((n, i) => n + "\t" + columnTypes[i].FullName + "\t" + units[i]));
			Type rt;
			if (rowTypes.TryGetValue(key, out rt)) return rt;
			if (module == null)
				module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("UniRows"), AssemblyBuilderAccess.Run).DefineDynamicModule("UniRows");
			TypeBuilder tb = module.DefineType("UniRow" + rowTypes.Count, TypeAttributes.Public | TypeAttributes.Class, typeof(UniArchiveBase));
			// A new row that a job writes is made with its session, as the host's persistent rows are.
			tb.DefineDefaultConstructor(MethodAttributes.Public);
			ILGenerator ctor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(DevExpress.Xpo.Session) }).GetILGenerator();
			ctor.Emit(OpCodes.Ldarg_0);
			ctor.Emit(OpCodes.Call, typeof(UniArchiveBase).GetConstructor(Type.EmptyTypes));
			ctor.Emit(OpCodes.Ret);
			for (int i = 0; i < names.Length; i++) {
				FieldBuilder fb = tb.DefineField(names[i], columnTypes[i], FieldAttributes.Public);
				PropertyBuilder pb = tb.DefineProperty(names[i], PropertyAttributes.None, columnTypes[i], null);
				MethodAttributes ma = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;
				MethodBuilder get = tb.DefineMethod("get_" + names[i], ma, columnTypes[i], Type.EmptyTypes);
				ILGenerator il = get.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldfld, fb);
				il.Emit(OpCodes.Ret);
				MethodBuilder set = tb.DefineMethod("set_" + names[i], ma, null, new[] { columnTypes[i] });
				il = set.GetILGenerator();
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldarg_1);
				il.Emit(OpCodes.Stfld, fb);
				il.Emit(OpCodes.Ret);
				pb.SetCustomAttribute(new CustomAttributeBuilder(typeof(KMB.Types.QuantityDescriptAttribute).GetConstructor(new[] { typeof(string), typeof(string) }), new object[] { names[i], units[i] }));
				pb.SetGetMethod(get);
				pb.SetSetMethod(set);
			}
			rt = tb.CreateType();
			rowTypes[key] = rt;
			return rt;
		}
	}
}
