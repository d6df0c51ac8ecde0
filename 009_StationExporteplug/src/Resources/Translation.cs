// The plug-in's strongly-typed texts; the values are in Translation.resx beside this file.
namespace StationExport.eplug.Resources
{
    internal class Translation
    {
        static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if( resourceMan == null )
                    resourceMan = new global::System.Resources.ResourceManager( "StationExport.eplug.Resources.Translation", typeof( Translation ).Assembly );
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>Looks up a localized string similar to Active energy export.</summary>
        internal static string ActiveEnergyExport { get { return ResourceManager.GetString( "ActiveEnergyExport", Culture ); } }

        /// <summary>Looks up a localized string similar to Active energy import.</summary>
        internal static string ActiveEnergyImport { get { return ResourceManager.GetString( "ActiveEnergyImport", Culture ); } }

        /// <summary>Looks up a localized string similar to Export statistics of records is limited in this unregistered version of Station Export plugin. Please apply for licence for unlimited features.</summary>
        internal static string ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPleaseApplyForLicenceForUnlimitedFeatures { get { return ResourceManager.GetString( "ExportStatisticsOfRecordsIsLimitedInThisUnregisteredVersionOfStationExportPluginPleaseApplyForLicenceForUnlimitedFeatures", Culture ); } }

        /// <summary>Looks up a localized string similar to Interval.</summary>
        internal static string Interval { get { return ResourceManager.GetString( "Interval", Culture ); } }

        /// <summary>Looks up a localized string similar to Max active power.</summary>
        internal static string MaxActivePower { get { return ResourceManager.GetString( "MaxActivePower", Culture ); } }

        /// <summary>Looks up a localized string similar to Max apparent power.</summary>
        internal static string MaxApparentPower { get { return ResourceManager.GetString( "MaxApparentPower", Culture ); } }

        /// <summary>Looks up a localized string similar to Max current.</summary>
        internal static string MaxCurrent { get { return ResourceManager.GetString( "MaxCurrent", Culture ); } }

        /// <summary>Looks up a localized string similar to Max voltage L-L.</summary>
        internal static string MaxVoltageLL { get { return ResourceManager.GetString( "MaxVoltageLL", Culture ); } }

        /// <summary>Looks up a localized string similar to Min active power.</summary>
        internal static string MinActivePower { get { return ResourceManager.GetString( "MinActivePower", Culture ); } }

        /// <summary>Looks up a localized string similar to Min voltage L-L.</summary>
        internal static string MinVoltageLL { get { return ResourceManager.GetString( "MinVoltageLL", Culture ); } }

        /// <summary>Looks up a localized string similar to Model.</summary>
        internal static string Model { get { return ResourceManager.GetString( "Model", Culture ); } }

        /// <summary>Looks up a localized string similar to Object.</summary>
        internal static string Object { get { return ResourceManager.GetString( "Object", Culture ); } }

        /// <summary>Looks up a localized string similar to PQ events.</summary>
        internal static string PQEvents { get { return ResourceManager.GetString( "PQEvents", Culture ); } }

        /// <summary>Looks up a localized string similar to Reactive energy capacitive.</summary>
        internal static string ReactiveEnergyCapacitive { get { return ResourceManager.GetString( "ReactiveEnergyCapacitive", Culture ); } }

        /// <summary>Looks up a localized string similar to Reactive energy inductive.</summary>
        internal static string ReactiveEnergyInductive { get { return ResourceManager.GetString( "ReactiveEnergyInductive", Culture ); } }

        /// <summary>Looks up a localized string similar to Record name.</summary>
        internal static string RecordName { get { return ResourceManager.GetString( "RecordName", Culture ); } }

        /// <summary>Looks up a localized string similar to Report of the highest mean values.</summary>
        internal static string ReportOfTheHighestMeanValues { get { return ResourceManager.GetString( "ReportOfTheHighestMeanValues", Culture ); } }

        /// <summary>Looks up a localized string similar to Station export CSV file.</summary>
        internal static string StationExportCsvFile { get { return ResourceManager.GetString( "StationExportCsvFile", Culture ); } }

        /// <summary>Looks up a localized string similar to Station export XLS file.</summary>
        internal static string StationExportXlsFile { get { return ResourceManager.GetString( "StationExportXlsFile", Culture ); } }

        /// <summary>Looks up a localized string similar to Stations report.</summary>
        internal static string StationsReport { get { return ResourceManager.GetString( "StationsReport", Culture ); } }

        /// <summary>Looks up a localized string similar to Warning.</summary>
        internal static string Warning { get { return ResourceManager.GetString( "Warning", Culture ); } }
    }
}
