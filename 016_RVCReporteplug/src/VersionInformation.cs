/*
 * Holds the plugin's build identification constants and combines them into one display string.
 */
namespace RVCReport.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";
        public const string AssemblyFileVersion = "1.8.36.10832";
        public const string AssemblyVersion = "1.8.36.10832";
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/02 00:10:23";
        public const string ReleaseType = "R";
        public const string AssemblyName = "RVCReport.eplug";

        public static string FullVersionInfo
        {
            get
            {
                // Yields the assembly name, "rev.", the assembly version, the file version in
                // parentheses, then the release type.
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
            }
        }
    }
}
