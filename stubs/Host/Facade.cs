// Stand-in for the host program's facade: the plug-in contracts and attributes, the operation manager,
// the export helpers and the data source over a plain text data file (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Xpo;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;
using KMB.Types;

namespace ENVIS.Facade
{
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginIDAttribute : Attribute
	{
		public uint ID;
		public PluginIDAttribute(uint id) { ID = id; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PluginDescAttribute : Attribute
	{
		public string Language, Name, Description;
		public PluginDescAttribute(string name, string description) : this("en", name, description) { }
		public PluginDescAttribute(string language, string name, string description) { Language = language; Name = name; Description = description; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PluginMenuAttribute : Attribute
	{
		public string Language, Text;
		public PluginMenuAttribute(string text) : this("en", text) { }
		public PluginMenuAttribute(string language, string text) { Language = language; Text = text; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PluginGenAttribute : Attribute
	{
		public uint Val;
		public PluginGenAttribute(uint val) { Val = val; }
	}

	/// <summary>The row type and archive number whose records a plug-in works on.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class PluginTypeSupportAttribute : Attribute
	{
		public Type RowType;
		public byte Archive;
		public PluginTypeSupportAttribute(Type rowType, byte archive) { RowType = rowType; Archive = archive; }
	}

	public interface IOperationManager
	{
		void ReportProgress(DownloadProgressSummary progress, string state = null);
		bool isCanceling { get; }
		void CancelOperation();
	}

	/// <summary>The settings that an export panel gives and takes back.</summary>
	public interface IExportSetting
	{
	}

	/// <summary>The export panel that an export plug-in may offer.</summary>
	public partial class SettingPanel : UserControl
	{
		public virtual IExportSetting GetSetting() { return null; }

		public virtual bool SetSetting(IExportSetting setting) { return false; }
	}

	public partial class ExportConfig
	{
		public bool CreateEmptyFiles;
		/// <summary>What the plug-in's panel gave; null when no panel was shown.</summary>
		public IExportSetting PluginConfig;
	}

	public interface IExportPlugin
	{
		bool SupportMultyRecords { get; }
		bool SupportProps { get; }
		bool ShowMainConfig { get; }
		string GetFilter();
		SettingPanel CreatePanel();
		Type GetSettingType();
		DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props, DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record, IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm, ref ResultEnum Auto, bool firstArchOnly);
	}

	public static partial class Export
	{
		/// <summary>
		/// Asks nothing: an existing file is deleted to be overwritten unless Auto says to stop (Cancel) or to
		/// skip (No). Returns true when the export should stop.
		/// </summary>
		public static bool ExistFile(ref string fileName, Form parentForm, ref ResultEnum Auto)
		{
			if (!File.Exists(fileName)) return false;
			if (Auto == ResultEnum.Cancel || Auto == ResultEnum.No) return true;
			File.Delete(fileName);
			return false;
		}
	}

	public partial interface IDataSource
	{
		IDisposable NewSession();
		UniDataStore DataStore { get; }
		RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, object session, int maxRows, bool descending);
		RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session, int maxRows);
		RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session, int maxRows, bool descending, bool readOnly);
		DateRange GetDateRange(SmpMeasNameDB record, ArchDescriptionDB arch, IDisposable session);
		SmpArcConfigDB[] GetAllArcConfigs(SmpMeasNameDB record);
		RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session);
		KmbStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session);
	}

	/// <summary>The store behind the data source: transactions and configurations.</summary>
	public partial class UniDataStore
	{
		internal readonly QUADETOR.IO.DataFile file;

		public UniDataStore(QUADETOR.IO.DataFile file) { this.file = file; }

		/// <summary>The record's configurations valid from before the end of the range, oldest first.</summary>
		public IList<UniConfig> GetConfs(SmpMeasNameDB record, DateRange dr, Session session)
		{
			return file.Configs(record).Where(c => dr == null || c.key.Time <= dr.DateMax.ToUniversalTime()).ToList();
		}

		/// <summary>The record's configuration in force at the time: the last one valid from before it, null when none is.</summary>
		public UniConfig GetConf(SmpMeasNameDB record, DateTime time, Session session)
		{
			return file.Configs(record).LastOrDefault(c => c.key.Time <= time.ToUniversalTime());
		}

		/// <summary>The archive's first row at or after the time, or with last its last row at or before it; null when none is.</summary>
		public UniArchiveBase FindRow(SmpMeasNameDB record, ArchDescriptionDB arch, bool last, DateTime time, Session session)
		{
			IEnumerable<UniArchiveBase> rows = file.Rows(record, arch.ArchiveType).OfType<UniArchiveBase>();
			return last ? rows.LastOrDefault(r => r.TimeLocal <= time) : rows.FirstOrDefault(r => r.TimeLocal >= time);
		}
	}

	/// <summary>The data source over the records of one data file.</summary>
	public partial class FileDataSource : IDataSource
	{
		public readonly QUADETOR.IO.DataFile File;

		public FileDataSource(QUADETOR.IO.DataFile file)
		{
			File = file;
			DataStore = new UniDataStore(file);
		}

		public static FileDataSource Load(string path) { return new FileDataSource(QUADETOR.IO.DataFile.Load(path)); }

		public UniDataStore DataStore { get; private set; }

		public SmpMeasNameDB[] Records { get { return File.Records.ToArray(); } }

		public IDisposable NewSession() { return new Session(); }

		/// <summary>Rows of the archive whose time falls in the range, in time order whatever the last flag says; maxRows 0 takes all.</summary>
		public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, object session, int maxRows, bool descending)
		{
			IEnumerable<KmbStructure> rows = File.Rows(record, arch.ArchiveType).Where(r => dr == null || dr.Contains(QUADETOR.IO.DataFile.TimeOf(r)));
			if (maxRows > 0) rows = rows.Take(maxRows);
			return new RowCollection(rows.Cast<object>());
		}

		public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session, int maxRows)
		{
			return GetRows(record, arch, dr, session, maxRows, false);
		}

		/// <summary>The same rows: the stand-in's rows are only read either way.</summary>
		public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session, int maxRows, bool descending, bool readOnly)
		{
			return GetRows(record, arch, dr, session, maxRows, descending);
		}

		/// <summary>From the first to the last row of the archive, null when it has none.</summary>
		public DateRange GetDateRange(SmpMeasNameDB record, ArchDescriptionDB arch, IDisposable session)
		{
			List<DateTime> times = File.Rows(record, arch.ArchiveType).Select(QUADETOR.IO.DataFile.TimeOf).ToList();
			return times.Count == 0 ? null : new DateRange(times[0], times[times.Count - 1]);
		}

		public RowCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session)
		{
			return GetRows(record, arch, dr, session, 0, false);
		}

		/// <summary>The configurations of an older device's record in force in the range; none for a uni record.</summary>
		public KmbStructure[] GetConfigs(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, IDisposable session)
		{
			return File.OldConfigs(record, dr).ToArray<KmbStructure>();
		}

		/// <summary>The stored configurations of the record's archives: the data file holds none.</summary>
		public SmpArcConfigDB[] GetAllArcConfigs(SmpMeasNameDB record) { return new SmpArcConfigDB[0]; }
	}
}
