namespace ScatterPlot
{
	partial class SettingForm
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.ListBoxControl lbX;
		private DevExpress.XtraEditors.ListBoxControl lbScatterPlots;
		private DevExpress.XtraEditors.LabelControl lcScatterGraphs;
		private DevExpress.XtraEditors.ListBoxControl lbY;
		private DevExpress.XtraEditors.SimpleButton btnMove;
		private DevExpress.XtraEditors.LabelControl lcXax;
		private DevExpress.XtraEditors.LabelControl lcYax;
		private DevExpress.XtraEditors.SimpleButton btnClear;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.ListBoxControl lbZ;
		private DevExpress.XtraEditors.LabelControl lcZax;
		private DevExpress.XtraEditors.ColorEdit ceFrom;
		private DevExpress.XtraEditors.ColorEdit ceTo;
		private DevExpress.XtraEditors.LabelControl lcFrom;
		private DevExpress.XtraEditors.LabelControl lcTo;
		private DevExpress.XtraEditors.SimpleButton btnCombine;
		private DevExpress.Utils.ToolTipController ttc;

		protected override void Dispose(bool disposing)
		{
			if (disposing&&components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components=new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources=new System.ComponentModel.ComponentResourceManager(typeof(SettingForm));
			this.lbX=new DevExpress.XtraEditors.ListBoxControl();
			this.lbScatterPlots=new DevExpress.XtraEditors.ListBoxControl();
			this.lcScatterGraphs=new DevExpress.XtraEditors.LabelControl();
			this.lbY=new DevExpress.XtraEditors.ListBoxControl();
			this.btnMove=new DevExpress.XtraEditors.SimpleButton();
			this.ttc=new DevExpress.Utils.ToolTipController(this.components);
			this.lcXax=new DevExpress.XtraEditors.LabelControl();
			this.lcYax=new DevExpress.XtraEditors.LabelControl();
			this.btnClear=new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel=new DevExpress.XtraEditors.SimpleButton();
			this.btnOK=new DevExpress.XtraEditors.SimpleButton();
			this.lbZ=new DevExpress.XtraEditors.ListBoxControl();
			this.lcZax=new DevExpress.XtraEditors.LabelControl();
			this.ceFrom=new DevExpress.XtraEditors.ColorEdit();
			this.ceTo=new DevExpress.XtraEditors.ColorEdit();
			this.lcFrom=new DevExpress.XtraEditors.LabelControl();
			this.lcTo=new DevExpress.XtraEditors.LabelControl();
			this.btnCombine=new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.lbX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbScatterPlots)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbZ)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceFrom.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTo.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lbX
			// 
			resources.ApplyResources(this.lbX,"lbX");
			this.lbX.Name="lbX";
			// 
			// lbScatterPlots
			// 
			resources.ApplyResources(this.lbScatterPlots,"lbScatterPlots");
			this.lbScatterPlots.Name="lbScatterPlots";
			this.lbScatterPlots.DrawItem+=new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.lbScatterPlots_DrawItem);
			this.lbScatterPlots.KeyDown+=new System.Windows.Forms.KeyEventHandler(this.lbScatterPlots_KeyDown);
			// 
			// lcScatterGraphs
			// 
			this.lcScatterGraphs.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcScatterGraphs.Appearance.Font")));
			resources.ApplyResources(this.lcScatterGraphs,"lcScatterGraphs");
			this.lcScatterGraphs.Name="lcScatterGraphs";
			// 
			// lbY
			// 
			resources.ApplyResources(this.lbY,"lbY");
			this.lbY.Name="lbY";
			// 
			// btnMove
			// 
			resources.ApplyResources(this.btnMove,"btnMove");
			this.btnMove.Name="btnMove";
			this.btnMove.ToolTipController=this.ttc;
			this.btnMove.Click+=new System.EventHandler(this.btnMove_Click);
			// 
			// ttc
			// 
			this.ttc.AutoPopDelay=3500;
			// 
			// lcXax
			// 
			this.lcXax.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcXax.Appearance.Font")));
			resources.ApplyResources(this.lcXax,"lcXax");
			this.lcXax.Name="lcXax";
			// 
			// lcYax
			// 
			this.lcYax.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcYax.Appearance.Font")));
			resources.ApplyResources(this.lcYax,"lcYax");
			this.lcYax.Name="lcYax";
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear,"btnClear");
			this.btnClear.Name="btnClear";
			this.btnClear.Click+=new System.EventHandler(this.btnClear_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel,"btnCancel");
			this.btnCancel.DialogResult=System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name="btnCancel";
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK,"btnOK");
			this.btnOK.DialogResult=System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name="btnOK";
			this.btnOK.Click+=new System.EventHandler(this.btnOK_Click);
			// 
			// lbZ
			// 
			resources.ApplyResources(this.lbZ,"lbZ");
			this.lbZ.Name="lbZ";
			this.lbZ.SelectedIndexChanged+=new System.EventHandler(this.lbZ_SelectedIndexChanged);
			// 
			// lcZax
			// 
			this.lcZax.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcZax.Appearance.Font")));
			resources.ApplyResources(this.lcZax,"lcZax");
			this.lcZax.Name="lcZax";
			// 
			// ceFrom
			// 
			resources.ApplyResources(this.ceFrom,"ceFrom");
			this.ceFrom.Name="ceFrom";
			this.ceFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ceFrom.Properties.Buttons"))))});
			// 
			// ceTo
			// 
			resources.ApplyResources(this.ceTo,"ceTo");
			this.ceTo.Name="ceTo";
			this.ceTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ceTo.Properties.Buttons"))))});
			// 
			// lcFrom
			// 
			resources.ApplyResources(this.lcFrom,"lcFrom");
			this.lcFrom.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcFrom.Appearance.Font")));
			this.lcFrom.Name="lcFrom";
			// 
			// lcTo
			// 
			resources.ApplyResources(this.lcTo,"lcTo");
			this.lcTo.Appearance.Font=((System.Drawing.Font)(resources.GetObject("lcTo.Appearance.Font")));
			this.lcTo.Name="lcTo";
			// 
			// btnCombine
			// 
			resources.ApplyResources(this.btnCombine,"btnCombine");
			this.btnCombine.Name="btnCombine";
			this.btnCombine.Click+=new System.EventHandler(this.btnCombine_Click);
			// 
			// SettingForm
			// 
			this.AcceptButton=this.btnOK;
			resources.ApplyResources(this,"$this");
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton=this.btnCancel;
			this.Controls.Add(this.btnCombine);
			this.Controls.Add(this.lcTo);
			this.Controls.Add(this.lcFrom);
			this.Controls.Add(this.ceTo);
			this.Controls.Add(this.ceFrom);
			this.Controls.Add(this.lcZax);
			this.Controls.Add(this.lbZ);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.lcYax);
			this.Controls.Add(this.lcXax);
			this.Controls.Add(this.btnMove);
			this.Controls.Add(this.lbY);
			this.Controls.Add(this.lcScatterGraphs);
			this.Controls.Add(this.lbScatterPlots);
			this.Controls.Add(this.lbX);
			this.MinimizeBox=false;
			this.Name="SettingForm";
			this.ShowIcon=false;
			this.Resize+=new System.EventHandler(this.SettingForm_Resize);
			((System.ComponentModel.ISupportInitialize)(this.lbX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbScatterPlots)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbZ)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceFrom.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ceTo.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
