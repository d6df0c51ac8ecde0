// Stand-in for the UI library's export cell style: a plain holder of what is set.
using System.Drawing;

namespace DevExpress.XtraExport
{
	/// <summary>The style of one exported cell: its font.</summary>
	public class ExportCacheCellStyle
	{
		public Font TextFont;
	}
}
