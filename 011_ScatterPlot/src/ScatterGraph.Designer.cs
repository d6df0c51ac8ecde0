using ZedGraph;
namespace ScatterPlot
{
	partial class ScatterGraph
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary>
		/// Methode zur Unterstützung des Designers - Der Inhalt dieser Methode darf nicht
		/// mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grafHScrollBar1 = new GrafHScrollBar();
			this.graph = new ZedGraph.ZedGraphControl();
			this.SuspendLayout();
			// 
			// grafHScrollBar1
			// 
			this.grafHScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.grafHScrollBar1.Location = new System.Drawing.Point(0,521);
			this.grafHScrollBar1.Name = "grafHScrollBar1";
			this.grafHScrollBar1.Size = new System.Drawing.Size(755, 17);
			this.grafHScrollBar1.TabIndex = 1;
			this.grafHScrollBar1.Visible = false;
			// 
			// graph
			// 
			this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.graph.Location = new System.Drawing.Point(0,0);
			this.graph.Name = "Graph";
			this.graph.ScrollGrace = 0;
			this.graph.ScrollMaxX = 0;
			this.graph.ScrollMaxY = 0;
			this.graph.ScrollMaxY2 = 0;
			this.graph.ScrollMinX = 0;
			this.graph.ScrollMinY = 0;
			this.graph.ScrollMinY2 = 0;
			this.graph.Size = new System.Drawing.Size(755,538);
			this.graph.TabIndex = 0;
            graph.MouseDownEvent += new ZedGraphControl.ZedMouseEventHandler(Graph_MouseDownEvent);
            graph.MouseUpEvent += new ZedGraphControl.ZedMouseEventHandler(Graph_MouseUpEvent);
            graph.MouseMoveEvent += new ZedGraphControl.ZedMouseEventHandler(Graph_MouseMoveEvent);
            graph.GraphPane.GraphObjList.Add(new AfterPaintObj(this));
            
			// 
			// ScatterGraph
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6,13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grafHScrollBar1);
			this.Controls.Add(this.graph);
			this.Name = "ScatterGraph";
			this.Size = new System.Drawing.Size(755,538);
			this.ResumeLayout(false);

		}

		#endregion

		#region private Datenelemente

		private GrafHScrollBar grafHScrollBar1;
		private ZedGraph.ZedGraphControl graph;

		#endregion

	}
}
