/*
 * Dialog that hosts a NetworkConnections control above OK and Cancel buttons. OK applies the
 * control's changes and then exits it, while Cancel only exits it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Daltedor.Utils;

namespace Daltedor.Harmony.AddIn.Preferences
{
	public class NetworkConnectionsForm : BiDiForm
	{
		private TableLayoutPanel tlpContainer;
		private NetworkConnections networkConnections;
		private IContainer components = null;

		public NetworkConnectionsForm()
		{
			InitializeComponent();
			StartPosition = FormStartPosition.CenterParent;
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// OnApply runs before OnExit, and after this handler returns, the button's OK
			// DialogResult closes the dialog when it is shown modally.
			networkConnections.OnApply();
			networkConnections.OnExit();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			networkConnections.OnExit();
		}

		#region Disposing

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Initilization

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkConnectionsForm));
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.networkConnections = new Daltedor.Harmony.AddIn.Preferences.NetworkConnections();
            System.Windows.Forms.Button btnOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();
            this.tlpContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.MinimumSize = new System.Drawing.Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.networkConnections, 0, 0);
            this.tlpContainer.Controls.Add(btnOK, 0, 1);
            this.tlpContainer.Controls.Add(btnCancel, 1, 1);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // networkConnections
            // 
            resources.ApplyResources(this.networkConnections, "networkConnections");
            this.tlpContainer.SetColumnSpan(this.networkConnections, 2);
            this.networkConnections.Name = "networkConnections";
            // 
            // NetworkConnectionsForm
            // 
            this.AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.Controls.Add(this.tlpContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkConnectionsForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
