// Stand-in for the UI library's charts: the chart control and the report chart hold their diagram (axes, ranges,
// strips, constant lines), series and points; they draw nothing.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraCharts;

namespace DevExpress.XtraCharts
{
	public enum ViewType { Bar, Area, Point, Stock }

	public enum ScaleType { Qualitative, Numerical, DateTime, Auto }

	public enum DateTimeScaleMode { Manual, AutomaticAverage, AutomaticIntegral }

	public enum DateTimeFormat { ShortDate, LongDate, ShortTime, LongTime, General, MonthAndDay, MonthAndYear, QuarterAndYear, Custom }

	public enum DateTimeMeasurementUnit { Millisecond, Second, Minute, Hour, Day, Week, Month, Quarter, Year }

	public enum FillMode { Empty, Solid, Gradient, Hatch }

	public enum DashStyle { Empty, Solid, Dash, Dot, DashDot, DashDotDot }

	/// <summary>A part of a chart that is shown or hidden: legend, shadow, markers.</summary>
	public class ChartElement
	{
		public bool Visible { get; set; } = true;
	}

	public class RectangleIndents
	{
		public int Left, Top, Right, Bottom;
	}

	public class FillStyle
	{
		public FillMode FillMode { get; set; }

		RectangleGradientFillOptions gradient;

		/// <summary>The options of the fill mode: a gradient's direction and second colour; none for the other modes.</summary>
		public object Options { get { return FillMode == FillMode.Gradient ? gradient ?? (gradient = new RectangleGradientFillOptions()) : null; } }
	}

	public class BorderOptions : ChartElement
	{
		public Color Color { get; set; }
	}

	public class SeriesLabelBase : ChartElement, ISupportInitialize
	{
		public bool LineVisible { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}

	public enum BarSeriesLabelPosition { Top, Center, TopInside, BottomInside }

	public class SideBySideBarSeriesLabel : SeriesLabelBase
	{
		public Font Font { get; set; }
		public Color TextColor { get; set; }
		public Color BackColor { get; set; }
		public BorderOptions Border { get; } = new BorderOptions();
		public int Indent { get; set; }
		public BarSeriesLabelPosition Position { get; set; }
	}

	/// <summary>How a series looks: colour, border and fill.</summary>
	public class SeriesViewBase : ISupportInitialize
	{
		public Color Color { get; set; }
		public byte Transparency { get; set; }
		public BorderOptions Border { get; } = new BorderOptions();
		public FillStyle FillStyle { get; } = new FillStyle();

		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>Points drawn as markers.</summary>
	public class PointSeriesView : SeriesViewBase
	{
	}

	/// <summary>Each point drawn as a stock bar: low, high, open and close levels.</summary>
	public class StockSeriesView : SeriesViewBase
	{
		public double LevelLineLength { get; set; }
		public int LineThickness { get; set; }
		public ChartElement ReductionOptions { get; } = new ChartElement();
	}

	public class SideBySideBarSeriesView : BarSeriesView
	{
	}

	public class AreaSeriesView : SeriesViewBase
	{
		public ChartElement MarkerOptions { get; } = new ChartElement();
		public ChartElement Shadow { get; } = new ChartElement();
	}

	/// <summary>A point: its argument and values; a point without values is empty and breaks the series.</summary>
	public class SeriesPoint
	{
		/// <summary>The argument as given: a text, a number or a time.</summary>
		public readonly object ArgumentValue;
		public readonly double[] Values;

		public SeriesPoint(object argument) : this(argument, new double[0]) { }

		public SeriesPoint(object argument, params double[] values)
		{
			ArgumentValue = argument;
			Values = values;
		}

		/// <summary>The argument as text.</summary>
		public string Argument { get { return Convert.ToString(ArgumentValue, CultureInfo.InvariantCulture); } }

		public object Tag { get; set; }

		public SeriesPoint(object argument, object[] values) : this(argument, Array.ConvertAll(values, v => Convert.ToDouble(v, CultureInfo.InvariantCulture))) { }
	}

