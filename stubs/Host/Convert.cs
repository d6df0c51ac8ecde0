// Stand-in for the host's number conversions: validity checks, significant digits and unit prefixes.
using System;

namespace KMB.Types
{
	public static partial class KMBConvert
	{
		public static bool IsNaNorInfinity(double value) { return double.IsNaN(value) || double.IsInfinity(value); }

		/// <summary>True for NaN, an infinity, or the largest or smallest float or double, which mark values that are not set.</summary>
		public static bool IsNaNInfinityOrMaxMin(double value)
		{
			return IsNaNorInfinity(value) || value == float.MaxValue || value == float.MinValue || value == double.MaxValue || value == double.MinValue;
		}

		/// <summary>The value rounded to the given number of significant digits, without trailing zeros.</summary>
		public static string DoubleToString(double value, int digits)
		{
			if (value == 0 || IsNaNorInfinity(value)) return value.ToString();
			int decimals = Math.Max(0, digits - (int)Math.Floor(Math.Log10(Math.Abs(value))) - 1);
			return Math.Round(value, Math.Min(decimals, 15)).ToString("0." + new string('#', decimals));
		}

		static readonly string[] prefixes = { "n", "µ", "m", "", "k", "M", "G" };

		/// <summary>
		/// The unit with the prefix that brings the value between 1 and 1000; mul is the factor that
		/// turns values into that unit. Units without a prefix (empty, %) keep mul 1.
		/// </summary>
		public static string GetPrefixUnit(string unit, double value, ref float mul)
		{
			mul = 1f;
			if (string.IsNullOrEmpty(unit) || unit == "%" || value == 0 || IsNaNInfinityOrMaxMin(value)) return unit;
			int exp = (int)Math.Floor(Math.Log10(Math.Abs(value)) / 3);
			exp = Math.Max(-3, Math.Min(3, exp));
			mul = (float)Math.Pow(1000, -exp);
			return prefixes[exp + 3] + unit;
		}
	}
}
