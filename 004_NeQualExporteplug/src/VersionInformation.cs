/*
 * Holds the assembly's build and version constants and joins them into one readable version
 * string.
 */
namespace NeQualExport.eplug {
	public static class VersionInformation {
		public const string WCREV = "10832";
		public const string MajorVersion = "1.8";
		public const string MinorVersion = "36.10832";
		/// <summary>
		/// The last part of this version matches WCREV, as it also does in MinorVersion.
		/// </summary>
		public const string AssemblyFileVersion = "1.8.36.10832";
		public const string AssemblyVersion = "1.8.36.10832";
		public const string WCDATE = "2020/06/30 13:35:59";
		public const string WCBUILD = "2020/07/01 23:34:25";
		public const string ReleaseType = "R";
		public const string AssemblyName = "NeQualExport.eplug";
		
		public static string FullVersionInfo {
			get {
				// Placeholder {3} (AssemblyVersion) comes before {2} (ReleaseType), so the result
				// reads "NeQualExport.eplug rev. 1.8.36.10832 (1.8.36.10832) R".
				return string.Format ("{0} rev. {1} ({3}) {2}",
				                      AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyVersion);
			}
		}
	}
}
