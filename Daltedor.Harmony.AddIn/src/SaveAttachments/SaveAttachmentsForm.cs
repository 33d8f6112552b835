using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using log4net;
using Daltedor.Native;
using Daltedor.Utils;

using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;

using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.UI;
using static Daltedor.Harmony.UI.SelectFolderDialog;
using Daltedor.Harmony.AddIn.Properties;

using DisplayStrings = Daltedor.Harmony.AddIn.Properties.DisplayStrings;

using Daltedor.Harmony.Utils;

namespace Daltedor.Harmony.AddIn.SaveAttachments
{
    /// <summary>
    /// The caller reads the outcome through the public members after the dialog closes. Every close
    /// goes through the overridden Close(DialogResult), which counts the result before handing it
    /// to the base form.
    /// </summary>
    public class SaveAttachmentsForm : BiDiForm
    {
        #region Private members

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ListView lstViewAttachments;
        private Button btnCancel;
        private Button btnOk;
        private CheckBox chkBxReplace;
        private ColumnHeader clmnAttachments;
        private ToolTip toolTip;
        private PictureBox pcBxQuestion;
        private Label lblQuestion;
        private GroupBox grpBxLocations;
        private GroupBox grpBxAttachments;
        private Button btnCancel2;
        private Button btnNo;
        private Button btnYes;
        private TableLayoutPanel tlpContainer;
        private ImageList imageList;
        private TableLayoutPanel tlpOkCancel;
        private TableLayoutPanel tlpYesNo;
        private CheckBox chkBxAddNewVersion;
        private CheckBox chkBxDeleteOnSave;
        private Button btnOptions;
        private TableLayoutPanel tlpMoreOptions;
        private CheckBox chkBxAlways;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Item enablement is stored only as the item's fore colour, so these two colours must stay
        /// distinct. EnabledColor is read once, when the type is first used.
        /// </summary>
        private static readonly Color DisabledColor = SystemColors.GrayText;
        private static readonly Color EnabledColor = ThemeUtils.GetAppFgColor();

        private readonly IOutlookItem _currentItem;
        /// <summary>
        /// Holds the items the user has checked. It is kept apart from the ListView's own check
        /// state so that an item unchecked by force at a disallowed location can get its check back
        /// when it becomes allowed again.
        /// </summary>
        private readonly ICollection<ListViewItem> _checkedItems;
        private readonly IAttachmentsProcessingSession _currentSession;
        /// <summary>
        /// Both fields are the same session cast to richer interfaces, and each is null when the
        /// session does not implement that interface.
        /// </summary>
        private readonly IAttachmentsProcessingSession2 _currentSession2;
        private readonly IAttachmentsProcessingSession3 _currentSession3;
        /// <summary>
        /// Outlook attachment indexes from the selection the dialog was opened with; a list item
        /// starts checked when its uploadable's Index is in this list.
        /// </summary>
        private readonly List<int> _selectedIndices;
        /// <summary>
        /// The locations offered by the Recent button. InitializeRecentLocations rebuilds the list
        /// on every location change.
        /// </summary>
        private readonly List<ILocation> _recentLocations = new List<ILocation>();
        private readonly Daltedor.Harmony.Preferences.EmailConfiguration _emailConfiguration;
        private readonly Person[] _recipients;
        /// <summary>
        /// The user's remembered choice for the access check. It survives the verify box being
        /// disabled and forced off, and is reapplied when the box is enabled again.
        /// </summary>
        private bool _checkVerifyLocation;

