// Stand-in for the host's report contract and report helpers (interval, settings page, tables and labels); nothing is laid out or printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using ENVIS.Model;
using KMB.GUILib.TT.Reports;
using KMB.Types;

namespace ENVIS.Facade
{
	public partial interface IReportPlugin
	{
		/// <summary>The report's page of settings in the host's report dialog.</summary>
		ReportPage SettingPanel { get; }

		/// <summary>The report over the records and range, cut into report intervals; null when there is nothing to report.</summary>
		XRSubreport CreateReport(List<SmpMeasNameDB> records, DateRange range, IDataSource ds, IDisposable session, ReportInterval interval, IOperationManager opManager);
	}
}

namespace ENVIS.Model
{
	public enum ReportIntervalEnum
	{
		Minute, Hour, Day, Week, Month, Quarter, Year,
		/// <summary>The whole range asked for, one part.</summary>
		wholePeriod,
		/// <summary>A range relative to now, one part.</summary>
		relative,
		AllData = wholePeriod,
	}

	/// <summary>The length of a report's parts: start, end and text of the part a time falls in.</summary>
	public partial class ReportInterval
	{
		public ReportIntervalEnum Value;

		public ReportInterval(ReportIntervalEnum value) { Value = value; }

		public static readonly ReportInterval AllData = new ReportInterval(ReportIntervalEnum.AllData);

		bool Whole { get { return Value == ReportIntervalEnum.wholePeriod || Value == ReportIntervalEnum.relative; } }

		/// <summary>Start of the part that the time falls in (weeks start on Monday); the time itself for a whole range. Keeps the time's kind.</summary>
		public DateTime GetStartOfInterval(DateTime t)
		{
			switch (Value) {
				case ReportIntervalEnum.Minute: return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0, t.Kind);
				case ReportIntervalEnum.Hour: return new DateTime(t.Year, t.Month, t.Day, t.Hour, 0, 0, t.Kind);
				case ReportIntervalEnum.Day: return t.Date;
				case ReportIntervalEnum.Week: return t.Date.AddDays(-(((int)t.DayOfWeek + 6) % 7));
				case ReportIntervalEnum.Month: return new DateTime(t.Year, t.Month, 1, 0, 0, 0, t.Kind);
				case ReportIntervalEnum.Quarter: return new DateTime(t.Year, (t.Month - 1) / 3 * 3 + 1, 1, 0, 0, 0, t.Kind);
				case ReportIntervalEnum.Year: return new DateTime(t.Year, 1, 1, 0, 0, 0, t.Kind);
				default: return t;
			}
		}

		/// <summary>end = start plus one part; for a whole range end is left as it is.</summary>
		public void AddInterval(DateTime start, ref DateTime end)
		{
			if (!Whole) end = Add(start, 1);
		}

		/// <summary>start = end less one part; for a whole range start is left as it is.</summary>
		public void SubInterval(DateTime end, ref DateTime start)
		{
			if (!Whole) start = Add(end, -1);
		}

		DateTime Add(DateTime t, int n)
		{
			switch (Value) {
				case ReportIntervalEnum.Minute: return t.AddMinutes(n);
				case ReportIntervalEnum.Hour: return t.AddHours(n);
				case ReportIntervalEnum.Day: return t.AddDays(n);
				case ReportIntervalEnum.Week: return t.AddDays(7 * n);
				case ReportIntervalEnum.Month: return t.AddMonths(n);
				case ReportIntervalEnum.Quarter: return t.AddMonths(3 * n);
				case ReportIntervalEnum.Year: return t.AddYears(n);
				default: return t;
			}
		}

		/// <summary>Text of the part that starts at t, in the current culture.</summary>
		public string TimeToString(DateTime t)
		{
			switch (Value) {
				case ReportIntervalEnum.Day: return t.ToString("d");
				case ReportIntervalEnum.Week: return t.ToString("d") + " - " + t.AddDays(6).ToString("d");
				case ReportIntervalEnum.Month: return t.ToString("Y");
				case ReportIntervalEnum.Quarter: return "Q" + ((t.Month - 1) / 3 + 1) + " " + t.Year;
				case ReportIntervalEnum.Year: return t.Year.ToString();
				default: return t.ToString("g");
			}
		}
	}
}

namespace KMB.GUILib.TT.Reports
{
	/// <summary>Settings of a report, kept in the registry under a key; the page setup itself holds nothing here.</summary>
	public partial class PageSetup
	{
		public virtual void Save(string key) { }

		public virtual void Load(string key) { }
	}

