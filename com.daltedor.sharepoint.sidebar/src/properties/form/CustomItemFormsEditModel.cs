/*
 * Form models for editing the properties of list items and documents in a sidebar, and for
 * creating new items. CustomItemFormsEditModel chooses which fields go in the form body, decides
 * how closing with unsaved changes is confirmed, and supplies Cancel and Save actions;
 * DocumentModel and New change the mode, the actions and the close checks. Save actions start a
 * SaveAndCloseOperation, which applies the editor values before submitting, then reverts item
 * metadata, closes the view and may chain a RefreshOperation. Cancel actions revert each item's
 * metadata, close the view and may start a follow-up operation such as a refresh.
 */
namespace com.daltedor.sharepoint.sidebar.properties.form
{
	using JColl = com.daltedor.common.collections.JColl;

	using JTextUtil = com.daltedor.common.JTextUtil;

	using JUIUtil = com.daltedor.common.JUIUtil;

	using OperationBase = com.daltedor.common.OperationBase;

	using IPropertiesBase = com.daltedor.utils.IPropertiesBase;

	using UploadConfiguration = com.daltedor.configurations.UploadConfiguration;

	using IDialogHandler = com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler;

	using SubmitOperation = com.daltedor.sharepoint.sidebar.operations.SubmitOperation;

	using IOperationHandler = com.daltedor.sharepoint.sidebar.taxonomy.IOperationHandler;

	using TaxonomyDialogUtil = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil;

	using ListVisibleColumns = com.daltedor.sharepoint.view.ListVisibleColumns;

	using ViewItem = com.daltedor.sharepoint.view.ViewItem;

	using IDialogConstants = org.eclipse.jface.dialogs.IDialogConstants;

	using Shell = org.eclipse.swt.widgets.Shell;

	using ArrayList = java.util.ArrayList;

	public partial class CustomItemFormsEditModel : ItemBaseFormsModel, IOperationHandler
	{
		public override PropertiesTabContainer.PropertiesMode getMode()
		{
			return PropertiesTabContainer.PropertiesMode.PropertiesItemEdit;
		}

		/// <summary>
		/// The content type field is always left out of the body; when the
		/// retention-label-in-header setting is true, the compliance tag field is left out as well.
		/// </summary>
		protected internal virtual string[] getBodyExcludedFields()
		{
			if (UploadConfiguration.RetentionLabelInHeader.isTrue())
			{
				return new string[] {ListVisibleColumns.ContentTypeFieldName, "_ComplianceTag"};
			}
			return new string[] {ListVisibleColumns.ContentTypeFieldName};
		}

		protected internal virtual string getDialogTitle()
		{
			return PropertyMessages.PropertiesFormEditDialogTitle;
		}

		/// <summary>
		/// Returns an empty string when the view is unmodified. Otherwise onEnd picks the
		/// end-of-session warning over the verify-before-cancel prompt.
		/// </summary>
		protected internal virtual string getVerifyMessage(bool onEnd)
		{
			return _view.isModified() ? (onEnd ? PropertyMessages.PropertiesFormEditOnEndWarning : PropertyMessages.FullPropertiesVerifyBeforeCancel) : "";
		}

		protected internal virtual Shell getDialogShell()
		{
			return getSidebar().getDialogsShell();
		}

		public CustomItemFormsEditModel(MultiViewItemsProperties itemProps) : base(itemProps)
		{
		}

		public override string[] getHeaderEntries()
		{
			return getHeaderComplianceLabelEntry();
		}

