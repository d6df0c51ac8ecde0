// Stand-in for the host's registry wrapper and licence check.
using System;
using Microsoft.Win32;

namespace KMB.Lib
{
	public enum EDeviceType
	{
		Unknown,
		Pic,
		CosPhi,
		NA1057,
		DRATETIA,
		TYPE_GPS,
		TYPE_GPS_AEROVANE_LCI,
	}

	/// <summary>Settings kept under HKEY_CURRENT_USER\Software\ENVIS\&lt;key&gt;.</summary>
	public static partial class RegENVIS
	{
		const string Root = @"Software\ENVIS\";

		static object Get(string key, string name)
		{
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Root + key))
				return k == null ? null : k.GetValue(name);
		}

		static void Set(string key, string name, object value, RegistryValueKind kind)
		{
			using (RegistryKey k = Registry.CurrentUser.CreateSubKey(Root + key))
				k.SetValue(name, value, kind);
		}

		public static int Read(string key, string name, int def) { object v = Get(key, name); return v is int ? (int)v : def; }

		/// <summary>A text, or the text of a whole number kept there.</summary>
		public static string Read(string key, string name, string def) { object v = Get(key, name); return v is int ? v.ToString() : v as string ?? def; }

		public static byte[] Read(string key, string name, byte[] def) { return Get(key, name) as byte[] ?? def; }

		/// <summary>A float kept as its text (writeFloat), or a whole number; def when there is none or the text is no number.</summary>
		public static float Read(string key, string name, float def)
		{
			object v = Get(key, name);
			float f;
			if (v is int) return (int)v;
			return v is string && float.TryParse((string)v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : def;
		}

		public static void writeInt(string key, string name, int value) { Set(key, name, value, RegistryValueKind.DWord); }

		public static void writeString(string key, string name, string value) { Set(key, name, value, RegistryValueKind.String); }

		public static void writeBytes(string key, string name, byte[] value) { Set(key, name, value, RegistryValueKind.Binary); }

		public static void writeFloat(string key, string name, float value) { Set(key, name, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture), RegistryValueKind.String); }

		public static string[] Read(string key, string name, string[] def) { return Get(key, name) as string[] ?? def; }

		public static void writeStringArray(string key, string name, string[] value) { Set(key, name, value, RegistryValueKind.MultiString); }
	}

	/// <summary>Texts kept in settings: split at a separator, and held in fixed byte fields.</summary>
	public static partial class Zapamatuj
	{
		public static string[] Split(string text, string separator)
		{
			return text.Split(new[] { separator }, StringSplitOptions.None);
		}

		/// <summary>The UTF-8 text up to the first zero byte.</summary>
		public static string ByteArrayToString(byte[] bytes)
		{
			return KMB.Types.KMBConvert.BytesToString(bytes);
		}

		/// <summary>The text's UTF-8 bytes into the field, cut to its length; the rest stays zero.</summary>
		public static void StringToBytes(ref byte[] field, string text)
		{
			byte[] b = System.Text.Encoding.UTF8.GetBytes(text ?? "");
			Array.Copy(b, field, Math.Min(b.Length, field.Length));
		}
	}
}

namespace ENVIS.Model
{
	/// <summary>The licence check: no plug-in is licensed here.</summary>
	public partial class VerifyPluginLicense
	{
		public bool isPluginLicensed(Type plugin) { return false; }
	}
}
