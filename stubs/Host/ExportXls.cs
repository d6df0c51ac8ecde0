// Stand-in for the host's .xls writer: cells of one sheet written with NPOI into a real .xls file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using DevExpress.XtraExport;
using ENVIS.Facade;
using KMB.Types;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace KMB.Lib
{
	/// <summary>Writes the cells set to it into one sheet of an .xls file when committed.</summary>
	public partial class ExportXlsProviderN : IDisposable
	{
		readonly string fileName;
		readonly HSSFWorkbook book = new HSSFWorkbook();
		readonly ISheet sheet;

		public ExportXlsProviderN(string fileName)
		{
			this.fileName = fileName;
			sheet = book.CreateSheet("Sheet1");
		}

		/// <summary>Only tells how many columns and rows will be used (the flag is not read): the sheet takes cells as they come, up to the .xls limits.</summary>
		public void SetRange(int columns, int rows, bool flag)
		{
		}

		/// <summary>The column's width in pixels.</summary>
		public void SetColumnWidth(int col, int width)
		{
			sheet.SetColumnWidth(col, Math.Min(255 * 256, width * 256 / 7));
		}

		/// <summary>A text as a text cell, any number as a number cell; a cell past the .xls limits throws.</summary>
		public void SetCellData(int col, int row, object value)
		{
			ICell cell = (sheet.GetRow(row) ?? sheet.CreateRow(row)).CreateCell(col);
			if (value is string) cell.SetCellValue((string)value);
			else cell.SetCellValue(Convert.ToDouble(value));
		}

		/// <summary>Writes the file.</summary>
		public void Commit()
		{
			using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				book.Write(fs);
		}

		public void Dispose() { book.Close(); }
	}

	/// <summary>Dates, fonts and merged cells of the sheet.</summary>
	public partial class ExportXlsProviderN
	{
		ICellStyle dateStyle;
		readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

		ICell Cell(int col, int row)
		{
			IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
			return r.GetCell(col) ?? r.CreateCell(col);
		}

		/// <summary>A time as a date cell shown with its date and time.</summary>
		public void SetCellDate(int col, int row, DateTime value)
		{
			if (dateStyle == null) {
				dateStyle = book.CreateCellStyle();
				dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
			}
			ICell cell = Cell(col, row);
			cell.SetCellValue(value);
			cell.CellStyle = dateStyle;
		}

		/// <summary>The cell's font (the sheet's default for a cell not written).</summary>
		public ExportCacheCellStyle GetCellStyle(int col, int row)
		{
			IFont f = Cell(col, row).CellStyle.GetFont(book);
			FontStyle style = (f.IsBold ? FontStyle.Bold : FontStyle.Regular) | (f.IsItalic ? FontStyle.Italic : FontStyle.Regular);
			return new ExportCacheCellStyle { TextFont = new Font(f.FontName, (float)f.FontHeightInPoints, style) };
		}

		/// <summary>Gives the cell the style's font, keeping its number format; cells of one font and format share one style.</summary>
		public void SetCellStyle(int col, int row, ExportCacheCellStyle style)
		{
			ICell cell = Cell(col, row);
			Font tf = style.TextFont;
			string name = tf.OriginalFontName ?? tf.Name;
			string key = string.Join("|", name, tf.SizeInPoints, tf.Bold, tf.Italic, cell.CellStyle.DataFormat);
			ICellStyle cs;
			if (!styles.TryGetValue(key, out cs)) {
				IFont f = book.CreateFont();
				f.FontName = name;
				f.FontHeightInPoints = tf.SizeInPoints;
				f.IsBold = tf.Bold;
				f.IsItalic = tf.Italic;
				cs = book.CreateCellStyle();
				cs.CloneStyleFrom(cell.CellStyle);
				cs.SetFont(f);
				styles[key] = cs;
			}
			cell.CellStyle = cs;
		}

		/// <summary>Merges the cells of cols columns and rows rows from the given one.</summary>
		public void SetCellUnion(int col, int row, int cols, int rows)
		{
			sheet.AddMergedRegion(new CellRangeAddress(row, row + rows - 1, col, col + cols - 1));
		}
	}

	/// <summary>
	/// Writes cells at a cursor, left to right and row by row: to a CSV file (cells separated by the culture's
	/// list separator, numbers in its format, times as yyyy-MM-dd HH:mm:ss), or to an .xls file through its provider.
	/// </summary>
	public class ExportToXlsCsv
	{
		ExportXlsProviderN provider;
		readonly StreamWriter csv;
		readonly List<string> line = new List<string>();
		readonly string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
		int col, row;

		public ExportToXlsCsv(string fileName, EFileType type, ExportConfig config)
		{
			if (type == EFileType.XLS)
				provider = new ExportXlsProviderN(fileName);
			else
				csv = new StreamWriter(fileName, false, Encoding.UTF8);
		}

		public void SetRange(int columns, int rows, bool flag)
		{
			if (provider != null) provider.SetRange(columns, rows, flag);
		}

		public void SetCellData(string value)
		{
			if (provider != null) provider.SetCellData(col, row, value);
			else line.Add(value.IndexOfAny((separator + "\"\r\n").ToCharArray()) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"");
			col++;
		}

		public void SetCellData(DateTime value)
		{
			if (provider != null) provider.SetCellDate(col++, row, value);
			else SetCellData(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
		}

		public void SetCellData(double value)
		{
			if (provider != null) provider.SetCellData(col++, row, value);
			else SetCellData(value.ToString(CultureInfo.CurrentCulture));
		}

		/// <summary>A float as the number its text shows (0.1f as 0.1, not 0.100000001490116).</summary>
		public void SetCellData(float value)
		{
			SetCellData(double.Parse(value.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		}

		public void NextRow()
		{
			if (csv != null) csv.WriteLine(string.Join(separator, line));
			line.Clear();
			col = 0;
			row++;
		}

		/// <summary>Writes the file: a row not ended by NextRow too.</summary>
		public void Close()
		{
			if (line.Count > 0) NextRow();
			if (provider != null) {
				provider.Commit();
				provider.Dispose();
			}
			else csv.Close();
		}
	}
}

namespace KMB.Types
{
	public enum EFileType { XLS, CSV }
}
