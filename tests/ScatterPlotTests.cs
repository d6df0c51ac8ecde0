using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Lib;
using KMB.Types;
using ScatterPlot;
using Xunit;

namespace Plugins.Tests
{
	public class ScatterPlotTests
	{
		public ScatterPlotTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "ScatterPlot.eplug.dll";

		/// <summary>What the host prints; the window of graphs goes into a picture, as nobody closes it here.</summary>
		static string Graphs(params string[] options)
		{
			return Run.Host(Dll, "scatter.txt", options.Concat(new[] { "--png", Path.Combine(Run.TempDir(), "graphs.png") }).ToArray()).Replace("\r", "");
		}

		/// <summary>
		/// What the host prints with the setting form, no plots kept, whose button of that name is pressed as the form
		/// shows (with --png, before the host saves it and presses OK); okEnabled tells whether OK was enabled then.
		/// </summary>
		static string Press(string button, out bool okEnabled, params string[] options)
		{
			bool enabled = false;
			EventHandler idle = null;
			idle = delegate {
				SettingForm form = Application.OpenForms.OfType<SettingForm>().FirstOrDefault(f => f.Visible);
				if (form == null) return;
				Application.Idle -= idle;
				enabled = ((Button)form.AcceptButton).Enabled;
				((Button)form.Controls.Find(button, false)[0]).PerformClick();
			};
			Application.Idle += idle;
			string output = Run.Host(Dll, "scatter.txt", new[] { "--settings", "--reg", "ScatterPlot\\Plots=[]" }.Concat(options).ToArray()).Replace("\r", "");
			okEnabled = enabled;
			return output;
		}

		[Fact]
		public void GraphPlotsTheChosenQuantitiesOfEachRow()
		{
			string output = Graphs("--props", "U_avg_U1_C;I_avg_I1_C");
			Assert.Contains("graph: S:U1 avg x I1 avg\n  line : 230=10 226=40 224=60\n  text: ..For evaluation purposes only..", output);
		}

		[Fact]
		public void WithoutTheFormTheFirstHalfIsPairedWithTheSecondWithinOneArchive()
		{
			// U1, I1, P1 of archive 2 and f of archive 3: U1 goes with P1, I1 not with f.
			string output = Graphs();
			Assert.Single(output.Split('\n'), l => l.StartsWith("graph:"));
			Assert.Contains("graph: S:U1 avg x P1 avg\n  line : 230=2070 226=8588 224=13036.8", output);
		}

		[Fact]
		public void SettingFormTakesTheStoredPlotsAndKeepsThem()
		{
			// X = Y, the same axes with other colours and axes of two archives are refused.
			string[] stored = {
				"U_avg_U1_C x I_avg_I1_C x TimeOfDay x Blue x Red", "U_avg_U1_C x U_avg_U1_C x Konstanta x Red x Red",
				"U_avg_U1_C x I_avg_I1_C x TimeOfDay x Green x Red", "I_avg_I1_C x U_avg_U1_C x P_avg_P1_C x Blue x Lime",
				"U_avg_U1_C x f_avg_f_C x Konstanta x Blue x Red" };
			string output = Graphs("--settings", "--reg", "ScatterPlot\\Plots=[" + string.Join("|", stored) + "]");
			Assert.Equal(new[] { "graph: S:U1 avg x I1 avg x Time of day", "graph: S:I1 avg x U1 avg x P1 avg" }, output.Split('\n').Where(l => l.StartsWith("graph:")).ToArray());
			Assert.Contains("  line : 10=230 40=226 60=224", output);
			Assert.Equal(new[] { stored[0], stored[3] }, RegENVIS.Read("ScatterPlot", "Plots", (string[])null));
		}

		[Fact]
		public void WithNoPlotsKeptOkStartsDisabled()
		{
			bool ok;
			Press("btnCancel", out ok);
			Assert.False(ok);
		}

		[Fact]
		public void AllCombinationsLeaveOutAColourQuantityOfAnotherArchive()
		{
			// U1 and I1 of archive 2, f of archive 3: both ways round, each with the four modes and Z = U1 or I1, none with f.
			string output = Press("btnCombine", out _, "--props", "U_avg_U1_C;I_avg_I1_C;f_avg_f_C", "--png", Path.Combine(Run.TempDir(), "form.png"));
			Assert.Equal(12, output.Split('\n').Count(l => l.StartsWith("graph:")));
			Assert.Contains("graph: S:I1 avg x U1 avg x I1 avg\n  line : 10=230 40=226 60=224", output);
		}

		[Fact]
		public void TimeOfDayColoursFromSixInTheMorning()
		{
			FileDataSource ds = FileDataSource.Load(Run.Data("scatter.txt"));
			ArchProps a = PluginHost.Program.ArchPropsOf(ds, ds.Records[0], null)[0];
			ScatterGraph g = new ScatterGraph(new ScatterArch(new ArchProp(a.Props[0], a.arch, false, false), new ArchProp(a.Props[1], a.arch, false, false), ZAxType.TimeOfDay, Color.Blue, Color.Red), false);
			foreach (UniArchiveBase row in ds.File.Rows(ds.Records[0], 2))
				g.data.AddData(row);
			// 00:00, 06:00 and 12:00 are 18, 0 and 6 hours past 06:00.
			Assert.Equal(new[] { 0.75, 0.0, 0.25 }, Enumerable.Range(0, 3).Select(i => g.GraphPane.CurveList[0].Points[i].Z));
		}

		[Fact]
		public void RowsWhoseValueIsNoFloatAreSkipped()
		{
			// Record 2 holds I1 as a float in its first two rows and as a double in the third.
			FileDataSource ds = FileDataSource.Load(Run.Data("scatter.txt"));
			SmpMeasNameDB record = ds.Records[1];
			ArchProps props = new ArchProps { arch = new ArchDescriptionDB(2, record.identifyDB), Props = ds.DataStore.GetProperties(record, 2, null, false).Cast<PropertyDescEx>().ToList() };
			ScatterGraph g = (ScatterGraph)new ScatterPlotPlugin().Do(record, new DateRange(new DateTime(2024, 3, 4), new DateTime(2024, 3, 5)), new[] { props }.ToList(), ds, null,
				new PluginHost.ConsoleOperationManager(), null, false).Single();
			Assert.Equal(new[] { 231f, 229f }, g.data.x);
			Assert.Equal(new[] { 12f, 20f }, g.data.y);
			// Without a dock manager there is no progress bar, and pan and zoom come on all the same.
			ZedGraph.ZedGraphControl zg = g.Controls.OfType<ZedGraph.ZedGraphControl>().Single();
			Assert.True(zg.IsEnableHPan && zg.IsEnableHZoom && zg.IsEnableVPan && zg.IsEnableVZoom);
		}
	}
}
