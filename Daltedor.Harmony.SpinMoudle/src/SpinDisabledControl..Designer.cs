using System;
using System.Windows.Forms;

namespace Daltedor.Harmony.SpinMoudle
{
    public class SpinDisabledControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Native.DynWebView webBrowser1;

        public SpinDisabledControl(string url)
        {
            Native.WebOptions options = new Native.WebOptions();
            options.PrivateProfileSuffix = "licexp";
            Native.IWebFactory factory = Native.DynLoader.GetWebFactory(options);
            webBrowser1 = new Native.DynWebView(factory, false);
            InitializeComponent();
            webBrowser1.Url = url;
            this.Dock = DockStyle.Fill;
        }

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
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(300, 600);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Url = new System.Uri("", System.UriKind.Relative).ToString();
            // 
            // SpinDisabledControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.webBrowser1);
            this.Name = "SpinDisabledControl";
            this.Size = new System.Drawing.Size(300, 600);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
