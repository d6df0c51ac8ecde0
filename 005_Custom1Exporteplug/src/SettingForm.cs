/*
 * Loads the export settings, which are saved as one pipe-separated string, into the radio group,
 * the two date editors and two rows of check boxes. On OK it writes the settings back in the same
 * format and leaves them in public fields for the caller. The string has the form
 * "index|fromTicks|toTicks|downloadMask|clearMask", e.g.
 * "2|637000000000000000|637000864000000000|3|0". Any parse failure, such as a stored empty string
 * (Split yields one field, so Data[1] throws), is swallowed, and the fields set before the failure
 * stay applied.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ENVIS.Model;
using KMB.Lib;
using static Custom1Export.eplug.Custom1Export;

namespace Custom1Export.eplug
{
    public partial class SettingForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Filled by bOK_Click and read by the caller once the form closes; until then FromTime and
        /// ToTime hold the construction time.
        /// </summary>
        public Custom1Export.Emode mode;
        public DateTime FromTime = DateTime.Now;
        public DateTime ToTime = DateTime.Now;
        public int Download;
        public int Clear;

        public SettingForm()
        {
            InitializeComponent();
            try
            {
                string sData = RegENVIS.Read("Export\\Custom1Export", "Setting", "");
                // Data[0] is the radio index; Data[1] and Data[2] are DateTime tick counts;
                // Data[3] and Data[4] are Eparts bit masks.
                String[] Data = sData.Split(new Char[] { '|' });

                if (Data[0] == "0")
                {
                    this.rExport.SelectedIndex = 0;
                }
                if (Data[0] == "1")
                {
                    this.rExport.SelectedIndex = 1;
                }
                if (Data[0] == "2")
                {
                    this.rExport.SelectedIndex = 2;
                }
                
                // Ticks are stored as decimal text; a non-numeric or negative field throws here,
                // so the masks that follow are not loaded.
                ADdateEdit.DateTime = new DateTime((long)Convert.ToUInt64(Data[1]));
                ADdateEdit2.DateTime = new DateTime((long)Convert.ToUInt64(Data[2]));
                
                /* stahnout */
                Download = Convert.ToInt32(Data[3]);
                /* smazat */
                Clear = Convert.ToInt32(Data[4]);

                // Each check box reflects one Eparts flag in the mask, so a mask that ORs
                // Histogram and electricity_all checks both boxes.
                if ((Download & (int)Eparts.Histogram) > 0)
                {
                     cDh.Checked = true;
                }
                if ((Download & (int)Eparts.Histogram_maxima) > 0)
                {
                    cDhm.Checked = true;
                }
                if ((Download & (int)Eparts.electricity_all) > 0)
                {
                    cDe.Checked = true;
                }                
                if ((Clear & (int)Eparts.Histogram) > 0)
                {
                    cEh.Checked = true;
                }
                if ((Clear & (int)Eparts.Histogram_maxima) > 0)
                {
                    cEhm.Checked = true;
                }
                if ((Clear & (int)Eparts.electricity_all) > 0)
                {
                    cEe.Checked = true;
                }
            }
            catch { }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Rebuilt in the order the constructor parses: index, from ticks, to ticks, download
            // mask, clear mask.
            string Sarchive = "";
            Download = 0;
            Clear = 0;
            // When no item is selected, none of these branches runs, mode keeps its value and the
            // first field is saved empty.
            if (this.rExport.SelectedIndex == 0) { this.mode = Emode.Lehky; Sarchive += "0"; }
            if (this.rExport.SelectedIndex == 1) { this.mode = Emode.Tezky; Sarchive += "1"; }
            if (this.rExport.SelectedIndex == 2) { this.mode = Emode.Custom; Sarchive += "2"; }
            Sarchive += "|";

            FromTime = ADdateEdit.DateTime;
            Sarchive += FromTime.Ticks.ToString();
            Sarchive += "|";
            
            ToTime = ADdateEdit2.DateTime;
            Sarchive += ToTime.Ticks.ToString();
            Sarchive += "|";

            /* stahnout */
            if (cDh.Checked) { Download |= (int)Eparts.Histogram; }
            if (cDhm.Checked) { Download |= (int)Eparts.Histogram_maxima; }
            if (cDe.Checked) { Download |= (int)Eparts.electricity_all; }

            Sarchive += Download.ToString();
            Sarchive += "|";
            /* smazat */
            if (cEh.Checked) { Clear |= (int)Eparts.Histogram; }
            if (cEhm.Checked) { Clear |= (int)Eparts.Histogram_maxima; }
            if (cEe.Checked) { Clear |= (int)Eparts.electricity_all; }

            Sarchive += Clear.ToString();
            
            /* zapis do reg */
            RegENVIS.writeString("Export\\Custom1Export", "Setting", Sarchive);
            // The caller reads mode, times and masks after this returns.
            Close();
        }

        private void rExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the custom choice widens the form so that the date editors and check-box
            // groups, placed right of the radio group, become visible.
            if (this.rExport.SelectedIndex == 2)
            {
                this.Size = new Size(417, 206);
            }
            else 
            {  
                this.Size = new Size(138,182);
            }
        }
    }
}
