using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Daltedor.Harmony.Viral
{
    partial class InviteFriendsBannerControl
    {
        #region Fields
        private Daltedor.Windows.Forms.PictureBoxEx picFacebook;
        private Daltedor.Windows.Forms.PictureBoxEx picGoogleplus;
        private Daltedor.Windows.Forms.PictureBoxEx picTwitter;
        private Daltedor.Windows.Forms.PictureBoxEx picOutlook;
        private Daltedor.Windows.Forms.PictureBoxEx picGoEnterprise;
        private System.Windows.Forms.Panel pnlInviteFriends;
        private System.Windows.Forms.TableLayoutPanel tlpContainer;
        private Daltedor.Windows.Forms.PictureBoxEx picLinkedIn;
        private IContainer components = null;

        #endregion

        #region Methods

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.picLinkedIn = new Daltedor.Windows.Forms.PictureBoxEx();
            this.picOutlook = new Daltedor.Windows.Forms.PictureBoxEx();
            this.picGoogleplus = new Daltedor.Windows.Forms.PictureBoxEx();
            this.picTwitter = new Daltedor.Windows.Forms.PictureBoxEx();
            this.picFacebook = new Daltedor.Windows.Forms.PictureBoxEx();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.pnlInviteFriends = new System.Windows.Forms.Panel();
            this.picGoEnterprise = new Daltedor.Windows.Forms.PictureBoxEx();
            ((System.ComponentModel.ISupportInitialize)(this.picLinkedIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutlook)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGoogleplus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTwitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFacebook)).BeginInit();
            this.tlpContainer.SuspendLayout();
            this.pnlInviteFriends.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picGoEnterprise)).BeginInit();
            this.SuspendLayout();
            // 
            // picLinkedIn
            // 
            this.picLinkedIn.Image = global::Daltedor.Harmony.Viral.Properties.Resources.linkedin16;
            this.picLinkedIn.Location = new Point(142, 1);
            this.picLinkedIn.MaximumSize = new Size(22, 18);
            this.picLinkedIn.Name = "picLinkedIn";
            this.picLinkedIn.Size = new Size(22, 18);
            this.picLinkedIn.TabIndex = 5;
            this.picLinkedIn.TabStop = false;
            this.picLinkedIn.Click += new System.EventHandler(this.picExternal_Click);
            // 
            // picOutlook
            // 
            this.picOutlook.Image = global::Daltedor.Harmony.Viral.Properties.Resources.outlook16;
            this.picOutlook.Location = new Point(86, 0);
            this.picOutlook.MaximumSize = new Size(22, 18);
            this.picOutlook.Name = "picOutlook";
            this.picOutlook.Size = new Size(22, 18);
            this.picOutlook.TabIndex = 3;
            this.picOutlook.TabStop = false;
            this.picOutlook.Click += new System.EventHandler(this.picOutlook_Click);
            // 
            // picGoogleplus
            // 
            this.picGoogleplus.Image = global::Daltedor.Harmony.Viral.Properties.Resources.google16;
            this.picGoogleplus.Location = new Point(114, 0);
            this.picGoogleplus.MaximumSize = new Size(22, 18);
            this.picGoogleplus.Name = "picGoogleplus";
            this.picGoogleplus.Size = new Size(22, 18);
            this.picGoogleplus.TabIndex = 4;
            this.picGoogleplus.TabStop = false;
            this.picGoogleplus.Click += new System.EventHandler(this.picExternal_Click);
            // 
            // picTwitter
            // 
            this.picTwitter.Image = global::Daltedor.Harmony.Viral.Properties.Resources.twitter16;
            this.picTwitter.Location = new Point(170, 1);
            this.picTwitter.MaximumSize = new Size(22, 18);
            this.picTwitter.Name = "picTwitter";
            this.picTwitter.Size = new Size(22, 18);
            this.picTwitter.TabIndex = 6;
            this.picTwitter.TabStop = false;
            this.picTwitter.Click += new System.EventHandler(this.picExternal_Click);
            // 
            // picFacebook
            // 
            this.picFacebook.Image = global::Daltedor.Harmony.Viral.Properties.Resources.facebook16;
            this.picFacebook.Location = new Point(198, 1);
            this.picFacebook.MaximumSize = new Size(22, 18);
            this.picFacebook.Name = "picFacebook";
            this.picFacebook.Size = new Size(22, 18);
            this.picFacebook.TabIndex = 7;
            this.picFacebook.TabStop = false;
            this.picFacebook.Click += new System.EventHandler(this.picExternal_Click);
            // 
            // tlpContainer
            // 
            this.tlpContainer.AutoSize = true;
            this.tlpContainer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpContainer.ColumnCount = 2;
            this.tlpContainer.ColumnStyles.Add(new ColumnStyle());
            this.tlpContainer.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpContainer.Controls.Add(this.pnlInviteFriends, 0, 0);
            this.tlpContainer.Controls.Add(this.picGoEnterprise, 1, 0);
            this.tlpContainer.Dock = DockStyle.Fill;
            this.tlpContainer.Location = new Point(2, 6);
            this.tlpContainer.Margin = new Padding(0);
            this.tlpContainer.Name = "tlpContainer";
            this.tlpContainer.RowCount = 1;
            this.tlpContainer.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpContainer.Size = new Size(332, 31);
            this.tlpContainer.TabIndex = 1;
            // 
            // pnlInviteFriends
            // 
            this.pnlInviteFriends.BackgroundImage = global::Daltedor.Harmony.Viral.Properties.Resources.invitefriends;
            this.pnlInviteFriends.BackgroundImageLayout = ImageLayout.Center;
            this.pnlInviteFriends.Controls.Add(this.picLinkedIn);
            this.pnlInviteFriends.Controls.Add(this.picOutlook);
            this.pnlInviteFriends.Controls.Add(this.picGoogleplus);
            this.pnlInviteFriends.Controls.Add(this.picTwitter);
            this.pnlInviteFriends.Controls.Add(this.picFacebook);
            this.pnlInviteFriends.Dock = DockStyle.Fill;
            this.pnlInviteFriends.Location = new Point(3, 3);
            this.pnlInviteFriends.MaximumSize = new Size(220, 25);
            this.pnlInviteFriends.Name = "pnlInviteFriends";
            this.pnlInviteFriends.Padding = new Padding(3, 4, 10, 3);
            this.pnlInviteFriends.Size = new Size(220, 25);
            this.pnlInviteFriends.TabIndex = 2;
            // 
            // picGoEnterprise
            // 
            this.picGoEnterprise.Image = global::Daltedor.Harmony.Viral.Properties.Resources.goEnterprise;
            this.picGoEnterprise.Location = new Point(229, 3);
            this.picGoEnterprise.MaximumSize = new Size(100, 25);
            this.picGoEnterprise.Name = "picGoEnterprise";
            this.picGoEnterprise.Size = new Size(100, 25);
            this.picGoEnterprise.TabIndex = 8;
            this.picGoEnterprise.TabStop = false;
            this.picGoEnterprise.Click += new System.EventHandler(this.picGoEnterprise_Click);
            // 
            // $this
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpContainer);
            this.Name = "InviteFriendsBannerControl";
            this.Padding = new Padding(2, 6, 4, 0);
            this.Size = new Size(338, 37);
            this.SizeChanged += new System.EventHandler(this.InviteFriendsBannerControl_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picLinkedIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picOutlook)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picGoogleplus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTwitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFacebook)).EndInit();
            this.tlpContainer.ResumeLayout(false);
            this.pnlInviteFriends.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picGoEnterprise)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Constructors

        private InviteFriendsBannerControl()
        {
            InitializeComponent();
        }
        #endregion

        #endregion
    }
}
