/*
 * Report options persisted as three 0/1 integers in the registry alongside the base page setup.
 */
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ENVIS.Model;
using ENVIS.Model.Formatters;
using System.Windows.Forms;
using KMB.GUILib.TT.Reports;
using ENVIS.Model.Structures;
using KMB.Lib;

namespace PowerReport.eplug
{
	[XmlRoot(Namespace="PowerAnalysisReport")]
	public class Setting : PageSetup
	{
		public bool Maximum;
		public bool Phases;
		public bool Phase3;

		public Setting()
		{
			Load(null);
		}

		public Setting(string key)
		{
			Load(key);
		}

		/// <summary>
		/// A null key persists nothing.
		/// </summary>
		public override void Save(string key)
		{
			if (key == null)
				return;

			RegENVIS.writeInt(key, "Maximum", Maximum ? 1 : 0);
			RegENVIS.writeInt(key, "Phases", Phases ? 1 : 0);
			RegENVIS.writeInt(key, "Phase3", Phase3 ? 1 : 0);
			base.Save(key);
		}

		/// <summary>
		/// A null key gives defaults, Maximum off and both outputs on; a stored key uses the same
		/// defaults and reads any value other than 1 as false.
		/// </summary>
		public override void Load(string key)
		{
			if (key == null)
			{
				Maximum = false;
				Phases = true;
				Phase3 = true;
			}
			else
			{
				Maximum = RegENVIS.Read(key, "Maximum", 0) == 1;
				Phases = RegENVIS.Read(key, "Phases", 1) == 1;
				Phase3 = RegENVIS.Read(key, "Phase3", 1) == 1;
			}
			base.Load(key);
		}
	}
}
