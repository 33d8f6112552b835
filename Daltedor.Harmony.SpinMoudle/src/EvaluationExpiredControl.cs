/*
 * Fills its parent with a browser showing the given url and raises Continue when the button below
 * is clicked.
 */
using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.SpinMoudle
{
    public partial class EvaluationExpiredControl : UserControl
    {
        public EvaluationExpiredControl(string url)
        {
            InitializeComponent();
            this.webBrowser1.Url = new Uri(url);
            this.Dock = DockStyle.Fill;
        }

        public event EventHandler Continue;

        private void InvokeContinue(EventArgs e)
        {
            // Copied to a local so a concurrent unsubscribe cannot null it between check and call.
            EventHandler continueHandler = Continue;
            if (continueHandler != null)
            {
                continueHandler(this, e);
            }
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            this.InvokeContinue(e);
        }
    }
}
