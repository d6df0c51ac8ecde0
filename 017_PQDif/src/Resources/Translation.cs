// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace PQDif.Resources
{
	internal class Translation
	{
		static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("PQDif.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		/// <summary>Looks up a localized string similar to Export contains too much data. The file may not be stored correctly. Continue anyway?</summary>
		internal static string ExportContainsTooMuchDataTheFileMayNotBeStoredCorrectlyContinueAnyway { get { return ResourceManager.GetString("ExportContainsTooMuchDataTheFileMayNotBeStoredCorrectlyContinueAnyway", Culture); } }

		/// <summary>Looks up a localized string similar to Export of records into PQDIF is limited in this unregistered version of PQDIF plugin. Please apply for licence for unlimited PQDIF features.</summary>
		internal static string ExportOfRecordsIntoPQDIFIsLimitedInThisUnregisteredVersionOfPQDIFPluginPleaseApplyForLicenceForUnlimitedPQDIFFeatures { get { return ResourceManager.GetString("ExportOfRecordsIntoPQDIFIsLimitedInThisUnregisteredVersionOfPQDIFPluginPleaseApplyForLicenceForUnlimitedPQDIFFeatures", Culture); } }

		/// <summary>Looks up a localized string similar to IEEE PQDIF file.</summary>
		internal static string IEEEPQDIFFile { get { return ResourceManager.GetString("IEEEPQDIFFile", Culture); } }

		/// <summary>Looks up a localized string similar to Warning.</summary>
		internal static string Warning { get { return ResourceManager.GetString("Warning", Culture); } }
	}
}
