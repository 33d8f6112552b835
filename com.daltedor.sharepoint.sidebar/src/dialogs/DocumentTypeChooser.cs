/*
 * Dialog that lets the user pick a content type for a folder from a read-only drop-down and shows
 * the chosen type's description below it. The constructor keeps only the folder's allowed types
 * that are neither folders nor virtual. open() skips the dialog when there is nothing to choose,
 * or when exactly one type exists and the caller did not force it. The selection listener updates
 * _contentType on each combo change, OK re-reads the combo, and getSelectedType returns the
 * result.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using java.util;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class DocumentTypeChooser : org.eclipse.jface.dialogs.Dialog
	{
		protected internal Combo _combo;

		protected internal ContentType[] _contentTypes;

		protected internal ContentType _contentType;

		protected internal int _defaultContentTypeIndex;

		private int cdmLen;

		/// <summary>
		/// Order is preserved. An empty input gives an empty array, which open() then treats as "no
		/// choice".
		/// </summary>
		protected internal virtual ContentType[] filterOutContentTypes(ContentType[] types)
		{
			ArrayList arrayList = new ArrayList();
			ContentType[] array = types;
			for (int i = 0; i < array.Length; i++)
			{
				ContentType ct = array[i];
				if (!ct.isFolder() && JTextUtil.isFalse(ct, "com.daltedor.contentlibrary.ContentType.IsVirtualContentType"))
				{
					arrayList.add(ct);
				}
			}
			return (ContentType[])arrayList.toArray(new ContentType[0]);
		}

		/// <summary>
		/// Returns 0 without showing the dialog in the shortcut cases. For example, with exactly
		/// one type and openForSingleCT false, that type becomes the selection and 0 is returned.
		/// With no types, the selection is null.
		/// </summary>
		protected internal virtual int open(bool openForSingleCT)
		{
			int result = 0;
			OS.SetForegroundWindow(SpinInstanceFinder.GetSWTWindow().value);
			if (JColl.isNullOrEmpty(_contentTypes))
			{
				_contentType = null;
			}
			else if (!openForSingleCT && _contentTypes.Length == 1)
			{
				_contentType = _contentTypes[0];
			}
			else
			{
				result = base.open();
			}
			return result;
		}

		public DocumentTypeChooser(Shell shell, Folder folder) : base(shell)
		{
			// Description limit of 55 characters that the selection listener uses to decide how
			// much text fits in the label.
			CONTENTTYPE_DESCRIPTION_MAX_LEN = 55;
			_contentTypes = filterOutContentTypes(folder.getAllowedContentTypes(null));
		}

		protected internal override void configureShell(Shell newShell)
		{
			base.configureShell(newShell);
			newShell.setText(DialogMessages.DocumentTypeChooserDialogTitle);
			newShell.setImage(null);
		}

		protected internal override void setShellStyle(int style)
		{
			base.setShellStyle(SWT.APPLICATION_MODAL | SWT.DIALOG_TRIM);
		}

		protected internal override Control createDialogArea(Composite parent)
		{
			Composite composite = (Composite)base.createDialogArea(parent);
			GridLayout gridLayout = new GridLayout();
			gridLayout.numColumns = 1;
			gridLayout.marginTop = JUIUtil.scale(5);
			gridLayout.marginWidth = JUIUtil.scale(10);
			gridLayout.verticalSpacing = JUIUtil.scale(10);
			composite.setLayout(gridLayout);
			GridData gridData = new GridData();
			gridData.widthHint = JUIUtil.scale(300);
			Label label = new Label(composite, SWT.WRAP);
			label.setText(DialogMessages.DocumentTypeChooserTitle);
			label.setLayoutData(gridData);
			Label label2 = (Label)JUIUtil.setBoldFont(new Label(composite, SWT.WRAP));
			label2.setText(DialogMessages.DocumentTypeChooserDocumentType);
			GridData gridData2 = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData2.verticalIndent = JUIUtil.scale(-7);
			new Label(composite, SWT.SEPARATOR | SWT.HORIZONTAL).setLayoutData(gridData2);
			GridData gridData3 = new GridData(SWT.FILL, SWT.FILL, true, true);
			gridData3.horizontalIndent = JUIUtil.scale(14);
			gridData3.heightHint = JUIUtil.scale(39);
			_combo = new Combo(composite, SWT.DROP_DOWN | SWT.READ_ONLY);
			_combo.setLayoutData(gridData3);
			if (_contentTypes != null)
			{
				// Sorting happens before the combo is filled, so combo index i always matches
				// _contentTypes[i]. Both buttonPressed and the listener rely on that alignment.
				if (ExtensionsHelper.getConfigurationProvider().getUploadConfiguration().getOrderContentTypesAlphabetically())
				{
					JColl.sort(_contentTypes);
				}
				for (int intValue = 0; intValue < _contentTypes.Length; intValue++)
				{
					_combo.add(_contentTypes[intValue].getName());
					// If several types are marked default, the last one wins. If none is, the
					// index keeps its field default of 0.
					if (_contentTypes[intValue].isDefault())
					{
						_defaultContentTypeIndex = intValue;
					}
				}
			}
			Label label3 = (Label)JUIUtil.setBoldFont(new Label(composite, SWT.WRAP));
			label3.setText(DialogMessages.DocumentTypeChooserDescription);
			new Label(composite, SWT.SEPARATOR | SWT.HORIZONTAL).setLayoutData(gridData2);
			Label dtcDescriptionText = new Label(composite, SWT.WRAP);
			dtcDescriptionText.setText(DialogMessages.DocumentTypeChooserEmpty);
			dtcDescriptionText.setLayoutData(gridData3);
			SelectionListener selectionListener = new ContentTypeSelectionListener(this, dtcDescriptionText);
			_combo.addSelectionListener(selectionListener);
			// select does not raise a selection event, so listeners are notified manually to fill
			// the description and _contentType for the initial choice.
			_combo.select(_defaultContentTypeIndex);
			_combo.notifyListeners(SWT.Selection, null);
			return composite;
		}

		public virtual ContentType getSelectedType()
		{
			return _contentType;
		}

		protected internal override Point getInitialLocation(Point dialogSize)
		{
			return JUIUtil.getCenterDialogLocation(dialogSize, base.getShell());
		}

		public override int open()
		{
			return open(false);
		}

		protected internal override void buttonPressed(int buttonId)
		{
			// Button 0 is OK. The selection is read from the combo again so the result matches
			// what is shown.
			if (buttonId == 0 && _contentTypes != null)
			{
				_contentType = _contentTypes[_combo.getSelectionIndex()];
			}
			base.buttonPressed(buttonId);
		}

		protected internal int CONTENTTYPE_DESCRIPTION_MAX_LEN
		{
			get
			{
				return cdmLen;
			}
			private set
			{
				cdmLen = value;
			}
		}

		internal class ContentTypeSelectionListener : SelectionAdapter
		{
			/// <summary>
			/// Back-reference used to read and write the owning dialog's fields.
			/// </summary>
			internal DocumentTypeChooser this_0;

			private Label dtcDescriptionText;

			internal ContentTypeSelectionListener(DocumentTypeChooser dtc, Label l)
			{
				this_0 = dtc;
				dtcDescriptionText = l;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				// Guard for an empty list, where any combo index would be out of range.
				if (!JColl.isNullOrEmpty(this_0._contentTypes))
				{
					this_0._contentType = this_0._contentTypes[this_0._combo.getSelectionIndex()];
					string ctDescription = this_0._contentType.getDescription();
					// Falls back to the type name when the description is null or empty.
					if (string.IsNullOrEmpty(ctDescription))
					{
						ctDescription = this_0._contentType.getName();
					}
					// num is the character count that fits, derived from the label and the 55
					// limit. For example, an 80-character description with num 55 shows its first
					// 55 characters, trimmed, plus "...", while the tooltip carries the full text
					// wrapped onto a single line.
					int num = JUIUtil.calculateNofCharacters(dtcDescriptionText, this_0.CONTENTTYPE_DESCRIPTION_MAX_LEN);
					dtcDescriptionText.setToolTipText(JTextUtil.wrapToSingleLineString(ctDescription, num));
					dtcDescriptionText.setText((ctDescription.Length <= num) ? ctDescription : (ctDescription.Substring(0, num).Trim() + "..."));
				}
			}
		}
	}
}
