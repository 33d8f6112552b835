using Daltedor.Harmony.Viral.Properties;
using Daltedor.Windows.Forms.Animations;

namespace Daltedor.Harmony.Viral
{
    partial class InviteFriendsForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InviteFriendsForm));
            this.controlBoundsAnimator1 = new ControlBoundsAnimator(this.components);
            this.imgFacebook = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.imgTwitter = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.imgGoogleplus = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.imgOutlook = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.imgLinkedIn = new DevComponents.DotNetBar.Controls.ReflectionImage();
            this.lblReminder = new System.Windows.Forms.Label();
            this.cboReminder = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.flp = new System.Windows.Forms.FlowLayoutPanel();
            this.controlBoundsAnimator1.BeginInit();
            this.tlpContainer.SuspendLayout();
            this.flp.SuspendLayout();
            this.SuspendLayout();
            //
            // controlBoundsAnimator1
            //
            this.controlBoundsAnimator1.Control = this;
            this.controlBoundsAnimator1.EndBounds = new System.Drawing.Rectangle(15, 15, 400, 360);
            this.controlBoundsAnimator1.StartBounds = new System.Drawing.Rectangle(15, 15, 400, 360);
            this.controlBoundsAnimator1.AnimationFinished += new System.EventHandler(this.controlBoundsAnimator1_AnimationFinished);
            //
            // imgFacebook
            //
            this.imgFacebook.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.imgFacebook.BackgroundStyle.Class = "";
            this.imgFacebook.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.imgFacebook.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            resources.ApplyResources(this.imgFacebook, "imgFacebook");
            this.imgFacebook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgFacebook.Image = global::Daltedor.Harmony.Viral.Properties.Resources.facebook;
            this.imgFacebook.Name = "imgFacebook";
            this.imgFacebook.ReflectionEnabled = false;
            this.imgFacebook.Tag = "facebook";
            this.imgFacebook.Click += new System.EventHandler(this.pictureBox_Click);
            this.imgFacebook.Enter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgFacebook.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pictureBox_KeyPress);
            this.imgFacebook.Leave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.imgFacebook.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgFacebook.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            //
            // imgTwitter
            //
            this.imgTwitter.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.imgTwitter.BackgroundStyle.Class = "";
            this.imgTwitter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.imgTwitter.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            resources.ApplyResources(this.imgTwitter, "imgTwitter");
            this.imgTwitter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgTwitter.Image = global::Daltedor.Harmony.Viral.Properties.Resources.twitter;
            this.imgTwitter.Name = "imgTwitter";
            this.imgTwitter.ReflectionEnabled = false;
            this.imgTwitter.Tag = "twitter";
            this.imgTwitter.Click += new System.EventHandler(this.pictureBox_Click);
            this.imgTwitter.Enter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgTwitter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pictureBox_KeyPress);
            this.imgTwitter.Leave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.imgTwitter.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgTwitter.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            //
            // imgGoogleplus
            //
            this.imgGoogleplus.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.imgGoogleplus.BackgroundStyle.Class = "";
            this.imgGoogleplus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.imgGoogleplus.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            resources.ApplyResources(this.imgGoogleplus, "imgGoogleplus");
            this.imgGoogleplus.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgGoogleplus.Image = global::Daltedor.Harmony.Viral.Properties.Resources.googleplus;
            this.imgGoogleplus.Name = "imgGoogleplus";
            this.imgGoogleplus.ReflectionEnabled = false;
            this.imgGoogleplus.Tag = "google";
            this.imgGoogleplus.Click += new System.EventHandler(this.pictureBox_Click);
            this.imgGoogleplus.Enter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgGoogleplus.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pictureBox_KeyPress);
            this.imgGoogleplus.Leave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.imgGoogleplus.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgGoogleplus.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            //
            // imgOutlook
            //
            this.imgOutlook.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.imgOutlook.BackgroundStyle.Class = "";
            this.imgOutlook.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.imgOutlook.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            resources.ApplyResources(this.imgOutlook, "imgOutlook");
            this.imgOutlook.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgOutlook.Image = global::Daltedor.Harmony.Viral.Properties.Resources.outlook;
            this.imgOutlook.Name = "imgOutlook";
            this.imgOutlook.ReflectionEnabled = false;
            this.imgOutlook.Click += new System.EventHandler(this.imgOutlook_Click);
            this.imgOutlook.Enter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgOutlook.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.imgOutlook_KeyPress);
            this.imgOutlook.Leave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.imgOutlook.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgOutlook.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            //
            // imgLinkedIn
            //
            this.imgLinkedIn.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.imgLinkedIn.BackgroundStyle.Class = "";
            this.imgLinkedIn.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.imgLinkedIn.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            resources.ApplyResources(this.imgLinkedIn, "imgLinkedIn");
            this.imgLinkedIn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imgLinkedIn.Image = global::Daltedor.Harmony.Viral.Properties.Resources.linkedin;
            this.imgLinkedIn.Name = "imgLinkedIn";
            this.imgLinkedIn.ReflectionEnabled = false;
            this.imgLinkedIn.Tag = "linkedin";
            this.imgLinkedIn.Click += new System.EventHandler(this.pictureBox_Click);
            this.imgLinkedIn.Enter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgLinkedIn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pictureBox_KeyPress);
            this.imgLinkedIn.Leave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.imgLinkedIn.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            this.imgLinkedIn.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            //
            // lblReminder
            //
            this.lblReminder.BackColor = System.Drawing.Color.Transparent;
            this.lblReminder.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lblReminder, "lblReminder");
            this.lblReminder.Name = "lblReminder";
            //
            // cboReminder
            //
            this.cboReminder.DisplayMember = "Text";
            this.cboReminder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboReminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboReminder, "cboReminder");
            this.cboReminder.FocusCuesEnabled = false;
            this.cboReminder.FormattingEnabled = true;
            this.cboReminder.Name = "cboReminder";
            this.cboReminder.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.cboReminder.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonFocused;
            this.cboReminder.SelectedIndexChanged += new System.EventHandler(this.cboReminder_SelectedIndexChanged);
            //
            // btnCancel
            //
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // tlpContainer
            //
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.BackgroundImage = global::Daltedor.Harmony.Viral.Properties.Resources.background;
            this.tlpContainer.Controls.Add(this.imgOutlook, 0, 1);
            this.tlpContainer.Controls.Add(this.imgGoogleplus, 1, 1);
            this.tlpContainer.Controls.Add(this.imgLinkedIn, 2, 1);
            this.tlpContainer.Controls.Add(this.imgTwitter, 3, 1);
            this.tlpContainer.Controls.Add(this.imgFacebook, 4, 1);
            this.tlpContainer.Controls.Add(this.flp, 0, 2);
            this.tlpContainer.Name = "tlpContainer";
            //
            // flp
            //
            this.flp.BackColor = System.Drawing.Color.Transparent;
            this.tlpContainer.SetColumnSpan(this.flp, 5);
            this.flp.Controls.Add(this.btnCancel);
            this.flp.Controls.Add(this.cboReminder);
            this.flp.Controls.Add(this.lblReminder);
            resources.ApplyResources(this.flp, "flp");
            this.flp.Name = "flp";
            //
            // InviteFriendsForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tlpContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "InviteFriendsForm";
            this.controlBoundsAnimator1.EndInit();
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.flp.ResumeLayout(false);
            this.flp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private ControlBoundsAnimator controlBoundsAnimator1;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgOutlook;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgGoogleplus;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgTwitter;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgFacebook;
        private DevComponents.DotNetBar.Controls.ReflectionImage imgLinkedIn;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cboReminder;
        private System.Windows.Forms.Label lblReminder;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.TableLayoutPanel tlpContainer;
        private System.Windows.Forms.FlowLayoutPanel flp;
    }
}
