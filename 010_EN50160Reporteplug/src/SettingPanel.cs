/*
 * Mirrors a Setting object into the panel's controls and back, and keeps the last PQ limit
 * configuration in a file under local application data. Assigning the setting property stores the
 * object and fills the controls through RefreshUI; reading it first copies the controls back
 * through RefreshSetting, so callers always get the current choices. LoadSetting builds the
 * setting from regKey and then replaces pqConf from the file, and the PQ button edits and saves
 * that same pqConf. The check and value handlers all end in CheckSome, which keeps at least one
 * report section and one item in the active section selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KMB.GUILib.TT.Reports;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.IO;
using KMB.Structures.SMP;
using KMB.Structures;
using KMB.GUILib;
using ENVIS.Model;
using ENVIS.Facade;

namespace EN50160Report.eplug
{
    public partial class SettingPanel : ReportPage
    {
        public override string caption
        {
            get { return "EN50160"; }
        }

        /// <summary>
        /// Creates the Setting on first use and overwrites every field from the controls. Data
        /// source index 1 sets UsePQMain and any other index clears it. The spin edits allow at
        /// most 1000, so the ushort casts keep their value.
        /// </summary>
        public override void RefreshSetting()
        {
            if (set == null) set = new Setting();
            set.UsePQMain = cPQDataSource.SelectedIndex == 1;
            set.UseCustomLimits = cPQconfig.Checked;
            set.ShowGraph = cbShowGraph.Checked;
            set.ShowGraphLegend = cbShowGraphLegend.Checked;
            set.ShowTable = cbShowTable.Checked;
            set.ShowHarmTable = cbShowHarmLimits.Checked;
            set.ShowDISDIP = cbShowEventTable.Checked;
            set.pqConf = pqConf;
            set.ZeroValue = cbZero.Text;
            set.MaxOver = (ushort)seOver.Value;
            set.MaxUnder = (ushort)seUnder.Value;
            set.Selection = (byte)cbSelection.SelectedIndex;
            set.Sort = (byte)cbSort.SelectedIndex;
            set.HideOK = chkHideOK.Checked;

            set.ShowSumPQ = chkShowPQ.Checked;
            set.ShowSumUnder = chkShowUndervoltage.Checked;
            set.ShowSumOver = chkShowOvervoltage.Checked;

            set.Summary = chkSummary.Checked;
            set.Details = chkDetails.Checked;

            // Stores the plugin's str rather than its displayed localized text, so a saved list
            // still matches when the UI language changes.
            List<string> plugNames = new List<string>();
            foreach (CheckedListBoxItem it in chkPlugins.CheckedItems)
                plugNames.Add((it.Value as StringLocal).str);
            set.plugs = plugNames.ToArray();
        }

        public override void RefreshUI()
        {
            if (set == null) return;
            cPQDataSource.SelectedIndex = set.UsePQMain ? 1 : 0;
            cPQconfig.Checked = set.UseCustomLimits;
            pqConf = set.pqConf;
            cbShowGraph.Checked = set.ShowGraph;
            cbShowGraphLegend.Checked = set.ShowGraphLegend;
            cbShowTable.Checked = set.ShowTable;
            cbShowHarmLimits.Checked = set.ShowHarmTable;
            cbShowEventTable.Checked = set.ShowDISDIP;
            cbZero.Text = set.ZeroValue;
            seOver.Value = set.MaxOver;
            seUnder.Value = set.MaxUnder;
            // Both combos hold two items, so a stored value of 2 or more, for example 255, falls
            // back to the first item.
            cbSort.SelectedIndex = set.Sort >= 2 ? 0 : set.Sort;
            cbSelection.SelectedIndex = set.Selection >= 2 ? 0 : set.Selection;
            
            chkHideOK.Checked = set.HideOK;
            chkShowPQ.Checked = set.ShowSumPQ;
            chkShowUndervoltage.Checked = set.ShowSumUnder;
            chkShowOvervoltage.Checked = set.ShowSumOver;

            chkSummary.Checked = set.Summary;
            chkDetails.Checked = set.Details;
            
            string[] plg = set.plugs;
            // All items are unchecked first, so plugins missing from the saved list end up
            // unchecked. A null or empty list leaves every item unchecked.
            chkPlugins.UnCheckAll();
            if (plg != null && plg.Length > 0)
            {
                foreach (CheckedListBoxItem it in chkPlugins.Items)
                {
                    string name = (it.Value as StringLocal).str;
                    if (Array.Exists(plg, (str) => str == name))
                        it.CheckState = CheckState.Checked;
                }
            }
        }
        /// <summary>
        /// The getter syncs from the controls before returning. The setter uses an as cast, so a
        /// value that is not a Setting becomes null and RefreshUI returns early, leaving the
        /// controls as they were.
        /// </summary>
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

        /// <summary>
        /// Assigning through the property runs RefreshUI, which sets pqConf from the loaded
        /// setting. The file read afterwards then replaces pqConf. A failed read is ignored, and
        /// the value from the setting stays.
        /// </summary>
        public override void LoadSetting()
        {
            setting = new Setting(regKey);
            if (File.Exists(LastPositionFile))
            {
                try
                {
                    FileStream f1 = File.Open(LastPositionFile, FileMode.Open);
                    pqConf = KmbStructure.loadStructureFromStream(f1, typeof(SmpPqSettings)) as SmpPqSettings;
                    f1.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The same path is read in LoadSetting and written after the PQ dialog is confirmed.
        /// </summary>
        string LastPositionFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\ReportPQSetting.xml";
        Setting set;
        SmpPqSettings pqConf;
        /// <summary>
        /// GrafPlugin is always put first in the list, ahead of the discovered IValueListFunction
        /// plugins. A plugin is left out of the list when its first PluginGenAttribute has bit 0
        /// set.
        /// </summary>
        public SettingPanel()
        {
            InitializeComponent();
          
            List<PluginInfo> infoPlugins = PluginCollection.GetPlugins<IValueListFunction>();
            if (infoPlugins == null) infoPlugins = new List<PluginInfo>();
                infoPlugins.Insert(0,new PluginInfo(typeof(GrafPlugin)));
            if (infoPlugins != null && infoPlugins.Count > 0)
            {
                chkPlugins.Visible = true;
                List<PluginGenAttribute> lgen;
                foreach (PluginInfo pl in infoPlugins)
                {
                    lgen = pl.GetAtributes<PluginGenAttribute>();
                    if (lgen != null && lgen.Count > 0 && (lgen[0].Val & 1u) == 1u)
                        continue;
                    chkPlugins.Items.Add(new StringLocal() { str = pl.Name, Local = pl.NameLocalized });
                }
            }
        }

        /// <summary>
        /// The list shows Local through ToString, while saving and matching use str.
        /// </summary>
        public class StringLocal
        {
            public string str, Local;
            public override string ToString()
            {
                return Local;
            }
        }

        /// <summary>
        /// With no configuration yet, this starts from default values. Otherwise it edits a copy
        /// rebuilt from the byte array and assigns NomU again from the value read before the copy.
        /// On OK it takes the edited settings from the panel and writes them to LastPositionFile,
        /// ignoring write errors. It then checks cPQconfig so the custom limits are used.
        /// </summary>
        private void bPQconfig_Click(object sender, EventArgs e)
        {
            SmpIdentifyDB devinfo = new SmpIdentifyDB();
            if (pqConf == null)
            {
                pqConf = new SmpPqSettings();
                pqConf.SetDefaultValues();
            }
            else
            {
                float nom = pqConf.NomU;
                pqConf = new SmpPqSettings(pqConf.toByteArray());
                pqConf.NomU = nom;
            }

            SettingFormManaged f = new SettingFormManaged(
                SettingFormManaged.EConfig.REPORT_REMOTE,
                false,
                pqConf, devinfo);
            SmpPqSettingsPanel pq = f.aP as SmpPqSettingsPanel;
            if (pq != null) pq.ShowNomU();

            if (f.ShowDialog() == DialogResult.OK)
            {
                if (pq != null)
                    pqConf = pq.pqSettings;
                if (pqConf != null)
                {
                    try
                    {
                        FileStream f1 = File.Create(LastPositionFile);
                        KmbStructure.saveStructureToStream(f1, pqConf);
                        f1.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
                cPQconfig.Checked = true;
            }
        }
        private void cPQDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbShowGraph_CheckedChanged(object sender, EventArgs e)
        {
            cbShowGraphLegend.Enabled = cbShowGraph.Checked;
            CheckSome(sender);
        }

        private void cbShowTable_CheckedChanged(object sender, EventArgs e)
        {
            cbShowHarmLimits.Enabled = cbShowTable.Checked;
            CheckSome(sender);
        }

        private void cbShowEventTable_CheckedChanged(object sender, EventArgs e)
        {
            cbZero.Enabled = cbShowEventTable.Checked;
            CheckSome(sender);
        }

        /// <summary>
        /// First rule: if both sections are off, it turns back on the one the user did not just
        /// change, so unchecking Summary turns on Details. Second rule: if the active section has
        /// no content, it checks a default item. Spin values above zero count as detail content.
        /// Setting Checked fires the handlers again, which call back into this method until the
        /// early return is met. Example: with Summary on and only PQ checked, unchecking PQ checks
        /// Overvoltage.
        /// </summary>
        private void CheckSome(object sender)
        {
            if(!chkDetails.Checked && !chkSummary.Checked)
            {
                if (sender == chkSummary) chkDetails.Checked = true;
                else chkSummary.Checked = true;
            }

            if (((cbShowGraph.Checked || cbShowTable.Checked || cbShowEventTable.Checked || seOver.Value > 0 || seUnder.Value > 0) && chkDetails.Checked)
                || ((chkShowPQ.Checked || chkShowUndervoltage.Checked || chkShowOvervoltage.Checked) && chkSummary.Checked))
                return;

            if(chkSummary.Checked)
            {
                if (sender == chkShowPQ) chkShowOvervoltage.Checked = true;
                else chkShowPQ.Checked = true;
                return;
            }

            if (sender == cbShowGraph) cbShowEventTable.Checked = true;
            else cbShowGraph.Checked = true;            
        }  

        /// <summary>
        /// The designer also wires seOver to this handler, so both limits trigger the same check.
        /// </summary>
        private void seUnder_EditValueChanged(object sender, EventArgs e)
        {
            CheckSome(sender);
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            panelDetails.Enabled = chkDetails.Checked;
            CheckSome(sender);
        }

        private void chkSummary_CheckedChanged(object sender, EventArgs e)
        {
            panelSummary.Enabled = chkSummary.Checked;
            CheckSome(sender);
        }

        /// <summary>
        /// All three summary checkboxes use this handler.
        /// </summary>
        private void chkShowPQ_CheckedChanged(object sender, EventArgs e)
        {
            CheckSome(sender);
        }
    }
}
