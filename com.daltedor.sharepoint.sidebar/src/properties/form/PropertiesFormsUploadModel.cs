/*
 * Builds the properties form shown while uploading documents, choosing at creation between a
 * mailbox variant, a variant that deletes documents left with empty required fields, and the plain
 * model. Each variant supplies the header notice, the action buttons and the checks run on close.
 * Saving starts a save-and-close operation. When the items can be checked in, that operation
 * queues a check-in operation to run after it; otherwise it finishes only if an error occurred or
 * the view agrees to close. In an embedded window, finishing or deleting also closes the
 * connector's dummy inspector for the sidebar's parent handle.
 */
namespace com.daltedor.sharepoint.sidebar.properties.form
{
	using JColl = com.daltedor.common.collections.JColl;
	
	using Document = com.daltedor.contentlibrary.Document;
	
	using com.daltedor.sharepoint.sidebar.actions;
	
	using CheckInOperation = com.daltedor.sharepoint.sidebar.operations.CheckInOperation;
	
	using DeleteItemsOperation = com.daltedor.sharepoint.sidebar.operations.DeleteItemsOperation;
	
	using AlwaysWarnTaxonomyField = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.AlwaysWarnTaxonomyField;
	
	using TaxonomyField = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.TaxonomyField;
	
	using UploadConfiguration = com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration;
	

	public partial class PropertiesFormsUploadModel:CustomItemFormsEditModel.DocumentModel
	{
		/// <summary>
		/// Set once in the constructor; getUploadMessage reads it to pick the header notice
		/// wording.
		/// </summary>
		private readonly SideBarViewPart.UploadMode _uploadMode;
		
		protected internal PropertiesFormsUploadModel(MultiViewItemsProperties itemProps, object[] args):base(itemProps, false, args)
		{
			// Falls back to the Default mode when args is empty or its first element is not an
			// UploadMode, so a model created without a mode still behaves like the Default case.
			_uploadMode = (!com.daltedor.common.collections.JColl.hasElements(args) || !(args[0] is SideBarViewPart.UploadMode))?SideBarViewPart.UploadMode.Default:(SideBarViewPart.UploadMode) args[0];
		}
		
		/// <summary>
		/// Order decides precedence: if any item is a mailbox item, TeamMailboxModel is returned
		/// even when the delete-on-empty-required-fields setting is on.
		/// </summary>
		public static PropertiesFormsUploadModel create(MultiViewItemsProperties itemProps, object[] args)
		{
			if (com.daltedor.sharepoint.view.ViewItem.isTrueForAnyItem(itemProps.getViewItems(), "document.IsMailBoxItem"))
			{
				return new TeamMailboxModel(itemProps, args);
			}
			if (UploadConfiguration.getUploadConfiguration().getDeleteDocumentsWithEmptyRequiredFields())
			{
				return new DeleteModel(itemProps, args);
			}
			return new PropertiesFormsUploadModel(itemProps, args);
		}
		
		/// <summary>
		/// Works in two tiers: while items are invalid for check-in, Default/DefaultNoNavigation,
		/// SentEmail and DeletedEmail get the required-field wording. Otherwise the same modes get
		/// the fill-properties wording. Any other mode returns an empty string, which
		/// getHeaderEntries treats as no notice.
		/// </summary>
		private string getUploadMessage()
		{
			if (com.daltedor.sharepoint.view.ViewItem.invalidForCheckin(getViewItems()))
			{
				
				if (_uploadMode == SideBarViewPart.UploadMode.Default || _uploadMode == SideBarViewPart.UploadMode.DefaultNoNavigation)
					return PropertyMessages.FillRequiredProperties;
				if (_uploadMode == SideBarViewPart.UploadMode.SentEmail)
					return PropertyMessages.MessageSentEmptyRequiredFileds;
				if (_uploadMode == SideBarViewPart.UploadMode.DeletedEmail)
					return PropertyMessages.MessageEmptyRequiredFileds;
			}
			if (_uploadMode == SideBarViewPart.UploadMode.Default || _uploadMode == SideBarViewPart.UploadMode.DefaultNoNavigation)
				return PropertyMessages.FillProperties;
			if (_uploadMode == SideBarViewPart.UploadMode.SentEmail)
				return PropertyMessages.MessageSentFillRequiredFields;
			if (_uploadMode == SideBarViewPart.UploadMode.DeletedEmail)
				return PropertyMessages.MessageFillRequiredFields;
			return "";
		}
		
