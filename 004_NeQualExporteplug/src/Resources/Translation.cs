// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace NeQualExport.eplug.Resources
{
	internal class Translation
	{
		static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("NeQualExport.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		/// <summary>Looks up a localized string similar to NeQual XML file.</summary>
		internal static string NeQualXmlFile { get { return ResourceManager.GetString("NeQualXmlFile", Culture); } }
	}
}
