/*
 * Runs the RCM report plugin on one data file under different settings and checks its text output.
 * For each record, the output gives the time each residual-current channel spends in each state
 * and lists the limit crossings. Report wraps the given setting elements in a setup file. Part
 * cuts one record's lines out, and Crossing and Crossings build and pick the dated crossing rows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using Xunit;

namespace Plugins.Tests
{
	public class RCMReportTests
	{
		public RCMReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "RCMReport.eplug.dll";

		/// <summary>The report with the page's settings of the XML elements given.</summary>
		static string[] Report(string setup)
		{
			string file = Path.Combine(Run.TempDir(), "setup.xml");
			// The root element carries the plugin's namespace, and the setup elements passed in go
			// straight inside it.
			File.WriteAllText(file, "<Setting xmlns=\"RCMReport\">" + setup + "</Setting>");
			return Run.Lines(Dll, "rcm.txt", "--setup", file);
		}

		/// <summary>The lines of the record's part, up to the next record or the no-data list.</summary>
		static string[] Part(string[] lines, string path)
		{
			int i = Array.IndexOf(lines, path);
			// The part ends at the next record's path or at the no-data list; with neither, it
			// runs to the last line.
			int end = Array.FindIndex(lines, i + 1, l => l.StartsWith("Plant\\") || l.StartsWith("There is no"));
			return lines.Skip(i).Take((end < 0 ? lines.Length : end) - i).ToArray();
		}

		static string Crossing(string start, string end, string rest)
		{
			return "01/15/2024 " + start + " | 01/15/2024 " + end + " | " + rest;
		}

		static string[] Crossings(string[] lines)
		{
			// Crossing rows are picked as the lines that begin with the recording's date and hold
			// a column separator.
			return lines.Where(l => l.StartsWith("01/15/2024") && l.Contains(" | ")).ToArray();
		}

		[Fact]
		public void ReportSumsTheTimeInEachStateAndListsTheCrossings()
		{
			string[] lines = Report("");
			Assert.Equal("Residual current (RCM) report", lines[0]);
			// Saved warning and low limits, the page's critical limit; 200 mA is not above 200.
			string[] a = Part(lines, "Plant\\A");
			Assert.Contains("Warning above 50 mA; Critical above 200 mA; Low below 2 mA", a);
			Assert.Contains("Channel | OK | Low | Warning | Critical", a);
			// IΔ1's states add up to the hour recorded: 20 + 10 + 20 + 10 minutes, matching IΔ2's
			// 60 minutes of OK.
			Assert.Contains("IΔ1 | 00:20:00 | 00:10:00 | 00:20:00 | 00:10:00", a);
			Assert.Contains("IΔ2 | 01:00:00 | 00:00:00 | 00:00:00 | 00:00:00", a);
			Assert.Equal(new[] {
				Crossing("00:10:00", "00:20:00", "IΔ1 | Warning | 60"),
				Crossing("00:20:00", "00:30:00", "IΔ1 | Critical | 250"),
				Crossing("00:30:00", "00:40:00", "IΔ1 | Warning | 200"),
				Crossing("00:40:00", "00:50:00", "IΔ1 | Low | 1"),
			}, Crossings(a));
			Assert.Contains("IΔ1 | 00:20:00 | 00:00:00 | 00:00:00 | 00:00:00", Part(lines, "Plant\\B"));
			Assert.Equal(new[] { "There is no required data to create the report in the following records", "Plant\\C" }, lines.Skip(lines.Length - 2));
		}

		[Fact]
		public void RowsOfBothArchiveLinesCountInTheirStates()
		{
			// The page's limits 100, 200 and 5 mA; IΔ2 only in the second line's two rows.
			string[] d = Part(Report(""), "Plant\\D");
			Assert.Contains("IΔ1 | 00:30:00 | 00:00:00 | 00:00:00 | 00:10:00", d);
			Assert.Contains("IΔ2 | 00:20:00 | 00:00:00 | 00:00:00 | 00:00:00", d);
		}

		[Fact]
		public void UncheckedLimitsAreNotEvaluated()
		{
			string[] a = Part(Report("<Critical>false</Critical><Low>false</Low>"), "Plant\\A");
			Assert.Contains("Warning above 50 mA", a);
			Assert.Contains("Channel | OK | Warning", a);
			// With Low and Critical off, the Low interval counts as OK (20 + 10 minutes) and all
			// the rest as Warning.
			Assert.Contains("IΔ1 | 00:30:00 | 00:30:00", a);
			// The three intervals above 50 mA join into one crossing from 00:10 to 00:40, reported
			// with 250, the largest of 60, 250 and 200.
			Assert.Equal(new[] { Crossing("00:10:00", "00:40:00", "IΔ1 | Warning | 250") }, Crossings(a));
		}

		[Fact]
		public void WithoutSavedLimitsThePageLimitsApply()
		{
			string[] a = Part(Report("<UseSavedLimits>false</UseSavedLimits>"), "Plant\\A");
			Assert.Contains("Warning above 100 mA; Critical above 200 mA; Low below 5 mA", a);
			// Under the page's limits the hour splits into 30, 10, 10 and 10 minutes.
			Assert.Contains("IΔ1 | 00:30:00 | 00:10:00 | 00:10:00 | 00:10:00", a);
		}

		[Fact]
		public void MaximumValuesChosenOnThePageReachTheReport()
		{
			RCMReport.eplug.RCMReport plugin = new RCMReport.eplug.RCMReport();
			plugin.SettingPanel.LoadSetting();
			// Checks the Maximum values button of the page's single radio group before the report
			// is built from the plugin directly.
			plugin.SettingPanel.Controls.OfType<RadioGroup>().Single().Controls.OfType<RadioButton>().Single(r => r.Text == "Maximum values").Checked = true;
			string[] lines = PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data("rcm.txt")), ReportInterval.AllData).ToArray();
			string[] a = Part(lines, "Plant\\A");
			Assert.Contains("IΔ1 | 00:30:00 | 00:00:00 | 00:10:00 | 00:20:00", a);
			Assert.Contains(Crossing("00:20:00", "00:40:00", "IΔ1 | Critical | 300"), a);
		}

		[Fact]
		public void SummaryInPercentOrAsTheWorstState()
		{
			// Percent of the hour: 20 of 60 minutes is 33.3 % and 10 of 60 is 16.7 %.
			Assert.Contains("IΔ1 | 33.3 % | 16.7 % | 33.3 % | 16.7 %", Report("<Percent>true</Percent>"));
			string[] worst = Report("<DetailedSummary>false</DetailedSummary><Details>false</Details>");
			// Without the detailed summary each channel shows only its worst state, and without
			// details there are no crossing rows.
			Assert.Equal(new[] { "Channel | State", "IΔ1 | Critical", "IΔ2 | OK" }, Part(worst, "Plant\\A").Where(l => l.Contains(" | ")));
			Assert.Empty(Crossings(worst));
		}

		[Fact]
		public void HideOKLeavesOutRecordsAndChannelsWithoutCrossing()
		{
			string[] lines = Report("<HideOK>true</HideOK>");
			Assert.Contains("IΔ1 | 00:20:00 | 00:10:00 | 00:20:00 | 00:10:00", lines);
			Assert.DoesNotContain(lines, l => l.StartsWith("IΔ2"));
			// Plant\B's only channel stays OK throughout, so its whole record is left out.
			Assert.DoesNotContain("Plant\\B", lines);
		}
	}
}