		protected internal override string getDialogTitle()
		{
			return PropertyMessages.PropertiesFormDocumentDialogTitle;
		}
		
		/// <summary>
		/// With a non-empty message, a notice panel is prepended to the base entries: margin, panel
		/// start, background, accessible name, the message text and panel end. With an empty
		/// message, the base entries are returned unchanged.
		/// </summary>
		public override string[] getHeaderEntries()
		{
			string[] baseHeaderEntries = base.getHeaderEntries();
			
			string uploadMessage = getUploadMessage();
			if (com.daltedor.common.JTextUtil.notEmpty(uploadMessage))
			{
				return (string[]) com.daltedor.common.collections.JColl.addAll(com.daltedor.common.JTextUtil.toStringArray(new object[] { PropertiesFormModel.LayoutOptions.PanelBottomMargin, PropertiesFormModel.LayoutOptions.PanelStart, PropertiesFormModel.LayoutOptions.UserNoticeBackground, PropertiesFormModel.LayoutOptions.AccessibleName + PropertyMessages.RequiredInfo, PropertiesFormModel.LayoutOptions.StringValue + uploadMessage, PropertiesFormModel.LayoutOptions.PanelEnd }), baseHeaderEntries);
			}
			
			return baseHeaderEntries;
		}
		
		/// <summary>
		/// Operation 0x1000 never reaches the base handler and always yields false; any other
		/// operation returns the base result.
		/// </summary>
		public override bool onOperationStart(int operation, object operationInfo, com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler dialogHandler)
		{
			if (operation != 0x1000 && base.onOperationStart(operation, operationInfo, dialogHandler))
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Cancel comes first and save second; the save action validates according to the model's
		/// _validateAll.
		/// </summary>
		public override PropertiesFormModel.BaseAction[] getActions()
		{
			PropertiesFormModel.BaseAction[] actions = new PropertiesFormModel.BaseAction[2];
			actions[0] = new CustomItemFormsEditModel.DocLibCancelAction(_view, true);
			actions[1] = new SavePropertiesAction(_view, _validateAll);
			
			return actions;
		}
		
		public override PropertiesTabContainer.PropertiesMode getMode()
		{
			return PropertiesTabContainer.PropertiesMode.PropertiesDocUpload;
		}
		
		/// <summary>
		/// In an embedded window, a handler is attached that closes the dummy inspector once the
		/// form is closed and nothing is chained after it.
		/// </summary>
		internal class CheckInOrContinueOperation:CustomItemFormsEditModel.SaveAndCloseOperation
		{
			public CheckInOrContinueOperation(PropertiesFormModel.View view, SavePropertiesAction action):base(view, action)
			{
				if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
					setOperationHandler(new ClosePropertiesFormEventHandler(this, view.getSidebarViewPart().getParentHandle()));
			}

			/// <summary>
			/// Lets the same check-in operation be started again without repeating its start logic.
			/// </summary>
			internal class ContinuingCheckInOperation : CheckInOperation
			{
				/// <summary>
				/// Becomes true only after base.onStart succeeds. For example, a first call that
				/// fails returns false and can be retried; once a call succeeds, later calls return
				/// true without running base.onStart.
				/// </summary>
				private bool _alreadyStarted;
				
				internal ContinuingCheckInOperation(SideBarViewPart sidebar, com.daltedor.sharepoint.view.ViewItem parentFolder, Document[] docs, CheckInOperation.CheckinDialogBehavior dialogBehavior)
					: base(sidebar, parentFolder, docs, dialogBehavior)
				{
				}
				
				protected internal override bool onStart()
				{
					if (!_alreadyStarted)
					{
						bool started = base.onStart();
						_alreadyStarted = started;
						if (!started)
							return false;
					}
					return true;
				}
			}
			
			/// <summary>
			/// Takes the first item's parent as the folder for all items; a null or empty array
			/// gives null.
			/// </summary>
			private com.daltedor.sharepoint.view.ViewItem fetchParentFolder(com.daltedor.sharepoint.view.ViewItem[] documents)
			{
				return (!com.daltedor.common.collections.JColl.hasElements(documents))?null:documents[0].getParentItem();
			}
			
			/// <summary>
			/// Progress is deregistered and the UI re-enabled before either branch runs. In the
			/// check-in branch, the save completes first, then a check-in operation is built using
			/// the action's dialog behavior. It is kept only when runOnStart returns true, so a
			/// check-in that fails to start leaves the base next operation in place.
			/// </summary>
			protected internal override void  onUIAfterSubmit()
			{
				deregisterWithProgress();
				reEnableUI();
				
				if (CheckInOperation.canCheckin(true, _items))
				{
					base.onUIAfterSubmit();
					
					com.daltedor.sharepoint.view.ViewItem parentFolder = fetchParentFolder(_items);
					com.daltedor.contentlibrary.Document[] docs = com.daltedor.sharepoint.view.ViewItem.toDocuments(_items);
					
					CheckInOperation checkinOp = new ContinuingCheckInOperation(_sidebar, parentFolder, docs, ((SavePropertiesAction) _action).getConfirmCheckIn());
					
					// execute if ok
					if (com.daltedor.common.OperationBase.runOnStart(checkinOp))
					{
						_checkinOp = checkinOp;
					}
				}
				else
				{
					// The save is completed only if an error occurred or the view confirms
					// closing; otherwise the form stays open. If an error occurred, verifyClose is
					// not called.
					if (_lastItemHandler.hasErrorOccurred() || _view.verifyClose())
					{
						base.onUIAfterSubmit();
					}
				}
			}
			
			/// <summary>
			/// Chains the pending check-in after this operation when one was started.
			/// </summary>
			protected internal override com.daltedor.common.OperationBase onGetNextOperation()
			{
				return _checkinOp == null?base.onGetNextOperation():_checkinOp;
			}
			private CheckInOperation _checkinOp = null;
			
			private class ClosePropertiesFormEventHandler:com.daltedor.common.OperationEventHandler.Adapter
			{
				private com.daltedor.common.ExtLONG parentHandle;
				private readonly CheckInOrContinueOperation _operation;
				
				public ClosePropertiesFormEventHandler(CheckInOrContinueOperation operation, com.daltedor.common.ExtLONG parent)
				{
					_operation = operation;
					parentHandle = parent;
				}
				
				/// <summary>
				/// Because the next operation is checked, the inspector is not closed while a
				/// check-in is still queued after the save.
				/// </summary>
				public override void  onEnd(com.daltedor.common.OperationBase op)
				{
					if (_operation._viewClosed && op.getNextOperation() == null)
					{
						com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().closeDummyInspector(parentHandle);
					}
					
					base.onEnd(op);
				}
			}
		}
		
		[ActionInformation(type = ActionInformation.ActionType.__Enum.Update, marketing = true)]
		public partial class SavePropertiesAction:CustomItemFormsEditModel.BaseSaveAction
		{
			private readonly bool _validateAll;

			public SavePropertiesAction(PropertiesFormModel.View view, bool validateAll) : base(view)
			{
				_validateAll = validateAll;
			}
			
			public override bool isValidateAll()
			{
				return _validateAll;
			}
			
			public override string getItemErrorMessage()
			{
				return PropertyMessages.FailedUpDateProperties;
			}
			
			/// <summary>
			/// Each run creates and starts a new save operation.
			/// </summary>
			protected internal override void  trackedRun()
			{
				CheckInOrContinueOperation invocation = new CheckInOrContinueOperation(_view, this);
				
				invocation.start();
			}
			
			/// <summary>
			/// Returns gnu when the view's model is a PropertiesFormsUploadModel, including its
			/// subclasses, and gnv otherwise.
			/// </summary>
			internal virtual CheckInOperation.CheckinDialogBehavior getConfirmCheckIn()
			{
				return (!(_view.getModel() is PropertiesFormsUploadModel))?(CheckInOperation.CheckinDialogBehavior.gnv):(CheckInOperation.CheckinDialogBehavior.gnu);
			}
		}
		
        public class TeamMailboxModel : PropertiesFormsUploadModel
        {
            public TeamMailboxModel(MultiViewItemsProperties itemProps, object[] args)
                : base(itemProps, args)
            {
            }

            /// <summary>
            /// On end, the base message is used. Otherwise, a modified view gets the discard
            /// warning. An unmodified view where every item has its required fields filled gets an
            /// empty message. Anything else gets the cancel warning. Both warnings gain a
            /// space-prefixed note when any item is checked out.
            /// </summary>
            protected internal override string getVerifyMessage(bool onEnd)
            {
                if (onEnd)
                {
                    return base.getVerifyMessage(onEnd);
                }
                string attachmentCheckedOutText = "";
                if (com.daltedor.common.collections.JColl.isAny(getViewItems(), new com.daltedor.sharepoint.view.ViewItem.PredIsCheckedOut()))
                {
                    attachmentCheckedOutText = " " + PropertyMessages.TeamMailboxCheckedOutAttachments;
                }
                if (_view.isModified())
                {
                    return PropertyMessages.TeamMailboxDiscardWarning + attachmentCheckedOutText;
                }

                if (com.daltedor.common.collections.JColl.areAll(getViewItems(), new com.daltedor.sharepoint.view.ViewItem.PredRequiredFieldsFilled()))
                {
                    return "";
                }
                return PropertyMessages.TeamMailboxCancelWarning + attachmentCheckedOutText;
            }

            /// <summary>
            /// Mailbox items always use the warning taxonomy field.
            /// </summary>
            protected internal override TaxonomyField getTaxonomyField()
            {
                return new AlwaysWarnTaxonomyField();
            }
        }
		
        public class DeleteModel : PropertiesFormsUploadModel
        {
            public DeleteModel(MultiViewItemsProperties itemProps, object[] args)
                : base(itemProps, args)
            {
            }

            /// <summary>
            /// Delete replaces cancel as the first action, and saving always validates every field
            /// here.
            /// </summary>
            public override PropertiesFormModel.BaseAction[] getActions()
            {
                PropertiesFormModel.BaseAction[] actions = new PropertiesFormModel.BaseAction[2];
                actions[0] = new DeleteAction(_view);
                actions[1] = new SavePropertiesAction(_view, true);

                return actions;
            }

            /// <summary>
            /// Matches the mailbox variant: this model also always uses the warning taxonomy field.
            /// </summary>
            protected internal override TaxonomyField getTaxonomyField()
            {
                return new AlwaysWarnTaxonomyField();
            }

            /// <summary>
            /// Applies only when any item is invalid for check-in; otherwise the base check
            /// decides. The question text depends on whether the view was modified.
            /// </summary>
            protected internal override bool verifyClose(bool onEnd, com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler dialogHandler)
            {
                int onEndBool = onEnd ? 1 : 0;
                if (com.daltedor.common.collections.JColl.isAny(getViewItems(), new com.daltedor.sharepoint.view.ViewItem.PredInvalidForCheckin()))
                {
                    int openQuestion = 1;
                    //warning question
                    string question = _view.isModified()
                        ? PropertyMessages.DocumentsWillBeDeletedUnsubmittedProperties
                        : PropertyMessages.DocumentsWillBeDeletedMissingRequiredProperties;
                    // On end, the user only sees a warning, so openQuestion stays 1 and the items
                    // are deleted.
                    if (onEndBool != 0)
                    {
                        com.daltedor.common.JUIUtil.openWarningMessageBox(getDialogTitle(), question, getDialogShell());
                    }
                    else
                    {
                        // Before end, the user gets an OK/Cancel dialog. A result of 1 sets
                        // openQuestion to 0, so nothing is deleted and the form stays open; any
                        // other result deletes.
                        openQuestion = (1 != com.daltedor.common.JUIUtil.getMsgDialog(getDialogTitle(), question, org.eclipse.jface.dialogs.MessageDialog.WARNING, com.daltedor.common.JUIUtil.OkCancelStrings, 1, getDialogShell()).open()) ? 1 : 0;
                    }

                    // Runs after either dialog, before the delete decision.
                    onAfterDialog();
                    if (openQuestion != 0)
                    {
                        // Items are deleted without the delete operation's flag set, and only then
                        // does the method report that the form may close.
                        getSidebar().getUserOperations().delete(getViewItems(), false);
                    }
                    return openQuestion != 0;
                }
                return base.verifyClose(onEndBool != 0, dialogHandler);
            }
        }
		
        [ActionInformation(type = ActionInformation.ActionType.__Enum.Delete)]
        public class DeleteAction : PropertiesFormModel.BaseAction
        {
            public DeleteAction(PropertiesFormModel.View view)
                : base(view, PropertyMessages.Delete)
            {
                setToolTipText(PropertyMessages.PropertiesFormDeleteDocumentsTooltip);
            }

            /// <summary>
            /// The view is closed only when the delete operation's start returns true, and only
            /// after that is the embedded window's dummy inspector closed.
            /// </summary>
            protected internal override void trackedRun()
            {
                DeleteItemsOperation delOp = _sidebar.getUserOperations().getDeleteOperation(_items, true);
                if (delOp.start())
                {
                    _view.close(null);
                    if (com.daltedor.common.JUIUtil.EMBEDDED_WINDOW)
                    {
                        com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper.getOutlookConnector().closeDummyInspector(_view.getSidebarViewPart().getParentHandle());
                    }
                }
            }
        }
    }
}
