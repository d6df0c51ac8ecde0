// Stand-in for the host's number conversions: texts of numbers in reports and unit prefixes.
using System;
using System.Globalization;

namespace KMB.Types
{
	public static partial class KMBConvert
	{
		/// <summary>True for a value that is no measurement: NaN, an infinity, or float's largest or smallest value.</summary>
		public static bool IsNaNInfinityOrMaxMin(this float val)
		{
			return float.IsNaN(val) || float.IsInfinity(val) || val == float.MaxValue || val == float.MinValue;
		}

		/// <summary>
		/// The value with the given number of significant digits (at least the whole part), in the current
		/// culture; "-" for NaN or an infinity. 1471.9 with 4 digits is "1472", 0.64 is "0.6400".
		/// </summary>
		public static string DoubleToString(double val, int digits)
		{
			if (double.IsNaN(val) || double.IsInfinity(val)) return "-";
			if (val == 0) return "0";
			int whole = (int)Math.Floor(Math.Log10(Math.Abs(val))) + 1;
			int decimals = Math.Max(0, Math.Min(15, digits - whole));
			return Math.Round(val, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.CurrentCulture);
		}

		/// <summary>The value's text as DoubleToString gives it.</summary>
		public static string DoubleToString2(double val, int digits) { return DoubleToString(val, digits); }

		public static bool IsNaN(float val) { return float.IsNaN(val); }

		public static bool IsNaNorInfinity(float val) { return float.IsNaN(val) || float.IsInfinity(val); }

		public static bool IsNaNorInfinity(double val) { return double.IsNaN(val) || double.IsInfinity(val); }

		static readonly string[] prefixes = { "n", "µ", "m", "", "k", "M", "G", "T" };

		/// <summary>
		/// The unit with the decimal prefix that suits the value (1 to 1000 of the prefixed unit), and in mul
		/// the factor that turns values into that unit: "W" and 1472 give "kW" and 0.001. A null or empty
		/// unit, zero or a value that is no number leave the unit as it is and mul 1.
		/// </summary>
		public static string GetPrefixUnit(string unit, double value, ref double mul)
		{
			mul = 1.0;
			value = Math.Abs(value);
			if (string.IsNullOrEmpty(unit) || value == 0 || double.IsNaN(value) || double.IsInfinity(value)) return unit;
			int p = (int)Math.Floor(Math.Log10(value) / 3);
			p = Math.Max(-3, Math.Min(4, p));
			mul = Math.Pow(1000, -p);
			return prefixes[p + 3] + unit;
		}

		public static string GetPrefixUnit(string unit, double value, ref float mul)
		{
			double m = 1.0;
			string prefixed = GetPrefixUnit(unit, value, ref m);
			mul = (float)m;
			return prefixed;
		}

		/// <summary>A duration as hours (all of them), minutes, seconds and milliseconds: 1 day 2 h 3.5 s is "26:00:03.500".</summary>
		public static string TimeSpanToString(TimeSpan ts)
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}.{3:000}", (long)ts.TotalHours, ts.Minutes, ts.Seconds, ts.Milliseconds);
		}

		/// <summary>True for a value that is no measurement: NaN, an infinity, or double's largest or smallest value.</summary>
		public static bool IsNaNInfinityOrMaxMin(this double val)
		{
			return double.IsNaN(val) || double.IsInfinity(val) || val == double.MaxValue || val == double.MinValue;
		}
	}
}

namespace KMB.GUILib
{
	public static partial class GridFunctions
	{
		/// <summary>Significant digits of the numbers in grids and reports.</summary>
		public static int Digits = 4;

		/// <summary>The format of times with milliseconds in grids and reports.</summary>
		public static string fffTimeFormat = "dd.MM.yyyy HH:mm:ss.fff";
	}
}
