/*
 * Declares a PQDIF export plugin to the host through its attributes and IExportPlugin members,
 * giving the archive kinds it accepts and its file-dialog filter. Export hands all the work to
 * PQDif.Export and passes it only the first record.
 */
using System;
using System.Windows.Forms;
using ENVIS.Facade;
using ENVIS.Model;
using KMB.Structures.SMP;
using KMB.Types;

namespace PQDif {
	[PluginID(1537)]
	[PluginDesc("PQDIF",
		"Export One Record with multiple archives to PQDIF format (IEEE 1159.3).\r\n" +
		"Each Archive is saved as new 'Observation'.")]
	[PluginDesc("de", "PQDIF",
		"Datensatz mit mehreren Archiven in nach PQDIF exportieren (IEEE 1159.3).\r\n" +
		"Jedes Archiv wird separat gespeichert.")]
	[PluginDesc("cs", "PQDIF",
		"Umožňuje exportovat jeden záznam s více archivy do souboru ve formátu PQDIF (IEEE 1159.3).\r\n" +
		"Každý archiv je uložen v novém 'Observation'.")]
	public class PQDifExport : IExportPlugin {
		public PQDifExport() {}
		#region IExportPlugin Members
		/// <summary>
		/// False matches Export, which reads only record[0], so the record array must hold at least
		/// one element or an IndexOutOfRangeException follows.
		/// </summary>
		public bool SupportMultyRecords { get { return false; } }
		public bool SupportProps { get { return true; } }
		public SmpArchiveTypes[] SupportedArchives {
			get {
				return new SmpArchiveTypes[] {
					SmpArchiveTypes.Trend,
					default(SmpArchiveTypes),
					SmpArchiveTypes.Trend2,
					SmpArchiveTypes.Flc,
					SmpArchiveTypes.Record,
					SmpArchiveTypes.Trigger,
					SmpArchiveTypes.Harmonic,
					SmpArchiveTypes.Disturbance,
					SmpArchiveTypes.Wave,
					SmpArchiveTypes.Waveform,
				};
			}
		}
		public bool ShowMainConfig { get { return true; } }

		public string GetFilter() {
			// Follows the WinForms filter syntax "label|pattern", so dialogs show the translated
			// name and match *.pqd files.
			return Resources.Translation.IEEEPQDIFFile + " (*.pqd)|*.pqd";
		}
		public SettingPanel CreatePanel() {
			return null;
		}
		public Type GetSettingType() {
			return null;
		}
		public DateRange Export(string fileName, ExportConfig config, SmpArchiveTypes[] archList, string[] Props,
			DateRange dr, SmpArcConfig arc, SmpMeasNameDB[] record,
			IDataSource ds, IOperationManager OM, IDisposable session, ref bool transactionStarted, Form parentForm,
			ref ResultEnum Auto, bool firstArchOnly) {

			// Only CreateEmptyFiles is read from config. The ref arguments let the callee's
			// changes to transactionStarted and Auto reach the caller.
			return PQDif.Export(fileName, archList, Props, dr, arc, record[0],
				ds, OM, session, ref transactionStarted, parentForm,
				ref Auto, config.CreateEmptyFiles, firstArchOnly);
		}
		#endregion
	}
}
