/*
 * Lets the user edit the RCM report options: three spin editors hold the critical, warning and low
 * limits, check boxes hold the on/off flags, and the radio group sets CalcFromMax. Assigning the
 * setting property stores the object and copies it into the controls. Reading it first copies the
 * controls back into that object, so the caller gets what is on screen. LoadSetting builds a
 * Setting from regKey and passes it through the same setter.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using KMB.GUILib.TT;
using ENVIS.Model;
using ENVIS.Facade.TT;
using ENVIS.Facade;
using KMB.Lib;

namespace RCMReport.eplug
{
    public partial class SettingPanel : KMB.GUILib.TT.Reports.ReportPage
    {
        /// <summary>
        /// Shared by RefreshSetting and RefreshUI; stays null until a setting is assigned or
        /// RefreshSetting creates one.
        /// </summary>
        private Setting set;

        public override string caption
        {
            get { return "RCM"; }
        }

        public override KMB.GUILib.TT.Reports.PageSetup setting
        {
            set
            {
                // A value that is not a Setting leaves this null, so RefreshUI then keeps the
                // controls unchanged.
                set = value as Setting;
                RefreshUI();
            }
            get
            {
                RefreshSetting();
                return set;
            }
        }
        
        public override void RefreshSetting()
        {
            // Creating a Setting here means the getter never returns null.
            if (set == null) set = new Setting();

            // Spin values are decimals narrowed to float; RefreshUI casts them back to decimal.
            set.CriticalLimit = (float)seError.Value ;
            set.WarningLimit = (float)seWarning.Value;
            set.LowLimit = (float)seLow.Value ;

            set.Critical = chkError.Checked;
            set.Warning = chkWarning.Checked;
            set.Low = chkLow.Checked;
            set.Percent = chkPercent.Checked;
            set.UseSavedLimits = chkUseSavedLimits.Checked;
            set.DetailedSummary = chkDetailedSummary.Checked;
            set.Details = chkDetails.Checked;
            set.HideOK = chkHideOK.Checked;
            set.CalcFromMax = (bool)rgSrc.EditValue;
        }

        public override void RefreshUI()
        {
            if (set == null) return;

            seError.Value = (decimal)set.CriticalLimit ;
            seWarning.Value = (decimal)set.WarningLimit ;
            seLow.Value =  (decimal)set.LowLimit;

            chkError.Checked = set.Critical;
            chkWarning.Checked = set.Warning;
            chkLow.Checked = set.Low;
            chkPercent.Checked = set.Percent;
            chkUseSavedLimits.Checked = set.UseSavedLimits;
            chkDetailedSummary.Checked = set.DetailedSummary;
            chkDetails.Checked= set.Details;
            chkHideOK.Checked = set.HideOK;
            rgSrc.EditValue = set.CalcFromMax;
        }

        public override void LoadSetting()
        {
            setting = new Setting(regKey);
        }
    
        public SettingPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These run whenever a check box's state changes, including changes made by RefreshUI, so
        /// loading a setting also updates which editors are enabled.
        /// </summary>
        private void chkError_CheckedChanged(object sender, EventArgs e)
        {
            seError.Enabled = chkError.Checked;
        }

        private void chkWarning_CheckedChanged(object sender, EventArgs e)
        {
            seWarning.Enabled = chkWarning.Checked;
        }

        private void chkLow_CheckedChanged(object sender, EventArgs e)
        {
            seLow.Enabled = chkLow.Checked;
        }

        /// <summary>
        /// The percent option can only be edited while the detailed summary is ticked.
        /// </summary>
        private void chkDetailedSummary_CheckedChanged(object sender, EventArgs e)
        {
            chkPercent.Enabled = chkDetailedSummary.Checked;
        }
    }
}
