// Stand-in for the native PQDIF library: the element tree of a record (collections, scalars and vectors
// under their tags) and the file in the physical format of IEEE 1159.3: records with a 64-byte header,
// bodies compressed one by one with zlib when the container asks for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PQDIFNet
{
	/// <summary>The tags of IEEE 1159.3 that the records are made of.</summary>
	static class Tags
	{
		public static readonly Guid Signature = new Guid("4a111440-e49f-11cf-9d89-0080c72e70a3");
		public static readonly Guid Container = new Guid("89738606-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid RecDataSource = new Guid("89738619-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid RecMonitorSettings = new Guid("b48d858c-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid RecObservation = new Guid("8973861a-f1c3-11cf-9d89-0080c72e70a3");

		public static readonly Guid VersionInfo = new Guid("89738607-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid FileName = new Guid("89738608-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Creation = new Guid("89738609-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid LastSaved = new Guid("8973860a-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid TimesSaved = new Guid("8973860b-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Language = new Guid("8973860c-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Title = new Guid("8973860d-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Subject = new Guid("8973860e-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Author = new Guid("8973860f-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Keywords = new Guid("89738610-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Comments = new Guid("89738611-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid LastSavedBy = new Guid("89738612-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Application = new Guid("89738613-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Security = new Guid("89738614-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Owner = new Guid("89738615-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Copyright = new Guid("89738616-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Trademarks = new Guid("89738617-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid Notes = new Guid("89738620-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid CompressionStyleID = new Guid("8973861b-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid CompressionAlgorithmID = new Guid("8973861c-f1c3-11cf-9d89-0080c72e70a3");

		public static readonly Guid DataSourceTypeID = new Guid("b48d8581-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid VendorID = new Guid("b48d8582-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid EquipmentID = new Guid("b48d8583-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid SerialNumberDS = new Guid("b48d8584-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid VersionDS = new Guid("b48d8585-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid NameDS = new Guid("b48d8586-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid OwnerDS = new Guid("b48d8587-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid LocationDS = new Guid("b48d8588-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid TimeZoneDS = new Guid("b48d8589-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid ChannelDefns = new Guid("b48d858d-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid OneChannelDefn = new Guid("b48d858e-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid ChannelDefnIdx = new Guid("b48d858f-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid ChannelName = new Guid("b48d8590-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid PhaseID = new Guid("b48d8591-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid QuantityTypeID = new Guid("b48d8592-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid QuantityMeasuredID = new Guid("c690e872-f755-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesDefns = new Guid("b48d8596-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid OneSeriesDefn = new Guid("b48d8597-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid ValueTypeID = new Guid("b48d859a-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid QuantityUnitsID = new Guid("b48d859b-f5f5-11cf-9d89-0080c72e70a3");
		public static readonly Guid QuantityCharacteristicID = new Guid("3d786f9e-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid StorageMethodID = new Guid("b48d85a1-f5f5-11cf-9d89-0080c72e70a3");

		public static readonly Guid Effective = new Guid("62f28183-f9c4-11cf-9d89-0080c72e70a3");
		public static readonly Guid UseCalibration = new Guid("62f28180-f9c4-11cf-9d89-0080c72e70a3");
		public static readonly Guid UseTransducer = new Guid("62f28181-f9c4-11cf-9d89-0080c72e70a3");
		public static readonly Guid ChannelSettingsArray = new Guid("62f28182-f9c4-11cf-9d89-0080c72e70a3");
		public static readonly Guid NominalFrequency = new Guid("0fa118c3-cb4a-11d2-b30b-fe25cb9a1760");

		public static readonly Guid ObservationName = new Guid("3d786f8a-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid TimeCreate = new Guid("3d786f8b-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid TimeStart = new Guid("3d786f8c-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid TriggerMethodID = new Guid("3d786f8d-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid TimeTriggered = new Guid("3d786f8e-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid ChannelTriggerIdx = new Guid("0fa118c4-cb4a-11d2-b30b-fe25cb9a1760");
		public static readonly Guid ChannelInstances = new Guid("3d786f91-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid OneChannelInst = new Guid("3d786f92-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesInstances = new Guid("3d786f93-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid OneSeriesInstance = new Guid("3d786f94-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesScale = new Guid("3d786f96-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesOffset = new Guid("3d786f97-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesValues = new Guid("3d786f99-f76e-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesBaseQuantity = new Guid("b5b5da62-e2e1-4e54-8f7c-8b3f4a3a7e70");
		public static readonly Guid SeriesShareChannelIdx = new Guid("8973861f-f1c3-11cf-9d89-0080c72e70a3");
		public static readonly Guid SeriesShareSeriesIdx = new Guid("89738621-f1c3-11cf-9d89-0080c72e70a3");
	}

	abstract class Element
	{
		public Guid Tag;
		public abstract byte Type { get; }
	}

	class Collection : Element
	{
		public readonly List<Element> Entries = new List<Element>();

		public override byte Type { get { return 1; } }

		public Element Get(Guid tag) { return Entries.Find(e => e.Tag == tag); }

		public Collection AddCollection(Guid tag)
		{
			Collection c = new Collection { Tag = tag };
			Entries.Add(c);
			return c;
		}

		/// <summary>A scalar of the value's physical type, or a vector for an array or a text (CHAR1, zero-terminated).</summary>
		public void Add(Guid tag, object value)
		{
			if (value is string)
				Entries.Add(new Vector { Tag = tag, Physical = Physical.Char1, Values = Encoding.UTF8.GetBytes((string)value + "\0") });
			else if (value is Array)
				Entries.Add(new Vector { Tag = tag, Physical = Physical.Of(value.GetType().GetElementType()), Values = (Array)value });
			else
				Entries.Add(new Scalar { Tag = tag, Physical = Physical.Of(value.GetType()), Value = value });
		}

		/// <summary>Replaces the entry of the tag, or adds it.</summary>
		public void Set(Guid tag, object value)
		{
			Entries.RemoveAll(e => e.Tag == tag);
			Add(tag, value);
		}
	}

	class Scalar : Element
	{
		public byte Physical;
		public object Value;

		public override byte Type { get { return 2; } }
	}

	class Vector : Element
	{
		public byte Physical;
		public Array Values;

		public override byte Type { get { return 3; } }
	}

	/// <summary>The physical types of IEEE 1159.3: their numbers, sizes and how a value is written.</summary>
	static class Physical
	{
		public const byte Char1 = 10;
		static readonly DateTime epoch = new DateTime(1900, 1, 1);
		static readonly Dictionary<Type, byte> numbers = new Dictionary<Type, byte> {
			{ typeof(bool), 3 }, { typeof(sbyte), 20 }, { typeof(short), 21 }, { typeof(int), 22 }, { typeof(byte), 30 },
			{ typeof(ushort), 31 }, { typeof(uint), 32 }, { typeof(float), 40 }, { typeof(double), 41 },
			{ typeof(DateTime), 50 }, { typeof(Guid), 60 },
		};

		/// <summary>
		/// Any type outside this table, such as long, char or decimal, throws KeyNotFoundException.
		/// IEEE 1159.3 also defines complex physical types, which this stub has no entry for and
		/// cannot write.
		/// </summary>
		public static byte Of(Type t) { return numbers[t]; }

		public static int Size(byte physical)
		{
			switch (physical) {
				case Char1: case 20: case 30: return 1;
				case 21: case 31: return 2;
				case 41: return 8;
				case 50: return 12;
				case 60: return 16;
				default: return 4;
			}
		}

		/// <summary>The value in little-endian order; a time stamp as the day since 1 January 1900 and the seconds of that day.</summary>
		public static void Write(BinaryWriter w, byte physical, object value)
		{
			if (physical == 50) {
				TimeSpan t = (DateTime)value - epoch;
				w.Write((uint)Math.Floor(t.TotalDays));
				w.Write((t - TimeSpan.FromDays(Math.Floor(t.TotalDays))).TotalSeconds);
			} else if (value is Guid)
				w.Write(((Guid)value).ToByteArray());
			else if (value is bool)
				w.Write((bool)value ? 1 : 0);
			else if (value is byte || value is sbyte)
				w.Write(unchecked((byte)Convert.ToInt32(value)));
			else if (value is short)
				w.Write((short)value);
			else if (value is ushort)
				w.Write((ushort)value);
			else if (value is int)
				w.Write((int)value);
			else if (value is uint)
				w.Write((uint)value);
			else if (value is float)
				w.Write((float)value);
			else
				w.Write((double)value);
		}
	}

	class Record
	{
		public Guid Type;
		public Collection Body = new Collection();
	}

	/// <summary>The physical file: each record a 64-byte header and its body.</summary>
	static class FlatFile
	{
		const int HeaderSize = 64;
		const int ElementSize = 28;

		/// <summary>
		/// Writes the records in order. The header holds the signature, the record type, the header and body
		/// sizes, the position of the next record (0 for the last) and the Adler-32 of the body before it is
		/// compressed; with compress set, every body but the container's is stored as a zlib stream.
		/// </summary>
		public static void Write(string path, List<Record> records, bool compress)
		{
			using (FileStream f = File.Create(path)) {
				BinaryWriter w = new BinaryWriter(f);
				for (int i = 0; i < records.Count; i++) {
					byte[] body = Body(records[i].Body);
					byte[] stored = compress && records[i].Type != Tags.Container ? Zlib(body) : body;
					long start = f.Position;
					w.Write(Tags.Signature.ToByteArray());
					w.Write(records[i].Type.ToByteArray());
					w.Write(HeaderSize);
					w.Write(stored.Length);
					w.Write(i + 1 < records.Count ? (int)(start + HeaderSize + stored.Length) : 0);
					w.Write(Adler32(body));
					w.Write(new byte[16]);
					w.Write(stored);
				}
			}
		}

		static byte[] Body(Collection c)
		{
			MemoryStream m = new MemoryStream();
			WriteCollection(new BinaryWriter(m), c);
			return m.ToArray();
		}

		/// <summary>
		/// The count, then a 28-byte header an entry (tag, element type, physical type, embedded flag, a
		/// reserved byte, and either the value of a scalar of up to 8 bytes or the link and size of the
		/// entry's content), then the contents, each at a 4-byte boundary; links count from the body's start.
		/// </summary>
		static void WriteCollection(BinaryWriter w, Collection c)
		{
			Stream m = w.BaseStream;
			w.Write(c.Entries.Count);
			long headers = m.Position;
			m.SetLength(headers + ElementSize * c.Entries.Count);
			for (int i = 0; i < c.Entries.Count; i++) {
				Element e = c.Entries[i];
				Scalar s = e as Scalar;
				Vector v = e as Vector;
				byte physical = s != null ? s.Physical : v != null ? v.Physical : (byte)0;
				bool embedded = s != null && Physical.Size(physical) <= 8;
				long link = m.Length;
				m.Position = link;
				if (s != null && !embedded)
					Physical.Write(w, physical, s.Value);
				else if (v != null) {
					w.Write(v.Values.Length);
					foreach (object o in v.Values) Physical.Write(w, physical, o);
				} else if (e is Collection)
					WriteCollection(w, (Collection)e);
				long size = m.Length - link;
				while (m.Length % 4 != 0) m.WriteByte(0);
				m.Position = headers + ElementSize * i;
				w.Write(e.Tag.ToByteArray());
				w.Write(e.Type);
				w.Write(physical);
				w.Write(embedded ? (byte)1 : (byte)0);
				w.Write((byte)0);
				if (embedded) {
					long value = m.Position;
					Physical.Write(w, physical, s.Value);
					w.Write(new byte[value + 8 - m.Position]);
				} else {
					w.Write((int)link);
					w.Write((int)size);
				}
			}
			m.Position = m.Length;
		}

		/// <summary>A zlib stream: the two header bytes, the deflated data and the Adler-32 of the data, high byte first.</summary>
		static byte[] Zlib(byte[] data)
		{
			MemoryStream m = new MemoryStream();
			m.WriteByte(0x78);
			m.WriteByte(0x9C);
			using (DeflateStream d = new DeflateStream(m, CompressionMode.Compress, true))
				d.Write(data, 0, data.Length);
			uint a = Adler32(data);
			m.Write(new[] { (byte)(a >> 24), (byte)(a >> 16), (byte)(a >> 8), (byte)a }, 0, 4);
			return m.ToArray();
		}

		static uint Adler32(byte[] data)
		{
			uint a = 1, b = 0;
			foreach (byte x in data) {
				a = (a + x) % 65521;
				b = (b + a) % 65521;
			}
			return (b << 16) | a;
		}
	}
}
