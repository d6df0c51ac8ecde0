/*
 * Runs the rapid voltage change report plugin on recorded data and checks its text output. One
 * test also checks the colours of the built report. The totals and the worst month, week, day or
 * hour come from the records' ΔU stationary and ΔU maximum counts. Part picks one record's detail
 * table for one period out of the lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Types;
using Xunit;

namespace Plugins.Tests
{
	public class RVCReportTests
	{
		public RVCReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "RVCReport.eplug.dll";

		static string[] Report(string data, params string[] options)
		{
			return Run.Lines(Dll, data, options);
		}

		/// <summary>The record's detail table for the period: the lines from its path and time to the next record's path.</summary>
		static string[] Part(string[] lines, string path, string time)
		{
			// The range stops one short of the end so lines[n + 1] exists; First throws when the
			// path and time lines are not found together.
			int i = Enumerable.Range(0, lines.Length - 1).First(n => lines[n] == path && lines[n + 1] == time);
			// Searching from i + 2 keeps the part's own path line from ending it.
			int end = Array.FindIndex(lines, i + 2, l => l.StartsWith("Substation B\\"));
			return lines.Skip(i).Take((end < 0 ? lines.Length : end) - i).ToArray();
		}

		[Fact]
		public void ReportSumsTheRecordsAndFindsTheWorstPeriods()
		{
			string[] lines = Report("rvc.txt");
			// Feeder 4 is of message version 1 until 16 March; the uni record is skipped.
			Assert.Equal(new[] {
				"Rapid voltage changes", "Part of the data does not contain RVC records", "Not licensed: for evaluation only",
				" | Time | ΔU stationary | ΔU maximum", "Total |  | 71 | 42",
				"Worst Month", "Worst stationary | 2020 March | 66 | 37", "Worst maximum | 2020 March | 66 | 37", "Worst sum | 2020 March | 66 | 37",
				"Worst Week", "Worst stationary | 03/16/2020 - 03/22/2020 | 31 | 5", "Worst maximum | 03/23/2020 - 03/29/2020 | 0 | 26", "Worst sum | 03/16/2020 - 03/22/2020 | 31 | 5",
				"Worst Day", "Worst stationary | 03/18/2020 | 31 | 5", "Worst maximum | 03/25/2020 | 0 | 26", "Worst sum | 03/18/2020 | 31 | 5",
			}, lines.Take(17));
			// Totals trace from the parts: stationary 35 + 31 in March plus 5 in April is 71,
			// maximum 33 + 4 + 5 is 42, and March alone gives the worst month's 66 and 37.
			Assert.Contains("Total | 35 | 33", Part(lines, "Substation B\\Feeder 3", "2020 March"));
			Assert.Contains("Total | 31 | 4", Part(lines, "Substation B\\Feeder 4", "2020 March"));
			Assert.Contains("2020 April | 5 | 5", Part(lines, "Substation B\\Feeder 3", "2020 April"));
			Assert.DoesNotContain("Substation A\\Feeder 1", lines);
		}

		[Fact]
		public void SettingsPageHandsTheSetupToTheReport()
		{
			string png = Path.Combine(Run.TempDir(), "page.png");
			string[] lines = Report("rvc.txt", "--setup", Run.Data("rvc-main.xml"), "--settings", "--png", png);
			Assert.True(File.Exists(png));
			// Main archive: 4 + 30 and 1 + 10 of Feeder 3's additional values; the row without them counts nothing.
			Assert.Contains("Total |  | 34 | 11", lines);
			Assert.Contains("Worst stationary | 03/18/2020 | 30 | 10", lines);
			Assert.DoesNotContain("Substation B\\Feeder 3", lines);
		}

		[Fact]
		public void DayReportBinsPerHourAndARowAtMidnightClosesTheDayBefore()
		{
			string[] lines = Report("rvc.txt", "--interval", "Day");
			Assert.Equal(new[] { "Worst Hour", "Worst stationary | 03/18/2020 12:00 | 30 | 4", "Worst maximum | 03/25/2020 17:00 | 0 | 26", "Worst sum | 03/18/2020 12:00 | 30 | 4" },
				lines.SkipWhile(l => l != "Worst Hour").Take(4));
			Assert.Contains("03/08/2020 | 3 | 2", Part(lines, "Substation B\\Feeder 3", "03/08/2020"));
			Assert.Contains("03/31/2020 | 6 | 2", Part(lines, "Substation B\\Feeder 4", "03/31/2020"));
			// A row stamped at midnight on 9 March closes 8 March, so 9 March never gets a part of
			// its own.
			Assert.DoesNotContain("03/09/2020", lines);
		}

		[Fact]
		public void CountsAboveTheLimitOfTheIntervalAreRed()
		{
			FileDataSource ds = FileDataSource.Load(Run.Data("rvc.txt"));
			RVCReport.eplug.RVCReport plugin = new RVCReport.eplug.RVCReport();
			plugin.SettingPanel.LoadSetting();
			// Built directly with the loaded page settings over the whole recorded range, for the
			// day interval.
			XRSubreport report = plugin.CreateReport(ds.Records.ToList(), new DateRange(new DateTime(2020, 1, 27), new DateTime(2020, 4, 6)), ds, null,
				ReportInterval.Day, new PluginHost.ConsoleOperationManager());
			List<string> red = new List<string>();
			string part = null;
			// An XRLabel with two child labels heads a record's period and sets part to their
			// texts. Each red cell after it is logged as that part, the row's first cell up to any
			// colon, and the cell's column index (1 stationary, 2 maximum).
			foreach (XRControl c in report.ReportSource.Bands.SelectMany(b => b.Controls)) {
				if (c is XRLabel && c.Controls.Count == 2) part = c.Controls[0].Text + " " + c.Controls[1].Text;
				if (c is XRTable t)
					foreach (XRTableRow row in t.Rows)
						red.AddRange(row.Cells.Where(cell => cell.ForeColor == Color.Red).Select(cell => part + ": " + row.Cells[0].Text.Split(':')[0] + " " + row.Cells.IndexOf(cell)));
			}
			// Day limits 24 and 24: Feeder 4's 24 on 4 March is not above it. The total is checked as well as the rows.
			Assert.Equal(new[] { "Total 1", "Worst stationary 1", "Worst maximum 1", "Worst sum 1", "03/18/2020 1" }.Select(s => "Substation B\\Feeder 3 03/18/2020: " + s)
				.Concat(new[] { "Total 2", "Worst stationary 2", "Worst maximum 2", "Worst sum 2", "03/25/2020 2" }.Select(s => "Substation B\\Feeder 3 03/25/2020: " + s)), red);
		}

		[Fact]
		public void NoReportWhenNoConfigurationHasMessageVersion2()
		{
			// With only version 1 messages, the plugin returns no report at all.
			Assert.Equal(new[] { "no report" }, Report("rvc-v1.txt"));
		}
	}
}
