// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace QuaneNo.eplug.Resources
{
    internal class Translation
    {
        static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if( resourceMan == null )
                    resourceMan = new global::System.Resources.ResourceManager( "QuaneNo.eplug.Resources.Translation", typeof( Translation ).Assembly );
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to WELNELIX comma separated file.</summary>
        internal static string WELNELIXCommaSeparetedFile { get { return ResourceManager.GetString( "WELNELIXCommaSeparetedFile", Culture ); } }
    }
}
