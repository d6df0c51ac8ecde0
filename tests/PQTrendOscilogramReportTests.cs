using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib;
using Xunit;
using ZedGraph;

namespace Plugins.Tests
{
	public class PQTrendOscilogramReportTests
	{
		public PQTrendOscilogramReportTests() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }

		const string Dll = "PQTrendOscilogramReport.eplug.dll";
		static readonly DateTime EventA = new DateTime(2020, 3, 2, 10, 0, 0), EventB = new DateTime(2020, 3, 2, 14, 30, 0);

		static string[] Report(string data, params string[] options)
		{
			return Run.Lines(Dll, data, options);
		}

		[Fact]
		public void ReportDrawsEachEventsOscillogramAndTrendWithTheDipAfterTheEvent()
		{
			string dir = Run.TempDir();
			string[] lines = Report("pqtrendosc.txt", "--pictures", dir);
			Assert.Equal(new[] {
				"PQ Trends & Oscillograms", "Substation B\\Feeder 3", "picture 650 x 410", "picture 650 x 410",
				"PQ Trends & Oscillograms",
				"Monday, 02 March 2020 10:00:00, Substation A\\Feeder 1, Oscillogram", "picture 806 x 479",
				"Monday, 02 March 2020 10:00:00, Substation A\\Feeder 1, Trend", "picture 806 x 479",
				"Monday, 02 March 2020 14:30:00, Substation A\\Feeder 1, Oscillogram", "picture 806 x 479",
				"Monday, 02 March 2020 14:30:00, Substation A\\Feeder 1, Trend from Oscillogram", "picture 806 x 479",
			}, lines.Where(l => !l.StartsWith("saved ")));
			// Event A's oscillogram, -40 to +39 ms: U1 (red, top pane) swings 325 V each way before the event mark
			// (orange) and half as far in the period after it.
			using (Bitmap b = new Bitmap(Path.Combine(dir, "picture3.png"))) {
				int top = b.Height * 45 / 100;
				int mark = Enumerable.Range(0, b.Width).OrderByDescending(x => Enumerable.Range(0, top).Count(y => b.GetPixel(x, y).ToArgb() == Color.DarkOrange.ToArgb())).First();
				int left = Enumerable.Range(0, b.Width).First(x => Red(b, x, x, top).Any());
				int ms20 = (mark - left) / 2;
				double ratio = Span(b, mark + 2, mark + ms20 - 2, top) / Span(b, left, mark - 2, top);
				Assert.InRange(ratio, 0.45, 0.55);
			}
		}

		static IEnumerable<int> Red(Bitmap b, int x0, int x1, int top)
		{
			for (int x = x0; x <= x1; x++)
				for (int y = 0; y < top; y++)
					if (b.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) yield return y;
		}

		static double Span(Bitmap b, int x0, int x1, int top) { return Red(b, x0, x1, top).Max() - Red(b, x0, x1, top).Min(); }

		[Fact]
		public void TableModeListsEachEventsTimesAndTheSettingsPageHandsItOn()
		{
			string png = Path.Combine(Run.TempDir(), "page.png");
			string[] lines = Report("pqtrendosc.txt", "--setup", Run.Data("pqtrendosc-table.xml"), "--settings", "--png", png);
			Assert.Equal("saved " + png, lines[0]);
			// The end is the last row's time and its samples' length (the raw U_U1 bytes / 4 / Sample Rate).
			Assert.Equal(new[] {
				"PQ Trends & Oscillograms", "Substation A\\Feeder 1", "Time Of the Event | Start Time | End Time | Type",
				"02.03.2020 10:00:00.000 | 02.03.2020 09:59:59.960 | 02.03.2020 10:00:00.040 | Oscillogram",
				"02.03.2020 10:00:00.000 | 02.03.2020 09:59:59.900 | 02.03.2020 10:00:00.100 | Trend",
				"02.03.2020 14:30:00.000 | 02.03.2020 14:29:59.980 | 02.03.2020 14:30:00.050 | Oscillogram",
				"Substation A\\Feeder 2: No events have been found in selected time period in selected source.",
				"PQ Trends & Oscillograms", "Substation B\\Feeder 3", "Time Of the Event | Type | Source",
				"02.03.2020 11:00:00.300 | Trend | L2", "02.03.2020 11:00:00.300 | Oscillogram | ",
			}, lines.Skip(1));
		}

