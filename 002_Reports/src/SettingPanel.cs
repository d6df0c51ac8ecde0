/*
 * Edits a Setting through DevExpress controls: a checked list of event types, a two-item phase
 * list and two spin editors in seconds. The setting getter copies the controls into the Setting
 * via RefreshSetting before returning it. The setter stores the object and pushes it into the
 * controls via RefreshUI, and LoadSetting goes through that setter with a Setting read under
 * regKey. Seconds in the editors become milliseconds in the Setting. Event handlers keep at least
 * one item checked in each list, keep the minimum at or below the maximum, and show the maximum as
 * ∞ above 86400 seconds.
 */
namespace Reports {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ENVIS.Model;
    using KMB.GUILib.TT.Reports;
    using Reports.Resources;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;

    public class SettingPanel : ReportPage {

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.CheckedListBoxControl chkEvents;
        private DevExpress.XtraEditors.CheckedListBoxControl chkPhase;
        private DevExpress.XtraEditors.LabelControl lPhase;
        private DevExpress.XtraEditors.LabelControl lEventTypes;
        private DevExpress.XtraEditors.SpinEdit seMinInterval;
        private DevExpress.XtraEditors.LabelControl lMinimumInterval;
        private DevExpress.XtraEditors.LabelControl lSeconds;
        private DevExpress.XtraEditors.LabelControl lMaximum;
        private DevExpress.XtraEditors.SpinEdit seMaxInterval;

        /// <summary>
        /// Working Setting shared by the property, RefreshSetting and RefreshUI. It is null until
        /// setting is assigned or RefreshSetting creates one.
        /// </summary>
        private Setting set;

