// The example host: loads one plug-in and a data file and runs the plug-in's job the way the host program does.
// mono bin/PluginHost.exe <plug-in .dll> <data file> [--out FILE] [--settings] [--png FILE] ...
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Lib;
using KMB.Structures.SMP;
using KMB.Types;

namespace PluginHost
{
	/// <summary>Prints each progress report on a line of its own.</summary>
	public class ConsoleOperationManager : IOperationManager
	{
		public void ReportProgress(DownloadProgressSummary progress, object state)
		{
			Console.WriteLine("progress: " + progress);
		}

		public bool isCanceling { get { return false; } }
	}

	public static partial class Program
	{
		static Dictionary<string, string> options;

		public static int Main(string[] args)
		{
			if (args.Length < 2) {
				Console.Error.WriteLine("usage: PluginHost.exe <plug-in .dll> <data file> [--out FILE] [--settings] [--png FILE]");
				return 2;
			}
			options = new Dictionary<string, string>();
			for (int i = 2; i < args.Length; i++)
				options[args[i]] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "";
			WriteRegistry();
			FileDataSource ds = FileDataSource.Load(args[1]);
			foreach (Type t in Assembly.LoadFrom(args[0]).GetExportedTypes().Where(t => t.IsClass && !t.IsAbstract)) {
				if (typeof(IExportPlugin).IsAssignableFrom(t)) return RunExport((IExportPlugin)Activator.CreateInstance(t), ds);
				if (typeof(IValueListFunction).IsAssignableFrom(t)) return RunGraph((IValueListFunction)Activator.CreateInstance(t), ds);
				if (typeof(IReportPlugin).IsAssignableFrom(t)) return RunReport((IReportPlugin)Activator.CreateInstance(t), ds);
				if (typeof(IDataProcessing).IsAssignableFrom(t)) return RunProcessing((IDataProcessing)Activator.CreateInstance(t), ds);
			}
			Console.Error.WriteLine("no plug-in class in " + args[0]);
			return 1;
		}

		static string Option(string name) { string v; return options.TryGetValue(name, out v) ? v : null; }

		/// <summary>
		/// --reg "KEY\NAME=VALUE;..." first writes registry values through RegENVIS (a whole number as a
		/// number, "[A|B|...]" as a list of texts, anything else as a text), so that a form opens with them
		/// as after an earlier OK.
		/// </summary>
		static void WriteRegistry()
		{
			foreach (string item in (Option("--reg") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
				int eq = item.IndexOf('='), slash = item.LastIndexOf('\\', eq);
				string key = item.Substring(0, slash), name = item.Substring(slash + 1, eq - slash - 1), value = item.Substring(eq + 1);
				int n;
				if (value.StartsWith("[") && value.EndsWith("]")) RegENVIS.writeStringArray(key, name, value.Substring(1, value.Length - 2).Split('|'));
				else if (int.TryParse(value, out n)) RegENVIS.writeInt(key, name, n);
				else RegENVIS.writeString(key, name, value);
			}
		}

		/// <summary>The whole range of the data: from the first to the last row of any record.</summary>
		static DateRange WholeRange(FileDataSource ds)
		{
			DateTime[] times = ds.Records.SelectMany(r => ds.File.Archives(r)).SelectMany(a => a.Rows).Select(r => r.TimeLocal).ToArray();
			return times.Length == 0 ? new DateRange(DateTime.MinValue, DateTime.MaxValue) : new DateRange(times.Min(), times.Max());
		}

		static int RunExport(IExportPlugin plugin, FileDataSource ds)
		{
			if (Option("--settings") != null) return ShowWindow(plugin.CreatePanel());
			bool transactionStarted = false;
			ResultEnum auto = ResultEnum.None;
			DateRange done = plugin.Export(Option("--out"), new ExportConfig(), null, null, WholeRange(ds), new SmpArcConfig(), ds.Records, ds,
				new ConsoleOperationManager(), null, ref transactionStarted, null, ref auto, false);
			Console.WriteLine("exported range: " + (done == null ? "none" : done.DateMin + " - " + done.DateMax));
			return 0;
		}

		/// <summary>Shows the controls in a window; with --png saves a picture of the window and closes it.</summary>
		static int ShowWindow(params Control[] controls)
		{
			controls = controls.Where(c => c != null).ToArray();
			if (controls.Length == 0) {
				Console.WriteLine("nothing to show");
				return 0;
			}
			Form form = NewWindow();
			foreach (Control c in controls.Reverse()) {
				if (c.Dock == DockStyle.None) c.Dock = controls.Length == 1 ? DockStyle.Fill : DockStyle.Top;
				form.Controls.Add(c);
			}
			return ShowForm(form);
		}

		static Form NewWindow() { return new Form { Text = "PluginHost", ClientSize = new Size(1000, 700) }; }

		static int ShowForm(Form form, string png = null)
		{
			png = png ?? Option("--png");
			if (png == null) {
				Application.Run(form);
				return 0;
			}
			form.Show();
			SavePicture(form, png);
			form.Close();
			return 0;
		}

		/// <summary>Saves the window as the screen shows it (under Mono a form's DrawToBitmap draws none of its controls).</summary>
		static void SavePicture(Form form, string png)
		{
			form.Refresh();
			Application.DoEvents();
			using (Bitmap bmp = new Bitmap(form.ClientSize.Width, form.ClientSize.Height)) {
				using (Graphics g = Graphics.FromImage(bmp))
					g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
				bmp.Save(png);
			}
			Console.WriteLine("saved " + png);
		}
	}
}
