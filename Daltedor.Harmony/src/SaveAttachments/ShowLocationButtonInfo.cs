/*
 * Small popup form that shows a location's breadcrumb as a link near the mouse cursor.
 * Left-clicking the link puts the sidebar in normal mode, waits for the session to initialize,
 * sends the active or first service to the location and closes the form. Right-clicking opens a
 * context menu whose left click copies the location's escaped URL to the clipboard. The link's
 * tooltip holds the full breadcrumb.
 */
using System.Windows.Forms;
using log4net;
using Daltedor.Utils;
using Daltedor.Windows.Forms;

namespace Daltedor.Harmony.SaveAttachments
{
    public class ShowLocationButtonInfo : Daltedor.Utils.BiDiForm
    {
        private IHarmony _harmony;
        private readonly ILocation _location;
        private readonly IOutlookWindow _interceptor;
        private readonly bool _isExplorer;
        /// <summary>
        /// Breadcrumbs longer than this many characters are shown in their short form on the link.
        /// </summary>
        private const int BREADCRUMB_LENGTH_THRESHOLD = 200;

        private System.ComponentModel.IContainer components = null;
        private LinkLabelEx lblShowLocationLink;
        private System.Windows.Forms.Label lblShowLocationMessage;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripLocationLabel;
        private System.Windows.Forms.ToolStripMenuItem copyAddressToolStripMenuItem;
        private readonly ToolTip _tt;

        /// <summary>
        /// Disposing the designer container also disposes the context menu and the tooltip, since
        /// both are created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowLocationButtonInfo));
            this.lblShowLocationLink = new Daltedor.Windows.Forms.LinkLabelEx();
            this.lblShowLocationMessage = new System.Windows.Forms.Label();
            this.contextMenuStripLocationLabel = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLocationLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblShowLocationLink
            // 
            resources.ApplyResources(this.lblShowLocationLink, "lblShowLocationLink");
            this.lblShowLocationLink.Name = "lblShowLocationLink";
            this.lblShowLocationLink.TabStop = true;
            this.lblShowLocationLink.UseCompatibleTextRendering = true;
            this.lblShowLocationLink.Margin = new Padding(1, 10, 20, 20);
            this.lblShowLocationLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblShowLocationLink_LinkClicked);
            // 
            // lblShowLocationMessage
            // 
            resources.ApplyResources(this.lblShowLocationMessage, "lblShowLocationMessage");
            this.lblShowLocationMessage.Name = "lblShowLocationMessage";
            this.lblShowLocationMessage.Margin = new Padding(1, 10, 20, 20);
            // 
            // contextMenuStripLocationLabel
            // 
            this.contextMenuStripLocationLabel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAddressToolStripMenuItem});
            this.contextMenuStripLocationLabel.Name = "contextMenuStripLocationLabel";
            resources.ApplyResources(this.contextMenuStripLocationLabel, "contextMenuStripLocationLabel");
            this.contextMenuStripLocationLabel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.contextMenuStripLocationLabel_MouseClick);
            // 
            // copyAddressToolStripMenuItem
            // 
            this.copyAddressToolStripMenuItem.Name = "copyAddressToolStripMenuItem";
            resources.ApplyResources(this.copyAddressToolStripMenuItem, "copyAddressToolStripMenuItem");
            // 
            // ShowLocationButtonInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblShowLocationMessage);
            this.Controls.Add(this.lblShowLocationLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowLocationButtonInfo";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.contextMenuStripLocationLabel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ShowLocationButtonInfo(IHarmony harmony, IOutlookWindow interceptor, ILocation location, string label, 
            bool isExplorer)
        {
            InitializeComponent();
            _location = location;
            _harmony = harmony;
            _interceptor = interceptor;
            _isExplorer = isExplorer;
            lblShowLocationLink.Text = _location.BreadCrumb.Length > BREADCRUMB_LENGTH_THRESHOLD ? _location.ShortBreadCrumb : _location.BreadCrumb;
            // Label text treats a single ampersand as a mnemonic prefix, so the text goes through
            // DoubleAmpersand before it is shown.
            lblShowLocationLink.Text = lblShowLocationLink.Text.DoubleAmpersand();
            Text = label;
            // Puts the form left of the cursor by the link's width less one cursor width, and up
            // by one cursor height: cursor at (500,400), link 180 wide, cursor 32x32 gives
            // (352,368).
            Location = new System.Drawing.Point(System.Windows.Forms.Cursor.Position.X - this.lblShowLocationLink.ClientRectangle.Width + this.Cursor.Size.Width, System.Windows.Forms.Cursor.Position.Y - this.Cursor.Size.Height);
            _tt = new ToolTip(this.components);
            // The tooltip holds the full breadcrumb even when the link shows the short form.
            _tt.SetToolTip(lblShowLocationLink, _location.BreadCrumb);
        }

        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private void lblShowLocationLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Show the context menu in place of the form (for right click)
                    this.TopMost = true;
                    this.contextMenuStripLocationLabel.Show(System.Windows.Forms.Cursor.Position);
                    this.TopMost = false; // contextMenuStripLocationLabel.Show() can't display above this TopMost
                }
                else
                {
                    IAttachmentsProcessingSession session = _interceptor.CurrentSession;
                    if (session != null)
                    {
                        // Navigation waits until the session has initialized and happens only if
                        // services are available.
                        session.MainWindow.SetSidebarMode(SidebarMode.Normal);

                        session.WaitUntilInitialized();
                        if (session.ServicesAreAvailabe)
                        {
                            // Uses the first service when none is active; if the service doesn't
                            // implement IAttachmentsService3, nothing is navigated. The usage tag
                            // records whether the click came from the explorer or the inspector
                            // ribbon.
                            IAttachmentsService3 service = (session.ActiveService ?? session.Services[0]) as IAttachmentsService3;
                            if (service != null)
                                service.NavigateToLocation(_location, _isExplorer ? com.daltedor.configurations.UsageInfo.ShowLocationRibbonExplorer : com.daltedor.configurations.UsageInfo.ShowLocationRibbonInspector);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.Error("Exception caught in lblShowLocationLink_LinkClicked", ex);
            }
            finally
            {
                // Not on right click, e.g. only close form on left click (for link to work)
                if (e.Button != MouseButtons.Right)
                {
                    Close();
                }
            }
        }

        private void contextMenuStripLocationLabel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only a left click copies; other buttons leave the menu open.
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    var text = com.daltedor.utils.WebHelpers.partialEscapeUrl(_location.URL);
                    if (!string.IsNullOrEmpty(text))
                    {
                        Clipboard.SetText(text);
                    }
                    else
                    {
                        Log.Warn("contextMenuStripLocationLabel_MouseClick: escaped url of the \"" + _location.URL + "\" is empty.");
                    }
                }
                catch (System.Exception ex)
                {
                    Log.Error("Exception caught in contextMenuStripLocationLabel_MouseClick", ex);
                }
                finally
                {
                    // Closed in finally so the menu goes away even when escaping the URL or
                    // setting the clipboard throws.
                    contextMenuStripLocationLabel.Close();
                }
            }
        }
    }
}
