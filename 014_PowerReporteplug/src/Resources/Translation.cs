namespace PowerReport.eplug.Resources {
	using System;

	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Translation {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Translation() {
		}

		/// <summary>Returns the cached ResourceManager instance used by this class.</summary>
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("PowerReport.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		/// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups.</summary>
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>Looks up a localized string similar to Active.</summary>
		internal static string Active {
			get { return ResourceManager.GetString("Active", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Apparent.</summary>
		internal static string Apparent {
			get { return ResourceManager.GetString("Apparent", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Combined.</summary>
		internal static string Combined {
			get { return ResourceManager.GetString("Combined", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Fundamental powers.</summary>
		internal static string FundamentalPowers {
			get { return ResourceManager.GetString("FundamentalPowers", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Harmonic pollution.</summary>
		internal static string HarmonicPollution {
			get { return ResourceManager.GetString("HarmonicPollution", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to IEEE 1459 power analysis.</summary>
		internal static string IEEE1459PowerAnalysis {
			get { return ResourceManager.GetString("IEEE1459PowerAnalysis", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Indicator.</summary>
		internal static string Indicator {
			get { return ResourceManager.GetString("Indicator", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Line utilization.</summary>
		internal static string LineUtilization {
			get { return ResourceManager.GetString("LineUtilization", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Load unbalance.</summary>
		internal static string LoadUnbalance {
			get { return ResourceManager.GetString("LoadUnbalance", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Nonactive.</summary>
		internal static string Nonactive {
			get { return ResourceManager.GetString("Nonactive", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Nonfundamental powers.</summary>
		internal static string NonfundamentalPowers {
			get { return ResourceManager.GetString("NonfundamentalPowers", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Phase {0}.</summary>
		internal static string Phase0 {
			get { return ResourceManager.GetString("Phase0", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Power analysis.</summary>
		internal static string PowerAnalysis {
			get { return ResourceManager.GetString("PowerAnalysis", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Quantity.</summary>
		internal static string Quantity {
			get { return ResourceManager.GetString("Quantity", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to There is no required data to create the report in the following records.</summary>
		internal static string ThereIsNoRequiredDataToCreateReportInFollowedRecords {
			get { return ResourceManager.GetString("ThereIsNoRequiredDataToCreateReportInFollowedRecords", resourceCulture); }
		}
	}
}
