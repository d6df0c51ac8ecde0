/*
 * Loads float readings from archive rows and shows them as WinForms scatter plots: X against Y,
 * with each point coloured by a third value, by its timestamp, by its time of day or by its day of
 * week. CreateScatterPlots picks the property pairs, loads each archive's rows once, builds one
 * ScatterGraph per pair, docked in a panel when a dock manager is given, and feeds every row to
 * each graph's point list. Each point list also yields the Z value that ZedGraph's gradient fill
 * turns into a colour. After every pane draw, a colour legend is painted at the chart's top right.
 * For day and week colouring, that legend can be dragged with the right or middle mouse button to
 * shift the point of the cycle that maps to its bottom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZedGraph;
using KMB.Structures;
using ENVIS.Facade;
using KMB.Types;
using KMB.Lib;
using KMB.GUILib;
using DevExpress.XtraEditors;
using System.Threading;
using DevExpress.XtraBars.Docking;
using ScatterPlot.Resources;
namespace ScatterPlot
{
	public partial class ScatterGraph : XtraUserControl
	{
		public ZedGraph.GraphPane GraphPane { get { return graph.GraphPane; } }
		/// <summary>
		/// Progress bar over the graph while rows load; ShowProgress(-1) disposes it and sets it to
		/// null.
		/// </summary>
		internal DevExpress.XtraEditors.ProgressBarControl pb;
		string  XUnit;
		string  YUnit;
		string  ZUnit;
		string  XName;
		string  YName;
		string  ZName;
		public FFList data;
		/// <summary>
		/// Gradient colours: cmin is the colour for the lowest Z and is drawn at the bottom of the
		/// legend, cmax at the top.
		/// </summary>
		Color cmin;
		Color cmax;
		/// <summary>
		/// Null when a Z property is plotted; the mouse handlers check for that before reading zax.
		/// </summary>
		ZAxType ZAxTyp;
		/// <summary>
		/// For day colouring, the hour shown at the legend's bottom; for week colouring, the index
		/// into the culture's day names (0 is Sunday). A drag changes it, and the point list is
		/// updated to match.
		/// </summary>
		int offsetH = 0;
		bool isZAxiMove = false;
		/// <summary>
		/// Legend rectangle, drag start point and offset saved on mouse down, so each mouse move is
		/// measured from the start of the drag.
		/// </summary>
		Rectangle lpZScale;
		Point lMP;
		int lOffsetH;

		/// <summary>
		/// Builds the single curve from the chosen properties and chooses the point list class that
		/// supplies Z. Call it once per graph; the drawing and mouse code later reads CurveList[0]
		/// and the data field.
		/// </summary>
		public void Init(ScatterArch arch)
		{
			cmin = arch.From;
			cmax = arch.To;
			PropertyDescEx px = arch.X.prop;
			PropertyDescEx py = arch.Y.prop;
			PropertyDescEx pz = arch.Z == null ? null : arch.Z.prop;
			XUnit = px.QuantityAtribute == null ? "" : px.QuantityAtribute.GetUnitStr();
			YUnit = py.QuantityAtribute == null ? "" : py.QuantityAtribute.GetUnitStr();
			XName = px.GetUserName(arch.X.Temp, arch.X.SimonPQ);
			YName = py.GetUserName(arch.Y.Temp, arch.Y.SimonPQ);
			if (pz != null)
			{
				// A Z property takes precedence over arch.Type, so ZAxTyp stays null and FFFList
				// supplies the Z values.
				ZAxTyp = null;
				ZUnit = pz.QuantityAtribute == null ? "" : pz.QuantityAtribute.GetUnitStr();
				ZName = pz.GetUserName(arch.Z.Temp, arch.Z.SimonPQ);
				data = new FFFList(px, py, pz);
			}
			else
			{
				ZAxTyp = arch.Type;
				switch (ZAxTyp.zax)
				{
					case ZAxTypeEnum.Konstanta:
						data = new FFList(px, py);
						break;
					case ZAxTypeEnum.Time:
						data = new FFTimeList(px, py);
						break;
					case ZAxTypeEnum.TimeOfDay:
						// 6 h maps to the bottom of the colour range. For example, 08:00 shifted
						// back 6 h gives 02:00, which is Z = 2/24 ≈ 0.083.
						offsetH = 6;
						data = new FFTimeDayList(px, py,offsetH);
						break;
					case ZAxTypeEnum.TimeOfWeek:
						// DayOfWeek as an int: Sunday is 0 and Monday is 1. With offset 7 −
						// offsetH, the culture's first day of the week maps to Z = 0.
						offsetH = (int)Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
						data = new FFTimeWeekList(px, py);
						(data as FFTimeWeekList).offset = 7 - offsetH;
						break;
				}
			}
			// Markers only, with no connecting line. cmin is the marker colour, which the gradient
			// fill below then replaces for the non-constant cases.
			LineItem myCurve = graph.GraphPane.AddCurve("", data, cmin, SymbolType.XCross);
			myCurve.Line.IsVisible = false;
			// Colour follows each point's Z value. The Time and Z-property ranges set here are
			// overwritten by SetMinMax with the data's extremes as rows load. The day range 0..1
			// and week range 0..7 stay fixed, because those Z values are fractions of a day or
			// days within a week.
			if (ZAxTyp != ZAxType.Konstanta)
			{
				myCurve.Symbol.Border.GradientFill = new Fill(arch.From, arch.To);
				myCurve.Symbol.Border.GradientFill.Type = FillType.GradientByZ;
				if (ZAxTyp == ZAxType.TimeOfWeek)
				{
					myCurve.Symbol.Border.GradientFill.RangeMin = 0.0;
					myCurve.Symbol.Border.GradientFill.RangeMax = 7.0;
				}
				else
				{
					myCurve.Symbol.Border.GradientFill.RangeMin = 0.0;
					myCurve.Symbol.Border.GradientFill.RangeMax = 1.0;
				}
			}
			// Also used by CreateGraph for the dock panel's caption and tab text.
			graph.GraphPane.Title.Text = arch.ToString();
		}
		public ScatterGraph()
			: this(false)
		{
		}
		public ScatterGraph(ScatterArch arch, bool DrawNotLicensedMessage) : this(DrawNotLicensedMessage)
		{
			Init(arch);
		}
		/// <summary>
		/// Sets up fixed 12-point fonts, dashed grids and axis text events. Pan and zoom stay off
		/// until ShowProgress(-1) ends loading.
		/// </summary>
		public ScatterGraph(bool DrawNotLicensedMessage)
		{
			InitializeComponent();
			graph.IsShowPointValues = true;
			GraphPane myPane = graph.GraphPane;
			
			myPane.IsFontsScaled = false;
			myPane.XAxis.Scale.FontSpec.Size = 12f;
			myPane.XAxis.Title.FontSpec.Size = 12f;
			myPane.YAxis.Title.FontSpec.Size = 12f;
			myPane.YAxis.Scale.FontSpec.Size = 12f;
			myPane.Title.Text = "";
			myPane.Title.FontSpec.Size = 14f;
			myPane.XAxis.Type = AxisType.Linear;

			myPane.XAxis.MajorGrid.IsVisible = true;
			myPane.XAxis.MajorGrid.DashOn = 2;
			myPane.XAxis.MajorGrid.DashOff = 2;

			myPane.XAxis.Title.Gap = -0.3f;



			myPane.XAxis.Scale.LabelGap = -0.2f;
	
			myPane.YAxis.MajorGrid.IsVisible = true;
			myPane.YAxis.MajorGrid.DashOn = 2;
			myPane.YAxis.MajorGrid.DashOff = 2;

			myPane.YAxis.Title.Gap = -0.3f;




			myPane.YAxis.Scale.LabelGap = -0.1f;
			myPane.YAxis.MajorTic.IsOpposite = false;
			myPane.YAxis.MinorTic.IsOpposite = false;

			// Wheel zoom stays off even after loading; only drag pan and zoom are switched on
			// later.
			graph.IsShowHScrollBar = false;
			graph.IsShowVScrollBar = false;
			graph.IsAutoScrollRange = true;
			graph.IsEnableWheelZoom = false;
			graph.IsEnableHPan = false;
			graph.IsEnableHZoom = false;
			graph.IsEnableVPan = false;
			graph.IsEnableVZoom = false;
			myPane.Legend.IsVisible = false;

			// Axis titles and tick labels are produced by the handlers below, so the unit prefix
			// and the scaling of the tick values always agree.
			myPane.XAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(XAxis_ScaleFormatEvent);
			myPane.XAxis.ScaleTitleEvent += new Axis.ScaleTitleEventHandler(XAxis_ScaleTitleEvent);
			myPane.YAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(YAxis_ScaleFormatEvent);
			myPane.YAxis.ScaleTitleEvent += new Axis.ScaleTitleEventHandler(YAxis_ScaleTitleEvent);
			graph.PointValueEvent += new ZedGraphControl.PointValueHandler(ScatterGraph_PointValueEvent);
			// The watermark sits at the centre of the chart area (ChartFraction 0.5, 0.5), tilted
			// 30° and drawn in grey.
			if (DrawNotLicensedMessage)
			{
				TextObj to = new TextObj(".." + Translation.ForEvaluationPurposesOnly + "..", 0.5, 0.5, CoordType.ChartFraction, AlignH.Center, AlignV.Center);
				to.FontSpec.Angle = 30f;
				to.FontSpec.FontColor = Color.Gray;
				to.FontSpec.Size = 20;
				to.FontSpec.IsAntiAlias=true;
				GraphPane.GraphObjList.Add(to);

			}
			myPane.Border.IsVisible = false;
		}

		/// <summary>
		/// Tooltip for point iPt. Each value is scaled by the multiplier that matches the unit
		/// prefix GetPrefixUnit picks, followed by the row's start time in the full date/time
		/// pattern. It indexes data directly, so iPt must be below the list's count.
		/// </summary>
		string ScatterGraph_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
		{
			float mult = 1f;
			float val = data.x[iPt];
			string unit = KMBConvert.GetPrefixUnit(XUnit, val, ref mult);
			string text = XName + " = " + KMBConvert.DoubleToString(val * mult, GridFunctions.Digits) + unit + "; ";

			mult = 1f;
			val = data.y[iPt];
			unit = KMBConvert.GetPrefixUnit(YUnit, val, ref mult);
			text += YName + " = " + KMBConvert.DoubleToString(val * mult, GridFunctions.Digits) + unit;
			if (data is FFFList)
			{
				FFFList fff = (data as FFFList);
				mult = 1f;
				val = fff.z[iPt];
				unit = KMBConvert.GetPrefixUnit(ZUnit, val, ref mult);
				text += "; " + ZName + " = " + KMBConvert.DoubleToString(val * mult, GridFunctions.Digits) + unit;
			}

			text += "\r\n" + data.Time[iPt].ToString("F");
			return text;
		}

		string YAxis_ScaleTitleEvent(Axis axis)
		{
			return GetAxName(axis, YName, YUnit);
		}

		string YAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
		{
			return GetAxScale(axis, YUnit, val);
		}

		string XAxis_ScaleTitleEvent(Axis axis)
		{
			return GetAxName(axis, XName, XUnit);
		}

		string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
		{
			return GetAxScale(axis, XUnit, val);
		}

		/// <summary>
		/// The prefix is chosen from the larger of the scale's min and max (a plain maximum, not an
		/// absolute one), and the name is followed by that prefixed unit in brackets.
		/// </summary>
		string GetAxName(Axis axis, string Name, string Unit)
		{
			float mult = 1f;
			string prefix = KMBConvert.GetPrefixUnit(Unit, (float)Math.Max(axis.Scale.Min, axis.Scale.Max), ref mult);
			return Name + "[" + prefix + "]";
		}
		/// <summary>
		/// Uses the same value as GetAxName to get the multiplier, so a tick of 1500 with a kilo
		/// prefix in the title prints as 1.5.
		/// </summary>
		string GetAxScale(Axis axis, string Unit, double Val)
		{
			double mult = 1d;
			KMBConvert.GetPrefixUnit(Unit, (float)Math.Max(axis.Scale.Min, axis.Scale.Max), ref mult);
			return (Val * mult).ToString("0.#######");
		}


		/// <summary>
		/// Groups the scatter definitions whose X property comes from the same archive, so that
		/// archive's rows are fetched once and fed to all of their graphs. The group owns rc and
		/// disposes it.
		/// </summary>
		public class ScatterArchs
		{
			public ENVIS.Model.RowCollection rc;
			public List<ScatterArch> archs = new List<ScatterArch>();
			public ScatterArchs(ENVIS.Model.RowCollection rc)
			{
				this.rc = rc;
			}
		}
		public bool ShowProgress(int Progress)
		{
			// -1 ends loading: the bar, where there is one, is removed and pan/zoom, off since
			// construction, is enabled. Other values are row indices within the bar's maximum.
			// Every call rescales the axes and refreshes the colour range from the rows loaded so far.
			return CallDelegate(delegate
			{
				// Invoked on the control's thread; a graph closed during loading is skipped.
				if (IsDisposed)
					return;
				if (Progress == -1)
				{
					if (pb != null)
						pb.Dispose();
					pb = null;
					graph.IsEnableVPan = true;
					graph.IsEnableVZoom = true;
					graph.IsEnableHPan = true;
					graph.IsEnableHZoom = true;
				}
				else if (pb != null)
					pb.Position = Progress;
				// Rescale the axes first, then update the gradient range with the extremes so far,
				// then repaint.
				graph.AxisChange();
				data.SetMinMax(this);
				Refresh();
			}, this);
		}

		/// <summary>
		/// Centres a bar vertically in parent, with 20 px margins on each side. Its maximum is the
		/// row count, so the row index passed to ShowProgress maps straight to Position.
		/// </summary>
		public static DevExpress.XtraEditors.ProgressBarControl CreateProgressBar(Control parent, int max)
		{
			DevExpress.XtraEditors.ProgressBarControl npb = new DevExpress.XtraEditors.ProgressBarControl();
			npb.Parent = parent;
			npb.Location = new Point(20, (parent.Height - npb.Height) / 2);
			npb.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			npb.Width = parent.Width - 40;
			npb.Position = 0;
			npb.Properties.Maximum = max;
			npb.Properties.ShowTitle = true;
			npb.BringToFront();
			return npb;
		}

		/// <summary>
		/// Returns null when the settings dialog is cancelled or loading is cancelled while rows
		/// are fetched; otherwise it returns the created graphs, which may hold only part of the
		/// data if cancelled later. The work runs in two phases: fetch each archive's rows once,
		/// then create the graphs and stream the rows into them.
		/// </summary>
		public static List<Control> CreateScatterPlots(ENVIS.Model.SmpMeasNameDB record, DateRange range, List<ENVIS.Model.ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages)
		{
			ENVIS.Model.VerifyPluginLicense vpl = new ENVIS.Model.VerifyPluginLicense();
			bool isNL = !vpl.isPluginLicensed(typeof(ScatterPlotPlugin));
			ContainerControl frm = DM == null ? null : DM.Form;

			bool isGPS = record.identifyDB.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.TYPE_GPS });
			bool isAeroVane = record.identifyDB.Identifycation.isDeviceType(new EDeviceType[] { EDeviceType.TYPE_GPS_AEROVANE_LCI });
			List<ArchProp> props = new List<ArchProp>();
			foreach (ENVIS.Model.ArchProps archs in ArchProps)
			{
				if (archs.Props != null && archs.Props.Count > 0)
				{
					foreach (PropertyDescEx prop in archs.Props)
					{
						// Only float-returning properties are offered; the point lists read every
						// value as a float.
						if (prop != null)
							if (prop.GetReturnType() == typeof(float))
							{
								props.Add(new ArchProp(prop, archs.arch, isGPS, isAeroVane));
							}
					}
				}
			}
			List<ScatterArch> scatters = null;
			// Without the dialog, the first half of the properties is paired with the second half.
			// With 5 properties, n = 2 gives the pairs (0,2) and (1,3), and index 4 is left out. A
			// pair is kept only when both properties come from the same archive.
			if (showMesages)
				scatters = ShowSetting(props, frm);
			else
			{
				scatters = new List<ScatterArch>();
				int n = props.Count / 2;
				for (int i = 0; i < n; i++)
				{
					ArchProp propX = props[i];
					ArchProp propY = props[n + i];
					if (propX.arch == propY.arch)
						scatters.Add(new ScatterArch(propX, propY, ZAxType.Konstanta, Color.Red, Color.Blue));
				}
			}
			// Null here means the dialog was not confirmed with OK.
			if (scatters == null) return null;
			bool transacion = false;
			// A session is created only when the caller gave none, and the finally block disposes
			// only that one.
			bool ldsSession = session == null;
			if (ldsSession)
				session = ds.NewSession();
			List<Control> output = new List<Control>();
			try
			{
				// The transaction is started only for a single-archive record on a session created
				// here. The finally block commits it even after a cancel or an exception.
				transacion = record.identifyDB.IsUniArch && ldsSession;
				if (transacion)
					ds.DataStore.BeginTransactionG(session as DevExpress.Xpo.Session);
				DownloadProgressSummary DPS = new DownloadProgressSummary(0, null);
				opManager.ReportProgress(DPS, null);
				int rows = 0;
				List<ScatterArchs> archsByRcs = new List<ScatterArchs>();
				foreach (var scatter in scatters)
				{
					ENVIS.Model.ArchDescriptionDB ad = scatter.X.arch;
					ScatterArchs sas = null;
					foreach (var sacrs in archsByRcs)
					{
						// The group is matched by the first member's X archive; each group gets
						// its first member when it is created.
						if (sacrs.archs.Count > 0 && sacrs.archs[0].X.arch == ad)
						{
							sas = sacrs;
							break;
						}
					}
					if (sas == null)
					{
						ENVIS.Model.RowCollection rc = ds.GetRows(record, ad, range, session, 0, false);
						// OperationCount is the running total of fetched rows, so later progress
						// has this as its maximum.
						rows += rc.Count;
						DPS.OperationCount = (uint)rows;
						opManager.ReportProgress(DPS, null);

						sas = new ScatterArchs(rc);
						archsByRcs.Add(sas);
					}
					sas.archs.Add(scatter);
					if (opManager.isCanceling)
					{
						foreach (ScatterArchs sas1 in archsByRcs)
							sas1.rc.Dispose();
						// Cancelled during fetching: every row collection fetched so far is
						// disposed and no graphs exist yet.
						return null;
					}
				}

				rows = 0;
				DockPanel panel = null;
				foreach (ScatterArchs sas1 in archsByRcs)
				{
					ENVIS.Model.RowCollection rc1 = sas1.rc;
					List<ScatterGraph> archGraphs = new List<ScatterGraph>();
					foreach (ScatterArch archs in sas1.archs)
					{
						ScatterGraph graph = CreateGraph(DM, archs, frm, rc1, out panel, isNL);
						output.Add(graph);
						archGraphs.Add(graph);
					}
					// panel holds the panel from the last CreateGraph call; it stays null when
					// there is no dock manager.
					ShowPanel(panel);
					int index = 0;
					foreach (KmbStructure row in rc1)
					{
						if (opManager.isCanceling)
							break;
						index++;
						// Each row goes to every graph of this archive; each list skips rows it
						// cannot use.
						foreach (ScatterGraph sg in archGraphs)
							sg.data.AddData(row);
						// Progress is reported every 10,000 rows. For example, the 30,000th row of
						// the second archive reports rows + 30000, where rows counts the first
						// archive's rows. Progress bars exist only when graphs sit in dock panels.
						if (index % 10000 == 0)
						{
							DPS.OperationsCompleted = rows + index;
							opManager.ReportProgress(DPS, null);
							if (DM != null)
							{
								foreach (ScatterGraph sg in archGraphs)
									sg.ShowProgress(index);
							}
						}
					}
					// Also runs after a cancel, so every graph gets pan/zoom and its final scale.
					foreach (ScatterGraph sg in archGraphs)
						sg.ShowProgress(-1);
					rows += index;
					// Rows have been copied into the point lists, so the collection is released
					// before the next archive.
					rc1.Dispose();
					if (opManager.isCanceling)
						break;
				}
				DPS.OperationsCompleted = rows;
				opManager.ReportProgress(DPS, null);
			}
			finally
			{
				if (transacion)
					ds.DataStore.CommitTransactionG(session as DevExpress.Xpo.Session);
				if (ldsSession)
					session.Dispose();
			}
			return output;
		}

		/// <summary>
		/// Shows the panel on its own UI thread.
		/// </summary>
		private static void ShowPanel(DockPanel panel)
		{
			if (panel != null)
			{
				CallDelegate(delegate
				{
					panel.Show();
				}, panel);
			}
		}

		/// <summary>
		/// Opens the settings dialog modally on frm's thread. Its scatter list is returned only
		/// when the result is OK; any other result returns null.
		/// </summary>
		private static List<ScatterArch> ShowSetting(List<ArchProp> archs, ContainerControl frm)
		{
			List<ScatterArch> scatters = null;
			System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.Cancel;
			SimpleDelegate setup = delegate
			{
				using (SettingForm sf = new SettingForm(archs))
				{
					dr = sf.ShowDialog(frm);
					scatters = sf.Scatters;
				}
			};
			CallDelegate(setup, frm);
			if (dr != System.Windows.Forms.DialogResult.OK)
				return null;
			return scatters;
		}

		/// <summary>
		/// Without a dock manager, the graph is created on the calling thread and has no panel or
		/// progress bar. Otherwise everything is built on frm's thread. The first panel docks at
		/// the bottom with a large height; later panels become tabs of the first root panel.
		/// </summary>
		private static ScatterGraph CreateGraph(DockManager DM, ScatterArch arch, ContainerControl frm, ENVIS.Model.RowCollection rc, out  DockPanel panel, bool isNL)
		{
			ScatterGraph graph = null;
			DockPanel p = null;
			if (DM == null)
			{
				graph = new ScatterGraph(arch, isNL);
			}
			else
			{
				CallDelegate(delegate
				{
					p = DM.AddPanel(DockingStyle.Bottom);
					if (DM.Panels.Count > 1)
						p.DockAsTab(DM.RootPanels[0]);
					else
						p.Height = 10000;
					graph = new ScatterGraph(arch, isNL);
					p.Text = "ScatterPlot: " + graph.GraphPane.Title.Text;
					p.TabText = "S:" + graph.GraphPane.Title.Text;
					graph.Dock = DockStyle.Fill;
					p.Controls.Add(graph);
					// The bar's maximum is the number of rows that will be fed to the graph.
					graph.pb = CreateProgressBar(graph, rc.Count);
				}, frm);
			}
			panel = p;
			return graph;
		}

		/// <summary>
		/// The point list ZedGraph reads for the curve: parallel lists of X, Y and row start time.
		/// Indices stay aligned because AddData appends to all of the lists together or to none.
		/// Clone is a member-wise copy, so a clone shares these lists.
		/// </summary>
		public  class FFList : ZedGraph.IPointList, ICloneable
		{
			virtual public PointPair this[int index]
			{
				get
				{
					return new PointPair(x[index], y[index]);
				}
			}

			public object Clone()
			{
				return this.MemberwiseClone();
			}

			virtual public int Count
			{
				get
				{
					if (x == null || y == null) return 0;
					// X and Y always grow together, so both counts are equal; the larger is
					// returned.
					if (x.Count <= y.Count) return y.Count;
					else return x.Count;
				}
			}

			public List<float> x;
			public List<float> y;
			public List<DateTime> Time;
			public PropertyDescEx XProp;
			public PropertyDescEx YProp;
			public FFList(PropertyDescEx XProp, PropertyDescEx YProp)
			{
				x = new List<float>();
				y = new List<float>();
				Time = new List<DateTime>();
				this.XProp = XProp;
				this.YProp = YProp;
			}

			/// <summary>
			/// A row is dropped when either value is not a boxed float (null included) or when it
			/// has no date range. Its start time is kept for the tooltip.
			/// </summary>
			virtual public void AddData(KmbStructure row)
			{
				object o = XProp.GetValue(row);
				if (!(o is float)) return;
				float xarr = (float)o;

				o = YProp.GetValue(row);
				if (!(o is float)) return;
				float yarr=(float)o;


				DateRange dr = row.GetDateRange();
				if (dr != null)
				{
					x.Add(xarr);
					y.Add(yarr);
					Time.Add(dr.DateMin);
				}
			}

			/// <summary>
			/// No colour range to track for constant colouring.
			/// </summary>
			virtual public void SetMinMax(ScatterGraph graph)
			{
			}
		}

		/// <summary>
		/// Z is the row's start time in ticks. minC and maxC keep their MaxValue and MinValue until
		/// a row is added.
		/// </summary>
		public class FFTimeList : FFList
		{
			public long minC = long.MaxValue;
			public long maxC = long.MinValue;
			public FFTimeList(PropertyDescEx XProp, PropertyDescEx YProp) : base(XProp, YProp)
			{
			}

			override public PointPair this[int index]
			{
				get
				{
					return new PointPair(x[index], y[index],Time[index].Ticks);
				}
			}
			override public void AddData(KmbStructure row)
			{
				object o = XProp.GetValue(row);
				if (!(o is float)) return;
				float xarr = (float)o;

				o = YProp.GetValue(row);
				if (!(o is float)) return;
				float yarr = (float)o;

				DateRange dr = row.GetDateRange();
				if (dr != null)
				{
					x.Add(xarr);
					y.Add(yarr);
					DateTime dt = dr.DateMin;
					long ticks = dt.Ticks;
					if (ticks < minC)
						minC = ticks;
					if (ticks > maxC)
						maxC = ticks;
					Time.Add(dt);
				}

			}

			/// <summary>
			/// Sets the gradient range to the ticks seen so far, so the earliest row gets cmin and
			/// the latest gets cmax.
			/// </summary>
			override public void SetMinMax(ScatterGraph graph)
			{
				LineItem myCurve = graph.GraphPane.CurveList[0] as LineItem;
				myCurve.Symbol.Border.GradientFill.RangeMin = minC;
				myCurve.Symbol.Border.GradientFill.RangeMax = maxC;
			}

		}
		/// <summary>
		/// Z is a third float property. A row is kept only when X, Y and Z are all floats.
		/// </summary>
		public class FFFList : FFList
		{
			public List<float> z;
			override public PointPair this[int index]
			{
				get
				{
					return new PointPair(x[index], y[index],z[index]);
				}
			}

			public PropertyDescEx ZProp;
			public float minC = float.MaxValue;
			public float maxC = float.MinValue;
			public FFFList(PropertyDescEx XProp, PropertyDescEx YProp,PropertyDescEx ZProp)
				: base(XProp, YProp)
			{
				z = new List<float>();
				this.ZProp = ZProp;
			}
			override public void AddData(KmbStructure row)
			{
				object o = XProp.GetValue(row);
				if (!(o is float)) return;
				float xarr = (float)o;

				o = YProp.GetValue(row);

				if (!(o is float)) return;
				float yarr=(float)o;

				o = ZProp.GetValue(row);
				if (!(o is float)) return;
				float zarr = (float)o;



				DateRange dr = row.GetDateRange();
				if (dr != null)
				{
					x.Add(xarr);
					y.Add(yarr);
					z.Add(zarr);
					// NaN and infinite Z values are stored but left out of the range, so a single
					// NaN cannot spoil the colour scale.
					if (!KMBConvert.IsNaNorInfinity(zarr))
					{
						if (minC > zarr)
							minC = zarr;
						if (maxC < zarr)
							maxC = zarr;
					}


					Time.Add(dr.DateMin);
				}
			}

			override public void SetMinMax(ScatterGraph graph)
			{
				LineItem myCurve = graph.GraphPane.CurveList[0] as LineItem;
				myCurve.Symbol.Border.GradientFill.RangeMin = minC;
				myCurve.Symbol.Border.GradientFill.RangeMax = maxC;
			}

		}

		/// <summary>
		/// Z is the fraction of the day after the start time is shifted back by offset ticks.
		/// </summary>
		public class FFTimeDayList : FFList
		{
			override public PointPair this[int index]
			{
				get
				{
					return new PointPair(x[index], y[index], Time[index].AddTicks(offset).TimeOfDay.TotalDays);
				}
			}
			private long offset;
			public FFTimeDayList(PropertyDescEx XProp, PropertyDescEx YProp, int offsetH)
				: base(XProp, YProp)
			{
				// Hours to ticks: 6 h gives −6 × 3600 × 10,000,000 = −216,000,000,000 ticks, so
				// 06:00 maps to 0.
				offset = -offsetH * 3600 * TimeSpan.TicksPerSecond;
			}
			public void SetOffset(int offsetH)
			{
				offset = -offsetH * 3600 * TimeSpan.TicksPerSecond;
			}
		}

		/// <summary>
		/// Z is the day of the week plus the fraction of the day, shifted by offset and taken
		/// modulo 7, in the range 0..7. With Monday first, offset 6 turns Monday 12:00 into (1 +
		/// 0.5 + 6) % 7 = 0.5.
		/// </summary>
		public class FFTimeWeekList : FFList
		{
			override public PointPair this[int index]
			{
				get
				{
					DateTime dt = Time[index];
					return new PointPair(x[index], y[index], ((int)dt.DayOfWeek+dt.TimeOfDay.TotalDays+offset) % 7.0);
				}
			}
			public int offset = 0;
			public FFTimeWeekList(PropertyDescEx XProp, PropertyDescEx YProp)
				: base(XProp, YProp)
			{
			}
		}

		#region Graf Events
		/// <summary>
		/// Picks the legend for the current colouring. The day and week rectangle must equal the
		/// one Graph_MouseDownEvent hit-tests, or dragging will miss the drawn legend.
		/// </summary>
		void ScatterGraph_AfterPaintEvent(ZedGraphControl sender, PaintEventArgs e)
		{
			CurveItem curve = GraphPane.CurveList[0];
			if (curve is ZedGraph.LineItem)
			{
				RectangleF br = GraphPane.Chart.Rect;
				Rectangle rect;
				if (data is FFFList)
				{
					rect = new Rectangle((int)br.Right - 25, (int)br.Top + 30, 15, (int)br.Height / 2 - 20);
					FFFList fff = data as FFFList;
					DrawColorScale(e.Graphics, rect, this.cmin, this.cmax, fff.minC, fff.maxC, ZName, ZUnit);
				}
				else
					switch (ZAxTyp.zax)
					{
						case ZAxTypeEnum.Konstanta:
							break;
						case ZAxTypeEnum.Time:
							rect = new Rectangle((int)br.Right - 25, (int)br.Top + 10, 15, (int)br.Height / 2 - 10);
							FFTimeList ffl = data as FFTimeList;
							if (ffl != null)
								DrawColorTimeScale(e.Graphics, rect, this.cmin, this.cmax, ffl.minC, ffl.maxC);
							break;
						case ZAxTypeEnum.TimeOfDay:
							rect = new Rectangle((int)br.Right - 40, (int)br.Top + 10, 30, (int)br.Height / 2 - 10);
							DrawColorDayScale(e.Graphics, rect, this.cmin, this.cmax,true);
							break;
						case ZAxTypeEnum.TimeOfWeek:
							rect = new Rectangle((int)br.Right - 40, (int)br.Top + 10, 30, (int)br.Height / 2 - 10);
							DrawColorWeekScale(e.Graphics, rect, this.cmin, this.cmax,true);
							break;

					}
			}
		}
		/// <summary>
		/// Calls ScatterGraph_AfterPaintEvent from the pane's drawing: objects in front are the last the pane
		/// draws, after the curves.
		/// </summary>
		class AfterPaintObj : GraphObj
		{
			readonly ScatterGraph owner;
			public AfterPaintObj(ScatterGraph owner)
			{
				this.owner = owner;
				ZOrder = ZOrder.A_InFront;
			}
			public override void Draw(Graphics g, PaneBase pane, float scaleFactor)
			{
				owner.ScatterGraph_AfterPaintEvent(owner.graph, new PaintEventArgs(g, Rectangle.Round(pane.Rect)));
			}
			public override void GetCoords(PaneBase pane, Graphics g, float scaleFactor, out string shape, out string coords)
			{
				shape = coords = "";
			}
		}
		/// <summary>
		/// Hour legend for day colouring. Tick labels start at offsetH at the bottom and wrap at
		/// 24, so the bottom and top labels are the same hour. With RedrawAll false, only the
		/// labels are repainted over the existing gradient, which the mouse drag uses.
		/// </summary>
		public void DrawColorDayScale(Graphics g, Rectangle rect, Color cmin, Color cmax, bool RedrawAll)
		{
			if (rect.Height < 20) return;
			if (RedrawAll)
			{
				LinearGradientBrush brush = new LinearGradientBrush(rect, cmin, cmax, 270);
				g.FillRectangle(brush, rect);
				g.DrawRectangle(Pens.Black, rect);
			}
			float x = rect.X + 1;
			float y;
			float xx = rect.Right - 1;
			float hi = Font.Height;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			RectangleF Tlayout = new RectangleF(x+6, (float)rect.Y, (float)(rect.Width-13), hi);
			// The step comes from how many font lines fit, then is raised to the next hour count
			// that divides 24. For example, a height of 200 with a 13 px font gives about 15.4
			// lines; 48/15.4 + 0.99 truncates to 4, so there is a label every 4 h.
			int yStep = (int)(48f / (rect.Height / hi) + 0.99f);
			if (yStep > 12) yStep = 24;
			else if (yStep > 8) yStep = 12;
			else if (yStep > 6) yStep = 8;
			else if (yStep > 4) yStep = 6;
			else if (yStep > 2) yStep = 4;
			else yStep = 2;
			for (int i = 0; i <= 24; i += yStep)
			{
				y = rect.Y + (24 - i) * rect.Height / 24;
				if (RedrawAll)
				{
					g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
					g.DrawLine(Pens.Black, x, y, x + 3, y);
					g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);

					g.DrawLine(Pens.White, xx, y - 1, xx - 3, y - 1);
					g.DrawLine(Pens.Black, xx, y, xx - 3, y);
					g.DrawLine(Pens.White, xx, y + 1, xx - 3, y + 1);
				}
				Tlayout.Y = y - hi / 2;
				g.FillRectangle(Brushes.White, Tlayout);
				g.DrawString(((i+offsetH)%24).ToString() + "h", Font, Brushes.Black, Tlayout, sf);
			}
		}
		/// <summary>
		/// Day-name legend for week colouring. names[(i + offsetH) % 7] puts the day that maps to Z
		/// = 0 at the bottom.
		/// </summary>
		public void DrawColorWeekScale(Graphics g, Rectangle rect, Color cmin, Color cmax, bool RedrawAll)
		{
			if (rect.Height < 20) return;
			if (RedrawAll)
			{
				LinearGradientBrush brush = new LinearGradientBrush(rect, cmin, cmax, 270);
				g.FillRectangle(brush, rect);
				g.DrawRectangle(Pens.Black, rect);
			}
			float x = rect.X + 1;
			float y;
			float xx = rect.Right - 1;
			float hi = Font.Height;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			RectangleF Tlayout = new RectangleF(x + 6, (float)rect.Y, (float)(rect.Width - 13), hi);
			// When there is room for so few labels that the step reaches 7, no labels are drawn at
			// all.
			int yStep = (int)(8.400001f / (rect.Height / hi) + 0.99f);
			if (yStep >= 7) return;
			string[] names = Thread.CurrentThread.CurrentCulture.DateTimeFormat.AbbreviatedDayNames;
			if (names.Length >= 7)
			{
				for (int i = 0; i <= 7; i += yStep)
				{
					y = rect.Y + (7 - i) * rect.Height / 7;
					if (RedrawAll)
					{
						g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
						g.DrawLine(Pens.Black, x, y, x + 3, y);
						g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);

						g.DrawLine(Pens.White, xx, y - 1, xx - 3, y - 1);
						g.DrawLine(Pens.Black, xx, y, xx - 3, y);
						g.DrawLine(Pens.White, xx, y + 1, xx - 3, y + 1);
					}
					Tlayout.Y = y - hi / 2;
					g.FillRectangle(Brushes.White, Tlayout);
					g.DrawString(names[(i + offsetH) % 7], Font, Brushes.Black, Tlayout, sf);
				}
			}
		}
		/// <summary>
		/// Numeric legend for a Z property: gradient bar, a title with name and prefixed unit above
		/// it, and evenly spaced round values to its left. Any exception while drawing the labels
		/// is swallowed, leaving only the bar.
		/// </summary>
		public void DrawColorScale(Graphics g, Rectangle rect, Color cmin, Color cmax, float min, float max, string ValName, string Unit)
		{
			if (rect.Height < 20) return;
			LinearGradientBrush brush = new LinearGradientBrush(rect, cmin, cmax, 270);
			g.FillRectangle(brush, rect);
			g.DrawRectangle(Pens.Black, rect);
			try
			{
				float x = rect.X + 1;
				float y;
				float hi = Font.Height;
				float xBsytPos = x - 2;
				float xTextPos = x + 1;
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Far;
				RectangleF Tlayout = new RectangleF(xTextPos, (float)rect.Y, (float)(rect.Width - 3), hi);
				double mult = 1;
				// A flat range is widened by ±0.5 so the division by max − min below stays finite.
				if (max == min)
				{
					max += 0.5f;
					min -= 0.5f;
				}
				string ts=ValName+"[" + KMBConvert.GetPrefixUnit(Unit,Math.Abs(max) > Math.Abs(min) ? max : min,ref mult) + "]";
				min = (float)(min * mult);
				max = (float)(max * mult);

				// About 70% as many ticks as font lines would fit.
				int num = (int)((rect.Height / hi) * 0.7);
				double tm = (max - min) / num;
				if (tm <= 0) return;
				double to = 1;
				double od = 1;
				while (tm > 10)
				{
					tm /= 10;
					to *= 10;
				}
				while (tm < 1)
				{
					tm *= 10;
					od *= 10;

				}
				// The raw step is cut down to 1..10 by powers of ten, rounded up to 1, 2, 5 or 10,
				// and scaled back. For example, min 0, max 37 and 10 ticks give 3.7, which becomes
				// 5.
				if (tm > 5) tm = 10;
				else if (tm > 2) tm = 5;
				else if (tm > 1) tm = 2;
				else tm = 1;
				tm *= to;
				tm /= od;
				// The first candidate lies one step below a multiple of the step, and num grows by
				// 2 so the range is covered. With min 0 and step 5, the values run from −5, and
				// only 0 to 35 fall inside the range and are drawn.
				double ki = ((int)(min / tm)) * tm - tm;
				num += 2;
				double v;
				string ts1;
				float l;
				{
					SizeF a = g.MeasureString(ts, Font);
					l=a.Width;
				}
				Tlayout.Y = rect.Top - hi * 1.5f;
				Tlayout.X = rect.Right - l;
				Tlayout.Width = l;
				g.FillRectangle(Brushes.White, Tlayout);
				g.DrawString(ts, Font, Brushes.Black, Tlayout, sf);

				for (int i = 0; i < num; ++i)
				{
					v = ki + i * tm;
					if (v >= min && v <= max)
					{
						y = (float)((max - v) / (max - min) * rect.Height + rect.Top);

						g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
						g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);
						Tlayout.Y = y - hi / 2;
						ts1 = v.ToString("0.####");
						SizeF a = g.MeasureString(ts1, Font);
						Tlayout.X = xBsytPos - a.Width;
						Tlayout.Width = a.Width;
						g.FillRectangle(Brushes.White, Tlayout);
						g.DrawString(ts1, Font, Brushes.Black, Tlayout, sf);
						g.DrawLine(Pens.Black, xBsytPos-1, y, x + 3, y);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Time legend for Time colouring; min and max are tick counts. The two ends are always
		/// labelled with the full date and time; between them come aligned month/year or day/time
		/// marks. Exceptions while drawing are swallowed.
		/// </summary>
		public void DrawColorTimeScale(Graphics g, Rectangle rect, Color cmin, Color cmax, long min, long max)
		{
			if (rect.Height < 20) return;
			LinearGradientBrush brush = new LinearGradientBrush(rect, cmin, cmax, 270);
			g.FillRectangle(brush, rect);
			g.DrawRectangle(Pens.Black, rect);
			try
			{
				float x = rect.X + 1;
				float y;
				float hi = Font.Height;
				float xBsytPos = x - 2;
				float xTextPos = x + 1;
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Far;
				RectangleF Tlayout = new RectangleF(xTextPos, (float)rect.Y, (float)(rect.Width - 3), hi);
				if (max == min)
				{
					// A flat range is widened by 5,000,000 ticks (0.5 s) on each side.
					max += 5000000;
					min -= 5000000;
				}

				int num = (int)((rect.Height / hi) * 0.7);
				// Ticks per label, rounded up.
				long dt = (max - min + num - 1) / num;

				if (dt <= 0) return;

				string ts;
				float l;

				long val = min;
				num += 2;
				float topLimit = 0;
				float bottomLimit = 0;
				for (int i = 0; i < 2; ++i)
				{
					// Integer division is exact here only because val is just min or max, which
					// gives the bottom and the top edge.
					y = (max - val) / (max - min) * rect.Height + rect.Top;
					if (i == 1)
						topLimit = y + hi;
					else
						bottomLimit = y - hi;
					g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
					g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);
					Tlayout.Y = y - hi / 2;
					ts = new DateTime(val).ToLocalTime().ToString("F");
					SizeF a = g.MeasureString(ts, Font);
					l = a.Width;
					Tlayout.X = xBsytPos - l;
					Tlayout.Width = l;
					g.FillRectangle(Brushes.White, Tlayout);
					g.DrawString(ts, Font, Brushes.Black, Tlayout, sf);
					g.DrawLine(Pens.Black, xBsytPos - 1, y, x + 3, y);
					val = max;
				}
				if (dt > TimeSpan.TicksPerDay * 7) // 2. step year and month etc.
				{
					// One average month in ticks, 30.4375 days. YearNum is the label spacing in
					// months, rounded up, and the first table entry not above it selects the entry
					// before it. For example, 100 days per label gives 4 months, and the step
					// becomes 6 months.
					long YearStep = 26298000000000L;
					int YearNum = (int)((dt+YearStep-1) / YearStep);
					int[] years = {12000,6000,2400,1200,600,240,120,60,24,12,6,4,3,2,1};
					int yearCount=years.Length;
					int yearSelector = 1;
					for (int i = 1; i < yearCount; ++i)
						if (YearNum >= years[i])
						{
							yearSelector = years[i - 1];
							break;
						}
					DateTime val2 = new DateTime(min).ToLocalTime();
					if (yearSelector >= 12)
					{
						// A step of a year or more starts at 1 January of a year rounded down to a
						// multiple of the step in years; shorter steps start at a month rounded
						// down to a multiple of the step.
						int year = (val2.Year / (yearSelector / 12)) * (yearSelector / 12);
						if (year == 0) year = yearSelector / 12;
						val2 = new DateTime(year, 1, 1,0,0,0,DateTimeKind.Local);
					}
					else
					{
						val2 = new DateTime(val2.Year, ((val2.Month-1) / yearSelector) *yearSelector+1, 1, 0, 0, 0, DateTimeKind.Local);
					}
					for (int i = 0; i < num; ++i)
					{
						DateTime val1 = val2.AddMonths (i*yearSelector);
						y = (float)(max - val1.Ticks) / (float)(max - min) * rect.Height + rect.Top;
						if (y < topLimit) break;
						if (y > bottomLimit) continue;
						g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
						g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);
						Tlayout.Y = y - hi / 2;
						ts = val1.ToString(yearSelector >= 12 ? "yyyy" : "MM.yyyy");
						SizeF a = g.MeasureString(ts, Font);
						l = a.Width;
						Tlayout.X = xBsytPos - l;
						Tlayout.Width = l;
						g.FillRectangle(Brushes.White, Tlayout);
						g.DrawString(ts, Font, Brushes.Black, Tlayout, sf);
						g.DrawLine(Pens.Black, xBsytPos - 1, y, x + 3, y);
					}
				}
				else // 1. step days, weeks, minutes etc.
				{
					// The spacing is counted in tenths of a second (1,000,000 ticks), and the
					// table is in the same unit, so 36000 is one hour. Like the year table, the
					// entry before the first one not above dayNum is used, and the format shows
					// the date for steps of a day or more and tenths for steps under a second.
					int dayNum = (int)((dt + 1000000 - 1) / 1000000);
					int[] intervals = { 7 * 24 * 36000, 2 * 24 * 36000, 24 * 36000, 12 * 36000, 8 * 36000, 6 * 36000, 4 * 36000, 2 * 36000, 36000, 30 * 600, 20 * 600, 10 * 600, 5 * 600, 2 * 600, 600, 300, 200, 100, 50, 20, 10, 1 };
					int intCount = intervals.Length;
					int intSelector = 1;
					for (int i = 1; i < intCount; ++i)
						if (dayNum >= intervals[i])
						{
							intSelector = intervals[i - 1];
							break;
						}
					string format = intSelector >= 24 * 36000 ?"dd.MM.yyyy" : intSelector >= 10 ?"HH:mm:ss":"HH:mm:ss.f";
					// Converted to milliseconds; the alignment below multiplies by 10,000 to get
					// ticks.
					intSelector *= 100;
					DateTime val2;
					// Woche weird, time zones ...
					if (intSelector == 7 * 24 * 60 * 60 * 1000)
					{
						DateTime dtum=new DateTime(min).ToLocalTime();
						// Local ticks are rounded down to whole weeks counted from
						// DateTime.MinValue, which is a Monday. The added days then move the start
						// to the culture's first day of the week, for example 6 for Sunday and 0
						// for Monday.
						val2 = new DateTime(dtum.Ticks / (intSelector * 10000L) * intSelector * 10000,DateTimeKind.Local);
						val2=val2.AddDays(((int)Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 6) % 7);
                    }
					else
					{
						DateTime dtum=new DateTime(min).ToLocalTime();
						val2 = new DateTime(dtum.Ticks / (intSelector * 10000L) * intSelector * 10000,DateTimeKind.Local);
                    }
					// For steps of an hour or less, the marks are stepped in UTC and only the
					// label text is shown in local time.
					if (intSelector <= 60 * 60 * 1000) val2 = val2.ToUniversalTime();
					for (int i = 0; i < num; ++i)
					{
						DateTime val1 = val2.AddMilliseconds ((long)i*intSelector);
						y = (float)(max - val1.ToUniversalTime().Ticks) / (float)(max - min) * rect.Height + rect.Top;
						if (y < topLimit) break;
						if (y > bottomLimit) continue;
						g.DrawLine(Pens.White, x, y - 1, x + 3, y - 1);
						g.DrawLine(Pens.White, x, y + 1, x + 3, y + 1);
						Tlayout.Y = y - hi / 2;
						ts = val1.ToLocalTime().ToString( format);
						l = g.MeasureString(ts, Font).Width;
						Tlayout.X = xBsytPos - l;
						Tlayout.Width = l;
						g.FillRectangle(Brushes.White, Tlayout);
						g.DrawString(ts, Font, Brushes.Black, Tlayout, sf);
						g.DrawLine(Pens.Black, xBsytPos - 1, y, x + 3, y);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Starts a legend drag only for the right or middle button, only for day or week
		/// colouring, and only inside the legend. Returning true tells ZedGraph the event is
		/// handled, so the context menu and pan do not act on it.
		/// </summary>
		bool Graph_MouseDownEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (isZAxiMove) return false;
			if (e.Button != System.Windows.Forms.MouseButtons.Right && e.Button != System.Windows.Forms.MouseButtons.Middle) return false;
			if (ZAxTyp == null || ZAxTyp.zax != ZAxTypeEnum.TimeOfDay && ZAxTyp.zax != ZAxTypeEnum.TimeOfWeek) return false;
			RectangleF br = GraphPane.Chart.Rect;
			// Must match the legend rectangle computed in ScatterGraph_AfterPaintEvent.
			lpZScale = new Rectangle((int)br.Right - 40, (int)br.Top + 10, 30, (int)br.Height / 2 - 10);
			lMP = e.Location;
			if (!lpZScale.Contains(lMP)) return false;
			graph.IsShowContextMenu = false;
			graph.IsEnableVPan = false;
			graph.IsEnableHPan = false;
			lOffsetH = offsetH;
			isZAxiMove = true;
			return true;
		}
		#region Methods
		// Helper function to call from different thread.
		private static bool CallDelegate(SimpleDelegate Del, Control cntrl)
		{
			bool DelegateCalled = false;
			InvalidOperationException invExc = null;
			SimpleDelegate SpecialTask = delegate
			{
				try
				{
					Del();
				}
				catch (InvalidOperationException ex)
				{
					invExc = ex;
				}
			};
			if ((cntrl != null) && cntrl.InvokeRequired && cntrl.IsHandleCreated)
			{
				try
				{
					cntrl.Invoke(SpecialTask);
					DelegateCalled = true;
				}
				catch (InvalidOperationException)
				{
					Del();
				}
				if (invExc != null)
					throw invExc;
			}
			else
			{
				Del();
			}
			return DelegateCalled;
		}


		#endregion
		bool Graph_MouseUpEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
		{
			return MoveZAxisFinish();
		}

		/// <summary>
		/// Ends a drag: restores the context menu and pan, and applies the new offset to the point
		/// list so point colours match the shifted legend. A full repaint happens only when the
		/// offset changed.
		/// </summary>
		private bool MoveZAxisFinish()
		{
			if (!isZAxiMove) return false;
			graph.IsShowContextMenu = true;
			graph.IsEnableVPan = true;
			graph.IsEnableHPan = true;
			isZAxiMove = false;
			if (lOffsetH != offsetH)
			{
				if (data is FFTimeDayList)
					(data as FFTimeDayList).SetOffset(offsetH);
				if (data is FFTimeWeekList)
					(data as FFTimeWeekList).offset = 7 - offsetH;
				Refresh();
				return true;
			}
			return false;
		}
		/// <summary>
		/// During a drag, the vertical distance is turned into hours (24) or days (7) across the
		/// legend height and added to the starting offset with wrap-around. For example, dragging
		/// 25 px down a 200 px day legend adds 3, so 6h becomes 9h. Only the legend labels are
		/// redrawn here; the points are recoloured on mouse up.
		/// </summary>
		bool Graph_MouseMoveEvent(ZedGraph.ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (isZAxiMove)
			{
				int n=(ZAxTyp.zax == ZAxTypeEnum.TimeOfDay) ? 24 :7;
				float df = (e.Y - lMP.Y) / (float)lpZScale.Height * n;
				// Rounds half away from zero; the remainder of a negative sum is brought back into
				// 0..n−1 on the next line.
				int addH = df < 0 ? (lOffsetH + (int)(df - 0.5f)) % n : (lOffsetH + (int)(df + 0.5f)) % n;
				if (addH < 0) addH += n;
				if (offsetH != addH)
				{
					offsetH = addH;
					using (Graphics g = graph.CreateGraphics())
						if (ZAxTyp.zax == ZAxTypeEnum.TimeOfDay)
							DrawColorDayScale(g, lpZScale, this.cmin, this.cmax,false);
						else
							DrawColorWeekScale(g, lpZScale, this.cmin, this.cmax, false);
					return true;
				}
			}
			return false;
		}
		#endregion

	}
}
