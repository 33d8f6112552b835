/*
 * Modal preferences dialog showing one tab per preference page, ordered by priority, plus an
 * Advanced tab built from AdvancedPrefs that holds the controls added without a tab of their own.
 * Every handler added through either Add overload goes into one collection and is called in order
 * of registration: OnApply for Apply and OK, and OnExit for Cancel and for an OK whose apply
 * succeeded. The Advanced tab is added on load through the same priority-ordered Add, so its
 * position depends on its own priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
using Daltedor.Harmony.AddIn.Properties;
using System.Drawing;
using com.daltedor.configurations;


namespace Daltedor.Harmony.AddIn.Preferences
{
    /// <summary>
    /// Preferences form
    /// </summary>
    public class HarmonyPreferncesForm : BiDiForm, IPreferenceHost
    {
        #region Members

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(HarmonyPreferncesForm));

        private readonly AdvancedPrefs _advancedPrefs;
        /// <summary>
        /// Holds the handlers from both Add overloads, and AdvancedPrefs itself once the form has
        /// loaded.
        /// </summary>
        private readonly ICollection<IPrefPageHandler> _pageHandlers;

        private System.ComponentModel.IContainer components = null;
        private TabControl tabControl;
        private TableLayoutPanel tlpContainer;
        #endregion

        #region Constructor
        public HarmonyPreferncesForm(IConfigurationProvider settings) : this()
        {
            _pageHandlers = new List<IPrefPageHandler>();

            _advancedPrefs = new AdvancedPrefs(settings);

            // The title from resources is used as a format string, with the product name filling
            // its placeholder.
            Text = string.Format(Text, settings.BrandingConfiguration.FullProductName);

        }

        /// <summary>
        /// Runs the layout setup, then mirrors the tab control as well when the form is
        /// right-to-left.
        /// </summary>
        private HarmonyPreferncesForm()
        {
            InitializeComponent();
            if (RightToLeft == RightToLeft.Yes)
                ApplyRightToLeft();
            AllowTransparency = true;
        }

        #endregion

        #region Methods

        protected override void ApplyRightToLeft()
        {
            base.ApplyRightToLeft();

            if (tabControl != null)
            {
                tabControl.RightToLeft = RightToLeft.Yes;
                tabControl.RightToLeftLayout = true;
            }
        }

        /// <summary>
        /// Open the form
        /// </summary>
        /// <param name="owner"></param>
        public void Open(IWin32Window owner)
        {
            ShowDialog(owner);
        }



        /// <summary>
        /// Add a page handler, with the control that will be added to the general tab
        /// </summary>
        /// <param name="handler"></param>
        /// <param name="control"></param>
        public void Add(IPrefPageHandler handler, UserControl control)
        {
            _pageHandlers.Add(handler);
            _advancedPrefs.Add(control);
            control.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Add a page handler, with the control that will be added to the tab
        /// </summary>
        /// <param name="tabName"></param>
        /// <param name="handler"></param>
        /// <param name="control"></param>
        public void Add(string tabName, IPrefPageHandler2 handler, UserControl control)
        {
            control.Dock = DockStyle.Fill;
            _pageHandlers.Add(handler);
            var tabPage = new TabPage(tabName);
            tabPage.Controls.Add(control);

            var newIndex = 0;
            for (newIndex = 0; newIndex < tabControl.TabPages.Count; newIndex++)
            {
                // Only tabs whose first control is itself an IPrefPageHandler2 are compared; the
                // new tab goes before the first one with a higher priority, so equal priorities
                // keep the order they were added in. For example, with tab priorities 1 and 5, a
                // new page with priority 3 gets index 1.
                var prefPage = tabControl.TabPages[newIndex].Controls.Cast<Control>().FirstOrDefault() as IPrefPageHandler2;
                if (prefPage != null && prefPage.Priority > handler.Priority)
                {
                    break;
                }
            }
            if (newIndex < tabControl.TabPages.Count)
                tabControl.TabPages.Insert(newIndex, tabPage);
            else
                tabControl.TabPages.Add(tabPage);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HarmonyPreferncesForm));
            tabControl = new TabControl();
            tlpContainer = new TableLayoutPanel();
            Button propertiesCancel = new Button();
            Button propertiesOK = new Button();
            Button propertiesApply = new Button();
            tlpContainer.SuspendLayout();
            SuspendLayout();
            // 
            // propertiesCancel
            // 
            resources.ApplyResources(propertiesCancel, "propertiesCancel");
            propertiesCancel.DialogResult = DialogResult.Cancel;
            propertiesCancel.MinimumSize = new Size(75, 23);
            propertiesCancel.Name = "propertiesCancel";
            propertiesCancel.UseVisualStyleBackColor = true;
            propertiesCancel.Click += propertiesCancel_Click;
            // 
            // propertiesOK
            // 
            resources.ApplyResources(propertiesOK, "propertiesOK");
            propertiesOK.DialogResult = DialogResult.OK;
            propertiesOK.MinimumSize = new Size(75, 23);
            propertiesOK.Name = "propertiesOK";
            propertiesOK.UseVisualStyleBackColor = true;
            propertiesOK.Click += propertiesOK_Click;
            // 
            // propertiesApply
            // 
            resources.ApplyResources(propertiesApply, "propertiesApply");
            propertiesApply.MinimumSize = new Size(75, 23);
            propertiesApply.Name = "propertiesApply";
            propertiesApply.UseVisualStyleBackColor = true;
            propertiesApply.Click += propertiesApply_Click;
            // 
            // tabControl
            // 
            tlpContainer.SetColumnSpan(tabControl, 3);
            resources.ApplyResources(tabControl, "tabControl");
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            // 
            // tlpContainer
            // 
            resources.ApplyResources(tlpContainer, "tlpContainer");
            tlpContainer.Controls.Add(tabControl, 0, 0);
            tlpContainer.Controls.Add(propertiesOK, 0, 1);
            tlpContainer.Controls.Add(propertiesCancel, 1, 1);
            tlpContainer.Controls.Add(propertiesApply, 2, 1);
            tlpContainer.Name = "tlpContainer";
            // 
            // HarmonyPreferncesForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlpContainer);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HarmonyPreferncesForm";
            ShowIcon = false;
            tlpContainer.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Events
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Done on load, so the general controls already added through the first Add overload
            // are in AdvancedPrefs by the time its tab is placed.
            Add(DisplayStrings.Advanced, _advancedPrefs, _advancedPrefs);
        }


        /// <summary>
        /// Disables the form and shows a wait cursor while each handler applies; a false result
        /// from OnApply means a restart is needed. An exception stops the remaining handlers, and
        /// the restart warning is still shown if an earlier handler asked for it.
        /// </summary>
        private void propertiesApply_Click(object sender, EventArgs evt)
        {
            Cursor cur = Cursor.Current;
            Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            bool restartNeeded = false;
            try
            {

                foreach (IPrefPageHandler handler in _pageHandlers)
                {
                    if (!handler.OnApply())
                    {
                        restartNeeded = true;
                    }
                }

            }
            catch (Exception e)
            {
                Log.Error("Applying prefs failed!", e);
                // Button clicks set the form's DialogResult before Click runs, so resetting it to
                // None keeps the modal dialog open after a failed OK.
                DialogResult = DialogResult.None;
                BiDiMessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = cur;
                Enabled = true;
                if (restartNeeded)
                {
                    BiDiMessageBox.Show(this, DisplayStrings.OutlookRestart, DisplayStrings.RestartRequired, MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                    
                }
            }
        }

        /// <summary>
        /// Only tells the handlers to exit; the button's DialogResult closes the dialog.
        /// </summary>
        private void propertiesCancel_Click(object sender, EventArgs e)
        {
            foreach (IPrefPageHandler handler in _pageHandlers)
            {
                handler.OnExit();
            }
        }

        /// <summary>
        /// OK applies and then, if applying succeeded, runs the same OnExit step as Cancel.
        /// </summary>
        private void propertiesOK_Click(object sender, EventArgs e)
        {
            propertiesApply_Click(sender, e);
            // Only the catch branch in apply sets None, so any other value means every handler
            // applied without throwing.
            if (DialogResult != DialogResult.None)
                propertiesCancel_Click(sender, e);
        }

        #endregion
    }

}
