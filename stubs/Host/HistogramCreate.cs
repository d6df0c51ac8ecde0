// Stand-in for the host's histogram builder: counts the values of a record's quantities into bins.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Types;

namespace ENVIS.Business
{
	/// <summary>One histogram: the quantity (a row property), its range from Min to Max and the counts of its bins.</summary>
	public partial class HistogramData
	{
		public readonly string PropName;
		public readonly float Min, Max;
		public readonly int[] Data;

		public HistogramData(string propName, string name, string unit, float min, float max, int count, HistogramGraph graph, bool first)
		{
			PropName = propName;
			Min = min;
			Max = max;
			Data = new int[count];
		}
	}

	/// <summary>The graph that shows histograms: its category labels.</summary>
	public partial class HistogramGraph
	{
		public float[] Categories = new float[0];

		public HistogramGraph(float min, float max, bool b1, bool b2, string title, int n)
		{
		}

		/// <summary>count + 1 labels from from to to in equal steps.</summary>
		public void InitCategories(float from, float to, int count)
		{
			Categories = Enumerable.Range(0, count + 1).Select(i => from + i * (to - from) / count).ToArray();
		}
	}

	/// <summary>The smallest and the largest value of a histogram's quantity.</summary>
	public partial class HistogramMinMax
	{
		public float min = float.NaN, max = float.NaN;
	}

	public partial class HistogramCreate
	{
		public List<HistogramData> Histograms = new List<HistogramData>();
		public List<HistogramGraph> Graphs = new List<HistogramGraph>();
		public HistogramMinMax[] MinMax = new HistogramMinMax[0];
		/// <summary>UTC times of the first and the last row counted.</summary>
		public DateTime FromRow, ToRow;

		/// <summary>
		/// Counts each histogram's quantity, from every archive of the record whose rows have it, over the rows from
		/// from to to (UTC): a value from Min to Max into bin (value - Min) / step (Max into the last bin), the others
		/// only into MinMax; NaN nowhere. The last argument is not read here.
		/// </summary>
		public void CreateHistograms(SmpMeasNameDB rec, DateTime from, DateTime to, UniDataStore store, Session session, bool b)
		{
			MinMax = Histograms.Select(h => new HistogramMinMax()).ToArray();
			List<DateTime> times = new List<DateTime>();
			for (int i = 0; i < Histograms.Count; i++) {
				HistogramData h = Histograms[i];
				float step = (h.Max - h.Min) / h.Data.Length;
				foreach (QUADETOR.IO.DataFile.Archive a in store.file.Archives(rec)) {
					PropertyInfo p = a.RowType.GetProperty(h.PropName);
					if (p == null) continue;
					foreach (UniArchiveBase row in a.Rows.OfType<UniArchiveBase>().Where(r => r.Time >= from && r.Time <= to)) {
						float v = Convert.ToSingle(p.GetValue(row, null));
						if (float.IsNaN(v)) continue;
						times.Add(row.Time);
						if (!(v >= MinMax[i].min)) MinMax[i].min = v;
						if (!(v <= MinMax[i].max)) MinMax[i].max = v;
						if (v >= h.Min && v <= h.Max) h.Data[Math.Min((int)((v - h.Min) / step), h.Data.Length - 1)]++;
					}
				}
			}
			if (times.Count > 0) {
				FromRow = times.Min();
				ToRow = times.Max();
			}
		}
	}
}
