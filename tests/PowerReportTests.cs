/*
 * Checks the power report plugin in two ways. Most tests run it through the example host and look
 * for exact table lines, which Part cuts into one record's section. Others drive Power3PCalc, Sum
 * and the settings page directly. The constructor sets the invariant culture, so numbers print as
 * "2.300" and dates as "03/04/2024"; the expected strings depend on it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using PowerReport.eplug;
using Xunit;

namespace Plugins.Tests
{
	public class PowerReportTests
	{
		public PowerReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "PowerReport.eplug.dll";

		/// <summary>The lines of the record's part of the report that starts with the record's path and the part's time.</summary>
		static string[] Part(string[] lines, string path, string time = null)
		{
			// The range stops one short of the end, so lines[n + 1] is always in range. When no
			// line matches, First throws and the test fails there.
			int i = Enumerable.Range(0, lines.Length - 1).First(n => lines[n] == path && (time == null || lines[n + 1] == time));
			// The search starts after the path line and the date line. The part ends at the next
			// "Plant\" path, or at the end of the output when FindIndex returns -1.
			int end = Array.FindIndex(lines, i + 2, l => l.StartsWith("Plant\\"));
			return lines.Skip(i).Take((end < 0 ? lines.Length : end) - i).ToArray();
		}

		static string[] Report(string data, params string[] options)
		{
			return Run.Lines(Dll, data, options);
		}

		[Fact]
		public void ReportByDayComputesPerPhaseAndThreePhaseTables()
		{
			string[] lines = Report("power.txt", "--interval", "Day");
			// Feeder C lacks the needed quantities, so it is named in the list at the top instead
			// of getting tables.
			Assert.Equal(new[] { "IEEE 1459 power analysis", "There is no required data to create the report in the following records", "Plant\\Feeder C" }, lines.Take(3));
			// Balanced: S = 230 V x 10 A, S1 = 230 x 8, SN = 230 x 6, N = sqrt(2300² - 1472²), three phases 3x.
			string[] a = Part(lines, "Plant\\Feeder A", "03/04/2024");
			Assert.Contains("Quantity | Phase 1 | Phase 2 | Phase 3", a);
			Assert.Contains("S [kVA] | 2.300 | 2.300 | 2.300", a);
			Assert.Contains("SN [kVA] | 1.380 | 1.380 | 1.380", a);
			Assert.Contains("N [kvar] | 1.767 | 1.767 | 1.767", a);
			Assert.Contains("PF | 0.6400 | 0.6400 | 0.6400", a);
			Assert.Contains(" | 6.900 | 5.520 | 5.520 | 0 | 4.140 |  | 0", a);
			Assert.Contains(" | 4.416 | 4.416 | 0", a);
			Assert.Contains(" | 5.302 | 3.312 | 4.140 | 0 | 0", a);
			Assert.Contains("P [kW] | 3.450 | 2.300 | 1.150", Part(lines, "Plant\\Feeder B", "03/04/2024"));
			// The second day of record 1 averages a row with twice the current: S (2300 + 4600) / 2.
			string[] a2 = Part(lines, "Plant\\Feeder A", "03/05/2024");
			Assert.Contains("S [kVA] | 3.450 | 3.450 | 3.450", a2);
			Assert.Contains(" | 10.35 | 8.280 | 8.280 | 0 | 6.210 |  | 0", a2);
			// Feeder A and Feeder B each get one part per day, and each part carries its date
			// line.
			Assert.Equal(new[] { "03/04/2024", "03/04/2024", "03/05/2024", "03/05/2024" }, lines.Where(l => l.StartsWith("03/")));
		}

		[Fact]
		public void RecordsWithoutArchive0RowsGiveNoReport()
		{
			// Without archive 0 rows, this single line is the whole output.
			Assert.Equal(new[] { "no report" }, Report("power-nodata.txt"));
		}

		[Fact]
		public void OnlyAnUnbalancedLoadHasUnbalancePower()
		{
			FileDataSource ds = FileDataSource.Load(Run.Data("power.txt"));
			Power3PCalc c = new Power3PCalc();
			// Balanced, 36.87° lagging: all of Se1 is positive-sequence power.
			Assert.True(c.Calculate(ds.File.Rows(ds.Records[0], 0).First()));
			Assert.Equal(5520, c.S1Plus, 0);
			Assert.Equal(0, c.S1U, 0);
			Assert.Equal(0, c.S1US1Plus, 3);
			// 15, 10 and 5 A in phase with their voltages: Se1 = 3 x 230 x sqrt(425/3) A, S1+ = 3 x 230 x 10 A,
			// and the nonactive power is all unbalance power.
			Assert.True(c.Calculate(ds.File.Rows(ds.Records[1], 0).First()));
			Assert.Equal(6900, c.S1Plus, 0);
			Assert.Equal(Math.Sqrt(690.0 * 690 * 425 / 3 - 6900.0 * 6900), c.S1U, 0);
			Assert.Equal(0.6455, c.S1US1Plus, 4);
			Assert.Equal(c.S1U, c.N, 0);
			// With P = 230 x (15 + 10 + 5) = 6900 W and Se1 = 690 x sqrt(425/3) ≈ 8212 VA, the
			// power factor is 6900 / 8212 ≈ 0.8402.
			Assert.Equal(0.8402, c.PF, 4);
		}

		[Fact]
		public void AverageIsTheMeanAndMaximumTheSignedExtreme()
		{
			// The NaN is not counted, so cnt is 2 and the mean is (1000 - 3000) / 2. maxAbs keeps
			// the value of largest magnitude with its sign, and stays -Infinity when nothing is
			// added.
			Sum s = new Sum(float.MaxValue, float.MinValue);
			s.Add(1000);
			s.Add(-3000);
			s.Add(float.NaN);
			Assert.Equal(2, s.cnt);
			Assert.Equal(-1000, s.val);
			Assert.Equal(-3000, s.maxAbs);
			Assert.Equal(float.NegativeInfinity, new Sum(float.MaxValue, float.MinValue).maxAbs);

			// The same rows through the report, first with the page's default (averages), then with
			// "Maximum values" clicked on the settings page.
			PowerReport.eplug.PowerReport plugin = new PowerReport.eplug.PowerReport();
			// The page's setting is loaded before the first report, so that report uses the page's
			// defaults.
			plugin.SettingPanel.LoadSetting();
			FileDataSource ds = FileDataSource.Load(Run.Data("power-rules.txt"));
			string[] avg = Part(PluginHost.Program.Report(plugin, ds, new ReportInterval(ReportIntervalEnum.wholePeriod)).ToArray(), "Plant\\Signed");
			Assert.Contains("P [kW] | -1.000 | -1.000 | -1.000", avg);
			Assert.Contains(" | -3.000 | -3.450 | 0", avg);
			RadioGroup rg = plugin.SettingPanel.Controls.OfType<RadioGroup>().Single();
			// Checking the button changes the setting the plugin reports with. The same plugin and
			// data then give the maximum tables.
			rg.Controls.OfType<RadioButton>().Single(r => r.Text == "Maximum values").Checked = true;
			string[] max = Part(PluginHost.Program.Report(plugin, ds, new ReportInterval(ReportIntervalEnum.wholePeriod)).ToArray(), "Plant\\Signed");
			Assert.Contains("P [kW] | -3.000 | -3.000 | -3.000", max);
			Assert.Contains("S [kVA] | 4.600 | 4.600 | 4.600", max);
			Assert.Contains(" | -9.000 | -13.80 | 0", max);
		}

		[Fact]
		public void PhaseWithoutDataHasNoColumnAndTheOthersKeepTheirValues()
		{
			string[] gap = Part(Report("power-rules.txt"), "Plant\\Gap");
			// Phase 1 has no data in this record, so only Phases 2 and 3 get columns.
			Assert.Contains("Quantity | Phase 2 | Phase 3", gap);
			Assert.Contains("P [kW] | 2.000 | 3.000", gap);
			Assert.Contains("S [kVA] | 2.300 | 3.450", gap);
		}

		[Fact]
		public void SettingsPageKeepsOneEvaluationChecked()
		{
			PowerReport.eplug.PowerReport plugin = new PowerReport.eplug.PowerReport();
			plugin.SettingPanel.LoadSetting();
			CheckedListBoxControl box = plugin.SettingPanel.Controls.OfType<CheckedListBoxControl>().Single();
			((CheckedListBox)box).SetItemChecked(0, false);
			string[] lines = PluginHost.Program.Report(plugin, FileDataSource.Load(Run.Data("power.txt")), new ReportInterval(ReportIntervalEnum.Day)).ToArray();
			Assert.DoesNotContain(lines, l => l.StartsWith("Quantity | Phase"));
			Assert.Equal(4, lines.Count(l => l.StartsWith("Quantity/Indicator")));
			// Unchecking the other one as well checks the first again.
			((CheckedListBox)box).SetItemChecked(1, false);
			// The page does not allow both evaluations to be unchecked: Phases is set again, and
			// Phase3 and Maximum stay off.
			Setting s = (Setting)plugin.SettingPanel.setting;
			Assert.True(s.Phases);
			Assert.False(s.Phase3);
			Assert.False(s.Maximum);
		}
	}
}
