// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace StatsGraf.eplug.Resources
{
    internal class Translation
    {
        static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("StatsGraf.eplug.Resources.Translation", typeof(Translation).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Statistical graph.</summary>
        internal static string StatsGraf { get { return ResourceManager.GetString("StatsGraf", Culture); } }

        /// <summary>Looks up a localized string similar to SG.</summary>
        internal static string SG { get { return ResourceManager.GetString("SG", Culture); } }
    }
}
