using com.daltedor.configurations;
using com.daltedor.settings;
using com.daltedor.utils;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    partial class SharepointPrefs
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
            if (disposing && (components != null)) {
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
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(SharepointPrefs));
            this.btnPublish = new System.Windows.Forms.Button();
            this.lblDocLinks = new System.Windows.Forms.Label();
            this.cmbDocLinks = new Daltedor.Windows.Forms.SettingsComboBox<com.daltedor.configurations.OpenDocumentsMode>();
            this.lblPublish = new System.Windows.Forms.Label();
            this.lblSites = new System.Windows.Forms.Label();
            this.lblGroupBy = new System.Windows.Forms.Label();
            this.clmnTitle = new System.Windows.Forms.ColumnHeader();
            this.clmnUrl = new System.Windows.Forms.ColumnHeader();
            this.clmnSubSites = new System.Windows.Forms.ColumnHeader();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.lblTitleSites = new TitleLabel();
            this.picBxSites = new System.Windows.Forms.PictureBox();
            this.sitesUIList = new System.Windows.Forms.ListView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lblSelectSocialServer = new System.Windows.Forms.Label();
            this.chkBxShareLocations = new Daltedor.Windows.Forms.SettingsCheckBox();
            this.chkBxShowFollowedSites = new Daltedor.Windows.Forms.SettingsCheckBox();
            this.lblTitleViews = new TitleLabel();
            this.rbDefaultView = new System.Windows.Forms.RadioButton();
            this.lblTitlePublish = new TitleLabel();
            this.picBxPublish = new System.Windows.Forms.PictureBox();
            this.lblVisibleColumnsOnly = new System.Windows.Forms.Label();
            this.cbRecentViewEnabled = new CheckBox();
            this.flowViewPageSize = new System.Windows.Forms.FlowLayoutPanel();
            this.nmrViewPageSize = new System.Windows.Forms.NumericUpDown();
            this.lblViewPageSize2 = new System.Windows.Forms.Label();
            this.btnViewAdvancedSettings = new System.Windows.Forms.Button();
            this.picBxColumns = new System.Windows.Forms.PictureBox();
            this.rbUseVisibleColumns = new System.Windows.Forms.RadioButton();
            this.chkBxSortViewsAlphabetically = new Daltedor.Windows.Forms.SettingsCheckBox();
            this.btnAddCloud = new System.Windows.Forms.Button();
            this.btnVisible = new System.Windows.Forms.Button();
            this.cmbBoxSocialServers = new System.Windows.Forms.ComboBox();
            this.tlpContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBxPublish)).BeginInit();
            this.flowViewPageSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrViewPageSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBxColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDocLinks
            // 
            resources.ApplyResources(this.lblDocLinks, "lblDocLinks");
            this.lblDocLinks.Name = "lblDocLinks";
            // 
            // cmbDocLinks
            // 
            resources.ApplyResources(this.cmbDocLinks, "cmbDocLinks");
            this.tlpContainer.SetColumnSpan(this.cmbDocLinks, 2);
            this.cmbDocLinks.Name = "cmbDocLinks";
            // 
            // btnPublish
            // 
            resources.ApplyResources(this.btnPublish, "btnPublish");
            this.btnPublish.Name = "btnPublish";
            this.btnPublish.UseVisualStyleBackColor = true;
            this.btnPublish.Click += new System.EventHandler(this.taxonomySettings_Click);
            // 
            // lblPublish
            // 
            resources.ApplyResources(this.lblPublish, "lblPublish");
            this.tlpContainer.SetColumnSpan(this.lblPublish, 2);
            this.lblPublish.Name = "lblPublish";
            // 
            // lblSites
            // 
            resources.ApplyResources(this.lblSites, "lblSites");
            this.tlpContainer.SetColumnSpan(this.lblSites, 3);
            this.lblSites.Name = "lblSites";
            // 
            // lblGroupBy
            // 
            resources.ApplyResources(this.lblGroupBy, "lblGroupBy");
            this.tlpContainer.SetColumnSpan(this.lblGroupBy, 2);
            this.lblGroupBy.Name = "lblGroupBy";
            // 
            // clmnTitle
            // 
            this.clmnTitle.Tag = "Title";
            resources.ApplyResources(this.clmnTitle, "clmnTitle");
            // 
            // clmnUrl
            // 
            this.clmnUrl.Tag = "URL";
            resources.ApplyResources(this.clmnUrl, "clmnUrl");
            // 
            // clmnSubSites
            // 
            this.clmnSubSites.Tag = "SubSites";
            resources.ApplyResources(this.clmnSubSites, "clmnSubSites");
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.lblTitleSites, 0, 0);
            this.tlpContainer.Controls.Add(this.picBxSites, 0, 1);
            this.tlpContainer.Controls.Add(this.lblSites, 1, 1);
            this.tlpContainer.Controls.Add(this.sitesUIList, 1, 2);
            this.tlpContainer.Controls.Add(this.btnAdd, 3, 2);
            this.tlpContainer.Controls.Add(this.btnEdit, 3, 3);
            this.tlpContainer.Controls.Add(this.btnRemove, 3, 4);
            this.tlpContainer.Controls.Add(this.lblSelectSocialServer, 1, 7);
            this.tlpContainer.Controls.Add(this.cmbBoxSocialServers, 2, 7);
            this.tlpContainer.Controls.Add(this.chkBxShareLocations, 1, 8);
            this.tlpContainer.Controls.Add(this.chkBxShowFollowedSites, 1, 9);
            this.tlpContainer.Controls.Add(this.lblTitleViews, 0, 12);
            this.tlpContainer.Controls.Add(this.picBxColumns, 0, 13);
            this.tlpContainer.Controls.Add(this.rbUseVisibleColumns, 1, 13);
            this.tlpContainer.Controls.Add(this.btnVisible, 2, 13);
            this.tlpContainer.Controls.Add(this.rbDefaultView, 1, 14);
            this.tlpContainer.Controls.Add(this.chkBxSortViewsAlphabetically, 1, 15);
            this.tlpContainer.Controls.Add(this.lblGroupBy, 1, 16);
            this.tlpContainer.Controls.Add(this.btnViewAdvancedSettings, 3, 16);
            this.tlpContainer.Controls.Add(this.cbRecentViewEnabled, 1, 17);
            this.tlpContainer.Controls.Add(this.flowViewPageSize, 1, 18);
            this.tlpContainer.Controls.Add(this.lblTitlePublish, 0, 19);
            this.tlpContainer.Controls.Add(this.picBxPublish, 0, 20);
            this.tlpContainer.Controls.Add(this.lblPublish, 1, 20);
            this.tlpContainer.Controls.Add(this.btnPublish, 3, 20);
            this.tlpContainer.Controls.Add(this.lblDocLinks, 1, 21);
            this.tlpContainer.Controls.Add(this.cmbDocLinks, 2, 21);
            this.tlpContainer.Controls.Add(this.lblVisibleColumnsOnly, 1, 22);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // lblTitleSites
            // 
            resources.ApplyResources(this.lblTitleSites, "lblTitleSites");
            this.tlpContainer.SetColumnSpan(this.lblTitleSites, 4);
            this.lblTitleSites.Name = "lblTitleSites";
            this.lblTitleSites.TabStop = false;
            this.lblTitleSites.TitleText = "Sites";
            // 
            // picBxSites
            // 
            resources.ApplyResources(this.picBxSites, "picBxSites");
            this.picBxSites.Name = "picBxSites";
            this.tlpContainer.SetRowSpan(this.picBxSites, 2);
            this.picBxSites.TabStop = false;
            // 
            // sitesUIList
            // 
            this.sitesUIList.AutoArrange = false;
            this.sitesUIList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnTitle,
            this.clmnUrl,
            this.clmnSubSites});
            resources.ApplyResources(this.sitesUIList, "sitesUIList");
            this.tlpContainer.SetColumnSpan(this.sitesUIList, 2);
            this.tlpContainer.SetRowSpan(this.sitesUIList, 3);
            this.sitesUIList.FullRowSelect = true;
            this.sitesUIList.HideSelection = false;
            this.sitesUIList.MultiSelect = false;
            this.sitesUIList.Name = "sitesUIList";
            this.sitesUIList.ShowGroups = false;
            this.sitesUIList.UseCompatibleStateImageBehavior = false;
            this.sitesUIList.View = System.Windows.Forms.View.Details;
            this.sitesUIList.ItemActivate += new System.EventHandler(this.editSite_Click);
            this.sitesUIList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(sitesUIList_ItemSelectionChanged);
            this.sitesUIList.KeyUp += new KeyEventHandler(sitesUIList_KeyUp);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.addOrConfigureSite_Click);
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.editSite_Click);
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.removeSite_Click);
            // 
            // lblSelectSocialServer
            // 
            resources.ApplyResources(this.lblSelectSocialServer, "lblSelectSocialServer");
            this.lblSelectSocialServer.Name = "lblSelectSocialServer";
            // 
            // chkBxShareLocations
            // 
            resources.ApplyResources(this.chkBxShareLocations, "chkBxShareLocations");
            this.tlpContainer.SetColumnSpan(this.chkBxShareLocations, 3);
            this.chkBxShareLocations.IsAllowed = true;
            this.chkBxShareLocations.Name = "chkBxShareLocations";
            // 
            // chkBxShowFollowedSites
            // 
            resources.ApplyResources(this.chkBxShowFollowedSites, "chkBxShowFollowedSites");
            this.tlpContainer.SetColumnSpan(this.chkBxShowFollowedSites, 3);
            this.chkBxShowFollowedSites.IsAllowed = true;
            this.chkBxShowFollowedSites.Name = "chkBxShowFollowedSites";
            // 
            // lblTitleViews
            // 
            resources.ApplyResources(this.lblTitleViews, "lblTitleViews");
            this.tlpContainer.SetColumnSpan(this.lblTitleViews, 4);
            this.lblTitleViews.Name = "lblTitleViews";
            this.lblTitleViews.TitleText = "Views";
            this.lblTitleViews.TabStop = false;
            // 
            // rbDefaultView
            // 
            resources.ApplyResources(this.rbDefaultView, "rbDefaultView");
            this.tlpContainer.SetColumnSpan(this.rbDefaultView, 3);
            this.rbDefaultView.Name = "rbDefaultView";
            this.rbDefaultView.TabStop = true;
            this.rbDefaultView.UseVisualStyleBackColor = true;
            this.rbDefaultView.CheckedChanged += new System.EventHandler(this.rbUseVisibleColumns_CheckedChanged);
            // 
            // lblTitlePublish
            // 
            resources.ApplyResources(this.lblTitlePublish, "lblTitlePublish");
            this.tlpContainer.SetColumnSpan(this.lblTitlePublish, 4);
            this.lblTitlePublish.Name = "lblTitlePublish";
            this.lblTitlePublish.TitleText = "Documents";
            this.lblTitlePublish.TabStop = false;
            // 
            // picBxPublish
            // 
            resources.ApplyResources(this.picBxPublish, "picBxPublish");
            this.picBxPublish.Name = "picBxPublish";
            this.picBxPublish.TabStop = false;
            // 
            // lblVisibleColumnsOnly
            // 
            resources.ApplyResources(this.lblVisibleColumnsOnly, "lblVisibleColumnsOnly");
            this.lblVisibleColumnsOnly.Name = "lblVisibleColumnsOnly";
            // 
            // cbRecentViewEnabled
            // 
            resources.ApplyResources(this.cbRecentViewEnabled, "cbRecentViewEnabled");
            this.tlpContainer.SetColumnSpan(this.cbRecentViewEnabled, 3);
            this.cbRecentViewEnabled.Name = "cbRecentViewEnabled";
            this.cbRecentViewEnabled.UseVisualStyleBackColor = true;
            this.cbRecentViewEnabled.CheckedChanged += new System.EventHandler(this.cbRecentViewEnabled_CheckedChanged);
            // 
            // flowViewPageSize
            // 
            resources.ApplyResources(this.flowViewPageSize, "flowViewPageSize");
            this.tlpContainer.SetColumnSpan(this.flowViewPageSize, 3);
            this.flowViewPageSize.Controls.Add(this.nmrViewPageSize);
            this.flowViewPageSize.Controls.Add(this.lblViewPageSize2);
            this.flowViewPageSize.Name = "flowViewPageSize";
            // 
            // nmrViewPageSize
            // 
            this.nmrViewPageSize.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            resources.ApplyResources(this.nmrViewPageSize, "nmrViewPageSize");
            this.nmrViewPageSize.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nmrViewPageSize.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.nmrViewPageSize.Name = "nmrViewPageSize";
            this.nmrViewPageSize.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblViewPageSize2
            // 
            resources.ApplyResources(this.lblViewPageSize2, "lblViewPageSize2");
            this.lblViewPageSize2.Name = "lblViewPageSize2";
            // 
            // btnViewAdvancedSettings
            // 
            resources.ApplyResources(this.btnViewAdvancedSettings, "btnViewAdvancedSettings");
            this.tlpContainer.SetColumnSpan(this.btnViewAdvancedSettings, 1);
            this.btnViewAdvancedSettings.Name = "btnViewAdvancedSettings";
            this.btnViewAdvancedSettings.UseVisualStyleBackColor = true;
            this.btnViewAdvancedSettings.Click += new System.EventHandler(this.btnViewAdvancedSettings_Click);
            // 
            // picBxColumns
            // 
            resources.ApplyResources(this.picBxColumns, "picBxColumns");
            this.picBxColumns.Name = "picBxColumns";
            this.tlpContainer.SetRowSpan(this.picBxColumns, 2);
            this.picBxColumns.TabStop = false;
            // 
            // rbUseVisibleColumns
            // 
            resources.ApplyResources(this.rbUseVisibleColumns, "rbUseVisibleColumns");
            this.tlpContainer.SetColumnSpan(this.rbUseVisibleColumns, 2);
            this.rbUseVisibleColumns.Name = "rbUseVisibleColumns";
            this.rbUseVisibleColumns.TabStop = true;
            this.rbUseVisibleColumns.UseVisualStyleBackColor = true;
            this.rbUseVisibleColumns.CheckedChanged += new System.EventHandler(this.rbUseVisibleColumns_CheckedChanged);
            // 
            // chkBxSortViewsAlphabetically
            // 
            resources.ApplyResources(this.chkBxSortViewsAlphabetically, "chkBxSortViewsAlphabetically");
            this.tlpContainer.SetColumnSpan(this.chkBxSortViewsAlphabetically, 3);
            this.chkBxSortViewsAlphabetically.IsAllowed = true;
            this.chkBxSortViewsAlphabetically.Name = "chkBxSortViewsAlphabetically";
            // 
            // btnAddCloud
            // 
            resources.ApplyResources(this.btnAddCloud, "btnAddCloud");
            this.btnAddCloud.Name = "btnAddCloud";
            this.btnAddCloud.UseVisualStyleBackColor = true;
            this.btnAddCloud.Click += new System.EventHandler(this.addCloudSite_Click);
            // 
            // btnVisible
            // 
            resources.ApplyResources(this.btnVisible, "btnVisible");
            this.tlpContainer.SetColumnSpan(this.btnVisible, 1);
            this.btnVisible.Name = "btnVisible";
            this.btnVisible.UseVisualStyleBackColor = true;
            this.btnVisible.Click += new System.EventHandler(this.visibleColumns_Click);
            // 
            // cmbBoxSocialServers
            // 
            resources.ApplyResources(this.cmbBoxSocialServers, "cmbBoxSocialServers");
            this.tlpContainer.SetColumnSpan(this.cmbBoxSocialServers, 2);
            this.cmbBoxSocialServers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBoxSocialServers.FormattingEnabled = true;
            this.cmbBoxSocialServers.Name = "cmbBoxSocialServers";
            this.cmbBoxSocialServers.SelectedIndexChanged += new System.EventHandler(this.cmbBoxSocialServers_SelectedIndexChanged);
            // 
            // SharepointPrefs
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tlpContainer);
            this.Name = "SharepointPrefs";
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBxSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBxPublish)).EndInit();
            this.flowViewPageSize.ResumeLayout(false);
            this.flowViewPageSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrViewPageSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBxColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private TableLayoutPanel tlpContainer;
        private TitleLabel lblTitleSites;
        private PictureBox picBxSites;
        private ListView sitesUIList;
        private Button btnAdd;
        private Button btnAddCloud;
        private Button btnEdit;
        private Button btnRemove;
        private TitleLabel lblTitleViews;
        private TitleLabel lblTitlePublish;
        private System.Windows.Forms.PictureBox picBxPublish;
        private System.Windows.Forms.RadioButton rbDefaultView;
        private System.Windows.Forms.RadioButton rbUseVisibleColumns;
        private System.Windows.Forms.PictureBox picBxColumns;
        private Button btnViewAdvancedSettings;
        private System.Windows.Forms.ColumnHeader clmnTitle;
        private System.Windows.Forms.ColumnHeader clmnUrl;
        private System.Windows.Forms.ColumnHeader clmnSubSites;
        private Daltedor.Windows.Forms.SettingsCheckBox chkBxShowFollowedSites;
        private Daltedor.Windows.Forms.SettingsCheckBox chkBxShareLocations;
        private Label lblGroupBy;
        private Label lblSites;
        private Label lblVisibleColumnsOnly;
        private System.Windows.Forms.Label lblPublish;
        private System.Windows.Forms.Button btnPublish;
        private System.Windows.Forms.Label lblDocLinks;
        private Daltedor.Windows.Forms.SettingsComboBox<OpenDocumentsMode> cmbDocLinks;
        private System.Windows.Forms.CheckBox cbRecentViewEnabled;
        private System.Windows.Forms.FlowLayoutPanel flowViewPageSize;
        private System.Windows.Forms.NumericUpDown nmrViewPageSize;
        private System.Windows.Forms.Label lblViewPageSize2;
        private Daltedor.Windows.Forms.SettingsCheckBox chkBxSortViewsAlphabetically;
        private Label lblSelectSocialServer;
        private ComboBox cmbBoxSocialServers;
        private Button btnVisible;
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    }
}