	public class SeriesPointCollection : Collection<SeriesPoint>
	{
		public void AddRange(SeriesPoint[] points)
		{
			foreach (SeriesPoint p in points) Add(p);
		}
	}

	public class Series : ISupportInitialize
	{
		public Series() : this(null, ViewType.Bar) { }

		public Series(string name, ViewType view)
		{
			Name = name;
			View = view == ViewType.Area ? (SeriesViewBase)new AreaSeriesView() : view == ViewType.Stock ? new StockSeriesView() : view == ViewType.Point ? new PointSeriesView() : new SideBySideBarSeriesView();
		}

		public string Name { get; set; }
		public ScaleType ArgumentScaleType { get; set; }
		public bool ShowInLegend { get; set; } = true;
		public SeriesLabelBase Label { get; set; } = new SideBySideBarSeriesLabel();
		public SeriesPointCollection Points { get; } = new SeriesPointCollection();
		public SeriesViewBase View { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		public PointOptions PointOptions { get; set; } = new PointOptions();
	}

	public class SeriesCollection : Collection<Series>
	{
	}

	public enum PointView { Argument, Values, ArgumentAndValues, SeriesName }

	/// <summary>How a point is to be drawn; a handler may change it.</summary>
	public class SeriesDrawOptions
	{
		public Color Color { get; set; }
	}

	public class CustomDrawSeriesPointEventArgs : EventArgs
	{
		public Series Series { get; set; }
		public SeriesPoint SeriesPoint { get; set; }
		public SeriesDrawOptions SeriesDrawOptions { get; set; }
	}

	public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);

	public class AxisDateTimeOptions
	{
		public DateTimeFormat Format { get; set; }
		public string FormatString { get; set; }
	}

	public class Tickmarks
	{
		public bool MinorVisible { get; set; } = true;
	}

	public class LineStyle
	{
		public DashStyle DashStyle { get; set; }
	}

	public class GridLines
	{
		public Color Color { get; set; }
		public LineStyle MinorLineStyle { get; } = new LineStyle();
		public bool Visible { get; set; }
		public bool MinorVisible { get; set; }
	}

	public class RangeBase
	{
		public bool SideMarginsEnabled { get; set; }
	}

	/// <summary>The range an axis shows: automatic, or the minimum and maximum set.</summary>
	public class AxisRange : RangeBase
	{
		public bool Auto { get; set; } = true;
		public bool AlwaysShowZeroLevel { get; set; }
		public object MinValue { get; private set; }
		public object MaxValue { get; private set; }
		public double MinValueInternal { get; set; }
		public double MaxValueInternal { get; set; }
		public RangeBase ScrollingRange { get; } = new RangeBase();

		public void SetMinMaxValues(object min, object max)
		{
			MinValue = min;
			MaxValue = max;
			Auto = false;
		}

		public void SetInternalMinMaxValues(double min, double max)
		{
			MinValueInternal = min;
			MaxValueInternal = max;
		}
	}

	/// <summary>A value on an axis, written as text by the designer.</summary>
	public class AxisValueHolder
	{
		public object AxisValue { get; set; }

		public string AxisValueSerializable
		{
			get { return Convert.ToString(AxisValue, CultureInfo.InvariantCulture); }
			// Only numeric text is taken here: double.Parse throws FormatException for a date or a
			// word, while DevExpress also reads date-time and qualitative axis values from this
			// text.
			set { AxisValue = double.Parse(value, CultureInfo.InvariantCulture); }
		}
	}

	public class StripLimit : AxisValueHolder
	{
		public bool Enabled { get; set; } = true;
	}

	/// <summary>A band of the axis between its limits; a disabled limit leaves that side open.</summary>
	public class Strip : ISupportInitialize
	{
		public Strip() { }

		public Strip(string name, object minValue, object maxValue)
		{
			Name = name;
			MinLimit.AxisValue = minValue;
			MaxLimit.AxisValue = maxValue;
		}

		public string Name { get; set; }
		public Color Color { get; set; }
		public FillStyle FillStyle { get; } = new FillStyle();
		public StripLimit MinLimit { get; } = new StripLimit();
		public StripLimit MaxLimit { get; } = new StripLimit();

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class StripCollection : Collection<Strip>
	{
		public void AddRange(Strip[] strips)
		{
			foreach (Strip s in strips) Add(s);
		}
	}

