using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ENVIS.Model;
using ENVIS.Facade;

using StatsGraf;

namespace StatsGraf.eplug
{
    /// <summary>
    /// Statistical graph plugin
    /// </summary>
    [PluginDesc("Statistical Graph", "Create graph with minimal, average and maximal value for selected Values.")]
    [PluginDesc("cs", "Statistický graf", "Vytvoří graf s minimální, průměrnou a maximální hodnotou pro vybrané veličiny")]
    [PluginDesc("de", "Statistische Graphen", "Graph mit Min, Max und AVG für ausgewählte Werte erstellen.")]
    [PluginMenu("Create Statistical Graph")]
    [PluginMenu("de", "Statistischen Graphen erstellen")]
    [PluginMenu("cs", "Vytvořit statistický graf")]
    [PluginID(260)]
    public class StatsGrafPlugin : IValueListFunction
    {
        /// <summary>
        /// Create Statistical Graph
        /// </summary>
        /// <param name="record">Measuring Instant</param>
        /// <param name="range">Range</param>
        /// <param name="ArchProps">Selected archive properties</param>
        /// <param name="ds">Data source</param>
        /// <param name="DM">DockManager for Preview form</param>
        /// <param name="opManager">Operation manager</param>
        /// <param name="session">Session</param>
        /// <param name="showMesages">Show messages</param>
        /// <returns>Created controls</returns>
        public System.Collections.Generic.List<Control> Do(SmpMeasNameDB record, KMB.Types.DateRange range, List<ArchProps> ArchProps, ENVIS.Facade.IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM, ENVIS.Facade.IOperationManager opManager, IDisposable session, bool showMesages)
        {
            // All arguments, including the showMesages flag and the session, pass through
            // unchanged, and the list of controls that StatsGraf.CreateGraf builds is returned as
            // is. Any check on the record, the date range or an empty property list has to happen
            // in CreateGraf or before Do is called, because this method adds none. The PluginID
            // value and the language-keyed PluginDesc and PluginMenu attributes on this class
            // supply its identity and localized texts.
            return StatsGraf.CreateGraf(record, range, ArchProps, ds, DM, opManager, session, showMesages);
        } // Do

    } //StatsGrafPlugin
}
