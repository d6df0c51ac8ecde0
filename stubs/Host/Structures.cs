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
	}

	/// <summary>The kind of device a record was measured by.</summary>
	public partial class DeviceIdentification
	{
		public KMB.Lib.EDeviceType DeviceType;

		public bool isDeviceType(KMB.Lib.EDeviceType[] types) { return Array.IndexOf(types, DeviceType) >= 0; }
	}
}

namespace KMB.Structures
{
	/// <summary>Base of every archive row.</summary>
	public partial class KmbStructure
	{
		/// <summary>The time span the row covers, in UTC; null for a row without a time.</summary>
		public virtual KMB.Types.DateRange GetDateRange() { return null; }
	}

	public partial class ByteArray
	{
		public readonly byte[] Data;

		public ByteArray(byte[] data) { Data = data; }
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
	}
}
