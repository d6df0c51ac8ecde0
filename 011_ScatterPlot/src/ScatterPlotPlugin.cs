/*
 * Exposes scatter-plot creation as a value-list plugin. The attributes supply its ID, localized
 * descriptions and menu text, and Do passes every argument unchanged to
 * ScatterGraph.CreateScatterPlots and returns that call's list of controls.
 */
using System;
using System.Collections.Generic;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Types;
using System.Windows.Forms;
using KMB.Lib;
using DevExpress.XtraBars.Docking;
using log4net;
namespace ScatterPlot
{
	/// <summary>
	/// Plugin for Scatter Plot
	/// </summary>
	[PluginGen(1)]
	[PluginID(258)]
	[PluginDesc("Scatter Plot","Create Scatter Plot for selected Values.")]
	[PluginDesc("cs","Scatter Plot","Vytvoří 'Scatter Plot' pro vybrané Veličiny")]
	[PluginDesc("de","Scatter Plot","Streudiagramm für ausgewählte Werte erstellen.")]
	[PluginMenu("Create Scatter Plot")]
	[PluginMenu("cs","Vytvořit 'Scatter Plot'")]
	[PluginMenu("de","Streudiagramm erstellen")]
	public class ScatterPlotPlugin:IValueListFunction
	{
		public List<Control> Do(SmpMeasNameDB record,DateRange range,List<ArchProps> ArchProps,IDataSource ds,
			DockManager DM,IOperationManager opManager,IDisposable session,bool showMesages)
		{
			// The class has no fields, so each call is independent of earlier ones.
			return ScatterGraph.CreateScatterPlots(record,range,ArchProps,ds,DM,opManager,session,showMesages);
		}
	}
}
