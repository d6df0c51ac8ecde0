using System;

namespace PowerReport.eplug
{
	/// <summary>
	/// SVN working copy version information.
	/// Generated file, do not modify.
	/// </summary>
	static public class VersionInformation 
	{
		/// <summary>
		/// Last committed revision.
		/// </summary>
		public const string WCREV = "10832";
		
		/// <summary>
		/// Version consisting of full major revisions (i.e. last full major revision is 1.50.0 => MajorVersion=="50").
		/// </summary>
		public const string MajorVersion = "1.8";
		
		/// <summary>
		/// Version consisting of minor changes (minor changes since the last major revision).
		/// </summary>
		public const string MinorVersion = "36.10832";
	
		/// <summary>
		/// Version defined for .NET assembly file version (same as MajorVersion.MinorVersion).
		/// </summary>
		public const string AssemblyFileVersion = "1.8.36.10832";
		
		/// <summary>
		/// Version defined for .NET assembly file version.
		/// </summary>
		public const string AssemblyVersion = "1.8.36.10832";
		
		/// <summary>
		/// Last committed revision date.
		/// </summary>
		public const string WCDATE = "2020/06/30 13:35:59";
		
		/// <summary>
		/// Last build date (UTC).
		/// </summary>
		public const string WCBUILD = "2020/07/01 23:27:32";

		/// <summary>
		/// Type of the last commits in the working copy
		/// </summary>
		public const string ReleaseType = "R";

		/// <summary>
		/// Name of the target executable/library AssemblyName.
		/// </summary>
		public const string AssemblyName = "PowerReport.eplug";

		/// <summary>
		/// Complete version information in one string
		/// </summary>
		public static string FullVersionInfo => $"{AssemblyName} rev. {AssemblyFileVersion} ({AssemblyVersion}) {ReleaseType}";
	}
}