        #region constructors and destructor
        public SettingPanel() {
            InitializeComponent();

            Dictionary<byte, string> eventTable = SmpArchivePQEventDB.eventTypeTable;
            if (eventTable != null) {
                List<byte> keys = new List<byte>();
                List<string> values = new List<string>();
                string value;
                // The designer items are replaced only when the table holds all of codes 5, 3, 2
                // and 1, since each lookup is nested in the previous one. If any code is missing,
                // the resource-text items stay; their Value is null, so RefreshSetting collects
                // nothing from them and RefreshUI unchecks them.
                if (eventTable.TryGetValue((byte)5, out value)) {
                    keys.Add(5);
                    values.Add(value);
                    if(eventTable.TryGetValue((byte)3, out value)) {
                        keys.Add(3);
                        values.Add(value);
                        if(eventTable.TryGetValue((byte)2, out value)) {
                            keys.Add(2);
                            values.Add(value);
                            if(eventTable.TryGetValue((byte)1, out value)) {
                                keys.Add(1);
                                values.Add(value);
                                chkEvents.Items.Clear();
                                int count = keys.Count;
                                for (int i = 0; i < count; i++) {
                                    // Each item carries the byte code as Value and the table text
                                    // as description, in the order 5, 3, 2, 1, all initially
                                    // checked.
                                    chkEvents.Items.Add(keys[i], values[i], CheckState.Checked, true);
                                }
                            }
                        }
                    }
                }
            }

            lMinimumInterval.Text = Translation.MinimumInterval + ":";
            lMaximum.Text = Translation.MaximumInterval + ":";
            string tooltip = string.Format(Translation.FromTheEvaluationAreExcludedEventsShorterThanThe0AndLongerThanThe1IfThe1GreaterThan86400SoItsValueIsIgnored, Translation.MinimumInterval, Translation.MaximumInterval);
            seMinInterval.ToolTip = tooltip;
            seMaxInterval.ToolTip = tooltip;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingPanel));
            this.chkEvents = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.chkPhase = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.lPhase = new DevExpress.XtraEditors.LabelControl();
            this.lEventTypes = new DevExpress.XtraEditors.LabelControl();
            this.seMinInterval = new DevExpress.XtraEditors.SpinEdit();
            this.lMinimumInterval = new DevExpress.XtraEditors.LabelControl();
            this.lSeconds = new DevExpress.XtraEditors.LabelControl();
            this.lMaximum = new DevExpress.XtraEditors.LabelControl();
            this.seMaxInterval = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPhase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxInterval.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEvents
            // 
            this.chkEvents.AccessibleDescription = null;
            this.chkEvents.AccessibleName = null;
            resources.ApplyResources(this.chkEvents, "chkEvents");
            this.chkEvents.BackgroundImage = null;
            this.chkEvents.CheckOnClick = true;
            this.chkEvents.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkEvents.Items")),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkEvents.Items1")),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkEvents.Items2")),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkEvents.Items3"))});
            this.chkEvents.Name = "chkEvents";
            this.chkEvents.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.chkPhase_ItemCheck);
            // 
            // chkPhase
            // 
            this.chkPhase.AccessibleDescription = null;
            this.chkPhase.AccessibleName = null;
            resources.ApplyResources(this.chkPhase, "chkPhase");
            this.chkPhase.BackgroundImage = null;
            this.chkPhase.CheckOnClick = true;
            this.chkPhase.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkPhase.Items")),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, resources.GetString("chkPhase.Items1"))});
            this.chkPhase.Name = "chkPhase";
            this.chkPhase.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.chkPhase_ItemCheck);
            // 
            // lPhase
            // 
            this.lPhase.AccessibleDescription = null;
            this.lPhase.AccessibleName = null;
            resources.ApplyResources(this.lPhase, "lPhase");
            this.lPhase.Name = "lPhase";
            // 
            // lEventTypes
            // 
            this.lEventTypes.AccessibleDescription = null;
            this.lEventTypes.AccessibleName = null;
            resources.ApplyResources(this.lEventTypes, "lEventTypes");
            this.lEventTypes.Name = "lEventTypes";
            // 
            // seMinInterval
            // 
            resources.ApplyResources(this.seMinInterval, "seMinInterval");
            this.seMinInterval.BackgroundImage = null;
            this.seMinInterval.Name = "seMinInterval";
            this.seMinInterval.Properties.AccessibleDescription = null;
            this.seMinInterval.Properties.AccessibleName = null;
            this.seMinInterval.Properties.AutoHeight = ((bool)(resources.GetObject("seMinInterval.Properties.AutoHeight")));
            this.seMinInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seMinInterval.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seMinInterval.Properties.Mask.AutoComplete")));
            this.seMinInterval.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seMinInterval.Properties.Mask.BeepOnError")));
            this.seMinInterval.Properties.Mask.EditMask = resources.GetString("seMinInterval.Properties.Mask.EditMask");
            this.seMinInterval.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seMinInterval.Properties.Mask.IgnoreMaskBlank")));
            this.seMinInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seMinInterval.Properties.Mask.MaskType")));
            this.seMinInterval.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seMinInterval.Properties.Mask.PlaceHolder")));
            this.seMinInterval.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seMinInterval.Properties.Mask.SaveLiteral")));
            this.seMinInterval.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seMinInterval.Properties.Mask.ShowPlaceHolders")));
            this.seMinInterval.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seMinInterval.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seMinInterval.Properties.MaxValue = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.seMinInterval.Properties.NullValuePrompt = resources.GetString("seMinInterval.Properties.NullValuePrompt");
            this.seMinInterval.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seMinInterval.Properties.NullValuePromptShowForEmptyValue")));
            this.seMinInterval.EditValueChanged += new System.EventHandler(this.seMinInterval_EditValueChanged);
            // 
            // lMinimumInterval
            // 
            this.lMinimumInterval.AccessibleDescription = null;
            this.lMinimumInterval.AccessibleName = null;
            resources.ApplyResources(this.lMinimumInterval, "lMinimumInterval");
            this.lMinimumInterval.Name = "lMinimumInterval";
            // 
            // lSeconds
            // 
            this.lSeconds.AccessibleDescription = null;
            this.lSeconds.AccessibleName = null;
            resources.ApplyResources(this.lSeconds, "lSeconds");
            this.lSeconds.Name = "lSeconds";
            // 
            // lMaximum
            // 
            this.lMaximum.AccessibleDescription = null;
            this.lMaximum.AccessibleName = null;
            resources.ApplyResources(this.lMaximum, "lMaximum");
            this.lMaximum.Name = "lMaximum";
            // 
            // seMaxInterval
            // 
            resources.ApplyResources(this.seMaxInterval, "seMaxInterval");
            this.seMaxInterval.BackgroundImage = null;
            this.seMaxInterval.Name = "seMaxInterval";
            this.seMaxInterval.Properties.AccessibleDescription = null;
            this.seMaxInterval.Properties.AccessibleName = null;
            this.seMaxInterval.Properties.AutoHeight = ((bool)(resources.GetObject("seMaxInterval.Properties.AutoHeight")));
            this.seMaxInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seMaxInterval.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("seMaxInterval.Properties.Mask.AutoComplete")));
            this.seMaxInterval.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("seMaxInterval.Properties.Mask.BeepOnError")));
            this.seMaxInterval.Properties.Mask.EditMask = resources.GetString("seMaxInterval.Properties.Mask.EditMask");
            this.seMaxInterval.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("seMaxInterval.Properties.Mask.IgnoreMaskBlank")));
            this.seMaxInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seMaxInterval.Properties.Mask.MaskType")));
            this.seMaxInterval.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("seMaxInterval.Properties.Mask.PlaceHolder")));
            this.seMaxInterval.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("seMaxInterval.Properties.Mask.SaveLiteral")));
            this.seMaxInterval.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("seMaxInterval.Properties.Mask.ShowPlaceHolders")));
            this.seMaxInterval.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("seMaxInterval.Properties.Mask.UseMaskAsDisplayFormat")));
            this.seMaxInterval.Properties.MaxValue = new decimal(new int[] {
            86401,
            0,
            0,
            0});
            this.seMaxInterval.Properties.NullValuePrompt = resources.GetString("seMaxInterval.Properties.NullValuePrompt");
            this.seMaxInterval.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("seMaxInterval.Properties.NullValuePromptShowForEmptyValue")));
            this.seMaxInterval.EditValueChanged += new System.EventHandler(this.seMaxInterval_EditValueChanged);
            this.seMaxInterval.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.seMaxInterval_CustomDisplayText);
            // 
            // SettingPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.lMaximum);
            this.Controls.Add(this.seMaxInterval);
            this.Controls.Add(this.lSeconds);
            this.Controls.Add(this.lMinimumInterval);
            this.Controls.Add(this.seMinInterval);
            this.Controls.Add(this.lEventTypes);
            this.Controls.Add(this.lPhase);
            this.Controls.Add(this.chkPhase);
            this.Controls.Add(this.chkEvents);
            this.Name = "SettingPanel";
            ((System.ComponentModel.ISupportInitialize)(this.chkEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPhase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMinInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seMaxInterval.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region from IEmbeddable
        /// <summary>Gets the caption used when embedding (serial) content in to a larger data group.</summary>
        public override string caption { get { return Translation.PQEvents; } }
        #endregion

        #region IParameterizablePanel

        /// <summary>Gets or sets the parameters associated with this panel. The parameters are used to pass information to the report.</summary>
        public override PageSetup setting {
            get {
                // Reading the property first copies the current control state into set, so the
                // caller gets the UI selections.
                RefreshSetting();
                return set;
            }
            set {
                // A PageSetup of another type becomes null through the as cast, and RefreshUI then
                // returns without touching the controls.
                set = value as Setting;
                RefreshUI();
            }
        }

        /// <summary>Refreshes the settings based on the selections in the UI, so that the Settings object reflects the selections in the UI.</summary>
        public override void RefreshSetting() {
            if (set == null) {
                // The defaults from the null-key constructor are all overwritten by the Set call
                // below.
                set = new Setting();
            }

            List<byte> selevents = new List<byte>();
            foreach (CheckedListBoxItem item in chkEvents.Items) {
                if (item.CheckState == CheckState.Checked && item.Value is byte) {
                    selevents.Add((byte)item.Value);
                }
            }

            // Phase item 1 maps to Phases3 and item 0 to Phases1, the same mapping RefreshUI uses.
            // Seconds are multiplied by 1000 and truncated to int: 2.5 s becomes 2500 ms, and the
            // 86401 maximum becomes 86401000.
            set.Set(selevents.ToArray(), chkPhase.Items[1].CheckState == CheckState.Checked, chkPhase.Items[0].CheckState == CheckState.Checked, (int)(seMinInterval.Value * 1000), (int)(seMaxInterval.Value * 1000));
        }

        /// <summary>Refreshes the UI based on the settings in the Settings object, so that the UI reflects the parameter settings.</summary>
        public override void RefreshUI() {
            if (set == null) {
                return;
            }
            // With a null selEvents the event checks are left as they are, while phases and
            // intervals are still applied.
            if (set.selEvents != null) {
                foreach (CheckedListBoxItem item in chkEvents.Items) {
                    bool sel = false;
                    foreach (byte ch in set.selEvents) {
                        if (item.Value is byte && (byte)item.Value == ch) {
                            sel = true;
                            break;
                        }
                    }
                    item.CheckState = sel ? CheckState.Checked : CheckState.Unchecked;
                }
            }
            chkPhase.Items[1].CheckState = set.Phases3 ? CheckState.Checked : CheckState.Unchecked;
            chkPhase.Items[0].CheckState = set.Phases1 ? CheckState.Checked : CheckState.Unchecked;

            // Each assignment fires its EditValueChanged handler. Because min is set before max, a
            // stored max below the stored min ends with the min lowered: min 100 first pushes max
            // to 101, then max 50 pulls min down to 49.
            seMinInterval.Value = (decimal)set.Interval / 1000;
            seMaxInterval.Value = (decimal)set.MaxInterval / 1000;
        }

        /// <summary>Loads parameters from user registry.</summary>
        public override void LoadSetting() {
            setting = new Setting(regKey);
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Returns the event item whose Value equals the byte b, or null when none matches.
        /// </summary>
        private DevExpress.XtraEditors.Controls.CheckedListBoxItem findItem(byte b) {
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem it in chkEvents.Items) {
                if(it.Value is byte && (byte)it.Value == b) {
                    return it;
                }
            }
            return null;
        }

        /// <summary>
        /// Shared by both lists. When no item is checked at this point, it checks the item after
        /// e.Index, wrapping to item 0 from the last. For example, with two items, unchecking the
        /// only checked item 1 checks item 0.
        /// </summary>
        private void chkPhase_ItemCheck(Object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e) {
            CheckedListBoxControl data = sender as CheckedListBoxControl;
            if (data.CheckedItemsCount == 0 && data.ItemCount > 0) {
                if (e.Index + 1 >= data.ItemCount)
                    data.Items[0].CheckState = CheckState.Checked;
                else
                    data.Items[e.Index + 1].CheckState = CheckState.Checked;
            }
        }

        private void seMaxInterval_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            // Only the display changes; the editor value stays numeric. With the designer maximum
            // of 86401, that top value is shown as ∞.
            if (e.Value is decimal && (decimal)e.Value > 86400) {
                e.DisplayText = "∞";
            }
        }

        private void seMinInterval_EditValueChanged(object sender, EventArgs e) {
            // Raises the maximum to the minimum's integer part plus one. A min of 120.5 over a max
            // of 100 sets the max to 121.
            if (seMinInterval.Value > seMaxInterval.Value) {
                seMaxInterval.Value = (decimal)((int)seMinInterval.Value+1);
            }
        }

        private void seMaxInterval_EditValueChanged(object sender, EventArgs e) {
            if (seMinInterval.Value > seMaxInterval.Value) {
                // Lowers the minimum to the integer just below the maximum. A max of 60 gives
                // (int)59.9999 = 59, a max of 60.5 gives 60, and a max of 0 gives 0.
                seMinInterval.Value = seMaxInterval.Value > 0.0001m ? (int)(seMaxInterval.Value - 0.0001m) : 0;
            }
        }
        #endregion
    }
}
