/*
 * Checks in a set of sidebar documents to their library, optionally after a confirmation prompt
 * and a comment dialog. The constructors turn documents into view items, keep those that
 * ViewItem.PredIsCheckedOut accepts, and default the target location to the first item's parent.
 * onUIStart lets the run go ahead only when that location has a library and shouldCheckIn agrees.
 * shouldCheckIn reads the upload configuration and the dialog behavior, and its dialog can store
 * the comment, the check-in type and a keep-checked-out choice. run then checks in each item with
 * those stored values, and onGetNextOperation chains a CheckOutOperation when the user asked to
 * keep the documents checked out.
 */
using System;
using System.Runtime.CompilerServices;

using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.patterns;
using com.daltedor.common.ui;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.services;
using com.daltedor.sharepoint.sidebar.taxonomy;
using com.daltedor.sharepoint.view;
using ikvm.@internal;
using java.util.logging;


namespace com.daltedor.sharepoint.sidebar.operations {
  [ActionInformation(complextName  =  ActionInformation.ComplexName.__Enum.ComplexDocumentAction, type  =  ActionInformation.ActionType.__Enum.Update, item  =  ActionInformation.ItemType.__Enum.Document, marketing  =  true)]
  public class CheckInOperation : SidebarItemsOperation, OperationMenuAction.ContextMenuOperation {

    private static readonly Logger Log = Logger.getLogger(ClassLiteral<CheckInOperation>.Value.getName());
    private readonly ViewItem _targetLocation;
    private readonly ViewItem[] _documents;
    private readonly CheckinDialogBehavior _confirmCheckIn;
    /// <summary>
    /// Set only by the comment dialog; when true, onGetNextOperation returns a CheckOutOperation on
    /// the same items instead of the base follow-up.
    /// </summary>
    private bool _keepDocCheckOut;
    /// <summary>
    /// When true, shouldCheckIn returns true at once, skipping the configuration check and every
    /// dialog.
    /// </summary>
    private bool _silentCheckin;
    /// <summary>
    /// Starts as the UpdateMetadata override comment, can be replaced by the silent constructor or
    /// the comment dialog, and is passed unchanged to every per-item check-in.
    /// </summary>
    private string _versionComments;
    /// <summary>
    /// Stays ipt unless the comment dialog supplies another type.
    /// </summary>
    private SharepointServices.CheckInAction _checkingType;

    public CheckInOperation(SideBarViewPart sidebar, ViewItem targetLocation, Document[] documents)
        : this(sidebar, targetLocation, documents, CheckinDialogBehavior.ConfirmCheckIn) {
    }

    /// <summary>
    /// The filtering happens before the main constructor runs, so the single or multiple title is
    /// chosen from the filtered count.
    /// </summary>
    public CheckInOperation(SideBarViewPart sidebar, ViewItem targetLocation, Document[] documents,
                            CheckinDialogBehavior confirmCheckIn)
        : this(sidebar, targetLocation, convertAndFilter(sidebar, targetLocation, documents), confirmCheckIn) {
    }

    /// <summary>
    /// Assigned after the chained constructor, so the given comment replaces the one computed
    /// there.
    /// </summary>
    public CheckInOperation(SideBarViewPart sidebar, ViewItem targetLocation, Document[] documents,
                            bool silentCheckin, string versionComments)
        : this(sidebar, targetLocation, documents, CheckinDialogBehavior.ConfirmCheckIn) {
      _silentCheckin = silentCheckin;
      _versionComments = versionComments;
    }

    /// <summary>
    /// Zero or one item gets the single-document title, and two or more get the multiple-documents
    /// title.
    /// </summary>
    public CheckInOperation(SideBarViewPart sidebar, ViewItem targetLocation, ViewItem[] documents,
                            CheckinDialogBehavior confirmCheckIn)
        : base(documents.Length <= 1 ? SideBarMessages.CheckInDocument : SideBarMessages.CheckInMultipleDocuments,
               sidebar, 256) {
      // A null targetLocation falls back to the first item's parent, or to null when there are no
      // items, which later makes onUIStart return false.
      _targetLocation = (ViewItem) JTextUtil.valOrDefault(targetLocation, fetchParentFolder(documents));
      _documents = documents;
      _keepDocCheckOut = false;
      _versionComments = UpdateMetadata.getExtensionOverrideComment(ViewItem.toDocuments(documents));
      _checkingType = SharepointServices.CheckInAction.ipt;
      _confirmCheckIn = confirmCheckIn;
    }

    public virtual ContextMenuAction createAction() {
      return new OperationMenuAction(this, "checkIn", SideBarMessages.MenuCheckIn, FabricImages.Upload);
    }

