/*
 * Static build constants, which FullVersionInfo joins into one display string.
 */
namespace ScatterPlot {
    
    
    public static class VersionInformation {
        
        public const string WCREV = "10832";
        
        public const string MajorVersion = "1.8";
        
        public const string MinorVersion = "36.10832";
        
        public const string AssemblyFileVersion = "1.8.36.10832";
        
        public const string AssemblyVersion = "1.8.36.10832";
        
        public const string WCDATE = "2020/06/30 13:35:59";
        
        public const string WCBUILD = "2020/07/02 00:16:13";
        
        public const string ReleaseType = "R";
        
        public const string AssemblyName = "ScatterPlot.eplug";

        /// <summary>
        /// Gets version information string.
        /// </summary>
        public static string FullVersionInfo
        {
          get
          {
            // Argument order puts the file version in parentheses and the release type last:
            // "ScatterPlot.eplug rev. 1.8.36.10832 (1.8.36.10832) R".
            return string.Format("{0} rev. {1} ({3}) {2}", AssemblyName, AssemblyVersion, ReleaseType, AssemblyFileVersion);
          }
        }
    }
}
