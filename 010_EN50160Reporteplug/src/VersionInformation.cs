/*
 * Constants identifying the plug-in build, with FullVersionInfo joining the assembly name, file
 * version, assembly version and release type into one display string.
 */
using System;

namespace EN50160Report.eplug
{
    public static class VersionInformation
    {
        public const string WCREV ="10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";
        public const string AssemblyFileVersion = "1.8.36.10832";
        public const string AssemblyVersion = "1.8.36.10832";
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/01 23:04:21";
        public const string ReleaseType = "R";
        public const string AssemblyName = "EN50160Report.eplug";
        #region public

        public static string FullVersionInfo
        {
            get
            {
                // The placeholders are not in argument order: {3} is AssemblyVersion and {2} is
                // ReleaseType, giving "EN50160Report.eplug rev. 1.8.36.10832 (1.8.36.10832) R".
                return String.Format("{0} rev. {1} ({3}) {2}",AssemblyName,  AssemblyFileVersion, ReleaseType, AssemblyVersion);
            }
        }



        #endregion

    }
}
