/*
 * Runs the StationExport plug-in through the example host with --out pointing into a fresh
 * temporary directory, then reads the report back. A name ending in .xls is opened with NPOI's
 * HSSFWorkbook, any other name is read as CSV text, and the host's printed range is checked.
 */
using System;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Plugins.Tests
{
	public class StationExportTests
	{
		static string Export(string data, string name, out string printed)
		{
			// Each call gets a new empty directory, so a file there can only come from this
			// export; Run.Host throws if the host exits non-zero.
			string file = Path.Combine(Run.TempDir(), name);
			printed = Run.Host("StationExport.eplug.dll", data, "--out", file);
			return file;
		}

		[Fact]
		public void ExportWritesARowOfMaximaEnergiesAndEventsAStation()
		{
			string printed;
			string[] f = File.ReadAllLines(Export("station.txt", "out.csv", out printed));
			Assert.Equal(new[] { "Stations report", "Interval,2024-03-04 10:00:00,2024-03-04 10:30:00", "Report of the highest mean values", "" }, f.Take(4));
			Assert.StartsWith("Object,Record name,Model,Max apparent power [kVA],,Max active power [kW],,", f[4]);
			Assert.EndsWith(",Reactive energy capacitive [kvar],PQ events", f[4]);
			// The infinite S is left out. Energies in kWh: EP+ 100, 150, 200, 10, 60, 60 Wh sums to 150 across its
			// reset, EP- to 20 (its infinite reading skipped), EQL 50, 70, 5, 25, 3, 13 to 50 across two resets.
			// Events of types 1 and 5 count, 6 and 200 do not; events without a type do not count.
			Assert.Equal(new[] {
				"Substation A,Feeder 1,SMP-A 1001,1.5,2024-03-04 10:10:00,1.1,2024-03-04 10:20:00,-0.3,2024-03-04 10:10:00,15,2024-03-04 10:20:00,397,2024-03-04 10:20:00,405,2024-03-04 10:10:00,0.15,0.02,0.05,0,2",
				"Substation B,Feeder 2,SMP-B 1002,2.5,2024-03-04 10:20:00,2.4,2024-03-04 10:20:00,1.8,2024-03-04 10:00:00,25,2024-03-04 10:20:00,408,2024-03-04 10:20:00,412,2024-03-04 10:20:00,- -,- -,- -,- -,0" }, f.Skip(5));
			// The expected range is 10:00 to 10:30 taken as local time and converted to UTC, so
			// the string follows the machine's time zone.
			Assert.Contains("exported range: " + new DateTime(2024, 3, 4, 10, 0, 0).ToUniversalTime() + " - " + new DateTime(2024, 3, 4, 10, 30, 0).ToUniversalTime(), printed);
		}

		[Fact]
		public void OnlyANameEndingInXlsGivesAWorkbook()
		{
			string printed;
			using (FileStream fs = File.OpenRead(Export("station.txt", "out.xls", out printed))) {
				HSSFWorkbook book = new HSSFWorkbook(fs);
				ISheet sheet = book.GetSheetAt(0);
				Assert.Equal(16, sheet.GetRow(0).GetCell(0).CellStyle.GetFont(book).FontHeightInPoints);
				Assert.True(sheet.GetRow(4).GetCell(19).CellStyle.GetFont(book).IsBold);
				// The six merged regions are one per maximum, each joining a heading over its
				// value and time columns, as the empty CSV field after each heading shows.
				Assert.Equal(6, sheet.NumMergedRegions);
				Assert.Equal("D5:E5", sheet.GetMergedRegion(0).FormatAsString());
				IRow r = sheet.GetRow(5);
				// NPOI counts rows and cells from zero, so row 5 is the first station and cell 3
				// is column D.
				Assert.Equal(1.5, r.GetCell(3).NumericCellValue);
				Assert.Equal(new DateTime(2024, 3, 4, 10, 10, 0), r.GetCell(4).DateCellValue);
				Assert.Equal(0.15, r.GetCell(15).NumericCellValue);
				Assert.Equal("- -", sheet.GetRow(6).GetCell(15).StringCellValue);
			}
			// The same export named out.XLS reads back as CSV text, so the extension check is
			// case-sensitive.
			Assert.StartsWith("Object,Record name,", File.ReadAllLines(Export("station.txt", "out.XLS", out printed))[4]);
		}

		[Fact]
		public void NothingIsWrittenWithoutRows()
		{
			string printed;
			Assert.False(File.Exists(Export("station-nodata.txt", "out.csv", out printed)));
			Assert.Contains("exported range: none", printed);
		}
	}
}
