/*
 * Extends the WinForms horizontal scroll bar so that it selects a window inside a DateTime range.
 * setHScroll scales the range into int scroll units through the shared tick field, and the
 * getSelMinTime/getSelMaxTime overloads map Value and LargeChange back to times. While the pointer
 * moves or the thumb scrolls, a DevExpress label shows the selected window as local times,
 * computed from the public minTime field, which must therefore hold the range start. Separately,
 * ShowAnim starts a timer that draws three red triangles sweeping across the bar, mirrored for the
 * leftward direction.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace ScatterPlot
{
    public class GrafHScrollBar : HScrollBar
    {
        private Timer timer = new Timer();
        /// <summary>
        /// Number of timer ticks in one sweep; half of it also sets where the sweep passes the
        /// middle of the bar.
        /// </summary>
        public int AnimLength = 30;
        private int cntr;
        private bool right = true;
        public bool AutoResizeScroll = true;

        public GrafHScrollBar()
        {
            isLargeChangeing = false;
            InitializeComponent();
            //
            // timer
            //
            timer.Interval = 8;
            timer.Tick += new EventHandler(timer_Tick);

            this.MouseMove += new MouseEventHandler(Hscroll_MouseMove);
            scrollLabel = new DevExpress.XtraEditors.LabelControl();
            scrollLabel.Parent = this;
            scrollLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            scrollLabel.BackColor = Color.White;
            scrollLabel.Top = 2;
            scrollLabel.Visible = false;
            scrollLabel.BringToFront();
        }

        private void ShowTriangles()
        {
            // Integer division: each animation step moves Width/100 pixels, so on a bar under 100
            // pixels wide the triangles stay at the centre.
            float w = Width / 100;

            using (Graphics g = CreateGraphics())
            {
                // Three triangles one step apart, the lightest trailing; with AnimLength 30 and
                // cntr falling from 29 to 1, the lightest offset (14 - cntr) * w runs from -15w to
                // 13w, so the triangles sweep past the centre toward the right.
                ShowTriangle(new SolidBrush(Color.FromArgb(240, 170, 170)), g, ((AnimLength / 2 - 1) - cntr) * w);
                ShowTriangle(new SolidBrush(Color.FromArgb(255, 110, 110)), g, ((AnimLength / 2) - cntr) * w);
                ShowTriangle(Brushes.Red, g, ((AnimLength / 2 + 1) - cntr) * w);
            }
        }

        private void ShowTriangle(Brush brush, Graphics g, float x)
        {
            // Unit triangle pointing right, scaled by the bar height, shifted by x from the
            // horizontal centre, and reflected across the bar when sweeping left.
            PointF[] tr1 = new PointF[] { new PointF(-0.5f, 0), new PointF(-0.5f, 1), new PointF(0.5f, 0.5f) };

            float d = Height;
            for (int i = 0; i < tr1.Length; i++)
            {
                tr1[i].X = tr1[i].X * d + x + Width / 2;
                tr1[i].Y = tr1[i].Y * d;

                if (!right)
                    tr1[i].X = Width - tr1[i].X;
            }
            g.FillPolygon(brush, tr1);
        }

        /// <summary>
        /// Ignored while a sweep is running, so a new direction takes effect only after the current
        /// sweep ends.
        /// </summary>
        public void ShowAnim(bool right)
        {
            if (!timer.Enabled)
            {
                this.right = right;
                timer.Enabled = false;
                cntr = AnimLength;
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Refresh repaints the bar first, erasing the previous frame's triangles; the final tick
        /// only clears and stops.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            cntr--;
            Refresh();
            if (cntr <= 0)
            {
                timer.Enabled = false;
                return;
            }
            ShowTriangles();
        }

        public void setHScroll(DateTime MinTime, DateTime MaxTime, DateTime selMinTime, DateTime selMaxTime)
        {
            // Units per scroll step, chosen so the whole range fits in an int: a range below
            // 2147483646 ticks gives tick 1, and a range of three times that gives 4.
            tick = (uint)((MaxTime - MinTime).Ticks / 2147483646L + 1);

            // Selection bounds are clamped into the range before conversion.
            if (selMinTime < MinTime) selMinTime = MinTime;
            if (selMinTime > MaxTime) selMinTime = MaxTime;
            if (selMaxTime < MinTime) selMaxTime = MinTime;
            if (selMaxTime > MaxTime) selMaxTime = MaxTime;

            Minimum = 0;
            // Lengths round up to whole units, while Value rounds the start down.
            int totalTicks = (int)(((MaxTime - MinTime).Ticks + tick - 1) / tick);
            int selTicks = (int)(((selMaxTime - selMinTime).Ticks + tick - 1) / tick);

            Maximum = totalTicks;
            Value = (int)((selMinTime - MinTime).Ticks / tick);

            // The thumb spans the selection, capped at the whole range; SmallChange equals it, so
            // arrow clicks also move by one whole window.
            if (selTicks >= totalTicks)
                LargeChange = totalTicks;
            else
                LargeChange = selTicks;
            SmallChange = LargeChange;
        }

        /// <summary>
        /// Stretches the thumb's right edge to pixel pos while isLargeChangeing is set. With Width
        /// 200, Maximum 1000 and Value 250, the thumb starts at pixel 50, and pos 100 gives
        /// LargeChange 100*1000/200 - 250 = 250. Positions left of the start are ignored, and
        /// positions past Width are clamped.
        /// </summary>
        public void ChangeRange(int pos)
        {
            if (isLargeChangeing & Maximum > 0)
            {
                int LargeStart = (int)((Int64)Value * Width / Maximum);
                if (pos > Width) pos = Width;
                if (pos > LargeStart)
                {
                    LargeChange = (int)((Int64)pos * Maximum / Width - Value);
                }
            }            
        }

        public DateTime getSelMinTime(DateTime MinTime, int newValue)
        {
            // An int times a uint is computed as a long, so the product does not overflow an int
            // before AddTicks.
            return MinTime.AddTicks(newValue * tick);
        }

        public DateTime getSelMaxTime(DateTime MinTime, int newValue)
        {
            // The end of the window is the start plus LargeChange units.
            return MinTime.AddTicks(newValue * tick + LargeChange * tick);
        }

        public DateTime getSelMinTime(DateTime MinTime)
        {
            return getSelMinTime(MinTime, Value);
        }

        public DateTime getSelMaxTime(DateTime MinTime)
        {
            return getSelMaxTime(MinTime, Value);
        }

        private void AddScrollBar(Control parent)
        {

            this.MouseMove += new MouseEventHandler(Hscroll_MouseMove);
            scrollLabel = new DevExpress.XtraEditors.LabelControl();
            scrollLabel.Parent = this;
            scrollLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            scrollLabel.BackColor = Color.White;
            scrollLabel.Top = 2;
            scrollLabel.Visible = false;
            scrollLabel.BringToFront();

        }

        private void Hscroll_Scroll(object sender, ScrollEventArgs e)
        {
            // The label text uses e.NewValue, so it shows the window the thumb is moving to rather
            // than the current Value.
            AutoResizeScroll = true;
            scrollLabel.Text = getSelMinTime(minTime, e.NewValue).ToLocalTime().ToString("F") + " - " + getSelMaxTime(minTime, e.NewValue).ToLocalTime().ToString("F");
            int x = PointToClient(Cursor.Position).X;
            // The label sits 5 pixels right of the cursor in the left half, and ends 5 pixels left
            // of it in the right half, keeping it over the bar.
            if (x < Width / 2)
            {
                scrollLabel.Left = x + 5;
            }
            else
            {
                scrollLabel.Left = x - 5 - scrollLabel.Width;
            }
            scrollLabel.Invalidate();
            // For increment events that jump more than 10000 units, a step larger than the jump
            // replaces it with a full SmallChange or LargeChange.
            int vd = e.NewValue - e.OldValue;
            if (vd > 10000)
                switch (e.Type)
                {
                    case ScrollEventType.SmallIncrement:
                        if (SmallChange > vd)
                            e.NewValue = e.OldValue + SmallChange;
                        break;
                    case ScrollEventType.LargeIncrement:
                        if (LargeChange > vd)
                            e.NewValue = e.OldValue + LargeChange;
                        break;
                }

        }

        private void Hscroll_MouseMove(object sender, MouseEventArgs e)
        {
            // The label follows the pointer and shows the current Value window; MouseLeave hides
            // it.
            scrollLabel.Visible = true;
            scrollLabel.Text = getSelMinTime(minTime).ToLocalTime().ToString("F") + " - " + getSelMaxTime(minTime).ToLocalTime().ToString("F");
            if (e.X < Width / 2)
            {
                scrollLabel.Left = e.X + 5;
            }
            else
            {
                scrollLabel.Left = e.X - 5-scrollLabel.Width;
            }
        }

        private void Hscroll_MouseLeave(object sender, EventArgs e)
        {
            scrollLabel.Visible = false;
        }

        /// <summary>
        /// ChangeRange resizes the thumb only while this is true.
        /// </summary>
        public bool isLargeChangeing;
        private DevExpress.XtraEditors.LabelControl scrollLabel;
        #region Component Designer generated code
        /// <summary>
        /// Factor from scroll units to DateTime ticks, set by setHScroll and used by every time
        /// conversion.
        /// </summary>
        public uint tick;
        /// <summary>
        /// Range start from which the label text is computed.
        /// </summary>
        public DateTime minTime;
        public DateTime selMinTime;
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The timer is owned by this control and is disposed with it.
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks MouseLeave to hide the label and Scroll to update it.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // GrafHScroolBar
            //
            this.MouseLeave += new EventHandler(Hscroll_MouseLeave);
            this.Scroll += new ScrollEventHandler(Hscroll_Scroll);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