		[Fact]
		public void GraphsCoverTheWindowAroundTheEventInGraphLengths()
		{
			// One graph of 20 ms before and one after the event's own: -30..-10, -10..10, 10..30 ms, each on a page
			// of its own (landscape); the old record's oscillogram is drawn whole.
			string[] lines = Report("pqtrendosc.txt", "--setup", Run.Data("pqtrendosc-window.xml"));
			Assert.Equal(new[] { "picture 650 x 410" }, lines.TakeWhile(l => !l.Contains("Substation A")).Where(l => l.StartsWith("picture")));
			Assert.Equal(Enumerable.Repeat("picture 1056 x 731", 3), lines.SkipWhile(l => !l.Contains("10:00:00")).Skip(1).TakeWhile(l => l.StartsWith("picture")));
			Assert.Equal(Enumerable.Repeat("picture 1056 x 731", 3), lines.SkipWhile(l => !l.Contains("14:30:00")).Skip(1));
		}

		/// <summary>The points (ms from the event, value) of a curve that the report's graph data gathers from the oscillogram rows of an event.</summary>
		static List<KeyValuePair<double, float>> Points(int chartType, DateTime ev, int curve)
		{
			FileDataSource ds = FileDataSource.Load(Run.Data("pqtrendosc.txt"));
			List<UniArchiveBase> rows = ds.File.Rows(ds.Records[0], 11).Cast<UniArchiveBase>()
				.Where(r => (DateTime)r.GetType().GetField("Time of event").GetValue(r) == ev).ToList();
			Type t = typeof(PQTrendOscilogramReport.PQTrendOscilogramReport).GetNestedType("OscilogramGrafData", BindingFlags.NonPublic);
			using (IDisposable g = (IDisposable)Activator.CreateInstance(t, 0, chartType, false, 1000, 100, 100)) {
				t.GetMethod("SetTyp").Invoke(g, new object[] { rows[0].GetType() });
				foreach (UniArchiveBase r in rows) t.GetMethod("Add").Invoke(g, new object[] { r });
				object pd = ((IList)t.GetField("lpd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(g))[curve];
				FloatYArrayList data = (FloatYArrayList)pd.GetType().GetField("Data").GetValue(pd);
				return data.x.Select((x, i) => new KeyValuePair<double, float>(Math.Round((x - XDate.DateTimeToXLDate(ev)) * 86400000, 1), data.y[i])).ToList();
			}
		}

		[Fact]
		public void TrendFromOscillogramsIsTheRmsOfEachPeriodAndAGapBreaksTheCurve()
		{
			// 20 samples a period: each RMS value at the period's last sample; a break (-Infinity) where a row does
			// not follow on within 5 ms, which also drops the sums of a period begun.
			Assert.Equal(new[] { "-40=-Infinity", "-21=230", "-1=230", "19=115", "39=230" }, Points(2, EventA, 0).Select(Text));
			Assert.Equal(new[] { "-20=-Infinity", "-1=230", "19=184", "30=-Infinity", "49=230" }, Points(2, EventB, 0).Select(Text));
			// The samples themselves: 60 and a break at the start of each part.
			List<KeyValuePair<double, float>> raw = Points(0, EventB, 0);
			Assert.Equal(62, raw.Count);
			Assert.Equal(new[] { -20.0, 30.0 }, raw.Where(p => float.IsNegativeInfinity(p.Value)).Select(p => p.Key));
			Assert.Equal("5=260.2", Text(raw.First(p => p.Key == 5)));
		}

		static string Text(KeyValuePair<double, float> p) { return p.Key + "=" + (float.IsInfinity(p.Value) ? p.Value.ToString() : Math.Round(p.Value, 1).ToString()); }

		[Fact]
		public void TrendLengthSpinsFromItsLimitsToWholeMinutes()
		{
			Control page = new PQTrendOscilogramReport.PQTrendOscilogramReport().SettingPanel;
			SpinEdit len = (SpinEdit)page.Controls.Find("seTrendChartLen", true)[0];
			len.Value = 1;
			len.UpButton();
			Assert.Equal(60, len.Value);
			len.UpButton();
			Assert.Equal(120, len.Value);
			len.Value = 3600;
			len.DownButton();
			Assert.Equal(3540, len.Value);
		}

		[Theory]
		[InlineData()]
		[InlineData("--setup", "pqtrendosc-table.xml")]
		public void RecordWithoutEventsGetsTheReportsMessage(params string[] options)
		{
			if (options.Length > 0) options[1] = Run.Data(options[1]);
			Assert.Equal(new[] { "PQ Trends & Oscillograms: No events have been found in selected time period in selected source." }, Report("pqtrendosc-none.txt", options));
		}
	}
}
