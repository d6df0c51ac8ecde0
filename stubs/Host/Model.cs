// Stand-in for the host program's data model: records, archive descriptions, rows and configurations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using KMB.Structures.SMP;

namespace ENVIS.Model
{
	public enum ResultEnum { None, Yes, No, Cancel }

	/// <summary>A measurement record: an object and a record name.</summary>
	public partial class SmpMeasNameDB
	{
		public SmpIdentify identifyDB;
		public string ObjectName;
		public string measName;
	}

	public partial class ArchDescriptionDB
	{
		public byte ArchiveType;
		public SmpIdentify Identify;

		public ArchDescriptionDB(byte archiveType, SmpIdentify identify)
		{
			ArchiveType = archiveType;
			Identify = identify;
		}

		/// <summary>The description of an archive the record has, null for one it has not.</summary>
		public static ArchDescriptionDB CreateArchiveDescription(byte archiveType, SmpIdentify identify)
		{
			return identify != null && identify.Archives.Contains(archiveType) ? new ArchDescriptionDB(archiveType, identify) : null;
		}
	}

	/// <summary>Base of the rows of the uni archives; the row types themselves are made from the data file.</summary>
	public partial class UniArchiveBase : KMB.Structures.KmbStructure
	{
		public DateTime TimeLocal { get; set; }

		/// <summary>The archive's averaging period in ms, from the data file's period line.</summary>
		public uint Period { get; set; }
	}

	/// <summary>The rows read for one archive; they can be enumerated more than once.</summary>
	public partial class RowCollection : IEnumerable<KMB.Structures.KmbStructure>, IDisposable
	{
		readonly List<KMB.Structures.KmbStructure> rows;

		public RowCollection(IEnumerable<object> rows) { this.rows = rows.Cast<KMB.Structures.KmbStructure>().ToList(); }

		public int Count { get { return rows.Count; } }

		public object this[int index] { get { return rows[index]; } }

		public IEnumerator<KMB.Structures.KmbStructure> GetEnumerator() { return rows.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return rows.GetEnumerator(); }

		public void Dispose() { }
	}

	public partial class UniConfigKey
	{
		/// <summary>Valid-from time of the configuration, UTC.</summary>
		public DateTime Time;

		public DateTime TimeLocal { get { return Time.ToLocalTime(); } }
	}

	public partial class UniConfigBlob
	{
		public byte[] Data;
	}

	/// <summary>One configuration of a record: its description (sections, names and types) and its values.</summary>
	public partial class UniConfig
	{
		public UniConfigKey key = new UniConfigKey();
		public UniConfigBlob Description = new UniConfigBlob();
		public UniConfigBlob Data = new UniConfigBlob();

		public KMB.Structures.UniversalConfigs ToUniversalConfigs()
		{
			KMB.Structures.UniversalConfigs u = new KMB.Structures.UniversalConfigs();
			u.SetConfigDescription(new KMB.Structures.ByteArray(Description.Data));
			u.SetConfigData(new KMB.Structures.ByteArray(Data.Data));
			return u;
		}
	}
}
