/*
 * Runs the EltaNex report plugin on test data through the Run helpers and checks the text lines it
 * prints. Report writes the given XML fragment as a setup file and passes it with the options.
 * Table cuts one compliance table out of the printed lines after a record's heading. Row reduces a
 * table row to its samples, rate and mark columns. One test instead drives the plugin's setting
 * page in-process and reports through PluginHost.Program, with no setup file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using ENVIS.Facade;
using ENVIS.Model;
using Xunit;

namespace Plugins.Tests
{
	public class EltaNexTests
	{
		/// <summary>
		/// The expected strings are written with dot decimals and month/day/year dates, which the
		/// invariant culture on the test thread gives on any machine.
		/// </summary>
		public EltaNexTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "EltaNex.eplug.dll";

		/// <summary>The report with the page's settings of the XML elements given.</summary>
		static string[] Report(string data, string setup, params string[] options)
		{
			// Every call overwrites the same setup.xml. An empty fragment still gives an empty
			// Setting element in the EltaNex namespace, and --setup goes after the caller's
			// options.
			string file = Path.Combine(Run.TempDir(), "setup.xml");
			File.WriteAllText(file, "<Setting xmlns=\"EltaNex\">" + setup + "</Setting>");
			return Run.Lines(Dll, data, options.Concat(new[] { "--setup", file }).ToArray());
		}

		/// <summary>The compliance table with that header after the record's path: the header and its seven rows.</summary>
		static string[] Table(string[] lines, string path, string header)
		{
			// The header is searched from the path's index on, so the same header under an earlier
			// record is not picked. The eight lines taken are the header and its seven rows.
			int i = Array.IndexOf(lines, header, Array.IndexOf(lines, path));
			return lines.Skip(i).Take(8).ToArray();
		}

		/// <summary>The row of the quantity: samples, shares and marks.</summary>
		static string Row(string[] table, string quantity)
		{
			// Rows start with "[quantity, " and split on " | " into name, samples, condition, rate
			// and mark, so the name and condition (columns 0 and 2) are dropped. First throws when
			// no row matches.
			string[] c = table.First(l => l.StartsWith("[" + quantity + ", ")).Split(new[] { " | " }, StringSplitOptions.None);
			return string.Join(" | ", c[1], c[3], c[4]);
		}

		[Fact]
		public void WeekReportMarksEachClassAndGivesTheShares()
		{
			string[] lines = Report("eltanex.txt", "", "--interval", "Week");
			Assert.Equal("Power quality evaluation according to EN 61000-2-4", lines[1]);
			// U1's h5 at 4 % in 2 of 8 rows: over class 1's 3 %, within class 2's 6 % and class 3's 8 %; Feeder 2 has no archive 4.
			Assert.Equal(new[] { "Record |  | 03/04/2024", "Plant\\Feeder 1 | [Class 1 / Class 2 / Class 3] | [û / ü / ü]",
				"Plant\\Feeder 2 | [Class 1 / Class 2 / Class 3] | [- / - / -]" }, lines.Skip(3).Take(3));
			// Only a record with data gets a detail section: its path, the week's range and the
			// source line.
			Assert.Equal(new[] { "Plant\\Feeder 1", "03/04/2024 - 03/11/2024", "Source: PQ main values, Aggregation interval: 10 minutes" }, lines.Skip(6).Take(3));
			string[] c1 = Table(lines, "Plant\\Feeder 1", "Class 1 | Measured samples | Compliance condition (EN 61000-2-4) | Compliance rate | Complies");
			// Two of eight rows over 3 % give (8 - 2) / 8 = 75.00 and a failing mark for Class 1,
			// while Classes 2 and 3 keep all eight.
			Assert.Equal("8 [8 / 8 / 8] | [75.00 / 100.00 / 100.00] | [No / Yes / Yes]", Row(c1, "Harmonic voltage"));
			// 211.6 V and 248.4 V are 92 % and 108 % of the 230 V nominal.
			Assert.Contains("211.6V(92%) < Un < 248.4V(108%)", c1.First(l => l.StartsWith("[Voltage")));
			Assert.Contains("Not multiples of 3 / 5, 3.0 %, 75.00, 100.00, 100.00 / 7, 3.0 %, 100.00", lines.First(l => l.StartsWith("[3, 3.0 %, ")));
			string[] c2 = Table(lines, "Plant\\Feeder 1", "Class 2 | Measured samples | Compliance condition (EN 61000-2-4) | Compliance rate | Complies");
			Assert.Equal("8 [8 / 8 / 8] | [100.00 / 100.00 / 100.00] | [Yes / Yes / Yes]", Row(c2, "Harmonic voltage"));
			Assert.DoesNotContain("Plant\\Feeder 2", lines.Skip(6));
		}

		[Fact]
		public void WholeRangeIsOneColumnHeadedWithTheDataRange()
		{
			// Without --interval the whole data range, from first to last timestamp, is one
			// column.
			string[] lines = Report("eltanex.txt", "");
			Assert.Equal(new[] { "Record |  | 03/04/2024 00:10 - 03/06/2024 12:10", "Plant\\Feeder 1 | [Class 1 / Class 2 / Class 3] | [û / ü / ü]" }, lines.Skip(3).Take(2));
		}

		[Fact]
		public void SetupFileOnThePageGivesEN61000_2_2WithClass2LimitsOnly()
		{
			string png = Path.Combine(Run.TempDir(), "page.png");
			string[] lines = Report("eltanex.txt", "<EN>0</EN>", "--interval", "Week", "--settings", "--png", png);
			Assert.True(File.Exists(png));
			// With --settings the output has one more line before the report, so dropping it keeps
			// the indexes used by the other tests.
			lines = lines.Skip(1).ToArray();
			Assert.Equal("Power quality evaluation according to EN 61000-2-2", lines[1]);
			// One standard class gives a single mark per record, with no class brackets.
			Assert.Equal(new[] { "Record | 03/04/2024", "Plant\\Feeder 1 | ü", "Plant\\Feeder 2 | -" }, lines.Skip(3).Take(3));
			string[] c2 = Table(lines, "Plant\\Feeder 1", " | Measured samples | Compliance condition (EN 61000-2-2) | Compliance rate | Complies");
			Assert.Equal("8 [8 / 8 / 8] | [100.00 / 100.00 / 100.00] | [Yes / Yes / Yes]", Row(c2, "Harmonic voltage"));
			// 207 V and 253 V are 90 % and 110 % of 230 V.
			Assert.Contains("207V(90%) < Un < 253V(110%)", c2.First(l => l.StartsWith("[Voltage")));
			Assert.Contains("THD < 8%", c2.First(l => l.StartsWith("[THD")));
			Assert.DoesNotContain(lines, l => l.StartsWith("Class "));
		}

		[Fact]
		public void StandardsExcludeEachOtherAndThePageReachesTheReport()
		{
			EltaNex.eplug.EltaNex plugin = new EltaNex.eplug.EltaNex();
			EltaNex.eplug.SettingPanel page = (EltaNex.eplug.SettingPanel)plugin.SettingPanel;
			// LoadSetting fills the controls before they are read, and afterwards the EN 61000-2-4
			// button is checked.
			page.LoadSetting();
			Assert.True(page.rbEN4.Checked);
			page.rbEN12.Checked = true;
			Assert.False(page.rbEN2.Checked || page.rbEN4.Checked);
			page.chkDetails.Checked = false;
			// The report runs in-process on the same plugin object, so the page's state picks the
			// standard and turns off the details, with no setup file involved.
			string[] lines = PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data("eltanex.txt")), ReportInterval.Week).ToArray();
			Assert.Equal("Power quality evaluation according to EN 61000-2-12", lines[1]);
			// Comparing the whole of Skip(3) shows that nothing follows the summary when details
			// are off.
			Assert.Equal(new[] { "Record | 03/04/2024", "Plant\\Feeder 1 | ü", "Plant\\Feeder 2 | -" }, lines.Skip(3));
		}

		[Fact]
		public void SixtyHertzBandsAndOneSampleOutsideFailEveryClass()
		{
			string[] lines = Report("eltanex-rules.txt", "<HarmTable>false</HarmTable>", "--interval", "Week");
			Assert.Equal(new[] { "Rules\\60 Hz | [Class 1 / Class 2 / Class 3] | [û / û / û]", "Rules\\Pst | [Class 1 / Class 2 / Class 3] | [û / û / û]",
				"Rules\\OK | [Class 1 / Class 2 / Class 3] | [ü / ü / ü]" }, lines.Skip(4).Take(3));
			// 58.9 Hz is inside 98 % of 60 Hz but outside the 60 Hz band.
			string[] hz = Table(lines, "Rules\\60 Hz", "Class 3 | Measured samples | Compliance condition (EN 61000-2-4) | Compliance rate | Complies");
			// Two of three samples inside the 60 Hz band give 66.66, cut to two decimals. Because
			// the condition asks for 100 %, the record fails.
			Assert.Equal("[Frequency, ] | 3 | 100 % of samples in one Week 58.998Hz < f < 61.002Hz | 66.66 | No", hz[1]);
			// Pst 1 is at the limit and complies; one 1.01 of three fails; without a configuration the bands are the host's defaults.
			string[] pst = Table(lines, "Rules\\Pst", "Class 3 | Measured samples | Compliance condition (EN 61000-2-4) | Compliance rate | Complies");
			// Classes 2 and 3 pass with 100.00, so only Class 1's limit is crossed by the single
			// high sample.
			Assert.Equal("3 [3 / 3 / 3] | [66.66 / 100.00 / 100.00] | [No / Yes / Yes]", Row(pst, "PST"));
			Assert.Contains("47Hz < f < 52Hz", pst[1]);
		}

		[Fact]
		public void HideOKListsOnlyTheCompliantRecordsAndHidesTheirDetails()
		{
			// HideOK moves the compliant records into their own first block, headed by the data
			// range, before the weekly block of the others.
			string[] lines = Report("eltanex-rules.txt", "<HideOK>true</HideOK><HarmTable>false</HarmTable>", "--interval", "Week");
			Assert.Equal(new[] { "Record |  | 03/04/2024 00:00 - 03/04/2024 10:20", "Rules\\OK | [Class 1 / Class 2 / Class 3] | [ü / ü / ü]", "Record |  | 03/04/2024",
				"Rules\\60 Hz | [Class 1 / Class 2 / Class 3] | [û / û / û]", "Rules\\Pst | [Class 1 / Class 2 / Class 3] | [û / û / û]" }, lines.Skip(3).Take(5));
			// The compliant record gets no detail heading, while a failing one still does.
			Assert.DoesNotContain("Rules\\OK", lines);
			Assert.Contains("Rules\\Pst", lines);
		}

		[Fact]
		public void WithoutTheSourceArchiveNoRecordIsMarked()
		{
			// The averages (archive 0) as the source: no record has them.
			string[] lines = Report("eltanex-rules.txt", "<UsePQMain>false</UsePQMain>", "--interval", "Week");
			// Skip(3) is compared whole: with no source archive every mark is "-" and no detail
			// sections follow.
			Assert.Equal(new[] { "Record |  | 03/04/2024", "Rules\\60 Hz | [Class 1 / Class 2 / Class 3] | [- / - / -]", "Rules\\Pst | [Class 1 / Class 2 / Class 3] | [- / - / -]",
				"Rules\\OK | [Class 1 / Class 2 / Class 3] | [- / - / -]" }, lines.Skip(3));
		}
	}
}
