// The example host's data-processing path: the plug-in's setting form, Do with that form's values
// after OK, and the store, with what the job wrote into it, saved to --out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Lib;

namespace PluginHost
{
	public static partial class Program
	{
		/// <summary>
		/// --reg "KEY\NAME=VALUE;..." writes registry values through RegENVIS (a whole number as a number,
		/// "[A|B|...]" as a list of texts, anything else as a text) before any plug-in runs, so that it starts
		/// from them as after an earlier OK.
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

		static int RunProcessing(IDataProcessing plugin, FileDataSource ds)
		{
			// Every archive that the records hold, once a number, as the host offers the selected ones.
			List<ArchDescriptionDB> archs = ds.Records.SelectMany(r => r.identifyDB.Archives.Select(a => new ArchDescriptionDB(a, r.identifyDB)))
				.GroupBy(a => a.ArchiveType).Select(g => g.First()).ToList();
			Form form = plugin.CreateSetting(ds.Records.ToList(), null, archs, ds);
			if (form.IsDisposed) {
				Console.WriteLine("the setting form closed itself: nothing to process");
				return 0;
			}
			if (Option("--settings") != null) {
				form.TopLevel = false;
				form.Visible = true;
				return ShowWindow(form);
			}
			// The person's part: the form is shown and its OK pressed.
			form.Show();
			form.AcceptButton.PerformClick();
			form.Hide();
			int before = ds.Records.Length;
			plugin.Do(form, new ConsoleOperationManager());
			form.Dispose();
			foreach (SmpMeasNameDB rec in ds.Records.Skip(before))
				foreach (byte a in rec.identifyDB.Archives)
					Console.WriteLine("written: " + rec.ObjectName + "/" + rec.measName + ", archive " + a + ", " + ds.File.Rows(rec, a).Count() + " rows");
			if (!ds.UnsavedChange) {
				Console.WriteLine("the store is unchanged");
				return 0;
			}
			string path = Option("--out");
			if (path == null) return 0;
			ds.File.Save(path);
			Console.WriteLine("saved " + path);
			return 0;
		}
	}
}
