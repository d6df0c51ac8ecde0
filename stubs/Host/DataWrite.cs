// Stand-in for the write side of the host's store: new records, uni archive types defined at run time
// and their rows, transactions, and saving the whole store back to a data file (see README) that
// DataFile.Load reads again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Structures.SMP;
using KMB.Types;

namespace QUADETOR.IO
{
	public partial class DataFile
	{
		const string TimeFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

		/// <summary>Removes the records from the index on, with their archives and configurations.</summary>
		internal void RemoveRecords(int from)
		{
			foreach (SmpMeasNameDB rec in Records.Skip(from)) {
				archives.Remove(rec);
				configs.Remove(rec);
			}
			Records.RemoveRange(from, Records.Count - from);
		}

		/// <summary>Writes every record, configuration, archive and row in the data file's format.</summary>
		public void Save(string path)
		{
			using (StreamWriter w = new StreamWriter(path, false, new UTF8Encoding(false))) {
				foreach (SmpMeasNameDB rec in Records) {
					w.WriteLine(string.Join("\t", "record", rec.identifyDB.ID, rec.identifyDB.IsUni ? "uni" : "old", rec.ObjectName, rec.measName));
					SmpIdentify id = rec.identifyDB;
					if (id.Identifycation.TypeName != null || id.IdentifyString != null)
						w.WriteLine(string.Join("\t", "device", id.Identifycation.GetDeviceTypeString(), id.DeviceNo, id.SoftwareVersion, id.IdentifyString));
					foreach (Config c in configs[rec]) {
						w.WriteLine("config\t" + c.ValidFrom.ToString(TimeFormat));
						string section = null;
						for (int i = 0; i < c.Description.Count; i++) {
							string[] d = c.Description[i].Split('\t');
							if (d[0] != section) w.WriteLine("section\t" + (section = d[0]));
							w.WriteLine(string.Join("\t", "value", d[1], d[2], c.Values[i]));
						}
					}
					foreach (Archive a in archives[rec]) {
						if (a.Members != null) {
							foreach (string line in OldArchiveLines(a)) w.WriteLine(line);
							continue;
						}
						w.WriteLine("archive\t" + a.Number + string.Concat(Columns(a.RowType).Select(f => "\t" + f.Name + ":" + TypeName(f.FieldType) + Unit(a.RowType, f.Name))));
						if (a.Period != 0) w.WriteLine("period\t" + a.Period);
						foreach (UniArchiveBase row in a.Rows) w.WriteLine("row\t" + RowText(row));
					}
				}
			}
		}

		/// <summary>":unit" of the column's property, empty when it has none.</summary>
		static string Unit(Type rowType, string name)
		{
			string unit = new PropertyDescEx(rowType.GetProperty(name)).QuantityAtribute.unit;
			return string.IsNullOrEmpty(unit) ? "" : ":" + unit;
		}

		internal static FieldInfo[] Columns(Type rowType)
		{
			return rowType.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		}

		/// <summary>The type's name in the data file; byte arrays as numbers ("byte[]"), so that any bytes come back.</summary>
		internal static string TypeName(Type t)
		{
			return t.IsArray ? TypeName(t.GetElementType()) + "[]" : types.First(p => p.Value == t).Key;
		}

		internal static string Format(object value)
		{
			if (value is Array a) return string.Join(" ", a.Cast<object>().Select(Format));
			if (value is DateTime t) return (t.Kind == DateTimeKind.Utc ? t.ToLocalTime() : t).ToString(TimeFormat);
			if (value is float f) return f.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			if (value is double d) return d.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>The row's time and its columns' values as a data file's row line holds them.</summary>
		internal static string RowText(UniArchiveBase row)
		{
			return row.TimeLocal.ToString(TimeFormat) + string.Concat(Columns(row.GetType()).Select(f => "\t" + Format(f.GetValue(row))));
		}

		internal static UniArchiveBase ParseRow(Type rowType, string text)
		{
			string[] p = text.Split('\t');
			UniArchiveBase row = (UniArchiveBase)Activator.CreateInstance(rowType);
			row.TimeLocal = ParseTime(p[0]);
			FieldInfo[] columns = Columns(rowType);
			for (int i = 0; i < columns.Length; i++)
				columns[i].SetValue(row, ColumnValue(columns[i].Name, Parse(p[i + 1], TypeName(columns[i].FieldType))));
			return row;
		}
	}
}

namespace ENVIS.Facade
{
	public partial class UniDataStore
	{
		int transactionStart = -1;

		/// <summary>Records saved from here on are removed again if the transaction is rolled back.</summary>
		public void BeginTransactionG(Session session) { transactionStart = file.Records.Count; }

		public void CommitTransactionG(Session session) { transactionStart = -1; }

		public void RollBackTransactionG(Session session)
		{
			if (transactionStart >= 0) file.RemoveRecords(transactionStart);
			transactionStart = -1;
		}