    /// <summary>
    /// An empty array returns false, because the loop does nothing and hasElements fails. A single
    /// document with no owner, the NoCheckInOut flag, a local checkout, or missing or invalid
    /// metadata rejects the whole set.
    /// </summary>
    public static bool canCheckin(params Document[] docs) {
      foreach (Document d in docs) {
        if (JTextUtil.IsNullOrEmpty(d.getOwner()) ||
            d.isTrue("document.NoCheckInOut") ||
            d.isCheckedoutToLocal() ||
            d.getMetadata() == null ||
            d.getMetadata().invalidForCheckin()) {
          return false;
        }
      }
      return JColl.hasElements(docs);
    }

    /// <summary>
    /// When filtering leaves no items, the result is false either way: either itemsAreDocuments
    /// fails, or the Document overload rejects the empty array.
    /// </summary>
    public static bool canCheckin(bool filterFoldersAndCheckedIn, params ViewItem[] items) {
      if (filterFoldersAndCheckedIn) {
        items = (ViewItem[]) JColl.collect(items, new ViewItem.PredIsCheckedOut()).toArray(new ViewItem[0]);
      }
      if (DocumentItem.itemsAreDocuments(items) && canCheckin(ViewItem.toDocuments(items))) {
        return true;
      }
      return false;
    }

    private ViewItem fetchParentFolder(ViewItem[] documents) {
      return JColl.hasElements(documents) ? documents[0].getParentItem() : null;
    }

    /// <summary>
    /// The current location replaces a null target here only to build the view items; the
    /// constructor still receives the original null and falls back to the parent folder.
    /// </summary>
    private static ViewItem[] convertAndFilter(SideBarViewPart sidebar, ViewItem targetLocation, Document[] documents) {
      if (targetLocation == null) {
        targetLocation = sidebar.getCurrentLocation();
      }
      return (ViewItem[]) JColl.collect(targetLocation.createViewItems(documents),
                           new ViewItem.PredIsCheckedOut()).toArray(new ViewItem[0]);
    }

    /// <summary>
    /// The library checks come before shouldCheckIn, so no dialog appears for a location without a
    /// library, and base.onUIStart runs only after the user has agreed.
    /// </summary>
    protected internal override bool onUIStart() {
      if
      (_targetLocation != null &&
       _targetLocation.getLibrary() != null &&
       shouldCheckIn() &&
       base.onUIStart()) {
        return true;
      }
      return false;
    }

    private bool shouldCheckIn() {
      if (_silentCheckin || JColl.isNullOrEmpty(_documents)) {
        return true;
      }

      // For example, with ConfirmCheckIn a setting of 1 proceeds without any dialog, and any other
      // non-zero value cancels. A setting of 0, or AlwaysShowComments, goes on to the dialogs
      // below.
      int askForCheckIn = UploadConfiguration.getUploadConfiguration().getAskForCheckIn();
      if (askForCheckIn != 0 &&
          _confirmCheckIn != CheckinDialogBehavior.AlwaysShowComments) {
        if (askForCheckIn == 1) {
          return true;
        }
        return false;
      }

      // ConfirmCheckIn asks yes or no first, while ShowComments and AlwaysShowComments go straight
      // to the comment dialog.
      if (_confirmCheckIn == CheckinDialogBehavior.ConfirmCheckIn) {
        ContentLibrary library = _targetLocation.getLibrary();
        string extendedMessage;
        string prompt;
        if (_documents.Length > 1) {
          extendedMessage = JTextUtil.format(getMessage(TaxonomyDialogUtil.MessageKey.jch), library.getName());
          prompt = SideBarMessages.SharepointCheckInDocuments;
        } else {
          extendedMessage = JTextUtil.format(getMessage(TaxonomyDialogUtil.MessageKey.jci), _documents[0].getName(), library.getName());
          prompt = SideBarMessages.SharepointCheckInDocument;
        }

        getSidebar().selectDocumentTab();
        // Only a result of 0 leads on to the comment dialog; any other result cancels the
        // operation.
        if (OfferToCheckInDialog.showDialog(getDialogsShell(), prompt, extendedMessage, false, getDialogHandler()) == 0) {
          return askForComment(ViewItem.toDocuments(_documents));
        }

        return false;
      }

      return askForComment(ViewItem.toDocuments(_documents));
    }

    /// <summary>
    /// A cancel returns false and leaves the fields unchanged. Otherwise the dialog's three choices
    /// are copied into the fields that run and onGetNextOperation read.
    /// </summary>
    private bool askForComment(Document[] docs) {
      CheckInDialog dlg = getSidebar().createCheckinDialog(docs, _versionComments);
      getSidebar().selectDocumentTab();
      if (getDialogHandler().showDialog(dlg) == org.eclipse.jface.dialogs.Dialog.CANCEL) {
        return false;
      }
      _versionComments = dlg.getVersionComments();
      _checkingType = dlg.getCheckinType();
      _keepDocCheckOut = dlg.getKeepDocumentChecked();
      return true;
    }

