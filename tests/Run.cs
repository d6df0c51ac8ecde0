using System;
using System.IO;
using Xunit;

// Run.Host drives the one example host, whose options and console are process-wide, and the data files
// share the emitted row types: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugins.Tests
{
	/// <summary>Runs the example host on a plug-in of bin/ and a data file of tests/data, and returns what it printed.</summary>
	static class Run
	{
		public static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }

		public static string Data(string name) { return Path.Combine(Dir, "testdata", name); }

		public static string Host(string plugin, string data, params string[] options)
		{
			string[] args = new string[options.Length + 2];
			args[0] = Path.Combine(Dir, plugin);
			args[1] = Data(data);
			options.CopyTo(args, 2);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				int rc = PluginHost.Program.Main(args);
				if (rc != 0) throw new Exception("PluginHost returned " + rc + ": " + output);
			} finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>What the example host printed, a line an item, blank lines left out.</summary>
		public static string[] Lines(string plugin, string data, params string[] options)
		{
			return Host(plugin, data, options).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		public static string TempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
