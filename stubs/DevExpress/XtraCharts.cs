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

	public class BarSeriesView : SeriesViewBase
	{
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
		/// <summary>The width of a bar in units of the argument axis.</summary>
		public double BarWidth { get; set; } = 0.6;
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

		public SeriesPoint(DateTime argument, object[] values) : this(argument, Array.ConvertAll(values, v => Convert.ToDouble(v, CultureInfo.InvariantCulture))) { }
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
		public PointOptions PointOptions { get; } = new PointOptions();

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class SeriesCollection : Collection<Series>
	{
	}

	public enum PointView { Argument, Values, ArgumentAndValues, SeriesName }

	/// <summary>What the label of a point shows.</summary>
	public class PointOptions
	{
		public PointView PointView { get; set; }
	}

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

	public class Axis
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
	}

	public abstract class Diagram
	{
	}

	public class XYDiagram : Diagram, ISupportInitialize
	{
		public Axis AxisX { get; } = new Axis();
		public Axis AxisY { get; } = new Axis();
		public RectangleIndents Margins { get; } = new RectangleIndents();
		public int PaneDistance { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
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
	}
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