    private string getMessage(TaxonomyDialogUtil.MessageKey msg) {
      return getDialogHandler().getTaxonomyContext().getMessage(msg, null);
    }

    /// <summary>
    /// base.run is called before any item is checked in. The adapter receives the title, the
    /// continue question and the failure prefix it uses when an item fails.
    /// </summary>
    protected internal override void run() {
      base.run();
      applyForAll(_documents, new OnErrorMoreDetailsAdapterInner(this, SideBarMessages.CheckInTitle,
                                                                 SideBarMessages.DoYouWantToContinue,
                                                                 SideBarMessages.CheckInFailedFor));
    }

    private class OnErrorMoreDetailsAdapterInner : SidebarItemsOperation.OnErrorMoreDetailsAdapter {

      internal CheckInOperation outerInstance;

      public OnErrorMoreDetailsAdapterInner(CheckInOperation outerInstance, string title, string question, string failurePrefix) :
          base(outerInstance, title, question, failurePrefix) {
        this.outerInstance = outerInstance;
      }

      protected internal override void run(Object obj) {
        this.run((ViewItem) obj);
      }

      protected internal virtual void run(ViewItem doc) {
        // Every item is cast to DocumentItem, so _documents must hold only document items.
        SharepointServices.checkIn(((DocumentItem)doc).getDocument(), outerInstance._checkingType, outerInstance._versionComments, false);
      }
    }

    protected internal override void onUIError(Exception e) {
      getSidebar().informOnFailure(e, SideBarMessages.FailedToCheckIn);
      return;
    }

    protected internal override bool refreshIsNeeded() {
      return isVisibleInCurrentLocation(_targetLocation);
    }

    /// <summary>
    /// The follow-up CheckOutOperation reuses the same location and items.
    /// </summary>
    protected internal override OperationBase onGetNextOperation() {
      OperationBase nextOperation;
      if (_keepDocCheckOut) {
        nextOperation = new CheckOutOperation(getSidebar(), _targetLocation, _documents, false);
      } else {
        nextOperation = base.onGetNextOperation();
      }
      return nextOperation;
    }

    /// <summary>
    /// Returns false for a null or empty item array, and otherwise only when every item is a
    /// DocumentItem whose canCheckIn returns true.
    /// </summary>
    public virtual bool isEnabled() {
      if (JColl.hasElements(_documents) &&
          JColl.areAll(_documents, new CanCheckInPredicate())) {
        return true;
      } else {
        return false;
      }
    }

    private class CanCheckInPredicate : java.lang.Object, Predicate {

      public virtual bool evaluate(ViewItem item) {
        return item is DocumentItem && ((DocumentItem) item).canCheckIn();
      }

      public virtual bool evaluate(object obj) {
        return evaluate((ViewItem) obj);
      }
    }

    string OperationMenuAction.ContextMenuOperation.getName() {
      return this.getName();
    }

    bool OperationMenuAction.ContextMenuOperation.start() {
      return this.start();
    }

    /// <summary>
    /// A Java-style enum built from a constant name and an ordinal. gnu and JUST_CHECKIN are
    /// aliases of ShowComments, and gnv is an alias of AlwaysShowComments.
    /// </summary>
    public sealed class CheckinDialogBehavior : java.lang.Enum {
      public static readonly CheckinDialogBehavior ConfirmCheckIn =
          new CheckinDialogBehavior("ConfirmCheckIn", 0);
      public static readonly CheckinDialogBehavior ShowComments =
          new CheckinDialogBehavior("ShowComments", 1);
      public static readonly CheckinDialogBehavior AlwaysShowComments =
          new CheckinDialogBehavior("AlwaysShowComments", 2);
      internal static CheckinDialogBehavior gnu => ShowComments;
      internal static CheckinDialogBehavior gnv => AlwaysShowComments;
      public static CheckinDialogBehavior JUST_CHECKIN => ShowComments;
      private static CheckinDialogBehavior[] EnumValues = new CheckinDialogBehavior[] {
        ConfirmCheckIn,
        ShowComments,
        AlwaysShowComments
      };

      private CheckinDialogBehavior(string str, int i) : base(str, i) {
        GC.KeepAlive(this);
      }

      /// <summary>
      /// Returns a fresh copy, so callers cannot change the shared array.
      /// </summary>
      public static CheckinDialogBehavior[] values() {
        CheckinDialogBehavior[] copy = new CheckinDialogBehavior[EnumValues.Length];
        Array.Copy(EnumValues, 0, copy, 0, EnumValues.Length);
        return copy;
      }

      /// <summary>
      /// Looks a constant up by its declared name, for example "ShowComments", through
      /// java.lang.Enum.valueOf.
      /// </summary>
      public static CheckinDialogBehavior valueOf(string str) {
        return (CheckinDialogBehavior) java.lang.Enum.valueOf(ClassLiteral<CheckinDialogBehavior>.Value, str);
      }
    }
  }
}
