using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Types;
using ZedGraph;

namespace PluginHost
{
	public static partial class Program
	{
		/// <summary>
		/// Calls Do over the first record with the properties named in --props (separated by ';') or all its
		/// float properties, docks the graphs into a window and prints their curves. With --settings the
		/// plug-in shows its setting form first; with --png as well, that form is saved and accepted, and the
		/// window of graphs is saved beside it (-graphs.png).
		/// </summary>
		static int RunGraph(IValueListFunction plugin, FileDataSource ds)
		{
			SmpMeasNameDB record = ds.Records[0];
			Form form = NewWindow();
			bool settings = Option("--settings") != null;
			if (settings && Option("--png") != null) AcceptDialog(form, Option("--png"));
			List<Control> controls = plugin.Do(record, WholeRange(ds), ArchPropsOf(ds, record, Option("--props")), ds, new DockManager(form),
				new ConsoleOperationManager(), null, settings);
			if (controls == null) {
				Console.WriteLine("no graphs");
				return 0;
			}
			foreach (Control c in controls) {
				if (c.Parent == null) form.Controls.Add(c);
				PrintGraph(c);
			}
			return ShowForm(form, settings && Option("--png") != null ? Path.ChangeExtension(Option("--png"), null) + "-graphs.png" : null);
		}

		public static List<ArchProps> ArchPropsOf(FileDataSource ds, SmpMeasNameDB record, string props)
		{
			string[] names = props == null ? null : props.Split(';');
			// An archive of one row type keeps that type's own descriptions (and their names).
			return ds.File.Archives(record).GroupBy(a => a.Number).Select(g => new ArchProps {
				arch = new ArchDescriptionDB(g.Key, record.identifyDB),
				Props = ds.DataStore.GetProperties(record, g.Key, names, false).Where(p => names != null || p.GetReturnType() == typeof(float))
					.Select(p => g.Count() == 1 ? p.GetPropByType(g.First().RowType) : p).ToList()
			}).ToList();
		}

		/// <summary>Saves the first dialog that opens over the window, then presses its accept button (closes it when that is disabled).</summary>
		static void AcceptDialog(Form window, string png)
		{
			EventHandler idle = null;
			idle = delegate {
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window && f.Visible);
				if (dialog == null) return;
				Application.Idle -= idle;
				SavePicture(dialog, png);
				if (dialog.AcceptButton is Control && !((Control)dialog.AcceptButton).Enabled) dialog.Close();
				else if (dialog.AcceptButton != null) dialog.AcceptButton.PerformClick();
			};
			Application.Idle += idle;
		}

		static void PrintGraph(Control c)
		{
			Console.WriteLine("graph: " + (c.Parent is DockPanel ? ((DockPanel)c.Parent).TabText : c.Parent is TabPage ? c.Parent.Text : c.Name));
			PrintCurves(c);
		}

		/// <summary>The curves and texts of the chart, or of every chart inside the control.</summary>
		static void PrintCurves(Control c)
		{
			if (c is ChartControl) {
				PrintPanes((ChartControl)c);
				return;
			}
			ZedGraphControl z = c as ZedGraphControl;
			if (z == null) {
				foreach (Control child in c.Controls) PrintCurves(child);
				return;
			}
			foreach (CurveItem curve in z.GraphPane.CurveList) {
				IEnumerable<string> points = Enumerable.Range(0, curve.Points.Count).Select(i => curve.Points[i].X.ToString("0.###") + "=" + curve.Points[i].Y.ToString("0.###"));
				Console.WriteLine("  " + (curve is BarItem ? "bars " : "line ") + curve.Label.Text + ": " + string.Join(" ", points));
			}
			foreach (TextObj text in z.GraphPane.GraphObjList.OfType<TextObj>())
				Console.WriteLine("  text: " + text.Text.Replace("\r\n", " |"));
		}

		/// <summary>
		/// The series of the chart's visible panes, pane by pane (the default pane first), and its visible texts; a
		/// series names its pane through its view, none being the default pane. Hidden panes keep the designer's
		/// sample points.
		/// </summary>
		static void PrintPanes(ChartControl chart)
		{
			XYDiagram d = (XYDiagram)chart.Diagram;
			foreach (XYDiagramPane pane in new[] { d.DefaultPane }.Concat(d.Panes).Where(p => p.Visible)) {
				Console.WriteLine("  pane " + pane.Name);
				foreach (Series s in chart.Series) {
					OverlappedRangeBarSeriesView view = s.View as OverlappedRangeBarSeriesView;
					if ((view == null || view.PaneName == null ? d.DefaultPane.Name : view.PaneName) == pane.Name)
						Console.WriteLine("    " + SeriesText(s, "0.###"));
				}
			}
			foreach (TextAnnotation text in chart.Annotations.OfType<TextAnnotation>().Where(a => a.Visible))
				Console.WriteLine("  text: " + text.Text);
		}
	}
}
