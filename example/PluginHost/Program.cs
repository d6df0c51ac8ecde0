// The example host: loads one plug-in and a data file and runs the plug-in's job the way the host program does.
// mono bin/PluginHost.exe <plug-in .dll> <data file> [--out FILE] [--settings] [--png FILE] ...
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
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
		public void ReportProgress(DownloadProgressSummary progress, string state)
		{
			Console.WriteLine("progress: " + progress);
		}

		public bool isCanceling { get; private set; }

		public void CancelOperation()
		{
			Console.WriteLine("operation cancelled");
			isCanceling = true;
		}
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
			FileDataSource ds = FileDataSource.Load(args[1]);
			WriteRegistry();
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

		/// <summary>The whole range of the data: from the first to the last row of any record.</summary>
		static DateRange WholeRange(FileDataSource ds)
		{
			DateTime[] times = ds.Records.SelectMany(r => ds.File.Archives(r)).SelectMany(a => a.Rows).Select(QUADETOR.IO.DataFile.TimeOf).ToArray();
			return times.Length == 0 ? new DateRange(DateTime.MinValue, DateTime.MaxValue) : new DateRange(times.Min(), times.Max());
		}

		/// <summary>
		/// The setting kept from the panel (XML of the plug-in's setting type, in PluginHost\&lt;class&gt;\Setting)
		/// goes into the export's configuration. With --settings the plug-in's panel is shown first, filled with the
		/// kept setting, and what it gives goes into the configuration and is kept. The export gets every record, or
		/// the first one when it takes one, with the records' archives, and the host's window for its questions
		/// (never shown; placed by hand, so that the windows made later keep their default places).
		/// </summary>
		static int RunExport(IExportPlugin plugin, FileDataSource ds)
		{
			RunInit(plugin, ds);
			ExportConfig config = new ExportConfig();
			string key = @"PluginHost\" + plugin.GetType().Name;
			XmlSerializer kept = plugin.GetSettingType() == null ? null : new XmlSerializer(plugin.GetSettingType());
			string xml = kept == null ? "" : RegENVIS.Read(key, "Setting", "");
			if (xml != "") config.PluginConfig = (IExportSetting)kept.Deserialize(new StringReader(xml));
			if (Option("--settings") != null) {
				SettingPanel panel = plugin.CreatePanel();
				if (panel != null && config.PluginConfig != null) panel.SetSetting(config.PluginConfig);
				ShowWindow(panel);
				if (panel != null) config.PluginConfig = panel.GetSetting();
				if (panel != null && kept != null) {
					StringWriter w = new StringWriter();
					kept.Serialize(w, config.PluginConfig);
					RegENVIS.writeString(key, "Setting", w.ToString());
				}
				if (Option("--out") == null) return 0;
			}
			SmpMeasNameDB[] records = plugin.SupportMultyRecords ? ds.Records : ds.Records.Take(1).ToArray();
			SmpArchiveTypes[] archList = records.SelectMany(r => r.identifyDB.Archives).Distinct().OrderBy(a => a).Select(a => (SmpArchiveTypes)a).ToArray();
			bool transactionStarted = false;
			ResultEnum auto = ResultEnum.None;
			DateRange done;
			using (Form window = new Form { StartPosition = FormStartPosition.Manual })
			using (Timer answer = AnswerMessages(window))
				done = plugin.Export(Option("--out"), config, archList, null, WholeRange(ds), new SmpArcConfig(), records, ds,
					new ConsoleOperationManager(), null, ref transactionStarted, window, ref auto, false);
			Console.WriteLine("exported range: " + (done == null ? "none" : done.DateMin + " - " + done.DateMax));
			return 0;
		}

		/// <summary>
		/// An export's public Init(UniversalConfigs), which no contract declares, gets the first record's configuration;
		/// the modal form it may show waits for the user with --settings, else its OK is pressed (with --png after its
		/// picture is saved). Prints the name Init returns.
		/// </summary>
		static void RunInit(IExportPlugin plugin, FileDataSource ds)
		{
			MethodInfo init = plugin.GetType().GetMethod("Init", new[] { typeof(KMB.Structures.UniversalConfigs) });
			if (init == null || ds.Records.Length == 0) return;
			UniConfig conf = ds.DataStore.GetConf(ds.Records[0], DateTime.Now, null);
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate {
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (form == null) return;
				timer.Stop();
				if (Option("--png") != null) SavePicture(form, Option("--png"));
				(form.AcceptButton ?? form.Controls.OfType<Button>().First(b => b.Text == "OK")).PerformClick();
			};
			if (Option("--settings") == null || Option("--png") != null) timer.Start();
			Console.WriteLine("name: " + init.Invoke(plugin, new object[] { conf == null ? null : conf.ToUniversalConfigs() }));
			timer.Dispose();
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
			foreach (Control c in Enumerable.Reverse(controls)) {
				if (c.Dock == DockStyle.None) c.Dock = controls.Length == 1 ? DockStyle.Fill : DockStyle.Top;
				form.Controls.Add(c);
			}
			return ShowForm(form);
		}

		/// <summary>The host's window, placed by hand at the screen's corner so that many windows in one run stay on the screen.</summary>
		static Form NewWindow() { return new Form { Text = "PluginHost", ClientSize = new Size(1000, 700), StartPosition = FormStartPosition.Manual }; }

		/// <summary>
		/// Answers each message box that a job opens over the window: prints its caption, text and buttons and
		/// presses the button --answer names, by default the first. (Mono's message box keeps its text in the
		/// field msgbox_text.)
		/// </summary>
		static Timer AnswerMessages(Form window)
		{
			IntPtr handle = window.Handle;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += delegate {
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != window && f.Modal).ToArray()) {
					Button[] buttons = box.Controls.OfType<Button>().ToArray();
					FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					Console.WriteLine("message: " + box.Text + ": " + (text == null ? "" : text.GetValue(box)) + " [" + string.Join("/", buttons.Select(b => b.Text)) + "]");
					(buttons.FirstOrDefault(b => b.Text == Option("--answer")) ?? buttons.First()).PerformClick();
				}
			};
			timer.Start();
			return timer;
		}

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