		/// <summary>
		/// Keeps a field only if it is editable, is shown for the current mode, is allowed for
		/// multiple items when several are selected, and is not in the excluded list. Descriptor
		/// order is kept, except that the alternate name field goes to the front. For example,
		/// descriptors Title, AlternateName, Status give AlternateName, Title, Status.
		/// </summary>
		public override string[] getBodyEntries()
		{
			PropertiesTabContainer.PropertiesMode mode = getMode();
			string[] excludedFields = getBodyExcludedFields();
			ArrayList columnNames = new ArrayList();
			FieldPropertyDescriptor[] descriptors = _itemProps.getFieldPropertyDescriptors();
			for (int i = 0; i < descriptors.Length; i++)
			{
				FieldPropertyDescriptor fieldDesc = descriptors[i];
				string fieldName = fieldDesc.getDefinition().getName();
				bool shownInForm = true;
				// Modes are compared by reference. Any mode other than item edit or item new, such
				// as the document modes, leaves shownInForm true.
				if (object.ReferenceEquals(mode, PropertiesTabContainer.PropertiesMode.PropertiesItemEdit))
				{
					shownInForm = fieldDesc.showInEditForm();
				}
				else if (object.ReferenceEquals(mode, PropertiesTabContainer.PropertiesMode.PropertiesItemNew))
				{
					shownInForm = fieldDesc.showInNewForm();
				}
				bool include = shownInForm && (isSingleItem() || fieldDesc.showForMultipleItems());
				if (fieldDesc.isEditable() && include && JColl.indexOf(excludedFields, fieldName) == -1)
				{
					if (fieldName.Equals(ListVisibleColumns.SPAlternateNameFieldName)) {
						((java.util.List) columnNames).@add(0, fieldName);
					}
					else {
						((java.util.List) columnNames).@add(fieldName);
					}
				}
			}
			// Passing a typed empty array makes toArray return a string array, so the cast holds.
			return (string[]) ((object[]) ((java.util.List) columnNames).toArray(new string[0]));
		}

		/// <summary>
		/// An unmodified view closes with no dialog. When onEnd is true only an information box
		/// appears and result stays true, so closing cannot be stopped. Otherwise the dialog offers
		/// Discard (0) and Cancel (1), with Cancel as the default, and closing is allowed unless
		/// Cancel is chosen. onAfterDialog runs after either dialog.
		/// </summary>
		protected internal override bool verifyClose(bool onEnd, IDialogHandler dialogHandler)
		{
			bool result = true;
			if (_view.isModified())
			{
				if (onEnd)
				{
					JUIUtil.openInformationMessageBox(getDialogTitle(), getVerifyMessage(onEnd), getDialogShell());
				}
				else
				{
					string[] buttons = new string[] {PropertyMessages.PropertiesFormDiscard, IDialogConstants.CANCEL_LABEL};
					result = JUIUtil.getMsgDialog(getDialogTitle(), getVerifyMessage(onEnd), buttons, 1, getDialogShell()).open() != 1;
				}
				onAfterDialog();
			}
			return result;
		}

		public override PropertiesFormModel.BaseAction[] getActions()
		{
			return new PropertiesFormModel.BaseAction[] {new CancelAction(_view), new SaveItemsAction(_view)};
		}

		/// <summary>
		/// Base for actions that save the form. Subclasses say whether every field is validated and
		/// which error text a failed item reports.
		/// </summary>
		public abstract class BaseSaveAction : PropertiesFormModel.BaseAction
		{
			public BaseSaveAction(PropertiesFormModel.View view) : this(view, PropertyMessages.FullPropertiesSave)
			{
				setToolTipText(PropertyMessages.PropertiesFormSaveAndCloseTooltip);
			}

			protected internal BaseSaveAction(PropertiesFormModel.View view, string name) : base(view, name, 131072)
			{
			}

			public virtual string getProgressName()
			{
				return PropertyMessages.SaveTaskName;
			}

			public abstract bool isValidateAll();

			public abstract string getItemErrorMessage();
		}

		public class CancelAction : PropertiesFormModel.BaseAction
		{
			public CancelAction(PropertiesFormModel.View view) : base(view, PropertyMessages.CancelNew)
			{
				setToolTipText(PropertyMessages.PropertiesFormCloseTooltip);
			}

			protected internal virtual OperationBase getAfterCloseOperation()
			{
				return null;
			}

