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

		public static string Read(string key, string name, string def) { return Get(key, name) as string ?? def; }

		public static byte[] Read(string key, string name, byte[] def) { return Get(key, name) as byte[] ?? def; }

		public static void writeInt(string key, string name, int value) { Set(key, name, value, RegistryValueKind.DWord); }

		public static void writeString(string key, string name, string value) { Set(key, name, value, RegistryValueKind.String); }

		public static void writeBytes(string key, string name, byte[] value) { Set(key, name, value, RegistryValueKind.Binary); }

		public static string[] Read(string key, string name, string[] def) { return Get(key, name) as string[] ?? def; }

		public static void writeStringArray(string key, string name, string[] value) { Set(key, name, value, RegistryValueKind.MultiString); }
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
