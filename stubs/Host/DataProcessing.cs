// Stand-in for the host's data-processing contract and the host types that only the data-processing
// plug-in names: property descriptions of a new uni archive, the object a record belongs to, copies of
// a record's identity, the texts of averaging intervals.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.Model;
using KMB.Structures.SMP;
using KMB.Types;

namespace ENVIS.Facade
{
	public interface IDataProcessing
	{
		/// <summary>The form that collects the settings; the host shows it and, after OK, calls Do with it.</summary>
		Form CreateSetting(List<SmpMeasNameDB> records, DateRange selRange, List<ArchDescriptionDB> archs, IDataSource ds);

		void Do(Form settingFrm, IOperationManager opManager);
	}

	public partial interface IDataSource
	{
		Session DefaultSession { get; }
	}

	public partial class FileDataSource
	{
		public Session DefaultSession { get { return Session.DefaultSession; } }
	}
}

namespace ENVIS.Model
{
	public partial class ArchDescriptionDB
	{
		public byte ArchNum { get { return ArchiveType; } }
	}

	public partial class SmpMeasNameDB
	{
		public SmpMeasNameDB() { }

		/// <summary>A record not yet in the store; the name is "object/record".</summary>
		public SmpMeasNameDB(string name, SmpIdentify identify, Session session)
		{
			int slash = name.LastIndexOf('/');
			ObjectName = slash < 0 ? "" : name.Substring(0, slash);
			measName = name.Substring(slash + 1);
			identifyDB = identify;
		}
	}

	/// <summary>
	/// A column of a uni archive that a job defines. Scalars are read and written through the property
	/// PropName + "_C"; an array (ArrayIndexes set) is written as the raw bytes of its floats into the
	/// field PropName and read through one property PropName + index + "_C" an index.
	/// </summary>
	public class UniPropDesc : PropDesc
	{
		public int[] ArrayIndexes;
		public ushort len;
		public string Unit;

		/// <summary>name, group, subgroup and the last number describe the column to a person; the stand-in keeps only the unit.</summary>
		public UniPropDesc(Type type, string propName, string name, string unit, string group, string subGroup, int n)
		{
			Type = type;
			PropName = propName;
			Unit = unit;
		}
	}

	public partial class ReportInterval
	{
		/// <summary>An interval in milliseconds as words: "200 milliseconds", "1 second", "10 minutes".</summary>
		public static string GetInflectedString(int ms)
		{
			int n = ms % 1000 != 0 ? ms : ms % 60000 != 0 ? ms / 1000 : ms / 60000;
			string unit = ms % 1000 != 0 ? "millisecond" : ms % 60000 != 0 ? "second" : "minute";
			return n + " " + unit + (n == 1 ? "" : "s");
		}
	}
}

namespace KMB.Types
{
	/// <summary>A column of a row type: its name and type.</summary>
	public class PropDesc
	{
		public string PropName;
		public Type Type;
	}

	public partial class PropertyDescEx
	{
		public void SetValue(object row, object value) { Prop.SetValue(row, value, null); }
	}

	public partial class DateRange
	{
		/// <summary>Swaps the ends when the range runs backwards.</summary>
		public void Sort()
		{
			if (DateMin <= DateMax) return;
			DateTime t = DateMin;
			DateMin = DateMax;
			DateMax = t;
		}
	}
}

namespace KMB.Structures.SMP
{
	/// <summary>The object (place of measurement) that a record belongs to.</summary>
	public partial class SmpObjekt
	{
		public string objekt;

		public SmpObjekt(string name) { objekt = name; }

		/// <summary>The object's path in the object tree; here the tree is flat, so its name.</summary>
		public string GetPath(object root, int level) { return objekt; }

		public override string ToString() { return objekt; }
	}

	public partial class SmpIdentify
	{
		public SmpObjekt objekt;

		public SmpIdentify() { }

		/// <summary>A copy of the identity that toByteArray wrote: number, device kind and object, no archives.</summary>
		public SmpIdentify(byte[] data)
		{
			using (BinaryReader r = new BinaryReader(new MemoryStream(data))) {
				ID = r.ReadInt32();
				IsUni = r.ReadBoolean();
				objekt = new SmpObjekt(r.ReadString());
			}
		}

		public byte[] toByteArray()
		{
			MemoryStream m = new MemoryStream();
			using (BinaryWriter w = new BinaryWriter(m)) {
				w.Write(ID);
				w.Write(IsUni);
				w.Write(objekt == null ? "" : objekt.objekt);
			}
			return m.ToArray();
		}
	}
}

namespace KMB.Structures
{
	public partial class ByteArray
	{
		int length;

		public ByteArray(int capacity) : this(new byte[capacity]) { }

		public byte[] bytes { get { return Data; } }

		/// <summary>Writes the float's four bytes (little-endian) after the ones written before.</summary>
		public void append_float(float value)
		{
			BitConverter.GetBytes(value).CopyTo(Data, length);
			length += 4;
		}

		/// <summary>Writes the bytes after the ones written before.</summary>
		public void append_Bytes(byte[] value)
		{
			value.CopyTo(Data, length);
			length += value.Length;
		}

		/// <summary>Writes the bytes most significant first.</summary>
		void AppendBE(byte[] value)
		{
			if (BitConverter.IsLittleEndian) Array.Reverse(value);
			append_Bytes(value);
		}

		public void append_u8(byte value) { append_Bytes(new[] { value }); }

		public void append_u16_BE(ushort value) { AppendBE(BitConverter.GetBytes(value)); }

		public void append_u32_BE(uint value) { AppendBE(BitConverter.GetBytes(value)); }

		public void append_float_BE(float value) { AppendBE(BitConverter.GetBytes(value)); }
	}
}
