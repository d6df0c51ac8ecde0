/*
 * Moves data both ways between the panel's editors and an IdentifyNeQual setting. The constructor
 * builds the controls and then adds input masks. GetSetting reads every editor into a new
 * IdentifyNeQual. SetSetting writes such an object back into the editors. Combo choices are stored
 * as their item index, not their text, so the order of the combo items must stay fixed.
 */
using ENVIS.Facade;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ENVIS.Model;
using DevExpress.XtraEditors.DXErrorProvider;
using static NeQualExport.eplug.NeQualExport;

namespace NeQualExport.eplug
{
    public partial class NeQualSetting : SettingPanel
    {

        public NeQualSetting()
		{
            // This must run first, because the mask settings below change controls that only exist
            // after it.
            InitializeComponent();

            // set edit mask for plant identifier
            tePlantIdentifier.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Regular;
            // The mask is "CH" plus nine digits, 11 characters, which matches the designer's
            // MaxLength of 11 and its default "CH000000000".
            tePlantIdentifier.Properties.Mask.EditMask = "CH\\d\\d\\d\\d\\d\\d\\d\\d\\d";
            tePlantIdentifier.Properties.Mask.PlaceHolder = '0';
            tePlantIdentifier.Properties.Mask.IgnoreMaskBlank = false;

            teCoordinates.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Regular;
            // The mask is N, seven digits, E, eight digits: 17 characters, the same shape as the
            // designer default "N0000000E00000000".
            teCoordinates.Properties.Mask.EditMask = "N\\d\\d\\d\\d\\d\\d\\dE\\d\\d\\d\\d\\d\\d\\d\\d";
            teCoordinates.Properties.Mask.PlaceHolder = '0';
            teCoordinates.Properties.Mask.IgnoreMaskBlank = false;
		}

        /// <summary>
        /// returns the setting variables from the GUI
        /// </summary>
        /// <returns></returns>
        public override IExportSetting GetSetting()
		{
            //construct and fill the dto
            IdentifyNeQual id = new IdentifyNeQual();
            
            id.PlantIdentifier = tePlantIdentifier.Text;
            id.PlantName = tePlantName.Text;
            id.MeasurementLocation = teMeasurementLocation.Text;
            id.CommentOnLocation = teCommentOnLocation.Text;
            id.Street = teStreet.Text;
            id.No = teNo.Text;
            // The spin editor's MaxValue is 9999, and casting decimal to int drops any fraction.
            id.PostalCode = (int)sePostalCode.Value;
            id.CityTown = teCityTown.Text;
            id.Coordinates = teCoordinates.Text;
            // SelectedIndex is -1 when nothing is selected, and the unchecked cast turns that into
            // 255.
            id.MeasurementRegion = (byte)cbMeasurementRegion.SelectedIndex;
            id.CustomerStructure = (byte)cbCustomerStructure.SelectedIndex;
            id.DEAavailable = chkDEAavailable.Checked;
            id.Reason = (byte)cbReason.SelectedIndex;
            id.ShortCircuitPower = (float)seShortCircuit.Value;
            return id;
		}

        /// <summary>
        /// sets the gui variables from the saved setting
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public override bool SetSetting(IExportSetting setting)
		{
            // The as cast gives null for a null setting or another type, so the editors stay
            // unchanged and false is returned.
            IdentifyNeQual eSetting = setting as IdentifyNeQual;
            if (eSetting != null)
            {
                // fill the gui
                tePlantIdentifier.Text = eSetting.PlantIdentifier;
                tePlantName.Text = eSetting.PlantName;
                teMeasurementLocation.Text = eSetting.MeasurementLocation;
                teCommentOnLocation.Text = eSetting.CommentOnLocation;
                teStreet.Text = eSetting.Street;
                teNo.Text = eSetting.No;
                sePostalCode.Value = eSetting.PostalCode;
                teCityTown.Text = eSetting.CityTown;
                teCoordinates.Text = eSetting.Coordinates;
                // The index picks the item at that position in the combo list, so it relies on the
                // item order used when the setting was saved.
                cbMeasurementRegion.SelectedIndex = eSetting.MeasurementRegion;
                cbCustomerStructure.SelectedIndex = eSetting.CustomerStructure;
                chkDEAavailable.Checked = eSetting.DEAavailable;
                cbReason.SelectedIndex = eSetting.Reason;
                seShortCircuit.Value = (decimal)eSetting.ShortCircuitPower;

                return true;
            }
            return false;
		}
    }
}
