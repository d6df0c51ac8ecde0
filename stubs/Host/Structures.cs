// Stand-in for the host's structures: archive types, record identity and the universal configurations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace KMB.Structures.SMP
{
	public enum SmpArchiveTypes : byte
	{
		RMS = 2,
		UniArchB = 0,
		Flicker = 0,
		InstrArchMain = 0,
		ArchivM = 2,
		DailyElmer = 2,
		MsgLog = 3,
		UniArchE = 5,
		SmpEvent = 5,
		ArchivH = 5,
		QHarmEvent = 5,
		WaveForm = 11,
		DT_FVR_ARCHIVE = 1,
		DT_613_ARCHIVE = 2,
		DT_OSCILLOGRAM_ARCHIVE = 4,
		DT_TREND_ARCHIVE = 5,
		DT_SMY_STAT_ARCHIVE = 6,
		DT_LIMIT_ARCHIVE = 7,
		DT_CHANNEL_ARCHIVE = 8,
		DT_MEASUREMENTS_ARCHIVE = 9,
		DT_UNIARCHIVE = 11,
		Main = 0,
		PQ = 3,
		Trend = 2,
		Trend2 = 5,
		Flc = 0,
		Record = 9,
		Trigger = 4,
		Harmonic = 8,
		Disturbance = 5,
		Wave = 11,
		Waveform = 11,
	}

	public partial class SmpArcConfig
	{
	}

	/// <summary>Identity of a record: its number, whether it is of a uni device, and the archives it holds.</summary>
	public partial class SmpIdentify
	{
		public int ID;
		public bool IsUni;
		public HashSet<byte> Archives = new HashSet<byte>();
		public DeviceIdentification Identifycation = new DeviceIdentification();

		public bool IsUniArch { get { return IsUni; } }

		/// <summary>The row class of each archive of an older device's record.</summary>
		public Dictionary<byte, Type> RowTypes = new Dictionary<byte, Type>();

		/// <summary>The device's serial number, software version and identify string (the data file's device line).</summary>
		public uint DeviceNo;
		public string SoftwareVersion = "";
		public string IdentifyString;

		/// <summary>The device as a person names it: its identify string, else its type.</summary>
		public override string ToString() { return IdentifyString ?? Identifycation.ToString(); }

		/// <summary>A copy of the identity, with its own set of archives.</summary>
		public SmpIdentify(SmpIdentify other)
		{
			ID = other.ID;
			IsUni = other.IsUni;
			Archives = new HashSet<byte>(other.Archives);
			Identifycation = other.Identifycation;
			DeviceNo = other.DeviceNo;
			SoftwareVersion = other.SoftwareVersion;
			IdentifyString = other.IdentifyString;
			objekt = other.objekt;
		}
	}

	/// <summary>The kind of device a record was measured by.</summary>
	public partial class DeviceIdentification
	{
		public KMB.Lib.EDeviceType DeviceType;

		public bool isDeviceType(KMB.Lib.EDeviceType[] types) { return Array.IndexOf(types, DeviceType) >= 0; }

		public bool isDeviceType(KMB.Lib.EDeviceType type) { return DeviceType == type; }

		/// <summary>The type's name as the data file's device line gives it.</summary>
		public string TypeName;

		public string GetDeviceTypeString() { return TypeName ?? DeviceType.ToString(); }

		public override string ToString() { return GetDeviceTypeString(); }
	}

	public partial class SmpArchiveBase
	{
		/// <summary>The archives' names as a person reads them, by archive number.</summary>
		public static readonly string[] archiveNames = { "Averages", "FVR", "RMS", "Messages", "PQ main values" };
	}
}

namespace KMB.Structures
{
	/// <summary>Base of every archive row.</summary>
	public partial class KmbStructure
	{
		/// <summary>The structure of the type read from its XML form (saveStructureToStream).</summary>
		public static KmbStructure loadStructureFromStream(System.IO.Stream stream, Type type)
		{
			return (KmbStructure)new System.Xml.Serialization.XmlSerializer(type).Deserialize(stream);
		}

		/// <summary>Writes the structure's public fields and properties as XML.</summary>
		public static void saveStructureToStream(System.IO.Stream stream, KmbStructure structure)
		{
			new System.Xml.Serialization.XmlSerializer(structure.GetType()).Serialize(stream, structure);
		}

		/// <summary>The time span the row covers, in UTC; null for a row without a time.</summary>
		public virtual KMB.Types.DateRange GetDateRange() { return null; }
	}

