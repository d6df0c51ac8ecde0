using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KMB.Types;
using ENVIS.Facade;
using ENVIS.Model;

namespace Histogram
{
	#region Plugin

	/// <summary>
	/// PluginID 257 identifies the add-in to the host; the menu and description attributes supply
	/// the English, Czech and German texts.
	/// </summary>
	[PluginID(257), 
PluginMenu("Create Histogram"),
PluginMenu("cs", "Vytvořit Histogram"),
PluginDesc("Histogram", "Create histogram for selected Values."),
PluginDesc("cs", "Histogram", "Vytvoří histogram pro vybrané Veličiny"),
PluginMenu("de", "Histogramm erstellen"),
PluginDesc("de", "Histogramm", "Histogramm für ausgewählte Werte erstellen.")
	]
	public class HistogramPlugin : IValueListFunction
	{
		#region Methods
		/// <summary>
		/// Metoda, která zobrazí list s daty pro vybrané objekty.
		/// </summary>
		/// <param name="record">Objekt pro který je histogram generován</param>
		/// <param name="range">Interval pro který je histogram generován</param>
		/// <param name="ArchProps">Pole archivů které se mají zobrazit</param>
		/// <param name="ds">Připojení k databázi archivů</param>
		/// <param name="DM">Dock manažer</param>
		/// <param name="showMesages">Zobrazovat Message Boxy</param>
		public List<Control> Do(SmpMeasNameDB record, DateRange range, List<ArchProps> ArchProps, IDataSource ds, DevExpress.XtraBars.Docking.DockManager DM, IOperationManager opManager, System.IDisposable session, bool showMesages)
		{
			// All the work is handed to HistogramGraph.CreateHistograms with the same arguments in
			// the same order, and the controls it creates are returned to the host.
			return HistogramGraph.CreateHistograms(record, range, ArchProps, ds, DM, opManager, session, showMesages);
		}
		#endregion
	}

	#endregion
}
