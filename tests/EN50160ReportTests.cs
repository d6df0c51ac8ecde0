using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using Xunit;

namespace Plugins.Tests
{
	public class EN50160ReportTests
	{
		public EN50160ReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "EN50160Report.eplug.dll";

		static string[] Report(string data, params string[] options)
		{
			return Run.Lines(Dll, data, options);
		}

		/// <summary>The details of the record for the part: from its path and the part's time to the next record's path.</summary>
		static string[] Part(string[] lines, string path, string time)
		{
			int i = Enumerable.Range(0, lines.Length - 1).First(n => lines[n] == path && lines[n + 1] == time);
			int end = Array.FindIndex(lines, i + 2, l => l.StartsWith("Substation A\\") || l.StartsWith("Rules\\"));
			return lines.Skip(i).Take((end < 0 ? lines.Length : end) - i).ToArray();
		}

		/// <summary>The compliance table's row of the quantity without the condition: name, samples, shares, marks.</summary>
		static string Row(string[] part, string quantity)
		{
			string[] c = part.First(l => l.StartsWith("[" + quantity + ", ")).Split(new[] { " | " }, StringSplitOptions.None);
			return string.Join(" | ", c[1], c[3], c[4]);
		}

		[Fact]
		public void WeekReportGivesTheSharesMarksDisDipCellsAndEventLists()
		{
			string[] lines = Report("en50160.txt", "--interval", "Week");
			Assert.Equal(new[] { "Record |  | 03/02/2020 | 03/09/2020",
				"Substation A\\Feeder 1 | [Compliance / OV / UV] | [ü / 0 / 0] | [ü / 0 / 0]",
				"Substation A\\Feeder 2 | [Compliance / OV / UV] | [û / 1 / 2] | [û / 0 / 1]" }, lines.Skip(2).Take(3));
			// Feeder 2, week 1: 4 of 20 rows with U1 at 200 V (87 %); its THD limit is 6 %. The 210 V dip is inside 90 % and
			// only listed; the type 4 row of week 2 is no voltage event.
			string[] w1 = Part(lines, "Substation A\\Feeder 2", "03/02/2020 - 03/09/2020");
			Assert.Equal("20 [20 / 20 / 20] | [80.00 / 100.00 / 100.00] | [No / Yes / Yes]", Row(w1, "Voltage 1"));
			Assert.Contains("[% THD, [Phase 1 / Phase 2 / Phase 3]] | 20 [20 / 20 / 20] | 95% of samples in one Week THD < 6% | [100.00 / 100.00 / 100.00] | [Yes / Yes / Yes]", w1);
			Assert.Contains("120<U≤140 | 1 | - - | - - | - - | - - | - - | - - | - - | - -", w1);
			Assert.Contains("40≤U<70 | - - | - - | 1 | - - | - - | - - | - - | - - | - -", w1);
			Assert.Equal(new[] { "Tuesday, 03 March 2020 08:00:00 | 250 ms | L1 | Dip | 150.0V", "Thursday, 05 March 2020 09:30:00 | 1 s | L3 | Dip | 210.0V" }, Events(w1, "Undervoltage"));
			// Week 2: 2 of 20 rows with h5 of U2 at 7 % (limit 6 %).
			string[] w2 = Part(lines, "Substation A\\Feeder 2", "03/09/2020 - 03/16/2020");
			Assert.Equal("20 [20 / 20 / 20] | [100.00 / 90.00 / 100.00] | [Yes / No / Yes]", Row(w2, "Harmonic voltage"));
			Assert.StartsWith("[5, 6.0 %, 90.00 / ", w2.SkipWhile(l => l != "Individual harmonic limits Phase 2").ElementAt(3));
			Assert.Contains("U<5 | - - | - - | - - | - - | - - | - - | - - | - - | 1", w2);
			Assert.Contains("Voltage Events: No events have been found", Part(lines, "Substation A\\Feeder 1", "03/09/2020 - 03/16/2020"));
		}

