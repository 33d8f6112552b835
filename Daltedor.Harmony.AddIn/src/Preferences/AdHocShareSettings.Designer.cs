using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using Daltedor.Harmony.AddIn.Properties;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.Preferences;
using Daltedor.Native;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;

namespace Daltedor.Harmony.AddIn.Preferences
{
    partial class AdHocShareSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdHocShareSettings));
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Button btnOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();
            this.tlpContent = new System.Windows.Forms.TableLayoutPanel();
            this.chkShareAutomatically = new System.Windows.Forms.CheckBox();
            this.lblPermissions = new System.Windows.Forms.Label();
            this.cmbShareScope = new System.Windows.Forms.ComboBox();
            this.ddPermissions = new System.Windows.Forms.ComboBox();
            this.lblShareScope = new System.Windows.Forms.Label();
            this.tlpContainer.SuspendLayout();
            this.tlpContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.tlpContent, 0, 0);
            this.tlpContainer.Controls.Add(btnCancel, 1, 1);
            this.tlpContainer.Controls.Add(btnOK, 0, 1);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // tlpContent
            // 
            resources.ApplyResources(this.tlpContent, "tlpContent");
            this.tlpContainer.SetColumnSpan(this.tlpContent, 2);
            this.tlpContent.Controls.Add(this.chkShareAutomatically, 1, 2);
            this.tlpContent.Controls.Add(this.lblPermissions, 1, 1);
            this.tlpContent.Controls.Add(this.cmbShareScope, 2, 0);
            this.tlpContent.Controls.Add(this.ddPermissions, 2, 1);
            this.tlpContent.Controls.Add(this.lblShareScope, 0, 0);
            this.tlpContent.Name = "tlpContent";
            // 
            // chkShareAutomatically
            // 
            resources.ApplyResources(this.chkShareAutomatically, "chkShareAutomatically");
            this.tlpContent.SetColumnSpan(this.chkShareAutomatically, 2);
            this.chkShareAutomatically.Name = "chkShareAutomatically";
            this.tlpContent.SetRowSpan(this.chkShareAutomatically, 2);
            this.chkShareAutomatically.UseVisualStyleBackColor = true;
            // 
            // lblPermissions
            // 
            resources.ApplyResources(this.lblPermissions, "lblPermissions");
            this.lblPermissions.Name = "lblPermissions";
            // 
            // cmbShareScope
            // 
            resources.ApplyResources(this.cmbShareScope, "cmbShareScope");
            this.cmbShareScope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbShareScope.FormattingEnabled = true;
            this.cmbShareScope.Items.AddRange(new object[] {
            resources.GetString("cmbShareScope.Items"),
            resources.GetString("cmbShareScope.Items1"),
            resources.GetString("cmbShareScope.Items2")});
            this.cmbShareScope.Name = "cmbShareScope";
            this.cmbShareScope.SelectedIndexChanged += new System.EventHandler(this.cmbShareScope_SelectedIndexChanged);
            // 
            // ddPermissions
            // 
            resources.ApplyResources(this.ddPermissions, "ddPermissions");
            this.ddPermissions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddPermissions.FormattingEnabled = true;
            this.ddPermissions.Items.AddRange(new object[] {
            resources.GetString("ddPermissions.Items"),
            resources.GetString("ddPermissions.Items1")});
            this.ddPermissions.Name = "ddPermissions";
            // 
            // lblShareScope
            // 
            resources.ApplyResources(this.lblShareScope, "lblShareScope");
            this.tlpContent.SetColumnSpan(this.lblShareScope, 2);
            this.lblShareScope.Name = "lblShareScope";
            // 
            // AdHocShareSettings
            // 
            this.AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.Controls.Add(this.tlpContainer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdHocShareSettings";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.AdHocShareSettings_Load);
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.tlpContent.ResumeLayout(false);
            this.tlpContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TableLayoutPanel tlpContainer;
        private TableLayoutPanel tlpContent;
        private Label lblPermissions;
        private CheckBox chkShareAutomatically;
        private ComboBox cmbShareScope;
        private ComboBox ddPermissions;
        private Label lblShareScope;

    }
}
