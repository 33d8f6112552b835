/*
 * Tracks the view items whose properties are being edited and, when the sidebar model reports that
 * an operation is starting or has ended, decides whether to offer check-in, warn about empty
 * required fields, delete the items, or just discard the edits. The constructor registers the
 * handler with the model as listener and metadata handler, and cleanup undoes that and clears it
 * from the sidebar once no tracked item is left. onOperationStart and onOperationEnd both funnel
 * into process, guarded by the _handlingRequest flag so a second request is turned away while one
 * is in progress. process picks the required-field path or the modified-properties path, reverts
 * and refreshes dirty items, closes the tracked items and restores the explorer selection captured
 * by ItemsSelector. _currentViewItems and _viewAddInfo are parallel lists kept index-aligned.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	using JTextUtil = com.daltedor.common.JTextUtil;
	using ItemsRefreshOperation = com.daltedor.sharepoint.sidebar.operations.ItemsRefreshOperation;
	using JColl = com.daltedor.common.collections.JColl;
	using Predicate = com.daltedor.common.collections.Predicate;
	using IDialogHandler = com.daltedor.sharepoint.sidebar.dialogs.IDialogHandler;
	using DialogHandler = com.daltedor.sharepoint.sidebar.dialogs.DialogHandler;
	using OfferToCheckInDialog = com.daltedor.sharepoint.sidebar.dialogs.OfferToCheckInDialog;
	using CheckInOperation = com.daltedor.sharepoint.sidebar.operations.CheckInOperation;
	using UploadConfiguration = com.daltedor.sharepoint.sidebar.extensions.UploadConfiguration;
	using TaxonomyField = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.TaxonomyField;
	using MessageKey = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.MessageKey;
	using AlwaysWarnTaxonomyField = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.AlwaysWarnTaxonomyField;
	using BaseTaxonomyHandler = com.daltedor.sharepoint.sidebar.taxonomy.TaxonomyDialogUtil.BaseTaxonomyHandler;
	using IOperationHandler = com.daltedor.sharepoint.sidebar.taxonomy.IOperationHandler;
	using INavigationData = com.daltedor.sharepoint.sidebar.model.INavigationData;
	using SidebarModel = com.daltedor.sharepoint.sidebar.model.SidebarModel;
	using SidebarModelChangedListener = com.daltedor.sharepoint.sidebar.model.SidebarModelChangedListener;
	using JUIUtil = com.daltedor.common.JUIUtil;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using BaseViewItem = com.daltedor.sharepoint.view.BaseViewItem;
	using DocumentItem = com.daltedor.sharepoint.view.DocumentItem;
	using FolderItem = com.daltedor.sharepoint.view.FolderItem;
	using Logger = java.util.logging.Logger;
	using ISelection = org.eclipse.jface.viewers.ISelection;


	/// <summary>
	/// takes care of properties conversation with sharepoint
	/// </summary>
	public class PropertiesChangeHandler : BaseTaxonomyHandler, IOperationHandler, SidebarModelChangedListener
	{
		/// <summary>
		/// Creates the two parallel lists; the constructor calls it first so both exist before
		/// addViewItem or the model callbacks touch them.
		/// </summary>
		private void InitBlock()
		{
			_currentViewItems = new java.util.ArrayList();
			_viewAddInfo = new java.util.ArrayList();
		}
		private static Logger Log = Logger.getLogger(typeof(PropertiesChangeHandler).FullName);

		private SideBarViewPart _sidebar;
		/// <summary>
		/// Items under edit; the entry at index i here belongs with the properties at index i of
		/// _viewAddInfo.
		/// </summary>
		private java.util.List _currentViewItems;
		private SidebarModel _model;
		/// <summary>
		/// Location of the edited items; sameItems compares it with a single destination, and its
		/// name fills the upload check-in questions.
		/// </summary>
		private ViewItem _currentPlace;
		/// <summary>
		/// Read and written only inside lock(this) in onOperationStart and onOperationEnd; process
		/// itself runs outside the lock.
		/// </summary>
		private bool _handlingRequest; // to be synchronized
		/// <summary>
		/// Per-item properties, may hold null; close(ViewItem) clears their modified flag before
		/// dropping them.
		/// </summary>
		private java.util.List _viewAddInfo;

		/// <summary>
		/// The context of invocation of the properties dialog
		/// </summary>
		public sealed class Context : java.lang.Enum
		{
			/// <summary>
			/// The context picks the empty-required-field messages, and only Upload allows
			/// unvalidated items to be deleted.
			/// </summary>
			public static readonly Context Modified = new Context("Modified", 0);
			public static readonly Context Upload = new Context("Upload", 1);

			private static readonly Context[] valueList = new Context[] { Modified, Upload };

			private Context(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static Context[] values()
			{
				// Returns a copy, so a caller changing the array leaves valueList intact.
				return (Context[]) valueList.Clone();
			}

			public static Context valueOf(string name)
			{
				// Looks the constant up by name through java.lang.Enum.valueOf, which throws for a
				// name other than "Modified" or "Upload".
				return (Context) java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(Context).TypeHandle), name);
			}
		}

		private Context _context;

		/// <summary>
		/// The two registrations made here are removed only by cleanup, which runs when items are
		/// closed and the tracked list is empty.
		/// </summary>
		public PropertiesChangeHandler(ViewItem place, SideBarViewPart sidebar, Context context) : base(sidebar.getUIOperationCtx())
		{
			InitBlock();
			_sidebar = sidebar;
			_model = sidebar.getModel();
			_model.addListener(this);
			_model.addMetadataHandler(this);
			_currentPlace = place;
			_context = context;
		}

		public virtual void addViewItem(ViewItem viewItem, ViewItemProperties props)
		{
			// indexOf matches by equals; re-adding an equal item replaces both entries in place,
			// e.g. [A,B] plus an equal A' with props p gives [A',B] with p at index 0.
			int ix = _currentViewItems.indexOf(viewItem);

			if(ix != - 1)
			{
				_currentViewItems.set(ix, viewItem);
				_viewAddInfo.set(ix, props);
			}
			else
			{
				_currentViewItems.add(viewItem);
				_viewAddInfo.add(props);
			}
		}


		public virtual bool hasNotValidForCheckin()
		{
			return JColl.isAny(_currentViewItems, new ViewItem.PredInvalidForCheckin());
		}

		/// <summary>
		/// The cast to DocumentItem runs only after canCheckIn returns true, because &amp;&amp;
		/// short-circuits.
		/// </summary>
		protected internal virtual bool offerToCheckIn(ViewItem item)
		{
			if(_sidebar.canCheckIn(item) && !((DocumentItem) item).isOwnedByAnotherUser())
				return true;

			return false;
		}


		/// <summary>
		/// An item that is not tracked removes nothing, but cleanup still runs and may unregister
		/// the handler.
		/// </summary>
		private void close(ViewItem item)
		{
			int ix = _currentViewItems.indexOf(item);
			if(ix != - 1)
			{
				if(_viewAddInfo.get(ix) != null)
				{
					((ViewItemProperties) _viewAddInfo.get(ix)).setModififed(false, null);
				}
				// Removing at the same index from both lists keeps them aligned.
				_currentViewItems.remove(ix);
				_viewAddInfo.remove(ix);
			}

			cleanup();
		}

		/// <summary>
		/// Runs after every close and may run several times; it only acts when the list is empty.
		/// </summary>
		private void cleanup()
		{
			if(_currentViewItems.size() == 0)
			{
				_model.removeMetadataHandler(this);
				_model.removeListener(this);
				_sidebar.setPropChangeHandler(this, null);
			}
		}

		/// <summary>
		/// Returns false only when a dialog path asked to stop; then the tracked items, their
		/// metadata and the selection are left untouched so the conversation can go on.
		/// </summary>
		private bool process(int operationType, object operationInfo, bool completed, IDialogHandler dialogHandler)
		{
			// ended is false when called from onOperationStart and true from onOperationEnd.
			bool ended = completed;
			if((operationType & 32) > 0)
			{
				//operation not supported
				return true;
			}

			// Bit 2048 discards all tracked items; bit 256 closes just the reported item, and only
			// once the operation has ended.
			if((operationType & 2048) > 0)
			{
				close(_currentViewItems);
				return true;
			}

			if((operationType & 256) > 0)
			{
				if(ended && operationInfo is ViewItem)
				{
					close((ViewItem) operationInfo);
				}
				return true;
			}

			// Any other operationInfo leaves viewItems null, which sameItems treats as matching
			// neither the items nor the folder.
			ViewItem[] viewItems = null;
			if(operationInfo is ViewItem[])
				viewItems = (ViewItem[]) operationInfo;
			else if(operationInfo is ViewItem)
			{
				viewItems = new ViewItem[]{(ViewItem) operationInfo};
			}

			bool notHandled = shouldNotBeHandled(operationType, viewItems);

			Log.fine(JTextUtil.format("PropertiesChangeHandler.process(operationType={0} SouldNotBeHandled={1} operationInfo={2} completed={3}", new object[]{java.lang.Integer.valueOf(operationType), java.lang.Boolean.valueOf(notHandled), operationInfo, java.lang.Boolean.valueOf(ended)}));

			if(notHandled)
				return true;

			// This second trace is written only for requests that go on to be handled.
			Log.fine("PropertiesChangeHandler.process(operationType=" + operationType + " operationInfo=" + java.lang.String.valueOf(operationInfo) + " completed=" + java.lang.Boolean.toString(ended));

			bool sync = true;


			//Item selection should be done in UI thread synchronously.
			ItemsSelector reselectInUI = new ItemsSelector(this, !ended); //remember the current selection

			// If any tracked item fails the check-in test the required-field path runs, otherwise
			// the check-in offer; reselectInUI has already captured the explorer selection and may
			// select items only before the operation.
			if(hasNotValidForCheckin())
			{
				sync = leaveEmptyRequiredFields(ended, operationType, dialogHandler, reselectInUI);
				// Deletion needs both a continuing answer and upload delete mode, and it removes
				// every tracked item, not only the invalid ones.
				if(sync && ifDeleteUnvalidated())
				{
					_sidebar.getUserOperations().delete((ViewItem[]) _currentViewItems.toArray(new ViewItem[0]), false);
					close(_currentViewItems);
					return true;
				}
			}
			else
			{
				sync = leaveModifiedProperties(ended, operationType, dialogHandler, reselectInUI);
			}


			if(!sync)
				return false;

			// Whatever was not checked in or deleted has its dirty metadata reverted, and those
			// items are refreshed so the view drops the unsaved values.
			java.util.ArrayList toRefresh = new java.util.ArrayList(_currentViewItems.size());
			java.util.Iterator iter = _currentViewItems.iterator();
			while(iter.hasNext())
			{
				ViewItem element = (ViewItem) iter.next();
				// The static ViewItem.getMetadata check guards the instance call when an item has
				// no metadata.
				if((ViewItem.getMetadata(element) != null) && element.getMetadata().isDirty())
				{
					element.getMetadata().revert();
					toRefresh.add(element);
				}
			}

			if(toRefresh.size() > 0)
				new ItemsRefreshOperation(_sidebar, (ViewItem[]) toRefresh.toArray(new ViewItem[0])).start();

			close(_currentViewItems);

			// restoreSelection returns true only if selectItemInUI had selected items during this
			// request. Without bit 128 the result is true; with bit 128 it is true only when
			// nothing was reselected, e.g. type 128 after a dialog that selected items gives
			// false.
			bool sync2 = reselectInUI.restoreSelection((operationType & 128) == 0);
			return ((operationType & 128) == 0) || !sync2;
		}


		/// <summary>
		/// Closes the this handler and discards the changes </summary>
		/// <param name="items"> The view items to close. Can be empty. </param>
		private void close(java.util.Collection items)
		{
			// Copying to an array first matters because close(ViewItem) removes from
			// _currentViewItems, which is often the collection passed here; an empty collection
			// just runs cleanup.
			ViewItem[] ar = (ViewItem[]) items.toArray(new ViewItem[0]);
			foreach(ViewItem item in ar)
			{
				close(item);
			}
			cleanup();
		}

		private bool shouldNotBeHandled(int operationType, ViewItem[] dest)
		{
			// Handled only when operationType shares a bit with getHandledOperationTypes() and
			// sameItems is false; e.g. bit 2 with exactly the tracked items as targets is ignored.
			if((operationType & getHandledOperationTypes()) != 0 && !sameItems(operationType, dest))
				return false;
			return true;
		}

		private bool leaveEmptyRequiredFields(bool completed, int operationType, IDialogHandler dialogHandler, ItemsSelector reselectInUI)
		{
			// Before the operation the user may stop it; after it the dialog is only informative
			// and the result is always true.
			bool sync = completed ? leaveRequiredAfterOperation(dialogHandler) : leaveRequiredBeforeOperation(dialogHandler, reselectInUI);
			if(!sync)
			{
				// Brings the sidebar forward when the conversation stays open.
				_sidebar.activate();
			}
			return sync;
		}

		private bool ifDeleteUnvalidated()
		{
			// True only in the Upload context and when the upload configuration asks to delete
			// documents with empty required fields.
			return _context == PropertiesChangeHandler.Context.Upload && UploadConfiguration.getUploadConfiguration().getDeleteDocumentsWithEmptyRequiredFields();
		}

		private bool leaveModifiedProperties(bool completed, int operationType, IDialogHandler dialogHandler, ItemsSelector reselectInUI)
		{
			bool sync = completed;


			// Only items that may be checked in and are valid for check-in are offered; with none,
			// true lets process revert and close everything.
			java.util.List itemsToCheckIn = JColl.select(_currentViewItems, new PropertyPredicate(this));

			if(itemsToCheckIn.size() == 0)
			{
				return true;
			}

			// One item gives its quoted name, more give the shared text; with the padding, an item
			// named Report becomes ` "Report" ` for the message.
			string docName = itemsToCheckIn.size() == 1 ? JTextUtil.format("\"{0}\"", new object[]{((ViewItem) itemsToCheckIn.get(0)).getName()}) : PropertyMessages.SeveralDocuments;
			docName = " " + docName + " ";

			string question;
			// Bit 1024 takes the upload questions from the taxonomy context and names the current
			// place; otherwise the question depends on whether every item has no version yet.
			if(ifCheckinOnUpload(operationType))
			{
				if(itemsToCheckIn.size() > 1)
				{
					question = JTextUtil.format(dialogHandler.getTaxonomyContext().getMessage(MessageKey.UploadCheckInSeveral, null), new object[]{_currentPlace.getName()});
				}
				else
				{
					question = JTextUtil.format(dialogHandler.getTaxonomyContext().getMessage(MessageKey.UploadCheckInSingle, null), new object[]{((ViewItem) itemsToCheckIn.iterator().next()).getName(), _currentPlace.getName()});
				}
			}
			else
			{
				question = JColl.areAll(itemsToCheckIn, new ViewItem.PredHasNoVersion()) ? JTextUtil.format(PropertyMessages.PropertiesSessionDoYouWantCheckIn, new object[]{docName}) : JTextUtil.format(PropertyMessages.PropertiesSessionDoYouWantCheckInChanges, new object[]{docName});

			}


			sync = completed ? leaveModifiedAfterOperation(itemsToCheckIn, question, dialogHandler) : leaveModifiedBeforeOperation(operationType, itemsToCheckIn, question, dialogHandler, reselectInUI);
			return sync;
		}

		private bool sameItems(int operationType, ViewItem[] dests)
		{
			bool sameItems = false;
			// Bit 2 compares the targets as sets through mutual containsAll, so [B,A] matches
			// tracked [A,B] while order and duplicates are ignored.
			if((operationType & 2) != 0 && dests != null)
			{
				java.util.ArrayList destList = new java.util.ArrayList(java.util.Arrays.asList(dests));
				sameItems = destList.containsAll(_currentViewItems) && _currentViewItems.containsAll(destList);

			}
			// Bit 4 matches only when there is exactly one target and it equals _currentPlace.
			ViewItem destFolder = (dests != null && dests.Length == 1) ? dests[0] : null;
			bool sameFolder = ((operationType & 4) != 0) && _currentPlace.equals(destFolder);
			return sameItems || sameFolder;
		}


		private bool ifCheckinOnUpload(int operationType)
		{
			return (operationType & 1024) > 0;
		}

		/// <returns> true to continue else false </returns>
		private bool leaveModifiedAfterOperation(java.util.Collection itemsToCheckIn, string msg, IDialogHandler dialogHandler)
		{
			// Ask-for-check-in 1 checks in without asking, 2 skips check-in, any other value shows
			// the dialog; a result of 1 skips, any other checks in. The items stay tracked here
			// and process closes them afterwards.
			UploadConfiguration uploadConfig = UploadConfiguration.getUploadConfiguration();
			int checkInOnUpload = uploadConfig.getAskForCheckIn();

			int checkIt;
			if(checkInOnUpload == 1)
				checkIt = 0;
			else if(checkInOnUpload == 2)
				checkIt = 1;
			else
			{
				_sidebar.selectDocumentTab();
				checkIt = OfferToCheckInDialog.showDialog(_sidebar.getDialogsShell(), PropertyMessages.PropertiesSessionCheckInDocuments, msg, false, dialogHandler);
			}

			if(checkIt == 1)
				return true;

			checkInDocument(itemsToCheckIn);

			return true;
		}


		/// <returns> true if the handling of properties conversation has to continue. false if, for example, a property dialog was opened. </returns>
		private bool leaveModifiedBeforeOperation(int operationType, java.util.Collection itemsToCheckIn, string msg, IDialogHandler dialogHandler, ItemsSelector reselectInUI)
		{
			// Same settings as leaveModifiedAfterOperation, but a dialog result of 2 returns false
			// and keeps everything; otherwise the offered items are closed here, with or without
			// check-in.
			UploadConfiguration uploadConfig = UploadConfiguration.getUploadConfiguration();
			int checkInOnUpload = uploadConfig.getAskForCheckIn();

			int checkIt;
			if(checkInOnUpload == 1)
			{
				checkIt = 0;
			}
			else if(checkInOnUpload == 2)
			{
				checkIt = 1;
			}
			else
			{
				// Selects the tracked items before the dialog appears, at most once per request.
				reselectInUI.selectItemInUI();

				_sidebar.selectDocumentTab();
				checkIt = OfferToCheckInDialog.showDialog(_sidebar.getDialogsShell(), PropertyMessages.PropertiesSessionCheckInDocuments, msg, true, dialogHandler);
			}

			if(checkIt == 2)
				return false;
			if(checkIt == 1) //don't check in
				close(itemsToCheckIn);
			else
			{
				checkInDocument(itemsToCheckIn);
				close(itemsToCheckIn);
			}

			return true;
		}

		private void checkInDocument(java.util.Collection itemsToCheckIn)
		{
			// Checks the items in as documents from the sidebar's current location, using the
			// JUST_CHECKIN behavior.
			new CheckInOperation(_sidebar, _sidebar.getCurrentLocation(), ViewItem.toDocuments((ViewItem[]) itemsToCheckIn.toArray(new ViewItem[0])), CheckInOperation.CheckinDialogBehavior.JUST_CHECKIN).start();
		}

		/// <returns> false to cancel current operation. </returns>
		private bool leaveRequiredAfterOperation(IDialogHandler dialogHandler)
		{
			// The dialog result is ignored and true is always returned, so process goes on to
			// discard edits or delete.
			showContinueCheckedOutDialog(getAfterEmptyRequiedFieldsMessage(), JUIUtil.YesNoStrings, 0, dialogHandler);

			return true;
		}

		/// <returns> true if the handling of properties conversation has to continue. false if, for example, a property dialog was opened. </returns>
		private bool leaveRequiredBeforeOperation(IDialogHandler dialogHandler, ItemsSelector reselectInUI)
		{

			// In upload delete mode AlwaysWarnTaxonomyField supplies the value, otherwise the base
			// field does.
			if(getTaxonomyField().getValue())
				reselectInUI.selectItemInUI();

			// Yes/No applies only in delete mode when the handler is not
			// VALIDATE_PROPERTIES_DIALOG; every other case offers continue, back and cancel.
			string[] options = ifDeleteUnvalidated() && DialogHandler.VALIDATE_PROPERTIES_DIALOG != dialogHandler ? JUIUtil.YesNoStrings : JUIUtil.LABELS_CONTINUE_BACK_CANCEL;

			return showContinueCheckedOutDialog(getBeforeEmptyRequiedFieldsMessage(), options, 1, dialogHandler);
		}

		private MessageKey getAfterEmptyRequiedFieldsMessage()
		{
			// Delete mode wins; Modified always uses the single message; e.g. an Upload of 3 items
			// without delete mode gives EmptyRequiredAfterSeveral.
			if(ifDeleteUnvalidated())
				return MessageKey.EmptyRequiredDelete;
			else if(_context == PropertiesChangeHandler.Context.Modified)
				return MessageKey.EmptyRequiredAfterSingle;
			else
				return (_currentViewItems.size() == 1) ? MessageKey.EmptyRequiredAfterSingle : MessageKey.EmptyRequiredAfterSeveral;
		}

		protected internal override TaxonomyField getTaxonomyField()
		{
			return ifDeleteUnvalidated() ? (TaxonomyField) new AlwaysWarnTaxonomyField() : base.getTaxonomyField();
		}

		private MessageKey getBeforeEmptyRequiedFieldsMessage()
		{
			if(ifDeleteUnvalidated())
				return MessageKey.EmptyRequiredDelete;
			else if(_context == PropertiesChangeHandler.Context.Modified)
				return MessageKey.EmptyRequiredBeforeSingle;
			else
				return (_currentViewItems.size() == 1) ? MessageKey.EmptyRequiredBeforeSingle : MessageKey.EmptyRequiredBeforeSeveral;
		}

		public virtual ViewItem[] getViewItems()
		{
			// Returns a new array, so callers cannot change the tracked list through it.
			return (ViewItem[]) _currentViewItems.toArray(new ViewItem[_currentViewItems.size()]);
		}

		public virtual string getKey()
		{
			return "PropertiesChangeHandler";
		}

		public virtual bool onOperationStart(int operationType, object operationInfo, IDialogHandler dialogHandler)
		{
			lock(this)
			{
				// While busy, returns true only for operations outside the handled types, so a
				// handled operation arriving mid-request gets false.
				if(_handlingRequest)
				{
					return (operationType & getHandledOperationTypes()) == 0;
				}
				else
				{
					_handlingRequest = true;
				}
			}

			try
			{
				// The flag is cleared in finally even if process throws.
				return process(operationType, operationInfo, false, dialogHandler);
			}
			finally
			{
				lock(this)
				{
					_handlingRequest = false;
				}
			}
		}

		protected internal override ViewItem[] getTaxonomyItems()
		{
			return (ViewItem[]) _currentViewItems.toArray(new ViewItem[0]);
		}

		public virtual void navigationContextChanged(INavigationData newCtx, com.daltedor.sharepoint.sidebar.model.NavigationContent.NavigationContextChangeReason reason)
		{
			// Each tracked document is swapped for the item with the same id in the new context;
			// folders are skipped and stay tracked.
			java.util.ArrayList toRefresh = new java.util.ArrayList(_currentViewItems.size());
			try
			{
				java.util.Iterator iter = _currentViewItems.iterator();
				while(iter.hasNext())
				{
					ViewItem element = (ViewItem) iter.next();
					if(element is FolderItem)
						continue;
					ViewItem oldViewItem = (ViewItem) element;
					int ix = _currentViewItems.indexOf(element);
					if(ix != - 1)
					{
						_currentViewItems.set(ix, newCtx.getViewItemById(oldViewItem.getId()));
						// A missing item or one no longer checked out is closed; a null entry is
						// found by indexOf and removed too.
						if(_currentViewItems.get(ix) == null || (!((ViewItem) _currentViewItems.get(ix)).isCheckedOut()))
						{
							toRefresh.add((ViewItem) _currentViewItems.get(ix));
						}
						else
						{
							((ViewItem) _currentViewItems.get(ix)).uploadUnsubmittedValuesFrom(oldViewItem);
						}
					}
				}
			}
			finally
			{
				// Runs in finally so replaced items are closed even if the loop throws.
				close(toRefresh);

			}
		}

		/// <summary>
		/// The model's selection and column changes need no handling here.
		/// </summary>
		public virtual void siteConfigurationSelectionChanged(com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration newSite, com.daltedor.sharepoint.sidebar.extensions.ISiteConfiguration oldSite)
		{
		}

		public virtual void visibleColumnsConfigurationChanged()
		{

		}

		public virtual bool onOperationEnd(int operationType, object operationInfo, IDialogHandler dialogHandler)
		{
			bool @lock = false;
			try
			{
				lock(this)
				{
					// Unlike onOperationStart, a busy handler returns false whatever the operation
					// type.
					if(_handlingRequest)
					{
						return false;
					}
					_handlingRequest = true;
					// @lock makes sure only the call that set the flag clears it.
					@lock = true;
				}

				return process(operationType, operationInfo, true, dialogHandler);
			}
			finally
			{
				if(@lock)
				{
					lock(this)
					{
						_handlingRequest = false;
					}
				}
			}
		}

		public virtual int getPriority()
		{
			return 1;
		}

		/// <summary>
		/// Used by leaveModifiedProperties to select items to offer check-in.
		/// </summary>
		private sealed class PropertyPredicate : Predicate
		{
			public PropertyPredicate(PropertiesChangeHandler handler)
			{
				_handler = handler;
			}

			private PropertiesChangeHandler _handler;

			public bool evaluate(ViewItem item)
			{
				return _handler.offerToCheckIn(item) && !item.invalidForCheckin();
			}

			public bool evaluate(object obj)
			{
				// The untyped overload casts and delegates, so a non-ViewItem element throws.
				return evaluate((ViewItem) obj);
			}
		}

		internal class ItemsSelector
		{
			/// <summary>
			/// _items is the handler's own list, not a copy, so later selections see its current
			/// contents; the constructor reads the explorer selection on the UI thread through
			/// syncExec.
			/// </summary>
			public ItemsSelector(PropertiesChangeHandler pch, bool shouldSelectItem)
			{
				_handler = pch;
				_items = pch._currentViewItems;
				_shouldSelectItem = shouldSelectItem;
				JUIUtil.syncExec(new SelectionReader(this));
			}

			/// <returns> true if there was at least one item selected </returns>
			public virtual bool restoreSelection(bool onlyInUI)
			{
				if(!_selectedItem)
					return false;
				selectItemsInUI(_reselectedItems, onlyInUI);
				_selectedItem = false;
				return true;
			}

			public virtual void selectItemInUI()
			{
				// Selects only when selection was requested and has not already happened.
				if(!_shouldSelectItem || _selectedItem)
					return;
				selectItemsInUI((ViewItem[]) _items.toArray(new ViewItem[0]), true);
				_selectedItem = true;
			}

			private PropertiesChangeHandler _handler;
			private bool _shouldSelectItem;
			private bool _selectedItem;
			private java.util.List _items;
			private ISelection _reselectedItems;

			private void selectItemsInUI(ViewItem[] items, bool onlyInUI)
			{
				JUIUtil.syncExec(new ItemsSelectionRunner(this, items, onlyInUI));
			}

			private void selectItemsInUI(ISelection sel, bool onlyInUI)
			{
				JUIUtil.syncExec(new SelectionRestoreRunner(this, sel, onlyInUI));
			}

			private sealed class SelectionReader : java.lang.Runnable
			{
				public SelectionReader(ItemsSelector enclosingInstance)
				{
					this.enclosingInstance = enclosingInstance;
				}

				private ItemsSelector enclosingInstance;

				public void run()
				{
					// A disposed sidebar leaves _reselectedItems null.
					if(!enclosingInstance._handler._sidebar.isDisposed())
					{
						enclosingInstance._reselectedItems = enclosingInstance._handler._sidebar.getSharepointExplorer().getSelection();
					}
				}
			}

			private sealed class ItemsSelectionRunner : java.lang.Runnable
			{
				public ItemsSelectionRunner(ItemsSelector enclosingInstance, ViewItem[] items, bool onlyInUI)
				{
					this.enclosingInstance = enclosingInstance;
					this.onlyInUI = onlyInUI;
					this.items = items;
				}

				private ItemsSelector enclosingInstance;
				private bool onlyInUI;
				private ViewItem[] items;

				public void run()
				{
					if(!enclosingInstance._handler._sidebar.isDisposed())
					{
						// onlyInUI calls selectOnlyUI; otherwise select is called with true.
						if(onlyInUI)
						{
							enclosingInstance._handler._sidebar.getSharepointExplorer().selectOnlyUI(items);
						}
						else
						{
							enclosingInstance._handler._sidebar.getSharepointExplorer().select((BaseViewItem[]) items, true);
						}
					}
				}
			}

			private sealed class SelectionRestoreRunner : java.lang.Runnable
			{
				public SelectionRestoreRunner(ItemsSelector enclosingInstance, ISelection sel, bool onlyInUI)
				{
					this.enclosingInstance = enclosingInstance;
					this.onlyInUI = onlyInUI;
					this.sel = sel;
				}

				private ItemsSelector enclosingInstance;
				private bool onlyInUI;
				private ISelection sel;

				public void run()
				{
					if(!enclosingInstance._handler._sidebar.isDisposed())
					{
						// Restores the selection captured at construction, using the same onlyInUI
						// choice as ItemsSelectionRunner.
						if(onlyInUI)
						{
							enclosingInstance._handler._sidebar.getSharepointExplorer().selectOnlyUI(sel);
						}
						else
						{
							enclosingInstance._handler._sidebar.getSharepointExplorer().select(sel, true);
						}
					}
				}
			}
		}
	}




}