	public class ChartTitle
	{
		public string Text { get; set; }
		public Font Font { get; set; }
		public Color TextColor { get; set; }
		public bool Antialiasing { get; set; }
		public int Indent { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class ConstantLine : AxisValueHolder
	{
		public string Name { get; set; }
		public Color Color { get; set; }
		public bool Visible { get; set; } = true;
		public ChartTitle Title { get; } = new ChartTitle();
	}

	public class ConstantLineCollection : Collection<ConstantLine>
	{
		public void AddRange(ConstantLine[] lines)
		{
			foreach (ConstantLine l in lines) Add(l);
		}
	}

	public class Axis : Axis2D
	{
		public bool Visible { get; set; } = true;
		public string VisibleInPanesSerializable { get; set; }
		public DateTimeScaleMode DateTimeScaleMode { get; set; }
		public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; }
		public DateTimeMeasurementUnit DateTimeGridAlignment { get; set; }
		public AxisDateTimeOptions DateTimeOptions { get; } = new AxisDateTimeOptions();
		public Tickmarks Tickmarks { get; } = new Tickmarks();
		public int MinorCount { get; set; }
		public bool GridSpacingAuto { get; set; } = true;
		public double GridSpacing { get; set; } = 1;
		public GridLines GridLines { get; } = new GridLines();
		public AxisRange Range { get; } = new AxisRange();
		public StripCollection Strips { get; } = new StripCollection();
		public ConstantLineCollection ConstantLines { get; } = new ConstantLineCollection();
		public string Name { get; set; }
		public int AxisID { get; set; }
		public AxisAlignment Alignment { get; set; }
		public AxisLabel Label { get; } = new AxisLabel();
		public AutoScaleBreaks AutoScaleBreaks { get; } = new AutoScaleBreaks();
	}

	public abstract class Diagram
	{
	}

	public class XYDiagram : Diagram, ISupportInitialize
	{
		public AxisX AxisX { get; } = new AxisX();
		public AxisY AxisY { get; } = new AxisY();
		public RectangleIndents Margins { get; } = new RectangleIndents();
		public int PaneDistance { get; set; }

		public void BeginInit() { }

		public void EndInit() { }

		public bool EnableAxisYScrolling { get; set; }
		public bool EnableAxisYZooming { get; set; }
		public int LabelsResolveOverlappingMinIndent { get; set; }
		public PaneLayoutDirection PaneLayoutDirection { get; set; }

		/// <summary>The pane of the series that name none; the panes below hold the series that name them.</summary>
		public XYDiagramPane DefaultPane { get; } = new XYDiagramPane { Name = "Default Pane" };
		public ItemCollection<XYDiagramPane> Panes { get; } = new ItemCollection<XYDiagramPane>();
		public ItemCollection<SecondaryAxisX> SecondaryAxesX { get; } = new ItemCollection<SecondaryAxisX>();
		public ItemCollection<SecondaryAxisY> SecondaryAxesY { get; } = new ItemCollection<SecondaryAxisY>();
	}

	public class CustomPaintEventArgs : EventArgs
	{
		public readonly Graphics Graphics;
		public readonly Rectangle Bounds;

		public CustomPaintEventArgs(Graphics graphics, Rectangle bounds)
		{
			Graphics = graphics;
			Bounds = bounds;
		}
	}

	public delegate void CustomPaintEventHandler(object sender, CustomPaintEventArgs e);

	/// <summary>A chart on a form: it paints only what its CustomPaint handlers draw.</summary>
	public class ChartControl : Control, ISupportInitialize
	{
		public Diagram Diagram { get; set; } = new XYDiagram();
		public SeriesCollection Series { get; } = new SeriesCollection();
		public Series SeriesTemplate { get; } = new Series();
		public ChartElement Legend { get; } = new ChartElement();
		public new RectangleIndents Padding { get; } = new RectangleIndents();
		public int SideBySideBarDistanceFixed { get; set; }

