namespace NeQualExport.eplug
{
    partial class NeQualSetting
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.teCoordinates = new DevExpress.XtraEditors.TextEdit();
            this.tePlantIdentifier = new DevExpress.XtraEditors.TextEdit();
            this.lblMVA = new DevExpress.XtraEditors.LabelControl();
            this.seShortCircuit = new DevExpress.XtraEditors.SpinEdit();
            this.cbReason = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbCustomerStructure = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbMeasurementRegion = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sePostalCode = new DevExpress.XtraEditors.SpinEdit();
            this.chkDEAavailable = new DevExpress.XtraEditors.CheckEdit();
            this.lblShortCircuit = new DevExpress.XtraEditors.LabelControl();
            this.lblReason = new DevExpress.XtraEditors.LabelControl();
            this.lblDEAavailable = new DevExpress.XtraEditors.LabelControl();
            this.lblCustomerStructure = new DevExpress.XtraEditors.LabelControl();
            this.lblRegion = new DevExpress.XtraEditors.LabelControl();
            this.lblCoordinates = new DevExpress.XtraEditors.LabelControl();
            this.teCityTown = new DevExpress.XtraEditors.TextEdit();
            this.lblCity = new DevExpress.XtraEditors.LabelControl();
            this.lblPostalCode = new DevExpress.XtraEditors.LabelControl();
            this.teNo = new DevExpress.XtraEditors.TextEdit();
            this.lblNo = new DevExpress.XtraEditors.LabelControl();
            this.teStreet = new DevExpress.XtraEditors.TextEdit();
            this.lblStreet = new DevExpress.XtraEditors.LabelControl();
            this.teCommentOnLocation = new DevExpress.XtraEditors.TextEdit();
            this.lblComment = new DevExpress.XtraEditors.LabelControl();
            this.teMeasurementLocation = new DevExpress.XtraEditors.TextEdit();
            this.lblMeasurementLocation = new DevExpress.XtraEditors.LabelControl();
            this.tePlantName = new DevExpress.XtraEditors.TextEdit();
            this.lblPlantName = new DevExpress.XtraEditors.LabelControl();
            this.lblPlantIdentifier = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.teCoordinates.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantIdentifier.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seShortCircuit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReason.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerStructure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMeasurementRegion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePostalCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDEAavailable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCityTown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStreet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCommentOnLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMeasurementLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // teCoordinates
            // 
            this.teCoordinates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCoordinates.EditValue = "N0000000E00000000";
            this.teCoordinates.Location = new System.Drawing.Point(152, 213);
            this.teCoordinates.Name = "teCoordinates";
            this.teCoordinates.Properties.MaxLength = 24;
            this.teCoordinates.Size = new System.Drawing.Size(219, 20);
            this.teCoordinates.TabIndex = 8;
            // 
            // tePlantIdentifier
            // 
            this.tePlantIdentifier.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tePlantIdentifier.EditValue = "CH000000000";
            this.tePlantIdentifier.Location = new System.Drawing.Point(152, 5);
            this.tePlantIdentifier.Name = "tePlantIdentifier";
            this.tePlantIdentifier.Properties.MaxLength = 11;
            this.tePlantIdentifier.Size = new System.Drawing.Size(219, 20);
            this.tePlantIdentifier.TabIndex = 0;
            // 
            // lblMVA
            // 
            this.lblMVA.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMVA.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMVA.Location = new System.Drawing.Point(293, 346);
            this.lblMVA.Name = "lblMVA";
            this.lblMVA.Size = new System.Drawing.Size(25, 13);
            this.lblMVA.TabIndex = 14;
            this.lblMVA.Text = "MVA";
            // 
            // seShortCircuit
            // 
            this.seShortCircuit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.seShortCircuit.Location = new System.Drawing.Point(152, 343);
            this.seShortCircuit.Name = "seShortCircuit";
            this.seShortCircuit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seShortCircuit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.seShortCircuit.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.seShortCircuit.Size = new System.Drawing.Size(135, 20);
            this.seShortCircuit.TabIndex = 13;
            // 
            // cbReason
            // 
            this.cbReason.EditValue = "PQ measurement";
            this.cbReason.Location = new System.Drawing.Point(152, 317);
            this.cbReason.Name = "cbReason";
            this.cbReason.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbReason.Properties.Items.AddRange(new object[] {
            "PQ measurement",
            "Routine/Standart",
            "Plant measurement",
            "Plant approval",
            "Appeal",
            "Other/Miscellaneous"});
            this.cbReason.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbReason.Size = new System.Drawing.Size(219, 20);
            this.cbReason.TabIndex = 12;
            // 
            // cbCustomerStructure
            // 
            this.cbCustomerStructure.EditValue = "Residential";
            this.cbCustomerStructure.Location = new System.Drawing.Point(152, 265);
            this.cbCustomerStructure.Name = "cbCustomerStructure";
            this.cbCustomerStructure.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbCustomerStructure.Properties.Items.AddRange(new object[] {
            "Residential",
            "Trade/Industry",
            "Mixed",
            "Farming",
            "Tourism (ski area, hotel industry)"});
            this.cbCustomerStructure.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbCustomerStructure.Size = new System.Drawing.Size(219, 20);
            this.cbCustomerStructure.TabIndex = 10;
            // 
            // cbMeasurementRegion
            // 
            this.cbMeasurementRegion.EditValue = "City";
            this.cbMeasurementRegion.Location = new System.Drawing.Point(152, 239);
            this.cbMeasurementRegion.Name = "cbMeasurementRegion";
            this.cbMeasurementRegion.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbMeasurementRegion.Properties.Items.AddRange(new object[] {
            "City",
            "Country",
            "Mountain"});
            this.cbMeasurementRegion.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbMeasurementRegion.Size = new System.Drawing.Size(219, 20);
            this.cbMeasurementRegion.TabIndex = 9;
            // 
            // sePostalCode
            // 
            this.sePostalCode.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.sePostalCode.Location = new System.Drawing.Point(152, 161);
            this.sePostalCode.Name = "sePostalCode";
            this.sePostalCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.sePostalCode.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.sePostalCode.Properties.MaxValue = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.sePostalCode.Size = new System.Drawing.Size(219, 20);
            this.sePostalCode.TabIndex = 6;
            // 
            // chkDEAavailable
            // 
            this.chkDEAavailable.Location = new System.Drawing.Point(150, 292);
            this.chkDEAavailable.Name = "chkDEAavailable";
            this.chkDEAavailable.Properties.Caption = "";
            this.chkDEAavailable.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.chkDEAavailable.Size = new System.Drawing.Size(19, 19);
            this.chkDEAavailable.TabIndex = 11;
            // 
            // lblShortCircuit
            // 
            this.lblShortCircuit.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblShortCircuit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblShortCircuit.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblShortCircuit.Location = new System.Drawing.Point(7, 346);
            this.lblShortCircuit.Name = "lblShortCircuit";
            this.lblShortCircuit.Size = new System.Drawing.Size(139, 13);
            this.lblShortCircuit.TabIndex = 57;
            this.lblShortCircuit.Text = "Short Circuit Power:";
            // 
            // lblReason
            // 
            this.lblReason.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblReason.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblReason.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblReason.Location = new System.Drawing.Point(7, 320);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(139, 13);
            this.lblReason.TabIndex = 55;
            this.lblReason.Text = "Reason:";
            // 
            // lblDEAavailable
            // 
            this.lblDEAavailable.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDEAavailable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblDEAavailable.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDEAavailable.Location = new System.Drawing.Point(7, 294);
            this.lblDEAavailable.Name = "lblDEAavailable";
            this.lblDEAavailable.Size = new System.Drawing.Size(139, 13);
            this.lblDEAavailable.TabIndex = 53;
            this.lblDEAavailable.Text = "DEA available:";
            // 
            // lblCustomerStructure
            // 
            this.lblCustomerStructure.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCustomerStructure.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCustomerStructure.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCustomerStructure.Location = new System.Drawing.Point(7, 268);
            this.lblCustomerStructure.Name = "lblCustomerStructure";
            this.lblCustomerStructure.Size = new System.Drawing.Size(139, 13);
            this.lblCustomerStructure.TabIndex = 51;
            this.lblCustomerStructure.Text = "Customer Structure:";
            // 
            // lblRegion
            // 
            this.lblRegion.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblRegion.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRegion.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRegion.Location = new System.Drawing.Point(7, 242);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(139, 13);
            this.lblRegion.TabIndex = 49;
            this.lblRegion.Text = "Measurement Region:";
            // 
            // lblCoordinates
            // 
            this.lblCoordinates.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCoordinates.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCoordinates.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCoordinates.Location = new System.Drawing.Point(7, 216);
            this.lblCoordinates.Name = "lblCoordinates";
            this.lblCoordinates.Size = new System.Drawing.Size(139, 13);
            this.lblCoordinates.TabIndex = 48;
            this.lblCoordinates.Text = "Coordinates:";
            // 
            // teCityTown
            // 
            this.teCityTown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCityTown.Location = new System.Drawing.Point(152, 187);
            this.teCityTown.Name = "teCityTown";
            this.teCityTown.Properties.MaxLength = 24;
            this.teCityTown.Size = new System.Drawing.Size(219, 20);
            this.teCityTown.TabIndex = 7;
            // 
            // lblCity
            // 
            this.lblCity.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCity.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblCity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblCity.Location = new System.Drawing.Point(7, 190);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(139, 13);
            this.lblCity.TabIndex = 46;
            this.lblCity.Text = "City/Town:";
            // 
            // lblPostalCode
            // 
            this.lblPostalCode.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPostalCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPostalCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPostalCode.Location = new System.Drawing.Point(7, 164);
            this.lblPostalCode.Name = "lblPostalCode";
            this.lblPostalCode.Size = new System.Drawing.Size(139, 13);
            this.lblPostalCode.TabIndex = 44;
            this.lblPostalCode.Text = "Postal Code:";
            // 
            // teNo
            // 
            this.teNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teNo.Location = new System.Drawing.Point(152, 135);
            this.teNo.Name = "teNo";
            this.teNo.Properties.MaxLength = 4;
            this.teNo.Size = new System.Drawing.Size(219, 20);
            this.teNo.TabIndex = 5;
            // 
            // lblNo
            // 
            this.lblNo.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblNo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblNo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblNo.Location = new System.Drawing.Point(7, 138);
            this.lblNo.Name = "lblNo";
            this.lblNo.Size = new System.Drawing.Size(139, 13);
            this.lblNo.TabIndex = 42;
            this.lblNo.Text = "No.:";
            // 
            // teStreet
            // 
            this.teStreet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teStreet.Location = new System.Drawing.Point(152, 109);
            this.teStreet.Name = "teStreet";
            this.teStreet.Properties.MaxLength = 24;
            this.teStreet.Size = new System.Drawing.Size(219, 20);
            this.teStreet.TabIndex = 4;
            // 
            // lblStreet
            // 
            this.lblStreet.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblStreet.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblStreet.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblStreet.Location = new System.Drawing.Point(7, 112);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(139, 13);
            this.lblStreet.TabIndex = 40;
            this.lblStreet.Text = "Street:";
            // 
            // teCommentOnLocation
            // 
            this.teCommentOnLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teCommentOnLocation.Location = new System.Drawing.Point(152, 83);
            this.teCommentOnLocation.Name = "teCommentOnLocation";
            this.teCommentOnLocation.Properties.MaxLength = 24;
            this.teCommentOnLocation.Size = new System.Drawing.Size(219, 20);
            this.teCommentOnLocation.TabIndex = 3;
            // 
            // lblComment
            // 
            this.lblComment.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblComment.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblComment.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblComment.Location = new System.Drawing.Point(7, 86);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(139, 13);
            this.lblComment.TabIndex = 38;
            this.lblComment.Text = "Comment On Location:";
            // 
            // teMeasurementLocation
            // 
            this.teMeasurementLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.teMeasurementLocation.Location = new System.Drawing.Point(152, 57);
            this.teMeasurementLocation.Name = "teMeasurementLocation";
            this.teMeasurementLocation.Properties.MaxLength = 24;
            this.teMeasurementLocation.Size = new System.Drawing.Size(219, 20);
            this.teMeasurementLocation.TabIndex = 2;
            // 
            // lblMeasurementLocation
            // 
            this.lblMeasurementLocation.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblMeasurementLocation.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMeasurementLocation.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMeasurementLocation.Location = new System.Drawing.Point(7, 60);
            this.lblMeasurementLocation.Name = "lblMeasurementLocation";
            this.lblMeasurementLocation.Size = new System.Drawing.Size(139, 13);
            this.lblMeasurementLocation.TabIndex = 36;
            this.lblMeasurementLocation.Text = "Measurement Location:";
            // 
            // tePlantName
            // 
            this.tePlantName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tePlantName.Location = new System.Drawing.Point(152, 31);
            this.tePlantName.Name = "tePlantName";
            this.tePlantName.Properties.MaxLength = 24;
            this.tePlantName.Size = new System.Drawing.Size(219, 20);
            this.tePlantName.TabIndex = 1;
            // 
            // lblPlantName
            // 
            this.lblPlantName.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPlantName.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPlantName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPlantName.Location = new System.Drawing.Point(7, 34);
            this.lblPlantName.Name = "lblPlantName";
            this.lblPlantName.Size = new System.Drawing.Size(139, 13);
            this.lblPlantName.TabIndex = 34;
            this.lblPlantName.Text = "Plant Name:";
            // 
            // lblPlantIdentifier
            // 
            this.lblPlantIdentifier.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblPlantIdentifier.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblPlantIdentifier.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblPlantIdentifier.Location = new System.Drawing.Point(7, 8);
            this.lblPlantIdentifier.Name = "lblPlantIdentifier";
            this.lblPlantIdentifier.Size = new System.Drawing.Size(139, 13);
            this.lblPlantIdentifier.TabIndex = 33;
            this.lblPlantIdentifier.Text = "Plant Identifier:";
            // 
            // NeQualSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.teCoordinates);
            this.Controls.Add(this.tePlantIdentifier);
            this.Controls.Add(this.lblMVA);
            this.Controls.Add(this.seShortCircuit);
            this.Controls.Add(this.cbReason);
            this.Controls.Add(this.cbCustomerStructure);
            this.Controls.Add(this.cbMeasurementRegion);
            this.Controls.Add(this.sePostalCode);
            this.Controls.Add(this.chkDEAavailable);
            this.Controls.Add(this.lblShortCircuit);
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.lblDEAavailable);
            this.Controls.Add(this.lblCustomerStructure);
            this.Controls.Add(this.lblRegion);
            this.Controls.Add(this.lblCoordinates);
            this.Controls.Add(this.teCityTown);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.lblPostalCode);
            this.Controls.Add(this.teNo);
            this.Controls.Add(this.lblNo);
            this.Controls.Add(this.teStreet);
            this.Controls.Add(this.lblStreet);
            this.Controls.Add(this.teCommentOnLocation);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.teMeasurementLocation);
            this.Controls.Add(this.lblMeasurementLocation);
            this.Controls.Add(this.tePlantName);
            this.Controls.Add(this.lblPlantName);
            this.Controls.Add(this.lblPlantIdentifier);
            this.Name = "NeQualSetting";
            this.Size = new System.Drawing.Size(378, 369);
            ((System.ComponentModel.ISupportInitialize)(this.teCoordinates.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantIdentifier.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seShortCircuit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbReason.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerStructure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMeasurementRegion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sePostalCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDEAavailable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCityTown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teStreet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teCommentOnLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teMeasurementLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tePlantName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit teCoordinates;
        private DevExpress.XtraEditors.TextEdit tePlantIdentifier;
        private DevExpress.XtraEditors.LabelControl lblMVA;
        private DevExpress.XtraEditors.SpinEdit seShortCircuit;
        private DevExpress.XtraEditors.ComboBoxEdit cbReason;
        private DevExpress.XtraEditors.ComboBoxEdit cbCustomerStructure;
        private DevExpress.XtraEditors.ComboBoxEdit cbMeasurementRegion;
        private DevExpress.XtraEditors.SpinEdit sePostalCode;
        private DevExpress.XtraEditors.CheckEdit chkDEAavailable;
        private DevExpress.XtraEditors.LabelControl lblShortCircuit;
        private DevExpress.XtraEditors.LabelControl lblReason;
        private DevExpress.XtraEditors.LabelControl lblDEAavailable;
        private DevExpress.XtraEditors.LabelControl lblCustomerStructure;
        private DevExpress.XtraEditors.LabelControl lblRegion;
        private DevExpress.XtraEditors.LabelControl lblCoordinates;
        private DevExpress.XtraEditors.TextEdit teCityTown;
        private DevExpress.XtraEditors.LabelControl lblCity;
        private DevExpress.XtraEditors.LabelControl lblPostalCode;
        private DevExpress.XtraEditors.TextEdit teNo;
        private DevExpress.XtraEditors.LabelControl lblNo;
        private DevExpress.XtraEditors.TextEdit teStreet;
        private DevExpress.XtraEditors.LabelControl lblStreet;
        private DevExpress.XtraEditors.TextEdit teCommentOnLocation;
        private DevExpress.XtraEditors.LabelControl lblComment;
        private DevExpress.XtraEditors.TextEdit teMeasurementLocation;
        private DevExpress.XtraEditors.LabelControl lblMeasurementLocation;
        private DevExpress.XtraEditors.TextEdit tePlantName;
        private DevExpress.XtraEditors.LabelControl lblPlantName;
        private DevExpress.XtraEditors.LabelControl lblPlantIdentifier;
    }
}
