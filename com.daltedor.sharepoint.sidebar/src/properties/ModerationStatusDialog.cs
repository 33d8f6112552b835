/*
 * Shows a dialog where the user picks an approval status from three radio buttons and edits a
 * free-text comment, then returns both through getters. The constructor stores the starting status
 * and comments. createDialogArea builds a panel and fills it with the status group and then the
 * comments group, both of which add their widgets to that panel. Each radio stores its
 * ApprovalStatus as widget data. okPressed copies the text box and the selected radio's data into
 * _comments and _status before the base class closes the dialog, so getStatus and getComments give
 * edited values only after OK.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using IKVM.Attributes;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.viewers;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ModerationStatusDialog : org.eclipse.jface.dialogs.Dialog
	{
		/// <summary>
		/// Caption for the status group, taken from the constructor's title argument; the window
		/// title comes from PropertyMessages in configureShell instead.
		/// </summary>
		protected internal readonly string _groupName;

		private Composite _panel;

		/// <summary>
		/// Radio buttons in the order Approved, Rejected, Pending; null until createChoise runs, so
		/// calculateStatus must not run before the dialog area is built.
		/// </summary>
		private Button[] _buttons;

		/// <summary>
		/// Starting status until OK, then the chosen one; it ends as null if no radio is selected
		/// at that moment.
		/// </summary>
		private ApprovalStatus _status;

		/// <summary>
		/// Initial comments, replaced by the text box contents on OK; Cancel leaves the value
		/// passed to the constructor.
		/// </summary>
		private string _comments;

		private Text _txtComments;

		[LineNumberTable(new byte[]
		{
			159,
			135,
			130,
			234,
			57,
			232,
			72,
			104,
			105,
			104
		})]
		public ModerationStatusDialog(Shell parent, string title, ApprovalStatus status, string comments) : base(parent)
		{
			this._buttons = null;
			this._status = status;
			this._comments = comments;
			this._groupName = title;
		}

		[LineNumberTable(155)]
		public virtual ApprovalStatus getStatus()
		{
			return this._status;
		}

		[LineNumberTable(160)]
		public virtual string getComments()
		{
			return this._comments;
		}

		[LineNumberTable(new byte[]
		{
			159,
			120,
			98,
			115,
			116,
			108,
			111
		})]
		private void CreateStatusGroup()
		{
			this.createCaption(this._panel, this._groupName);
			Label label = new Label(this._panel, SWT.WRAP);
			label.setText(PropertyMessages.ModerationStatusStatusDesc);
			this.createChoise(this._panel);
		}

		[LineNumberTable(new byte[]
		{
			159,
			124,
			130,
			114,
			115,
			108,
			107,
			136,
			124,
			107,
			105,
			109,
			116
		})]
		private void CreateCommentsGroup()
		{
			this.createCaption(this._panel, PropertyMessages.ModerationStatusComments);
			Label label = new Label(this._panel, SWT.NONE);
			label.setText(PropertyMessages.ModerationStatusCommentsDesc);
			// The label fills horizontally but does not grab vertical space, so the extra height
			// goes to the text box below.
			GridData layoutData = new GridData(SWT.FILL, SWT.FILL, true, false);
			((Control)label).setLayoutData((object)layoutData);
			this._txtComments = new Text(this._panel, SWT.MULTI | SWT.WRAP | SWT.BORDER | SWT.V_SCROLL);
			GridData layoutData2 = new GridData(SWT.FILL, SWT.FILL, true, true);
			// Fixed 100-pixel preferred height, not passed through JUIUtil.scale as the panel
			// margins are.
			layoutData2.heightHint = 100;
			((Control)this._txtComments).setLayoutData((object) layoutData2);
			this._txtComments.setText(this._comments);
		}

		[LineNumberTable(new byte[]
		{
			159,
			101,
			98,
			115,
			104,
			107,
			105,
			106
		})]
		private void createCaption(Composite parent, string text)
		{
			Label label = (Label)((object)JUIUtil.setBoldFont((Control)((object) new Label(parent, SWT.NONE))));
			label.setText(text);
			GridData layoutData = new GridData(SWT.FILL, SWT.FILL, true, true);
			// Captions also grab vertical space and keep at least 15 pixels of height.
			layoutData.minimumHeight = 15;
			((Control)label).setLayoutData((object)layoutData);
		}

		[LineNumberTable(new byte[]
		{
			159,
			118,
			98,
			109,
			106,
			102,
			102,
			230,
			61,
			199,
			106,
			102,
			102,
			230,
			61,
			199,
			106,
			102,
			102,
			230,
			61,
			199,
			163,
			101,
			112,
			3,
			175,
			107,
			113
		})]
		private void createChoise(Composite panel)
		{
			// Each createButton call pre-selects its radio only when its status matches _status.
			this._buttons = new Button[3];
			this._buttons[0] = this.createButton(panel, ApprovalStatus.Approved, PropertyMessages.ModerationStatusApproved, PropertyMessages.ModerationStatusApprovedDesc);
			this._buttons[1] = this.createButton(panel, ApprovalStatus.Rejected, PropertyMessages.ModerationStatusRejected, PropertyMessages.ModerationStatusRejectedDesc);
			this._buttons[2] = this.createButton(panel, ApprovalStatus.Pending, PropertyMessages.ModerationStatusPending, PropertyMessages.ModerationStatusPendingDesc);
			// Falls back to Pending at index 2 when nothing matched; for example, with _status
			// null the loop ends with i == 3 and Pending becomes selected.
			int defaultIndex = 2;
			int i = 0;
			for (; i < this._buttons.Length; i++)
			{
				if (this._buttons[i].getSelection())
				{
					break;
				}
			}
			if (i == this._buttons.Length)
			{
				this._buttons[defaultIndex].setSelection(true);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			130,
			106,
			104,
			112,
			104,
			105
		})]
		private Button createButton(Composite parent, ApprovalStatus btnStatus, string btnText, string btnTooltipText)
		{
			Button button = new Button(parent, SWT.RADIO);
			((Widget)button).setData(btnStatus);
			button.setSelection(btnStatus == this._status);
			button.setText(btnText);
			((Control)button).setToolTipText(btnTooltipText);
			return button;
		}

		[LineNumberTable(new byte[]
		{
			159,
			108,
			162,
			114
		})]
		private void calculateComments()
		{
			this._comments = this._txtComments.getText();
		}

		[LineNumberTable(new byte[]
		{
			159,
			106,
			66,
			104,
			101,
			112,
			121,
			226,
			61,
			239,
			70
		})]
		private void calculateStatus()
		{
			// Reset first so that, when no radio is selected, the result is null rather than the
			// previous status.
			this._status = null;
			for (int i = 0; i < this._buttons.Length; i++)
			{
				if (this._buttons[i].getSelection())
				{
					this._status = (ApprovalStatus)((Widget)this._buttons[i]).getData();
					break;
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			130,
			110
		})]
		protected internal override void setShellStyle(int style)
		{
			// The incoming style is ignored; the shell always gets this fixed style value.
			base.setShellStyle(67680);
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			110,
			105,
			109,
			109,
			109,
			107,
			104,
			104,
			104,
			136,
			141,
			103,
			167
		})]
		protected internal override Control createDialogArea(Composite parent)
		{
			// Created before the group builders run, since both add their widgets to _panel.
			this._panel = new Composite(parent, SWT.NONE);
			GridLayout gridLayout = new GridLayout();
			gridLayout.marginLeft = JUIUtil.scale(5);
			gridLayout.marginRight = JUIUtil.scale(5);
			this._panel.setLayout((Layout)gridLayout);
			GridData gridData = new GridData();
			gridData.horizontalAlignment = SWT.FILL;
			gridData.grabExcessHorizontalSpace = true;
			gridData.verticalAlignment = SWT.FILL;
			gridData.grabExcessVerticalSpace = true;
			this._panel.setLayoutData((object)gridData);
			this.CreateStatusGroup();
			this.CreateCommentsGroup();
			return this._panel;
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			130,
			104,
			108,
			104,
			115
		})]
		protected internal override void configureShell(Shell shell)
		{
			base.configureShell(shell);
			shell.setText(PropertyMessages.ModerationStatusApproveRejectTitle);
			shell.setImage(null);
			// Unscaled minimum size, unlike MultiLineDialog, which scales its minimum.
			shell.setMinimumSize(300, 300);
		}

		[LineNumberTable(new byte[]
		{
			159,
			109,
			66,
			103,
			103,
			105
		})]
		protected internal override void okPressed()
		{
			// Both reads must happen before base.okPressed closes the dialog and disposes the
			// widgets they query.
			this.calculateComments();
			this.calculateStatus();
			base.okPressed();
		}
	}
}
