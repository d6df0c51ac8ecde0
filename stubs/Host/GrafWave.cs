// Stand-in for the host's graph types built on ZedGraph: a point list of x and y lists, and the graph of the
// voltages and currents of an event (a pane each).
using System;
using System.Collections.Generic;
using System.Drawing;
using ZedGraph;

namespace KMB.GUILib
{
	/// <summary>Points kept as a list of x values and a list of float y values.</summary>
	public partial class FloatYArrayList : IPointList
	{
		public List<double> x = new List<double>();
		public List<float> y = new List<float>();

		public void Add(double x, float y)
		{
			this.x.Add(x);
			this.y.Add(y);
		}

		public PointPair this[int index] { get { return new PointPair(x[index], y[index]); } }

		public int Count { get { return x.Count; } }

		public object Clone()
		{
			FloatYArrayList c = new FloatYArrayList();
			c.x.AddRange(x);
			c.y.AddRange(y);
			return c;
		}
	}

	/// <summary>The graph of an event: the voltages in the first pane, the currents in the second, over a time in ms.</summary>
	public partial class GrafWave : ZedGraphControl
	{
		public GrafWave()
		{
			MasterPane.PaneList.Clear();
			foreach (string unit in new[] { "U [V]", "I [A]" }) {
				GraphPane pane = new GraphPane();
				pane.Title.IsVisible = false;
				pane.XAxis.Title.Text = "t [ms]";
				pane.YAxis.Title.Text = unit;
				pane.XAxis.MajorGrid.IsVisible = true;
				pane.YAxis.MajorGrid.IsVisible = true;
				MasterPane.Add(pane);
			}
			MasterPane.Title.IsVisible = true;
			// Room for the title (the event's time), which a graph sets after the layout.
			MasterPane.Title.Text = " ";
			using (Graphics g = CreateGraphics())
				MasterPane.SetLayout(g, PaneLayout.SingleColumn);
		}

		/// <summary>Removes the pane's objects of the tag.</summary>
		public static void delObjByTag(GraphPane pane, string tag)
		{
			pane.GraphObjList.RemoveAll(o => Equals(o.Tag, tag));
		}

		/// <summary>Adds the object to the pane with the tag; clip keeps it inside the chart.</summary>
		public static void AddObj(GraphPane pane, GraphObj obj, string tag, bool clip)
		{
			obj.Tag = tag;
			obj.IsClippedToChartRect = clip;
			pane.GraphObjList.Add(obj);
		}

		/// <summary>The time axis of every pane from the first to the last point of all curves.</summary>
		public void limitScale()
		{
			double min = double.MaxValue, max = double.MinValue;
			foreach (GraphPane pane in MasterPane.PaneList)
				foreach (CurveItem c in pane.CurveList)
					for (int i = 0; i < c.Points.Count; i++) {
						PointPair p = c.Points[i];
						if (p.IsInvalid) continue;
						min = Math.Min(min, p.X);
						max = Math.Max(max, p.X);
					}
			if (min >= max) return;
			foreach (GraphPane pane in MasterPane.PaneList) {
				pane.XAxis.Scale.Min = min;
				pane.XAxis.Scale.Max = max;
			}
		}
	}
}
