namespace Daltedor.Harmony.OutlookSidebar
{
	partial class AboutBox
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TableLayoutPanel tlpContainer;
		private System.Windows.Forms.Panel pblImage;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lnkObvaro = new Daltedor.Windows.Forms.LinkLabelEx();
			this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
			this.pblImage = new System.Windows.Forms.Panel();
			this.tlpContainer.SuspendLayout();
			this.pblImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblVersion
			// 
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.ForeColor = System.Drawing.Color.FromArgb(0, 58, 143);
			this.lblVersion.MaximumSize = new System.Drawing.Size(220, 100);
			this.lblVersion.Name = "lblVersion";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.BackColor = System.Drawing.Color.Transparent;
			this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(0, 58, 143);
			this.lblDescription.MaximumSize = new System.Drawing.Size(220, 100);
			this.lblDescription.Name = "lblDescription";
			// 
			// lnkObvaro
			// 
			resources.ApplyResources(this.lnkObvaro, "lnkObvaro");
			this.lnkObvaro.Name = "lnkObvaro";
			this.lnkObvaro.TabStop = true;
			this.lnkObvaro.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkObvaro_LinkClicked);
			// 
			// tlpContainer
			// 
			resources.ApplyResources(this.tlpContainer, "tlpContainer");
			this.tlpContainer.Controls.Add(this.pblImage, 0, 0);
			this.tlpContainer.Controls.Add(this.btnOK, 1, 1);
			this.tlpContainer.Controls.Add(this.lnkObvaro, 0, 1);
			this.tlpContainer.MinimumSize = new System.Drawing.Size(255, 300);
			this.tlpContainer.Name = "tlpContainer";
			// 
			// pblImage
			// 
			resources.ApplyResources(this.pblImage, "pblImage");
			this.pblImage.BackgroundImage = Properties.Resources.Dialog;
			this.tlpContainer.SetColumnSpan(this.pblImage, 2);
			this.pblImage.Controls.Add(this.lblDescription);
			this.pblImage.Controls.Add(this.lblVersion);
			this.pblImage.Name = "pblImage";
			// 
			// AboutBox
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnOK;
			this.Controls.Add(this.tlpContainer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.tlpContainer.ResumeLayout(false);
			this.tlpContainer.PerformLayout();
			this.pblImage.ResumeLayout(false);
			this.pblImage.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
