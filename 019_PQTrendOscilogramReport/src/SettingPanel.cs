/*
 * Copies report options between a Setting object and the editor controls. RefreshSetting reads the
 * controls into the shared field, and RefreshUI writes it back to them. The setting property ties
 * these together: reading it refreshes from the controls first, and assigning it pushes the new
 * values into the UI. The cbShow choice enables or disables the oscillogram and trend editors, and
 * the trend-length spinner snaps to multiples of its increment at its range edges.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using KMB.GUILib.TT.Reports;

namespace PQTrendOscilogramReport
{
    public partial class SettingPanel : ReportPage
    {
        /// <summary>
        /// Stays null until the property is assigned or RefreshSetting creates one.
        /// </summary>
        private Setting set;

        public override string caption
        {
            get
            {
                return global::PQTrendOscilogramReport.Resources.Translation.PQTrendsOscillograms2;
            }
        }

        public override PageSetup setting
        {
            get
            {
                RefreshSetting();
                return set;
            }
            set
            {
                set = value as Setting;
                RefreshUI();
            }
        }

        public override void RefreshSetting()
        {
            if (set == null)
                set = new Setting();

            set.Show = cbShow.SelectedIndex;
            set.TrendSource = cbTrendSource.SelectedIndex;
            // The combo index starts at 0 and GraphsPerPage starts at 1, so index 0 stores 1;
            // RefreshUI subtracts 1 to undo this.
            set.GraphsPerPage = cbChartsPerPage.SelectedIndex + 1;
            set.OscBefore = (int)seOscilogramBefore.Value;
            set.OscAfter = (int)seOscilogramAfter.Value;
            set.OscLen = (int)seOscilogramChartLen.Value;
            set.TrendBefore = (int)seTrendBefore.Value;
            set.TrendAfter = (int)seTrendAfter.Value;
            set.TrendLen = (int)seTrendChartLen.Value;
        }

        public override void RefreshUI()
        {
            // With no Setting yet, the controls keep their current values.
            if (set == null)
                return;

            cbShow.SelectedIndex = set.Show;
            cbTrendSource.SelectedIndex = set.TrendSource;
            cbChartsPerPage.SelectedIndex = set.GraphsPerPage - 1;
            seOscilogramBefore.Value = set.OscBefore;
            seOscilogramAfter.Value = set.OscAfter;
            seOscilogramChartLen.Value = set.OscLen;
            seTrendBefore.Value = set.TrendBefore;
            seTrendAfter.Value = set.TrendAfter;
            seTrendChartLen.Value = set.TrendLen;
        }

        public override void LoadSetting()
        {
            // Assigning through the property, rather than the field, makes RefreshUI run.
            setting = new Setting(regKey);
        }

        public SettingPanel()
        {
            InitializeComponent();
        }

        private void cbShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = cbShow.SelectedIndex;

            // Index 0 enables both groups, 1 only the oscillogram group and 2 only the trend
            // group; any other index disables all of them, including charts per page.
            bool enableOsc = (index == 1) || (index == 0);
            bool enableTrend = (index == 2 || index == 0);

            seOscilogramAfter.Enabled = enableOsc;
            seOscilogramBefore.Enabled = enableOsc;
            seOscilogramChartLen.Enabled = enableOsc;

            seTrendAfter.Enabled = enableTrend;
            seTrendBefore.Enabled = enableTrend;
            seTrendChartLen.Enabled = enableTrend;
            cbTrendSource.Enabled = enableTrend;

            cbChartsPerPage.Enabled = enableOsc || enableTrend;
        }

        /// <summary>
        /// Designer values are Min 1, Increment 60 and Max 3600. Spinning up from 1 gives
        /// (1+59)/60*60 = 60, not 61. Spinning down from 3600 gives 3599/60*60 = 3540. Setting
        /// Handled suppresses the default step; any value away from the limits spins normally.
        /// </summary>
        private void seTrendChartLen_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            DevExpress.XtraEditors.SpinEdit tb = sender as DevExpress.XtraEditors.SpinEdit;
            int value = (int)tb.Value;
            if (e.IsSpinUp)
            {
                if ((decimal)value == tb.Properties.MinValue)
                {
                    int inc = (int)tb.Properties.Increment;
                    tb.Value = (value + inc - 1) / inc * inc;
                    e.Handled = true;
                }
            }
            else
            {
                if ((decimal)value == tb.Properties.MaxValue)
                {
                    int inc = (int)tb.Properties.Increment;
                    tb.Value = (value - 1) / inc * inc;
                    e.Handled = true;
                }
            }
        }
    }
}