			/// <summary>
			/// If verifyClose refuses, nothing changes. Otherwise each item's edits are reverted
			/// and the follow-up operation is fetched before the view closes; it is passed to close
			/// and started only after the close.
			/// </summary>
			protected internal override void trackedRun()
			{
				if (!_view.verifyClose())
				{
					return ;
				}
				foreach (ViewItem item in _view.getViewItems())
				{
					item.getMetadata().revert();
				}
				OperationBase operation = getAfterCloseOperation();
				_view.close(operation);
				if (operation != null)
				{
					operation.start();
				}
			}
		}

		public class DocLibCancelAction : CancelAction
		{
			private readonly bool _refresh;

			public DocLibCancelAction(PropertiesFormModel.View view, bool refresh) : base(view)
			{
				setToolTipText(PropertyMessages.PropertiesFormCancelTooltip);
				_refresh = refresh;
			}

			/// <summary>
			/// Only when the action was built with refresh set does it return an items-level
			/// refresh; otherwise it returns null and nothing starts after closing.
			/// </summary>
			protected internal override OperationBase getAfterCloseOperation()
			{
				return !_refresh ? null : _view.getSidebarViewPart().getUserOperations().getRefreshOperation(RefreshLevel.ItemsRefresh, false);
			}
		}

		public class DocumentModel : CustomItemFormsEditModel
		{
			private readonly bool _afterCheckout;

			protected internal readonly bool _validateAll;

			public DocumentModel(MultiViewItemsProperties itemProps, bool afterCheckout, params object[] args) : base(itemProps)
			{
				_afterCheckout = afterCheckout;
				// _validateAll is true only when the first argument is a Boolean true; empty args
				// or any other first argument give false. getReopenArgs returns exactly that form.
				_validateAll = JColl.hasElements(args) && args[0] is java.lang.Boolean && ((java.lang.Boolean) args[0]).booleanValue();
			}

			public override object[] getReopenArgs()
			{
				return new object[] {java.lang.Boolean.valueOf(true)};
			}

			public override PropertiesTabContainer.PropertiesMode getMode()
			{
				return !_afterCheckout ? PropertiesTabContainer.PropertiesMode.PropertiesDocEdit : PropertiesTabContainer.PropertiesMode.PropertiesDocCheckOut;
			}

			public override PropertiesFormModel.BaseAction[] getActions()
			{
				return new PropertiesFormModel.BaseAction[] {new DocLibCancelAction(_view, _afterCheckout), new PropertiesFormsUploadModel.SavePropertiesAction(_view, _validateAll)};
			}

			protected internal virtual string getLeftCheckedOutMessage(bool isSingle)
			{
				// Chooses one of four messages: a single document or several, crossed with whether
				// the items are ready for check-in or still miss required values. The
				// single-document messages are formatted with the first item's name.
				return isSingle ? (PropertiesFormModel.BaseAction.readyForCheckin(getViewItems()) ? JTextUtil.format(PropertyMessages.UploadLeftCheckedOut, new object[] {getViewItems()[0].getName()}) : JTextUtil.format(PropertyMessages.UploadMissingRequired, new object[] {getViewItems()[0].getName()})) : (PropertiesFormModel.BaseAction.readyForCheckin(getViewItems()) ? PropertyMessages.UploadedDocumentsLeftCheckedOut : PropertyMessages.UploadDocumentsMissingRequired);
			}

			protected internal override string getVerifyMessage(bool onEnd)
			{
				string verifyMessage = base.getVerifyMessage(onEnd);
				if (JColl.isAny(getViewItems(), new ViewItem.PredIsCheckedOut()))
				{
					// The checked-out message comes first, and the two line breaks are added only
					// when the base message is non-empty, so there is no trailing gap.
					return getLeftCheckedOutMessage(JColl.hasSingleElement(getViewItems())) + (!JTextUtil.notEmpty(verifyMessage) ? "" : JTextUtil.ln + JTextUtil.ln) + verifyMessage;
				}
				return verifyMessage;
			}

