// Stand-in for the host's list of plug-ins, its own graph plug-in, and the row properties that the reports
// hand to graph plug-ins: by name, and computed as a share of a limit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraCharts;
using ENVIS.Model;
using KMB.Types;

namespace ENVIS.Facade
{
	/// <summary>A plug-in class: its names, attributes and a new instance.</summary>
	public class PluginInfo
	{
		public readonly Type Type;

		public PluginInfo(Type type) { Type = type; }

		/// <summary>The English name of its PluginDesc, else the class name.</summary>
		public string Name
		{
			get
			{
				PluginDescAttribute d = GetAtributes<PluginDescAttribute>().FirstOrDefault(a => a.Language == "en");
				return d == null ? Type.Name : d.Name;
			}
		}

		/// <summary>The name in the user's language: the host here speaks English.</summary>
		public string NameLocalized { get { return Name; } }

		public List<T> GetAtributes<T>() where T : Attribute { return Type.GetCustomAttributes(typeof(T), false).Cast<T>().ToList(); }

		public object Create() { return Activator.CreateInstance(Type); }
	}

	public static class PluginCollection
	{
		/// <summary>The host's plug-ins of the contract, in a new list: the example host loads none but the one it runs.</summary>
		public static List<PluginInfo> GetPlugins<T>() { return new List<PluginInfo>(); }
	}

	/// <summary>The host's own graph: a chart an archive, a series of points (row time, value) a property.</summary>
	[PluginDesc("Graph", "Graph of the quantities over time")]
	public class GrafPlugin : IValueListFunction
	{
		public List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DockManager DM, IOperationManager opManager, IDisposable session, bool showMesages)
		{
			List<Control> charts = new List<Control>();
			foreach (ArchProps ap in ArchProps) {
				ChartControl chart = new ChartControl();
				using (RowCollection rows = ds.GetRows(record, ap.arch, range, session)) {
					foreach (PropertyDescEx p in ap.Props) {
						PropertyDescExPerc perc = p as PropertyDescExPerc;
						Series s = new Series(perc == null ? p.Name : p.Name + " [" + perc.Unit + "]", ViewType.Point);
						foreach (KMB.Structures.KmbStructure row in rows)
							s.Points.Add(new SeriesPoint(QUADETOR.IO.DataFile.TimeOf(row), Convert.ToDouble(p.GetValue(row))));
						chart.Series.Add(s);
					}
				}
				charts.Add(chart);
			}
			return charts;
		}
	}

	public partial class UniDataStore
	{
		/// <summary>The row types of the record's archive of that number.</summary>
		public Type[] GetTypes(SmpMeasNameDB record, byte archive, DateRange range)
		{
			return file.Archives(record).Where(a => a.Number == archive).Select(a => a.RowType).Distinct().ToArray();
		}

		/// <summary>The property of that name of the first of the types that has one; null when none has.</summary>
		public PropertyDescEx GetProperty(string name, Type[] types)
		{
			return types.Select(t => PropertyDescEx.GetByName2(name, t)).FirstOrDefault(p => p != null);
		}

		/// <summary>
		/// names[0] in % of the limit, the limit a fraction of names[1] (the value / the reference / limit x 100),
		/// in the given unit; null when the types lack either property.
		/// </summary>
		public PropertyDescEx GetPropertyPerc(Type[] types, string unit, float limit, string[] names)
		{
			PropertyDescEx value = GetProperty(names[0], types), reference = GetProperty(names[1], types);
			return value == null || reference == null ? null : new PropertyDescExPerc(value, reference, limit, unit);
		}
	}
}

namespace KMB.Types
{
	/// <summary>A property computed from two of a row: value / reference / limit x 100.</summary>
	public class PropertyDescExPerc : PropertyDescEx
	{
		readonly PropertyDescEx reference;
		public readonly float Limit;
		public readonly string Unit;

		public PropertyDescExPerc(PropertyDescEx value, PropertyDescEx reference, float limit, string unit) : base(value.Prop)
		{
			this.reference = reference;
			Limit = limit;
			Unit = unit;
		}

		public override object GetValue(object row)
		{
			return (float)(Convert.ToDouble(base.GetValue(row)) / Convert.ToDouble(reference.GetValue(row)) / Limit * 100);
		}
	}
}