		public Series[] SeriesSerializable
		{
			set {
				Series.Clear();
				foreach (Series s in value) Series.Add(s);
			}
		}

		public event CustomPaintEventHandler CustomPaint;

		public void BeginInit() { }

		public void EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (CustomPaint != null) CustomPaint(this, new CustomPaintEventArgs(e.Graphics, ClientRectangle));
		}

		public BorderOptions BorderOptions { get; } = new BorderOptions();
		public ItemCollection<ChartTitle> Titles { get; } = new ItemCollection<ChartTitle>();
		public ItemCollection<Annotation> AnnotationRepository { get; } = new ItemCollection<Annotation>();
		public ItemCollection<Annotation> Annotations { get { return AnnotationRepository; } }

		// Raised by a chart that draws its axes and is zoomed or scrolled; this one draws none.
		public event ChartScrollEventHandler Scroll;
		public event ChartZoomEventHandler Zoom;
		public event CustomDrawAxisLabelEventHandler CustomDrawAxisLabel;

		static readonly Color[] palette = { Color.FromArgb(79, 129, 189), Color.FromArgb(192, 80, 77), Color.FromArgb(155, 187, 89), Color.FromArgb(128, 100, 162), Color.FromArgb(75, 172, 198), Color.FromArgb(247, 150, 70) };

		/// <summary>The first count colours of the chart's palette, each with a lighter second colour for gradients.</summary>
		public PaletteEntry[] GetPaletteEntries(int count)
		{
			// The colours come from a fixed list of six that repeats past the sixth, so count 8
			// gives entries 6 and 7 the first two colours again, and Color2 is a lightened copy;
			// DevExpress takes both colours from the chart's current palette.
			PaletteEntry[] entries = new PaletteEntry[count];
			for (int i = 0; i < count; i++) {
				Color c = palette[i % palette.Length];
				entries[i] = new PaletteEntry { Color = c, Color2 = ControlPaint.Light(c) };
			}
			return entries;
		}
	}

	public enum AxisAlignment { Near, Zero, Far }

	public enum PaneLayoutDirection { Vertical, Horizontal }

	public enum AnnotationConnectorStyle { None, Line, Elbow, Tail }

	public enum ShapeKind { Rectangle, RoundedRectangle, Ellipse }

	public enum RangeBarLabelKind { TwoLabels, OneLabel, MinValueLabel, MaxValueLabel }

	public enum RangeBarLabelPosition { Outside, Inside, Center }

	public enum ResolveOverlappingMode { None, Default, HideOverlapped, JustifyAroundPoint, JustifyAllAroundPoint }

	public enum NumericFormat { General, Scientific, FixedPoint, Currency, Percent, Number }

	public enum RectangleGradientMode { TopToBottom, BottomToTop, LeftToRight, RightToLeft, TopLeftToBottomRight, BottomRightToTopLeft, TopRightToBottomLeft, BottomLeftToTopRight, FromCenter, ToCenter }

	/// <summary>The designer's lists of a chart's parts.</summary>
	public class ItemCollection<T> : Collection<T>
	{
		public void AddRange(T[] items)
		{
			foreach (T item in items) Add(item);
		}
	}

	public class RectangleGradientFillOptions
	{
		public RectangleGradientMode GradientMode { get; set; }
		public Color Color2 { get; set; }
	}

	public class PaletteEntry
	{
		public Color Color { get; set; }
		public Color Color2 { get; set; }
	}

	public class NumericOptions
	{
		public NumericFormat Format { get; set; }
	}

	public class PointOptions
	{
		public NumericOptions ValueNumericOptions { get; } = new NumericOptions();
		public PointView PointView { get; set; }
	}

	public class RangeBarPointOptions : PointOptions
	{
	}

	public class RangeBarSeriesLabel : SeriesLabelBase
	{
		public Color BackColor { get; set; }
		public Color TextColor { get; set; }
		public BorderOptions Border { get; } = new BorderOptions();
		public RangeBarLabelKind Kind { get; set; }
		public RangeBarLabelPosition Position { get; set; }
		public ResolveOverlappingMode ResolveOverlappingMode { get; set; }
	}

