// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace OscillogramCalculation.eplug.Resources
{
	internal class Translation
	{
		static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("OscillogramCalculation.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture { get; set; }

		/// <summary>Looks up a localized string similar to Harmonics and interharmonics.</summary>
		internal static string HarmonicsAndInterharmonics { get { return ResourceManager.GetString("HarmonicsAndInterharmonics", Culture); } }

		/// <summary>Looks up a localized string similar to Harmonics I.</summary>
		internal static string HarmonicsI { get { return ResourceManager.GetString("HarmonicsI", Culture); } }

		/// <summary>Looks up a localized string similar to Harmonics only.</summary>
		internal static string HarmonicsOnly { get { return ResourceManager.GetString("HarmonicsOnly", Culture); } }

		/// <summary>Looks up a localized string similar to Harmonics U.</summary>
		internal static string HarmonicsU { get { return ResourceManager.GetString("HarmonicsU", Culture); } }

		/// <summary>Looks up a localized string similar to Harmonics with angles.</summary>
		internal static string HarmonicsWithAngles { get { return ResourceManager.GetString("HarmonicsWithAngles", Culture); } }

		/// <summary>Looks up a localized string similar to None.</summary>
		internal static string None { get { return ResourceManager.GetString("None", Culture); } }

		/// <summary>Looks up a localized string similar to Odd.</summary>
		internal static string Odd { get { return ResourceManager.GetString("Odd", Culture); } }

		/// <summary>Looks up a localized string similar to Odd and even.</summary>
		internal static string OddAndEven { get { return ResourceManager.GetString("OddAndEven", Culture); } }

		/// <summary>Looks up a localized string similar to Odd/even.</summary>
		internal static string OddEven { get { return ResourceManager.GetString("OddEven", Culture); } }

		/// <summary>Looks up a localized string similar to Odd only.</summary>
		internal static string OddOnly { get { return ResourceManager.GetString("OddOnly", Culture); } }

		/// <summary>Looks up a localized string similar to 1/2 period.</summary>
		internal static string Period05 { get { return ResourceManager.GetString("Period05", Culture); } }

		/// <summary>Looks up a localized string similar to 1 period.</summary>
		internal static string Period1 { get { return ResourceManager.GetString("Period1", Culture); } }

		/// <summary>Looks up a localized string similar to Range.</summary>
		internal static string Range { get { return ResourceManager.GetString("Range", Culture); } }

		/// <summary>Looks up a localized string similar to Type.</summary>
		internal static string Type { get { return ResourceManager.GetString("Type", Culture); } }
	}
}
