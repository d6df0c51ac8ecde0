namespace DemandReport.eplug.Resources {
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
					resourceMan = new global::System.Resources.ResourceManager("DemandReport.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		/// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups.</summary>
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>Looks up a localized string similar to Average demand.</summary>
		internal static string AverageDemand {
			get { return ResourceManager.GetString("AverageDemand", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Average interval.</summary>
		internal static string AverageInterval {
			get { return ResourceManager.GetString("AverageInterval", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Average type.</summary>
		internal static string AverageType {
			get { return ResourceManager.GetString("AverageType", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Count.</summary>
		internal static string Count {
			get { return ResourceManager.GetString("Count", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Critical.</summary>
		internal static string Critical {
			get { return ResourceManager.GetString("Critical", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 1 day.</summary>
		internal static string Day1 {
			get { return ResourceManager.GetString("Day1", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Demand.</summary>
		internal static string Demand {
			get { return ResourceManager.GetString("Demand", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Duration.</summary>
		internal static string Duration {
			get { return ResourceManager.GetString("Duration", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Energy.</summary>
		internal static string Energy {
			get { return ResourceManager.GetString("Energy", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Fixed.</summary>
		internal static string Fixed {
			get { return ResourceManager.GetString("Fixed", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Floating max.</summary>
		internal static string FloatingMax {
			get { return ResourceManager.GetString("FloatingMax", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 1 hour.</summary>
		internal static string Hour1 {
			get { return ResourceManager.GetString("Hour1", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 2 hours.</summary>
		internal static string Hours2 {
			get { return ResourceManager.GetString("Hours2", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 4 hours.</summary>
		internal static string Hours4 {
			get { return ResourceManager.GetString("Hours4", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 6 hours.</summary>
		internal static string Hours6 {
			get { return ResourceManager.GetString("Hours6", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 8 hours.</summary>
		internal static string Hours8 {
			get { return ResourceManager.GetString("Hours8", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Interval.</summary>
		internal static string Interval {
			get { return ResourceManager.GetString("Interval", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Maximum demand.</summary>
		internal static string MaximumDemand {
			get { return ResourceManager.GetString("MaximumDemand", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 15 min.</summary>
		internal static string Min15 {
			get { return ResourceManager.GetString("Min15", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to 30 min.</summary>
		internal static string Min30 {
			get { return ResourceManager.GetString("Min30", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to There is no required data to create the report.</summary>
		internal static string ThereIsNoRequiredDataToCreateReport {
			get { return ResourceManager.GetString("ThereIsNoRequiredDataToCreateReport", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Thermal.</summary>
		internal static string Thermal {
			get { return ResourceManager.GetString("Thermal", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Time.</summary>
		internal static string Time {
			get { return ResourceManager.GetString("Time", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Total.</summary>
		internal static string Total {
			get { return ResourceManager.GetString("Total", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Type.</summary>
		internal static string Type {
			get { return ResourceManager.GetString("Type", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Value.</summary>
		internal static string Value {
			get { return ResourceManager.GetString("Value", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Warning.</summary>
		internal static string Warning {
			get { return ResourceManager.GetString("Warning", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Worst.</summary>
		internal static string Worst {
			get { return ResourceManager.GetString("Worst", resourceCulture); }
		}
	}
}