	public partial class ByteArray
	{
		public readonly byte[] Data;

		public ByteArray(byte[] data) { Data = data; }

		int position;

		/// <summary>The next n bytes from the read position on; past the end throws.</summary>
		byte[] Next(int n)
		{
			byte[] b = new byte[n];
			Array.Copy(Data, position, b, 0, n);
			position += n;
			return b;
		}

		/// <summary>The bytes most significant first, as the numbers' own order.</summary>
		byte[] NextBE(int n)
		{
			byte[] b = Next(n);
			if (BitConverter.IsLittleEndian) Array.Reverse(b);
			return b;
		}

		public byte read_u8() { return Next(1)[0]; }

		public ushort read_u16_BE() { return BitConverter.ToUInt16(NextBE(2), 0); }

		public uint read_u32_BE() { return BitConverter.ToUInt32(NextBE(4), 0); }

		public float read_float_BE() { return BitConverter.ToSingle(NextBE(4), 0); }

		public byte[] read_ByteArray(int n) { return Next(n); }
	}

	/// <summary>
	/// A configuration read from its description and data: the description holds a line
	/// "section TAB name TAB type" for each value, the data the values' texts in the same order.
	/// </summary>
	public partial class UniversalConfigs
	{
		readonly List<string> sections = new List<string>();
		readonly List<Dictionary<string, object>> values = new List<Dictionary<string, object>>();
		string[] description = new string[0];

		public void SetConfigDescription(ByteArray description)
		{
			this.description = Lines(description);
		}

		public void SetConfigData(ByteArray data)
		{
			string[] texts = Lines(data);
			sections.Clear();
			values.Clear();
			for (int i = 0; i < description.Length; i++) {
				string[] d = description[i].Split('\t');
				int ic = sections.IndexOf(d[0]);
				if (ic < 0) {
					sections.Add(d[0]);
					values.Add(new Dictionary<string, object>());
					ic = sections.Count - 1;
				}
				values[ic][d[1]] = QUADETOR.IO.DataFile.Parse(i < texts.Length ? texts[i] : "", d[2]);
			}
		}

		/// <summary>Index of the section, -1 when the configuration has none of that name.</summary>
		public int GetConfIC(string section) { return sections.IndexOf(section); }

		/// <summary>The value converted to T, or def when the section or the value is missing.</summary>
		public T GetValue<T>(int ic, string name, T def)
		{
			object v;
			if (ic < 0 || ic >= values.Count || !values[ic].TryGetValue(name, out v) || v == null) return def;
			return (T)ConvertTo(v, typeof(T));
		}

		static object ConvertTo(object v, Type t)
		{
			if (t.IsInstanceOfType(v)) return v;
			if (t.IsArray && v is Array a) {
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(ConvertTo(a.GetValue(i), t.GetElementType()), i);
				return r;
			}
			return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}

		static string[] Lines(ByteArray b)
		{
			return b == null || b.Data == null ? new string[0] : Encoding.UTF8.GetString(b.Data).Split('\n');
		}

		/// <summary>The names and values of a section in the configuration's order; none for a missing section.</summary>
		internal IEnumerable<KeyValuePair<string, object>> Values(int ic)
		{
			return ic < 0 || ic >= values.Count ? Enumerable.Empty<KeyValuePair<string, object>>() : values[ic];
		}

		/// <summary>Sets the section's value; nothing for a missing section.</summary>
		public void SetValue<T>(int ic, string name, T value)
		{
			if (ic >= 0 && ic < values.Count) values[ic][name] = value;
		}
	}
}

namespace KMB.GUILib
{
	/// <summary>A line of the configuration summary that the host shows.</summary>
	public class SummaryRow
	{
		public string cValue;
	}

	/// <summary>The install section of a uni device's configuration.</summary>
	public static class C_UNI_Install_KLASA
	{
		/// <summary>The section's values on one line, "name value" each, separated by commas: "cType 3, Unom 230".</summary>
		public static SummaryRow GetSummaryRow(KMB.Structures.UniversalConfigs conf)
		{
			return new SummaryRow { cValue = string.Join(", ", conf.Values(conf.GetConfIC("Install")).Select(v => v.Key + " " + Text(v.Value))) };
		}

		static string Text(object value)
		{
			Array a = value as Array;
			return a == null ? Convert.ToString(value) : string.Join(" ", a.Cast<object>());
		}
	}
}
