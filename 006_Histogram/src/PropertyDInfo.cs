/*
 * Holds the display name, unit, histogram range and limit band for one property, and derives that
 * band from the device configuration according to the property's quantity group. When a group
 * yields a maximum limit, the range and limits are both set to the band and automatic scaling is
 * switched off.
 */
using System;
using System.Collections.Generic;
using KMB.Types;
using KMB.Structures;

namespace Histogram
{
	public class PropertyDInfo
	{
		#region Fields

		/// <summary>
		/// Until configuration applies limits, the range is 0–100, automatic, with limits unused.
		/// </summary>
		private float _Min = 0;
		private float _Max = 100;
		private bool _Auto = true;
		private float _MinLimit = 0;
		private float _MaxLimit = 100;
		private bool _UseLimits = false;
		public HistogramGraph histogram;
		public int HID;

		#endregion

		#region Properties

		public string Name { get; set; }
		public string Unit { get; set; }
		public bool Auto { get { return _Auto; } set { _Auto = value; } }
		public float Min { get { return _Min; } set { _Min = value; } }
		public float Max { get { return _Max; } set { _Max = value; } }
		public bool UseLimits { get { return _UseLimits; } set { _UseLimits = value; } }
		public float MinLimit { get { return _MinLimit; } set { _MinLimit = value; } }
		public float MaxLimit { get { return _MaxLimit; } set { _MaxLimit = value; } }

		#endregion

		#region Constructors

		public PropertyDInfo(PropertyDescEx Prop, bool PrinomexPQ, bool Temp)
		{
			Name = Prop.GetUserName(Temp, PrinomexPQ);
			Unit = Prop.QuantityAtribute.GetUnitStr();
		}

		#endregion

		#region Methods

		public void SetLimitsByConfig(UniversalConfigs uni, float Unom, float UnomLL, int icI, int icPQ, PropertyDescEx Prop)
		{
			QuantityDescriptAttribute attr = Prop.QuantityAtribute;
			string propName = attr.userName;
			string group = attr.group;
			string subgroup = attr.subgroup;
			string unit = attr.unit;
			float minLimit = 0;
			// NegativeInfinity marks "no limit found"; if it survives the switch, nothing is
			// changed.
			float maxLimit = float.NegativeInfinity;
			float conf;
			switch (group)
			{
				case "U":
					if (isLL(propName)) conf = UnomLL;
					else conf = Unom;
					// Band values are percentages of the nominal, e.g. 90 with a 230 nominal gives
					// 207.
					minLimit = uni.GetValue<float>(icPQ, "U100L", 0) * conf / 100;
					maxLimit = uni.GetValue<float>(icPQ, "U100H", 0) * conf / 100;
					break;
				case "Harmonics/Uh":
					if (isLL(subgroup)) conf = UnomLL; else conf = Unom;
					// The 24 entries cover harmonic orders 2 to 25, read as harm[ID - 2].
					float[] harm = uni.GetValue<float[]>(icPQ, "HARM", new float[24]);
					int ID = -1;
					// The text after the first two characters is the order, e.g. "Uh5" gives 5 and
					// reads harm[3]; unparsable names use 25, and orders below 1 leave the limits
					// unset.
					if (!int.TryParse(propName.Remove(0, 2), out ID)) ID = 25;
					if (ID > 25) ID = 25;
					if (ID == 1)
					{
						minLimit = uni.GetValue<float>(icPQ, "U100L", 0) * conf / 100;
						maxLimit = uni.GetValue<float>(icPQ, "U100H", 0) * conf / 100;
					}
					else if (ID > 1) maxLimit = harm[ID - 2] * conf / 100;
					break;
				case "f":
				case "Frequency":
					if(unit == "Hz")
					{
						// Frequency limits are percentages of the nominal frequency, 50 Hz by
						// default, e.g. 99 gives 49.5 Hz.
						ushort fnom = uni.GetValue<ushort>(icI, "Fnom", 50);
						minLimit = uni.GetValue<float>(icPQ, "F100L", 0) * fnom / 100;
						maxLimit = uni.GetValue<float>(icPQ, "F100H", 0) * fnom / 100;
					}
					break;
				case "Symmetrical Components":
					if (propName == "unbU" || propName == "u2")
						maxLimit = uni.GetValue<float>(icPQ, "Unb100", 0);
					break;
				case "Flicker":
					if(propName.Contains("Pst"))
						maxLimit = uni.GetValue<float>(icPQ, "PST", 0);
					else if (propName.Contains("Plt"))
						maxLimit = uni.GetValue<float>(icPQ, "PLT", 0);
					break;
				case "Harmonics/THDU":
					maxLimit = uni.GetValue<float>(icPQ, "THDu", 0);
					break;
				case "P":
					maxLimit = uni.GetValue<float>(icI, "Pnom", 0);
					break;
				case "I":
					// A missing Inom keeps NegativeInfinity and changes nothing, whereas a missing
					// Pnom above yields 0 and is applied.
					maxLimit = uni.GetValue<float>(icI, "Inom", float.NegativeInfinity);
					break;
			}
			if (maxLimit != float.NegativeInfinity)
			{
				_Min = minLimit;
				_Max = maxLimit;
				_MinLimit = minLimit;
				_MaxLimit = maxLimit;
				UseLimits = true;
				_Auto = false;
			}
		}

		private static bool isLL(string name)
		{
			// Names containing 12, 23 or 31 are taken as line-to-line and use the line-to-line
			// nominal.
			return name.Contains("12") || name.Contains("23") || name.Contains("31");
		}

		#endregion
	}
}
