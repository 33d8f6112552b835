/*
 * Shows a dialog that lists the mail folders of each store in a Redemption session as a checkable
 * tree, pre-checks folders whose entry IDs were passed in, and reports the checked folders' entry
 * IDs afterwards. On load, ReadFolders walks each store except public-folder stores and builds an
 * exclusion list for that store from default folder types and fixed names. CreateNode then
 * recurses through the subfolders and keeps only mail, non-search folders that are not excluded.
 * The public constructor must run before load, because CreateNode reads the initial selection it
 * stores. Errors while reading are logged rather than thrown, so a partial or empty tree can still
 * be shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using log4net;
using Daltedor.Harmony.SpinMoudle.Properties;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Exception = System.Exception;

namespace Daltedor.Harmony.SpinMoudle.Bridge
{
    public class FoldersTreeForm : BiDiForm
    {
        #region Constants && Readonly Fields

        /// <summary>
        /// Folder display names to hide. They share one exclusion list with entry IDs, so a
        /// subfolder is dropped when either its entry ID or its name matches an entry.
        /// </summary>
        private static readonly string[] FilteredFolderNames = new[]
                                                                   {
                                                                       "Conversation Action Settings",
                                                                       "Quick Step Settings"
                                                                   };

        /// <summary>
        /// Default folder types to hide. GetFilteredFolders resolves each of them to an entry ID
        /// separately for every store.
        /// </summary>
        private static readonly rdoDefaultFolders[] FilteredFolderTypes = new[]
                                                                              {
                                                                                  rdoDefaultFolders.olFolderDeletedItems,
                                                                                  rdoDefaultFolders.olFolderDrafts,
                                                                                  rdoDefaultFolders.olFolderJunk,
                                                                                  rdoDefaultFolders.olFolderOutbox,
                                                                                  rdoDefaultFolders.olFolderRssFeeds,
                                                                                  rdoDefaultFolders.olFolderSentMail,
                                                                                  rdoDefaultFolders.olFolderSyncIssues
                                                                              };
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Fields

        private readonly RDOSession _session;
        private Control _activatingControl;
        /// <summary>
        /// Initial selection of entry IDs. CreateNode only reads it to set each node's Checked
        /// state; the public getter reads the tree instead.
        /// </summary>
        private IEnumerable<string> _selectedFolders;

        private TableLayoutPanel tlpContainer;
        private ButtonX btnOk;
        private ButtonX btnCancel;
        private AdvTree treeFolders;
        private ElementStyle elementStyle1;
        private IContainer components = null;

        #endregion

        #region Constructor && Initialisation

        /// <summary>
        /// Builds the designer controls. The public constructor chains here so the controls exist
        /// before its fields are assigned.
        /// </summary>
        private FoldersTreeForm()
        {
            InitializeComponent();
        }

        public FoldersTreeForm(Control activatingControl, RDOSession session, IEnumerable<string> selectedFolders)
            : this()
        {
            _activatingControl = activatingControl;
            _session = session;
            // The private setter only stores the list. Reading SelectedFolders returns checked
            // tree nodes, so it stays empty until the tree has been filled on load.
            SelectedFolders = selectedFolders;
        }

        #endregion

        #region Overridden Methods

        protected override void ApplyRightToLeft()
        {
            base.ApplyRightToLeft();

            tlpContainer.RightToLeft = RightToLeft.Yes;
            treeFolders.RightToLeft = RightToLeft.Yes;
        }

        #endregion
        #region Properties

        private IEnumerable<Node> CheckedNodes
        {
            get { return GetCheckedNodes(treeFolders.Nodes); }
        }

        public IEnumerable<string> SelectedFolders
        {
            // CreateNode sets node names to folder entry IDs, so this yields entry IDs. The query
            // is lazy and reflects the check state at the moment it is enumerated.
            get { return CheckedNodes.Select(checkedNode => checkedNode.Name); }
            private set { _selectedFolders = value; }
        }

        #endregion

        protected override void OnClosed(EventArgs e)
        {
            // Gives focus back to the control that opened the dialog, then clears the reference so
            // the closed form no longer holds it.
            if (_activatingControl != null)
            {
                _activatingControl.Focus();
                _activatingControl.Select();
            }

            _activatingControl = null;
            
            base.OnClosed(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_activatingControl != null)
            {
                this.SetStartLocation(_activatingControl);
            }

            // A failure while walking stores is logged, and any store nodes already added stay in
            // the tree.
            try
            {
                ReadFolders();
            }
            catch (Exception ex)
            {
                Log.Error("Failed reading folders", ex);
            }
        }

        #region Methods

        /// <summary>
        /// Returns checked nodes at both child &amp; grand child nodes
        /// </summary>
        /// <param name="parent">Parent node whose child nodes are to be checked </param>
        private static IEnumerable<Node> GetCheckedNodes(NodeCollection parent)
        {
            // Walks depth-first and yields a parent before its descendants. Unchecked nodes are
            // still descended into, so a checked grandchild under an unchecked child is returned.
            foreach (Node node in parent)
            {
                if (node.Checked)
                {
                    yield return node;
                }

                foreach (Node subNode in GetCheckedNodes(node.Nodes))
                {
                    yield return subNode;
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the lookup fails, so one missing folder type does
        /// not stop the rest of the exclusion list from being built.
        /// </summary>
        private static RDOFolder GetDefaultFolder(IRDOStore store, rdoDefaultFolders folderType)
        {
            try
            {
                return store.GetDefaultFolder(folderType);
            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed getting default folder of type {0} for store '{1}'", folderType, store.Name);
                Log.Warn(msg, ex);
                return null;
            }
        }

        private static IEnumerable<string> GetFilteredFolders(IRDOStore store)
        {
            // For example, if Drafts and Sent resolve but Junk fails, the list holds two entry IDs
            // plus the two fixed names. Union drops duplicates, and ToList materialises the list
            // once so the repeated Contains checks in CreateNode do not query the store again.
            return FilteredFolderTypes.Select(ft => GetDefaultFolder(store, ft)).Where(f => f != null).Select(f => f.EntryID).Union(FilteredFolderNames).ToList();
        }

        private Node CreateNode(IRDOFolder folder, IEnumerable<string> filteredFolders)
        {
            // The entry ID is used as the node name, as the data key and as the key matched
            // against the initial selection.
            string folderEntryId = folder.EntryID;

            Node folderNode = new Node
                                  {
                                      CheckBoxVisible = true,
                                      Checked = _selectedFolders.Contains(folderEntryId),
                                      DataKey = folderEntryId,
                                      Image = LocationType.GetImage("Folder"),
                                      Name = folderEntryId,
                                      Tag = CheckState.Unchecked,
                                      Text = folder.Name,
                                  };

            try
            {
                // The subfolder name is read once and used both for the name filter and for
                // sorting. A subfolder is kept only if it holds mail items, is not a search
                // folder, and neither its entry ID nor its name is excluded. Each kept subfolder
                // is built recursively.
                var subFolders =
                    from RDOFolder subFolder in folder.Folders
                    select new
                               {
                                   subFolder,
                                   name = subFolder.Name,
                               } into a
                    where 
                            a.subFolder.DefaultItemType == (int)OlItemType.olMailItem &&
                            a.subFolder.FolderKind != rdoFolderKind.fkSearch &&
                            !filteredFolders.Contains(a.subFolder.EntryID) &&
                            !filteredFolders.Contains(a.name) 
                    orderby a.name
                    select CreateNode(a.subFolder, filteredFolders);

                // ToArray runs the query inside the try. If any subfolder fails, AddRange is never
                // reached, so this node is returned with no children rather than a partial set.
                folderNode.Nodes.AddRange(subFolders.ToArray());

            }
            catch (Exception ex)
            {
                string msg = string.Format("Failed creating sub nodes for {0}", folder.Name);
                Log.Error(msg, ex);
            }

            return folderNode;
        }

        private void ReadFolders()
        {
            // Public-folder stores are skipped entirely.
            foreach (RDOStore store in _session.Stores.Cast<RDOStore>().Where(s => s.StoreKind != TxStoreKind.skPublicFolders))
            {
                RDOFolder rootFolder = store.IPMRootFolder;
                IEnumerable<string> filteredFolders = GetFilteredFolders(store);
                // The IPM root is built like any other folder, then turned into a store header:
                // its checkbox is hidden, its image removed and its text replaced by the store
                // name.
                Node rootNode = CreateNode(rootFolder, filteredFolders);
                rootNode.CheckBoxVisible = false;
                rootNode.Image = null;
                rootNode.Text = store.Name;
                treeFolders.Nodes.Add(rootNode);
                // Expands the store node so its top-level folders are visible when the dialog
                // opens.
                rootNode.Expand(eTreeAction.Code);
            }
        }
        #endregion

        #region IDisposable support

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
        #endregion

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FoldersTreeForm));
            tlpContainer = new TableLayoutPanel();
            treeFolders = new AdvTree();
            elementStyle1 = new ElementStyle();
            btnOk = new ButtonX();
            btnCancel = new ButtonX();
            tlpContainer.SuspendLayout();
            ((ISupportInitialize)(treeFolders)).BeginInit();
            SuspendLayout();
            // 
            // tlpContainer
            // 
            resources.ApplyResources(tlpContainer, "tlpContainer");
            tlpContainer.Controls.Add(treeFolders, 0, 0);
            tlpContainer.Controls.Add(btnOk, 0, 1);
            tlpContainer.Controls.Add(btnCancel, 1, 1);
            tlpContainer.Name = "tlpContainer";
            // 
            // treeFolders
            // 
            treeFolders.AccessibleRole = AccessibleRole.Outline;
            treeFolders.AllowDrop = true;
            treeFolders.BackColor = SystemColors.Window;
            // 
            // 
            // 
            treeFolders.BackgroundStyle.Class = "TreeBorderKey";
            treeFolders.BackgroundStyle.CornerType = eCornerType.Square;
            treeFolders.CheckBoxImageChecked = Resources.Checked;
            treeFolders.CheckBoxImageUnChecked = Resources.Unchecked;
            tlpContainer.SetColumnSpan(treeFolders, 2);
            resources.ApplyResources(treeFolders, "treeFolders");
            treeFolders.ExpandButtonSize = new Size(16, 16);
            treeFolders.ExpandButtonType = eExpandButtonType.VisualStudio2005;
            treeFolders.ExpandImage = Resources.Expand;
            treeFolders.ExpandImageCollapse = Resources.Collapse;
            treeFolders.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            treeFolders.Name = "treeFolders";
            // 
            // 
            // 
            treeFolders.NodeStyle = elementStyle1;
            treeFolders.PathSeparator = ";";
            treeFolders.Styles.Add(elementStyle1);
            // 
            // elementStyle1
            // 
            elementStyle1.Class = "";
            elementStyle1.CornerType = eCornerType.Square;
            elementStyle1.Name = "elementStyle1";
            elementStyle1.TextColor = SystemColors.ControlText;
            // 
            // btnOk
            // 
            btnOk.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.ColorTable = eButtonColor.BlueWithBackground;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.FocusCuesEnabled = false;
            btnOk.MinimumSize = new Size(75, 23);
            btnOk.Name = "btnOk";
            btnOk.Style = eDotNetBarStyle.Office2007;
            // 
            // btnCancel
            // 
            btnCancel.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.ColorTable = eButtonColor.BlueWithBackground;
            btnCancel.DialogResult = DialogResult.Abort;
            btnCancel.FocusCuesEnabled = false;
            btnCancel.MinimumSize = new Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Style = eDotNetBarStyle.Office2007;
            // 
            // FoldersTreeForm
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ControlBox = false;
            Controls.Add(tlpContainer);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "FoldersTreeForm";
            ShowInTaskbar = false;
            tlpContainer.ResumeLayout(false);
            ((ISupportInitialize)(treeFolders)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
