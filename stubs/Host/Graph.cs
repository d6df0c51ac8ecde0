// Stand-in for the host's graph contract and graph helpers: the value-list function, the quantity
// description of a row property, curve colours and the time chooser.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ENVIS.Model;
using KMB.Types;

namespace ENVIS.Model
{
	/// <summary>The properties of one archive that a graph is asked for.</summary>
	public partial class ArchProps
	{
		public ArchDescriptionDB arch;
		public List<PropertyDescEx> Props = new List<PropertyDescEx>();

		public ArchProps() { }

		public ArchProps(ArchDescriptionDB arch, List<PropertyDescEx> props)
		{
			this.arch = arch;
			Props = props;
		}
	}
}

namespace ENVIS.Facade
{
	public interface IValueListFunction
	{
		List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages);
	}
}

namespace KMB.Types
{
	public delegate void SimpleDelegate();

	public enum EPhase { None, L1, L2, L3, N, PE, NPE, Total }

	/// <summary>
	/// What a row property measures, read from its name "group_subgroup_userName_C" (the subgroup may be
	/// missing) and the unit the data file gives the column.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public partial class QuantityDescriptAttribute : Attribute
	{
		public string group, subgroup, userName, unit;

		public QuantityDescriptAttribute(string name, string unit)
		{
			this.unit = unit;
			string[] parts = (name.EndsWith("_C") ? name.Substring(0, name.Length - 2) : name).Split('_');
			group = parts[0];
			userName = parts[parts.Length - 1];
			subgroup = parts.Length > 2 ? string.Join("_", parts, 1, parts.Length - 2) : null;
		}

		public string GetUnitStr() { return unit; }

		/// <summary>
		/// The phase the quantity belongs to, and in key the name with the phase left out, so that the
		/// phases of one quantity share a key: U1, U2, U3 are L1..L3, U12, U23, U31 the same for the
		/// line-to-line values, a trailing 4 or N the neutral, PE and NPE themselves, a leading 3 or Σ the total.
		/// </summary>
		public EPhase GetPhase(out string key)
		{
			string prefix = group + "_" + (subgroup == null ? "" : subgroup + "_");
			Match m;
			if ((m = Regex.Match(userName, "^(.*?)(12|23|31)$")).Success) {
				key = prefix + m.Groups[1].Value + "LL";
				return m.Groups[2].Value == "12" ? EPhase.L1 : m.Groups[2].Value == "23" ? EPhase.L2 : EPhase.L3;
			}
			if ((m = Regex.Match(userName, "^(.*?)(NPE|PE|N|4)$")).Success && m.Groups[1].Value.Length > 0) {
				key = prefix + m.Groups[1].Value;
				return m.Groups[2].Value == "NPE" ? EPhase.NPE : m.Groups[2].Value == "PE" ? EPhase.PE : EPhase.N;
			}
			if ((m = Regex.Match(userName, "^(.*?)([123])$")).Success && m.Groups[1].Value.Length > 0) {
				key = prefix + m.Groups[1].Value;
				return (EPhase)(EPhase.L1 + (m.Groups[2].Value[0] - '1'));
			}
			key = prefix + userName;
			return userName.StartsWith("3") || userName.StartsWith("Σ") ? EPhase.Total : EPhase.None;
		}
	}

	public partial class PropertyDescEx
	{
		public QuantityDescriptAttribute QuantityAtribute
		{
			get { return (QuantityDescriptAttribute)Attribute.GetCustomAttribute(Prop, typeof(QuantityDescriptAttribute)) ?? new QuantityDescriptAttribute(Prop.Name, ""); }
		}

		public virtual Type GetReturnType() { return Prop.PropertyType; }

		/// <summary>The name shown to a user: the quantity's name and, where there is one, its subgroup.</summary>
		public virtual string GetUserName(bool temp, bool prinomexPQ)
		{
			QuantityDescriptAttribute q = QuantityAtribute;
			return q.subgroup == null ? q.userName : q.userName + " " + q.subgroup;
		}
	}
}

namespace KMB.GUILib
{
	public static partial class Graf
	{
		public static readonly Color[] CurvePalete = {
			Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta,
		};

		/// <summary>The first colour of the palette not in use; past the palette, a hue between hueFrom and hueTo.</summary>
		public static Color FindNewColor(List<Color> used, Color[] palette, int hueFrom, int hueTo)
		{
			foreach (Color c in palette)
				if (!used.Any(u => u.ToArgb() == c.ToArgb())) return c;
			double hue = hueFrom + (hueTo - hueFrom) * ((used.Count * 0.618034) % 1.0);
			return FromHue(hue);
		}

		/// <summary>The first colour of the palette not in use; past the palette, a hue of the whole circle.</summary>
		public static Color FindNewColor(List<Color> used) { return FindNewColor(used, CurvePalete, 0, 360); }

		static Color FromHue(double hue)
		{
			double x = 1 - Math.Abs(hue / 60 % 2 - 1);
			double[] rgb = hue < 60 ? new[] { 1, x, 0 } : hue < 120 ? new[] { x, 1, 0 } : hue < 180 ? new[] { 0, 1, x } : hue < 240 ? new[] { 0, x, 1 } : hue < 300 ? new[] { x, 0, 1 } : new[] { 1, 0, x };
			return Color.FromArgb((int)(rgb[0] * 255), (int)(rgb[1] * 255), (int)(rgb[2] * 255));
		}
	}

	/// <summary>Lets a user pick a start and an end time within given limits.</summary>
	public partial class TimeChooserForm : Form
	{
		readonly DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Left = 10, Top = 10, Width = 200 };
		readonly DateTimePicker end = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Left = 10, Top = 40, Width = 200 };

		public TimeChooserForm()
		{
			Text = "Time";
			ClientSize = new Size(220, 110);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 10, Top = 75 };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 110, Top = 75 };
			Controls.AddRange(new Control[] { start, end, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public DateTime StartTime { get { return start.Value; } }

		public DateTime EndTime { get { return end.Value; } }

		public void Set(DateTime min, DateTime max)
		{
			start.MinDate = end.MinDate = min;
			start.MaxDate = end.MaxDate = max;
		}

		public void SetTime(DateTime from, DateTime to)
		{
			start.Value = from;
			end.Value = to;
		}
	}

	/// <summary>Holds a control's drawing while many of its parts change.</summary>
	public static partial class GuiHelper
	{
		public static void SuspendDrawing(Control c) { c.SuspendLayout(); }

		public static void ResumeDrawing(Control c)
		{
			c.ResumeLayout(true);
			c.Refresh();
		}
	}
}
