/*
 * A modal Windows Forms dialog that shows caller-supplied SelectFoldersTreeNode data as a tree
 * with names, tooltips, images and checked state, and returns the checked items and the
 * highlighted item. The public constructor stores the activating control and the root data. OnLoad
 * places the form near that control and builds the tree through ReadFolders, which recurses
 * through CreateNode. OnClosed gives focus back to that control. An empty root list leaves a
 * disabled, owner-drawn placeholder node instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Daltedor.Harmony.UI.Properties;
using Daltedor.Utils;
using com.daltedor.utils;

namespace Daltedor.Harmony.UI
{
	public class SelectFolderDialog : BiDiForm
	{
		private readonly IEnumerable<SelectFoldersTreeNode> _rootNodes;
		private Control _activatingControl;
		private TableLayoutPanel tlpContainer;
		private Button btnOk;
		private Button btnCancel;
		private DevComponents.DotNetBar.ElementStyle elementStyle1;
		private TreeView treeFolders;
		private ImageList imageList;
		private System.ComponentModel.IContainer components = null;

		private SelectFolderDialog()
		{
			InitializeComponent();
			// The image size is scaled here, before CreateNode adds any images, so every folder
			// image is stored at the scaled size.
			imageList.ImageSize = new Size(UIUtil.scale(imageList.ImageSize.Width), UIUtil.scale(imageList.ImageSize.Height));
			tlpContainer.Size = new Size(UIUtil.scale(309), UIUtil.scale(301));
			treeFolders.Size = new Size(UIUtil.scale(303), UIUtil.scale(254));
			
		}

		protected override void ApplyRightToLeft()
		{
			base.ApplyRightToLeft();
			treeFolders.RightToLeft = RightToLeft.Yes;
			treeFolders.RightToLeftLayout = true;
		}

		public SelectFolderDialog(Control activatingControl, IEnumerable<SelectFoldersTreeNode> rootNodes) : this()
		{
			_activatingControl = activatingControl;
			_rootNodes = rootNodes;
		}

		private IEnumerable<TreeNode> CheckedNodes
		{
			get { return GetCheckedNodes(treeFolders.Nodes); }
		}

		public IEnumerable<SelectFoldersTreeNode> SelectedFolders
		{
			get
			{
				// The query is lazy, so the tree is walked again each time the result is
				// enumerated.
				return
					from selectedNode in CheckedNodes select (SelectFoldersTreeNode)selectedNode.Tag;
			}
		}

		public SelectFoldersTreeNode SelectedFolder
		{
			// Returns null when no node is highlighted.
			get { return treeFolders.SelectedNode == null ? null : (SelectFoldersTreeNode)treeFolders.SelectedNode.Tag; }
		}

		protected override void OnClosed(EventArgs e)
		{
			if (_activatingControl != null)
			{
				_activatingControl.Focus();
				_activatingControl.Select();
			}
			// Cleared so the form no longer holds the control once it has closed.
			_activatingControl = null;
			base.OnClosed(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if (_activatingControl != null)
			{
				FormMethods.SetStartLocation(this, _activatingControl);
			}
			ReadFolders();
		}

		/// <summary>
		/// Walks the tree in pre-order, so a checked node comes before its checked descendants;
		/// children of unchecked nodes are still searched.
		/// </summary>
		private static IEnumerable<TreeNode> GetCheckedNodes(TreeNodeCollection parent)
		{
			foreach (TreeNode node in parent)
			{
				if (node.Checked)
					yield return node;
				foreach (var checkedNode in GetCheckedNodes(node.Nodes))
					yield return checkedNode;
			}
		}

		private TreeNode CreateNode(SelectFoldersTreeNode folder)
		{
			var node = new TreeNode {Checked = folder.Checked, Tag = folder, Text = folder.Name};
			if (folder.ToolTip.NotEmpty())
				node.ToolTipText = folder.ToolTip;
			if (folder.Image != null)
			{
				// The index is the image count before the Add, so it points at the image about to
				// be appended; with two images already present, the node gets index 2 and the new
				// image lands at index 2.
				node.ImageIndex = node.SelectedImageIndex = imageList.Images.Count;
				imageList.Images.Add(folder.Image);
			}
			// Children are built recursively, and ToArray runs the lazy query so AddRange receives
			// the whole subtree.
			var nodes = from subFolder in folder.Nodes select CreateNode(subFolder);
			node.Nodes.AddRange(nodes.ToArray());
			return node;
		}

		private void ReadFolders()
		{
			foreach (var folderData in _rootNodes)
			{
				TreeNode node = CreateNode(folderData);
				treeFolders.Nodes.Add(node);
			}

			if (treeFolders.Nodes.Count == 0)
			{
				treeFolders.Nodes.Add(new TreeNode { Text = DisplayStrings.ThereAreNoItemsToDisplay });
				treeFolders.Enabled = false;
				treeFolders.SelectedNode = null;
				// Owner drawing paints the placeholder on the normal window background with the
				// text colour instead of the disabled look.
				treeFolders.DrawMode = TreeViewDrawMode.OwnerDrawAll;
				treeFolders.DrawNode += treeFolders_DrawNode;
			}
		}

		private static void treeFolders_DrawNode(object sender, DrawTreeNodeEventArgs e)
		{
			// Falls back to the tree's font and colour when the node sets none, with Color.Empty
			// meaning unset.
			var nodeFont = e.Node.NodeFont ?? e.Node.TreeView.Font;
			var nodeForeColor = e.Node.ForeColor;
			if (nodeForeColor == Color.Empty)
				nodeForeColor = e.Node.TreeView.ForeColor;

			e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
			TextRenderer.DrawText(e.Graphics, e.Node.Text, nodeFont, e.Bounds, nodeForeColor, TextFormatFlags.Default);
		}

		private void treeFolders_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Double-clicking any node closes the dialog with OK, as btnOk does.
			DialogResult = DialogResult.OK;
			Close();
		}

		public class SelectFoldersTreeNode
		{
			public List<SelectFoldersTreeNode> Nodes { get; private set; }
			public string Name { get; private set; }
			public string ToolTip { get; private set; }

			public bool Checked { get; private set; }

			public Image Image { get; private set; }

			public bool ShowCheckBox { get; private set; }

			public object Value { get; private set; }

			public SelectFoldersTreeNode(string name, string toolTip, Image image, object value, bool showCheckBox, bool @checked)
			{
				// Nodes starts empty; callers add children to it, and CreateNode turns them into
				// child tree nodes.
				Nodes = new List<SelectFoldersTreeNode>();
				Name = name;
				Checked = @checked;
				Image = image;
				ShowCheckBox = showCheckBox;
				Value = value;
				ToolTip = toolTip;
			}
		}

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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFolderDialog));
			this.tlpContainer = new TableLayoutPanel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.treeFolders = new TreeView();
			this.imageList = new ImageList(this.components);
			this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
			this.tlpContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpContainer
			// 
			resources.ApplyResources(this.tlpContainer, "tlpContainer");
			this.tlpContainer.Controls.Add(this.btnCancel, 1, 1);
			this.tlpContainer.Controls.Add(this.treeFolders, 0, 0);
			this.tlpContainer.Controls.Add(this.btnOk, 0, 1);
			this.tlpContainer.Name = "tlpContainer";
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// treeFolders
			// 
			this.tlpContainer.SetColumnSpan(this.treeFolders, 2);
			resources.ApplyResources(this.treeFolders, "treeFolders");
			this.treeFolders.ImageList = this.imageList;
			this.treeFolders.Name = "treeFolders";
			this.treeFolders.ShowNodeToolTips = true;
			this.treeFolders.ShowRootLines = false;
			this.treeFolders.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolders_NodeMouseDoubleClick);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.imageList, "imageList");
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// elementStyle1
			// 
			this.elementStyle1.Class = "";
			this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.elementStyle1.Name = "elementStyle1";
			this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
			// 
			// this
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnCancel;
			this.ControlBox = false;
			this.Controls.Add(this.tlpContainer);
			this.Name = "SelectFolderDialog";
			this.ShowInTaskbar = false;
			this.tlpContainer.ResumeLayout(false);
			this.tlpContainer.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