	/// <summary>A report's page of settings in the host's report dialog.</summary>
	public partial class ReportPage : System.Windows.Forms.UserControl
	{
		/// <summary>The registry key of the settings; null here, so that the defaults are loaded.</summary>
		public string regKey;

		public virtual string caption { get { return Name; } }

		public virtual PageSetup setting { get; set; }

		/// <summary>Copies what the page shows into setting.</summary>
		public virtual void RefreshSetting() { }

		/// <summary>Shows setting on the page.</summary>
		public virtual void RefreshUI() { }

		/// <summary>Loads setting from regKey.</summary>
		public virtual void LoadSetting() { }
	}

	/// <summary>A report with a detail band, which the report helpers fill.</summary>
	public partial class XtraReport_TT : XtraReport
	{
		public readonly bool Landscape, ShowHeader;

		public XtraReport_TT(bool landscape, bool showHeader)
		{
			Landscape = landscape;
			ShowHeader = showHeader;
			Detail = new DetailBand();
			Bands.Add(Detail);
		}

		public DetailBand Detail { get; private set; }

		/// <summary>Adds the label to the report as a bookmark under parent (null: at the top level).</summary>
		public void AddLabelBM(XRLabel label, XRControl parent)
		{
			label.Bookmark = label.Text;
			label.BookmarkParent = parent;
			Detail.Controls.Add(label);
		}
	}

	/// <summary>Controls of a report gathered at their own positions until AddToReport puts them into the report.</summary>
	public partial class ReportBlok
	{
		readonly List<XRControl> controls = new List<XRControl>();

		/// <summary>A block whose first control starts at y; the controls carry their own positions.</summary>
		public ReportBlok(float y) { }

		public void Add(XRControl control) { controls.Add(control); }

		/// <summary>Adds the label as a bookmark under parent (null: at the top level).</summary>
		public void AddLabelBM(XRLabel label, XRControl parent)
		{
			label.Bookmark = label.Text;
			label.BookmarkParent = parent;
			Add(label);
		}

		/// <summary>Moves the controls gathered so far into the report's detail band; the next block starts at y.</summary>
		public void AddToReport(XtraReport_TT report, float y)
		{
			foreach (XRControl c in controls) report.Detail.Controls.Add(c);
			controls.Clear();
		}
	}

	/// <summary>
	/// A report table of the given rows and columns, with the helpers that fill it, and the labels, colours
	/// and fonts of the reports.
	/// </summary>
	public partial class Report_UT
	{
		public const float Width = 650, RowHeight = 20;

		public static readonly Color HeaderColor = Color.FromArgb(220, 220, 220);
		public static readonly Color WarningColor = Color.FromArgb(255, 210, 160);
		public static readonly Font font = new Font(FontFamily.GenericSansSerif, 8f);
		public static readonly Font fontN = new Font(FontFamily.GenericSansSerif, 9f);
		static readonly Font fontCaption = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold);

		public readonly XRTable Table;

		/// <summary>A table 650 wide; the first column is firstColumn times as wide as each of the others.</summary>
		public Report_UT(int rows, int cols, float firstColumn)
		{
			Table = new XRTable { WidthF = Width, HeightF = rows * RowHeight };
			float w = Width / (firstColumn + cols - 1);
			for (int r = 0; r < rows; r++) {
				XRTableRow row = new XRTableRow { TopF = r * RowHeight, WidthF = Width, HeightF = RowHeight };
				float x = 0;
				for (int c = 0; c < cols; c++) {
					float cw = c == 0 ? w * firstColumn : w;
					row.Cells.Add(new XRTableCell { LeftF = x, WidthF = cw, HeightF = RowHeight, Font = font, TextAlignment = TextAlignment.MiddleCenter });
					x += cw;
				}
				Table.Rows.Add(row);
			}
		}

		public Report_UT(int rows, int cols) : this(rows, cols, 1f) { }

		/// <summary>
		/// A table of the given width with the first column firstColumn times as wide as the others, its cells
		/// aligned as given and its first row in headerColor.
		/// </summary>
		public Report_UT(int rows, int cols, float width, bool border, float firstColumn, Color headerColor, TextAlignment alignment, int headerRows, int headerColumns) : this(rows, cols, firstColumn)
		{
			float scale = width / Width;
			foreach (XRTableRow row in Table.Rows) {
				row.WidthF = width;
				foreach (XRTableCell c in row.Cells) {
					c.LeftF *= scale;
					c.WidthF *= scale;
					c.TextAlignment = alignment;
				}
			}
			Table.WidthF = width;
			for (int r = 0; r < headerRows && r < rows; r++) SetRowBackColor(r, headerColor);
		}

