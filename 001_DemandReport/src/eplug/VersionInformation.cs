namespace DemandReport.eplug
{
	public static class VersionInformation {

		/// <summary>Working copy tree revision</summary>
		public const string WCREV = "10832";
		
		public const string MajorVersion = "1.8";

		public const string MinorVersion = "36.10832";
		
		/// <summary>
		/// Both version strings join with a dot, giving "1.8" + "." + "36.10832" = "1.8.36.10832".
		/// </summary>
		public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
		
		public const string AssemblyVersion = MajorVersion + "." + MinorVersion;

		/// <summary>Tortoise last recorded change date/time</summary>
		public const string WCDATE = "2020/06/30 13:35:59";
		
		/// <summary>Tortoist current date time</summary>
		public const string WCBUILD = "2020/07/01 22:54:18";
		
		/// <summary>Default release type</summary>
		public const string ReleaseType = "R";

		public const string AssemblyName = "AverageMaxReport.eplug";

		/// <summary>Full revision/version information for display purposes</summary>
		public static string FullVersionInfo {
			get {
				// Arguments are placed by index, so the file version ({3}) is shown in parentheses
				// before the release type ({2}), e.g. "AverageMaxReport.eplug rev. 1.8.36.10832
				// (1.8.36.10832) R".
				return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
			}
		}
	}
}
