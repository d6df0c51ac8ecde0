/*
 * Compile-time version constants, with the revision number spliced into the minor version and then
 * into the full file version.
 */
namespace RCMReport.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        /// <summary>
        /// With the shown values this gives "36.10832", and AssemblyFileVersion becomes
        /// "1.8.36.10832".
        /// </summary>
        public const string MinorVersion = "36." + WCREV;
        public const string AssemblyFileVersion = MajorVersion + "." + MinorVersion;
        public const string AssemblyVersion = AssemblyFileVersion;
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/02 00:04:07";
        public const string ReleaseType = "R";
        public const string AssemblyName = "RCMReport.eplug";

        public static string FullVersionInfo
        {
            get
            {
                // The format indices are out of order: AssemblyVersion goes in parentheses before
                // ReleaseType.
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion,
                ReleaseType, AssemblyVersion);
            }
        }
    }
}
