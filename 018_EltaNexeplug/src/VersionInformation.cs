namespace EltaNex.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        /// <summary>
        /// MinorVersion ends with WCREV, so changing the revision means updating both.
        /// </summary>
        public const string MinorVersion = "36.10832";
        public const string AssemblyFileVersion = "1.8.36.10832";
        public const string AssemblyVersion = "1.8.36.10832";
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/01 22:59:21";
        public const string ReleaseType = "R";
        public const string AssemblyName = "EltaNex.eplug";
        public static string FullVersionInfo
        {
            get
            {
                // Placeholders are out of order: the output is name, AssemblyVersion, file version
                // in parentheses, then release type, e.g. "EltaNex.eplug rev. 1.8.36.10832
                // (1.8.36.10832) R".
                return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
            }
        }
    }
}
