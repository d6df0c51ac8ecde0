/*
 * Exports test records with the PQDIF plugin through the Run host helper, reads the written file
 * back with Pqdif.Read, and checks its records, channel definitions and observation series. Export
 * returns the file's top-level records and Records picks them by tag name. Channels takes the
 * channel definitions of the first DataSource, and Values walks an observation down to one series'
 * numbers. In the series read here, index 0 holds times in seconds from the observation's start
 * and later indexes hold values. TrendFile builds input for the row and time limits of the
 * unlicensed export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using P = PQDif.PQDif;

namespace Plugins.Tests
{
	public class PQDifTests
	{
		/// <summary>Exports the data file's first record and reads the written file back; null when none was written.</summary>
		static List<Pqdif> Export(string data, out string output, params string[] options)
		{
			string file = Path.Combine(Run.TempDir(), "out.pqd");
			output = Run.Host("PQDIF.eplug.dll", data, new[] { "--out", file }.Concat(options).ToArray());
			// A cancelled export leaves no file, which Export returns as null instead of reading
			// it.
			return File.Exists(file) ? Pqdif.Read(file) : null;
		}

		/// <summary>
		/// Pqdif.Tags maps record names to tags, and only top-level records are filtered.
		/// </summary>
		static Pqdif[] Records(List<Pqdif> file, string type) { return file.Where(r => r.Tag == Pqdif.Tags[type]).ToArray(); }

		static List<Pqdif> Channels(List<Pqdif> file) { return Records(file, "DataSource")[0]["ChannelDefns"].Entries; }

		static double[] Values(Pqdif observation, int channel, int series)
		{
			// A time series that shares another channel's values has no SeriesValues of its own,
			// so only channel 0's series 0 is read for times.
			return observation["ChannelInstances"][channel]["SeriesInstances"][series]["SeriesValues"].Numbers;
		}

		/// <summary>
		/// The ID tables in P hold int arrays, and ToGuid turns them into the Guids the read file
		/// holds so they compare with Equal.
		/// </summary>
		static Guid Id(int[] id) { return P.ToGuid(id); }

		/// <summary>A uni record with one trend row a period; values 230, 231, ...</summary>
		static string TrendFile(int rows, TimeSpan period)
		{
			string path = Path.Combine(Run.TempDir(), "trend.txt");
			// Row i is stamped start + i × period, to the minute, with value 230 + i. For example,
			// 9 rows a day apart span eight days with values 230 to 238.
			File.WriteAllLines(path, new[] { "record\t1\tuni\tSubstation A\tFeeder 1", "archive\t2\tU_avg_U1_C:float:V" }
				.Concat(Enumerable.Range(0, rows).Select(i => "row\t" + new DateTime(2020, 6, 1, 12, 0, 0).Add(TimeSpan.FromTicks(period.Ticks * i)).ToString("yyyy-MM-dd HH:mm") + "\t" + (230 + i))));
			return path;
		}

		[Fact]
		public void TrendArchiveBecomesOnePeriodicObservation()
		{
			string output;
			List<Pqdif> file = Export("pqdif-trend.txt", out output);
			// The file holds one container, one data source, one monitor settings record and a
			// single observation for the trend archive, in that order.
			Assert.Equal(new[] { "Container", "DataSource", "MonitorSettings", "Observation" }, file.Select(r => Pqdif.Tags.First(t => t.Value == r.Tag).Key));
			Assert.Equal(@"Substation A\Feeder 1", Records(file, "DataSource")[0]["NameDS"].Text);
			// The int column and the Status group are left out.
			Assert.Equal(new[] { "U1", "I1", "f", "Pst1" }, Channels(file).Select(c => c["ChannelName"].Text));
			Assert.Equal(new uint[] { 1, 2, 1, 1 }, Channels(file).Select(c => (uint)c["QuantityMeasuredID"].Value));
			Assert.Equal(new uint[] { 1, 1, 0, 1 }, Channels(file).Select(c => (uint)c["PhaseID"].Value));
			Assert.All(Channels(file), c => Assert.Equal(Id(P.QuantityTypeID.VALUELOG), c["QuantityTypeID"].Value));
			Pqdif obs = Records(file, "Observation").Single();
			Assert.Equal("Archive 2", obs["ObservationName"].Text);
			// Times count seconds from the first row, so rows half an hour apart step by 1800 s.
			Assert.Equal(new double[] { 0, 1800, 3600, 5400, 7200, 9000, 10800 }, Values(obs, 0, 0));
			Assert.Equal(new double[] { 230, 230.5, 231, 229.5, 228, 230, 232 }, Values(obs, 0, 1));
			Assert.Equal(new double[] { 10, 12, 14, 16, 18, 20, 22 }, Values(obs, 1, 1));
			Assert.Equal(49.98, Values(obs, 2, 1)[1], 5);
		}

		[Fact]
		public void AvgMinMaxAreSeriesOfOneChannelAndTheTimeSeriesIsShared()
		{
			string output;
			List<Pqdif> file = Export("pqdif-trend.txt", out output);
			Pqdif u1 = Channels(file)[0], pst = Channels(file)[3];
			// U1's avg, min and max columns become series 1 to 3 of one channel, after the time
			// series.
			Assert.Equal(new[] { Id(P.ValueTypeID.TIME), Id(P.ValueTypeID.AVG), Id(P.ValueTypeID.MIN), Id(P.ValueTypeID.MAX) },
				u1["SeriesDefns"].Entries.Select(s => (Guid)s["ValueTypeID"].Value));
			Assert.Equal(new uint[] { 2, 6, 6, 6 }, u1["SeriesDefns"].Entries.Select(s => (uint)s["QuantityUnitsID"].Value));
			// A quantity without avg/min/max in its name gets one series of values.
			Assert.Equal(new[] { Id(P.ValueTypeID.TIME), Id(P.ValueTypeID.VAL) }, pst["SeriesDefns"].Entries.Select(s => (Guid)s["ValueTypeID"].Value));
			Pqdif obs = Records(file, "Observation").Single();
			Assert.Equal(new double[] { 228, 228.5, 229, 227.5, 226, 228, 230 }, Values(obs, 0, 2));
			Assert.Equal(new double[] { 233, 233.5, 234, 232.5, 231, 233, 235 }, Values(obs, 0, 3));
			// Only channel 0 stores times; each later channel's time series points to channel 0,
			// series 0, instead of holding values.
			foreach (Pqdif ch in obs["ChannelInstances"].Entries.Skip(1)) {
				Pqdif time = ch["SeriesInstances"][0];
				Assert.Null(time["SeriesValues"]);
				Assert.Equal(new uint[] { 0, 0 }, new[] { (uint)time["SeriesShareChannelIdx"].Value, (uint)time["SeriesShareSeriesIdx"].Value });
			}
		}

		[Fact]
		public void HarmonicsOfAQuantityShareOneChannelDefinitionAndAreToldApartByGroup()
		{
			string output;
			List<Pqdif> file = Export("pqdif-harmonics.txt", out output);
			Assert.Equal(new[] { "U1h" }, Channels(file).Select(c => c["ChannelName"].Text));
			Assert.Equal(Id(P.QuantityCharacteristicID.SPECTRA_HGROUP), Channels(file)[0]["SeriesDefns"][1]["QuantityCharacteristicID"].Value);
			Pqdif obs = Records(file, "Observation").Single();
			// Both instances use definition 0, and the group ID 3 or 5 is what tells them apart.
			Assert.Equal(new uint[] { 0, 0 }, obs["ChannelInstances"].Entries.Select(c => (uint)c["ChannelDefnIdx"].Value));
			Assert.Equal(new[] { 3, 5 }, obs["ChannelInstances"].Entries.Select(c => (int)c["ChannelGroupID"].Value));
			Assert.Equal(new[] { 1.5, 1.4 }, Values(obs, 1, 1).Select(x => Math.Round(x, 5)));
		}

		[Fact]
		public void OscillogramRowsOfAnEventJoinWithTheirGapsMarked()
		{
			string output;
			List<Pqdif> file = Export("pqdif-osc.txt", out output);
			Assert.Equal(new[] { "U1", "I1" }, Channels(file).Select(c => c["ChannelName"].Text));
			Assert.All(Channels(file), c => Assert.Equal(Id(P.QuantityTypeID.WAVEFORM), c["QuantityTypeID"].Value));
			Pqdif[] obs = Records(file, "Observation");
			Assert.Equal(new[] { "Archive 11 - Event:1", "Archive 11 - Event:2" }, obs.Select(o => o["ObservationName"].Text));
			double[] t = Values(obs[0], 0, 0), u = Values(obs[0], 0, 1);
			Assert.Equal(31, t.Length);
			// A gap shows as a repeated time: the first 0.03 carries NegativeInfinity as its
			// value, and the samples resume at the second 0.03.
			Assert.Equal(new double[] { 0.015, 0.03, 0.03, 0.031 }, t.Skip(15).Take(4).Select(x => Math.Round(x, 6)));
			Assert.Equal(new double[] { 115, double.NegativeInfinity, 130 }, u.Skip(15).Take(3));
			// The row with Skip 2 starts at .036: its first two samples are left out and the rest follow on.
			Assert.Equal(new double[] { 0.037, 0.038, 0.043 }, new[] { t[24], t[25], t[30] }.Select(x => Math.Round(x, 6)));
			// In the first event, values are 100 + 1000 × time, so 0.037 pairs with 137.
			Assert.Equal(new double[] { 137, 138, 143 }, new[] { u[24], u[25], u[30] });
			// I1 carries the gap marker at the same index as U1.
			Assert.Equal(double.NegativeInfinity, Values(obs[0], 1, 1)[16]);
			// The second event's times start again at 0.
			Assert.Equal(new double[] { 0, 0.001, 0.002, 0.003, 0.004, 0.005, 0.006, 0.007 }, Values(obs[1], 0, 0).Select(x => Math.Round(x, 6)));
			Assert.Equal(new double[] { 500, 501, 502, 503, 504, 505, 506, 507 }, Values(obs[1], 0, 1));
		}

		[Fact]
		public void OlderDeviceEventsAndOscillograms()
		{
			string output;
			List<Pqdif> file = Export("pqdif-events.txt", out output);
			Assert.Equal(50.0, Records(file, "MonitorSettings")[0]["NominalFrequency"].Value);
			Pqdif[] obs = Records(file, "Observation");
			Assert.Equal(new[] { "Archive 4 - Event:1", "Dip", "Swell", "Interruption", "Archive 8 - Event:1" }, obs.Select(o => o["ObservationName"].Text));
			// The oscillogram: channels u1..u3, uN, i1..i3, iN defined; those without samples are left out.
			Assert.Equal(new uint[] { 0, 1, 2, 4 }, obs[0]["ChannelInstances"].Entries.Select(c => (uint)c["ChannelDefnIdx"].Value));
			Assert.Equal(new double[] { 0, 280, 0, -280 }, Values(obs[0], 0, 1));
			Assert.Equal(230.0, obs[0]["ChannelInstances"][0]["SeriesInstances"][1]["SeriesBaseQuantity"].Value);
			Assert.Equal(new double[] { 14, 0, -14, 0 }, Values(obs[0], 3, 1));
			// Events: magnitude in per unit of 230 V, duration in s; a single phase gives one channel, phase 4 all three.
			Assert.Equal(new[] { 0.8, 0.5 }, new[] { Values(obs[1], 0, 1)[0], Values(obs[1], 0, 2)[0] }.Select(x => Math.Round(x, 5)));
			// 1.1 per unit is 253 V, held for 2 s.
			Assert.Equal(new[] { 1.1, 2 }, new[] { Values(obs[2], 0, 1)[0], Values(obs[2], 0, 2)[0] }.Select(x => Math.Round(x, 5)));
			// Phase 4 gives one channel per phase, so there are three instances.
			Assert.Equal(3, obs[3]["ChannelInstances"].Entries.Count);
			Assert.Equal(new[] { 0.01, 60 }, new[] { Values(obs[3], 2, 1)[0], Values(obs[3], 2, 2)[0] }.Select(x => Math.Round(x, 5)));
			Assert.Equal(new double[] { 230, 184, 230 }, Values(obs[4], 0, 1));
		}

		[Theory]
		[InlineData(9, 24 * 60, 8)]
		[InlineData(10050, 1, 10000)]
		public void UnlicensedExportKeepsToSevenDaysAndTenThousandRowsWithAWarning(int rows, int minutes, int written)
		{
			string output;
			// With 9 rows a day apart, rows 0 to 7 cover seven days, so 8 are written; 10050
			// one-minute rows stop at 10000.
			List<Pqdif> file = Export(TrendFile(rows, TimeSpan.FromMinutes(minutes)), out output);
			Assert.Contains("message: Warning: Export of records into PQDIF is limited in this unregistered version", output);
			Pqdif obs = Records(file, "Observation")[0];
			Assert.Equal(written, Values(obs, 0, 1).Length);
			// The last written row i = written - 1 has value 230 + i and time i × minutes × 60 s.
			// For example, 7 × 1440 × 60 = 604800.
			Assert.Equal(230 + written - 1, Values(obs, 0, 1).Last());
			Assert.Equal((written - 1) * minutes * 60, Values(obs, 0, 0).Last());
		}

		[Fact]
		public void CancelledAtTheUnlicensedWarningNothingIsWritten()
		{
			string output;
			// --answer Cancel answers the unlicensed warning, so the export stops before writing.
			Assert.Null(Export(TrendFile(9, TimeSpan.FromDays(1)), out output, "--answer", "Cancel"));
			Assert.Contains("operation cancelled", output);
		}
	}
}
