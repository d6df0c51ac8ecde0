// Stand-in for the host's dialog of power-quality limits: a form whose panel lists the limits it is given as
// name and value, each value editable, and gives back an edited copy.
using System;
using System.Reflection;
using System.Windows.Forms;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;

namespace ENVIS.Model
{
	/// <summary>The identity of the device whose settings a dialog shows; the limits dialog reads nothing of it.</summary>
	public partial class SmpIdentifyDB
	{
	}
}

namespace KMB.GUILib
{
	/// <summary>The limits as rows "name, value" (an array as its values separated by spaces); NomU only after ShowNomU.</summary>
	public class SmpPqSettingsPanel : UserControl
	{
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false };
		readonly SmpPqSettings given;

		public SmpPqSettingsPanel(SmpPqSettings settings, bool readOnly)
		{
			given = settings;
			grid.Columns.Add("Name", "Name");
			grid.Columns.Add("Value", "Value");
			grid.Columns[0].ReadOnly = true;
			grid.Columns[0].Width = 160;
			grid.ReadOnly = readOnly;
			foreach (FieldInfo f in typeof(SmpPqSettings).GetFields())
				if (f.Name != "NomU") grid.Rows.Add(f.Name, QUADETOR.IO.DataFile.Format(f.GetValue(settings)));
			Controls.Add(grid);
		}

		/// <summary>Adds the row of NomU at the top.</summary>
		public void ShowNomU() { grid.Rows.Insert(0, "NomU", QUADETOR.IO.DataFile.Format(given.NomU)); }

		/// <summary>A copy of the settings given with the values as the rows now hold them.</summary>
		public SmpPqSettings pqSettings
		{
			get
			{
				SmpPqSettings s = new SmpPqSettings(given.toByteArray());
				foreach (DataGridViewRow row in grid.Rows) {
					FieldInfo f = typeof(SmpPqSettings).GetField((string)row.Cells[0].Value);
					f.SetValue(s, QUADETOR.IO.DataFile.Parse(Convert.ToString(row.Cells[1].Value), QUADETOR.IO.DataFile.TypeName(f.FieldType)));
				}
				return s;
			}
		}
	}

	/// <summary>A dialog of a device's settings with OK and Cancel; for power-quality limits its panel (aP) is a SmpPqSettingsPanel.</summary>
	public class SettingFormManaged : Form
	{
		public enum EConfig { REPORT_REMOTE }

		public readonly Control aP;

		public SettingFormManaged(EConfig config, bool readOnly, KmbStructure settings, SmpIdentifyDB device)
		{
			Text = "Limits";
			ClientSize = new System.Drawing.Size(360, 520);
			SmpPqSettings pq = settings as SmpPqSettings;
			aP = pq == null ? new Panel() : (Control)new SmpPqSettingsPanel(pq, readOnly);
			aP.Dock = DockStyle.Fill;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			buttons.Controls.AddRange(new Control[] { cancel, ok });
			Controls.Add(aP);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
