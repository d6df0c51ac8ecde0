// Stand-in for the UI library's utilities: appearance holders, alignment, shortcuts and the data events.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum DefaultBoolean { True, False, Default }

	public enum HorzAlignment { Default, Near, Center, Far }

	public enum FormatType { None, Numeric, DateTime, Custom }

	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

	public class KeyShortcut
	{
		public Keys Key;
		public KeyShortcut(Keys key) { Key = key; }
	}

	public class TextOptions
	{
		public HorzAlignment HAlignment;
	}

	/// <summary>Holds the appearance that is set; the controls draw themselves.</summary>
	public class AppearanceObject
	{
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public LinearGradientMode GradientMode { get; set; }
		public Image Image { get; set; }
		public Image DisabledImage { get; set; }
		public Image HoverImage { get; set; }
		public Image PressedImage { get; set; }
		public TextOptions TextOptions { get; } = new TextOptions();
		public AppearanceOptions Options { get; } = new AppearanceOptions();

		public void DrawBackground(GraphicsCache cache, Rectangle bounds)
		{
			using (SolidBrush brush = new SolidBrush(BackColor)) cache.Graphics.FillRectangle(brush, bounds);
		}

		/// <summary>The text in the font and colour held, on one line, vertically centred.</summary>
		public void DrawString(GraphicsCache cache, string text, Rectangle bounds)
		{
			TextRenderer.DrawText(cache.Graphics, text, Font ?? Control.DefaultFont, bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}
	}

	/// <summary>Which of the appearance's settings are used.</summary>
	public class AppearanceOptions
	{
		public bool UseFont, UseTextOptions, UseBackColor;
	}

	public class SerializableAppearanceObject : AppearanceObject
	{
	}

	public class FormatInfo
	{
		public string FormatString;
		public FormatType FormatType;
	}

	/// <summary>The graphics that an item is drawn with.</summary>
	public class GraphicsCache
	{
		public readonly Graphics Graphics;

		public GraphicsCache(Graphics graphics) { Graphics = graphics; }
	}

	/// <summary>Shows hints as WinForms tool tips beside the mouse pointer, each for AutoPopDelay milliseconds.</summary>
	public class ToolTipController : System.ComponentModel.Component
	{
		readonly ToolTip tip = new ToolTip();

		public ToolTipController(System.ComponentModel.IContainer container) { container.Add(this); }

		public int AutoPopDelay { get; set; }

		public void ShowHint(string text)
		{
			Form form = Form.ActiveForm ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
			if (form != null) tip.Show(text, form, form.PointToClient(Cursor.Position), AutoPopDelay);
		}
	}
}

namespace DevExpress.Data
{
	public class SelectionChangedEventArgs : EventArgs
	{
	}

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
