using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ENVIS.Model;
using KMB.Types;
using QUADETOR.IO;
using Xunit;

namespace Plugins.Tests
{
	/// <summary>
	/// 003 through the example host on tests/data/oscillogram.txt (32 samples a period, 200 ms blocks):
	/// Feeder 1 holds 2 s of 230 V at 50 Hz with 11.5 V of the 3rd and 6.9 V of the 5th harmonic; Feeder 2
	/// three blocks of 100 V, a gap, then five blocks of the same signal; Feeder 3 no oscillograms; Feeder 4
	/// 4 samples a period, 100 V ending with half a block, a gap, then 10 V; Feeder 5 a current only.
	/// </summary>
	public class OscillogramCalculationTests
	{
		static readonly double Rms = Math.Sqrt(230 * 230 + 11.5 * 11.5 + 6.9 * 6.9);
		static readonly double Thd = Math.Sqrt(11.5 * 11.5 + 6.9 * 6.9) / 230 * 100;

		/// <summary>Runs the job with the form's registry values and reads back the store it saved.</summary>
		static DataFile Process(params string[] values)
		{
			string path = Path.Combine(Run.TempDir(), "out.txt");
			string reg = string.Join(";", values.Concat(new[] { "I=0", "THDI=0", "HarmI=0" }).Select(v => @"Plugins\OscillogramCalculation\" + v));
			Run.Host("OscillogramCalculation.eplug.dll", "oscillogram.txt", "--reg", reg, "--out", path);
			return DataFile.Load(path);
		}

		static UniArchiveBase[] Rows(DataFile f, string record)
		{
			SmpMeasNameDB rec = f.Records.Single(r => r.ObjectName == "Substation A_Calc" && r.measName == record);
			return f.Rows(rec, 100).Cast<UniArchiveBase>().ToArray();
		}

		static string[] Columns(UniArchiveBase row)
		{
			return row.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(c => c.Name).Where(n => n.EndsWith("_C")).ToArray();
		}

		static float Value(UniArchiveBase row, string column) { return (float)PropertyDescEx.GetByName2(column, row.GetType()).GetValue(row); }

		[Fact]
		public void RmsThdAndHarmonicsOfTheSignalPerSecond()
		{
			DataFile f = Process("Interval=1000", "U=7", "THDU=1", "HarmU=1", "HarmU_hType=0", "HarmU_hOrder=1-7", "HarmU_hEven=1");
			UniArchiveBase[] rows = Rows(f, "Feeder 1_Calc");
			Assert.Equal(new[] { "U_avg_U1_C", "U_min_U1_C", "U_max_U1_C", "THDU_avg_THDU1_C" }
				.Concat(Enumerable.Range(1, 7).Select(h => "Harmonics/Uh_U1_h," + h + "_C")), Columns(rows[0]));
			Assert.Equal(new[] { "2020-07-01 10:00:01", "2020-07-01 10:00:02" }, rows.Select(r => r.TimeLocal.ToString("yyyy-MM-dd HH:mm:ss")));
			foreach (UniArchiveBase row in rows) {
				Assert.Equal(Rms, Value(row, "U_avg_U1_C"), 0.01);
				Assert.Equal(Rms, Value(row, "U_max_U1_C"), 0.01);
				Assert.Equal(Thd, Value(row, "THDU_avg_THDU1_C"), 0.01);
				Assert.Equal(230, Value(row, "Harmonics/Uh_U1_h,1_C"), 0.01);
				Assert.Equal(0, Value(row, "Harmonics/Uh_U1_h,2_C"), 0.001);
				Assert.Equal(11.5, Value(row, "Harmonics/Uh_U1_h,3_C"), 0.01);
				Assert.Equal(6.9, Value(row, "Harmonics/Uh_U1_h,5_C"), 0.01);
			}
			// The gap after the three 100 V blocks resets the sums: the one second is the five blocks after it.
			UniArchiveBase gap = Rows(f, "Feeder 2_Calc").Single();
			Assert.Equal(new DateTime(2020, 7, 1, 10, 10, 2), gap.TimeLocal);
			Assert.Equal(Rms, Value(gap, "U_min_U1_C"), 0.01);
			Assert.Equal(Rms, Value(gap, "U_avg_U1_C"), 0.01);
			Assert.DoesNotContain(f.Records, r => r.measName == "Feeder 3_Calc");
			// Without a chosen channel Feeder 5 gets its record, no rows, and stops no other record.
			Assert.Empty(f.Rows(f.Records.Single(r => r.measName == "Feeder 5_Calc"), 100));
		}

		[Fact]
		public void OddOnlyRangesChannelsAndMinMaxOfAPeriod()
		{
			// L1 avg and min, L2 avg; odd only: a single even order stays, a range keeps its odd orders,
			// and 60 is past the 15 orders that 32 samples a period give.
			DataFile f = Process("Interval=20", "U=11", "THDU=0", "HarmU=1", "HarmU_hType=0", "HarmU_hOrder=2,1-7,60", "HarmU_hEven=0");
			UniArchiveBase[] rows = Rows(f, "Feeder 1_Calc");
			// No min or max under 50 ms, and no U2 since the data has no u_u2_C.
			Assert.Equal(new[] { "U_avg_U1_C", "Harmonics/Uh_U1_h,1_C", "Harmonics/Uh_U1_h,2_C", "Harmonics/Uh_U1_h,3_C", "Harmonics/Uh_U1_h,5_C", "Harmonics/Uh_U1_h,7_C" }, Columns(rows[0]));
			Assert.Equal(100, rows.Length);
			Assert.Equal(new DateTime(2020, 7, 1, 10, 0, 0, 20), rows[0].TimeLocal);
			Assert.Equal(Rms, Value(rows[99], "U_avg_U1_C"), 0.01);
			Assert.Equal(11.5, Value(rows[99], "Harmonics/Uh_U1_h,3_C"), 0.01);
			UniArchiveBase[] gap = Rows(f, "Feeder 2_Calc");
			Assert.Equal(80, gap.Length);
			Assert.Equal(100, Value(gap[0], "U_avg_U1_C"), 0.01);
			Assert.Equal(Rms, Value(gap[30], "U_avg_U1_C"), 0.01);
			// The half block before the gap is dropped with its squares: the next block holds only 10 V.
			UniArchiveBase[] part = Rows(f, "Feeder 4_Calc");
			Assert.Equal(29, part.Length);
			Assert.Equal(10, Value(part[19], "U_avg_U1_C"), 0.01);
		}

		[Fact]
		public void SettingFormOpensWithItsPicture()
		{
			string png = Path.Combine(Run.TempDir(), "form.png");
			Assert.Contains("saved " + png, Run.Host("OscillogramCalculation.eplug.dll", "oscillogram.txt", "--settings", "--png", png));
			Assert.True(new FileInfo(png).Length > 0);
		}
	}
}
