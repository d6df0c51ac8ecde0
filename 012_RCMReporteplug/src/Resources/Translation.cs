namespace RCMReport.eplug.Resources {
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
					resourceMan = new global::System.Resources.ResourceManager("RCMReport.eplug.Resources.Translation", typeof(Translation).Assembly);
				return resourceMan;
			}
		}

		/// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups.</summary>
		internal static global::System.Globalization.CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>Looks up a localized string similar to Channel.</summary>
		internal static string Channel {
			get { return ResourceManager.GetString("Channel", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Critical.</summary>
		internal static string Critical {
			get { return ResourceManager.GetString("Critical", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Critical above {0} mA.</summary>
		internal static string CriticalAbove0MA {
			get { return ResourceManager.GetString("CriticalAbove0MA", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to End.</summary>
		internal static string End {
			get { return ResourceManager.GetString("End", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Extreme value [mA].</summary>
		internal static string ExtremeValueMA {
			get { return ResourceManager.GetString("ExtremeValueMA", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Low.</summary>
		internal static string Low {
			get { return ResourceManager.GetString("Low", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Low below {0} mA.</summary>
		internal static string LowBelow0MA {
			get { return ResourceManager.GetString("LowBelow0MA", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to OK.</summary>
		internal static string OK {
			get { return ResourceManager.GetString("OK", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Residual current (RCM) report.</summary>
		internal static string ResidualCurrentReport {
			get { return ResourceManager.GetString("ResidualCurrentReport", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Start.</summary>
		internal static string Start {
			get { return ResourceManager.GetString("Start", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to State.</summary>
		internal static string State {
			get { return ResourceManager.GetString("State", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to There is no required data to create the report in the following records.</summary>
		internal static string ThereIsNoRequiredDataToCreateReportInFollowedRecords {
			get { return ResourceManager.GetString("ThereIsNoRequiredDataToCreateReportInFollowedRecords", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Warning.</summary>
		internal static string Warning {
			get { return ResourceManager.GetString("Warning", resourceCulture); }
		}

		/// <summary>Looks up a localized string similar to Warning above {0} mA.</summary>
		internal static string WarningAbove0MA {
			get { return ResourceManager.GetString("WarningAbove0MA", resourceCulture); }
		}
	}
}
