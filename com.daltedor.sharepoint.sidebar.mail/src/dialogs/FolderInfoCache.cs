/*
 * Two UI pieces for the mail sidebar. The first is a SharePoint path dialog whose area stacks the
 * base top and subtitle, a bordered folder-explorer panel that gets focus once queued UI work
 * runs, and an optional save-as-default checkbox. The second is a table label provider that shows
 * an attachment image in columns tied to the Attachments mail header. The provider keeps that
 * mapping's field names in one static sorted array, filled on first use and replaced whenever the
 * configuration reports a mapping change. Every instance and the static isMappedToAttachment read
 * that array.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.mail.view;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using org.eclipse.jface.viewers;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;


namespace com.daltedor.sharepoint.sidebar.mail.dialogs
{

	public class SharePointPathDialogEx : SharePointPathDialog, ILocationPickerDialog
	{
		public SharePointPathDialogEx(com.daltedor.sharepoint.sidebar.favorites.IFavorite path, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration initialConfig, Shell shell, SidebarTreeContentProvider provider, bool showSave)
			: base(path, initialConfig, shell, provider, showSave)
		{
		}

		/// <summary>
		/// Queued by createDialogArea so that focus is set only after the whole dialog area exists.
		/// </summary>
		internal class FocusFolderPickerRunnable : java.lang.Object, java.lang.Runnable
		{
			internal SharePointPathDialogEx _owner;

			private Composite _folderPicker;

			internal FocusFolderPickerRunnable(SharePointPathDialogEx owner, Composite folderPicker)
			{
				_owner = owner;
				_folderPicker = folderPicker;
			}

			public virtual void run()
			{
				// The dialog may already be closed when the queued call runs, so a disposed panel
				// is skipped rather than focused.
				if (!_folderPicker.isDisposed())
				{
					_folderPicker.setFocus();
				}
			}

		}

		/// <summary>
		/// The mouse-up listener and the selection listener both copy the checkbox state into
		/// _saveAsDefault, so the flag follows the checkbox whichever event arrives.
		/// </summary>
		internal class SaveAsDefaultMouseListener : MouseAdapter
		{
			internal SharePointPathDialogEx _owner;

			internal SaveAsDefaultMouseListener(SharePointPathDialogEx owner)
			{
				_owner = owner;
			}

			public override void mouseUp(MouseEvent e)
			{
				_owner._saveAsDefault = _owner._saveAsDefaultButton.getSelection();
				base.mouseUp(e);
			}
		}

		private class SaveAsDefaultSelectionListener : SelectionAdapter
		{
			private SharePointPathDialogEx _owner;

			internal SaveAsDefaultSelectionListener(SharePointPathDialogEx owner)
			{
				_owner = owner;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				_owner._saveAsDefault = _owner._saveAsDefaultButton.getSelection();
			}
		}

		protected internal override void setShellStyle(int style)
		{
			// Inside the RCP host and outside an embedded window, the requested style is replaced
			// by a fixed style; otherwise it passes through unchanged. The default window image is
			// then cleared.
			style = ((MailHelper.isRCP() && !JUIUtil.EMBEDDED_WINDOW) ? 2144 : style);
			base.setShellStyle(style);
			Window.setDefaultImage(null);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 1;
			gridLayout.marginTop = JUIUtil.scale(7);
			gridLayout.marginLeft = JUIUtil.scale(10);
			gridLayout.marginRight = JUIUtil.scale(10);
			gridLayout.verticalSpacing = JUIUtil.scale(10);
			composite.setLayout(gridLayout);
			createTop(composite);
			createSubTitle(composite);
			// This panel wraps the explorer with zero margins and fills the remaining space, and
			// it is the control that receives the deferred focus.
			Composite folderPicker = new Composite(composite, SWT.BORDER);
			JUIUtil.asyncExec(new FocusFolderPickerRunnable(this, folderPicker));
			GridLayout layout = new GridLayout(1, false);
			layout.marginWidth = 0;
			layout.marginHeight = 0;
			folderPicker.setLayout(layout);
			folderPicker.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
			_explorer = new SharepointFolderExplorer(folderPicker, _provider);
			_explorer.addListener((SharepointExplorerListener)this);
			GridData gridData = new GridData();
			gridData.grabExcessVerticalSpace = true;
			gridData.grabExcessHorizontalSpace = true;
			// The minimum size keeps the tree usable: 250 high and 340 wide before scaling.
			gridData.minimumHeight = JUIUtil.scale(250);
			gridData.minimumWidth = JUIUtil.scale(340);
			gridData.horizontalAlignment = SWT.FILL;
			gridData.verticalAlignment = SWT.FILL;
			_explorer.setLayoutData(gridData);
			// The checkbox is created only when the caller asked for it and the dialog is not in
			// an embedded window.
			if (_showSaveAsDefault && !JUIUtil.EMBEDDED_WINDOW)
			{
				_saveAsDefaultButton = new Button(composite, SWT.CHECK);
				_saveAsDefaultButton.setText(DialogMessages.SharePointPathDialogSaveAsDefault);
				_saveAsDefaultButton.addMouseListener(new SaveAsDefaultMouseListener(this));
				_saveAsDefaultButton.addSelectionListener(new SaveAsDefaultSelectionListener(this));
			}
			// The input is set after the explorer and its listener exist. For an initial site the
			// explorer is then disabled, so the user cannot browse away.
			_explorer.getViewer().setInput(getInput());
			if (isInitialSite())
			{
				_explorer.setEnabled(false);
			}
			return composite;
		}

		public virtual org.eclipse.jface.dialogs.Dialog getConcreteDialog()
		{
			return this;
		}
	}
}

namespace com.daltedor.sharepoint.sidebar.mail.extensions
{
	public class MailPluginTableLabelProvider : java.lang.Object, ITableLabelProvider, IBaseLabelProvider
	{
		/// <summary>
		/// Holds the sorted field names from the Attachments header mapping, and the binary
		/// searches in isMappedToAttachment depend on that order. Being static, it is shared by all
		/// providers.
		/// </summary>
		private static string[] _attachmentMapping;

		private readonly SidebarModel _model;

		internal class AttachmentMappingListener : java.lang.Object, ConfigChangeListener
		{
			internal AttachmentMappingListener()
			{
			}

			public virtual void mappingChanged(ProvisionedMailHeaderMappingList mappingList)
			{
				_attachmentMapping = getAttachmentsMapping(mappingList);
			}
		}

		private static void initAttachmentsMapping()
		{
			// Once the array is set, later calls return at once, so only the first call registers
			// the change listener.
			if (_attachmentMapping != null)
			{
				return;
			}
			MailIntegrationConfiguration provider = MailIntegrationConfiguration.getMailIntegrationConfiguration();
			_attachmentMapping = getAttachmentsMapping(provider.getMailHeaderMappingList());
			provider.addListener(new AttachmentMappingListener());
		}

		private static string[] getAttachmentsMapping(ProvisionedMailHeaderMappingList mappingList)
		{
			IMailHeaderMapping attachmentMapping = getMappingForHeader(mappingList, "Attachments");
			string fields = (attachmentMapping != null) ? attachmentMapping.getFields() : null;
			// A missing mapping or an empty field list gives an empty array, so every lookup
			// fails. For example, fields "HasAttach;Files" split on semicolons and sort to [Files,
			// HasAttach].
			string[] attachmentMappingArr = (JTextUtil.notEmpty(fields) ? java.lang.String.instancehelper_split(fields, ";") : new string[0]);
			java.util.Arrays.sort(attachmentMappingArr);
			return attachmentMappingArr;
		}

		public MailPluginTableLabelProvider(SidebarModel model)
		{
			_model = model;
			initAttachmentsMapping();
		}

		private TableVisibleColumn[] getVisibleColumns()
		{
			return _model.getVisibleColumns();
		}

		public virtual Image getColumnImage(object item, int column)
		{
			TableVisibleColumn[] columns = getVisibleColumns();
			// Non-mail items and column indexes outside the visible columns get no image.
			if (!(item is MailViewItem) || JColl.isOutOfRange(columns, column))
			{
				return null;
			}
			MailViewItem viewItem = (MailViewItem)item;
			TableVisibleColumn column2 = columns[column];
			FieldDefinition fieldDefinition = column2.getFieldDefinition();
			if (isMappedToAttachment(column2))
			{
				string mailAttachmentsValue = viewItem.getValueForColumn(column2);
				int translated = 0;
				// For choice fields, the first choice from getChoices(true) counts as the true
				// value; other fields are read with JTextUtil.isTrue. The item's attachment image
				// is shown only when translated is 1.
				if (fieldDefinition is ChoiceFieldDefinition)
				{
					string trueChoice = (string)((ChoiceFieldDefinition)fieldDefinition).getChoices(true)[0];
					translated = (JTextUtil.notEmptyEquals(mailAttachmentsValue, trueChoice) ? 1 : 0);
				}
				else
				{
					translated = (JTextUtil.isTrue(mailAttachmentsValue) ? 1 : 0);
				}
				if (translated != 0)
				{
					return viewItem.getAttachmentImg();
				}
			}
			return null;
		}

		public virtual string getColumnText(object arg0, int column)
		{
			TableVisibleColumn[] columns = getVisibleColumns();
			// Attachment columns get empty text so that only the image shows; every other column
			// returns null.
			return (!(JColl.isInRange(columns, column) && isMappedToAttachment(columns[column]))) ? null : "";
		}

		public virtual void addListener(ILabelProviderListener arg0)
		{
		}

		public virtual void dispose()
		{
		}

		public virtual bool isLabelProperty(object arg0, string arg1)
		{
			return false;
		}

		public virtual void removeListener(ILabelProviderListener arg0)
		{
		}

		public static bool isMappedToAttachment(TableVisibleColumn column)
		{
			initAttachmentsMapping();
			// A column matches if its display name, its internal name or, when present, its user
			// column's name is in the sorted mapping; binarySearch is negative when a name is
			// absent. With [Files, HasAttach], a column named HasAttach matches even if it is
			// displayed as Attachment.
			if (java.util.Arrays.binarySearch(_attachmentMapping, column.getDisplayName()) < 0 && java.util.Arrays.binarySearch(_attachmentMapping, column.getName()) < 0)
			{
				if (column.getUserColumn() == null || java.util.Arrays.binarySearch(_attachmentMapping, column.getUserColumn().getName()) < 0)
				{
					return false;
				}
			}
			return true;
		}

		private static IMailHeaderMapping getMappingForHeader(ProvisionedMailHeaderMappingList mappingList, string header)
		{
			java.util.Iterator it2 = mappingList.iterator();
			while (it2.hasNext())
			{
				IMailHeaderMapping mapping = (IMailHeaderMapping)it2.next();
				// Headers are compared ignoring case, the first matching mapping wins, and null
				// comes back when none matches.
				if (java.lang.String.instancehelper_equalsIgnoreCase(mapping.getHeader(), header))
				{
					return mapping;
				}
			}
			return null;
		}
	}
}
