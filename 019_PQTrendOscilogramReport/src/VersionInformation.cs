/*
 * Build constants for the plugin assembly. The file and assembly versions both join the major and
 * minor strings with a dot.
 */
namespace PQTrendOscilogramReport
{
    public static class VersionInformation
    {
        /// <summary>
        /// Formats the assembly name, then AssemblyVersion after "rev.", then AssemblyVersion again
        /// in parentheses, then ReleaseType. WCREV is not used.
        /// </summary>
        public static string FullVersionInfo { get { return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyVersion); } }

        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";

        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const string AssemblyVersion = MajorVersion + "." + MinorVersion;
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/01 23:58:04";
        public const string ReleaseType = "R";
        public const string AssemblyName = "PQTrendOscilogramReport.eplug";
    }
}
