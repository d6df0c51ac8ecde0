namespace Custom1Export.eplug
{
    partial class SettingForm
    {
        /// <summary>
        /// Vyžaduje se proměnná designéru.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">hodnota true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře Windows Form

        /// <summary>
        /// Oprava metody - nemodifikujte
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.bOK = new DevExpress.XtraEditors.SimpleButton();
            this.rExport = new DevExpress.XtraEditors.RadioGroup();
            this.ADdateEdit2 = new DevExpress.XtraEditors.DateEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.ADdateEdit = new DevExpress.XtraEditors.DateEdit();
            this.cDh = new DevExpress.XtraEditors.CheckEdit();
            this.cDhm = new DevExpress.XtraEditors.CheckEdit();
            this.cDe = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.cEhm = new DevExpress.XtraEditors.CheckEdit();
            this.cEe = new DevExpress.XtraEditors.CheckEdit();
            this.cEh = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.rExport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDh.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDhm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cEhm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEh.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(11, 114);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(100, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // rExport
            // 
            this.rExport.Location = new System.Drawing.Point(11, 12);
            this.rExport.Name = "rExport";
            this.rExport.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Lehký"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Těžký"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Uživatelský")});
            this.rExport.Size = new System.Drawing.Size(100, 96);
            this.rExport.TabIndex = 2;
            this.rExport.SelectedIndexChanged += new System.EventHandler(this.rExport_SelectedIndexChanged);
            // 
            // ADdateEdit2
            // 
            this.ADdateEdit2.EditValue = null;
            this.ADdateEdit2.Location = new System.Drawing.Point(195, 39);
            this.ADdateEdit2.Name = "ADdateEdit2";
            this.ADdateEdit2.Properties.AutoHeight = false;
            this.ADdateEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ADdateEdit2.Properties.DisplayFormat.FormatString = "F";
            this.ADdateEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit2.Properties.EditFormat.FormatString = "F";
            this.ADdateEdit2.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit2.Properties.Mask.EditMask = "";
            this.ADdateEdit2.Properties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit2.Properties.Mask.SaveLiteral = false;
            this.ADdateEdit2.Properties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit2.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
            this.ADdateEdit2.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.ADdateEdit2.Properties.NullValuePrompt = null;
            this.ADdateEdit2.Properties.VistaTimeProperties.AutoHeight = false;
            this.ADdateEdit2.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ADdateEdit2.Properties.VistaTimeProperties.Mask.EditMask = null;
            this.ADdateEdit2.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit2.Properties.VistaTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit2.Properties.VistaTimeProperties.Mask.SaveLiteral = false;
            this.ADdateEdit2.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit2.Properties.VistaTimeProperties.NullValuePrompt = null;
            this.ADdateEdit2.Size = new System.Drawing.Size(197, 20);
            this.ADdateEdit2.TabIndex = 18;
            this.ADdateEdit2.ToolTip = "End time for downloading archive.";
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl11.Location = new System.Drawing.Point(143, 15);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(43, 13);
            this.labelControl11.TabIndex = 16;
            this.labelControl11.Text = "Od času:";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.labelControl12.Location = new System.Drawing.Point(144, 42);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(42, 13);
            this.labelControl12.TabIndex = 17;
            this.labelControl12.Text = "Do času:";
            // 
            // ADdateEdit
            // 
            this.ADdateEdit.EditValue = null;
            this.ADdateEdit.Location = new System.Drawing.Point(195, 12);
            this.ADdateEdit.Name = "ADdateEdit";
            this.ADdateEdit.Properties.AutoHeight = false;
            this.ADdateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ADdateEdit.Properties.DisplayFormat.FormatString = "F";
            this.ADdateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit.Properties.EditFormat.FormatString = "F";
            this.ADdateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.ADdateEdit.Properties.Mask.EditMask = "F";
            this.ADdateEdit.Properties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit.Properties.Mask.SaveLiteral = false;
            this.ADdateEdit.Properties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit.Properties.MaxValue = new System.DateTime(2099, 12, 24, 0, 0, 0, 0);
            this.ADdateEdit.Properties.MinValue = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.ADdateEdit.Properties.NullValuePrompt = null;
            this.ADdateEdit.Properties.VistaTimeProperties.AutoHeight = false;
            this.ADdateEdit.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ADdateEdit.Properties.VistaTimeProperties.Mask.EditMask = null;
            this.ADdateEdit.Properties.VistaTimeProperties.Mask.IgnoreMaskBlank = false;
            this.ADdateEdit.Properties.VistaTimeProperties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.ADdateEdit.Properties.VistaTimeProperties.Mask.SaveLiteral = false;
            this.ADdateEdit.Properties.VistaTimeProperties.Mask.ShowPlaceHolders = false;
            this.ADdateEdit.Properties.VistaTimeProperties.NullValuePrompt = null;
            this.ADdateEdit.Size = new System.Drawing.Size(197, 20);
            this.ADdateEdit.TabIndex = 15;
            this.ADdateEdit.ToolTip = "Start time of the download archive.";
            // 
            // cDh
            // 
            this.cDh.Location = new System.Drawing.Point(5, 24);
            this.cDh.Name = "cDh";
            this.cDh.Properties.Caption = "Histogram";
            this.cDh.Size = new System.Drawing.Size(75, 19);
            this.cDh.TabIndex = 19;
            // 
            // cDhm
            // 
            this.cDhm.Location = new System.Drawing.Point(5, 48);
            this.cDhm.Name = "cDhm";
            this.cDhm.Properties.Caption = "Histogram maxima";
            this.cDhm.Size = new System.Drawing.Size(127, 19);
            this.cDhm.TabIndex = 20;
            // 
            // cDe
            // 
            this.cDe.Location = new System.Drawing.Point(5, 73);
            this.cDe.Name = "cDe";
            this.cDe.Properties.Caption = "Elektroměr";
            this.cDe.Size = new System.Drawing.Size(127, 19);
            this.cDe.TabIndex = 21;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.cDhm);
            this.groupControl1.Controls.Add(this.cDe);
            this.groupControl1.Controls.Add(this.cDh);
            this.groupControl1.Location = new System.Drawing.Point(136, 65);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(125, 96);
            this.groupControl1.TabIndex = 22;
            this.groupControl1.Text = "Stáhnout";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.cEhm);
            this.groupControl2.Controls.Add(this.cEe);
            this.groupControl2.Controls.Add(this.cEh);
            this.groupControl2.Location = new System.Drawing.Point(267, 65);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(125, 96);
            this.groupControl2.TabIndex = 23;
            this.groupControl2.Text = "Vymazat";
            // 
            // cEhm
            // 
            this.cEhm.Location = new System.Drawing.Point(5, 48);
            this.cEhm.Name = "cEhm";
            this.cEhm.Properties.Caption = "Histogram maxima";
            this.cEhm.Size = new System.Drawing.Size(127, 19);
            this.cEhm.TabIndex = 20;
            // 
            // cEe
            // 
            this.cEe.Location = new System.Drawing.Point(5, 73);
            this.cEe.Name = "cEe";
            this.cEe.Properties.Caption = "Elektroměr";
            this.cEe.Size = new System.Drawing.Size(127, 19);
            this.cEe.TabIndex = 21;
            // 
            // cEh
            // 
            this.cEh.Location = new System.Drawing.Point(5, 24);
            this.cEh.Name = "cEh";
            this.cEh.Properties.Caption = "Histogram";
            this.cEh.Size = new System.Drawing.Size(75, 19);
            this.cEh.TabIndex = 19;
            // 
            // SettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(122, 144);
            this.ControlBox = false;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.ADdateEdit2);
            this.Controls.Add(this.labelControl11);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.ADdateEdit);
            this.Controls.Add(this.rExport);
            this.Controls.Add(this.bOK);
            this.Name = "SettingForm";
            this.Text = "Export";
            ((System.ComponentModel.ISupportInitialize)(this.rExport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ADdateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDh.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDhm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cEhm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cEh.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton bOK;
        private DevExpress.XtraEditors.RadioGroup rExport;
        private DevExpress.XtraEditors.DateEdit ADdateEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.DateEdit ADdateEdit;
        private DevExpress.XtraEditors.CheckEdit cDh;
        private DevExpress.XtraEditors.CheckEdit cDhm;
        private DevExpress.XtraEditors.CheckEdit cDe;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit cEhm;
        private DevExpress.XtraEditors.CheckEdit cEe;
        private DevExpress.XtraEditors.CheckEdit cEh;
    }
}
