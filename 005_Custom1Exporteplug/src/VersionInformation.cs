/*
 * Holds build constants and composes a display string from them.
 */
using System;

namespace Custom1Export.eplug
{
    public static class VersionInformation
    {
        public const string WCREV = "10832";
        public const string MajorVersion = "1.8";
        public const string MinorVersion = "36.10832";
        
        public const string AssemblyFileVersion = "1.8.36.10832";
        public const string AssemblyVersion = "1.8.36.10832";
        public const string WCDATE = "2020/06/30 13:35:59";
        public const string WCBUILD = "2020/07/01 22:49:17";
        
        public const string ReleaseType = "R";

        public const string AssemblyName = "Custom1Export.eplug";
        /// <summary>
        /// The placeholders are filled in the order 0, 1, 3, 2: assembly name, file version, file
        /// version again, then release type.
        /// </summary>
        public static string FullVersionInfo { get { return String.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyFileVersion, ReleaseType, AssemblyFileVersion); } }
    }
}