		float[] weights;

		/// <summary>
		/// Column col becomes weight times as wide as a column of weight 1 (at first the first column has the
		/// constructor's weight, the others 1); the columns are spread over the table's width again, and a
		/// merged cell keeps the columns it covers.
		/// </summary>
		public void SetColumnWeight(int col, float weight)
		{
			XRTableCellCollection full = Table.Rows.OrderByDescending(r => r.Cells.Count).First().Cells;
			float[] oldEdges = Edges(full.Select(c => c.WidthF));
			if (weights == null) weights = full.Select(c => c.WidthF / full[full.Count - 1].WidthF).ToArray();
			weights[col] = weight;
			float[] newEdges = Edges(weights.Select(w => w * Table.WidthF / weights.Sum()));
			foreach (XRTableRow row in Table.Rows)
				foreach (XRTableCell c in row.Cells) {
					int a = Nearest(oldEdges, c.LeftF), b = Nearest(oldEdges, c.LeftF + c.WidthF);
					c.LeftF = newEdges[a];
					c.WidthF = newEdges[b] - newEdges[a];
				}
		}

		static float[] Edges(IEnumerable<float> widths)
		{
			List<float> edges = new List<float> { 0 };
			foreach (float w in widths) edges.Add(edges[edges.Count - 1] + w);
			return edges.ToArray();
		}

		static int Nearest(float[] edges, float x)
		{
			int best = 0;
			for (int i = 1; i < edges.Length; i++) if (Math.Abs(edges[i] - x) < Math.Abs(edges[best] - x)) best = i;
			return best;
		}

		/// <summary>Fills the row's cells from the first on; null fills none.</summary>
		public void SetText(int row, params string[] texts)
		{
			if (texts == null) return;
			XRTableCellCollection cells = Table.Rows[row].Cells;
			for (int i = 0; i < texts.Length && i < cells.Count; i++) cells[i].Text = texts[i];
		}

		/// <summary>Cells first..last of the row become one cell, the first: the others are removed, so later cells move down by last - first.</summary>
		public void MergeCells(int row, int first, int last)
		{
			XRTableCellCollection cells = Table.Rows[row].Cells;
			for (int i = Math.Min(last, cells.Count - 1); i > first; i--) {
				cells[first].WidthF += cells[i].WidthF;
				cells.RemoveAt(i);
			}
		}

		public void SetRowBackColor(int row, Color color)
		{
			foreach (XRTableCell c in Table.Rows[row].Cells) c.BackColor = color;
		}

		/// <summary>A caption line 650 wide at y; y moves below it.</summary>
		public static XRLabel CreateLabel(string text, TextAlignment alignment, ref float y)
		{
			XRLabel l = new XRLabel { Text = text, TextAlignment = alignment, Font = fontCaption, LeftF = 0, TopF = y, WidthF = Width, HeightF = 25 };
			y += l.HeightF;
			return l;
		}

		/// <summary>A label at (x, y) of the given width; yy moves below it.</summary>
		public static XRLabel CreateLabel(string text, float x, float y, float width, TextAlignment alignment, Font font, ref float yy)
		{
			XRLabel l = new XRLabel { Text = text, TextAlignment = alignment, Font = font, LeftF = x, TopF = y, WidthF = width, HeightF = RowHeight };
			yy = y + l.HeightF;
			return l;
		}

		/// <summary>
		/// Two lines at y, the record's path and the part's time; with bookmark the time line is a bookmark
		/// under parent. y moves below them.
		/// </summary>
		public static XRControl CreateLabels(string path, string time, ref float y, XRControl parent, bool bookmark)
		{
			XRPanel p = new XRPanel { TopF = y, WidthF = Width, HeightF = 2 * RowHeight };
			float yy = 0;
			p.Controls.Add(CreateLabel(path, 0, yy, Width, TextAlignment.MiddleLeft, fontN, ref yy));
			XRLabel t = CreateLabel(time, 0, yy, Width, TextAlignment.MiddleLeft, fontN, ref yy);
			if (bookmark) {
				t.Bookmark = time;
				t.BookmarkParent = parent;
			}
			p.Controls.Add(t);
			y += p.HeightF;
			return p;
		}

		/// <summary>The mark laid over a table of a plug-in that is not licensed.</summary>
		public static XRControl CreateNonLicenceText(float y, float height)
		{
			return new XRLabel { Text = "Not licensed: for evaluation only", TextAlignment = TextAlignment.MiddleCenter, ForeColor = Color.LightGray, Font = fontCaption, TopF = y, WidthF = Width, HeightF = height };
		}
	}
}