		/// <summary>Adds the record to the store and returns the stored one.</summary>
		public SmpMeasNameDB SaveRecord(SmpMeasNameDB record)
		{
			return file.AddRecord(record.identifyDB.ID, record.identifyDB.IsUni, record.ObjectName, record.measName);
		}

		/// <summary>Gives the definition its archive number: 100 is the number of every archive that a job defines.</summary>
		public UniArchiveDefinition SaveArchiveDef(UniArchiveDefinition def)
		{
			def.Number = 100;
			return def;
		}
	}

	public partial interface IDataSource
	{
		/// <summary>Tells the host that the store holds what it has not saved yet.</summary>
		void SetUnsavedChange();
	}

	public partial class FileDataSource
	{
		public bool UnsavedChange { get; private set; }

		public void SetUnsavedChange() { UnsavedChange = true; }
	}
}

namespace ENVIS.Model
{
	/// <summary>The columns of a uni archive that a job defines (see UniPropDesc).</summary>
	public class UniTypeDescription
	{
		public List<PropDesc> Props;

		/// <summary>The row type: a float column a scalar, and for an array its raw byte[] column and a column an index.</summary>
		public Type Get()
		{
			List<string> names = new List<string>();
			List<Type> types = new List<Type>();
			List<string> units = new List<string>();
			foreach (PropDesc pd in Props) {
				UniPropDesc u = pd as UniPropDesc;
				int[] indexes = u == null ? null : u.ArrayIndexes;
				string unit = u == null ? "" : u.Unit;
				if (indexes == null) {
					names.Add(pd.PropName + "_C");
					types.Add(pd.Type);
					units.Add(unit);
					continue;
				}
				names.Add(pd.PropName);
				types.Add(typeof(byte[]));
				units.Add("");
				names.AddRange(indexes.Select(i => pd.PropName + i + "_C"));
				types.AddRange(indexes.Select(i => pd.Type.GetElementType()));
				units.AddRange(indexes.Select(i => unit));
			}
			return QUADETOR.IO.DataFile.RowType(names.ToArray(), types.ToArray(), units.ToArray());
		}

		/// <summary>Fills the columns of the arrays' indexes from the floats in their raw columns.</summary>
		internal void ReadArrays(UniArchiveBase row)
		{
			Type t = row.GetType();
			foreach (UniPropDesc pd in Props.OfType<UniPropDesc>().Where(p => p.ArrayIndexes != null)) {
				byte[] raw = (byte[])t.GetField(pd.PropName).GetValue(row);
				for (int i = 0; i < pd.ArrayIndexes.Length && 4 * i + 4 <= raw.Length; i++)
					t.GetField(pd.PropName + pd.ArrayIndexes[i] + "_C").SetValue(row, BitConverter.ToSingle(raw, 4 * i));
			}
		}
	}

	public class UniArchiveDefinition
	{
		public readonly UniTypeDescription TypeDescription;
		public readonly Type RowType;
		public byte Number;

		public UniArchiveDefinition(UniTypeDescription typeDescription, Session session)
		{
			TypeDescription = typeDescription;
			RowType = typeDescription.Get();
		}
	}

	/// <summary>Appends rows to a new archive of the record; they enter the store when it finishes with true.</summary>
	public class UniAppender
	{
		readonly SmpMeasNameDB record;
		readonly UniArchiveDefinition def;
		readonly UniDataStore store;
		readonly List<UniArchiveBase> rows = new List<UniArchiveBase>();

		public UniAppender(SmpMeasNameDB record, UniArchiveDefinition archiveDef, byte partition, uint period, UniDataStore store, Session session, int flags, bool create)
		{
			this.record = record;
			def = archiveDef;
			this.store = store;
		}

		/// <summary>Adds the row that UniArchiveBase.toByteArray wrote; first tells whether it is the appender's first row.</summary>
		public void AddRow(byte[] data, out bool first)
		{
			UniArchiveBase row = QUADETOR.IO.DataFile.ParseRow(def.RowType, Encoding.UTF8.GetString(data));
			def.TypeDescription.ReadArrays(row);
			first = rows.Count == 0;
			rows.Add(row);
		}

		/// <summary>With true the rows become an archive of the record, numbered as the definition is; with false they are dropped.</summary>
		public void Finish(bool commit)
		{
			if (commit && rows.Count > 0) store.file.AddArchive(record, def.Number, def.RowType).Rows.AddRange(rows);
			rows.Clear();
		}
	}

	public partial class UniArchiveBase
	{
		public UniArchiveKey key { get { return new UniArchiveKey { Time = Time }; } }

		/// <summary>The row as the data file's row line holds it (UTF-8).</summary>
		public byte[] toByteArray() { return Encoding.UTF8.GetBytes(QUADETOR.IO.DataFile.RowText(this)); }
	}

	public class UniArchiveKey
	{
		public DateTime Time;
	}
}
