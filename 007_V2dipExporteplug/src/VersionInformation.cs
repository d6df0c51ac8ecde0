/*
 * Build-stamped version constants for the plugin assembly, joined into one display string by
 * FullVersionInfo.
 */
using System;

namespace V2dipExport.eplug
{
	public static class VersionInformation
	{
		public const string WCREV = "10832";
		public const string MajorVersion = "1.8";
		public const string MinorVersion = "36.10832";
		public const string AssemblyFileVersion = "1.8.36.10832";
		public const string AssemblyVersion = "1.8.36.10832";
		public const string WCDATE = "2020/06/30 13:35:59";
		public const string WCBUILD = "2020/07/02 00:33:55";
		public const string ReleaseType = "R";
		public const string AssemblyName = "V2dipExport.eplug";

		public static string FullVersionInfo
		{
			get
			{
				// Argument {3} (file version) is printed in parentheses before {2} (release type).
				return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
			}
		}
	}
}
