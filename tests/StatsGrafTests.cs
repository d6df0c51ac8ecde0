using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Plugins.Tests
{
	public class StatsGrafTests
	{
		/// <summary>The lines the example host prints for the graphs of the data file, trimmed.</summary>
		static string[] Graphs(string data)
		{
			string output = Run.Host("StatsGraf.eplug.dll", data, "--png", Path.Combine(Run.TempDir(), "graphs.png"));
			return output.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
		}

		[Fact]
		public void GraphShowsMinimumAverageAndMaximumOfEachQuantity()
		{
			string[] lines = Graphs("statsgraf.txt");
			// U1: 229.5, 231, 228, 232.5, 230, 227.5 (average 1378.5 / 6); U2's NaN is left out, its average is 1155 / 5.
			Assert.Contains("series Min: U1 avg=227.5/229.75 U2 avg=229/231 U3 avg=226.5/228.333 h,3 U1=1.8/2.333", lines);
			Assert.Contains("series Max: U1 avg=229.75/232.5 U2 avg=231/233 U3 avg=228.333/230.5 h,3 U1=2.333/3", lines);
			Assert.Contains("series Max: f avg=50.005/50.03", lines);
			Assert.Equal(new[] { "graph: SG:Substation A\\Feeder 2", "pane Default Pane", "pane Pane 1", "pane Pane 2" },
				lines.Where(l => l.StartsWith("graph:") || l.StartsWith("pane ")));
			Assert.Contains("text: Not licensed: for evaluation only", lines);
		}

		[Fact]
		public void InfinitiesFloatExtremesAndNaNAreSkipped()
		{
			string[] lines = Graphs("statsgraf-skip.txt");
			// Only U1's 1 and 3 count; U2, NaN only, keeps its name on the axis without a bar.
			Assert.Contains("series Min: U1 avg=1/2 U2 avg=", lines);
			Assert.Contains("series Max: U1 avg=2/3", lines);
		}

		[Fact]
		public void ArchiveOfTwoLinesCountsEachRowOnce()
		{
			string[] lines = Graphs("statsgraf-columns.txt");
			// U1 of both lines: 231, 229, 227; I1 of the first line only: 12, 20.
			Assert.Contains("series Min: U1.avg=227/229", lines);
			Assert.Contains("series Max: I1.avg=16/20", lines);
			Assert.Contains("progress: 3 / 3", lines);
		}

		[Fact]
		public void PanesGroupByUnitSplitAt25AndHarmonicsBySubgroup()
		{
			string[] lines = Graphs("statsgraf-split.txt");
			// A graph takes panes while they fit in 25 bars and a gap each; the title names a unit all its panes share.
			Assert.Equal(new[] { "graph: SG:Substation A\\Feeder 3[V]", "graph: SG:Substation A\\Feeder 3", "graph: SG:Substation A\\Feeder 3[%]" },
				lines.Where(l => l.StartsWith("graph:")));
			string[] panes = lines.Where(l => l.StartsWith("series Min:")).ToArray();
			Assert.Equal(new[] { 25, 2, 1, 13, 13 }, panes.Select(l => l.Count(c => c == '=')));
			Assert.StartsWith("series Min: U26 avg=1/1", panes[1]);
			Assert.StartsWith("series Min: I1 avg=1/1", panes[2]);
			Assert.StartsWith("series Min: h,1 U1=1/1", panes[3]);
			Assert.StartsWith("series Min: h,1 U2=1/1", panes[4]);
		}
	}
}
