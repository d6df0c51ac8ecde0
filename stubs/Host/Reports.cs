// Stand-in for the host's report contract and report helpers (interval, settings page, tables and labels); nothing is laid out or printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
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
		/// <summary>The whole range: the same value as wholePeriod.</summary>
		AllData = wholePeriod,
		/// <summary>A range relative to now, one part.</summary>
		relative,
		/// <summary>No report interval: the whole range, one part.</summary>
		None,
		Minute10, Minute30,
		/// <summary>A range a user chose, one part.</summary>
		Custom,
		Hours2, Hours6, Hours8, Hours12, Month2, Month3, Month6, Year2, Year5, Year10, Year25,
		PerMinute, PerHour, PerDay, PerWorkday,
	}

	/// <summary>The length of a report's parts: start, end and text of the part a time falls in.</summary>
	public partial class ReportInterval
	{
		public ReportIntervalEnum Value;

		public ReportInterval(ReportIntervalEnum value) { Value = value; }

		internal bool Whole { get { return Value == ReportIntervalEnum.wholePeriod || Value == ReportIntervalEnum.relative || Value == ReportIntervalEnum.None
			|| Value == ReportIntervalEnum.Custom; } }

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
				case ReportIntervalEnum.Hours2: case ReportIntervalEnum.Hours6: case ReportIntervalEnum.Hours8: case ReportIntervalEnum.Hours12:
					return new DateTime(t.Year, t.Month, t.Day, t.Hour / Count * Count, 0, 0, t.Kind);
				case ReportIntervalEnum.Month2: case ReportIntervalEnum.Month3: case ReportIntervalEnum.Month6:
					return new DateTime(t.Year, (t.Month - 1) / Count * Count + 1, 1, 0, 0, 0, t.Kind);
				case ReportIntervalEnum.Year2: case ReportIntervalEnum.Year5: case ReportIntervalEnum.Year10: case ReportIntervalEnum.Year25:
					return new DateTime(t.Year / Count * Count, 1, 1, 0, 0, 0, t.Kind);
				default: return t;
			}
		}

		/// <summary>end = start plus one part; for a whole range end is left as the caller set it, and a part
		/// that has no end after its start yet runs to the end of time.</summary>
		public void AddInterval(DateTime start, ref DateTime end)
		{
			if (!Whole) end = Add(start, 1);
			else if (end <= start) end = DateTime.MaxValue;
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
				case ReportIntervalEnum.Hours2: case ReportIntervalEnum.Hours6: case ReportIntervalEnum.Hours8: case ReportIntervalEnum.Hours12: return t.AddHours(Count * n);
				case ReportIntervalEnum.Month2: case ReportIntervalEnum.Month3: case ReportIntervalEnum.Month6: return t.AddMonths(Count * n);
				case ReportIntervalEnum.Year2: case ReportIntervalEnum.Year5: case ReportIntervalEnum.Year10: case ReportIntervalEnum.Year25: return t.AddYears(Count * n);
				default: return t;
			}
		}

		/// <summary>The number of hours, months or years of a part of Hours2 .. Year25: the number in its name.</summary>
		int Count { get { return int.Parse(Value.ToString().TrimStart("HoursMonthYear".ToCharArray())); } }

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

		/// <summary>The instances that reports compare by reference.</summary>
		public static readonly ReportInterval Minute = new ReportInterval(ReportIntervalEnum.Minute), Hour = new ReportInterval(ReportIntervalEnum.Hour),
			Day = new ReportInterval(ReportIntervalEnum.Day), Week = new ReportInterval(ReportIntervalEnum.Week), Month = new ReportInterval(ReportIntervalEnum.Month),
			Quarter = new ReportInterval(ReportIntervalEnum.Quarter), Year = new ReportInterval(ReportIntervalEnum.Year), AllData = new ReportInterval(ReportIntervalEnum.AllData);

		public static readonly ReportInterval Custom = new ReportInterval(ReportIntervalEnum.Custom), Hours2 = new ReportInterval(ReportIntervalEnum.Hours2),
			Hours6 = new ReportInterval(ReportIntervalEnum.Hours6), Hours8 = new ReportInterval(ReportIntervalEnum.Hours8), Month2 = new ReportInterval(ReportIntervalEnum.Month2),
			Month6 = new ReportInterval(ReportIntervalEnum.Month6), Year2 = new ReportInterval(ReportIntervalEnum.Year2), Year5 = new ReportInterval(ReportIntervalEnum.Year5),
			Year10 = new ReportInterval(ReportIntervalEnum.Year10), Year25 = new ReportInterval(ReportIntervalEnum.Year25);

		static readonly ReportInterval[] instances = { Minute, Hour, Day, Week, Month, Quarter, Year, AllData, Custom, Hours2, Hours6, Hours8, Month2, Month6, Year2, Year5, Year10, Year25 };

		/// <summary>The static instance of the value; a new one for a value that has none.</summary>
		public static ReportInterval GetByValue(ReportIntervalEnum value)
		{
			return Array.Find(instances, i => i.Value == value) ?? new ReportInterval(value);
		}

		/// <summary>Short text of the part that starts at t: the time for minutes and hours, the date for days and weeks.</summary>
		public string TimeToStringShort(DateTime t)
		{
			switch (Value) {
				case ReportIntervalEnum.Minute:
				case ReportIntervalEnum.Hour: return t.ToString("t");
				case ReportIntervalEnum.Day:
				case ReportIntervalEnum.Week: return t.ToString("d");
				case ReportIntervalEnum.Month: return t.ToString("MM/yyyy");
				default: return TimeToString(t);
			}
		}

		/// <summary>A duration in milliseconds in short units, the largest first: "1 d 2 h 15 min", "1 s 500 ms", "0 min" for none.</summary>
		public static string GetInflectedStringShort(long ms)
		{
			TimeSpan t = TimeSpan.FromMilliseconds(ms);
			List<string> parts = new List<string>();
			if (t.Days > 0) parts.Add(t.Days + " d");
			if (t.Hours > 0) parts.Add(t.Hours + " h");
			if (t.Minutes > 0 || parts.Count == 0 && t.Seconds == 0 && t.Milliseconds == 0) parts.Add(t.Minutes + " min");
			if (t.Seconds > 0) parts.Add(t.Seconds + " s");
			if (t.Milliseconds > 0) parts.Add(t.Milliseconds + " ms");
			return string.Join(" ", parts);
		}

		public override string ToString() { return Value.ToString(); }
	}
}

