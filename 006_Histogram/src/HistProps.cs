/*
 * Groups one or more property histogram settings under a single entry: the name joins all member
 * names, while unit, range and limit values are read from and written to the first member only,
 * and Split breaks the group back into single-member entries.
 */
using System;
using System.Collections.Generic;
using KMB.Types;
using KMB.Structures;
using ENVIS.Model;

namespace Histogram
{
	/// <summary>
	/// Histogram info storage.
	/// </summary>
	public class HistProps
	{
		#region Fields

		public List<PropertyDInfo> PropsI = new List<PropertyDInfo>(); 

		#endregion

		#region Properties

		public string Name 
		{
			get
			{
				string rv=PropsI[0].Name;
				// The loop starts at the second member, so names A, B, C give "A; B; C".
				for (int i = PropsI.Count, j = 1; j < i; j++)
					rv += "; " + PropsI[j].Name;
				return rv;
			} 
		}
		public string Unit { get { return PropsI[0].Unit; } }
		/// <summary>
		/// Setters change only the first member, so other grouped members keep their own values
		/// until split.
		/// </summary>
		public bool Auto { get { return PropsI[0].Auto; } set { PropsI[0].Auto = value; } }
		public float Min { get { return PropsI[0].Min; } set { PropsI[0].Min = value; } }
		public float Max { get { return PropsI[0].Max; } set { PropsI[0].Max = value; } }
		public bool UseLimits { get { return PropsI[0].UseLimits; } set { PropsI[0].UseLimits = value; } }
		public float MinLimit { get { return PropsI[0].MinLimit; } set { PropsI[0].MinLimit = value; } }
		public float MaxLimit { get { return PropsI[0].MaxLimit; } set { PropsI[0].MaxLimit = value; } }

		#endregion

		#region Constructors

		public HistProps(PropertyDInfo PropI)
		{
			PropsI.Add(PropI);
		}

		/// <summary>
		/// Leaves the list empty; every property reads PropsI[0], so a member must be added before
		/// they are used.
		/// </summary>
		public HistProps()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Splits histogram info storage to the first histogram value and list of rest back first histogram value
		/// </summary>
		/// <returns>Histogram value list</returns>
		public List<HistProps> Split()
		{
			List<HistProps> rv = new List<HistProps>();
			for (int i = PropsI.Count, j = 1; j < i; j++)
				rv.Add(new HistProps(PropsI[j]));
			PropertyDInfo temp = PropsI[0];
			// A new list replaces the old one, so the returned entries and this one share no list.
			PropsI = new List<PropertyDInfo>();
			PropsI.Add(temp);
			return rv;
		}

		#endregion
	}
}
