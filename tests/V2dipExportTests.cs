using System.IO;
using System.Linq;
using Xunit;

namespace Plugins.Tests
{
	public class V2dipExportTests
	{
		static string[] Export(out string dir)
		{
			dir = Run.TempDir();
			Run.Host("V2dipExport.eplug.dll", "v2dip.txt", "--out", Path.Combine(dir, "ignored.txt"));
			return Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray();
		}

		[Fact]
		public void ExportWritesAFilePerEventOfEveryRecord()
		{
			string dir;
			Assert.Equal(new[] { "I_20.07.02_100000.00_55.txt", "U_20.06.30_133559.12_101.txt", "U_20.07.01_080000.00_.txt" }, Export(out dir));
			string[] u = File.ReadAllLines(Path.Combine(dir, "U_20.06.30_133559.12_101.txt"));
			Assert.Equal("06/30/20 13:35:59.1200000, 101, 1.5, 1000, 2.5, 0.1, 2, 0.06, 0.2, 0.4, 7, A", u[2]);
			Assert.Equal("t, dU2, U2, fiU2", u[4]);
			Assert.Equal("13:35:59.1210000, 1.5, 101, 11", u[6]);
			// The second record's rows have the same type as the first's and are written too,
			// under the header used when a record has no configuration.
			string[] b = File.ReadAllLines(Path.Combine(dir, "U_20.07.01_080000.00_.txt"));
			Assert.Equal("07/01/20 08:00:00.0000000, , , 500, , , , , , , , A", b[2]);
			Assert.Equal("08:00:00.0020000, 2, 301, 31", b[6]);
		}

		[Fact]
		public void ShortArraysAndCurrentEventsKeepTheirColumns()
		{
			string dir;
			Export(out dir);
			string[] u = File.ReadAllLines(Path.Combine(dir, "U_20.06.30_133559.12_101.txt"));
			// A magnitude array that does not reach the last index is left out, the phase is kept.
			Assert.Equal(new[] { "13:35:59.1230000, 3.5, 13", "13:35:59.1240000, 4.5, 14" }, u.Skip(7).ToArray());
			string[] i = File.ReadAllLines(Path.Combine(dir, "I_20.07.02_100000.00_55.txt"));
			Assert.Equal("tZS, No_MZSP, fVZ, dI2PH, tPH_I, U0PH, tPH_U, NF1_2, dtF1_2, tPre, tPost, No_RVN, Popud, Typ_F", i[1]);
			Assert.Equal("07/02/20 10:00:00.0000000, 55, 1000, 2.5, 0.1, 1.5, 0.05, 2, 0.06, 0.2, 0.4, 9, dI2&U0, A", i[2]);
			Assert.Equal(new[] { "t, dI2, I2", "10:00:00.0000000, 7, 70", "10:00:00.0010000, 6, 71" }, i.Skip(4).ToArray());
		}
	}
}