		[Fact]
		public void SettingsPageHandsItsLimitsToTheReportAndHidesCompliantRecords()
		{
			string png = Path.Combine(Run.TempDir(), "page.png");
			string[] lines = Report("en50160.txt", "--interval", "Week", "--setup", Run.Data("en50160-limits.xml"), "--settings", "--png", png);
			Assert.True(File.Exists(png));
			// Custom limits: voltage from 85 % in 95 % of the values, h5 8 %; Feeder 2 complies with them, but has events.
			// Only the compliant Feeder 1 is in the table of records that comply, and its details are hidden.
			Assert.Equal(new[] { "Substation A\\Feeder 1 | [Compliance / OV / UV] | [ü / 0 / 0]", "Record |  | 03/02/2020 | 03/09/2020",
				"Substation A\\Feeder 2 | [Compliance / OV / UV] | [ü / 1 / 2] | [ü / 0 / 1]" }, lines.SkipWhile(l => !l.StartsWith("Record |")).Skip(1).Take(3));
			Assert.DoesNotContain("Substation A\\Feeder 1", lines);
			string[] w1 = Part(lines, "Substation A\\Feeder 2", "03/02/2020 - 03/09/2020");
			Assert.Contains("[Voltage 1, [Phase 1 / Phase 2 / Phase 3]] | 20 [20 / 20 / 20] | 95% of samples in one Week 85% < Un < 110% | [100.00 / 100.00 / 100.00] | [Yes / Yes / Yes]", w1);
			Assert.StartsWith("[5, 8.0 %, 100.00 / ", w1.SkipWhile(l => l != "Individual harmonic limits Phase 1").ElementAt(3));
		}

		[Fact]
		public void WeekStatisticsSharePerPhaseWithoutDataAndWithTheLimitsInForce()
		{
			string[] lines = Report("en50160-rules.txt");
			// No configuration: the EN 50160 limits, both ends of a band within; 8 rows, no U3, unbalance, Plt.
			string[] d = Part(lines, "Rules\\Defaults", lines.First(l => l.StartsWith("03/02/2020 00:10 - ")));
			Assert.Equal(new[] { "8 | 100.00 | Yes", "8 | 87.50 | No", "8 [8 / 8 / 8] | [87.50 / 87.50 / - - -] | [No / No / No]",
				"8 [8 / 8 / 8] | [100.00 / 87.50 / - - -] | [Yes / No / No]", "8 | - - - | No", "8 [8 / 8 / 8] | [87.50 / - - - / - - -] | [No / No / No]",
				"8 [8 / 8 / 8] | [100.00 / 87.50 / - - -] | [Yes / No / No]", "8 [8 / 8 / 8] | [- - - / - - - / - - -] | [No / No / No]" },
				new[] { "Frequency 1", "Frequency 2", "Voltage 1", "Voltage 2", "Unbalance", "Harmonic voltage", "% THD", "Plt" }.Select(q => Row(d, q)));
			Assert.Contains("THD < 8%", d.First(l => l.StartsWith("[% THD")));
			Assert.Contains("series  U3: Voltage 1=100 Voltage 2=100 Harmonic voltage=100 % THD=100 Plt=100", d);
			// cType 3: the phase values are line-to-line, against 230 V x sqrt 3; the configuration's band starts at 95 %.
			string[] l2l = Part(lines, "Rules\\Line to line", d[1]);
			Assert.Equal("4 [4 / 4 / 4] | [75.00 / - - - / - - -] | [No / No / No]", Row(l2l, "Voltage 1"));
			Assert.Contains("95% < Un < 110%", l2l.First(l => l.StartsWith("[Voltage 1")));
			Assert.Equal("Rules\\Line to line | [Compliance / OV / UV] | [û / 0 / 0]", lines[4]);
		}

