// Stand-in for the host's property descriptions as the exports read them: a property across the row types
// of one uni archive, an element of a two-dimensional array property, the property lists of a row type and
// of a uni archive, their order by quantity group and the translation of quantity texts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ENVIS.Model;
using KMB.Structures;
using KMB.Structures.SMP;
using KMB.Types;

namespace KMB.Types
{
	public partial class PropertyDescEx
	{
		public string GetName() { return Prop.Name; }
	}

	/// <summary>
	/// A property of a uni archive whose rows come in several row types: one description a row type, all of
	/// the same name; the first one describes the quantity.
	/// </summary>
	public class PropDescMulty : PropertyDescEx
	{
		readonly List<PropertyDescEx> props;

		public PropDescMulty(List<PropertyDescEx> props) : base(props[0].Prop) { this.props = props; }

		/// <summary>The description of the property in the row type, null when that type has none.</summary>
		public PropertyDescEx GetPropByType(Type t) { return props.FirstOrDefault(p => p.Prop.DeclaringType == t); }

		public override object GetValue(object row)
		{
			PropertyDescEx p = GetPropByType(row.GetType());
			return p == null ? null : p.GetValue(row);
		}

		/// <summary>The quantity's name and, where there is one, its subgroup after a dot: U1.avg.</summary>
		public override string GetUserName(bool temp, bool prinomexPQ)
		{
			QuantityDescriptAttribute q = QuantityAtribute;
			return q.subgroup == null ? q.userName : q.userName + "." + q.subgroup;
		}
	}

	/// <summary>One element [i1, i2] of a property that is a two-dimensional float array.</summary>
	public class PropertyDescExFloatArray2 : PropertyDescEx
	{
		public int i1, i2;

		public PropertyDescExFloatArray2(PropertyInfo prop, int i1, int i2) : base(prop)
		{
			this.i1 = i1;
			this.i2 = i2;
		}

		public override Type GetReturnType() { return typeof(float); }

		public override object GetValue(object row) { return ((float[,])base.GetValue(row))[i1, i2]; }

		public override string GetUserName(bool temp, bool prinomexPQ) { return base.GetUserName(temp, prinomexPQ) + "," + (i2 + 1); }
	}

	public partial class QuantityDescriptAttribute
	{
		/// <summary>The text in the user's language; the host here speaks English, the language of the texts.</summary>
		public static string Translate(string text) { return text; }

		/// <summary>The properties ordered by the place of their group in the order given; groups not in it last, each group in its own order.</summary>
		public static List<PropertyDescEx> sortProps(List<PropertyDescEx> props, string[] groupOrder)
		{
			return props.Select((p, i) => new { p, i, g = Array.IndexOf(groupOrder, p.QuantityAtribute.group) })
				.OrderBy(x => x.g < 0 ? int.MaxValue : x.g).ThenBy(x => x.i).Select(x => x.p).ToList();
		}
	}
}

namespace ENVIS.Model
{
	public static partial class ModelFunc
	{
		/// <summary>
		/// Replaces each property that is a two-dimensional float array by one description an element, with the
		/// array's sizes as a new row of its type has them.
		/// </summary>
		public static void ExtractArrays(List<PropertyDescEx> props, KmbStructure cfg, bool twoDimensional)
		{
			for (int i = 0; i < props.Count; i++) {
				PropertyDescEx p = props[i];
				if (!twoDimensional || p.GetReturnType() != typeof(float[,])) continue;
				float[,] a = (float[,])p.GetValue(Activator.CreateInstance(p.Prop.DeclaringType));
				props.RemoveAt(i);
				for (int i1 = 0; i1 < a.GetLength(0); i1++)
					for (int i2 = 0; i2 < a.GetLength(1); i2++)
						props.Insert(i++, new PropertyDescExFloatArray2(p.Prop, i1, i2));
				i--;
			}
		}
	}

	public partial class SmpSimonMainDBBase
	{
		/// <summary>The order of the quantity groups of the older devices' archives.</summary>
		public static readonly string[] BandOrder = { "U", "I", "f", "P", "Q", "S", "PF", "THDU", "THDI", "Harmonics", "Flicker" };
	}
}

namespace ENVIS.Facade
{
	public partial class UniDataStore
	{
		/// <summary>
		/// The properties of the record's uni archive, one for each column name over all the archive's row
		/// types, in the order of the columns (by name when sorted); with names, only those.
		/// </summary>
		public List<PropDescMulty> GetProperties(SmpMeasNameDB record, byte archNum, string[] names, bool sorted)
		{
			List<PropDescMulty> list = file.Archives(record).Where(a => a.Number == archNum)
				.SelectMany(a => a.RowType.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				.Where(p => names == null || names.Contains(p.Name))
				.GroupBy(p => p.Name).Select(g => new PropDescMulty(g.Select(p => new PropertyDescEx(p)).ToList())).ToList();
			return sorted ? list.OrderBy(p => p.Name).ToList() : list;
		}
	}
}
