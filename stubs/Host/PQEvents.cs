// Stand-in for the host's PQ event rows (dips, swells, interruptions), its generation of three-phase
// events from the per-phase ones, and the data source's rows as a collection of persistent objects.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using ENVIS.Model;
using KMB.Structures;
using KMB.Types;

namespace ENVIS.Model
{
	/// <summary>The phase, start (Time) and end (UTC) of a PQ event.</summary>
	public partial class SmpArchivePQEventKey : SmpSimonMainDBKey
	{
		/// <summary>1..3 a phase, 4 or more all three.</summary>
		public byte phase;
		public DateTime stopTime;

		public DateTime stopTimeLocal { get { return stopTime.ToLocalTime(); } }
	}

	/// <summary>A PQ event: phase, start, end, extreme voltage and type, with the configuration it was measured with.</summary>
	public partial class SmpArchivePQEventDB : SmpSimonMainDBBase
	{
		public enum PQevent : byte
		{
			pqSwell = 1,
			pqDip = 2,
			pqInterruption = 3,
		}

		/// <summary>The texts of the event types.</summary>
		public static Dictionary<byte, string> eventTypeTable = new Dictionary<byte, string> {
			{ 1, "Swell" }, { 2, "Dip" }, { 3, "Interruption" }, { 5, "Power failure" },
		};

		public SmpArchivePQEventDB() { base.key = new SmpArchivePQEventKey(); }

		public new SmpArchivePQEventKey key { get { return (SmpArchivePQEventKey)base.key; } }
		/// <summary>The extreme voltage: the lowest of a dip or interruption, the highest of a swell.</summary>
		public float extreme;
		public byte type;
		public SmpConfigsDB conf;

		public byte phaseN { get { return key.phase; } set { key.phase = value; } }
		public DateTime TimeN { get { return key.Time; } set { key.Time = value; } }
		public DateTime stopTimeN { get { return key.stopTime; } set { key.stopTime = value; } }

		/// <summary>The event's duration.</summary>
		public TimeSpan Trvani { get { return stopTimeN - TimeN; } }

		/// <summary>The extreme in % of the nominal voltage.</summary>
		public float MinMaxProc { get { return extreme / conf.installConfig.NomU * 100; } }

		/// <summary>The text of the event's type; its number for a type the table lacks.</summary>
		public string EventTypeC
		{
			get
			{
				string text;
				return eventTypeTable.TryGetValue(type, out text) ? text : type.ToString();
			}
		}
	}

	public static partial class ModelFunc
	{
		/// <summary>
		/// The three-phase events (phase 4) of the per-phase events (phases 1..3) of the collection: the events
		/// of one type that overlap in time, or one that overlaps no other, make one event from the first start
		/// to the last end, with the highest extreme of a swell or the lowest of any other type.
		/// </summary>
		public static XPCollection<SmpArchivePQEventDB> Generate3PEvents(ref XPBaseCollection col)
		{
			XPCollection<SmpArchivePQEventDB> events = new XPCollection<SmpArchivePQEventDB>();
			foreach (IGrouping<byte, SmpArchivePQEventDB> ofType in col.OfType<SmpArchivePQEventDB>().Where(e => e.phaseN >= 1 && e.phaseN <= 3).GroupBy(e => e.type)) {
				bool swell = ofType.Key == (byte)SmpArchivePQEventDB.PQevent.pqSwell;
				SmpArchivePQEventDB ev = null;
				foreach (SmpArchivePQEventDB e in ofType.OrderBy(e => e.TimeN)) {
					if (ev != null && e.TimeN <= ev.stopTimeN) {
						if (e.stopTimeN > ev.stopTimeN) ev.stopTimeN = e.stopTimeN;
						if (swell ? e.extreme > ev.extreme : e.extreme < ev.extreme) ev.extreme = e.extreme;
						continue;
					}
					ev = new SmpArchivePQEventDB { phaseN = 4, TimeN = e.TimeN, stopTimeN = e.stopTimeN, extreme = e.extreme, type = e.type, conf = e.conf };
					events.Add(ev);
				}
			}
			return events;
		}
	}
}

namespace ENVIS.Facade
{
	public partial interface IDataSource
	{
		/// <summary>The rows of the archive whose time falls in the range, as a collection; maxRows 0 takes all.</summary>
		XPBaseCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, int maxRows, IDisposable session, bool descending);
	}

	public partial class FileDataSource
	{
		public XPBaseCollection GetRows(SmpMeasNameDB record, ArchDescriptionDB arch, DateRange dr, int maxRows, IDisposable session, bool descending)
		{
			XPCollection<KmbStructure> rows = new XPCollection<KmbStructure>();
			rows.AddRange(GetRows(record, arch, dr, session, maxRows, descending));
			return rows;
		}
	}
}
