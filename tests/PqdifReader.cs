/*
 * Reads a PQDIF file back for the tests and checks its framing as it goes, so a broken record
 * fails an assertion. Read walks the records through their 64-byte headers, checks each body's
 * Adler-32, and requires each next link to point straight past the body. Once a Container record
 * sets CompressionStyleID to 2, later bodies are inflated before checking. ReadCollection turns a
 * body into a tree of Pqdif entries, using Size and ReadValue for scalars and vectors. The Tags
 * table lets tests look entries up by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Plugins.Tests
{
	/// <summary>
	/// Reads a PQDIF file (IEEE 1159.3) back: each record's header is checked (signature, sizes, the link to
	/// the next record, the Adler-32 of the body), a zlib body is inflated, and the body's elements are read
	/// into a tree.
	/// </summary>
	class Pqdif
	{
		/// <summary>
		/// Tag names to the GUIDs they stand for in the file; the string indexer and Read's
		/// container check look names up here, so a name not listed throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<string, Guid> Tags = new Dictionary<string, Guid> {
			{ "Container", new Guid("89738606-f1c3-11cf-9d89-0080c72e70a3") },
			{ "DataSource", new Guid("89738619-f1c3-11cf-9d89-0080c72e70a3") },
			{ "MonitorSettings", new Guid("b48d858c-f5f5-11cf-9d89-0080c72e70a3") },
			{ "Observation", new Guid("8973861a-f1c3-11cf-9d89-0080c72e70a3") },
			{ "CompressionStyleID", new Guid("8973861b-f1c3-11cf-9d89-0080c72e70a3") },
			{ "NameDS", new Guid("b48d8586-f5f5-11cf-9d89-0080c72e70a3") },
			{ "ChannelDefns", new Guid("b48d858d-f5f5-11cf-9d89-0080c72e70a3") },
			{ "ChannelDefnIdx", new Guid("b48d858f-f5f5-11cf-9d89-0080c72e70a3") },
			{ "ChannelName", new Guid("b48d8590-f5f5-11cf-9d89-0080c72e70a3") },
			{ "PhaseID", new Guid("b48d8591-f5f5-11cf-9d89-0080c72e70a3") },
			{ "QuantityTypeID", new Guid("b48d8592-f5f5-11cf-9d89-0080c72e70a3") },
			{ "QuantityMeasuredID", new Guid("c690e872-f755-11cf-9d89-0080c72e70a3") },
			{ "SeriesDefns", new Guid("b48d8596-f5f5-11cf-9d89-0080c72e70a3") },
			{ "ValueTypeID", new Guid("b48d859a-f5f5-11cf-9d89-0080c72e70a3") },
			{ "QuantityUnitsID", new Guid("b48d859b-f5f5-11cf-9d89-0080c72e70a3") },
			{ "QuantityCharacteristicID", new Guid("3d786f9e-f76e-11cf-9d89-0080c72e70a3") },
			{ "NominalFrequency", new Guid("0fa118c3-cb4a-11d2-b30b-fe25cb9a1760") },
			{ "ObservationName", new Guid("3d786f8a-f76e-11cf-9d89-0080c72e70a3") },
			{ "TimeStart", new Guid("3d786f8c-f76e-11cf-9d89-0080c72e70a3") },
			{ "ChannelInstances", new Guid("3d786f91-f76e-11cf-9d89-0080c72e70a3") },
			{ "SeriesInstances", new Guid("3d786f93-f76e-11cf-9d89-0080c72e70a3") },
			{ "SeriesValues", new Guid("3d786f99-f76e-11cf-9d89-0080c72e70a3") },
			{ "SeriesBaseQuantity", new Guid("b5b5da62-e2e1-4e54-8f7c-8b3f4a3a7e70") },
			{ "SeriesShareChannelIdx", new Guid("8973861f-f1c3-11cf-9d89-0080c72e70a3") },
			{ "SeriesShareSeriesIdx", new Guid("89738621-f1c3-11cf-9d89-0080c72e70a3") },
			{ "ChannelGroupID", new Guid("f90de218-e67b-4cf1-a295-b021a2d46767") },
		};

		public Guid Tag;
		public byte Physical;
		/// <summary>
		/// A scalar read by ReadValue, or an Array for a vector; it stays null for a collection,
		/// whose children are in Entries.
		/// </summary>
		public object Value;
		public List<Pqdif> Entries = new List<Pqdif>();

		/// <summary>The entry of the tag's name, null when there is none.</summary>
		public Pqdif this[string tag] { get { return Entries.FirstOrDefault(e => e.Tag == Tags[tag]); } }

		public Pqdif this[int index] { get { return Entries[index]; } }

		/// <summary>
		/// Treats a vector as characters and cuts it at the first NUL, so a zero-padded name comes
		/// back without its padding; an empty vector gives an empty string.
		/// </summary>
		public string Text { get { return new string(((Array)Value).Cast<object>().Select(Convert.ToChar).TakeWhile(c => c != '\0').ToArray()); } }

		public double[] Numbers { get { return ((Array)Value).Cast<object>().Select(Convert.ToDouble).ToArray(); } }

		/// <summary>The records of the file, each a tree under its record type.</summary>
		public static List<Pqdif> Read(string path)
		{
			byte[] file = File.ReadAllBytes(path);
			List<Pqdif> records = new List<Pqdif>();
			bool compressed = false;
			for (int pos = 0; ; ) {
				BinaryReader r = new BinaryReader(new MemoryStream(file, pos, 64));
				Assert.Equal(new Guid("4a111440-e49f-11cf-9d89-0080c72e70a3"), new Guid(r.ReadBytes(16)));
				Guid type = new Guid(r.ReadBytes(16));
				Assert.Equal(64, r.ReadInt32());
				int size = r.ReadInt32(), next = r.ReadInt32();
				uint checksum = r.ReadUInt32();
				byte[] body = file.Skip(pos + 64).Take(size).ToArray();
				// The Container record is read before compressed is set, so it is always taken as
				// plain; the checksum is taken over the inflated body, not the stored one.
				if (compressed) body = Inflate(body);
				Assert.Equal(checksum, Adler32(body));
				Pqdif rec = new Pqdif { Tag = type };
				rec.Entries = ReadCollection(body, 0);
				records.Add(rec);
				if (type == Tags["Container"]) compressed = (uint)rec["CompressionStyleID"].Value == 2;
				if (next == 0) {
					// The last record must end exactly at the end of the file, with no trailing
					// bytes.
					Assert.Equal(file.Length, pos + 64 + size);
					return records;
				}
				// Records must be packed: each next link has to equal the offset right after the
				// current body.
				Assert.Equal(pos + 64 + size, next);
				pos = next;
			}
		}

		static byte[] Inflate(byte[] z)
		{
			// A zlib stream: the 2-byte header and the 4-byte trailer are cut off, hence z.Length
			// - 6, and only the raw deflate data goes to DeflateStream.
			Assert.Equal(0x78, z[0]);
			MemoryStream m = new MemoryStream();
			using (DeflateStream d = new DeflateStream(new MemoryStream(z, 2, z.Length - 6), CompressionMode.Decompress))
				d.CopyTo(m);
			byte[] data = m.ToArray();
			// The trailer is the big-endian Adler-32 of the inflated data.
			Assert.Equal((uint)(z[z.Length - 4] << 24 | z[z.Length - 3] << 16 | z[z.Length - 2] << 8 | z[z.Length - 1]), Adler32(data));
			return data;
		}

		static uint Adler32(byte[] data)
		{
			// Adler-32 with modulus 65521: for the single byte 1, a becomes 2 and b becomes 2,
			// giving 0x00020002; an empty array gives 1.
			uint a = 1, b = 0;
			foreach (byte x in data) {
				a = (a + x) % 65521;
				b = (b + a) % 65521;
			}
			return b << 16 | a;
		}

		static List<Pqdif> ReadCollection(byte[] body, int pos)
		{
			int count = BitConverter.ToInt32(body, pos);
			List<Pqdif> list = new List<Pqdif>();
			for (int i = 0; i < count; i++) {
				// Element headers are 28 bytes each after the 4-byte count: 16 bytes of tag, then
				// element type, physical type and an embedded flag, then at h + 20 the value
				// itself or its body offset.
				int h = pos + 4 + 28 * i;
				Pqdif e = new Pqdif { Tag = new Guid(body.Skip(h).Take(16).ToArray()), Physical = body[h + 17] };
				byte type = body[h + 16];
				int link = body[h + 18] == 1 ? h + 20 : BitConverter.ToInt32(body, h + 20);
				if (type == 1)
					e.Entries = ReadCollection(body, link);
				else if (type == 2)
					e.Value = ReadValue(body, link, e.Physical);
				else {
					int n = BitConverter.ToInt32(body, link);
					// The array's element type comes from the first decoded value; an empty vector
					// becomes object[0], which Text and Numbers read as empty.
					Array a = n == 0 ? new object[0] : Array.CreateInstance(ReadValue(body, link + 4, e.Physical).GetType(), n);
					for (int j = 0; j < a.Length; j++) a.SetValue(ReadValue(body, link + 4 + j * Size(e.Physical), e.Physical), j);
					e.Value = a;
				}
				list.Add(e);
			}
			return list;
		}

		static int Size(byte physical)
		{
			// Byte width of one vector value by physical type; any type not listed takes 4 bytes.
			return physical == 10 || physical == 20 || physical == 30 ? 1 : physical == 21 || physical == 31 ? 2 : physical == 41 ? 8 : physical == 50 ? 12 : physical == 60 ? 16 : 4;
		}

		/// <summary>A value of the physical type; a time stamp is days since 1 January 1900 and seconds of the day.</summary>
		static object ReadValue(byte[] b, int pos, byte physical)
		{
			switch (physical) {
				case 3: return BitConverter.ToInt32(b, pos) != 0;
				case 10: case 30: return b.Length > pos ? b[pos] : (byte)0;
				case 22: return BitConverter.ToInt32(b, pos);
				case 32: return BitConverter.ToUInt32(b, pos);
				case 40: return BitConverter.ToSingle(b, pos);
				case 41: return BitConverter.ToDouble(b, pos);
				case 50: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt32(b, pos)).AddSeconds(BitConverter.ToDouble(b, pos + 4));
				case 60: return new Guid(b.Skip(pos).Take(16).ToArray());
				default: throw new FormatException("physical type " + physical);
			}
		}
	}
}