namespace KMB.GUILib.TT.Reports
{
	/// <summary>Settings of a report, kept in the registry under a key; the page setup itself holds nothing here.</summary>
	public partial class PageSetup
	{
		public virtual void Save(string key) { }

		public virtual void Load(string key) { }

		/// <summary>Sets values out of their range back to a valid one.</summary>
		public virtual void CheckAndFix() { }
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
		public readonly bool ShowHeader;

		public XtraReport_TT(bool landscape, bool showHeader)
		{
			Landscape = landscape;
			ShowHeader = showHeader;
			Detail = new DetailBand();
			Bands.Add(Detail);
		}

		public DetailBand Detail { get; private set; }

		/// <summary>Adds the label to the detail band as a bookmark under parent.</summary>
		public void AddLabelBM(XRControl label, XRControl parent)
		{
			label.Bookmark = label.Text;
			label.BookmarkParent = parent;
			Detail.Controls.Add(label);
		}

		/// <summary>A message line at y in the warning colour (the stand-in draws no icon); y moves below it.</summary>
		public void AddMessage(string text, Image icon, ref float y)
		{
			XRLabel l = new XRLabel { Text = text, TopF = y, WidthF = Report_UT.Width, HeightF = Report_UT.RowHeight, BackColor = Report_UT.WarningColor, Font = Report_UT.fontN };
			Detail.Controls.Add(l);
			y += l.HeightF;
		}

		/// <summary>A report that follows this one, made apart (the host prints it after this one).</summary>
		public ConnectedReport connectedReport;

		/// <summary>The pages get their numbers in the footer; the stand-in lays out no pages.</summary>
		public void PageNumbers() { }
	}

