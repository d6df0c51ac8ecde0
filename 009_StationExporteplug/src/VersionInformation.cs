#region Using directives

using System;

#endregion

namespace StationExport.eplug
{
	/// <summary>This class is a container for the version information</summary>
	public static class VersionInformation
	{
		#region Public Constants

	    /// <summary>
	    /// Build numbers and texts kept as constants for version reporting.
	    /// </summary>
	    public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";

         public const string AssemblyFileVersion = "1.8.36.10832";
		 public const string AssemblyVersion = "1.8.36.10832";

        public const string WCDATE = "2020/06/30 13:35:59";
		/// <summary>The date and time of the last build</summary>
        public const string WCBUILD = "2020/07/02 00:22:34";
		/// <summary>The type of the build release</summary>
		public const string ReleaseType = "R";
		/// <summary>The name of the building assembly</summary>
        public const string AssemblyName = "StationExport.eplug";
		#endregion

		#region Public Properties

		public static string FullVersionInfo
		{
			// The text uses the file version twice, and placeholder 3 is the same version again,
			// not the build date.
			get { return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion ); }
		}

		#endregion
	}
}
