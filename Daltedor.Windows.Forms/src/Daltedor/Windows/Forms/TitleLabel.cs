/*
 * Title strip showing a label followed by a horizontal rule painted in the second column of its
 * layout panel. The constructor reads SidebarConfiguration.GdiCompatible to decide whether the
 * rule is drawn. It also subscribes to its own FailedDrawingLine event, so an
 * AccessViolationException while painting sets that setting to true before the exception is
 * rethrown. Painting is hooked in OnLoad, and the pen is disposed along with the control.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Daltedor.Utils;
using com.daltedor.configurations;

namespace Daltedor.Windows.Forms
{
    public class TitleLabel : UserControl
    {
        private readonly Pen _topPen;
        private System.Windows.Forms.Label lbl;
        private System.Windows.Forms.TableLayoutPanel tlpContainer;

        public TitleLabel()
        {
            InitializeComponent();
            // The pen draws the darker upper stroke of the two-line rule.
            _topPen = new Pen(Color.FromArgb(173, 170, 156), 1);

            Disposed += new EventHandler(TitleLabel_Disposed);

            DrawLine = SidebarConfiguration.GdiCompatible.isFalse();

            // After a drawing failure the setting is set to true, so later instances built from it
            // skip the rule.
            FailedDrawingLine += ((s, e) => { SidebarConfiguration.GdiCompatible.setValue(true); });
        }

        #region new events
        [Browsable(true)]
        public event EventHandler<EventArgs<AccessViolationException>> FailedDrawingLine;
        #endregion

        [Browsable(false)]
        [DefaultValue(true)]
        public bool DrawLine { private get; set; }

        [Browsable(true)]
        public string TitleText
        {
            get { return lbl.Text; }
            set { lbl.Text = value; }
        }

        #region raise events
        /// <summary>
        /// This raises FailedDrawingLine with the caught exception. Without subscribers nothing
        /// happens.
        /// </summary>
        public void OnFailedDrawingLine(EventArgs<AccessViolationException> e)
        {
            EventHandler<EventArgs<AccessViolationException>> handler = FailedDrawingLine;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Cells are painted with the rule only after the control has loaded.
            tlpContainer.CellPaint += new TableLayoutCellPaintEventHandler(tlpContainer_CellPaint);
        }

        private void TitleLabel_Disposed(Object sender, EventArgs e)
        {
            if (_topPen != null)
                _topPen.Dispose();
        }

        private void tlpContainer_CellPaint(Object sender, TableLayoutCellPaintEventArgs e)
        {
            // Only the second column gets the rule; the label sits in column 0.
            if (!DrawLine || e.Column != 1)
                return;

            Rectangle r = e.CellBounds;
            // Example: a cell at Y=0 with Height 21 gives middle 10, so the gray line lands at y 9
            // and the white line at y 10, giving an etched look.
            var middle = r.Y + r.Height / 2;

            try
            {

                e.Graphics.DrawLine(_topPen, r.Left, middle - 1, r.Right, middle - 1);
                e.Graphics.DrawLine(Pens.White, r.Left, middle, r.Right, middle);

            }
            //for avoiding FailFast
            catch (AccessViolationException e1)
            {
                // Subscribers are told before the exception is rethrown to the caller.
                OnFailedDrawingLine(new EventArgs<AccessViolationException>(e1));
                throw;
            }//catch
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleLabel));
            this.lbl = new System.Windows.Forms.Label();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.tlpContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl
            // 
            resources.ApplyResources(this.lbl, "lbl");
            this.lbl.Name = "lbl";
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.lbl, 0, 0);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.Name = "TitleLabel";
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
