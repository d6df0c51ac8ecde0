// Stand-in for the host's event oscillograms and event trends of the older devices as the report of PQ trends
// and oscillograms reads them: the event's time in the key, the phase the event began on and the pieces the
// values were recorded in.
using System;
using System.Collections.Generic;

namespace ENVIS.Model
{
	/// <summary>The key of an event oscillogram or trend: the time of its first value (Time) and of the event, in UTC.</summary>
	public partial class SmpArchivePqWaveKey : SmpSimonMainDBKey
	{
		public DateTime TimeOfEvent;
	}

	/// <summary>The values From..To that were recorded in one piece, the set number Set.</summary>
	public partial class SetRange
	{
		public int Set, From, To;
	}

	public abstract partial class SmpArchivePqWaveDB
	{
		/// <summary>The phase the event began on: 1..3 L1..L3, 4 N.</summary>
		public byte PhaseN;
		/// <summary>The first value of each piece after the first, when the values were recorded in pieces; null for one piece.</summary>
		public int[] Sets;

		public new SmpArchivePqWaveKey key { get { return new SmpArchivePqWaveKey { Time = base.key.Time, TimeOfEvent = TimeOfEventN }; } }

		/// <summary>The phase the event began on as text: L1..L3, N, else its number.</summary>
		public string PhaseEvent { get { return PhaseN >= 1 && PhaseN <= 3 ? "L" + PhaseN : PhaseN == 4 ? "N" : PhaseN.ToString(); } }

		/// <summary>The pieces of count values; null for one piece.</summary>
		protected List<SetRange> GetSets(int count)
		{
			if (Sets == null || Sets.Length == 0) return null;
			List<SetRange> sets = new List<SetRange>();
			int from = 0;
			for (int i = 0; i <= Sets.Length; i++) {
				int to = i < Sets.Length ? Sets[i] : count;
				sets.Add(new SetRange { Set = i, From = from, To = to - 1 });
				from = to;
			}
			return sets;
		}
	}

	public partial class SmpArchivePqOscilogramDB
	{
		public float[] getWave(bool u, byte phase, out List<SetRange> sets)
		{
			float[] values = getWave(u, phase);
			sets = GetSets(values == null ? 0 : values.Length);
			return values;
		}
	}

	public partial class SmpArchivePqEventTrendArchiveDB
	{
		public float[] getWave(bool u, ref SetRange[] sets, int phase)
		{
			float[] values = getWave(u, (byte)phase);
			List<SetRange> list = GetSets(values == null ? 0 : values.Length);
			sets = list == null ? null : list.ToArray();
			return values;
		}
	}
}
