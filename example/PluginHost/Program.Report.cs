// The example host's report path: the plug-in's settings page, CreateReport over every record and the
// data's whole range, and the report's text printed in order.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;

namespace PluginHost
{
	public static partial class Program
	{
		/// <summary>
		/// Loads the page's settings (defaults: the stand-in's pages have no registry key), or with --setup FILE
		/// those of an XML file of the page's settings class, shows the page with --settings (--png saves a
		/// picture of it), then makes the report with what the page holds.
		/// </summary>
		static int RunReport(IReportPlugin plugin, FileDataSource ds)
		{
			ReportPage page = plugin.SettingPanel;
			if (page != null) {
				page.LoadSetting();
				string setup = Option("--setup");
				if (setup != null)
					using (System.IO.Stream f = System.IO.File.OpenRead(setup))
						page.setting = (PageSetup)new XmlSerializer(page.setting.GetType()).Deserialize(f);
				if (Option("--settings") != null) ShowWindow(page);
			}
			string name = Option("--interval") ?? ReportIntervalEnum.wholePeriod.ToString();
			ReportIntervalEnum value;
			if (!Enum.TryParse(name, true, out value)) {
				Console.Error.WriteLine("unknown interval " + name + "; one of " + string.Join(", ", Enum.GetNames(typeof(ReportIntervalEnum))));
				return 2;
			}
			foreach (string line in Report(plugin, ds, ReportInterval.GetByValue(value))) Console.WriteLine(line);
			return 0;
		}

		/// <summary>The text of the plug-in's report over every record and the whole range of the data.</summary>
		public static List<string> Report(IReportPlugin plugin, FileDataSource ds, ReportInterval interval)
		{
			XRSubreport report;
			using (IDisposable session = ds.NewSession())
				report = plugin.CreateReport(ds.Records.ToList(), WholeRange(ds), ds, session, interval, new ConsoleOperationManager());
			List<string> lines = new List<string>();
			pictures = 0;
			if (report == null) lines.Add("no report");
			else ReportText(report, lines);
			return lines;
		}

		static int pictures;

		/// <summary>
		/// The report's text in order: a label a line, a table row as its cells joined by " | " (with the tables
		/// inside them), a chart's series as its points (argument=value) and its strips, a picture as its size
		/// (--pictures DIR saves it as DIR/pictureN.png), then the report connected to it. A control whose
		/// PrintOnPage handler cancels is left out.
		/// </summary>
		static void ReportText(XRControl control, List<string> lines)
		{
			XRSubreport sub = control as XRSubreport;
			XRTable table = control as XRTable;
			if (!control.OnPrintOnPage(0, 1)) return;
			if (sub != null && sub.ReportSource != null) {
				foreach (Band band in sub.ReportSource.Bands) ReportText(band, lines);
				XtraReport_TT tt = sub.ReportSource as XtraReport_TT;
				if (tt != null && tt.connectedReport != null)
					foreach (Band band in tt.connectedReport.Report.Bands) ReportText(band, lines);
			} else if (control is XRPictureBox picture) {
				lines.Add("picture " + picture.WidthF + " x " + picture.HeightF);
				string dir = Option("--pictures");
				if (dir != null) {
					string file = System.IO.Path.Combine(dir, "picture" + ++pictures + ".png");
					System.IO.Directory.CreateDirectory(dir);
					using (Image image = picture.Image) image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
					lines.Add("saved " + file);
				}
			} else if (table != null) {
				foreach (XRTableRow row in table.Rows) lines.Add(string.Join(" | ", row.Cells.Select(CellText)));
			} else if (control is XRLabel) {
				if (!string.IsNullOrEmpty(control.Text)) lines.Add(control.Text);
			} else if (control is XRChart chart) {
				foreach (Series s in chart.Series)
					lines.Add(SeriesText(s, null));
				XYDiagram d = chart.Diagram as XYDiagram;
				if (d != null && d.AxisY.Strips.Count > 0)
					lines.Add("strips: " + string.Join(", ", d.AxisY.Strips.Select(s => s.Name + " " + Limit(s.MinLimit) + ".." + Limit(s.MaxLimit))));
			}
			foreach (XRControl c in control.Controls) ReportText(c, lines);
		}

		/// <summary>A cell's text on one line, then each table inside it as [row / row], a row's cells joined by ", ".</summary>
		static string CellText(XRTableCell cell)
		{
			string text = (cell.Text ?? "").Replace("\r\n", " ").Replace('\n', ' ');
			foreach (XRTable inner in cell.Controls.OfType<XRTable>())
				text += (text.Length > 0 ? " [" : "[") + string.Join(" / ", inner.Rows.Select(r => string.Join(", ", r.Cells.Select(CellText)))) + "]";
			return text;
		}

		/// <summary>A series as its name and points, argument=value (values of a point joined by /, in the format given).</summary>
		static string SeriesText(Series s, string format)
		{
			return "series " + s.Name + ": " + string.Join(" ", s.Points.Select(p => Argument(p.ArgumentValue) + "=" + string.Join("/", p.Values.Select(v => v.ToString(format)))));
		}

		static string Argument(object a) { return a is DateTime ? ((DateTime)a).ToString("yyyy-MM-dd HH:mm") : a + ""; }

		/// <summary>A strip's limit; nothing for an open side.</summary>
		static string Limit(StripLimit l) { return l.Enabled ? l.AxisValue + "" : ""; }
	}
}
