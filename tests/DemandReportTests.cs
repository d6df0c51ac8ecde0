/*
 * Tests of the demand report plug-in, which checks its printed lines: the maximum-demand table,
 * the class table of each quantity, and the series and strip lines. Most tests write a setup file
 * from tests/data/demand-setup.xml, possibly with one text replaced, and run the plug-in on a data
 * file through Run.Lines. Two tests build the plug-in in process with Plugin, which loads the
 * page's own setting and then overwrites it with the setup file's. One of them changes controls on
 * the settings page and reports through PluginHost.Program.Report; the other shows the page in a
 * form to inspect its preview chart.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DemandReport;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using Xunit;

namespace Plugins.Tests
{
	public class DemandReportTests
	{
		/// <summary>
		/// Sets the invariant culture on the test thread so that numbers and dates format as the
		/// expected strings do, such as 03/04/2024 01:00.
		/// </summary>
		public DemandReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "DemandReport.eplug.dll";

		/// <summary>
		/// A setup file: tests/data/demand-setup.xml (3P in kW, OK 10, warning 12; P1 in W, OK 3000, warning 4000;
		/// fixed 15-min windows) with one text replaced.
		/// </summary>
		static string Setup(string text = null, string replacement = null)
		{
			string path = Path.Combine(Run.TempDir(), "setup.xml");
			string setup = File.ReadAllText(Run.Data("demand-setup.xml"));
			// string.Replace changes every occurrence of the text; a null text copies the setup
			// unchanged. Each call overwrites the same setup.xml in the temp folder.
			File.WriteAllText(path, text == null ? setup : setup.Replace(text, replacement));
			return path;
		}

		static string[] Report(string data, params string[] options)
		{
			return Run.Lines(Dll, data, options);
		}

		/// <summary>The class table (Type | Count | ...) of the quantity's first part.</summary>
		static string[] Classes(string[] lines, string quantity)
		{
			// Finds the quantity's first heading and then the first "Type | " line at or after it,
			// returning that header and the four rows below it: Critical, Warning, OK and Total.
			// If the quantity has no heading, the index is -1 and the FindIndex call throws.
			int i = Array.FindIndex(lines, l => l.StartsWith(quantity + " ["));
			return lines.Skip(Array.FindIndex(lines, i, l => l.StartsWith("Type | "))).Take(5).ToArray();
		}

		[Fact]
		public void ReportTakesTheMaximumDemandAndClassesTheWindows()
		{
			string[] lines = Report("demand.txt", "--setup", Setup());
			Assert.Equal(new[] { "Maximum demand", "Plant\\Main", "Device demand: fixed window, 15 min" }, lines.Take(3));
			// The 20 kW stamped at the range start belongs to the period before it.
			Assert.Contains("13.10 | 04.3.24 00:50 | 4200 | 04.3.24 01:10", lines);
			// Window means 10 (the row at 00:00 counts in the first window), 8, 11, 13, 9, 9, 9, 9 kW; energy a
			// quarter hour each, split at 10 and 12 kW.
			Assert.Equal(new[] {
				"Type | Count | Duration | Worst [kW] | Energy [kWh]",
				"Critical | 1 | 15 min | 13.00 | 0.2500",
				"Warning | 1 | 15 min | - | 0.7500",
				"OK | 6 | 1 h 30 min | - | 18.50",
				"Total | 8 | 2 h | 13.00 | 19.50" }, Classes(lines, "3P"));
			Assert.StartsWith("series 3P: 2024-03-04 00:00= 2024-03-04 00:07= 2024-03-04 00:07=10 2024-03-04 00:22=8 ", lines.First(l => l.StartsWith("series 3P")));
			// The strips are symmetric about zero, built from the OK limit of 10 kW and the
			// warning limit of 12 kW.
			Assert.Contains("strips: Critical .., Warning -12..12, OK -10..10", lines);
		}

		[Fact]
		public void PeriodsEndWithTheirLastRowAndBandEdgesBelongToTheInnerBand()
		{
			string[] lines = Report("demand.txt", "--setup", Setup(), "--interval", "Hour");
			Assert.Contains("Interval | Value | Time | Value | Time", lines);
			Assert.Contains("00:00 | 13.10 | 00:50 | 4100 | 00:40", lines);
			Assert.Contains("01:00 | 9.500 | 01:30 | 4200 | 01:10", lines);
			// P1 windows of the first hour (the row at 01:00 closes it) 3000, 4000, 4001, -3000 W, of the second
			// -4000, -4001, 0, 0 W: at a limit a window is OK or warning, past it warning or critical.
			int second = Array.FindLastIndex(lines, l => l.StartsWith("P1 ["));
			// Classes on all lines takes the first hour's P1 table; second points at the last P1
			// heading, so Classes on the lines from there takes the second hour's table.
			Assert.Equal("Type | Count | Duration | Worst [W] | Energy [Wh]", Classes(lines, "P1")[0]);
			// The 4001 W window puts (4001 - 4000) W x 0.25 h = 0.25 Wh in the critical band and
			// 1000 W x 0.25 h in the warning band, as the 4000 W window also does: 500 Wh. The OK
			// band holds 750 Wh from each of the three positive windows less 750 Wh from the -3000
			// W window: 1500 Wh.
			Assert.Equal("Critical | 1 | 15 min | 4001 | 0.2500", Classes(lines, "P1")[1]);
			Assert.Equal("Warning | 1 | 15 min | - | 500.0", Classes(lines, "P1")[2]);
			Assert.Equal("OK | 2 | 30 min | - | 1500", Classes(lines, "P1")[3]);
			// The line after the second P1 heading is the start of that period.
			Assert.Equal("03/04/2024 01:00", lines[second + 1]);
			Assert.Equal(new[] { "Critical | 1 | 15 min | -4001 | -0.2500", "Warning | 1 | 15 min | - | -500.0", "OK | 2 | 30 min | - | -1500" },
				Classes(lines.Skip(second).ToArray(), "P1").Skip(1).Take(3));
		}

		[Fact]
		public void FloatingWindowsTakeTheLargestSlidingMean()
		{
			string[] lines = Report("demand.txt", "--setup", Setup("Fixed", "Floating"));
			Assert.Contains("Average interval: 15 min, Average type: Floating max", lines);
			// The 15 minutes before 00:10 hold 16, 8 and 8 kW: 10.67 kW; after 13 kW, 13, 13 and 9 kW give 11.67 kW.
			string[] c = Classes(lines, "3P");
			Assert.Equal("Critical | 1 | 15 min | 13.00 | 0.2500", c[1]);
			Assert.Equal("Warning | 3 | 45 min | - | 1.333", c[2]);
			Assert.Equal("OK | 4 | 1 h | - | 18.75", c[3]);
		}

		[Fact]
		public void WithoutArchivesTheReportSaysSoOrIsNone()
		{
			string[] lines = Report("demand-nodata.txt", "--setup", Setup());
			Assert.Equal(new[] { "Maximum demand", "Plant\\Meter", "Not licensed: for evaluation only", "3MD [kW] | MD1 [W]", "Value | Time | Value | Time", "7.000 | 04.3.24 01:45 |  | ",
				"Average demand", "There is no required data to create the report" }, lines);
			// Inserting ShowMD false turns off the maximum-demand table. With no archives, nothing
			// is then left to report.
			Assert.Equal(new[] { "no report" }, Report("demand-nodata.txt", "--setup", Setup("<AvgLen>", "<ShowMD>false</ShowMD><AvgLen>")));
			// The page's default has no quantities.
			Assert.Equal(new[] { "no report" }, Report("demand.txt"));
		}

		static DemandReport.eplug.DemandReport Plugin()
		{
			DemandReport.eplug.DemandReport plugin = new DemandReport.eplug.DemandReport();
			// The order matters here: the page's stored setting is loaded first, then replaced, so
			// the report runs on the setup file's quantities and limits.
			plugin.SettingPanel.LoadSetting();
			using (Stream f = File.OpenRead(Setup()))
				plugin.SettingPanel.setting = (PageSetup)new XmlSerializer(typeof(Setting)).Deserialize(f);
			return plugin;
		}

		static string[] Report(DemandReport.eplug.DemandReport plugin)
		{
			return PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data("demand.txt")), ReportInterval.AllData).ToArray();
		}

		[Fact]
		public void SettingsPageChecksAndIntervalReachTheReport()
		{
			DemandReport.eplug.DemandReport plugin = Plugin();
			Control layout = plugin.SettingPanel.Controls.OfType<LayoutControl>().Single();
			CheckEdit md = layout.Controls.OfType<CheckEdit>().Single(c => c.Text == "Maximum demand");
			CheckEdit avg = layout.Controls.OfType<CheckEdit>().Single(c => c.Text == "Average demand");
			avg.Checked = false;
			string[] lines = Report(plugin);
			Assert.Contains("13.10 | 04.3.24 00:50 | 4200 | 04.3.24 01:10", lines);
			Assert.DoesNotContain("Average demand", lines);
			// One of the two stays checked.
			md.Checked = false;
			Assert.True(avg.Checked);
			layout.Controls.OfType<ComboBoxEdit>().Single(c => c.Items.Count == 8).SelectedIndex = 1;
			lines = Report(plugin);
			Assert.Equal("Average demand", lines[0]);
			// With 30-minute windows, the 12 kW window adds (12 - 10) kW x 0.5 h = 1 kWh to the
			// warning band. The OK band sums 9.14, 10, 9 and 9 kW for half an hour each: 18.57
			// kWh.
			Assert.Contains("Average interval: 30 min, Average type: Fixed", lines);
			// 30-min windows: 9.14 (7 rows), 12 (the warning limit), 9 and 9 kW.
			Assert.Equal(new[] { "Warning | 1 | 30 min | 12.00 | 1.000", "OK | 3 | 1 h 30 min | - | 18.57", "Total | 4 | 2 h | 12.00 | 19.57" }, Classes(lines, "3P").Skip(2));
		}

		[Fact]
		public void PreviewChartShowsTheBandsOfTheFocusedRowOverOneDay()
		{
			DemandReport.eplug.DemandReport plugin = Plugin();
			using (Form form = new Form()) {
				form.Controls.Add(plugin.SettingPanel);
				form.Show();
				// Pumps pending messages after showing the form so the page's grid and chart are
				// set up before the test reads them.
				Application.DoEvents();
				GridControl grid = plugin.SettingPanel.Controls.OfType<GridControl>().Single();
				XYDiagram d = (XYDiagram)plugin.SettingPanel.Controls.OfType<ChartControl>().Single().Diagram;
				// Strips[1] is the warning band (±12) and Strips[2] the OK band (±10) of the first
				// row, 3P in kW.
				Assert.Equal(new object[] { -12f, 12f, -10f, 10f }, new[] { d.AxisY.Strips[1].MinLimit.AxisValue, d.AxisY.Strips[1].MaxLimit.AxisValue, d.AxisY.Strips[2].MinLimit.AxisValue, d.AxisY.Strips[2].MaxLimit.AxisValue });
				grid.CurrentCell = grid[0, 1];
				// Focusing the second row, P1 in W, moves the warning strip to its ±4000 W.
				Assert.Equal(new object[] { -4000f, 4000f }, new[] { d.AxisY.Strips[1].MinLimit.AxisValue, d.AxisY.Strips[1].MaxLimit.AxisValue });
				SeriesPointCollection points = plugin.SettingPanel.Controls.OfType<ChartControl>().Single().Series[0].Points;
				// One day of 15-minute windows gives 24 x 4 = 96 points, the last starting at
				// 23.75 h.
				Assert.Equal(96, points.Count);
				Assert.Equal(DateTime.Today, d.AxisX.Range.MinValue);
				Assert.Equal(DateTime.Today.AddDays(1), d.AxisX.Range.MaxValue);
				Assert.Equal(DateTime.Today.AddHours(23.75), points[95].ArgumentValue);
			}
		}
	}
}
