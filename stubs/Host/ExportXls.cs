// Stand-in for the host's .xls writer: cells of one sheet written with NPOI into a real .xls file.
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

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
}
