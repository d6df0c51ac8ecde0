using System;
using System.Globalization;
using System.IO;
using System.Linq;
using KMB.Lib;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Plugins.Tests
{
	public class Custom1ExportTests
	{
		// The form's dates, 1 and 2 March 2024, as ticks.
		const string Dates = "638448480000000000|638449344000000000";

		/// <summary>
		/// Exports the data file with the setting "mode|dates|download|0" in the registry; returns the sheet's cells as
		/// texts (null when no file was written) and what the host printed.
		/// </summary>
		static string[][] Export(string data, int mode, int download, out string printed)
		{
			string file = Path.Combine(Run.TempDir(), "out.xls");
			printed = Run.Host("Custom1Export.eplug.dll", data, "--out", file, "--reg", @"Export\Custom1Export\Setting=" + mode + "|" + Dates + "|" + download + "|0");
			if (!File.Exists(file)) return null;
			using (FileStream fs = File.OpenRead(file)) {
				ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
				return Enumerable.Range(0, sheet.LastRowNum + 1).Select(sheet.GetRow)
					.Select(r => r == null ? new string[0] : Enumerable.Range(0, r.LastCellNum).Select(c => Text(r.GetCell(c))).ToArray()).ToArray();
			}
		}

		static string[][] Export(string data, int mode, int download)
		{
			string printed;
			return Export(data, mode, download, out printed);
		}

		static string Text(ICell cell)
		{
			if (cell == null) return "";
			return cell.CellType == CellType.Numeric ? cell.NumericCellValue.ToString(CultureInfo.InvariantCulture) : cell.StringCellValue;
		}

		/// <summary>The cells of the row that is offset rows below the one whose first cell is the title.</summary>
		static string[] Row(string[][] sheet, string title, int offset)
		{
			return sheet[Array.FindIndex(sheet, r => r.Length > 0 && r[0] == title) + offset];
		}

		static bool Has(string[][] sheet, string title) { return sheet.Any(r => r.Length > 0 && r[0] == title); }

		[Fact]
		public void LightExportWritesSettingsHistogramsExtremesEventsEnergyMessagesAndWaveforms()
		{
			string printed;
			string[][] s = Export("custom1.txt", 0, 0, out printed);
			Assert.Matches(@"name: TS-7_Hill_\d\d_\d\d_\d{4}_\d\d_\d\d_\d\d_LEHKY", printed);
			Assert.Equal(new[] { "TS-7", "UNI-M3", "42", "1.8.36", "10 min", "22550" }, new[] { 1, 5, 6, 7, 9, 19 }.Select(r => s[r][1]));
			Assert.False(Has(s, "Profily"));
			// Two of U1's values, 230.4 and 230.9, in the bin of 230..231 V, labelled 231.
			Assert.Equal(new[] { "231", "2" }, new[] { Row(s, "Histogramy", 2)[26], Row(s, "Histogramy", 3)[26] });
			// U1 205.5..254 V; the I1 maximum 95 A of 100 A; the total P from -45 to 165 of 3 x 100.
			Assert.Equal(new[] { "205", "254", "95", "-15", "55" }, new[] { 0, 4, 8, 17, 21 }.Select(c => Row(s, "Extrémní hodnoty histogramů", 4)[c]));
			Assert.Equal(new[] { "04.03.2024 10:12:00", "04.03.2024 10:15:20", "00hod 03min 20,000s", "pokles", "78.26", "78.26", "78.26" }, Row(s, "Události", 3));
			// The last RMS row less the first, in kWh: 250 + 6 for EP+1, 250 + 23 for the last column.
			Assert.Equal("04.03.2024 10:00-04.03.2024 10:20", Row(s, "Elektroměr", 1)[1]);
			Assert.Equal(new[] { "250.00", "256.00", "273.00" }, new[] { 0, 6, 23 }.Select(c => Row(s, "Elektroměr", 4)[c]));
			Assert.Equal(new[] { "04.03.2024 10:41:00", "Zbytkové napětí před výpadkem [kV]", "21.50" }, Row(s, "Vstupy, výstupy, působení ochran", 1));
			// Two waveform rows of one event 20 ms apart; the second's first sample replaces the first's last.
			Assert.Equal(new[] { "Hloubka výkyvu napětí", "04.03.2024 10:40:00" }, Row(s, "Poruchové záznamy", 1));
			Assert.Equal(new[] { "Čas [s]", "-0.02", "-0.01", "0.00", "0.01" }, Row(s, "Poruchové záznamy", 2));
			Assert.Equal(new[] { "U1 [V]", "230.00", "120.00", "62.00", "30.00" }, Row(s, "Poruchové záznamy", 3));
		}

		[Fact]
		public void CustomModeWritesTheProfileAndTheCheckedPartsThatOkStores()
		{
			string printed;
			// Download 13: the bits of histograms (1) and energy (4) tick their boxes, 8 none; OK stores 5.
			string[][] s = Export("custom1.txt", 2, 13, out printed);
			Assert.EndsWith("_UZIVATELSKY", printed.Split('\n').First(l => l.StartsWith("name: ")).TrimEnd());
			Assert.Equal("2|" + Dates + "|5|0", RegENVIS.Read(@"Export\Custom1Export", "Setting", ""));
			Assert.True(Has(s, "Histogramy"));
			Assert.False(Has(s, "Extrémní hodnoty histogramů"));
			Assert.True(Has(s, "Elektroměr"));
			// Profile rows by time, P in kW and energies in kWh where an RMS row has the same time.
			Assert.Equal(new[] { "04.03.2024 10:10:00", "230.00", "27.00", "" }, new[] { 0, 1, 14, 23 }.Select(c => c < Row(s, "Profily", 4).Length ? Row(s, "Profily", 4)[c] : ""));
			Assert.Equal(new[] { "04.03.2024 10:20:00", "231.00", "30.00", "1250.00" }, new[] { 0, 1, 14, 23 }.Select(c => Row(s, "Profily", 5)[c]));
			// Full mode writes the extremes too.
			Assert.True(Has(Export("custom1.txt", 1, 0), "Extrémní hodnoty histogramů"));
		}

		[Fact]
		public void PeonBytesGiveLinkTargetInputsRelaysAndTimes()
		{
			string[][] a = Export("custom1.txt", 0, 0), b = Export("custom1-noevents.txt", 1, 0);
			// mode 0x0AD1: bit 9 ETH, bit 0 DI1, bits 4 and 6 relay 1 and swells, bit 7 unbalance relay, bit 11 relay 2.
			Assert.Equal(new[] { "ETH", "192.168.0.1:502", "0", "1", "relé 1", "ano", "2", "3/5", "relé 1", "10", "relé 2", "20", "6" },
				new[] { 23, 24, 26, 27, 29, 30, 31, 35, 37, 41, 53, 58, 61 }.Select(r => a[r][1]));
			// mode 0x0400: 485, no relay; equal detection times give one value.
			Assert.Equal(new[] { "485", "1", "nic", "ne", "4", "nic" }, new[] { 23, 26, 29, 30, 35, 37 }.Select(r => b[r][1]));
		}

		[Fact]
		public void HistogramBinsRunFromMinToMaxAndAreLabelledByTheirUpperEdge()
		{
			string[][] s = Export("custom1.txt", 0, 0);
			string[] labels = Row(s, "Histogramy", 2), counts = Row(s, "Histogramy", 3);
			// 48 bins of 1 V from 206 to 254: 206 in the first, 254 in the last, 205.5 in none.
			Assert.Equal(new[] { "U1", "[V]", "207", "208" }, labels.Take(4));
			Assert.Equal("254", labels[49]);
			Assert.Equal(new[] { "1", "1" }, new[] { counts[2], counts[49] });
			Assert.Equal(4, counts.Skip(2).Sum(int.Parse));
		}

		[Fact]
		public void EventDurationsFoldDaysIntoHoursAndDeepDipsAreInterruptions()
		{
			string[][] s = Export("custom1.txt", 0, 0);
			// A dip to 5 V (at most 5 % of 230 V) on U2.
			Assert.Equal(new[] { "04.03.2024 10:40:00", "04.03.2024 12:55:30", "02hod 15min 30,000s", "přerušení", "", "2.17" }, Row(s, "Události", 4));
			Assert.Equal(new[] { "04.03.2024 13:00:00", "05.03.2024 15:03:04", "26hod 03min 04,500s", "přerušení", "0.00" }, Row(s, "Události", 5));
			// The type 4 event gives no row; the swell on U3 follows.
			Assert.Equal(new[] { "04.03.2024 15:00:00", "04.03.2024 15:00:00", "00hod 00min 00,250s", "překročení", "", "", "110.00" }, Row(s, "Události", 6));
		}

		[Fact]
		public void ARecordWithoutEventsMessagesOrWaveformsWritesNothingInLightModeAndEmptySectionsElse()
		{
			Assert.Null(Export("custom1-noevents.txt", 0, 0));
			string[][] s = Export("custom1-noevents.txt", 1, 0);
			Assert.Equal("Elektroměr", Row(s, "Události", 4)[0]);
			Assert.Equal("Poruchové záznamy", s.Last()[0]);
		}
	}
}
