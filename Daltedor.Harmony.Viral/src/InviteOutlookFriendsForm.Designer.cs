namespace Daltedor.Harmony.Viral {
	partial class InviteOutlookFriendsForm {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InviteOutlookFriendsForm));
			this.listViewEx1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btnOK = new System.Windows.Forms.Button();
			this.lnkAddressBook = new Daltedor.Windows.Forms.LinkLabelEx();
			this.lblPrompt = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkSelectAll = new System.Windows.Forms.CheckBox();
			this.btnCancel = new DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// listViewEx1
			// 
			this.listViewEx1.AccessibleDescription = null;
			this.listViewEx1.AccessibleName = null;
			resources.ApplyResources(this.listViewEx1, "listViewEx1");
			this.listViewEx1.BackgroundImage = null;
			this.listViewEx1.CheckBoxes = true;
			this.listViewEx1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
			this.listViewEx1.Font = null;
			this.listViewEx1.FullRowSelect = true;
			resources.ApplyResources(this.listViewEx1, "listViewEx1");
			this.listViewEx1.Name = "listViewEx1";
			this.listViewEx1.OwnerDraw = true;
			this.listViewEx1.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewEx1.UseCompatibleStateImageBehavior = false;
			this.listViewEx1.View = System.Windows.Forms.View.Details;
			this.listViewEx1.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.listViewEx1_DrawColumnHeader);
			this.listViewEx1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewEx1_ItemChecked);
			this.listViewEx1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewEx1_DrawItem);
			this.listViewEx1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewEx1_ColumnClick);
			this.listViewEx1.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.listViewEx1_DrawSubItem);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lnkAddressBook
			// 
			resources.ApplyResources(this.lnkAddressBook, "lnkAddressBook");
			this.lnkAddressBook.Name = "lnkAddressBook";
			this.lnkAddressBook.TabStop = true;
			this.lnkAddressBook.Click += new System.EventHandler(this.lnkAddressBook_Click);
			// 
			// lblPrompt
			// 
			resources.ApplyResources(this.lblPrompt, "lblPrompt");
			this.lblPrompt.Name = "lblPrompt";
			// 
			// textBox1
			// 
			this.textBox1.AcceptsReturn = true;
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// chkSelectAll
			// 
			this.chkSelectAll.AccessibleDescription = null;
			this.chkSelectAll.AccessibleName = null;
			resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
			this.chkSelectAll.AutoCheck = false;
			resources.ApplyResources(this.chkSelectAll, "chkSelectAll");
			this.chkSelectAll.Name = "chkSelectAll";
			this.chkSelectAll.UseVisualStyleBackColor = true;
			this.chkSelectAll.Click += new System.EventHandler(this.chkSelectAll_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = null;
			this.btnCancel.AccessibleName = null;
			this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnCancel.CommandParameter = null;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			// 
			// InviteOutlookFriendsForm
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.chkSelectAll);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.lnkAddressBook);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.listViewEx1);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InviteOutlookFriendsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.ListView listViewEx1;
		private System.Windows.Forms.Button btnOK;
		private Daltedor.Windows.Forms.LinkLabelEx lnkAddressBook;
		private System.Windows.Forms.Label lblPrompt;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkSelectAll;
		private DevComponents.DotNetBar.ButtonX btnCancel;
	}
}
