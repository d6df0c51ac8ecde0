namespace Histogram
{
	/// <summary>
	/// Static class providing version information.
	/// </summary>
	public static class VersionInformation
	{
		/// <summary> SVN healthy revision (WCREV). </summary>
		public const string WCREV = "10832";
		/// <summary> Version (X part). </summary>
		public const string MajorVersion = "1.8";
		/// <summary> Version (Y.Z part). </summary>
		public const string MinorVersion = "36.10832";
		/// <summary> Assembly file version string. </summary>
		public const string AssemblyFileVersion = "1.8.36.10832";
		/// <summary> Assembly version string. </summary>
		public const string AssemblyVersion = "1.8.36.10832";
		/// <summary> Healthy SVN last change date (WCDATE). </summary>
		public const string WCDATE = "2020/06/30 13:35:59";
		/// <summary> Date when these version info was generated (automatically). </summary>
		public const string WCBUILD = "2020/07/01 23:21:25";
		/// <summary> Release type. One of: "R" (Release), "T" (Test), "D" (Debug), "L" (Local release), or something else, like "F" (Final RC), "B" (Beta), "A" or "RC". </summary>
		public const string ReleaseType = "R";
		/// <summary> Name of assembly file. </summary>
		public const string AssemblyName = "Histogram.eplug";
		/// <summary> Gets long assembly title & version string. </summary>
		public static string FullVersionInfo {get{ return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion); }}
	}
}
