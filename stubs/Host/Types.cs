// Stand-in for the host's type library: date ranges, property descriptions, progress and conversions.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace KMB.Types
{
	public partial class DateRange
	{
		public DateTime DateMin;
		public DateTime DateMax;

		public DateRange(DateTime min, DateTime max)
		{
			DateMin = min;
			DateMax = max;
		}

		public bool Contains(DateTime time) { return time >= DateMin && time <= DateMax; }

		public TimeSpan timeSpan { get { return DateMax - DateMin; } }

		/// <summary>The range that covers both; a null side gives the other.</summary>
		public static DateRange operator +(DateRange a, DateRange b)
		{
			if (a == null) return b;
			if (b == null) return a;
			return new DateRange(a.DateMin < b.DateMin ? a.DateMin : b.DateMin, a.DateMax > b.DateMax ? a.DateMax : b.DateMax);
		}

		/// <summary>Both ends in the date format given, in local time when local is set.</summary>
		public string ToString(string format, bool local)
		{
			return (local ? DateMin.ToLocalTime() : DateMin).ToString(format) + " - " + (local ? DateMax.ToLocalTime() : DateMax).ToString(format);
		}

		/// <summary>
		/// The range as a person reads it: the date alone for one whole day, dates for whole days, else dates
		/// with times; "UTC" after it when the times are in UTC.
		/// </summary>
		public string InteliString(bool utc)
		{
			bool days = DateMin.TimeOfDay == TimeSpan.Zero && DateMax.TimeOfDay == TimeSpan.Zero;
			string text = days && DateMax == DateMin.AddDays(1) ? DateMin.ToString("d") : days ? ToString("d", false) : ToString("g", false);
			return utc ? text + " UTC" : text;
		}

		/// <summary>The range with both ends turned from local time to UTC.</summary>
		public DateRange ToUniversal() { return new DateRange(DateMin.ToUniversalTime(), DateMax.ToUniversalTime()); }
	}

	/// <summary>Three values in one value type.</summary>
	public struct TupleS<T1, T2, T3>
	{
		public T1 Item1;
		public T2 Item2;
		public T3 Item3;

		public TupleS(T1 item1, T2 item2, T3 item3)
		{
			Item1 = item1;
			Item2 = item2;
			Item3 = item3;
		}
	}

	/// <summary>A property of a row type, found by the name the data file gives it.</summary>
	public partial class PropertyDescEx
	{
		public readonly PropertyInfo Prop;

		public PropertyDescEx(PropertyInfo prop) { Prop = prop; }

		public string Name { get { return Prop.Name; } }

		/// <summary>The type's property of that name; null when it has none or no name is given.</summary>
		public static PropertyDescEx GetByName2(string name, Type type)
		{
			PropertyInfo pi = type == null || name == null ? null : type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			return pi == null ? null : new PropertyDescEx(pi);
		}

		public virtual object GetValue(object row) { return Prop.GetValue(row, null); }

		public override string ToString() { return Name; }
	}

	public class DownloadManager
	{
	}

	public partial class DownloadProgressSummary
	{
		public uint OperationCount;
		public int OperationsCompleted;
		public DateTime StartTime = DateTime.Now;

		public DownloadProgressSummary(uint operationCount, DownloadManager manager) { OperationCount = operationCount; }

		public override string ToString() { return OperationsCompleted + " / " + OperationCount; }
	}

	public static partial class KMBConvert
	{
		/// <summary>Text of a zero-terminated byte string.</summary>
		public static string BytesToString(byte[] bytes)
		{
			if (bytes == null) return null;
			int len = Array.IndexOf(bytes, (byte)0);
			return Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len);
		}

		/// <summary>The name with every character that a file name cannot hold replaced.</summary>
		public static string CorrectFileName(string name, char replacement)
		{
			char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
			return new string(name.Select(c => invalid.Contains(c) ? replacement : c).ToArray());
		}
	}

	/// <summary>Reads a field of a row through a delegate.</summary>
	public static partial class FieldAcces
	{
		public delegate T FieldGetDelegate<T>(object obj);

		public static FieldGetDelegate<T> GetFieldGetDelegate<T>(FieldInfo field)
		{
			return obj => (T)field.GetValue(obj);
		}
	}
}

namespace KMB.Lib
{
	public class TupleC<T1, T2>
	{
		public T1 Item1;
		public T2 Item2;

		public TupleC(T1 item1, T2 item2)
		{
			Item1 = item1;
			Item2 = item2;
		}
	}

	public class TupleC<T1, T2, T3, T4>
	{
		public T1 Item1;
		public T2 Item2;
		public T3 Item3;
		public T4 Item4;

		public TupleC(T1 item1, T2 item2, T3 item3, T4 item4)
		{
			Item1 = item1;
			Item2 = item2;
			Item3 = item3;
			Item4 = item4;
		}
	}
}

namespace KMB
{
	public class TupleS<T1, T2, T3, T4> : KMB.Lib.TupleC<T1, T2, T3, T4>
	{
		public TupleS(T1 item1, T2 item2, T3 item3, T4 item4) : base(item1, item2, item3, item4) { }
	}
}