	public class BarSeriesView : SeriesViewBase
	{
		/// <summary>The width of a bar in units of the argument axis.</summary>
		public double BarWidth { get; set; } = 0.6;
	}

	/// <summary>Bars from a point's first value to its second, in the pane and on the axes it names (none: the default ones).</summary>
	public class OverlappedRangeBarSeriesView : BarSeriesView
	{
		public string PaneName { get; set; }
		public string AxisXName { get; set; }
		public string AxisYName { get; set; }
	}

	public class XYDiagramPane : ISupportInitialize
	{
		public string Name { get; set; }
		public int PaneID { get; set; }
		public bool Visible { get; set; } = true;
		/// <summary>The pane's share of the diagram's width or height.</summary>
		public double Weight { get; set; } = 1;

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class AxisLabel
	{
		public int Angle { get; set; }
	}

	public class AutoScaleBreaks
	{
		public int MaxCount { get; set; }
	}

	public class Axis2D : ISupportInitialize
	{
		public ChartTitle Title { get; } = new ChartTitle { Visible = false };

		public void BeginInit() { }

		public void EndInit() { }
	}

	public abstract class AxisXBase : Axis
	{
	}

	public abstract class AxisYBase : Axis
	{
	}

	public class AxisX : AxisXBase
	{
	}

	public class AxisY : AxisYBase
	{
	}

	public class SecondaryAxisX : AxisXBase
	{
	}

	public class SecondaryAxisY : AxisYBase
	{
	}

	public class ChartAnchorPoint
	{
		public int X { get; set; }
		public int Y { get; set; }
	}

	public class FreePosition
	{
		public RectangleIndents InnerIndents { get; } = new RectangleIndents();
	}

	public class Annotation : ChartElement
	{
		public string Name { get; set; }
	}

	/// <summary>A text over the chart, as large as its text in its font.</summary>
	public class TextAnnotation : Annotation, ISupportInitialize
	{
		public string Text { get; set; }
		public Font Font { get; set; }
		public int Angle { get; set; }
		public bool Antialiasing { get; set; }
		public ChartAnchorPoint AnchorPoint { get; set; }
		public AnnotationConnectorStyle ConnectorStyle { get; set; }
		public ShapeKind ShapeKind { get; set; }
		public object ShapePosition { get; set; }
		public RectangleIndents Padding { get; } = new RectangleIndents();
		public ChartElement Shadow { get; } = new ChartElement();

		/// <summary>
		/// Width and Height are only measured here, from the text (empty for null) in its font or
		/// the default font, while in DevExpress they are sizes that can be set.
		/// </summary>
		public int Width { get { return TextRenderer.MeasureText(Text ?? "", Font ?? Control.DefaultFont).Width; } }

		public int Height { get { return TextRenderer.MeasureText(Text ?? "", Font ?? Control.DefaultFont).Height; } }

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class ChartScrollEventArgs : EventArgs
	{
	}

	public class ChartZoomEventArgs : EventArgs
	{
	}

	public delegate void ChartScrollEventHandler(object sender, ChartScrollEventArgs e);

	public delegate void ChartZoomEventHandler(object sender, ChartZoomEventArgs e);

	/// <summary>A label of an axis: its value and the text drawn for it.</summary>
	public class AxisLabelItem
	{
		public Axis2D Axis { get; set; }
		public double AxisValueInternal { get; set; }
		public string Text { get; set; }
	}

	public class CustomDrawAxisLabelEventArgs : EventArgs
	{
		public AxisLabelItem Item { get; set; }
	}

	public delegate void CustomDrawAxisLabelEventHandler(object sender, CustomDrawAxisLabelEventArgs e);
}

namespace DevExpress.XtraReports.UI
{
	/// <summary>A chart in a report.</summary>
	public class XRChart : XRControl
	{
		public Diagram Diagram { get; set; } = new XYDiagram();
		public SeriesCollection Series { get; } = new SeriesCollection();
		public ChartElement Legend { get; } = new ChartElement();

		/// <summary>Raised for each point as it is drawn; the stand-in draws nothing.</summary>
		public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
	}
}
