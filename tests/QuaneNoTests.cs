using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Plugins.Tests
{
	public class QuaneNoTests
	{
		/// <summary>Exports the data file; returns the written lines without their padding, and what the host printed.</summary>
		static string[] Export(string data, out string printed)
		{
			string file = Path.Combine(Run.TempDir(), "out.csv");
			printed = Run.Host("QuaneNo.eplug.dll", data, "--out", file);
			return File.ReadAllLines(file, Encoding.GetEncoding(1250)).Select(l => l.TrimEnd(';')).ToArray();
		}

		/// <summary>The [KVALITA] lines, each a column of the header to its value.</summary>
		static Dictionary<string, string>[] Quality(string[] lines)
		{
			int h = Array.FindIndex(lines, l => l.StartsWith("Datum;cas;"));
			string[] names = lines[h].Split(';');
			return lines.Skip(h + 1).TakeWhile(l => l.Length > 0)
				.Select(l => l.Split(';').Select((v, i) => new { v, i }).Where(x => x.i < names.Length).ToDictionary(x => names[x.i], x => x.v)).ToArray();
		}

		static string[] Column(Dictionary<string, string>[] q, string name) { return q.Select(l => l[name]).ToArray(); }

		[Fact]
		public void ExportWritesHeaderTenMinuteLinesAndEvents()
		{
			string printed;
			string[] f = Export("quaneno.txt", out printed);
			Assert.Equal(new[] { "[HLAVICKA]", "nazev_mereni;Transformátor 2", "datum_cas_startu;04.03.2024 10:10:00", "datum_cas_konce;04.03.2024 10:30:00",
				"typ_pristroje;UNI-M3", "vyrobni_cislo_pristroje;1234567" }, f.Take(6));
			Assert.Equal(new[] { "konfigurace_mereni;cType 3, Unom 230, MTN 22000, MTNs 100, MTP 500, MTPs 5, Pnom 630000", "napetova_hladina;0.4",
				"proudovy_prevod;500/5", "napetovy_prevod;22000/100", "cislo_DTr;Substation B", "vykon_DTr;630", "hodnota_jistice;2739.13" }, f.Skip(7).Take(7));
			Dictionary<string, string>[] q = Quality(f);
			Assert.Equal(new[] { "10:10:00", "10:20:00", "10:30:00" }, Column(q, "cas"));
			Assert.Equal(new[] { "230.00", "231.00", "232.00" }, Column(q, "UL1"));
			Assert.Equal(new[] { "235.00", "238.00", "239.00" }, Column(q, "UL1max"));
			Assert.Equal(new[] { "225.00", "228.00", "227.00" }, Column(q, "UL1min"));
			// Status flags OR-ed over the window: 1 | 4, 2 | 8, 0 | 0.
			Assert.Equal(new[] { "5", "10", "0" }, Column(q, "Flag"));
			// Energies from the last ArchivM row so far; a total stands in for each phase by a third.
			Assert.Equal(new[] { "1000.5", "1550.5", "1550.5" }, Column(q, "EP+L1"));
			Assert.Equal(new[] { "100.00", "110.00", "110.00" }, Column(q, "EP-L3"));
			Assert.Equal("04.03.2024;10:15:00;000;1.250;195.50;-1;-1;-1", f[Array.IndexOf(f, "[UDALOSTI]") + 2]);
			Assert.Contains("exported range: " + new DateTime(2024, 3, 4, 10, 10, 0).ToUniversalTime() + " - " + new DateTime(2024, 3, 4, 10, 30, 0).ToUniversalTime(), printed);
		}

		[Fact]
		public void HarmonicsArePercentOfTheirOwnLinesVoltage()
		{
			string printed;
			// 11.5 of 230 V, 6.93 of 231 V, 9.28 of 232 V.
			Assert.Equal(new[] { "5.0000", "3.0000", "4.0000" }, Column(Quality(Export("quaneno.txt", out printed)), "U1_5HARM"));
		}

		[Fact]
		public void RowsUpToAFifthOfASecondPastABoundaryCloseItsWindow()
		{
			string printed;
			string[] f = Export("quaneno-alt.txt", out printed);
			Dictionary<string, string>[] q = Quality(f);
			// 10:10:00.1 closes the first window, 10:10:00.3 opens the second; 10:20-10:40 has no row and no line.
			Assert.Equal(new[] { "10:10:00", "10:20:00", "10:45:00" }, Column(q, "cas"));
			Assert.Equal(new[] { "402.00", "410.00", "420.00" }, Column(q, "UL1"));
			Assert.Equal("datum_cas_konce;04.03.2024 10:50:00", f[3]);
		}

		[Fact]
		public void AlternateNamesStandInForMissingQuantities()
		{
			string printed;
			Dictionary<string, string>[] q = Quality(Export("quaneno-alt.txt", out printed));
			// U12 for U1, with its own min and max and as the harmonics' reference.
			Assert.Equal(new[] { "409.00", "396.00", "5.0000" }, new[] { q[0]["UL1max"], q[0]["UL1min"], q[0]["U1_5HARM"] });
			// f_f_C alone: the minimum and maximum of its values.
			Assert.Equal(new[] { "50.000", "49.900", "50.100" }, new[] { q[0]["F"], q[0]["FMIN"], q[0]["FMAX"] });
			// The three-phase power, a third for each phase: (3000 + 3600) / 2 / 3, the lowest 3000 / 3.
			q = Quality(Export("quaneno.txt", out printed));
			Assert.Equal(new[] { "1100.0", "1100.0", "1100.0", "1000.0" }, new[] { q[0]["PL1"], q[0]["PL2"], q[0]["PL3"], q[0]["PL1min"] });
		}
	}
}