			protected internal virtual TaxonomyDialogUtil.TaxonomyField getTaxonomyField()
			{
				// After a checkout the field always warns; otherwise it warns about missing
				// required values.
				return _afterCheckout ? (TaxonomyDialogUtil.TaxonomyField) new TaxonomyDialogUtil.AlwaysWarnTaxonomyField() : new TaxonomyDialogUtil.MissingRequiredTaxonomyField();
			}

			/// <summary>
			/// A modified view uses the base check. An unmodified view can still show a message
			/// when items remain checked out. Outside an embedded window at session end an
			/// information box is shown and closing goes ahead. Otherwise, if the taxonomy field's
			/// value is false, closing is allowed at once and onAfterDialog is skipped. If not, a
			/// Yes/No dialog with No as the default allows closing only on Yes (0).
			/// </summary>
			protected internal override bool verifyClose(bool onEnd, IDialogHandler dialogHandler)
			{
				if (_view.isModified())
				{
					return base.verifyClose(onEnd, dialogHandler);
				}
				bool result = true;
				string verifyMessage = getVerifyMessage(onEnd);
				if (JTextUtil.IsNullOrEmpty(verifyMessage))
				{
					return result;
				}

				bool isEmbeddedFlag = JUIUtil.EMBEDDED_WINDOW;

				if (!isEmbeddedFlag && onEnd)
				{
					JUIUtil.openInformationMessageBox(getDialogTitle(), verifyMessage, getDialogShell());
				}
				else
				{
					var field = getTaxonomyField();
					if (!field.getValue())
					{
						return true;
					}

					result = new TaxonomyDialogUtil.TaxonomyDialog(field, getDialogTitle(), verifyMessage + JTextUtil.ln + JTextUtil.ln + PropertyMessages.AskToContinue, JUIUtil.YesNoStrings, 1, getDialogShell()).open() == 0;
				}
				onAfterDialog();
				return result;
			}
		}

		public partial class New : CustomItemFormsEditModel
		{
			/// <summary>
			/// Takes the content type name of the first view item, so at least one item must be
			/// present.
			/// </summary>
			private string getItemType()
			{
				return _itemProps.getViewItems()[0].getMetadata().getContentTypeName();
			}

			public override string getHeaderTitle()
			{
				return JTextUtil.format(PropertyMessages.ItemFormNewItem, new object[] {getItemType()});
			}

			public New(MultiViewItemsProperties itemProps) : base(itemProps)
			{
			}

			public override string getHeaderTitleTooltip(bool forReader)
			{
				return null;
			}

			public override PropertiesFormModel.BaseAction[] getActions()
			{
				return new PropertiesFormModel.BaseAction[] {new CancelAction(_view), new CreateNewAction(this, _view)};
			}

			protected internal override string getDialogTitle()
			{
				return getHeaderTitle();
			}

			/// <summary>
			/// A new item hides the alternate name and content type fields. The compliance tag is
			/// never excluded here, whatever the retention label setting.
			/// </summary>
			protected internal override string[] getBodyExcludedFields()
			{
				return new string[] {ListVisibleColumns.SPAlternateNameFieldName, ListVisibleColumns.ContentTypeFieldName};
			}

			public override string[] getFooterEntries()
			{
				return new string[0];
			}

			public override PropertiesTabContainer.PropertiesMode getMode()
			{
				return PropertiesTabContainer.PropertiesMode.PropertiesItemNew;
			}

