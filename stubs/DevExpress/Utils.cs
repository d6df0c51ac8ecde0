// Stand-in for the commercial UI library's utilities: appearance and format holders, plain holders of what is set.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Near, Center, Far }

	public enum FormatType { None, Numeric, DateTime, Custom }

	public class TextOptions
	{
		public HorzAlignment HAlignment;
	}

	public class AppearanceObject
	{
		public Font Font;
		public Color ForeColor = SystemColors.ControlText;
		public LinearGradientMode GradientMode;
		public Image Image, DisabledImage, HoverImage, PressedImage;
		public readonly TextOptions TextOptions = new TextOptions();
	}

	public class FormatInfo
	{
		public string FormatString;
		public FormatType FormatType;
	}
}
