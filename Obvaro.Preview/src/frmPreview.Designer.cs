using System.ComponentModel;
using System.Windows.Forms;
using Obvaro.Preview.Properties;
using Daltedor.Native;

namespace Obvaro.Preview
{
	partial class frmPreview
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPreview));
			this.chkKeepOpen = new System.Windows.Forms.CheckBox();
			this.btnCloseX = new System.Windows.Forms.Button();
			this.imgAjax = new System.Windows.Forms.PictureBox();
			this.lnkOpenInOutlook = new Daltedor.Windows.Forms.LinkLabelEx();
			this.lblTitle = new DraggableLabel();
			this.webBrowser = new Daltedor.Native.DynWebView(_webFactory, true);
			((System.ComponentModel.ISupportInitialize)(this.imgAjax)).BeginInit();
			this.SuspendLayout();
			// 
			// chkKeepOpen
			// 
			resources.ApplyResources(this.chkKeepOpen, "chkKeepOpen");
			this.chkKeepOpen.Checked = true;
			this.chkKeepOpen.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKeepOpen.Name = "chkKeepOpen";
			this.chkKeepOpen.UseVisualStyleBackColor = true;
			this.chkKeepOpen.CheckedChanged += new System.EventHandler(this.chkKeepOpen_CheckedChanged);
			// 
			// btnCloseX
			// 
			resources.ApplyResources(this.btnCloseX, "btnCloseX");
			this.btnCloseX.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.btnCloseX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCloseX.FlatAppearance.BorderSize = 0;
			this.btnCloseX.Image = global::Obvaro.Preview.Properties.Resources.close_x_cancel;
			this.btnCloseX.Name = "btnCloseX";
			this.btnCloseX.UseCompatibleTextRendering = true;
			this.btnCloseX.UseVisualStyleBackColor = true;
			this.btnCloseX.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCloseX_Click);
			// 
			// imgAjax
			// 
			resources.ApplyResources(this.imgAjax, "imgAjax");
			this.imgAjax.Image = global::Obvaro.Preview.Properties.Resources.ajax_loader;
			this.imgAjax.Name = "imgAjax";
			this.imgAjax.TabStop = false;
			// 
			// lnkOpenInOutlook
			// 
			resources.ApplyResources(this.lnkOpenInOutlook, "lnkOpenInOutlook");
			this.lnkOpenInOutlook.Name = "lnkOpenInOutlook";
			this.lnkOpenInOutlook.TabStop = true;
			this.lnkOpenInOutlook.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkOpenInOutlook_LinkClicked);
			// 
			// lblTitle
			// 
			this.lblTitle.AutoEllipsis = true;

			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.ForeColor = System.Drawing.Color.DimGray;
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.UseMnemonic = false;
			// 
			// webBrowser
			// 
			this.webBrowser.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.IsWebBrowserContextMenuEnabled = false;
			this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
			this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
			// 
			// frmPreview
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnCloseX;
			this.ControlBox = false;
			this.Controls.Add(this.btnCloseX);
			this.Controls.Add(this.lnkOpenInOutlook);
			this.Controls.Add(this.imgAjax);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.chkKeepOpen);
			this.Controls.Add(this.webBrowser);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "frmPreview";
			this.Deactivate += new System.EventHandler(this.frmPreview_Deactivate);
			this.Load += new System.EventHandler(this.frmPreview_Load);
			this.Activated += new System.EventHandler(this.frmPreview_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmPreview_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.imgAjax)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
