namespace RVCReport.eplug.Resources {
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
					resourceMan = new global::System.Resources.ResourceManager("RVCReport.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		/// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups.</summary>
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>Looks up a localized string similar to ΔU maximum.</summary>
		internal static string deltaUMaximum {
			get { return ResourceManager.GetString("deltaUMaximum", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to ΔU stationary.</summary>
		internal static string deltaUStationary {
			get { return ResourceManager.GetString("deltaUStationary", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to If the number of {0} in the selected interval is greater, its value is marked red in the detail table.</summary>
		internal static string IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable {
			get { return ResourceManager.GetString("IfNumberOf0InSelectedIntervalIsGreaterThenItsValueIsRedMarkedInDetailTable", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Part of the data does not contain RVC records.</summary>
		internal static string PartOfTheDataDoesNotContainRVCRecords {
			get { return ResourceManager.GetString("PartOfTheDataDoesNotContainRVCRecords", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Rapid voltage changes.</summary>
		internal static string RapidVolatageChanges {
			get { return ResourceManager.GetString("RapidVolatageChanges", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to RVC.</summary>
		internal static string RVC {
			get { return ResourceManager.GetString("RVC", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to This table shows the worst periods for the sum of all the selected measurements.</summary>
		internal static string ThisTableShowsTheWorstPeriodsForTheSumOfAllTheSelectedMeasurement {
			get { return ResourceManager.GetString("ThisTableShowsTheWorstPeriodsForTheSumOfAllTheSelectedMeasurement", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Time.</summary>
		internal static string Time {
			get { return ResourceManager.GetString("Time", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Total.</summary>
		internal static string Total {
			get { return ResourceManager.GetString("Total", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Worst {0}.</summary>
		internal static string Worst0 {
			get { return ResourceManager.GetString("Worst0", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Worst maximum.</summary>
		internal static string WorstMaximum {
			get { return ResourceManager.GetString("WorstMaximum", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Worst stationary.</summary>
		internal static string WorstStationary {
			get { return ResourceManager.GetString("WorstStationary", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Worst sum.</summary>
		internal static string WorstSum {
			get { return ResourceManager.GetString("WorstSum", resourceCulture); }
		}
	}
}