			[com.daltedor.sharepoint.sidebar.actions.ActionInformationAttribute(new object[] {(byte)64, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation;", "name", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionNames, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "AddItems"}, "type", new object[] {(byte)101, "Lcom/daltedor/sharepoint/sidebar/actions/ActionInformation+ActionType, com/daltedor/sharepoint/sidebar, Version=0/0/0/0, Culture=neutral, PublicKeyToken=null;", "Create"}})]
			internal partial class CreateNewAction : SaveItemsAction
			{
				internal CreateNewAction(New model, PropertiesFormModel.View view) : base(view, PropertyMessages.CreateNew)
				{
				}

				// Creating an item validates every field, while a plain save does not.
				public override bool isValidateAll()
				{
					return true;
				}

				public override string getItemErrorMessage()
				{
					return PropertyMessages.CreateNewFailed;
				}

				public override string getProgressName()
				{
					return PropertyMessages.CreateTaskname;
				}
			}
		}

		public class SaveItemsAction : BaseSaveAction
		{

			public SaveItemsAction(PropertiesFormModel.View view) : base(view)
			{
			}

			protected internal SaveItemsAction(PropertiesFormModel.View view, string name) : base(view, name)
			{
			}

			public override bool isValidateAll()
			{
				return false;
			}

			public override string getProgressName()
			{
				return PropertyMessages.SaveTaskName;
			}

			public override string getItemErrorMessage()
			{
				return PropertyMessages.ItemUpdateFailed;
			}

			/// <summary>
			/// Saving and closing happen inside the operation, not in this action.
			/// </summary>
			protected internal override void trackedRun()
			{
				SaveAndCloseOperation operation = new SaveAndCloseOperation(_view, this);
				operation.start();
			}
		}

		public class SaveAndCloseOperation : SubmitOperation
		{
			protected internal readonly PropertiesFormModel.View _view;

			protected internal readonly BaseSaveAction _action;

			protected internal bool _viewClosed;

			public SaveAndCloseOperation(PropertiesFormModel.View view, BaseSaveAction action) : base(action.getProgressName(), view.getSidebarViewPart(), view.getViewItems())
			{
				this._view = view;
				this._action = action;
			}

			/// <summary>
			/// Editor values are applied first, validating all fields when the action asks for it.
			/// If that fails, false is returned and the base start is never called.
			/// </summary>
			protected internal override bool onUIStart()
			{
				return _view.applyEditorValues(_action.isValidateAll()) && base.onUIStart() ? true : false;
			}

			/// <summary>
			/// Metadata is reverted and the view closed after a successful submit. _viewClosed
			/// records this for onGetNextOperation.
			/// </summary>
			protected internal override void onUIAfterSubmit()
			{
				foreach (ViewItem item in _items)
				{
					item.getMetadata().revert();
				}
				_view.close(this);
				_viewClosed = true;
			}

			protected internal override void onAfterSubmit()
			{
				// The item properties are told about the submit before the base handling runs.
				_view.getModel().getItemProps().onAfterSubmit(this);
				base.onAfterSubmit();
			}

			/// <summary>
			/// A refresh is chained only when the view was closed and the navigation content has
			/// LocationHasRefresh set to true; otherwise no operation follows.
			/// </summary>
			protected internal override OperationBase onGetNextOperation()
			{
				if (_viewClosed && JTextUtil.isTrue((IPropertiesBase) getSidebar().getNavigationContent(), "LocationHasRefresh"))
				{
					return new RefreshOperation(this, getSidebar(), RefreshLevel.ItemsRefresh);
				}
				return null;
			}

			internal class RefreshOperation : com.daltedor.sharepoint.sidebar.operations.RefreshOperation
			{
				internal readonly SaveAndCloseOperation _operation;

				internal RefreshOperation(SaveAndCloseOperation operation, SideBarViewPart viewPart, RefreshLevel level) : base(viewPart, level)
				{
					_operation = operation;
				}

				/// <summary>
				/// After a successful refresh, the saved items are selected again only if at least
				/// one of them is at the sidebar's current location.
				/// </summary>
				protected internal override void onUISuccess()
				{
					base.onUISuccess();
					if (JColl.isAny(_operation._items, new ViewItem.PredItemLocationEquals(getSidebar().getCurrentLocation())))
					{
						getSidebar().getSharepointExplorer().reselect(_operation._items);
					}
				}
			}

			/// <summary>
			/// The error format comes from the action, so creating and saving report different
			/// failure texts.
			/// </summary>
			protected internal override string getSubmitErrorFormat()
			{
				return _action.getItemErrorMessage();
			}

			protected internal override void onUIError(System.Exception e)
			{
				// Any error is reported with the generic internal error message.
				informOnFailure(e, SideBarMessages.InternalError);
			}
		}
	}

}