	/// <summary>A report printed after another one; ToPage is the page of the first report after which it follows.</summary>
	public partial class ConnectedReport
	{
		public readonly XtraReport_TT Report;
		public int ToPage;

		public ConnectedReport(XtraReport_TT report) { Report = report; }
	}

	/// <summary>A picture box that keeps its picture compressed (PNG), so that the image handed to it may be disposed.</summary>
	public partial class XRCompressedPictureBox : XRPictureBox
	{
		readonly byte[] png;

		public XRCompressedPictureBox(Image image)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream()) {
				image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
				png = ms.ToArray();
			}
		}

		public override Image Image { get { return Image.FromStream(new System.IO.MemoryStream(png)); } }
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
		public static readonly Font font8 = new Font(FontFamily.GenericSansSerif, 8f);
		public static readonly Font font8B = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
		/// <summary>The symbol font of the check marks (ü) and crosses (û).</summary>
		public static readonly Font fontWingdings = new Font("Wingdings", 10f);
		public static readonly Font fontL = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold);

		public XRTable Table;

		/// <summary>A table 650 wide; the first column is firstColumn times as wide as each of the others.</summary>
		public Report_UT(int rows, int cols, float firstColumn) : this(rows, cols, Width, false, firstColumn, Color.Empty) { }

		public Report_UT(int rows, int cols) : this(rows, cols, 1f) { }

		/// <summary>A table of the given width as above; with header its first row has the header colour.</summary>
		public Report_UT(int rows, int cols, float width, bool header, float firstColumn, Color headerColor)
			: this(rows, cols, width, header, firstColumn, headerColor, TextAlignment.MiddleCenter, 1, 1) { }

		/// <summary>
		/// A table of the given width, its cells aligned as given; with header its first headerRows rows have the
		/// header colour and borders headerBorderWidth wide.
		/// </summary>
		public Report_UT(int rows, int cols, float width, bool header, float firstColumn, Color headerColor, TextAlignment alignment, int headerRows, int headerBorderWidth)
		{
			weights = new float[cols];
			for (int c = 0; c < cols; c++) weights[c] = c == 0 ? firstColumn : 1;
			Table = new XRTable { WidthF = width, HeightF = rows * RowHeight };
			for (int r = 0; r < rows; r++) {
				XRTableRow row = new XRTableRow { TopF = r * RowHeight, WidthF = width, HeightF = RowHeight };
				for (int c = 0; c < cols; c++) {
					XRTableCell cell = new XRTableCell { HeightF = RowHeight, Font = font, TextAlignment = alignment };
					if (header && r < headerRows) {
						cell.BackColor = headerColor;
						cell.BorderWidth = headerBorderWidth;
					}
					row.Cells.Add(cell);
				}
				Table.Rows.Add(row);
			}
			LayOut();
		}

		readonly float[] weights;

		/// <summary>Column col becomes weight times as wide as a column of weight 1; the cells of every row move to fit.</summary>
		public void SetColumnWeight(int col, float weight)
		{
			weights[col] = weight;
			LayOut();
		}

		void LayOut()
		{
			float sum = 0;
			foreach (float w in weights) sum += w;
			foreach (XRTableRow row in Table.Rows) {
				float x = 0;
				for (int c = 0; c < row.Cells.Count && c < weights.Length; c++) {
					row.Cells[c].LeftF = x;
					row.Cells[c].WidthF = Table.WidthF * weights[c] / sum;
					x += row.Cells[c].WidthF;
				}
			}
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

		/// <summary>A label at (x, y) of the given width in the normal font; yy moves below it.</summary>
		public static XRLabel CreateLabel(string text, float x, float y, float width, TextAlignment alignment, ref float yy)
		{
			return CreateLabel(text, x, y, width, alignment, fontN, ref yy);
		}

		/// <summary>A label at (x, y) of the given width.</summary>
		public static XRLabel CreateLabel(string text, float x, float y, float width, TextAlignment alignment, Font font)
		{
			float yy = 0;
			return CreateLabel(text, x, y, width, alignment, font, ref yy);
		}

		/// <summary>
		/// Two lines at y, the record's path and the part's time; with bookmark the time line is a bookmark
		/// under parent. y moves below them.
		/// </summary>
		public static XRLabel CreateLabels(string path, string time, ref float y, XRControl parent, bool bookmark)
		{
			XRLabel p = new XRLabel { TopF = y, WidthF = Width, HeightF = 2 * RowHeight };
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
			return new XRLabel { Text = GetNonLicenceText(), TextAlignment = TextAlignment.MiddleCenter, ForeColor = Color.LightGray, Font = fontCaption, TopF = y, WidthF = Width, HeightF = height };
		}

		/// <summary>Lays the not-licensed mark over the part of the report from y down height.</summary>
		public static void DrawNonLicenceText(XtraReport_TT report, float y, float height)
		{
			report.Detail.Controls.Add(CreateNonLicenceText(y, height));
		}

		/// <summary>A page break at y; y moves below it.</summary>
		public static XRPageBreak CreatePageBreak(ref float y)
		{
			XRPageBreak b = new XRPageBreak { TopF = y, WidthF = Width, HeightF = 2 };
			y += b.HeightF;
			return b;
		}

		/// <summary>The record's path and the part's time at y, without a bookmark.</summary>
		public static XRLabel CreateLabels(string path, string time, ref float y, XRControl parent)
		{
			return CreateLabels(path, time, ref y, parent, false);
		}

		/// <summary>A table of rows x cols in the cell (row, cell) of the table (see the other AddInnerTable).</summary>
		public static XRTable AddInnerTable(XRTable table, int row, int cell, int rows, int cols, int borderWidth, float rowHeight = RowHeight, float firstColumn = 1)
		{
			return AddInnerTable(table, table.Rows[row].Cells[cell], rows, cols, borderWidth, rowHeight, firstColumn);
		}

		/// <summary>
		/// A table of rows x cols placed in the cell of the table, as wide as the cell, its rows rowHeight high and
		/// its borders borderWidth wide, the first column firstColumn times as wide as each of the others; the
		/// cell's row grows to hold it.
		/// </summary>
		public static XRTable AddInnerTable(XRTable table, XRTableCell cell, int rows, int cols, int borderWidth, float rowHeight, float firstColumn)
		{
			XRTable inner = new Report_UT(rows, cols, cell.WidthF, false, firstColumn, Color.Empty).Table;
			inner.HeightF = rows * rowHeight;
			for (int r = 0; r < rows; r++) {
				inner.Rows[r].TopF = r * rowHeight;
				inner.Rows[r].HeightF = rowHeight;
				foreach (XRTableCell c in inner.Rows[r].Cells) {
					c.HeightF = rowHeight;
					c.BorderWidth = borderWidth;
				}
			}
			cell.Controls.Add(inner);
			foreach (XRTableRow r in table.Rows)
				if (r.Cells.Contains(cell) && r.HeightF < inner.HeightF) {
					table.HeightF += inner.HeightF - r.HeightF;
					r.HeightF = inner.HeightF;
				}
			return inner;
		}

		/// <summary>
		/// A form's control in a report at y, width x height: a chart as a report chart of its series, any other
		/// control as its picture. y moves below it.
		/// </summary>
		public static XRControl GetXRControl(System.Windows.Forms.Control control, float width, float height, ref float y)
		{
			XRControl xr;
			DevExpress.XtraCharts.ChartControl chart = control as DevExpress.XtraCharts.ChartControl;
			if (chart != null) {
				XRChart c = new XRChart { Diagram = chart.Diagram };
				foreach (DevExpress.XtraCharts.Series s in chart.Series) c.Series.Add(s);
				xr = c;
			} else {
				control.Size = new Size((int)width, (int)height);
				using (Bitmap bmp = new Bitmap((int)width, (int)height)) {
					control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
					xr = new XRCompressedPictureBox(bmp);
				}
			}
			xr.LocationF = new PointF(0, y);
			xr.SizeF = new SizeF(width, height);
			y += height;
			return xr;
		}

		/// <summary>The text a plug-in that is not licensed shows over its output.</summary>
		public static string GetNonLicenceText() { return "Not licensed: for evaluation only"; }
	}
}
