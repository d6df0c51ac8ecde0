/*
 * Runs the PQ events report plugin on recorded events and checks the text of its tables. These
 * cover counts and summed durations per event type and phase, the tables that sort events by
 * extreme voltage and duration, and each record's limits. Some tests change the settings page's
 * controls before calling the plugin. One calls the plugin's Convert directly to check how a row's
 * phase byte is mapped.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using Reports;
using Xunit;

namespace Plugins.Tests
{
	public class ReportsTests
	{
		public ReportsTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "PQEventsReport.eplug.dll";

		/// <summary>The lines from the first that starts with from, up to the next that starts with until.</summary>
		static string[] From(string[] lines, string from, string until = "Substation\\")
		{
			// When no line starts with from, i is -1 and Skip(-1) starts at the first line; the
			// section runs to the next line starting with until, or to the end.
			int i = Array.FindIndex(lines, l => l.StartsWith(from));
			int end = Array.FindIndex(lines, i + 1, l => l.StartsWith(until));
			return lines.Skip(i).Take((end < 0 ? lines.Length : end) - i).ToArray();
		}

		static string[] Report(PQEventsReport plugin, string data, ReportInterval interval = null)
		{
			// Without an interval, the whole data range is reported.
			return PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data(data)), interval ?? ReportInterval.AllData).ToArray();
		}

		static PQEventsReport Plugin()
		{
			PQEventsReport plugin = new PQEventsReport();
			// Loads the stored settings into the page so its controls hold values before a test
			// changes them.
			plugin.SettingPanel.LoadSetting();
			return plugin;
		}

		/// <summary>
		/// Looks the control up by name among the page's direct children only.
		/// </summary>
		static T Control<T>(PQEventsReport plugin, string name) where T : Control { return (T)plugin.SettingPanel.Controls[name]; }

		[Fact]
		public void ReportCountsAndSumsEventsOfEachTypeAndPhaseAndClassifiesThem()
		{
			string[] lines = Run.Lines(Dll, "pqevents.txt");
			// Events of 180 s and more: the power failure (600 s, three-phase), the L2 interruption (200 s), the L1
			// dips of 300 s and 240 s, the swells of 240 s on L1 and L2 that overlap into one of 300 s.
			string[] sum = From(lines, "Phase: |", "Table 2");
			// Each total adds the rows above it: for 3p, 1 + 1 + 2 + 1 is 5 events and 10:00 +
			// 3:20 + 9:00 + 5:00 is 27:20. The power failure counts in every phase column, as
			// phase 3's lone 1 and 10 minutes show.
			Assert.Equal(new[] {
				"Phase: | 1. | 2. | 3. | 3p",
				"Power failure | 1", " | 0:10:00.000",
				"Interruption | 0 | 1 | 0 | 1", " | 0:00:00.000 | 0:03:20.000 | 0:00:00.000 | 0:03:20.000",
				"Dip | 2 | 0 | 0 | 2", " | 0:09:00.000 | 0:00:00.000 | 0:00:00.000 | 0:09:00.000",
				"Swell | 1 | 1 | 0 | 1", " | 0:04:00.000 | 0:04:00.000 | 0:00:00.000 | 0:05:00.000",
				"Total | 4 | 3 | 1 | 5", " | 0:23:00.000 | 0:17:20.000 | 0:10:00.000 | 0:27:20.000" }, sum);
			// Three-phase: the dips at 10:00 make one of 41 % (94.3 V) and 2.3 s; the swell of 121.7 % and 0.3 s.
			string[] p3 = From(lines, "Phase-to-phase", "Phase-to-earth 1");
			Assert.Equal("70 > u ≥ 40 | 0 | 0 | 0 | 1 | 0", p3[3]);
			Assert.Equal(new[] { "u ≥ 120 | 1 | 0 | 0", "120 > u > 110 | 0 | 0 | 0" }, p3.Skip(9).Take(2));
			Assert.Equal("80 > u ≥ 70 | 0 | 0 | 0 | 1 | 0", From(lines, "Phase-to-earth 3")[2]);
			// Records with other limits: a table each; record 2's hysteresis differs between its configurations, record 3
			// (an older device) keeps its limits in 1/100 %.
			Assert.Equal(new[] { "180s | ∞" }, lines.Where(l => l.EndsWith("| ∞")));
			string[] limits = From(lines, "Feeder 1 (Substation)", "Substation\\");
			Assert.Equal(new[] { "Feeder 1 (Substation)", "Dip/sag threshold [%Un] | 90%", "Swell threshold [%Un] | 110%", "Interruption threshold [%Un] | 5%", "Hysteresis | 2%",
				"Feeder 2 (Substation)", "Dip/sag threshold [%Un] | 85%", "Swell threshold [%Un] | 110%", "Interruption threshold [%Un] | 5%", "Hysteresis | Mixed configs",
				"Feeder 3 (Substation)", "Dip/sag threshold [%Un] | 90%", "Swell threshold [%Un] | 110%", "Interruption threshold [%Un] | 5%", "Hysteresis | 2%" }, limits);
		}

		[Fact]
		public void DayPartsCountAnEventOnTheDayItEndsClippedToThatDay()
		{
			string[] lines = Run.Lines(Dll, "pqevents.txt", "--interval", "Day");
			string[] day1 = From(lines, "Monday, 04 March 2024 00:00:00 - Tuesday, 05 March 2024 00:00:00");
			Assert.Contains("Dip | 1 | 0 | 0 | 1", day1);
			Assert.Contains(" | 0:05:00.000 | 0:00:00.000 | 0:00:00.000 | 0:05:00.000", day1);
			Assert.Contains("Total | 2 | 2 | 1 | 3", day1);
			// The dip from 23:58 to 00:02 counts its 2 minutes after midnight.
			string[] day2 = From(lines, "Tuesday, 05 March 2024 00:00:00 - Wednesday, 06 March 2024 00:00:00");
			Assert.Contains("Dip | 1 | 0 | 0 | 1", day2);
			Assert.Contains(" | 0:02:00.000 | 0:00:00.000 | 0:00:00.000 | 0:02:00.000", day2);
			Assert.Contains("Total | 2 | 1 | 0 | 2", day2);
			// Day two's durations: phase 1 has the 2-minute dip tail and the 4-minute swell, 6
			// minutes; 3p has the same dip tail plus the merged 5-minute swell, 7 minutes.
			Assert.Contains(" | 0:06:00.000 | 0:04:00.000 | 0:00:00.000 | 0:07:00.000", day2);
		}

		[Fact]
		public void DurationLimitsAndEventTypesSetOnThePageReachTheReport()
		{
			PQEventsReport plugin = Plugin();
			CheckedListBox events = Control<CheckedListBoxControl>(plugin, "chkEvents");
			events.SetItemChecked(events.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf("Swell"), false);
			Control<SpinEdit>(plugin, "seMinInterval").Value = 200;
			Control<SpinEdit>(plugin, "seMaxInterval").Value = 300;
			string[] lines = Report(plugin, "pqevents.txt");
			// Both limits are inclusive: the interruption of 200 s and the dip of 300 s stay, the power failure goes.
			Assert.Equal(new[] {
				"Phase: | 1. | 2. | 3. | 3p",
				"Power failure | 0", " | 0:00:00.000",
				"Interruption | 0 | 1 | 0 | 1", " | 0:00:00.000 | 0:03:20.000 | 0:00:00.000 | 0:03:20.000",
				"Dip | 2 | 0 | 0 | 2", " | 0:09:00.000 | 0:00:00.000 | 0:00:00.000 | 0:09:00.000",
				"Total | 2 | 1 | 0 | 3", " | 0:09:00.000 | 0:03:20.000 | 0:00:00.000 | 0:12:20.000" }, From(lines, "Phase: |", "Table 2"));
			// The page's duration range is printed as its own row.
			Assert.Contains("200s | 300s", lines);
		}

		[Fact]
		public void PageKeepsOnePhaseKindAndEachKindHasItsColumnsAndTables()
		{
			PQEventsReport plugin = Plugin();
			CheckedListBox phases = Control<CheckedListBoxControl>(plugin, "chkPhase");
			// Unchecking item 1 leaves only the single-phase kind, whose columns and tables
			// follow.
			phases.SetItemChecked(1, false);
			string[] single = Report(plugin, "pqevents.txt");
			Assert.Contains("Phase: | 1. | 2. | 3.", single);
			Assert.Contains("Dip | 2 | 0 | 0", single);
			Assert.Contains("Power failure | 1", single);
			Assert.DoesNotContain("Phase-to-phase", single);
			// The count halves to three, a pair of lines for each phase.
			Assert.Equal(3, single.Count(l => l.StartsWith("Phase-to-earth")) / 2);
			// Unchecking the last kind checks the next one.
			phases.SetItemChecked(0, false);
			// The page's setting object shows the switch: Phases1 cleared and Phases3 set.
			Setting s = (Setting)plugin.SettingPanel.setting;
			Assert.False(s.Phases1);
			Assert.True(s.Phases3);
			string[] three = Report(plugin, "pqevents.txt");
			Assert.Contains("Phase: | 3p", three);
			Assert.Contains("Dip | 2", three);
			Assert.Contains("Swell | 1", three);
			Assert.DoesNotContain(three, l => l.StartsWith("Phase-to-earth"));
		}

		[Fact]
		public void TablesTwoAndThreeCountEachEventInTheCellOfItsExtremeAndDuration()
		{
			// Dip rows run from 90 % down to below 5 %, each column a duration range; Skip(9)
			// further on reaches the swell rows.
			string[] l1 = From(Report(Plugin(), "pqevents-rules.txt"), "Phase-to-earth 1", "Phase-to-earth 2");
			Assert.Equal(new[] {
				"90 > u ≥ 80 | 2 | 0 | 0 | 0 | 0",
				"80 > u ≥ 70 | 0 | 1 | 0 | 0 | 0",
				"70 > u ≥ 40 | 0 | 1 | 0 | 0 | 0",
				"40 > u ≥ 5 | 0 | 0 | 1 | 1 | 0",
				"5 > u | 0 | 0 | 0 | 0 | 1" }, l1.Skip(1).Take(5));
			Assert.Equal(new[] { "u ≥ 120 | 1 | 1 | 0", "120 > u > 110 | 0 | 1 | 1" }, l1.Skip(9).Take(2));
		}

		[Fact]
		public void PhaseByteGivesOneRowAPhaseAndLeavesOutPhase3AndTypesAbove5()
		{
			FileDataSource ds = FileDataSource.Load(Run.Data("pqevents-rules.txt"));
			SmpMeasNameDB rec = ds.Records[1];
			// Convert is called on the raw rows of the second record's archive 5, outside any
			// report.
			XPBaseCollection rows = ds.GetRows(rec, ArchDescriptionDB.CreateArchiveDescription(5, rec.identifyDB), null, 0, null, false);
			XPBaseCollection events = new PQEventsReport().Convert(rows, ds, rec, DateTime.MaxValue, null);
			// 0..2 are L1..L3, 3 is left out, 4 and 9 three-phase, 133 and 135 the set bits of 0..2.
			Assert.Equal(new byte[] { 1, 2, 3, 4, 4, 1, 3, 1, 2, 3 }, events.OfType<SmpArchivePQEventDB>().Select(e => e.phaseN));
			// Each converted event carries its row's configuration; the first one's nominal
			// voltage is 230 V.
			Assert.Equal(230, events.OfType<SmpArchivePQEventDB>().First().conf.installConfig.NomU);
		}

		[Fact]
		public void RecordWithoutEventsGivesTheReportsMessage()
		{
			// The whole output is the one message line.
			Assert.Equal(new[] { "Evaluation of recorded PQ events: No PQ events have been found." }, Run.Lines(Dll, "pqevents-none.txt"));
		}
	}
}
