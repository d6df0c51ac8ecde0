/*
 * Shows a dialog that collects the options for a calculation run: a date range, an averaging
 * interval, target object and record names, and which quantities to compute (U, I, THD and
 * harmonics) for phases L1 to L4, each as value, min or max. The data constructor finds the
 * UniArchiveBase archive numbered 11 and combines the records' date ranges into bounds for the two
 * date editors. It then restores the last choices from the registry. A tree list holds one parent
 * row per quantity, and checking rows spreads the state between parents and children. On OK the
 * checked cells become ChanelCalculator objects in the public Setting, and the choices are written
 * back to the registry as per-quantity bitmasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using KMB.Types;
using KMB.Lib;

using ENVIS.Model;
using ENVIS.Facade;

namespace OscillogramCalculation.eplug
{
	using static OscillogramCalculation;
	public class SettingForm : XtraForm
	{
		/// <summary>
		/// Registry subkey used for every read and write in the REGEDIT region.
		/// </summary>
		string RegKey = @"Plugins\OscillogramCalculation";

		/// <summary>
		/// Set while dateEdit_EditValueChanging writes teInterval, so that
		/// teInterval_EditValueChanged does not push that text back into dateTo.
		/// </summary>
		bool edit;

		/// <summary>
		/// Built by the data constructor and completed by btnOK_Click for the caller to read. It
		/// stays null when the constructor closes the form early.
		/// </summary>
		public Setting setting;

		public SettingForm()
		{
			InitializeComponent();

			// Index 3 of this list preselects the 1000 entry. LoadFromReg may then replace it with
			// the stored interval.
			cbInterval.Properties.Items.AddRange(Period.CreateArray(20, 100, 200, 1000, 2000, 5000, 10000, 30000, 60000, 120000, 300000, 600000 ));
			cbInterval.SelectedIndex = 3;

			// Must run before LoadFromReg, because the registry loading finds rows by their tags.
			AddQuantities();

			rcbhType.Items.AddRange(new object[] { 
				Resources.Translation.HarmonicsOnly,
				Resources.Translation.HarmonicsWithAngles,
			});

			rcbOdd.Items.AddRange(new object[] { 
				Resources.Translation.OddAndEven,
				Resources.Translation.OddOnly,
			});
		}

		public SettingForm( List<SmpMeasNameDB> records, DateRange selRange, 
			List<ArchDescriptionDB> archs, IDataSource ds):this()
		{
			ArchDescriptionDB arch = null;
			// Takes the first archive description of type UniArchiveBase whose number is 11.
			foreach (var item in archs)
				if (item.archType == typeof(UniArchiveBase) && item.ArchNum == 11)
				{
					arch = item;
					break;
				}
			if (arch == null)
			{
				MessageBox.Show(this, "There are no any data!", "Warning", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);

				Close();
				return;
			}

			var session = ds.DefaultSession;

			// range starts null and is combined with each record's range through DateRange's +
			// operator. With an empty records list it stays null and the check below closes the
			// form.
			DateRange range = null;
			foreach (var rec in records)
				range += ds.GetDateRange(rec, arch, session);
			
			if (range == null)
			{
				MessageBox.Show(this, "There are no any data!", "Warning", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Close();
				return;
			}
			
			// The editors work in local time. btnOK_Click converts the chosen values back to UTC.
			dateFrom.Properties.MinValue = range.DateMin.ToLocalTime();
			dateFrom.Properties.MaxValue = range.DateMax.ToLocalTime();
			dateTo.Properties.MinValue = dateFrom.Properties.MinValue;
			dateTo.Properties.MaxValue = dateFrom.Properties.MaxValue;
			// With no preselected range, the whole available span is selected.
			if (selRange == null)
			{
				dateFrom.DateTime = dateTo.Properties.MinValue;
				dateTo.DateTime = dateTo.Properties.MaxValue;
			}
			else
			{
				dateFrom.DateTime = selRange.DateMin.ToLocalTime();
				dateTo.DateTime = selRange.DateMax.ToLocalTime();
			}

			LoadFromReg();
			// Channels stay null here; btnOK_Click fills them.
			setting = new Setting(records, ds, null, arch);
		}


		/// <summary>
		/// Clamps the incoming date to the sender's MinValue and MaxValue. It then shows To minus
		/// From, both cut to whole seconds, as "{d}d {h}h {mm}m", with a "-" prefix when negative.
		/// Example: From 10:00:00 and To one day, 2 hours and 5 minutes later gives "1d 2h 05m".
		/// Any exception is swallowed.
		/// </summary>
		private void dateEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
		{
			// Raised before teInterval.Text is written below, so its change handler ignores that
			// write.
			edit = true;
			try
			{
				if (!(e.NewValue is DateTime))
					return;
				DateTime date = (DateTime)e.NewValue;

				DateEdit dt = sender as DateEdit;
				if (dt != null)
				{
					if (date > dt.Properties.MaxValue)
					{
						date = dt.Properties.MaxValue;
						e.NewValue = date;
					}
					else
						if (date < dt.Properties.MinValue)
						{
							date = dt.Properties.MinValue;
							e.NewValue = date;
						}
				}

				TimeSpan span = TimeSpan.MinValue;
				// The new value is not yet stored in the sender, so the changed side uses date and
				// the other side uses the editor's current value.
				if (sender == dateTo)
					span = RoundTime(date) - RoundTime(dateFrom.DateTime);
				else if (sender == dateFrom)
					span = RoundTime(dateTo.DateTime) - RoundTime(date);
				else
					return;
				
				string res = "";
				if (span.Ticks < 0)
				{
					res = "-";
					span = -span;
				}
				res += string.Format("{0}d {1}h {2:00}m" , span.Days, span.Hours, span.Minutes);
				teInterval.Text = res;
			}
			catch
			{ }
			edit = false;
		}

		/// <summary>
		/// Drops the sub-second part and keeps Kind. Example: 12:00:00.750 becomes 12:00:00.
		/// </summary>
		DateTime RoundTime(DateTime time)
		{
			return new DateTime((time.Ticks / TimeSpan.TicksPerSecond) * TimeSpan.TicksPerSecond, time.Kind);
		}

		/// <summary>
		/// Lets the user type a duration, and sets dateTo to dateFrom plus that duration. Text that
		/// does not parse leaves the dates unchanged.
		/// </summary>
		private void teInterval_EditValueChanged(object sender, EventArgs e)
		{
			try
			{
				if (edit)
					return;
				string res = teInterval.Text;
				if (string.IsNullOrEmpty(res))
					return;

				// Turns "1d 2h 05m" into "1.2:05:00", which TimeSpan.TryParse reads as 1 day, 2
				// hours and 5 minutes.
				res =res.Replace("d ", ".").Replace("h ", ":").Replace("m", ":00");

				TimeSpan span;
				if (!TimeSpan.TryParse(res, out span))
					return;

				dateTo.DateTime =  dateFrom.DateTime.Add(span);
			}
			catch
			{}
		}

		/// <summary>
		/// Replaces unfilled mask placeholders '_' with '0' so a partly typed duration still
		/// parses. Validation is never cancelled.
		/// </summary>
		private void teInterval_Validating(object sender, CancelEventArgs e)
		{
			if (!string.IsNullOrEmpty(teInterval.Text))
				teInterval.Text = teInterval.Text.Replace('_', '0');
			e.Cancel = false;
		}

		private void cbInterval_SelectedValueChanged(object sender, EventArgs e)
		{
			Period p = cbInterval.SelectedItem as Period;
			// Min and Max only make sense for intervals above 50, so of the listed values only 20
			// hides these columns.
			bool minmax = p.Value > 50;
			colMin.Visible = minmax;
			colMax.Visible = minmax;
		}

		/// <summary>
		/// Copies the interval and names, and builds the UTC range. From is cut to whole seconds.
		/// To is cut only when it compares below dateTo's MaxValue; otherwise it keeps its exact
		/// value.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			setting.Interval =(cbInterval.SelectedItem as Period).Value;
			setting.Objekt = teObject.Text;
			setting.Record = teRecord.Text;

			DateTime f = RoundTime(dateFrom.DateTime.ToUniversalTime());
			DateTime t = dateTo.DateTime.ToUniversalTime();
			if (t < dateTo.Properties.MaxValue)
				t = RoundTime(t);
			setting.range = new DateRange(f, t);
			setting.range.Sort();

			bool minmax = colMin.Visible && colMax.Visible;

			List<ChanelCalculator> list = new List<ChanelCalculator>();
				AddChannel("U", "V", 0, minmax, list);
				AddChannel("U", "V", 1, minmax, list);
				AddChannel("U", "V", 2, minmax, list);
				AddChannel("U", "V", 3, minmax, list);

				AddChannel("I", "A", 0, minmax, list);
				AddChannel("I", "A", 1, minmax, list);
				AddChannel("I", "A", 2, minmax, list);
				AddChannel("I", "A", 3, minmax, list);
			setting.Chanels = list;

			// Settings persist only when OK is pressed.
			SaveToReg(setting);
		}
		#region REGEDIT
		void LoadFromReg()
		{
			// The defaults apply when no value is stored.
			teObject.Text = RegENVIS.Read(RegKey, "Objekt", "$Object$_Calc");
			teRecord.Text = RegENVIS.Read(RegKey, "Record", "$Record$_Calc");

			// If the stored interval matches no list entry, the selection made in the constructor
			// stays.
			int interv = RegENVIS.Read(RegKey, "Interval", 20);
			foreach (object item in cbInterval.Properties.Items)
				if (item is Period && ((Period)item).Value == interv)
				{
					cbInterval.SelectedItem = item;
					break;
				}

			ValByReg("U");
			ValByReg("I");
			ValByReg("THDU");
			ValByReg("THDI");
			HarmByReg("HarmU");
			HarmByReg("HarmI");
		}
		/// <summary>
		/// Decodes a 12-bit mask, three bits per phase in the order value, min, max. Example: 5
		/// (bits 0 and 2) checks L1 Value and L1 Max. Each parent column then becomes true when all
		/// four phases are set, false when none are, and null (indeterminate) when mixed.
		/// </summary>
		void ValByReg(string val)
		{
			int value = RegENVIS.Read(RegKey, val, 0);
			int bit = 0;

			bool anyValueClear = false;
			bool anyValueSet = false;
			bool anyMinSet = false;
			bool anyMinClear = false;
			bool anyMaxSet = false;
			bool anyMaxClear = false;
			for (int col = 0; col < 4; col++)
			{
				bool b = (value & (1 << bit++)) != 0;
				if (b) anyValueSet = true; else anyValueClear = true;
				SetValue(val, colValue, col, b);

				b = (value & (1 << bit++)) != 0;
				if (b) anyMinSet = true; else anyMinClear = true;
				SetValue(val, colMin, col, b);

				b = (value & (1 << bit++)) != 0;
				if (b) anyMaxSet = true; else anyMaxClear = true;
				SetValue(val, colMax, col, b);
			}

			TreeListNode node = GetNode(treeQuant.Nodes, val);
			if (node != null)
			{
				node.SetValue(colValue, anyValueSet ? (anyValueClear ? null : (object)true) : false);
				node.SetValue(colMin, anyMinSet ? (anyMinClear ? null : (object)true) : false);
				node.SetValue(colMax, anyMaxSet ? (anyMaxClear ? null : (object)true) : false);
			}
		}
		/// <summary>
		/// Also restores the harmonic type (1 means with angles), the range text (default "1-19")
		/// and the odd/even choice (1, the default, means odd and even). Nodes[1] and Nodes[2] are
		/// the hRange and hOdd rows, by AddHarm's order.
		/// </summary>
		void HarmByReg(string val)
		{
			ValByReg(val);
			TreeListNode node = GetNode(treeQuant.Nodes, val);
			if (node != null)
			{
				var tlt = GetNode(node.Nodes, "hType");
				if (tlt != null)
				{
					int res = RegENVIS.Read(RegKey, val + "_hType", 0);
					tlt.SetValue(colValue, res == 1 ? 
						Resources.Translation.HarmonicsWithAngles : 
						Resources.Translation.HarmonicsOnly);
				}
			}
			string res1 = RegENVIS.Read(RegKey, val + "_hOrder", "1-19");
			node.Nodes[1].SetValue(colValue, res1);
			int res2 = RegENVIS.Read(RegKey, val + "_hEven", 1);
			node.Nodes[2].SetValue(colValue, res2 == 1 ?
				Resources.Translation.OddAndEven :
				Resources.Translation.OddOnly);
		}

		/// <summary>
		/// Mirrors LoadFromReg, using the same value names.
		/// </summary>
		void SaveToReg(Setting s)
		{
			RegENVIS.writeInt(RegKey, "Interval", s.Interval);
			RegENVIS.writeString(RegKey, "Objekt", s.Objekt);
			RegENVIS.writeString(RegKey, "Record", s.Record);
			
			ValToReg("U");
			ValToReg("I");
			ValToReg("THDU");
			ValToReg("THDI");

			HarmToReg("HarmU");
			HarmToReg("HarmI");
		}
		/// <summary>
		/// Builds the same layout ValByReg reads: bit 3*phase + 0/1/2 for value/min/max. Example:
		/// only L2 Min checked gives bit 4, so 16 is stored. Indeterminate cells count as
		/// unchecked.
		/// </summary>
		void ValToReg(string val)
		{
			int value = 0;

			int bit = 0;

			for (int col = 0; col < 4; col++)
			{
				if (GetValue(val, colValue, col))
					value |= 1 << bit;
				bit++;
				if (GetValue(val, colMin, col))
					value |= 1 << bit;
				bit++;
				if (GetValue(val, colMax, col))
					value |= 1 << bit;
				bit++;
			}

			RegENVIS.writeInt(RegKey, val, value);
		}
		void HarmToReg(string val)
		{
			ValToReg(val);

			bool onlyHarms = false;
			TreeListNode harmNode = GetNode(treeQuant.Nodes, val);
			if (harmNode != null)
			{
				var onlyHarmsT = GetNode(harmNode.Nodes, "hType");
				if (onlyHarmsT != null)
				{
					object res = onlyHarmsT.GetValue(colValue);
					if (((string)res) == Resources.Translation.HarmonicsWithAngles)
						onlyHarms = true;
				}
			}
			// Writes 1 when the type row shows HarmonicsWithAngles, matching HarmByReg.
			RegENVIS.writeInt(RegKey, val + "_hType", onlyHarms ? 1 : 0);

			GetHarmsB(harmNode);
			string res1 = harmNode.Nodes[1].GetValue(colValue) as string;
			RegENVIS.writeString(RegKey, val + "_hOrder", res1);
			string res2 = harmNode.Nodes[2].GetValue(colValue) as string;
			// 1 stands for OddAndEven, any other text for odd only.
			RegENVIS.writeInt(RegKey, val + "_hEven",
				res2 == Resources.Translation.OddAndEven ? 1 : 0);
		}
		#endregion

		/// <summary>
		/// Gathers the value, THD and harmonic flags for one base quantity and phase, and builds
		/// one ChanelCalculator. The table name is lower-case base, "_", base again, phase number
		/// and "_C". Example: "U" with ph 0 gives "u_u1_C".
		/// </summary>
		void AddChannel(string bName, string unit, int ph, bool mm,
			List<ChanelCalculator> list)
		{
			bool _val = GetValue(bName, colValue, ph);
			bool _min = mm && GetValue(bName, colMin, ph);
			bool _max = mm && GetValue(bName, colMax, ph);

			bool _thd = GetValue("THD" + bName, colValue, ph);
			bool _thdmin = mm && GetValue("THD" + bName, colMin, ph);
			bool _thdmax = mm && GetValue("THD" + bName, colMax, ph);

			bool _harm = GetValue("Harm" + bName, colValue, ph);
			bool _harmmin = GetValue("Harm" + bName, colMin, ph);
			bool _harmmax = GetValue("Harm" + bName, colMax, ph);
			bool _onlyHarms = false;
			TreeListNode harmNode = GetNode(treeQuant.Nodes, "Harm" + bName);
			if (_harm && harmNode != null)
			{
				var onlyHarms = GetNode(harmNode.Nodes, "hType");
				if (onlyHarms != null)
				{
					object res = onlyHarms.GetValue(colValue);
					// _onlyHarms is set when the type row shows HarmonicsWithAngles.
					if (((string)res) == Resources.Translation.HarmonicsWithAngles)
						_onlyHarms = true;
				}
			}

			// The harmonic orders are parsed from the range row whether or not harmonics are
			// checked.
			int[] harms = GetHarms(harmNode);

			string name =bName.ToLower();
			string tb = name + "_" + name + (ph + 1) + "_C";
			ChanelCalculator ch = new ChanelCalculator(tb, bName, ph, unit,
			   _val, _min, _max, _thd, _thdmin, _thdmax,
				_harm, _harmmin, _harmmax, _onlyHarms, harms);
			if (ch.isAny)
				list.Add(ch);
		}

		// HELP
		bool GetValue(string tag, DevExpress.XtraTreeList.Columns.TreeListColumn column, int ph)
		{
			// Finds the top row by tag, then its child tagged "L1" to "L4". It returns the cell
			// only when it holds a bool, so null (indeterminate) cells and unknown tags read as
			// false.
			string pp = "L" + (ph + 1).ToString();
			foreach (TreeListNode item1 in treeQuant.Nodes)
				if ((string)item1.Tag == tag)
				{
					foreach (TreeListNode item in item1.Nodes)
						if ((string)item.Tag == pp)
						{
							object res = item.GetValue(column);
							if (res is bool)
								return (bool)res;
						}
				}
			return false;
		}
		void SetValue(string tag, DevExpress.XtraTreeList.Columns.TreeListColumn column, int ph, bool value)
		{
			// Only cells that already hold a bool are written. The search stops at the first
			// matching phase row.
			string pp = "L" + (ph + 1).ToString();
			foreach (TreeListNode item1 in treeQuant.Nodes)
				if ((string)item1.Tag == tag)
				{
					foreach (TreeListNode item in item1.Nodes)
						if ((string)item.Tag == pp)
						{
							object res = item.GetValue(column);
							if (res is bool)
								item.SetValue(column, value);
							return;
						}
				}
		}
		/// <summary>
		/// Searches only the given level, not descendants, and returns the first match or null.
		/// </summary>
		TreeListNode GetNode(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes, string tag)
		{
			foreach (TreeListNode item in nodes)
				if ((string)item.Tag == tag)
					return item;
			return null;
		}
		#region GUI
		/// <summary>
		/// Guards treeQuant_CellValueChanging against re-entry from its own SetValue calls.
		/// </summary>
		bool GUIchange;
		void rcbRange_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Lets through digits, '-', ',', Backspace and any key pressed while Control is held.
			// Every other key is swallowed.
			char key = e.KeyChar;
			e.Handled = (key < '0' || key > '9') &&
				key != '-' && key != ',' && key != (char)Keys.Back &&
				Control.ModifierKeys != Keys.Control;
		}
		#region treeQuant
		/// <summary>
		/// Leaves the Min and Max cells of the harmonic option rows unpainted. For the HarmU and
		/// HarmI rows it draws a summary in the Value column. Example: type harmonics only, range
		/// "1-19", odd only, with L1 and L3 checked, draws "Harm 1-19", then the translated Odd
		/// word, then " L1 L3".
		/// </summary>
		private void treeQuant_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
		{
			string tag = e.Node.Tag as string;
			if (e.Column == colMin || e.Column == colMax)
			{
				if (tag == "hRange" || tag == "hOdd" || tag == "hType")
				{
					e.Handled = true;
				}
			}
			else if (e.Column == colValue)
			{
				if (tag == "HarmU" || tag == "HarmI")
				{
					DevExpress.XtraTreeList.Nodes.TreeListNodes nodes = e.Node.Nodes;
					string res1 = nodes[0].GetValue(colValue) as string;
					if (res1 == Resources.Translation.HarmonicsAndInterharmonics)
						res1 = "H+iH";
					else if (res1 == Resources.Translation.HarmonicsWithAngles)
						res1 = "H+φH";
					else res1 = "Harm";
					string res2 = nodes[1].GetValue(colValue) as string;
					res1 = res1 + " " + res2;
					string res3 = nodes[2].GetValue(colValue) as string;
					if (res3 == Resources.Translation.OddOnly)
						res1 = res1 + " " + Resources.Translation.Odd;

					string s = "";
					object o = nodes[3].GetValue(colValue);
					if (o is bool && (bool)o && nodes[3].Visible)
						s += " L1";
					o = nodes[4].GetValue(colValue);
					if (o is bool && (bool)o && nodes[4].Visible)
						s += " L2";
					o = nodes[5].GetValue(colValue);
					if (o is bool && (bool)o && nodes[5].Visible)
						s += " L3";
					o = nodes[6].GetValue(colValue);
					if (o is bool && (bool)o && nodes[6].Visible)
						s += " L4";
					res1 = res1 + s;

					e.Graphics.DrawString(res1, e.Appearance.Font, new SolidBrush(e.Appearance.ForeColor),
						e.Bounds.X + 15, e.Bounds.Top+2);
				}
			}
		}
		/// <summary>
		/// Stops editing of the Min and Max cells on the harmonic option rows.
		/// </summary>
		private void treeQuant_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (treeQuant.FocusedColumn == colMin || treeQuant.FocusedColumn == colMax)
			{
				var tln = treeQuant.FocusedNode;
				string tag = tln.Tag as string;
				if (tag == "hRange" || tag == "hOdd" || tag == "hType")
				{
					e.Cancel = true;
				}
			}
		}
		/// <summary>
		/// The option rows store their combo editor in the colMin cell (the third value given in
		/// AddHarm). That editor is used for their Value cell; every other row keeps the rIC1 check
		/// edit.
		/// </summary>
		private void treeQuant_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
		{
			if (e.Column == colValue)
			{
				object res = e.Node.GetValue(colMin);
				if (res is DevExpress.XtraEditors.Repository.RepositoryItem)
				{
					e.RepositoryItem = res as DevExpress.XtraEditors.Repository.RepositoryItem;
				}
			}
		}
		/// <summary>
		/// Spreads checkbox changes through the tree. A top row pushes its new state to its
		/// children. For harmonics this covers only the phase rows, and an empty or None range is
		/// filled with "1-19" when checking. A phase row recomputes its parent: all checked gives
		/// true, none gives false, mixed gives null. Example: only L1 checked gives null.
		/// </summary>
		private void treeQuant_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			if (GUIchange)
				return;
			var col = e.Column;
			var val = e.Value;
			var node = e.Node;
			if (col == colQuantity)
				return;
			// Option rows are skipped; their text values are handled by the combo editors.
			if (node.GetValue(colMin) is DevExpress.XtraEditors.Repository.RepositoryItem)
				return;

			GUIchange = true;

			var pnode = node.ParentNode;

			// Stored now, during Changing, so the sibling scan below already sees the new state.
			node.SetValue(col, val);
			if (pnode == null)
			{
				bool ch = val is bool && (bool)val;
				string tag = node.Tag as string;
				if (tag == "HarmU" || tag == "HarmI")
				{
					if (ch)
					{
						string res = node.Nodes[1].GetValue(colValue) as string;
						if (string.IsNullOrEmpty(res) || res == Resources.Translation.None)
							node.Nodes[1].SetValue(colValue, "1-19");
					}
					node.Nodes[3].SetValue(col, ch);
					node.Nodes[4].SetValue(col, ch);
					node.Nodes[5].SetValue(col, ch);
					node.Nodes[6].SetValue(col, ch);
				}
				else
				{
					foreach (TreeListNode item in node.Nodes)
						item.SetValue(col, ch);
				}
			}
			else
			{
				bool anyChecked = false;
				bool anyUnchecked = false;

				// Option rows under a harmonic parent hold strings, so the bool test leaves them
				// out of the count.
				foreach (TreeListNode item in pnode.Nodes)
				{
					val = item.GetValue(col);
					if (val is bool)
					{
						bool b = (bool)val;
						if (b)
							anyChecked = true;
						else
							anyUnchecked = true;
					}
				}

				pnode.SetValue(col, 
					anyUnchecked ? (anyChecked ? null : (object)false) : (object)anyChecked);
			}
			GUIchange = false;
		}
		private void treeQuant_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
		{
			string tag = e.Node.Tag as string;
			// Re-parses and reformats the range text. Example: "5,1-3,4" with odd only becomes
			// "1-5,4".
			if (tag == "hRange")
			{
				var pnode = e.Node.ParentNode;
				SetHarms(pnode, GetHarms(pnode));
			}
		}

		/// <summary>
		/// Size of the order flag arrays, so indexes 0 to 143. Range ends above that are clamped to
		/// 143, and single orders above it are dropped.
		/// </summary>
		const int MAX_HARMONIC = 144;
		/// <summary>
		/// Returns the indexes of the set flags in ascending order.
		/// </summary>
		int[] GetHarms(TreeListNode node)
		{
			bool[] badd = GetHarmsB(node);
			if (badd == null) return new int[0];
			List<int> harms = new List<int>();
			int l = badd.Length;
			for (int i = 0; i < l; i++)
				if (badd[i])
					harms.Add(i);
			return harms.ToArray();
		}
		/// <summary>
		/// Parses comma-separated tokens. A token "a-b" marks the odd orders in that span, plus the
		/// even ones when OddAndEven is chosen. A single number is marked whatever its parity.
		/// Tokens that fail to convert or index are ignored by the catch. Example: "1-5" marks 1,
		/// 3, 5 with odd only, or 1 to 5 with odd and even.
		/// </summary>
		bool[] GetHarmsB(TreeListNode node)
		{
			int bit = MAX_HARMONIC;
			string s = node.Nodes[1].GetValue(colValue) as string;
			bool bEven = node.Nodes[2].GetValue(colValue) as string == Resources.Translation.OddAndEven;
			string[] r; string[] r1; int i1, i2;
			r = s.Split(',');
			bool[] badd = new bool[bit];
			for (int j = 0; j < r.Length; j++)   
			{
				try
				{
					if (r[j].Contains("-"))
					{
						r1 = r[j].Split('-');
						if (r1.Length == 2)
						{
							i1 = Convert.ToInt16(r1[0]);
							i2 = Convert.ToInt16(r1[1]);
							if (i1 >= bit) i1 = bit - 1;
							if (i2 >= bit) i2 = bit - 1;
							for (int i = i1; i <= i2; i++)
							{
								if (i % 2 != 0)// нечетные?
									badd[i] = true;
								if (bEven)// еще и четные?
								{
									if (i % 2 == 0)
										badd[i] = true;
								}
							}
						}
					}
					else
					{
						int i = Convert.ToInt16(r[j]);
						if (i >= bit) continue; 
						badd[i] = true;
					}
				}
				catch { }
			}
			return badd;
		}

		/// <summary>
		/// Turns the order flags back into range text and stores it in the hRange row. An empty
		/// result becomes Resources.Translation.None.
		/// </summary>
		void SetHarms(TreeListNode node, int[] harms)
		{
			int bit = MAX_HARMONIC;

			bool bEven = node.Nodes[2].GetValue(colValue) as string == Resources.Translation.OddAndEven;

			string res = "";
			int d, e;
			d = e = 0;

			bool[] badd = new bool[bit];
			foreach (int c in harms)
				badd[c] = true;

			// With evens allowed, runs of consecutive orders collapse. Example: {1,2,3,7} gives
			// "1-3,7".
			if (bEven)
			{
				for (int i = 0; i < bit; i++)
				{
					if (badd[i])
					{
						d = e = i;
						for (int i1 = d; i1 < bit; i1++)
						{
							if (!badd[i1])
								break;
							e = i1;
						}
						if (d == e)
							res = res + d.ToString() + ",";
						else
						{
							res += string.Format("{0}-{1},", d, e);
							// Jumps to the end of the run; the loop's increment then moves past
							// it.
							i = e;
						}
					}
				}
				if (!string.IsNullOrEmpty(res))
				{
					if (res.Length > 0)
						res = res.Remove(res.Length - 1, 1);
				}
			}
			else
			{
				for (int i = 0; i < bit; i++)
				{
					if (i % 2 != 0 && badd[i])
					{
						d = e = i;
						for (int i1 = d; i1 < bit; i1++)
						{
							if (i1 % 2 != 0)
							{
								if (!badd[i1])
									break;
								e = i1;
							}
						}
						if (d == e)
							res = res + d.ToString() + ",";
						else
						{
							res += string.Format("{0}-{1},", d, e);
							i = e;
						}
					}
				}
				for (int i = 0; i < bit; i++)
				{
					if (i % 2 == 0 && badd[i] )
						res = res + i.ToString() + ",";
				}

				if (!string.IsNullOrEmpty(res))
				{
					if (res.Length > 0)
						res = res.Remove(res.Length - 1, 1);
				}
			}

			if (string.IsNullOrEmpty(res))
				res = Resources.Translation.None;

			node.Nodes[1].SetValue(colValue, res);
		}

		#endregion

		#region ADD
		/// <summary>
		/// The tags given here are the keys used by GetValue, the registry methods and the draw
		/// handler.
		/// </summary>
		void AddQuantities()
		{
			AddVal("U", "U");
			AddVal("I", "I");
			AddVal("THDU", "THDU");
			AddVal("THDI", "THDI");
			AddHarm(Resources.Translation.HarmonicsU, "HarmU");
			AddHarm(Resources.Translation.HarmonicsI, "HarmI");
		}
		/// <summary>
		/// A parent row and four phase rows, each with three unchecked cells for value, min and
		/// max.
		/// </summary>
		void AddVal(string Name, string tag)
		{
			var tln = treeQuant.AppendNode(new object[] { Name, false, false, false }, null);
			tln.Tag = tag;
			treeQuant.AppendNode(new object[] { "L1", false, false, false }, tln).Tag = "L1";
			treeQuant.AppendNode(new object[] { "L2", false, false, false }, tln).Tag = "L2";
			treeQuant.AppendNode(new object[] { "L3", false, false, false }, tln).Tag = "L3";
			treeQuant.AppendNode(new object[] { "L4", false, false, false }, tln).Tag = "L4";
		}
		/// <summary>
		/// Three option rows come first, each holding its editor in the third cell: type (harmonics
		/// only), range ("1-50") and odd/even (odd only). The phase rows follow. Code elsewhere
		/// relies on this order through Nodes[0] to Nodes[6].
		/// </summary>
		void AddHarm(string Name, string tag)
		{
			TreeListNode tln, botln;
			tln = treeQuant.AppendNode(new object[] { Name, false, false, false }, null);
			tln.Tag = tag;
			botln = treeQuant.AppendNode(new object[] {
				 Resources.Translation.Type, Resources.Translation.HarmonicsOnly, rcbhType }, tln);
			botln.Tag = "hType";
			botln = treeQuant.AppendNode(new object[] {
				Resources.Translation.Range,
				"1-50",   rcbRange }, tln);
			botln.Tag = "hRange";
			botln = treeQuant.AppendNode(new object[] {
				Resources.Translation.OddEven,
				Resources.Translation.OddOnly,  rcbOdd }, tln);
			botln.Tag = "hOdd";

			botln = treeQuant.AppendNode(new object[] { "L1", false, false, false }, tln);
			botln.Tag = "L1";
			botln = treeQuant.AppendNode(new object[] { "L2", false, false, false }, tln);
			botln.Tag = "L2";
			botln = treeQuant.AppendNode(new object[] { "L3", false, false, false }, tln);
			botln.Tag = "L3";
			botln = treeQuant.AppendNode(new object[] { "L4", false, false, false }, tln);
			botln.Tag = "L4";
		}
		#endregion
		#endregion

		#region Срабатывание
		/// <summary>
		/// Wraps one interval value for the combo box.
		/// </summary>
		class Period
		{
			public int Value;
			public Period(int Value)
			{
				this.Value = Value;
			}

			public override string ToString()
			{
				string str = ReportInterval.GetInflectedString(Value);
				// Values 10 to 19 show Period05 and 20 to 29 show Period1. Example: 20 / 10 = 2
				// selects Period1, while 100 / 10 = 10 falls through to the inflected string.
				int tens = Value / 10;

				if (tens == 1)
					return Resources.Translation.Period05;
				else if (tens == 2)
					return Resources.Translation.Period1;
				else
					return str;
			}

			public override bool Equals(object obj)
			{
				return (obj is Period) && ((Period)obj).Value == Value;
			}

			public static Period[] CreateArray(params int[] intervals)
			{
				int count = intervals.Length;
				var periods = new Period[count];
				for (int i = 0; i < count; i++)
					periods[i] = new Period(intervals[i]);
				return periods;
			}
		}
		#endregion

		/// <summary>
		/// Carries the dialog's result to the caller: records, data source, archive, UTC range,
		/// interval, names and channels.
		/// </summary>
		public class Setting
		{
			public List<SmpMeasNameDB> recs;
			public IDataSource ds;
			public DateRange range;
			public int Interval;
			public string Objekt;
			public string Record;

			public List<ChanelCalculator> Chanels;

			public ArchDescriptionDB arch;
			public Setting(List<SmpMeasNameDB> recs, IDataSource ds, 
				List<ChanelCalculator> Chanels, ArchDescriptionDB arch)
			{
				this.recs = recs;
				this.ds = ds;
				this.Chanels = Chanels;
				this.arch = arch;
			}
		}

		#region Designer
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraTreeList.TreeList treeQuant;
		private DevExpress.XtraEditors.LabelControl lblInterval;
		private DevExpress.XtraEditors.LabelControl lblDestination;
		private DevExpress.XtraEditors.LabelControl lblRecord;
		private DevExpress.XtraEditors.LabelControl lblObject;
		private DevExpress.XtraEditors.ComboBoxEdit cbInterval;
		private DevExpress.XtraEditors.TextEdit teRecord;
		private DevExpress.XtraEditors.TextEdit teObject;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colQuantity;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.TextEdit teInterval;
		private DevExpress.XtraEditors.DateEdit dateFrom;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.DateEdit dateTo;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colMin;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colMax;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rcbhType;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rcbOdd;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rcbRange;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rIC1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The Value, Min and Max columns all use the rIC1 check editor. The date bounds set here
		/// are replaced by the data constructor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			btnOK = new DevExpress.XtraEditors.SimpleButton();
			treeQuant = new DevExpress.XtraTreeList.TreeList();
			colQuantity = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			rIC1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			colMin = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			colMax = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			rcbhType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			rcbOdd = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			rcbRange = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			lblInterval = new DevExpress.XtraEditors.LabelControl();
			lblDestination = new DevExpress.XtraEditors.LabelControl();
			lblRecord = new DevExpress.XtraEditors.LabelControl();
			lblObject = new DevExpress.XtraEditors.LabelControl();
			cbInterval = new DevExpress.XtraEditors.ComboBoxEdit();
			teRecord = new DevExpress.XtraEditors.TextEdit();
			teObject = new DevExpress.XtraEditors.TextEdit();
			labelControl2 = new DevExpress.XtraEditors.LabelControl();
			teInterval = new DevExpress.XtraEditors.TextEdit();
			dateFrom = new DevExpress.XtraEditors.DateEdit();
			labelControl4 = new DevExpress.XtraEditors.LabelControl();
			dateTo = new DevExpress.XtraEditors.DateEdit();
			labelControl3 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)treeQuant).BeginInit();
			((System.ComponentModel.ISupportInitialize)rIC1).BeginInit();
			((System.ComponentModel.ISupportInitialize)rcbhType).BeginInit();
			((System.ComponentModel.ISupportInitialize)rcbOdd).BeginInit();
			((System.ComponentModel.ISupportInitialize)rcbRange).BeginInit();
			((System.ComponentModel.ISupportInitialize)cbInterval.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)teRecord.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)teObject.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)teInterval.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dateFrom.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dateFrom.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dateTo.Properties.VistaTimeProperties).BeginInit();
			((System.ComponentModel.ISupportInitialize)dateTo.Properties).BeginInit();
			SuspendLayout();

			btnCancel.AccessibleDescription = null;
			btnCancel.AccessibleName = null;
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.BackgroundImage = null;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Name = "btnCancel";

			btnOK.AccessibleDescription = null;
			btnOK.AccessibleName = null;
			resources.ApplyResources(btnOK, "btnOK");
			btnOK.BackgroundImage = null;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Name = "btnOK";
			btnOK.Click += new EventHandler(btnOK_Click);

			treeQuant.AccessibleDescription = null;
			treeQuant.AccessibleName = null;
			resources.ApplyResources(treeQuant, "treeQuant");
			treeQuant.BackgroundImage = null;
			treeQuant.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
				colQuantity,
				colValue,
				colMin,
				colMax});
			treeQuant.Font = null;
			treeQuant.Name = "treeQuant";
			treeQuant.OptionsSelection.EnableAppearanceFocusedCell = false;
			treeQuant.OptionsSelection.EnableAppearanceFocusedRow = false;
			treeQuant.OptionsView.EnableAppearanceEvenRow = true;
			treeQuant.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				rcbhType,
				rcbOdd,
				rcbRange,
				rIC1});
			treeQuant.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(treeQuant_CustomDrawNodeCell);
			treeQuant.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(treeQuant_CustomNodeCellEdit);
			treeQuant.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(treeQuant_CellValueChanging);
			treeQuant.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(treeQuant_CellValueChanged);
			treeQuant.ShowingEditor += new CancelEventHandler(treeQuant_ShowingEditor);

			resources.ApplyResources(colQuantity, "colQuantity");
			colQuantity.FieldName = "Quantity";
			colQuantity.Name = "colQuantity";
			colQuantity.OptionsColumn.AllowEdit = false;
			colQuantity.OptionsColumn.ReadOnly = true;

			resources.ApplyResources(colValue, "colValue");
			colValue.ColumnEdit = rIC1;
			colValue.FieldName = "Avg";
			colValue.Name = "colValue";
			colValue.OptionsColumn.AllowMove = false;
			colValue.OptionsColumn.AllowMoveToCustomizationForm = false;
			colValue.OptionsColumn.AllowSort = false;
			colValue.OptionsColumn.ShowInCustomizationForm = false;

			rIC1.AccessibleDescription = null;
			rIC1.AccessibleName = null;
			resources.ApplyResources(rIC1, "rIC1");
			rIC1.Name = "rIC1";

			resources.ApplyResources(colMin, "colMin");
			colMin.ColumnEdit = rIC1;
			colMin.FieldName = "Min";
			colMin.Name = "colMin";
			colMin.OptionsColumn.AllowMove = false;
			colMin.OptionsColumn.AllowMoveToCustomizationForm = false;
			colMin.OptionsColumn.AllowSort = false;
			colMin.OptionsColumn.ShowInCustomizationForm = false;

			resources.ApplyResources(colMax, "colMax");
			colMax.ColumnEdit = rIC1;
			colMax.FieldName = "Max";
			colMax.Name = "colMax";
			colMax.OptionsColumn.AllowMove = false;
			colMax.OptionsColumn.AllowMoveToCustomizationForm = false;
			colMax.OptionsColumn.AllowSort = false;
			colMax.OptionsColumn.ShowInCustomizationForm = false;

			rcbhType.AccessibleDescription = null;
			rcbhType.AccessibleName = null;
			resources.ApplyResources(rcbhType, "rcbhType");
			rcbhType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rcbhType.Buttons"))});
			rcbhType.Name = "rcbhType";
			rcbhType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

			rcbOdd.AccessibleDescription = null;
			rcbOdd.AccessibleName = null;
			resources.ApplyResources(rcbOdd, "rcbOdd");
			rcbOdd.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rcbOdd.Buttons"))});
			rcbOdd.Name = "rcbOdd";
			rcbOdd.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;

			rcbRange.AccessibleDescription = null;
			rcbRange.AccessibleName = null;
			rcbRange.AutoComplete = false;
			resources.ApplyResources(rcbRange, "rcbRange");
			rcbRange.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("rcbRange.Buttons"))});
			rcbRange.Items.AddRange(new object[] {
				resources.GetString("rcbRange.Items"),
				resources.GetString("rcbRange.Items1"),
				resources.GetString("rcbRange.Items2"),
				resources.GetString("rcbRange.Items3"),
				resources.GetString("rcbRange.Items4"),
				resources.GetString("rcbRange.Items5"),
				resources.GetString("rcbRange.Items6")});
			rcbRange.Name = "rcbRange";
			rcbRange.KeyPress += new KeyPressEventHandler(rcbRange_KeyPress);

			lblInterval.AccessibleDescription = null;
			lblInterval.AccessibleName = null;
			resources.ApplyResources(lblInterval, "lblInterval");
			lblInterval.Appearance.DisabledImage = null;
			lblInterval.Appearance.Font = (Font)resources.GetObject("lblInterval.Appearance.Font");
			lblInterval.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("lblInterval.Appearance.GradientMode");
			lblInterval.Appearance.HoverImage = null;
			lblInterval.Appearance.Image = null;
			lblInterval.Appearance.PressedImage = null;
			lblInterval.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			lblInterval.Name = "lblInterval";

			lblDestination.AccessibleDescription = null;
			lblDestination.AccessibleName = null;
			resources.ApplyResources(lblDestination, "lblDestination");
			lblDestination.Appearance.DisabledImage = null;
			lblDestination.Appearance.Font = (Font)resources.GetObject("lblDestination.Appearance.Font");
			lblDestination.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("lblDestination.Appearance.GradientMode");
			lblDestination.Appearance.HoverImage = null;
			lblDestination.Appearance.Image = null;
			lblDestination.Appearance.PressedImage = null;
			lblDestination.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			lblDestination.Name = "lblDestination";

			lblRecord.AccessibleDescription = null;
			lblRecord.AccessibleName = null;
			resources.ApplyResources(lblRecord, "lblRecord");
			lblRecord.Appearance.DisabledImage = null;
			lblRecord.Appearance.Font = (Font)resources.GetObject("lblRecord.Appearance.Font");
			lblRecord.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("lblRecord.Appearance.GradientMode");
			lblRecord.Appearance.HoverImage = null;
			lblRecord.Appearance.Image = null;
			lblRecord.Appearance.PressedImage = null;
			lblRecord.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			lblRecord.Name = "lblRecord";

			lblObject.AccessibleDescription = null;
			lblObject.AccessibleName = null;
			resources.ApplyResources(lblObject, "lblObject");
			lblObject.Appearance.DisabledImage = null;
			lblObject.Appearance.Font = (Font)resources.GetObject("lblObject.Appearance.Font");
			lblObject.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("lblObject.Appearance.GradientMode");
			lblObject.Appearance.HoverImage = null;
			lblObject.Appearance.Image = null;
			lblObject.Appearance.PressedImage = null;
			lblObject.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			lblObject.Name = "lblObject";

			resources.ApplyResources(cbInterval, "cbInterval");
			cbInterval.BackgroundImage = null;
			cbInterval.EditValue = null;
			cbInterval.Name = "cbInterval";
			cbInterval.Properties.AccessibleDescription = null;
			cbInterval.Properties.AccessibleName = null;
			cbInterval.Properties.AutoHeight = (bool)resources.GetObject("cbInterval.Properties.AutoHeight");
			cbInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cbInterval.Properties.Buttons"))});
			cbInterval.Properties.NullValuePrompt = resources.GetString("cbInterval.Properties.NullValuePrompt");
			cbInterval.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("cbInterval.Properties.NullValuePromptShowForEmptyValue");
			cbInterval.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cbInterval.SelectedValueChanged += new EventHandler(cbInterval_SelectedValueChanged);

			resources.ApplyResources(teRecord, "teRecord");
			teRecord.BackgroundImage = null;
			teRecord.Name = "teRecord";
			teRecord.Properties.AccessibleDescription = null;
			teRecord.Properties.AccessibleName = null;
			teRecord.Properties.AutoHeight = (bool)resources.GetObject("teRecord.Properties.AutoHeight");
			teRecord.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("teRecord.Properties.Mask.AutoComplete");
			teRecord.Properties.Mask.BeepOnError = (bool)resources.GetObject("teRecord.Properties.Mask.BeepOnError");
			teRecord.Properties.Mask.EditMask = resources.GetString("teRecord.Properties.Mask.EditMask");
			teRecord.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("teRecord.Properties.Mask.IgnoreMaskBlank");
			teRecord.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("teRecord.Properties.Mask.MaskType");
			teRecord.Properties.Mask.PlaceHolder = (char)resources.GetObject("teRecord.Properties.Mask.PlaceHolder");
			teRecord.Properties.Mask.SaveLiteral = (bool)resources.GetObject("teRecord.Properties.Mask.SaveLiteral");
			teRecord.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("teRecord.Properties.Mask.ShowPlaceHolders");
			teRecord.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("teRecord.Properties.Mask.UseMaskAsDisplayFormat");
			teRecord.Properties.NullValuePrompt = resources.GetString("teRecord.Properties.NullValuePrompt");
			teRecord.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("teRecord.Properties.NullValuePromptShowForEmptyValue");

			resources.ApplyResources(teObject, "teObject");
			teObject.BackgroundImage = null;
			teObject.Name = "teObject";
			teObject.Properties.AccessibleDescription = null;
			teObject.Properties.AccessibleName = null;
			teObject.Properties.AutoHeight = (bool)resources.GetObject("teObject.Properties.AutoHeight");
			teObject.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("teObject.Properties.Mask.AutoComplete");
			teObject.Properties.Mask.BeepOnError = (bool)resources.GetObject("teObject.Properties.Mask.BeepOnError");
			teObject.Properties.Mask.EditMask = resources.GetString("teObject.Properties.Mask.EditMask");
			teObject.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("teObject.Properties.Mask.IgnoreMaskBlank");
			teObject.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("teObject.Properties.Mask.MaskType");
			teObject.Properties.Mask.PlaceHolder = (char)resources.GetObject("teObject.Properties.Mask.PlaceHolder");
			teObject.Properties.Mask.SaveLiteral = (bool)resources.GetObject("teObject.Properties.Mask.SaveLiteral");
			teObject.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("teObject.Properties.Mask.ShowPlaceHolders");
			teObject.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("teObject.Properties.Mask.UseMaskAsDisplayFormat");
			teObject.Properties.NullValuePrompt = resources.GetString("teObject.Properties.NullValuePrompt");
			teObject.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("teObject.Properties.NullValuePromptShowForEmptyValue");

			labelControl2.AccessibleDescription = null;
			labelControl2.AccessibleName = null;
			resources.ApplyResources(labelControl2, "labelControl2");
			labelControl2.Appearance.DisabledImage = null;
			labelControl2.Appearance.Font = (Font)resources.GetObject("labelControl2.Appearance.Font");
			labelControl2.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("labelControl2.Appearance.GradientMode");
			labelControl2.Appearance.HoverImage = null;
			labelControl2.Appearance.Image = null;
			labelControl2.Appearance.PressedImage = null;
			labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			labelControl2.Name = "labelControl2";

			resources.ApplyResources(teInterval, "teInterval");
			teInterval.BackgroundImage = null;
			teInterval.Name = "teInterval";
			teInterval.Properties.AccessibleDescription = null;
			teInterval.Properties.AccessibleName = null;
			teInterval.Properties.AutoHeight = (bool)resources.GetObject("teInterval.Properties.AutoHeight");
			teInterval.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("teInterval.Properties.Mask.AutoComplete");
			teInterval.Properties.Mask.BeepOnError = (bool)resources.GetObject("teInterval.Properties.Mask.BeepOnError");
			teInterval.Properties.Mask.EditMask = resources.GetString("teInterval.Properties.Mask.EditMask");
			teInterval.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("teInterval.Properties.Mask.IgnoreMaskBlank");
			teInterval.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("teInterval.Properties.Mask.MaskType");
			teInterval.Properties.Mask.PlaceHolder = (char)resources.GetObject("teInterval.Properties.Mask.PlaceHolder");
			teInterval.Properties.Mask.SaveLiteral = (bool)resources.GetObject("teInterval.Properties.Mask.SaveLiteral");
			teInterval.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("teInterval.Properties.Mask.ShowPlaceHolders");
			teInterval.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("teInterval.Properties.Mask.UseMaskAsDisplayFormat");
			teInterval.Properties.NullValuePrompt = resources.GetString("teInterval.Properties.NullValuePrompt");
			teInterval.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("teInterval.Properties.NullValuePromptShowForEmptyValue");
			teInterval.Validating += new CancelEventHandler(teInterval_Validating);
			teInterval.EditValueChanged += new EventHandler(teInterval_EditValueChanged);

			resources.ApplyResources(dateFrom, "dateFrom");
			dateFrom.BackgroundImage = null;
			dateFrom.EditValue = null;
			dateFrom.Name = "dateFrom";
			dateFrom.Properties.AccessibleDescription = null;
			dateFrom.Properties.AccessibleName = null;
			dateFrom.Properties.AutoHeight = (bool)resources.GetObject("dateFrom.Properties.AutoHeight");
			dateFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dateFrom.Properties.Buttons"))});
			dateFrom.Properties.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			dateFrom.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateFrom.Properties.EditFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			dateFrom.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateFrom.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			dateFrom.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("dateFrom.Properties.Mask.AutoComplete");
			dateFrom.Properties.Mask.BeepOnError = (bool)resources.GetObject("dateFrom.Properties.Mask.BeepOnError");
			dateFrom.Properties.Mask.EditMask = resources.GetString("dateFrom.Properties.Mask.EditMask");
			dateFrom.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("dateFrom.Properties.Mask.IgnoreMaskBlank");
			dateFrom.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("dateFrom.Properties.Mask.MaskType");
			dateFrom.Properties.Mask.PlaceHolder = (char)resources.GetObject("dateFrom.Properties.Mask.PlaceHolder");
			dateFrom.Properties.Mask.SaveLiteral = (bool)resources.GetObject("dateFrom.Properties.Mask.SaveLiteral");
			dateFrom.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("dateFrom.Properties.Mask.ShowPlaceHolders");
			dateFrom.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("dateFrom.Properties.Mask.UseMaskAsDisplayFormat");
			dateFrom.Properties.MaxValue = new DateTime(2100, 1, 1, 0, 0, 0, 0);
			dateFrom.Properties.MinValue = new DateTime(1999, 12, 31, 0, 0, 0, 0);
			dateFrom.Properties.NullValuePrompt = resources.GetString("dateFrom.Properties.NullValuePrompt");
			dateFrom.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("dateFrom.Properties.NullValuePromptShowForEmptyValue");
			dateFrom.Properties.VistaTimeProperties.AccessibleDescription = null;
			dateFrom.Properties.VistaTimeProperties.AccessibleName = null;
			dateFrom.Properties.VistaTimeProperties.AutoHeight = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.AutoHeight");
			dateFrom.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dateFrom.Properties.VistaTimeProperties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.AutoComplete");
			dateFrom.Properties.VistaTimeProperties.Mask.BeepOnError = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.BeepOnError");
			dateFrom.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dateFrom.Properties.VistaTimeProperties.Mask.EditMask");
			dateFrom.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank");
			dateFrom.Properties.VistaTimeProperties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.MaskType");
			dateFrom.Properties.VistaTimeProperties.Mask.PlaceHolder = (char)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.PlaceHolder");
			dateFrom.Properties.VistaTimeProperties.Mask.SaveLiteral = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.SaveLiteral");
			dateFrom.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.ShowPlaceHolders");
			dateFrom.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat");
			dateFrom.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dateFrom.Properties.VistaTimeProperties.NullValuePrompt");
			dateFrom.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("dateFrom.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue");
			dateFrom.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(dateEdit_EditValueChanging);

			labelControl4.AccessibleDescription = null;
			labelControl4.AccessibleName = null;
			resources.ApplyResources(labelControl4, "labelControl4");
			labelControl4.Appearance.DisabledImage = null;
			labelControl4.Appearance.Font = (Font)resources.GetObject("labelControl4.Appearance.Font");
			labelControl4.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("labelControl4.Appearance.GradientMode");
			labelControl4.Appearance.HoverImage = null;
			labelControl4.Appearance.Image = null;
			labelControl4.Appearance.PressedImage = null;
			labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			labelControl4.Name = "labelControl4";

			resources.ApplyResources(dateTo, "dateTo");
			dateTo.BackgroundImage = null;
			dateTo.EditValue = null;
			dateTo.Name = "dateTo";
			dateTo.Properties.AccessibleDescription = null;
			dateTo.Properties.AccessibleName = null;
			dateTo.Properties.AutoHeight = (bool)resources.GetObject("dateTo.Properties.AutoHeight");
			dateTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("dateTo.Properties.Buttons"))});
			dateTo.Properties.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			dateTo.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateTo.Properties.EditFormat.FormatString = "dd.MM.yyyy HH:mm:ss";
			dateTo.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateTo.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			dateTo.Properties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("dateTo.Properties.Mask.AutoComplete");
			dateTo.Properties.Mask.BeepOnError = (bool)resources.GetObject("dateTo.Properties.Mask.BeepOnError");
			dateTo.Properties.Mask.EditMask = resources.GetString("dateTo.Properties.Mask.EditMask");
			dateTo.Properties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("dateTo.Properties.Mask.IgnoreMaskBlank");
			dateTo.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("dateTo.Properties.Mask.MaskType");
			dateTo.Properties.Mask.PlaceHolder = (char)resources.GetObject("dateTo.Properties.Mask.PlaceHolder");
			dateTo.Properties.Mask.SaveLiteral = (bool)resources.GetObject("dateTo.Properties.Mask.SaveLiteral");
			dateTo.Properties.Mask.ShowPlaceHolders = (bool)resources.GetObject("dateTo.Properties.Mask.ShowPlaceHolders");
			dateTo.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("dateTo.Properties.Mask.UseMaskAsDisplayFormat");
			dateTo.Properties.MaxValue = new DateTime(2100, 1, 1, 0, 0, 0, 0);
			dateTo.Properties.MinValue = new DateTime(1999, 12, 31, 0, 0, 0, 0);
			dateTo.Properties.NullValuePrompt = resources.GetString("dateTo.Properties.NullValuePrompt");
			dateTo.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("dateTo.Properties.NullValuePromptShowForEmptyValue");
			dateTo.Properties.VistaTimeProperties.AccessibleDescription = null;
			dateTo.Properties.VistaTimeProperties.AccessibleName = null;
			dateTo.Properties.VistaTimeProperties.AutoHeight = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.AutoHeight");
			dateTo.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dateTo.Properties.VistaTimeProperties.Mask.AutoComplete = (DevExpress.XtraEditors.Mask.AutoCompleteType)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.AutoComplete");
			dateTo.Properties.VistaTimeProperties.Mask.BeepOnError = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.BeepOnError");
			dateTo.Properties.VistaTimeProperties.Mask.EditMask = resources.GetString("dateTo.Properties.VistaTimeProperties.Mask.EditMask");
			dateTo.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank");
			dateTo.Properties.VistaTimeProperties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.MaskType");
			dateTo.Properties.VistaTimeProperties.Mask.PlaceHolder = (char)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.PlaceHolder");
			dateTo.Properties.VistaTimeProperties.Mask.SaveLiteral = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.SaveLiteral");
			dateTo.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.ShowPlaceHolders");
			dateTo.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.Mask.UseMaskAsDisplayFormat");
			dateTo.Properties.VistaTimeProperties.NullValuePrompt = resources.GetString("dateTo.Properties.VistaTimeProperties.NullValuePrompt");
			dateTo.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("dateTo.Properties.VistaTimeProperties.NullValuePromptShowForEmptyValue");
			dateTo.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(dateEdit_EditValueChanging);

			labelControl3.AccessibleDescription = null;
			labelControl3.AccessibleName = null;
			resources.ApplyResources(labelControl3, "labelControl3");
			labelControl3.Appearance.DisabledImage = null;
			labelControl3.Appearance.Font = (Font)resources.GetObject("labelControl3.Appearance.Font");
			labelControl3.Appearance.GradientMode = (System.Drawing.Drawing2D.LinearGradientMode)resources.GetObject("labelControl3.Appearance.GradientMode");
			labelControl3.Appearance.HoverImage = null;
			labelControl3.Appearance.Image = null;
			labelControl3.Appearance.PressedImage = null;
			labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			labelControl3.Name = "labelControl3";

			AcceptButton = btnOK;
			AccessibleDescription = null;
			AccessibleName = null;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			Controls.Add(labelControl2);
			Controls.Add(teInterval);
			Controls.Add(dateFrom);
			Controls.Add(labelControl4);
			Controls.Add(dateTo);
			Controls.Add(labelControl3);
			Controls.Add(teObject);
			Controls.Add(teRecord);
			Controls.Add(cbInterval);
			Controls.Add(lblObject);
			Controls.Add(lblRecord);
			Controls.Add(lblDestination);
			Controls.Add(lblInterval);
			Controls.Add(treeQuant);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			Name = "SettingForm";
			((System.ComponentModel.ISupportInitialize)treeQuant).EndInit();
			((System.ComponentModel.ISupportInitialize)rIC1).EndInit();
			((System.ComponentModel.ISupportInitialize)rcbhType).EndInit();
			((System.ComponentModel.ISupportInitialize)rcbOdd).EndInit();
			((System.ComponentModel.ISupportInitialize)rcbRange).EndInit();
			((System.ComponentModel.ISupportInitialize)cbInterval.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)teRecord.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)teObject.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)teInterval.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)dateFrom.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)dateFrom.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)dateTo.Properties.VistaTimeProperties).EndInit();
			((System.ComponentModel.ISupportInitialize)dateTo.Properties).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