		[Fact]
		public void DisDipCellsTakeTheEdgesOfTheBandsAndDurations()
		{
			string[] lines = Report("en50160-events.txt");
			// 100 V nominal. Inside 90..115 % (90 V, 115 V, 100 V) and under 10 ms events are listed only.
			Assert.Equal(new[] {
				"U>200 | - - | - - | - - | - - | - - | - - | - - | - - | - -",
				"160<U≤200 | - - | - - | - - | - - | - - | - - | - - | - - | - -",
				"140<U≤160 | - - | - - | - - | - - | - - | - - | - - | - - | - -",
				"120<U≤140 | - - | - - | - - | - - | - - | - - | - - | - - | - -",
				"115<U≤120 | 2 | - - | - - | - - | - - | - - | - - | - - | - -",
				"Undervoltage",
				"85≤U<90 | 2 | - - | - - | - - | - - | - - | - - | - - | - -",
				"70≤U<85 | 1 | 1 | - - | - - | - - | - - | - - | 1 | 1",
				"40≤U<70 | - - | - - | - - | - - | - - | - - | - - | - - | - -",
				"5≤U<40 | 1 | - - | - - | - - | - - | - - | - - | - - | - -",
				"U<5 | 1 | - - | - - | - - | - - | - - | - - | - - | - -" }, lines.SkipWhile(l => l != "Overvoltage").Skip(1).Take(11));
			// Without archive 4 there is no compliance mark; overvoltages are listed from the highest, undervoltages from the lowest.
			Assert.Equal("Events\\Edges | [Compliance / OV / UV] | [- / 4 / 10]", lines[3]);
			Assert.Equal(new[] { "120.0V", "115.1V", "115.0V", "100.0V" }, Events(lines, "Overvoltage").Select(Maximum));
			Assert.Equal(new[] { "4.900V", "5.000V", "80.00V", "80.00V", "80.00V", "80.00V", "80.00V", "85.00V", "89.90V", "90.00V" }, Events(lines, "Undervoltage").Select(Maximum));
		}

		/// <summary>The rows of the event list of that caption.</summary>
		static string[] Events(string[] lines, string caption)
		{
			int i = Enumerable.Range(0, lines.Length - 1).First(n => lines[n] == caption && lines[n + 1].StartsWith("Start of event"));
			return lines.Skip(i + 2).TakeWhile(l => l.Contains(" 2020 ")).ToArray();
		}

		static string Maximum(string eventRow) { return eventRow.Split(new[] { " | " }, StringSplitOptions.None)[4]; }

		[Fact]
		public void GraphPlugInGetsTheHarmonicsInPercentOfTheRecordsLimits()
		{
			// The configuration's HARM gives h5 6 %: 6.9 V is 3 % of 230 V (50 % of the limit), 16.1 V 7 %.
			string[] w2 = Part(Report("en50160.txt", "--interval", "Week", "--setup", Run.Data("en50160-graph.xml")), "Substation A\\Feeder 2", "03/09/2020 - 03/16/2020");
			Assert.Equal("Graph", w2[2]);
			Assert.StartsWith("series Harmonics/Uh_U2_h,5_C [% Limit]: 2020-03-09 00:10=116.666", w2.Single(l => l.StartsWith("series Harmonics/Uh_U2_h,5_C")));
			Assert.Contains(" 2020-03-09 00:30=50 ", w2.Single(l => l.StartsWith("series Harmonics/Uh_U2_h,5_C")));
		}

		[Fact]
		public void SummaryOrDetailsStaysOnAndPageChecksReachTheReport()
		{
			EN50160Report.eplug.EN50160Report plugin = new EN50160Report.eplug.EN50160Report();
			EN50160Report.eplug.SettingPanel page = (EN50160Report.eplug.SettingPanel)plugin.SettingPanel;
			page.LoadSetting();
			CheckBox summary = page.Controls.Find("chkSummary", true).OfType<CheckBox>().Single(), details = page.Controls.Find("chkDetails", true).OfType<CheckBox>().Single();
			summary.Checked = false;
			details.Checked = false;
			Assert.True(summary.Checked);
			page.chkShowOvervoltage.Checked = page.chkShowUndervoltage.Checked = false;
			string[] lines = PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data("en50160.txt")), ReportInterval.Week).ToArray();
			Assert.Equal(new[] { "Record |  | 03/02/2020 | 03/09/2020", "Substation A\\Feeder 1 | Compliance | ü | ü", "Substation A\\Feeder 2 | Compliance | û | û" }, lines.Skip(2));
		}
	}
}
