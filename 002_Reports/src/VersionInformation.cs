namespace Reports {
    /// <summary>
    /// The class <c>VersionInformation</c> provides version information on the current build.
    /// <remarks>Recognized directives:
    /// <list type="bullet">
    /// <item><description>[wcrev] - root revision.</description></item>
    /// <item><description>[major] - major version number.</description></item>
    /// <item><description>[minor] - minor version number.</description></item>
    /// <item><description>[assyFileVer] - assemby file version of the current build.</description></item>
    /// <item><description>[assyVer] - assemby version of the current build.</description></item>
    /// <item><description>[wcdate] - working copy last long commit date.</description></item>
    /// <item><description>[wcbuild] - local date of generation of the current build.</description></item>
    /// <item><description>[release] - R for released version or U for development environment build.</description></item>
    /// <item><description>[name] - assembly name.</description></item>
    /// </list></remarks>
    /// </summary>
    public static class VersionInformation {
        /// <summary>
        /// Generated build constants; FullVersionInfo combines AssemblyName, AssemblyVersion,
        /// AssemblyFileVersion and ReleaseType into a single line.
        /// </summary>
        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";
        public const string AssemblyFileVersion = "1.8.36.10832";
        public const string AssemblyVersion = "1.8.36.10832";
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/01 23:52:20";
        public const string ReleaseType = "R";
        public const string AssemblyName = "PQEventsReport.eplug";

        public static string FullVersionInfo => $"{AssemblyName} rev. {AssemblyVersion} ({AssemblyFileVersion}) {ReleaseType}";
    }
}
