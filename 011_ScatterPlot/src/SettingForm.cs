/*
 * Dialog in which the user builds a list of scatter plots, each an X and Y quantity, a Z choice
 * and a color range. The constructor fills the three axis lists from one set of archive
 * quantities, then restores colors and earlier plots from the registry. Every addition passes
 * through Add, which checks archives and duplicates. On OK the list is copied to Scatters and
 * written back as ' x '-joined strings that LoadPlots parses on the next open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ENVIS.Model;
using KMB.Lib;
using KMB.Types;
using log4net;
using DevExpress.XtraEditors;
using DevExpress.Utils;
namespace ScatterPlot
{
	public partial class SettingForm:XtraForm
	{
		protected static readonly ILog log=LogManager.GetLogger(typeof(SettingForm));

		/// <summary>
		/// Set only by btnOK_Click; otherwise it stays null.
		/// </summary>
		public List<ScatterArch> Scatters;

		public SettingForm()
		{
			InitializeComponent();
		}
		public SettingForm(List<ArchProp> Props)
		{
			InitializeComponent();
			// With no quantities the lists stay empty and no selection, colors or saved plots are
			// loaded.
			if (Props==null||Props.Count<=0) return;
			ArchProp[] a=Props.ToArray();
			lbX.Items.AddRange(a);
			lbY.Items.AddRange(a);

			// The fixed Z modes come first, so index 0 is Konstanta; lbZ_SelectedIndexChanged
			// relies on that.
			lbZ.Items.Add(ZAxType.Konstanta);
			lbZ.Items.Add(ZAxType.Time);
			lbZ.Items.Add(ZAxType.TimeOfDay);
			lbZ.Items.Add(ZAxType.TimeOfWeek);

			lbZ.Items.AddRange(a);
			lbX.SelectedIndex=0;
			lbY.SelectedIndex=0;
			lbZ.SelectedIndex=0;
			// Colors are set before LoadPlots because saved entries without color parts fall back
			// to these editor colors.
			ceFrom.Color=LoadColorFromReg("FromColor",Color.Blue);
			ceTo.Color=LoadColorFromReg("ToColor",Color.Red);
			LoadPlots();
		}
		/// <summary>Loads saved Plots</summary>
		public void LoadPlots()
		{
			try
			{
				// Entries are compared by their ToStringUni forms, the same forms btnOK_Click
				// writes, not by display names.
				string[] sa=RegENVIS.Read("ScatterPlot","Plots",(string[])null);
				if (sa==null||sa.Length==0) return;

				string[] sx=GetItemsStrUni(lbX);
				string[] sy=GetItemsStrUni(lbY);
				string[] sz=GetItemsStrUni(lbZ);
				Array.ForEach(sa,
					s =>
						{
							// For example, five parts 'A', 'B', 'Time', 'Blue', 'Red' give X, Y
							// and a Z mode. Entries with fewer than three parts, or with names no
							// longer in the lists, are skipped.
							string[] v=s.Split(new[] { " x " },StringSplitOptions.None);
							if (v.Length<3) return;
							int x=Array.IndexOf(sx,v[0]); if (x<0) return;
							int y=Array.IndexOf(sy,v[1]); if (y<0) return;
							int z=Array.IndexOf(sz,v[2]); if (z<0) return;
							Color from=v.Length>3?ColorFromString(v[3],ceFrom.Color):ceFrom.Color;
							Color to=v.Length>4?ColorFromString(v[4],ceTo.Color):ceTo.Color;
							// ShowHint false keeps invalid or duplicate saved entries silent.
							Add(lbX.Items[x],lbY.Items[y],lbZ.Items[z],from,to,false);
						}
				);
			}
			catch (Exception ex)
			{
				// An exception stops loading the remaining entries, but plots already added stay.
				log.Error("Can't load Plots",ex);
			}
		}
		/// <summary>Get a strings in unicode</summary>
		/// <param name="list"></param>
		/// <returns></returns>
		private string[] GetItemsStrUni(ListBoxControl list)
		{
			// The array is parallel to list.Items, so an index found in it indexes the list
			// directly. Items of any other type leave a null slot.
			int lc=list.Items.Count;
			string[] s=new string[lc];
			for (int i=0;i<lc;i++)
			{
				object o=list.Items[i];
				if (o is ZAxType) s[i]=((ZAxType) o).zax.ToString(); else
				if (o is ArchProp) s[i]=((ArchProp) o).ToStringUni();
			}
			return s;
		}

		/// <summary>
		/// Invariant strings keep stored colors independent of the current culture.
		/// </summary>
		ColorConverter cc=new ColorConverter();
		private void SaveColorToReg(string name,Color c)
		{
			RegENVIS.writeString("ScatterPlot",name,cc.ConvertToInvariantString(c));
		}
		private Color LoadColorFromReg(string name,Color defColor)
		{
			try
			{
				// The default is passed in its stored form, so a missing value still parses to
				// defColor, and any parse error also returns defColor.
				string s=RegENVIS.Read("ScatterPlot",name,cc.ConvertToInvariantString(defColor));
				return (Color) cc.ConvertFromInvariantString(s);
			}
			catch (Exception) {}
			return defColor;
		}
		private Color ColorFromString(string Val,Color defColor)
		{
			try
			{
				return (Color) cc.ConvertFromInvariantString(Val);
			}
			catch (Exception) {}
			return defColor;
		}

		private void SettingForm_Resize(object sender,EventArgs e)
		{
			// The plot list takes half of w and X, Y and Z a sixth each; +5, +3 and +1 spread the
			// rounding. For example, w=602 gives 301, 101, 100 and 100.
			int w=ClientSize.Width-24-btnMove.Width-24; // full width
			lbScatterPlots.Width=w/2;
			lbX.Width=(w+5)/6;
			lbY.Width=(w+3)/6;
			lbZ.Width=(w+1)/6;

			// Columns are chained left to right with 6-pixel gaps, so widths must be set first.
			lbY.Left=lbX.Right+6;
			lbZ.Left=lbY.Right+6;
			btnMove.Left=lbZ.Right+6;
			lbScatterPlots.Left=btnMove.Right+6;

			lcYax.Left=lbY.Left;
			lcZax.Left=lbZ.Left;
			lcScatterGraphs.Left=lbScatterPlots.Left;

			btnClear.Left=lbScatterPlots.Left;

			lcFrom.Left=lbY.Left;
			ceFrom.Left=lbY.Left;
			lcTo.Left=lbZ.Left;
			ceTo.Left=lbZ.Left;
			ceFrom.Width=lbY.Width;
			ceTo.Width=lbZ.Width;
			btnCombine.Left=btnClear.Right+6;

			btnMove.Top=(lbX.Height-btnMove.Height)/2+lbX.Top;
		}
		private void btnMove_Click(object sender,EventArgs e)
		{
			Add(lbX.SelectedItem,lbY.SelectedItem,lbZ.SelectedItem,ceFrom.Color,ceTo.Color,true);
		}
		/// <summary>
		/// X and Y must be different quantities of the same archive, and a Z quantity of that archive
		/// too. ShowHint is false for loading and Combine, so bulk adds stay silent.
		/// </summary>
		private void Add(object X,object Y,object Z,Color From,Color To,bool ShowHint)
		{
			ArchProp px=X as ArchProp;
			ArchProp py=Y as ArchProp;
			// A quantity Z must share X's archive, while a ZAxType Z skips that check.
			if (px==null||py==null||px.arch!=py.arch||Z is ArchProp&&((ArchProp) Z).arch!=px.arch) return;
			// Reference comparison: lbX and lbY hold the same instances, so choosing the same row
			// in both is rejected.
			if (px==py)
			{
				if (ShowHint) ttc.ShowHint(Resources.Translation.QuantitiesXAndYMustBeDifferent);
				return;
			}
			ScatterArch sa=new ScatterArch(px,py,Z,From,To);
			// Contains uses ScatterArch.Equals, which ignores colors, so re-adding a plot with new
			// colors counts as a duplicate.
			if (lbScatterPlots.Items.Contains(sa))
			{ 
				if (ShowHint) ttc.ShowHint(Resources.Translation.SameScatterPlotAlreadyExists);
			}
			else lbScatterPlots.Items.Add(sa);
			// OK is enabled only while at least one plot is listed, and every path that changes
			// the list recomputes this.
			btnOK.Enabled=lbScatterPlots.ItemCount>0;
		}
		private void btnClear_Click(object sender,EventArgs e)
		{
			lbScatterPlots.Items.Clear();
			btnOK.Enabled=lbScatterPlots.ItemCount>0;
		}
		private void lbScatterPlots_KeyDown(object sender,KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Delete&&lbScatterPlots.SelectedIndex>=0)
			{
				lbScatterPlots.Items.RemoveAt(lbScatterPlots.SelectedIndex);
				btnOK.Enabled=lbScatterPlots.ItemCount>0;
			}
		}
		private void btnOK_Click(object sender,EventArgs e)
		{
			Scatters=new List<ScatterArch>();
			foreach (object o in lbScatterPlots.Items)
			{
				if (o is ScatterArch) Scatters.Add(o as ScatterArch);
			}
			SaveColorToReg("FromColor",ceFrom.Color);
			SaveColorToReg("ToColor",ceTo.Color);


			// save the scatter plots
			int num=lbScatterPlots.Items.Count;
			// The stored list replaces the previous one, so cleared or deleted plots are gone on
			// the next load.
			string[] strs=new string[num];
			for (int i=0;i<num;i++)
			{
				ScatterArch p=lbScatterPlots.Items[i] as ScatterArch;
				if (p!=null) strs[i]=p.ToStringUni();
			}
			RegENVIS.writeStringArray("ScatterPlot","Plots",strs);
		}

		private void lbZ_SelectedIndexChanged(object sender,EventArgs e)
		{
			// Index 0 is Konstanta, which is drawn with the From color only.
			ceTo.Enabled=lbZ.SelectedIndex != 0;
		}

		private void lbScatterPlots_DrawItem(object sender,ListBoxDrawItemEventArgs e)
		{
			e.Appearance.DrawBackground(e.Cache,e.Bounds);
			ScatterArch a=e.Item as ScatterArch;
			if (a==null) return;
			Rectangle r=e.Bounds;
			// Reference comparison works because every ZAxType this form passes in is one of the
			// static instances placed in lbZ.
			if (a.Type==ZAxType.Konstanta)
				e.Graphics.FillRectangle(new SolidBrush(a.From),new Rectangle(r.Right-21,r.Top+1,20,r.Height-2));
			else
			{
				// Other modes draw From and To as two 10-pixel swatches instead of one 20-pixel
				// swatch.
				e.Graphics.FillRectangle(new SolidBrush(a.From),new Rectangle(r.Right-22,r.Top+1,10,r.Height-2));
				e.Graphics.FillRectangle(new SolidBrush(a.To),new Rectangle(r.Right-11,r.Top+1,10,r.Height-2));
			}
			e.Appearance.DrawString(e.Cache,e.Item.ToString(),new Rectangle(r.Left+3,r.Top,r.Width-3,r.Height));
			// Marks the item as handled so the list does not draw it again itself.
			e.Handled=true;
		}

		private void btnCombine_Click(object sender,EventArgs e)
		{
			Color From=ceFrom.Color;
			Color To=ceTo.Color;
			// Add drops mismatched archives, equal X and Y, and duplicates. For example, 3
			// quantities of one archive give 6 ordered pairs times 7 Z choices, which is 42 plots.
			lbScatterPlots.BeginUpdate();
			foreach (object xo in lbX.Items)
			{
				foreach (object yo in lbY.Items)
				{
					foreach (object za in lbZ.Items)
					{
						Add(xo,yo,za,From,To,false);
					}
				}
			}
			lbScatterPlots.EndUpdate();
		}
	}
	/// <summary>Each ArchProp represents one Quantity from one Measurement from one archive</summary>
	public class ArchProp
	{
		public ArchDescriptionDB arch;
		public PropertyDescEx prop;
		public bool Temp;
		public bool SimonPQ;
		public ArchProp(PropertyDescEx prop,ArchDescriptionDB arch,bool Temp,bool SimonPQ)
		{
			this.arch=arch;
			this.prop=prop;
			this.Temp=Temp;
			this.SimonPQ=SimonPQ;
		}
		public override string ToString()
		{
			// Display name; ToStringUni gives the stored form used for matching.
			return prop!=null?prop.GetUserName(Temp,SimonPQ):"---";
		}
		/// <summary>Returns unicode names</summary>
		/// <returns></returns>
		public string ToStringUni()
		{
			return prop!=null?prop.ToString():"---";
		}
	}
	public class ScatterArch
	{
		public static ColorConverter cc=new ColorConverter();
		public ArchProp X;
		public ArchProp Y;
		public ArchProp Z;
		public ZAxType Type;
		public Color From;
		public Color To;
		public ScatterArch(ArchProp X,ArchProp Y,object Z,Color From,Color To)
		{
			this.X=X;
			this.Y=Y;
			// Exactly one of Type and Z is set; any other Z leaves both null.
			if (Z is ZAxType) Type=Z as ZAxType;
			else if (Z is ArchProp) this.Z=Z as ArchProp;
			this.From=From;
			this.To=To;
		}

		public override string ToString()
		{
			string s=X.ToString()+" x "+Y.ToString();

			if (Z==null)
			{
				// A constant Z adds nothing to the displayed name.
				if (Type!=null&&Type!=ZAxType.Konstanta) s+=" x "+Type.ToString();
			}
			else
			{
				s+=" x "+Z.ToString();
			}
			return s;
		}
		public string ToStringUni()
		{
			string s=X.ToStringUni()+" x "+Y.ToStringUni();

			if (Z==null)
			{
				if (Type!=null) s+=" x "+Type.zax;
			}
			else
			{
				s+=" x "+Z.ToStringUni();
			}
			// Both colors are always appended, so an entry with a Z has the five parts LoadPlots
			// reads.
			return s+" x "+cc.ConvertToInvariantString(From)+" x "+cc.ConvertToInvariantString(To);
		}
		public override bool Equals(object obj)
		{
			ScatterArch oth=obj as ScatterArch;
			// Compares references of the axes and Z mode only; colors are ignored.
			return (oth.X==X)&&(oth.Y==Y)&&(oth.Z==Z)&&(oth.Type==Type);
		}
	}
	/// <summary>Type of Z axis</summary>
	public class ZAxType
	{
		/// <summary>
		/// These shared instances are compared by reference elsewhere, so they are the values to
		/// use.
		/// </summary>
		public static readonly ZAxType Konstanta=new ZAxType(ZAxTypeEnum.Konstanta);
		public static readonly ZAxType Time=new ZAxType(ZAxTypeEnum.Time);
		public static readonly ZAxType TimeOfDay=new ZAxType(ZAxTypeEnum.TimeOfDay);
		public static readonly ZAxType TimeOfWeek=new ZAxType(ZAxTypeEnum.TimeOfWeek);

		public ZAxTypeEnum zax;
		public ZAxType(ZAxTypeEnum zax)
		{
			this.zax=zax;
		}
		public override string ToString()
		{
			switch (zax)
			{
				case ZAxTypeEnum.Konstanta:
					return Resources.Translation.Constant;
				case ZAxTypeEnum.Time:
					return Resources.Translation.Time;
				case ZAxTypeEnum.TimeOfDay:
					return Resources.Translation.TimeOfDay;
				case ZAxTypeEnum.TimeOfWeek:
					return Resources.Translation.TimeOfWeek;
				default:
					return "";
			}
		}
	}
}
