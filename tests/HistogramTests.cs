using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Facade;
using Histogram;
using KMB.Lib;
using Xunit;

namespace Plugins.Tests
{
	public class HistogramTests
	{
		static List<Control> Graphs(int count, bool autoGroup, string props = null)
		{
			RegENVIS.writeInt("Histogram", "Count", count);
			RegENVIS.writeInt("Histogram", "AutoGroup", autoGroup ? 1 : 0);
			RegENVIS.writeInt("Histogram", "ZoomLimits", 0);
			FileDataSource ds = FileDataSource.Load(Run.Data("histogram.txt"));
			return new HistogramPlugin().Do(ds.Records[0], new KMB.Types.DateRange(new System.DateTime(2024, 3, 1), new System.DateTime(2024, 3, 2)),
				PluginHost.Program.ArchPropsOf(ds, ds.Records[0], props), ds, null, new PluginHost.ConsoleOperationManager(), null, false);
		}

		/// <summary>The x of the average line and of the low and high limit lines.</summary>
		static double[] Lines(HistogramGraph h) { return h.GraphPane.GraphObjList.OfType<ZedGraph.LineObj>().Select(l => l.Location.X).ToArray(); }

		[Fact]
		public void GraphsCountTheRowsIntoBars()
		{
			List<Control> graphs = Graphs(5, false);
			Assert.Equal(3, graphs.Count);
			HistogramGraph u1 = (HistogramGraph)graphs[0];
			Assert.Equal(20, u1.Samples);
			// The configured limits, 207 and 253, also give the range of the bins.
			Assert.Equal(new[] { 0, 0, 10, 10, 0, 0, 0 }, u1.Counts[0]);
			Assert.Equal(new[] { 207.0, 253.0 }, Lines(u1).Skip(1));
			HistogramGraph u2 = (HistogramGraph)graphs[1];
			Assert.Equal(207f, u2.MinCat);
			Assert.Equal(new[] { 0, 0, 0, 20, 0, 0, 0 }, u2.Counts[0]);
			Assert.Equal(49.5, Lines((HistogramGraph)graphs[2])[1], 3);
		}

		[Fact]
		public void GroupingAndMissingQuantities()
		{
			// Grouping puts the phases of U into one graph with a curve pair each.
			List<Control> graphs = Graphs(5, true);
			Assert.Equal(2, graphs.Count);
			Assert.Equal(2, ((HistogramGraph)graphs[0]).Counts.Length);
			// Without a float quantity there is nothing to draw.
			Assert.Null(Graphs(5, false, "Flag_C"));
		}

		[Fact]
		public void FixedRangeBinsAndPointLists()
		{
			HistogramGraph h = new HistogramGraph(false, 207f, 253f, true, false, "U1", 1);
			h.InitCategories(200f, 260f, 12);
			foreach (float v in new[] { 212f, 199f, 260f, float.NaN })
				h.AddToCat(0, v);
			Assert.Equal(1, h.Counts[0][3]);
			Assert.Equal(1, h.Counts[0][0]);
			Assert.Equal(1, h.Counts[0][13]);
			Assert.Equal(3, h.Counts[0].Sum());

			// An automatic range puts the maximum into the last bin and not into the overflow
			// slot; a constant quantity gets a range one unit wide around its value.
			h.InitMinMax();
			foreach (float v in new[] { 220f, 230f })
				h.AddToMinMax(v);
			h.InitCategories(5);
			h.AddToCat(0, 230f);
			Assert.Equal(1, h.Counts[0][5]);
			h.InitMinMax();
			h.AddToMinMax(230f);
			h.InitCategories(5);
			Assert.Equal(229.5f, h.MinCat);

			int[] counts = { 1, 2, 3, 4, 5 };
			// Type 0 plots the three bins only, type 1 the outer slots too, type 2 underflow and bins.
			HistogramGraph.HistogramPPList bars0 = new HistogramGraph.HistogramPPList(counts, 0, 0f, 3f);
			Assert.Equal(new[] { 2, 3, 4 }, bars0.Y);
			Assert.Equal(new[] { 0.5f, 1.5f, 2.5f }, bars0.X);
			Assert.Equal(9, bars0.CntAll);
			Assert.Equal(5, new HistogramGraph.HistogramPPList(counts, 1, 0f, 3f).Count);
			Assert.Equal(new[] { 2, 3, 4 }, new HistogramGraph.HistogramPPList(counts, 2, 0f, 3f).Y);

			HistogramGraph.ComulativeList sum0 = new HistogramGraph.ComulativeList(counts, 0, 0f, 3f);
			Assert.Equal(new[] { 0, 2, 5, 9 }, sum0.Y);
			HistogramGraph.ComulativeList sum2 = new HistogramGraph.ComulativeList(counts, 2, 0f, 3f);
			Assert.Equal(new[] { 1, 3, 6, 10 }, sum2.Y);
			Assert.Equal(15, sum2.CntAll);
			Assert.Equal(15, new HistogramGraph.ComulativeList(counts, 1, 0f, 3f).CntAll);
		}

		[Fact]
		public void SettingFormChoicesShapeTheGraphs()
		{
			RegENVIS.writeInt("Histogram", "Type", 0);
			RegENVIS.writeInt("Histogram", "Count", 6);
			string output = Run.Host("Histogram.eplug.dll", "histogram.txt", "--settings", "--png", Path.Combine(Run.TempDir(), "form.png"));
			// The form groups U1 and U2 into one graph, captioned by its unit; type 0 plots just the six bins.
			Assert.Contains("graph: H:A\\F1 - V", output);
			string bars = output.Split('\n').First(l => l.Contains("bars U1 avg:"));
			Assert.Equal(6, bars.Trim().Split(' ').Length - 3);
		}
	}
}