        /// <summary>
        /// When set, lstViewAttachments_ItemCheck lets code change the check of a disabled item
        /// instead of reverting it.
        /// </summary>
        private bool _checkingItem;
        /// <summary>
        /// When set, lstViewAttachments_ItemChecked skips its bookkeeping, so forced check changes
        /// do not alter _checkedItems.
        /// </summary>
        private bool _disablingItem;
        private bool _selectMsg;
        /// <summary>
        /// Guards AddParentLocationToList so that the item's parent location is inserted and made
        /// the target at most once.
        /// </summary>
        private bool _parentLocationAdded;
        private IUploadable[] _uploadables;
        /// <summary>
        /// True when at least one checked item is an attachment, or when the list filter allows
        /// attachments; ReplaceWithLinks needs both this and the checkbox.
        /// </summary>
        private bool _replaceWithLinksShouldBeDone;
        /// <summary>
        /// Cached name for the renamed message. It is filled lazily by RenameUploadableMag or by
        /// GetSelectedUploadables.
        /// </summary>
        private string _renameUploadedMsg;
        /// <summary>
        /// Null means every uploadable type is listed; otherwise only uploadables of this type are
        /// listed.
        /// </summary>
        private UploadableType? _filterType;
        private System.Windows.Forms.Button btnBrowse;
        private Button btnRecent;
        private Button btnFavorites;
        /// <summary>
        /// Created only when renaming is allowed. Without renaming, no label-edit handlers are
        /// attached and the timer stays null.
        /// </summary>
        private readonly System.Windows.Forms.Timer _itemEditTimer;
        /// <summary>
        /// True between the cancelled first BeginEdit and the second BeginEdit that actually opens
        /// the edit box.
        /// </summary>
        private bool _itemBeginEdit;
        /// <summary>
        /// The item whose extension was stripped and that is waiting to have it added back. It is
        /// null when no edit is pending.
        /// </summary>
        private ListViewItem _itemEditted;
        private CheckBox verifyLocation;
        private TextBox lblSelectedLocation;
        /// <summary>
        /// When true, graph locations are not offered in the recent list.
        /// </summary>
        private readonly bool _saveForcefully;

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveAttachmentsForm));
            this.lstViewAttachments = new System.Windows.Forms.ListView();
            this.clmnAttachments = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.chkBxReplace = new System.Windows.Forms.CheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pcBxQuestion = new System.Windows.Forms.PictureBox();
            this.lblQuestion = new System.Windows.Forms.Label();
            this.grpBxLocations = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblSelectedLocation = new System.Windows.Forms.TextBox();
            this.btnFavorites = new System.Windows.Forms.Button();
            this.btnRecent = new System.Windows.Forms.Button();
            this.grpBxAttachments = new System.Windows.Forms.GroupBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnCancel2 = new System.Windows.Forms.Button();
            this.tlpContainer = new System.Windows.Forms.TableLayoutPanel();
            this.btnOptions = new System.Windows.Forms.Button();
            this.chkBxAlways = new System.Windows.Forms.CheckBox();
            this.verifyLocation = new System.Windows.Forms.CheckBox();
            this.tlpMoreOptions = new System.Windows.Forms.TableLayoutPanel();
            this.chkBxAddNewVersion = new System.Windows.Forms.CheckBox();
            this.chkBxDeleteOnSave = new System.Windows.Forms.CheckBox();
            this.tlpOkCancel = new System.Windows.Forms.TableLayoutPanel();
            this.tlpYesNo = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pcBxQuestion)).BeginInit();
            this.grpBxLocations.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.grpBxAttachments.SuspendLayout();
            this.tlpContainer.SuspendLayout();
            this.tlpMoreOptions.SuspendLayout();
            this.tlpOkCancel.SuspendLayout();
            this.tlpYesNo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstViewAttachments
            // 
            this.lstViewAttachments.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstViewAttachments.CheckBoxes = true;
            this.lstViewAttachments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnAttachments});
            resources.ApplyResources(this.lstViewAttachments, "lstViewAttachments");
            this.lstViewAttachments.FullRowSelect = true;
            this.lstViewAttachments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstViewAttachments.Name = "lstViewAttachments";
            this.lstViewAttachments.SmallImageList = this.imageList;
            this.lstViewAttachments.UseCompatibleStateImageBehavior = false;
            this.lstViewAttachments.View = System.Windows.Forms.View.Details;
            this.lstViewAttachments.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstViewAttachments_ItemChecked);
            this.lstViewAttachments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstViewAttachments_ItemCheck);
            // 
            // clmnAttachments
            // 
            resources.ApplyResources(this.clmnAttachments, "clmnAttachments");
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            resources.ApplyResources(this.imageList, "imageList");
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.AutoSize = false;
            this.btnCancel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.AutoSize = false;
            this.btnOk.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkBxReplace
            // 
            resources.ApplyResources(this.chkBxReplace, "chkBxReplace");
            this.chkBxReplace.Checked = true;
            this.chkBxReplace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlpContainer.SetColumnSpan(this.chkBxReplace, 2);
            this.chkBxReplace.Name = "chkBxReplace";
            this.chkBxReplace.UseVisualStyleBackColor = true;
            this.chkBxReplace.Click += new System.EventHandler(this.chkBxReplace_CheckedChanged);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 8000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // pcBxQuestion
            // 
            resources.ApplyResources(this.pcBxQuestion, "pcBxQuestion");
            this.pcBxQuestion.Name = "pcBxQuestion";
            this.pcBxQuestion.TabStop = false;
            // 
            // lblQuestion
            // 
            resources.ApplyResources(this.lblQuestion, "lblQuestion");
            this.tlpContainer.SetColumnSpan(this.lblQuestion, 2);
            this.lblQuestion.Name = "lblQuestion";
            // 
            // grpBxLocations
            // 
            resources.ApplyResources(this.grpBxLocations, "grpBxLocations");
            this.tlpContainer.SetColumnSpan(this.grpBxLocations, 3);
            this.grpBxLocations.Controls.Add(this.tableLayoutPanel1);
            this.grpBxLocations.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpBxLocations.Name = "grpBxLocations";
            this.grpBxLocations.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnBrowse, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSelectedLocation, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnFavorites, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnRecent, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblSelectedLocation
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.lblSelectedLocation, 4);
            resources.ApplyResources(this.lblSelectedLocation, "lblSelectedLocation");
            this.lblSelectedLocation.Name = "lblSelectedLocation";
            this.lblSelectedLocation.ReadOnly = true;
            this.lblSelectedLocation.TabStop = false;
            // 
            // btnFavorites
            // 
            resources.ApplyResources(this.btnFavorites, "btnFavorites");
            this.btnFavorites.Name = "btnFavorites";
            this.btnFavorites.UseVisualStyleBackColor = true;
            this.btnFavorites.Click += new System.EventHandler(this.btnFavorites_Click);
            // 
            // btnRecent
            // 
            resources.ApplyResources(this.btnRecent, "btnRecent");
            this.btnRecent.Name = "btnRecent";
            this.btnRecent.UseVisualStyleBackColor = true;
            this.btnRecent.Click += new System.EventHandler(this.btnRecent_Click);
            // 
            // grpBxAttachments
            // 
            this.tlpContainer.SetColumnSpan(this.grpBxAttachments, 3);
            this.grpBxAttachments.Controls.Add(this.lstViewAttachments);
            resources.ApplyResources(this.grpBxAttachments, "grpBxAttachments");
            this.grpBxAttachments.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpBxAttachments.Name = "grpBxAttachments";
            this.grpBxAttachments.TabStop = false;
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnCancel2
            // 
            resources.ApplyResources(this.btnCancel2, "btnCancel2");
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.UseVisualStyleBackColor = true;
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlpContainer
            // 
            resources.ApplyResources(this.tlpContainer, "tlpContainer");
            this.tlpContainer.Controls.Add(this.pcBxQuestion, 0, 0);
            this.tlpContainer.Controls.Add(this.lblQuestion, 1, 0);
            this.tlpContainer.Controls.Add(this.grpBxLocations, 0, 1);
            this.tlpContainer.Controls.Add(this.grpBxAttachments, 0, 2);
            this.tlpContainer.Controls.Add(this.chkBxReplace, 0, 3);
            this.tlpContainer.Controls.Add(this.btnOptions, 2, 3);
            this.tlpContainer.Controls.Add(this.chkBxAlways, 0, 4);
            this.tlpContainer.Controls.Add(this.verifyLocation, 0, 5);
            this.tlpContainer.Controls.Add(this.tlpMoreOptions, 0, 6);
            this.tlpContainer.Controls.Add(this.tlpOkCancel, 0, 7);
            this.tlpContainer.Controls.Add(this.tlpYesNo, 0, 8);
            this.tlpContainer.Name = "tlpContainer";
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            this.tlpContainer.SetRowSpan(this.btnOptions, 4);
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // chkBxAlways
            //
            resources.ApplyResources(this.chkBxAlways, "chkBxAlways");
            this.chkBxAlways.Checked = true;
            this.chkBxAlways.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlpContainer.SetColumnSpan(this.chkBxAlways, 2);
            this.chkBxAlways.Name = "chkBxAlways";
            this.chkBxAlways.UseVisualStyleBackColor = true;
            this.chkBxAlways.CheckedChanged += new System.EventHandler(this.chkBxPrompt_CheckedChanged);
            // 
            // verifyLocation
            // 
            resources.ApplyResources(this.verifyLocation, "verifyLocation");
            this.tlpContainer.SetColumnSpan(this.verifyLocation, 2);
            this.verifyLocation.Name = "verifyLocation";
            this.verifyLocation.UseVisualStyleBackColor = true;
            this.verifyLocation.CheckedChanged += new System.EventHandler(this.verifyLocation_CheckedChanged);
            // 
            // tlpMoreOptions
            //
            resources.ApplyResources(this.tlpMoreOptions, "tlpMoreOptions");
            this.tlpContainer.SetColumnSpan(this.tlpMoreOptions, 2);
            this.tlpMoreOptions.Controls.Add(this.chkBxAddNewVersion, 0, 0);
            this.tlpMoreOptions.Controls.Add(this.chkBxDeleteOnSave, 0, 1);
            this.tlpMoreOptions.Name = "tlpMoreOptions";
            // 
            // chkBxAddNewVersion
            // 
            resources.ApplyResources(this.chkBxAddNewVersion, "chkBxAddNewVersion");
            this.chkBxAddNewVersion.Checked = true;
            this.chkBxAddNewVersion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBxAddNewVersion.Name = "chkBxAddNewVersion";
            this.chkBxAddNewVersion.UseVisualStyleBackColor = true;
            // 
            // chkBxDeleteOnSave
            // 
            resources.ApplyResources(this.chkBxDeleteOnSave, "chkBxDeleteOnSave");
            this.chkBxDeleteOnSave.Name = "chkBxDeleteOnSave";
            this.chkBxDeleteOnSave.UseVisualStyleBackColor = true;
            // 
            // tlpOkCancel
            // 
            resources.ApplyResources(this.tlpOkCancel, "tlpOkCancel");
            this.tlpContainer.SetColumnSpan(this.tlpOkCancel, 3);
            this.tlpOkCancel.Controls.Add(this.btnOk, 0, 0);
            this.tlpOkCancel.Controls.Add(this.btnCancel, 1, 0);
            this.tlpOkCancel.Name = "tlpOkCancel";
            // 
            // tlpYesNo
            // 
            resources.ApplyResources(this.tlpYesNo, "tlpYesNo");
            this.tlpContainer.SetColumnSpan(this.tlpYesNo, 3);
            this.tlpYesNo.Controls.Add(this.btnYes, 0, 0);
            this.tlpYesNo.Controls.Add(this.btnNo, 1, 0);
            this.tlpYesNo.Controls.Add(this.btnCancel2, 2, 0);
            this.tlpYesNo.Name = "tlpYesNo";
            // 
            // SaveAttachmentsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpContainer);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveAttachmentsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            ((System.ComponentModel.ISupportInitialize)(this.pcBxQuestion)).EndInit();
            this.grpBxLocations.ResumeLayout(false);
            this.grpBxLocations.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.grpBxAttachments.ResumeLayout(false);
            this.tlpContainer.ResumeLayout(false);
            this.tlpContainer.PerformLayout();
            this.tlpMoreOptions.ResumeLayout(false);
            this.tlpMoreOptions.PerformLayout();
            this.tlpOkCancel.ResumeLayout(false);
            this.tlpOkCancel.PerformLayout();
            this.tlpYesNo.ResumeLayout(false);
            this.tlpYesNo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        
        /// <summary>
        /// Builds the designer controls and assigns the button icons. The public constructor chains
        /// here, so the controls exist before any field setup touches them.
        /// </summary>
        private SaveAttachmentsForm()
        {
            InitializeComponent();
            btnBrowse.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.OpenLocal);
            btnFavorites.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Favorites);
            btnRecent.Image = FabricIconsManager.getImage(FabricIconsManager.FabricIcons.Recent);
        }

        /// <summary>
        /// The form takes ownership of the uploadables array and releases it in
        /// SaveAttachmentsForm_Disposed. Every field that InitializeUi reads is assigned before
        /// InitializeUi is called.
        /// </summary>
        public SaveAttachmentsForm(IAttachmentsProcessingSession session, IUploadable[] uploadables, Microsoft.Office.Interop.Outlook.AttachmentSelection selection, IOutlookItem currentItem, bool saveForcefully) : this()
        {
            // Sizes both buttons to fit their content. fixRecentButton later sets the Recent
            // button's width again from its measured text and icon.
            btnRecent.Size = btnRecent.PreferredSize;
            btnBrowse.Size = btnBrowse.PreferredSize;
            _currentItem = currentItem;
            try
            {
                _recipients = _currentItem.GetPeople(false);
            }
            catch
            {
                // Failing to read the people on the item is treated as having no recipients, which
                // hides the access check.
                _recipients = new Person[0];
            }

            var configurationProvider = session.MainWindow.Harmony.ConfigurationProvider;

            _checkedItems = new List<ListViewItem>();
            _currentSession = session;
            // These casts yield null when the session lacks the newer interface. The later code
            // checks _currentSession2 before using it.
            _currentSession2 = session as IAttachmentsProcessingSession2;
            _currentSession3 = session as IAttachmentsProcessingSession3;
            _selectedIndices = new List<int>();
            _saveForcefully = saveForcefully;

            _emailConfiguration = configurationProvider.EmailConfiguration;
            _uploadables = uploadables;

            // With no selection, nothing is recorded, so every list item starts unchecked.
            if (selection != null)
            {
                foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in selection.SafeEnum())
                {
                    _selectedIndices.Add(attachment.Index);
                }
            }

            // A null favorites list hides the Favorites button, so its click handler is never
            // reached with a null list.
            IList<ILocation> favorites = _currentSession.FavoritesList;
            if (favorites == null)
            {
                btnFavorites.Visible = false;
            }
            // Setting Checked here raises verifyLocation_CheckedChanged. The field is assigned in
            // the same statement, so the remembered preference starts from the configuration
            // either way.
            verifyLocation.Checked = _checkVerifyLocation = _emailConfiguration.VerifyRecipientsAccessChecked;
            Disposed += SaveAttachmentsForm_Disposed;

            // InitializeUi needs the session, configuration, selection and uploadables to be in
            // place, which is why it comes after all of those assignments.
            InitializeUi();
            // The fixed starting height is the base that ShowOrHideOptions adds to or subtracts
            // from.
            Height = 230;
            // With exactly one service, the title and question name that service's server type;
            // with several, they name the product. For example, a single service whose server type
            // name is "X" gives the title DisplayStrings.SaveTo formatted with "X".
            bool isOneService = _currentSession.Services.Count == 1;
            string serviceName = isOneService ? _currentSession.Services[0].ServerTypeName : configurationProvider.BrandingConfiguration.FullProductName;
            Text = string.Format(isOneService ?  DisplayStrings.SaveTo : DisplayStrings.SaveWith, serviceName);
            lblQuestion.Text =
                string.Format(isOneService ? DisplayStrings.DoYouWantToSaveTo : DisplayStrings.DoYouWantToSaveWith, serviceName);
            // The checkbox's designer text acts as a format string, and the service name fills its
            // placeholder.
            chkBxDeleteOnSave.Text = string.Format(chkBxDeleteOnSave.Text, serviceName);
            if (!configurationProvider.BrandingConfiguration.DisableRenameAttachment)
            {
                lstViewAttachments.LabelEdit = true;
                lstViewAttachments.BeforeLabelEdit += new LabelEditEventHandler(ListView_BeforeLabelEdit);
                lstViewAttachments.AfterLabelEdit += new LabelEditEventHandler(ListView_AfterLabelEdit);
                ContextMenu cms = new ContextMenu();
                // The menu acts on FocusedItem. The click handler only shows the menu when the
                // click lands on that item's bounds.
                cms.MenuItems.Add(new MenuItem(DisplayStrings.Rename, (sender, e) => lstViewAttachments.FocusedItem.BeginEdit()));
                // Right-clicking opens the Rename menu only when the click falls inside the
                // focused item's bounds, so clicking empty space shows nothing.
                lstViewAttachments.MouseClick += (sender, e) =>
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        ListViewItem item = lstViewAttachments.FocusedItem;

                        if (item.Bounds.Contains(e.Location))
                        {
                            cms.Show(lstViewAttachments, e.Location);
                        }
                    }
                };
                // F2 starts renaming the first selected item. This takes the same two-pass path as
                // the menu command.
                lstViewAttachments.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.F2)
                    {
                        if (lstViewAttachments.SelectedItems.Count > 0)
                        {
                            lstViewAttachments.SelectedItems[0].BeginEdit();
                        }
                    }
                };
                // The timer lets extension stripping and restoring run after the ListView has
                // finished its current label event, since changing the text or starting a new edit
                // inside that event would conflict with it.
                _itemEditTimer = new System.Windows.Forms.Timer();
                _itemEditTimer.Tick += ListViewItemEditTimer_Tick;
                // A very short interval lets the edit restart after the ListView has finished
                // handling the current label event.
                _itemEditTimer.Interval = 10;
            }
        }

        /// <summary>
        /// Works in two modes chosen by _itemBeginEdit. Before editing, it strips the extension and
        /// reopens the edit. After editing, it puts the extension back on the new name and resizes
        /// the column to fit.
        /// </summary>
        private void AddRemoveExtension(ListViewItem item)
        {
            // The image key is the extension chosen in InitializeListView, so it also tells which
            // suffix to strip. An empty key means there is no extension, and the whole text is
            // edited.
            string extension = (item.ImageKey != null && item.ImageKey.Length > 0) ? "." + item.ImageKey : string.Empty;
            if (_itemBeginEdit)
            {
                _itemEditted = item;
                // This assumes the text still ends with "." plus the image key. For "report.pdf"
                // with key "pdf", the extension is ".pdf" and the edit box shows "report".
                item.Text = item.Text.Substring(0, item.Text.Length - extension.Length);
                // This BeginEdit raises BeforeLabelEdit again while _itemBeginEdit is true, so
                // that call lets the edit open and clears the flag.
                item.BeginEdit();
            }
            else
            {
                // Clearing the pending item makes the next tick fall back to the selected item,
                // which starts a fresh rename.
                _itemEditted = null;
                string newName = item.Text.Trim();
                // A blank or whitespace-only name falls back to the uploadable's display name, so
                // an item never ends up with an empty label. Otherwise the stored extension is put
                // back onto the typed name.
                item.Text =  newName == string.Empty ? ((IUploadable)item.Tag).DisplayName : newName + extension;
                // The tick can fire after the form has closed, so the column is resized only while
                // the list still exists.
                if(!lstViewAttachments.IsDisposed) lstViewAttachments.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
            }
        }

        /// <summary>
        /// Stopping the timer first makes each Start produce exactly one tick.
        /// </summary>
        private void ListViewItemEditTimer_Tick(object sender, EventArgs e)
        {
            _itemEditTimer.Stop();
            // A pending item from the first pass takes priority. Without one, the tick acts on the
            // first selected item, which covers the pass that follows BeforeLabelEdit.
            if (_itemEditted != null)
            {
                AddRemoveExtension(_itemEditted);
            }
            else
            {
                if (lstViewAttachments.SelectedItems.Count > 0)
                {
                    AddRemoveExtension(lstViewAttachments.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// Trace of a rename: F2 calls BeginEdit, this handler cancels it and starts the timer, the
        /// tick strips ".pdf" and calls BeginEdit again, this handler lets that one through, the
        /// user types, and AfterLabelEdit starts the timer so that the next tick adds ".pdf" back.
        /// </summary>
        private void ListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Rename happens in two passes. The first BeginEdit is cancelled and the timer
            // restarts the edit after the extension has been stripped from the text. The second
            // BeginEdit, raised from AddRemoveExtension, is let through and clears the flag.
            if (!_itemBeginEdit)
            {
                e.CancelEdit = true;
                _itemBeginEdit = true;
                _itemEditTimer.Start();
            }
            else
            {
                _itemBeginEdit = false;
            }
        }

        /// <summary>
        /// If the user cancels the edit, the text is left without its extension, and this tick
        /// still puts the extension back.
        /// </summary>
        private void ListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The timer runs again after the edit so that the extension is added back once the
            // ListView has committed the new label. This is why _itemEditted is still set when the
            // tick fires.
            _itemEditTimer.Start();
        }

        #region Protected members

        /// <summary>
        /// Beyond what the base form applies, the list view is given both right-to-left reading
        /// order and a mirrored layout.
        /// </summary>
        protected override void ApplyRightToLeft()
        {
            base.ApplyRightToLeft();
            lstViewAttachments.RightToLeft = RightToLeft.Yes;
            lstViewAttachments.RightToLeftLayout = true;
        }

        #endregion

        #region Public memebers

        /// <summary>
        /// Reads the checkbox directly, so the value reflects whatever the box shows when it is
        /// read.
        /// </summary>
        public bool DeleteOnSave
        {
            get { return chkBxDeleteOnSave.Checked; }
        }

        /// <summary>
        /// Returns the legal file name for the first checked message whose label differs from its
        /// display name, or null when no message was renamed. GetSelectedUploadables can also set
        /// the value through the private setter.
        /// </summary>
        public string RenameUploadableMag
        {
            get
            {
                
                if (_renameUploadedMsg == null)
                {
                    foreach (ListViewItem item in lstViewAttachments.CheckedItems)
                    {
                        IUploadable uploadable = (IUploadable)item.Tag;
                        // Display texts are prefixed with U+202A (left-to-right embedding) in
                        // InitializeListView. The mark is stripped before comparing, or every item
                        // would look renamed.
                        string text = item.Text[0] == '\u202A' ? item.Text.Substring(1) : item.Text;

                        // Only the first checked message whose text differs is used. The result is
                        // cached in _renameUploadedMsg, so later edits are not seen once the
                        // property has been read.
                        if (uploadable.DisplayName != text && uploadable.Type == UploadableType.Msg)
                        {
                            string legalName = PathMethods.CreateLegalFileName(text);
                            _renameUploadedMsg = legalName;
                            break;
                        }
                    }
                }

                return _renameUploadedMsg;
            }

            private set { _renameUploadedMsg = value; }
        }

        /// <summary>
        /// Reassigning the filter rebuilds the list so that only uploadables of that type appear,
        /// and also resets the replace, delete and always options for that type.
        /// </summary>
        public UploadableType FilterType
        {
            set
            {
                _filterType = value;
                InitializeListView(_filterType);
                fixRecentButton();
            }
        }

        /// <summary>
        /// ReplaceWithLinks value that stored in configuration updates only when form closes with OK state.
        /// Anytime you should use ReplaceWithLinks value obtained by SaveAttachmentsForm.ReplaceWithLinks instead of
        /// </summary>
        public bool ReplaceWithLinks { get { return chkBxReplace.Checked && _replaceWithLinksShouldBeDone; } }
        /// <summary>
        /// Reads _checkedItems, the user's choices, and not the ListView's current checks, so a
        /// message that was unchecked only because it is disabled still counts here.
        /// </summary>
        public bool SaveMessage { get { return _checkedItems.Any(i => ((IUploadable)i.Tag).Type == UploadableType.Msg); } }
        /// <summary>
        /// Looks at every uploadable the form received, regardless of filter or check state.
        /// </summary>
        public bool HasMessage { get { return _uploadables.Any(i => i.Type == UploadableType.Msg); } }
        /// <summary>
        /// Only the first message item in the list is affected.
        /// </summary>
        public bool SelectMsg
        {
            set
            {
                _selectMsg = value;
                ListViewItem listViewItem = lstViewAttachments.Items.Cast<ListViewItem>().FirstOrDefault(i => ((IUploadable) i.Tag).Type == UploadableType.Msg );
                if (listViewItem != null)
                {
                    // The message is checked or unchecked only when it is allowed at the target.
                    // Its enabled state is refreshed in every case.
                    if (_currentSession.IsEnabled((IUploadable) listViewItem.Tag, _currentSession.TargetLocation))
                    {
                        _checkingItem = true;
                        listViewItem.Checked = value;
                        _checkingItem = false;
                    }
                    SetItemEnabledState(listViewItem);
                }
            }
        }

        /// <summary>
        /// The location shown in the read-only box. It is null when nothing is selected or the
        /// target is offline, and OK and Yes stay disabled until a location is chosen.
        /// </summary>
        public ILocation SelectedLocation { get; private set; }

        /// <summary>
        /// Collects the uploadables in the ListView's checked order. Each one is renamed to its
        /// edited label when that label differs, and gets an extra reference that is separate from
        /// the one the form releases on disposal.
        /// </summary>
        public IUploadable[] GetSelectedUploadables()
        {
            List<IUploadable> result = new List<IUploadable>();
            foreach (ListViewItem item in lstViewAttachments.CheckedItems)
            {
                IUploadable uploadable = (IUploadable)item.Tag;
                // The same left-to-right mark stripping as in RenameUploadableMag. Renamed items
                // have their new name passed through CreateLegalFileName before RenameTo.
                string text = item.Text[0] == '\u202A' ? item.Text.Substring(1) : item.Text;
                if (uploadable.DisplayName != text)
                {
                    string legalName = PathMethods.CreateLegalFileName(text);
                    uploadable.RenameTo(legalName);
                    if (uploadable.Type == UploadableType.Msg)
                        RenameUploadableMag = legalName;
                }
                ((IObjectWithRefCount)uploadable).AddRef();
                result.Add(uploadable);
            }
            return result.ToArray();
        }

        public void SelectAllAttachments()
        {
            // Only attachments are affected; the message item keeps its current check.
            foreach (ListViewItem item in lstViewAttachments.Items.Cast<ListViewItem>().Where(i => ((IUploadable)i.Tag).Type == UploadableType.Attachment))
            {
                if (_currentSession.IsEnabled((IUploadable)item.Tag, _currentSession.TargetLocation))
                {
                    item.Checked = true;
                }
                // Attachments are checked only where the session allows them at the current
                // target.
                chkBxAlways.Visible = _currentSession.IsSending && _emailConfiguration.PromptAboutReplaceAtts == PromptAboutReplaceAttsOptions.Always;
            }
        }

        #endregion        
        
        #region GUI

        /// <summary>
        /// Enablement is taken from the fore colour set by SetItemEnabledState(item, bool).
        /// </summary>
        private static bool IsItemEnabled(ListViewItem item)
        {
            return item.ForeColor == EnabledColor;
        }

        /// <summary>
        /// A null filter matches every uploadable.
        /// </summary>
        private static bool IsOfType(UploadableType? filterType, IUploadable uploadable)
        {
            return !filterType.HasValue || uploadable.Type == filterType.Value;
        }

        /// <summary>
        /// Returns whether the colour actually changed. The caller uses this to tell a real enable
        /// or disable transition from a repeat of the same state.
        /// </summary>
        private static bool SetItemEnabledState(ListViewItem item, bool enabled)
        {
            Color oldColor = item.ForeColor;
            item.ForeColor = enabled ? EnabledColor : DisabledColor;
            return oldColor != item.ForeColor;
        }

        /// <summary>
        /// A null result from Browse means nothing was chosen, and nothing changes. The target must
        /// be set before the recent list is rebuilt, because the rebuild takes SelectedLocation
        /// from the session's TargetLocation.
        /// </summary>
        private void BrowseAndAddLocation(IAttachmentsService service)
        {
            ILocation location = service.Browse(this);
            if (location != null)
            {
                _currentSession.TargetLocation = location;
                _currentSession3.LocationSource = LocationSource.UI;
                InitializeRecentLocations(false, _filterType);
                SynchEnabledState();
            }
        }

        /// <summary>
        /// Each of OK, No and Cancel increments its own usage counter. Other results are passed to
        /// the base form without being counted.
        /// </summary>
        protected override bool Close(DialogResult res)
        {
            switch (res)
            {
                case DialogResult.OK:
                    UsageConfiguration.Increment(UsageInfo.SaveToSharepointDialogResultYes);
                    break;
                case DialogResult.No:
                    UsageConfiguration.Increment(UsageInfo.SaveToSharepointDialogResultNo);
                    break;
                case DialogResult.Cancel:
                    UsageConfiguration.Increment(UsageInfo.SaveToSharepointDialogResultCancel);
                    break;                               

            }
            return base.Close(res);
        }

        /// <summary>
        /// Rebuilds the list from scratch. Each display name is prefixed with U+202A, and each new
        /// extension gets a single image entry keyed by that extension, which is later used to
        /// strip and restore the extension during renames.
        /// </summary>
        private void InitializeListView(UploadableType? filterType)
        {
            lstViewAttachments.Items.Clear();
            bool hasAttachment = false;
            foreach (IUploadable u in _uploadables.Where(u => IsOfType(filterType, u)))
            {
                // The extension is taken from the legal version of the file name, so characters
                // that are not allowed in file names do not end up in the image key.
                string legalName = PathMethods.CreateLegalFileName(u.FileName);
                string extension = FileTypeProvider.getFileExtension(legalName);
                string displayName = u.DisplayName;
                if (!imageList.Images.ContainsKey(extension)) imageList.Images.Add(extension, FabricIconsManager.getFileExtensionImage(extension));
                // Uploadable indexes are compared with the Outlook attachment indexes recorded
                // from the selection.
                bool isChecked =  _selectedIndices.Contains(u.Index);
                ListViewItem listViewItem = new ListViewItem('\u202A' + displayName, extension) { Tag = u, Checked = isChecked };
                lstViewAttachments.Items.Add(listViewItem);
                if (!isChecked)
                    continue;
                _checkedItems.Add(listViewItem);
                // Any checked attachment makes hasAttachment true.
                hasAttachment |= u.Type == UploadableType.Attachment;
            }

            // The flag can only hide "always" here, never show it. SelectAllAttachments sets the
            // visibility again.
            chkBxAlways.Visible &= hasAttachment;
            // With no filter, all options apply. With a Msg filter, replace is hidden and delete
            // is shown. With an Attachment filter, replace is shown and delete is hidden.
            _replaceWithLinksShouldBeDone = !filterType.HasValue || filterType.Value == UploadableType.Attachment;
            chkBxReplace.Visible = !filterType.HasValue || filterType.Value == UploadableType.Attachment;
            chkBxDeleteOnSave.Visible = !filterType.HasValue || filterType.Value == UploadableType.Msg;
            // _disablingItem suppresses ItemChecked bookkeeping while the column resizes, so
            // _checkedItems is not changed by events raised during layout.
            _disablingItem = true;
            clmnAttachments.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            _disablingItem = false;
            // After the items are built, each one is greyed out or enabled for SelectedLocation,
            // and OK is refreshed.
            SynchEnabledState();
        }
        
        /// <summary>
        /// Looks at every listed item, checked or not, so replace is enabled only when the list
        /// contains an attachment.
        /// </summary>
        private bool hasAttachments()
        {
            return lstViewAttachments.Items.Cast<ListViewItem>().Any(i => ((IUploadable)i.Tag).Type == UploadableType.Attachment);
        }

        /// <summary>
        /// Builds the list of locations the Recent button offers, then works out SelectedLocation
        /// from the session target and shows it.
        /// </summary>
        private void InitializeRecentLocations(bool firstTime, UploadableType? filterType)
        {
            _recentLocations.Clear();
            // The cap is the configured recent limit plus the fixed locations. For example, a
            // limit of 10 and 2 fixed locations allows 12 entries. The post-decrement stops the
            // loop after exactly that many.
            int count = com.daltedor.configurations.SidebarConfiguration.RecentLocationsLimit.getInt() + _currentSession.Locations.FixedLocationsNumber;
            // Only the first call asks the session for a refreshed list. Later calls reuse the
            // cached list.
            IList<ILocation> locationsList = firstTime ? _currentSession.RefreshedLocationsList : _currentSession.LocationsList;
            // The Where filter is applied lazily as the list fills, so a location that appears
            // twice in the source is added only once.
            foreach (ILocation location in locationsList.Where(location => !_recentLocations.Contains(location)))
            {
                if (count-- == 0)
                {
                    break;
                }

                _recentLocations.Add(location);
            }

            // The parent and graph locations are added after the cap has been applied, so they are
            // not counted against it.
            AddParentLocationToList(_recentLocations);

            if (!_saveForcefully)
                AddGraphLocationToList(_recentLocations);
            
            // On first open, the configuration can leave nothing preselected. After an explicit
            // pick, the target location is always taken.
            if (!firstTime || !_emailConfiguration.DoNotSelectLastSavedLocationByDefault)
            {
                SelectedLocation = _currentSession.TargetLocation;
                if (SelectedLocation != null)
                {
                    int index = _recentLocations.IndexOf(SelectedLocation);
                    // If the target is not among the shown locations, the first entry is used
                    // instead, or none when the list is empty.
                    if (index < 0)
                        SelectedLocation = _recentLocations.Count == 0 ? null : _recentLocations[0];
                }
            }

            // An offline location is never kept as the selection, which leaves OK disabled until
            // another one is chosen.
            if (SelectedLocation != null && SelectedLocation.IsOffline)
                SelectedLocation = null;

            SyncSelectedLocation();
        }

        /// <summary>
        /// Shows the selected location's breadcrumb, shortened to the configured length, with its
        /// tooltip, or a placeholder when nothing is selected. It finishes with SynchOKButton so
        /// that OK follows the selection.
        /// </summary>
        private void SyncSelectedLocation()
        {
            if (SelectedLocation != null)
            {
                lblSelectedLocation.Text = com.daltedor.utils.Utils.getShortBreadCrumbs(SelectedLocation.BreadCrumb,
                    com.daltedor.configurations.SidebarConfiguration.SelectedItemLengthLimit.getInt());
                toolTip.SetToolTip(lblSelectedLocation, SelectedLocation.ToolTip);
            }
            else
            {
                lblSelectedLocation.Text = DisplayStrings.NoSelectedLocation;
                toolTip.SetToolTip(lblSelectedLocation, string.Empty);
            }
            SynchOKButton();
        }

        /// <summary>
        /// Graph locations already in the list are removed first, and the limit is then applied to
        /// what is left. For example, with a limit of 3 and five graph locations of which one is
        /// already listed, the first three of the remaining four are added.
        /// </summary>
        private void AddGraphLocationToList(ICollection<ILocation> items)
        {
            ILocation[] graphLocations = GetGraphLocations().Where(graphLoc => !items.Contains(graphLoc)).Take(com.daltedor.configurations.SidebarConfiguration.GraphLocationsLimit.getInt()).ToArray();
            foreach (ILocation loc in graphLocations)
                items.Add(loc);
        }

        private IEnumerable<ILocation> GetGraphLocations()
        {
            return _currentSession.MainWindow.Harmony.GraphData;
        }

        private void AddParentLocationToList(List<ILocation> items)
        {
            // The parent location is added at most once per form. It goes first in the list,
            // replaces any entry with the same breadcrumb, and becomes the session target, so it
            // overrides the last-used target.
            if (!_parentLocationAdded && CultureUtils.NotEmpty(_currentItem.SharePointLocation) && _emailConfiguration.SaveConversationInTheSameLocation)
            {
                ILocation parentLocation = _currentSession3.CreateLocation(_currentItem.SharePointLocation);
                if (parentLocation != null)
                {
                    // The loop walks a copy because removing items from a List<T> while
                    // enumerating that same list throws.
                    IList<ILocation> tempItems = new List<ILocation>(items);
                    foreach (var item in tempItems)
                    {
                        // Matching is by breadcrumb, not by reference, so an equivalent location
                        // object created elsewhere is also removed.
                        if (item.BreadCrumb.Equals(parentLocation.BreadCrumb))
                        {
                            items.Remove(item);
                        }
                    }
                    items.Insert(0, parentLocation);
                    _currentSession.TargetLocation = parentLocation;
                    _currentSession3.LocationSource = LocationSource.Item;
                    _parentLocationAdded = true;
                }
            }
        }

        /// <summary>
        /// When sending, the question and the Yes/No/Cancel row are shown and OK/Cancel is hidden;
        /// otherwise the reverse. Yes is wired to the same handler as OK.
        /// </summary>
        private void InitializeOnSend()
        {
            bool sending = _currentSession.IsSending;
            pcBxQuestion.Visible = sending;
            lblQuestion.Visible = sending;
            tlpYesNo.Visible = sending;
            chkBxAlways.Enabled = sending && !_currentSession.IsPromptAboutReplaceAttsReadOnly;
            chkBxAlways.Visible = sending && _emailConfiguration.PromptAboutReplaceAtts == PromptAboutReplaceAttsOptions.Always;
            tlpOkCancel.Visible = !sending;
            chkBxDeleteOnSave.Visible = _currentSession2 != null;
            chkBxDeleteOnSave.Enabled = _currentSession2 != null && !_currentSession2.IsDeleteOnSaveReadOnly;
        }

        /// <summary>
        /// The recent locations must be built before the list view, because InitializeListView ends
        /// with SynchEnabledState, which needs SelectedLocation. The image size is scaled before
        /// any icons are added.
        /// </summary>
        private void InitializeUi()
        {
            imageList.ImageSize = new Size(UIUtil.scale(imageList.ImageSize.Width), UIUtil.scale(imageList.ImageSize.Height));
            InitializeOnSend();
            InitializeRecentLocations(true, _filterType);
            InitializeListView(null);

            chkBxAddNewVersion.Checked = _currentSession.AddNewVersion;
            // When overwriting is off and cannot be changed, a new version must be added, so the
            // box is forced off and locked.
            if (!_emailConfiguration.Overwrite && _emailConfiguration.IsOverwriteReadOnly)
            {
                chkBxAddNewVersion.Checked = chkBxAddNewVersion.Enabled = false;
            }

            if (_emailConfiguration.IsAddNewVersionReadOnly)
            {
                chkBxAddNewVersion.Enabled = false;
            }

            // The replace box starts from the stored configuration; btnOk_Click writes it back
            // only when the box is enabled.
            chkBxReplace.Checked = _emailConfiguration.ReplaceWithLinks;
            chkBxReplace.Enabled = !_emailConfiguration.IsReplaceWithLinksReadOnly;

            chkBxDeleteOnSave.Checked = _currentSession2 != null && _currentSession2.DeleteOnSave;
            fixRecentButton();
        }

        /// <summary>
        /// The button's width is set by hand from its text and icon so that the label is not cut
        /// off after the filter or scaling changes.
        /// </summary>
        private void fixRecentButton()
        {
            using (Graphics g = CreateGraphics())
            {
                SizeF size = g.MeasureString(btnRecent.Text, btnRecent.Font);
                btnRecent.AutoSize = false;
                // The width is the measured text plus the icon and 10 pixels of padding. AutoSize
                // is turned off so the width is not recalculated.
                btnRecent.Width = (int)size.Width + btnRecent.Image.Width + 10;
            }
        }

        #endregion

        /// <summary>
        /// When adding a new version is hidden by configuration, the options panel and its button
        /// are hidden as well. Otherwise, the panel's saved expanded state is restored.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Daltedor.Harmony.Preferences.EmailConfiguration.HideAddNewVersion)
            {
                chkBxAddNewVersion.Visible = false;
                ShowOrHideOptions(false);
                btnOptions.Visible = false;
            }
            else
            {
                // Set visibility of options button according to options visibility
                btnOptions.Visible = chkBxReplace.Visible || chkBxAlways.Visible;
                // The options panel is always expanded when the options button is hidden, so the
                // user can still reach those options.
                ShowOrHideOptions(Daltedor.Harmony.AddIn.Properties.Settings.Default.MoreOptionsExtended || !btnOptions.Visible);
            }
        }

        /// <summary>
        /// Checks against SelectedLocation. SelectMsg and SelectAllAttachments check against the
        /// session's TargetLocation instead, and the two can differ, for example when the target is
        /// offline and SelectedLocation is null.
        /// </summary>
        private bool IsEnabledForCurrentLocation(IUploadable uploadable)
        {
            return _currentSession.IsEnabled(uploadable, SelectedLocation);
        }

        private void SaveAttachmentsForm_Disposed(object sender, EventArgs e)
        {
            // The form owns the uploadables passed in and releases them when it is disposed.
            ComUtils.Release(_uploadables);
            _uploadables = null;
        }

        /// <summary>
        /// Only the first service's browse dialog is used.
        /// </summary>
        private void SelectNewLocation()
        {
            IAttachmentsService service = _currentSession.Services.First();
            BrowseAndAddLocation(service);
        }

        /// <summary>
        /// When moved to a disallowed location, a checked item turns grey and is unchecked. When
        /// moved back, it turns enabled and gets its check back from _checkedItems. The colour is
        /// set before the check changes, so that ItemCheck sees the new state.
        /// </summary>
        private void SetItemEnabledState(ListViewItem item)
        {
            IUploadable uploadable = (IUploadable)item.Tag;
            bool b = IsEnabledForCurrentLocation(uploadable);
            bool changed = SetItemEnabledState(item, b);
            // _disablingItem keeps ItemChecked from updating _checkedItems while the state is
            // being forced. _checkedItems therefore still holds the user's choice, which is
            // restored when the item is enabled again.
            _disablingItem = true;
            try
            {
                if (!b)
                {
                    _checkingItem = true;
                    item.Checked = false;
                    _checkingItem = false;
                }
                if (!changed)
                {
                    return;
                }
                // This runs only when the colour actually flipped. A newly enabled item gets its
                // earlier check back, and a newly disabled one stays unchecked.
                item.Checked = b && _checkedItems.Contains(item);
            }
            finally
            {
                _disablingItem = false;
            }
        }

        /// <summary>
        /// Layout is suspended so that the panel's visibility and the form's height change in a
        /// single pass. The form grows or shrinks by the panel height minus the container's
        /// vertical margin; for example, a 60-pixel panel with a 6-pixel margin gives 54.
        /// </summary>
        private void ShowOrHideOptions(bool show)
        {
            grpBxLocations.SuspendLayout();
            grpBxAttachments.SuspendLayout();
            tlpContainer.SuspendLayout();
            tlpOkCancel.SuspendLayout();
            tlpYesNo.SuspendLayout();
            this.SuspendLayout();

            tlpMoreOptions.Visible = show;
            btnOptions.Text = show ? DisplayStrings.LessOptions : DisplayStrings.MoreOptions;
            //Grow or shrink form
            var delta = tlpMoreOptions.Height - tlpContainer.Margin.Vertical;
            Height = Height + (show ? delta : -delta);

            grpBxLocations.ResumeLayout(false);
            grpBxAttachments.ResumeLayout(false);
            tlpContainer.ResumeLayout(false);
            tlpContainer.PerformLayout();
            tlpOkCancel.ResumeLayout(false);
            tlpYesNo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Re-evaluates every item against SelectedLocation and then refreshes the OK state.
        /// </summary>
        private void SynchEnabledState()
        {
            foreach (ListViewItem item in lstViewAttachments.Items)
            {
                SetItemEnabledState(item);
            }
            SynchOKButton();
        }

        /// <summary>
        /// OK and Yes need both a selected location and at least one checked item. The verify box
        /// is refreshed last, because it reads ReplaceWithLinks, which depends on the flag computed
        /// here.
        /// </summary>
        private void SynchOKButton()
        {
            bool anythingChecked =lstViewAttachments.CheckedItems.Count > 0;
            bool enabled = SelectedLocation != null && anythingChecked;
            btnOk.Enabled = enabled;
            btnYes.Enabled = enabled;

            // Replace-with-links applies only when at least one checked item is an attachment.
            // ReplaceWithLinks depends on this flag as well as on the checkbox.
            _replaceWithLinksShouldBeDone = lstViewAttachments.CheckedItems.Cast<ListViewItem>().Any(i => ((IUploadable)i.Tag).Type == UploadableType.Attachment);
            chkBxReplace.Enabled = hasAttachments() && _replaceWithLinksShouldBeDone && !_emailConfiguration.IsReplaceWithLinksReadOnly;
            SynchVerifyLocation();
        }

        private void SynchVerifyLocation()
        {
            // The access check is offered only for unsent items that have recipients and when the
            // feature is configured. The user's preference is kept in _checkVerifyLocation while
            // the box is disabled.
            bool show = !_currentItem.Sent && _recipients.Length > 0 && _emailConfiguration.VerifyRecipientsAccess;
            verifyLocation.Visible = show;
            if (show)
            {
                // For example, when replace is unchecked, the box is first disabled and then
                // unchecked. The uncheck raises CheckedChanged while the box is disabled, so
                // _checkVerifyLocation keeps the user's choice.
                bool enabledBase = ReplaceWithLinks && SelectedLocation != null && SelectedLocation.IsVerifiable;
                verifyLocation.Enabled = enabledBase && !_emailConfiguration.VerifyRecipientsAccessReadOnly;
                verifyLocation.Checked = enabledBase && _checkVerifyLocation;
            }
        }

        #region Event Handlers    
        
        /// <summary>
        /// Used by both the OK/Cancel row and the Yes/No/Cancel row.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close(DialogResult.Cancel);
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            Close(DialogResult.No);
        }

        /// <summary>
        /// The Yes button also runs this handler, so Yes and OK behave the same.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no location selected, OK opens the browse dialog of the first service instead
            // of closing the form.
            if (SelectedLocation == null)
            {
                SelectNewLocation();
                return;
            }
            bool doClose = true;
            // Options are written back only where they are not read-only. ReplaceWithLinks is
            // stored only when its box is enabled, so a forced-off value does not overwrite the
            // configuration.
            if (_currentSession3 == null || !_currentSession3.IsAddNewVersionReadOnly)
                _currentSession.AddNewVersion = chkBxAddNewVersion.Checked;
            if (_currentSession2 != null && !_currentSession2.IsDeleteOnSaveReadOnly)
                _currentSession2.DeleteOnSave = chkBxDeleteOnSave.Checked;
            if (!_emailConfiguration.IsReplaceWithLinksReadOnly && chkBxReplace.Enabled)
                _emailConfiguration.ReplaceWithLinks = ReplaceWithLinks;

            if (verifyLocation.Visible)
            {
                if(verifyLocation.Enabled && !_emailConfiguration.VerifyRecipientsAccessReadOnly)
                    _emailConfiguration.VerifyRecipientsAccessChecked = verifyLocation.Checked;
                // When the active service lacks IAttachmentsService3, no access check runs and the
                // dialog closes.
                IAttachmentsService3 service = _currentSession.ActiveService as IAttachmentsService3;
                if (verifyLocation.Checked && service != null)
                {
                    // A failed or declined recipient access check keeps the dialog open.
                    doClose = service.VerifyLocation(SelectedLocation, _recipients, Handle);
                }
            }

            if (doClose)
                Close(DialogResult.OK);
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            // Reverse Extended
            Daltedor.Harmony.AddIn.Properties.Settings settings = Daltedor.Harmony.AddIn.Properties.Settings.Default;
            // The expanded state is saved in user settings and reused by OnLoad the next time the
            // form opens.
            settings.MoreOptionsExtended = !settings.MoreOptionsExtended;
            settings.Save();

            ShowOrHideOptions(settings.MoreOptionsExtended);
        }

        /// <summary>
        /// The choice is saved to the session as soon as it changes, not when OK is pressed. The
        /// designer sets the initial check before this handler is attached, so setting up the form
        /// does not save anything.
        /// </summary>
        private void chkBxPrompt_CheckedChanged(object sender, EventArgs e)
        {
            _currentSession.SavePromptAboutReplaceAtts(chkBxAlways.Checked);
        }

        /// <summary>
        /// ItemCheck is raised before the change. Setting NewValue back to CurrentValue cancels the
        /// user's click on a disabled item.
        /// </summary>
        private void lstViewAttachments_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ListViewItem itemToModify = lstViewAttachments.Items[e.Index];
            if (!IsItemEnabled(itemToModify) && !_checkingItem)
            {
                // Disabled items keep their current check state when the user clicks them; only
                // code that sets _checkingItem first can change the check of a disabled item.
                // Enabled state is read from the fore colour, so the colour is the only record of
                // it.
                e.NewValue = e.CurrentValue;
            }
        }

        /// <summary>
        /// Raised after the change. It keeps _checkedItems in step with what the user checks and
        /// then refreshes OK, replace and verify.
        /// </summary>
        private void lstViewAttachments_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_disablingItem)
                return;
            ListViewItem item = e.Item;
            if (item.Checked)
            {
                _checkedItems.Add(item);
            }
            else
            {
                _checkedItems.Remove(item);
            }
            SynchOKButton();
        }

        /// <summary>
        /// This is wired to Click, not CheckedChanged, so only user clicks refresh the verify box;
        /// changes made by code do not.
        /// </summary>
        private void chkBxReplace_CheckedChanged(object sender, EventArgs e)
        {
            SynchVerifyLocation();
        }

        /// <summary>
        /// The preference is recorded only while the box is enabled. Changes forced by
        /// SynchVerifyLocation while it is disabled leave the preference alone.
        /// </summary>
        private void verifyLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (verifyLocation.Enabled)
                _checkVerifyLocation = verifyLocation.Checked;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SelectNewLocation();
        }
        #endregion

        /// <summary>
        /// Each node shows a shortened breadcrumb and carries its ILocation as its Value. That
        /// Value becomes the new session target.
        /// </summary>
        private void btnRecent_Click(object sender, EventArgs e)
        {
            IEnumerable<SelectFoldersTreeNode> comboboxSource = _recentLocations.Select(loc => new SelectFoldersTreeNode(
                com.daltedor.utils.Utils.getShortBreadCrumbs(loc.BreadCrumb, com.daltedor.configurations.SidebarConfiguration.ItemLengthLimit.getInt()), 
                loc.ToolTip, loc.Icon, loc, false, false));

            using (SelectFolderDialog dialog = new SelectFolderDialog(btnRecent, comboboxSource))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SelectFoldersTreeNode madeSelection = dialog.SelectedFolder;
                    if (madeSelection != null)
                    {
                        // Picking a location reloads the recent list and recomputes which items
                        // may be saved there.
                        _currentSession.TargetLocation = (ILocation)dialog.SelectedFolder.Value;
                        _currentSession3.LocationSource = LocationSource.UI;
                        InitializeRecentLocations(false, _filterType);
                        SynchEnabledState();
                    }
                }
            }
        }

        /// <summary>
        /// Favorites are shown by their title rather than by a shortened breadcrumb. A selection is
        /// then handled the same way as in the Recent handler.
        /// </summary>
        private void btnFavorites_Click(object sender, EventArgs e)
        {
            // FavoritesList can be null, and then the button is hidden in the constructor.
            IEnumerable<SelectFoldersTreeNode> comboboxSource = _currentSession.FavoritesList.Select(loc => new SelectFoldersTreeNode(loc.Title, loc.ToolTip, loc.Icon, loc, false, false));

            using (SelectFolderDialog dialog = new SelectFolderDialog(btnFavorites, comboboxSource))
            {
                dialog.AutoSize = false;
                dialog.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SelectFoldersTreeNode madeSelection = dialog.SelectedFolder;
                    if (madeSelection != null)
                    {
                        _currentSession.TargetLocation = (ILocation)dialog.SelectedFolder.Value;
                        _currentSession3.LocationSource = LocationSource.UI;
                        InitializeRecentLocations(false, _filterType);
                        SynchEnabledState();
                    }
                }
            }

        }
    }
}
