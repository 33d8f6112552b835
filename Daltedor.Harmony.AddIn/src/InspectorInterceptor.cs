/*
 * Wraps one Outlook inspector window. The constructor builds an OutlookItem for the window's
 * current item and hooks that item's events, and the handlers below use CanClose to decide whether
 * a close, send, delete, reply or forward may go ahead. When the inspector is an inline response
 * inside an explorer, MainWindow, Sidebar and GetWidget defer to that explorer, and OnClosing does
 * nothing. Item_Close records whether Outlook's item close ran and whether it refused; OnClosing
 * and OnClosed read those flags and ResetClose clears them. TaxonomyReopen copies the message into
 * a dummy item, shows it in a new temporary inspector and deletes the dummy once that inspector
 * closes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using log4net;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Native;
using Daltedor.Harmony.Utils;
using Daltedor.Harmony.AddIn.Conversion;
using Daltedor.Harmony.AddIn.Properties;
using com.daltedor.configurations;
using com.daltedor.utils;
using Redemption;
using Daltedor.Utils;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.UI;
using Marshal = System.Runtime.InteropServices.Marshal;
using Thread = System.Threading.Thread;
using Exception = System.Exception;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;

namespace Daltedor.Harmony.AddIn
{
    partial class InspectorInterceptor : InterceptorBase<Inspector>
    {
        /// <summary>
        /// The item's native object cast to its event interface; kept so the same object can be
        /// unhooked on reuse and disposal, and type-tested by ItemWillNotClose.
        /// </summary>
        private readonly ItemEvents_10_Event _item;

        private ResetCloseNativeWindowHelper _resetCloseHelper;
        private readonly InspectorInterceptorManager _manager;
        private ExplorerInterceptor _inlineExplorer;
        private InspectorEvents_CloseEventHandler _inspectorCloseHandler;
        /// <summary>
        /// Set by Item_Close: whether Outlook's own item close event ran, and whether it refused.
        /// Both stay set until ResetClose.
        /// </summary>
        private bool _mailCloseCalled;
        private bool _mailCloseCanceled;
        /// <summary>
        /// Once set by TaxonomyReopen, every later OnClosing returns at once without running any
        /// checks.
        /// </summary>
        private bool _taxonomyInvalidated;
        /// <summary>
        /// True once the inline explorer lookup has been made, so a null result is cached as well.
        /// </summary>
        private bool _checkedInlineExplorer;
        private Daltedor.Harmony.Preferences.EmailConfiguration _emailConfig;

        public InspectorInterceptor(HarmonyAddIn addin, Inspector intercepted, InspectorInterceptorManager mgr, bool sendToMode)
            : base(addin, intercepted)
        {
            Log.DebugFormat("Opening item {0:X} {1:X}", TopLevelWindow.ToInt32(), intercepted.GetHashCode());

            _checkedInlineExplorer = false;

            SendToMode = sendToMode;

            // The RefDisposer releases the reference obtained from CurrentItem when the block
            // ends, after the wrapper has been built from it.
            using (var co = intercepted.CurrentItem.RefDisposer())
            {
                OutlookItem = Conversion.OutlookItem.Create(co.Item, addin);
                // A conversation index marks the item as a reply or forward; SetParentItem links a
                // parent only when this is true.
                IsReplyOrForward = OutlookItem.ConversationIndex != null;

                _manager = mgr;
            }
            _item = (ItemEvents_10_Event)OutlookItem.NativeItem;
            HookItemEvents();
            addin.Invalidate();

            // The configuration is read once here; SetParentItem uses this stored object.
            _emailConfig = addin.ConfigurationProvider.EmailConfiguration;
        }

        protected override void JustAfterCreation()
        {
            base.JustAfterCreation();

            // Created only after base setup; DisposeManaged null-checks it because it stays null
            // until this runs.
            _resetCloseHelper = new ResetCloseNativeWindowHelper(this);
        }

        public object CurrentItem
        {
            get { return OutlookItem.NativeItem; }
        }

        public bool SendInProgress { get; set; }

        public bool SendToMode { get; private set; }

        /// <summary>
        /// For an inline response the window and sidebar belong to the hosting explorer, so both
        /// are taken from it.
        /// </summary>
        public override IntPtr MainWindow
        {
            get { return InlineExplorer != null ? InlineExplorer.MainWindow : base.MainWindow; }
        }

        public override OutlookSidebar.ISidebar Sidebar
        {
            get { return InlineExplorer != null ? InlineExplorer.Sidebar : base.Sidebar; }
        }


        public ExplorerInterceptor InlineExplorer
        {
            get
            {
                // Looked up once. After the first call the cached value, null included, is
                // returned until the IsInline setter changes it.
                if (_checkedInlineExplorer)
                    return _inlineExplorer;

                _inlineExplorer = Addin.GetExplorerForActiveInlineResponse(Intercepted);
                _checkedInlineExplorer = true;

                return _inlineExplorer;
            }
        }

        public override bool IsInline
        {
            get
            {
                return InlineExplorer != null;
            }

            set
            {
                // Setting false drops the explorer. Setting true keeps a cached explorer or looks
                // it up again; that lookup may still give null, so IsInline can read false right
                // after being set true.
                _checkedInlineExplorer = true;
                _inlineExplorer = !value
                                      ? null
                                      : _inlineExplorer == null
                                            ? Addin.GetExplorerForActiveInlineResponse(Intercepted)
                                            : _inlineExplorer;
            }
        }


        /// <summary>
        /// Only an unsent reply or forward that does not come from Obvaro gets a parent; the
        /// parent object is cleared in every case so it cannot leak into the next window opened.
        /// </summary>
        public void SetParentItem()
        {
            // The parent object is the native item stored in the shared manager by
            // Item_BeforeReply or Item_BeforeForward of the window the reply or forward came from.
            if (_manager.ParentObject != null && IsReplyOrForward && !OutlookItem.Sent && !OutlookItem.IsFromObvaro)
            {
                OutlookItem.ParentItem = Conversion.OutlookItem.Create(_manager.ParentObject, Addin);

                // The reply inherits the parent's SharePoint location only when the parent has one
                // and the email configuration asks for conversations to be saved in the same
                // location.
                if (OutlookItem.ParentItem.SharePointLocation.NotEmpty() &&
                    _emailConfig.SaveConversationInTheSameLocation)
                    OutlookItem.SharePointLocation = OutlookItem.ParentItem.SharePointLocation;
            }

            _manager.ParentObject = null;
        }

        public override void Close()
        {
            // A dummy inspector's Outlook window is closed with its changes discarded. Any other
            // interceptor only disposes its managed state and leaves the window open.
            if (IsDummy)
                Intercepted.Close(OlInspectorClose.olDiscard);
            else
                DisposeManaged();
        }

        public override void Activate()
        {
            Intercepted.Activate();
        }

        public override IOutlookItem CreateFromSelection()
        {
            return Conversion.OutlookItem.Create(OutlookItem.NativeItem, Addin);
        }

        public override IOutlookItem CreateFromSelection(Selection selection)
        {
            return CreateFromSelection();
        }

        public bool HasSupportedAttachments()
        {
            return HasSupportedAttachments(OutlookItem, CurrentSession.SaveMessage);
        }

        public bool IfCancelCommand(int command)
        {
            // For these two command ids the command is cancelled exactly when CanClose refuses;
            // every other command goes ahead.
            switch (command)
            {
                case 0x1047E:
                case 0x1047F:
                    return !CanClose();
            }

            return false;
        }

        public void TaxonomyReopen(string msgPath, string targetId)
        {
            // A null clone means nothing was shown, so there is nothing to delete or release.
            var dummyItem = MailUtils.CloneMailItemToDummy(Addin, msgPath);
            if (dummyItem == null)
                return;

            try
            {
                // A false result means no new inspector took the dummy, so it is deleted here. On
                // success the new inspector's Closed handler deletes it instead.
                if (!TaxonomyReopen(dummyItem, targetId))
                    MailUtils.SafeDelete(dummyItem);
            }
            catch (Exception ex)
            {
                // The overload below traps its own errors, so this mainly catches a failing first
                // SafeDelete and tries the deletion once more.
                Log.Warn("Failed deleting dummy item on the first try", ex);
                
                MailUtils.SafeDelete(dummyItem);
            }
            finally
            {
                // Releases this method's reference in every case; OpenTaxonomyInterecptor adds its
                // own reference for the Closed handler to release.
                dummyItem.RefRelease();
            }
        }
        
        public bool TaxonomyReopen(IRDOMail dummyItem, string targetId)
        {
            try
            {
                var closeArgs = new CloseArgs (true, false, TaxonomyContextType.TaxonomyContextNoFolder);
                // Runs the normal close checks against this window. A Cancel of true means they
                // objected, and a separate inspector is needed.
                OnClosing(closeArgs);
                // Marks the taxonomy invalidated whatever the result, so this interceptor's later
                // OnClosing calls skip every check.
                InvalidateTaxonomy();

                Log.DebugFormat("Cancel: {0}", closeArgs.Cancel);
                if (!closeArgs.Cancel)
                {
                    Log.Debug("User may have decided not to updatge required properties");
                    return false;
                }

                Log.Debug("Need to open new inspector for Taxonomy");
                return OpenTaxonomyInterecptor(dummyItem, targetId);
            }
            catch (Exception ex)
            {
                // Any failure is reported as false, which makes the string overload delete the
                // dummy.
                Log.Error("Taxonomy reopen failed", ex);
                return false;
            }
        }

        private Inspector FindInspector(string entryId)
        {
            // Scans the open inspectors for the one whose item has the given entry id. A match is
            // returned with an extra reference that the caller must release; null is returned when
            // nothing matches.
            using (var inspectors = Addin.Application.Inspectors.RefDisposer())
            foreach (Inspector inspector in inspectors.Item.SafeEnum())
            {
                // An inspector whose item cannot be read is skipped, so the scan continues.
                try
                {
                    using (var item = Conversion.OutlookItem.Create(inspector.CurrentItem.RefSave(inspectors), Addin))
                    {
                        if (item != null && item.EntryId == entryId)
                            return inspector.RefAdd();
                    }
                }
                catch
                {
                }
            }

            return null;
        }

        private bool OpenTaxonomyInterecptor(IRDOMail dummyItem, string msgId)
        {
            // Tags the dummy with the target id before it is displayed. It is then shown without
            // blocking, so its inspector can be found by entry id.
            MailUtils.MarkAttachedTaxonomy(dummyItem.EntryID, msgId);
            dummyItem.Display(false);

            var inspector = FindInspector(dummyItem.EntryID);
            // Releases the found inspector reference on every exit path.
            RefDisposer refDisposer = new RefDisposer(inspector);
            try
            {
                if (inspector == null)
                    return false;

                var interceptor = Addin.GetInterceptor(inspector);
                if (interceptor == null)
                    return false;

                // The new interceptor shares this window's session and is flagged temporary and
                // dummy, so its Close discards the window.
                interceptor.IsTemporary = true;
                interceptor.CurrentSession = this.CurrentSession;

                // Adds the reference that the Closed handler later releases, independent of the
                // caller's own reference.
                dummyItem.RefAdd();
                interceptor.IsDummy = true;
                
                // Queued through BeginInvoke rather than run immediately.
                Addin.BeginInvoke((MethodInvoker) delegate { interceptor.SetSidebarMode(SidebarMode.Normal); });

                // When the temporary inspector closes, the dummy is deleted and the added
                // reference is released; failures are only logged.
                interceptor.Closed += delegate
                                          {
                                              try
                                              {
                                                  MailUtils.SafeDelete(dummyItem);
                                                  dummyItem.RefRelease();
                                                  
                                              }
                                              catch (Exception ex)
                                              {
                                                  Log.Warn("Inspector closed: Failed to delete dummyItem", ex);
                                              }
                                          };

                return true;
            }
            finally
            {
                refDisposer.Dispose();
            }
        }

        private void InvalidateTaxonomy()
        {
            _taxonomyInvalidated = true;
        }

        public override void OnClosing(CloseArgs closeArgs)
        {
            try
            {
                // Inline responses return at once, leaving closeArgs as given.
                if (InlineExplorer != null)
                {
                    return;
                }

                // After TaxonomyReopen, no check runs here again.
                if (_taxonomyInvalidated)
                {
                    return;
                }

                Log.Debug("OnClosing");

                // The base checks are skipped only when Item_Close already ran and refused, so
                // that refusal is not evaluated a second time.
                if (!_mailCloseCalled || !_mailCloseCanceled)
                {
                    base.OnClosing(closeArgs);
                }

                // A cancelled close puts the sidebar back into Normal mode.
                if (closeArgs.Cancel)
                {
                    Log.Debug("Cancelled closing");
                    SetSidebarMode(SidebarMode.Normal);
                }

                var inReplaceAttachments = CurrentSession != null && CurrentSession.InReplaceAttachments;
                Log.DebugFormat("Parameters: Check uploading: {0}, Cancel: {1}, In replace attachments: {2}",
                    closeArgs.CheckUploading, closeArgs.Cancel, inReplaceAttachments);

                // Even when nothing else objected, a close that asks for upload checks is refused
                // with a warning while the session is still replacing attachments.
                if (closeArgs.CheckUploading && !closeArgs.Cancel && inReplaceAttachments)
                {
                    string message = string.Format(DisplayStrings.WaitForUploadFinish, Addin.ConfigurationProvider.BrandingConfiguration.ProductName);
                    DialogUtils.ShowWarning(TopLevelWindow, Addin.ConfigurationProvider.BrandingConfiguration.FullProductName, message);
                    closeArgs.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the close continues with whatever Cancel
                // held when the error occurred.
                Log.Error("InspectorInterceptor:OnClosing Failed", ex);
            }
        }

        public void ResetClose()
        {
            // Logs only when a flag was actually set.
            if (_mailCloseCalled || _mailCloseCanceled)
                Log.Debug("Reset close");

            _mailCloseCanceled = false;
            _mailCloseCalled = false;
        }

        public void Reuse()
        {
            UnhookItemEvents();
            SendToMode = false;
            HookItemEvents();
        }

        #region disposing overrides

        protected override void DisposeManaged()
        {
            Log.DebugFormat("DisposeManaged of Inspector: {0:X}, Window:{1:X}", GetHashCode(), TopLevelWindow.ToInt32());

            // Null when disposal comes before JustAfterCreation.
            if (_resetCloseHelper != null)
                _resetCloseHelper.Dispose();

            // A failure to detach the inspector close handler is only logged, so the rest of the
            // disposal still runs.
            try
            {
                if (_inspectorCloseHandler != null)
                    ((InspectorEvents_Event)Intercepted).Close -= _inspectorCloseHandler;
            }
            catch (Exception ex)
            {
                Log.Error("Failed removing the close handler from the intercepted window", ex);
            }


            if (_item != null)
            {
                UnhookItemEvents();
            }

            // In send-to mode the interceptor also closes its top-level window itself.
            if (SendToMode)
                Win32Utils.CloseWindow(TopLevelWindow);


            if (OutlookItem != null)
                OutlookItem.Dispose();

            // base.Sidebar is used so that an inline response never disposes its hosting
            // explorer's sidebar, which the Sidebar property would return.
            if (base.Sidebar != null)
                base.Sidebar.Dispose();

            base.DisposeManaged();

            GC.Collect();
            Log.Debug("Disposed");
        }

        #endregion

        protected override void OnClosed(EventArgs e)
        {
            Log.DebugFormat("On Closed - {0}", _mailCloseCalled);

            // When Item_Close never ran, CanClose is asked here, so the cancel decision exists
            // either way.
            if (!_mailCloseCalled)
            {
                Log.DebugFormat("Item Close NOT called. {0:X}", TopLevelWindow.ToInt32());

                //Was not called through the item close .. Check Close event
                _mailCloseCanceled = !CanClose();
            }

            // A refused close hides the window and shows the MessageMoved warning.
            if (_mailCloseCanceled)
            {
                GC.Collect(); //To ungarbage locked dummy items.

                Log.DebugFormat("Item Close canceled. {0:X}", TopLevelWindow.ToInt32());

                Win32.ShowWindow(TopLevelWindow, Win32.ShowWindowStyle.SW_HIDE);

                DialogUtils.ShowWarning(TopLevelWindow,
                                        Addin.ConfigurationProvider.BrandingConfiguration.FullProductName,
                                        Daltedor.Harmony.AddIn.Properties.DisplayStrings.MessageMoved);
            }
            // While the session is replacing attachments, the base closed handling is skipped.
            if (CurrentSession == null || !CurrentSession.InReplaceAttachments)
            base.OnClosed(e);
        }

        protected override void OnSidebarCreated(IWidgetHost host)
        {
            base.OnSidebarCreated(host);

            // New items get no selection notification, whether the trigger is sidebar creation,
            // enabling selection events or gaining focus.
            if (!OutlookItem.IsNew)
                NotifySelectionChanged();
        }

        public override void EnableSelectionEvents()
        {
            base.EnableSelectionEvents();

            if (!OutlookItem.IsNew)
                NotifySelectionChanged();
        }

        protected override void ProcessGetFocus()
        {
            // Focus messages arriving after disposal or before the item exists are ignored.
            if (IsDisposed || OutlookItem == null)
                return;

            base.ProcessGetFocus();

            if (!OutlookItem.IsNew)
                NotifySelectionChanged();
        }


        public override IWidget GetWidget(IModule module)
        {
            return InlineExplorer != null ? InlineExplorer.GetWidget(module) : base.GetWidget(module);
        }

        #region Event handlers

        bool ItemWillNotClose()
        {
            // True for an unsaved mail item, which has no entry id, and for any meeting item.
            // Item_BeforeForward never cancels for these.
            return ((_item is MailItem && ((MailItem)_item).EntryID == null) || _item is MeetingItem);
        }

        void Item_AttachmentAdd(Attachment attachment)
        {
            Log.DebugFormat("Attachment add");
            // Attachments added with no session, or while the session is replacing attachments,
            // leave the settings alone; OLE attachments are ignored too.
            if (CurrentSession == null || CurrentSession.InReplaceAttachments)
                return;

            // Releases the attachment's COM reference on leaving the block, including on the early
            // return.
            using (new RefDisposer(attachment))
            {
                if (attachment.Type == OlAttachmentType.olOLE)
                    return;

                CurrentSession.RestoreSettings(false);
                Addin.Invalidate();
            }
            
        }

        void Item_AttachmentRemove(Attachment attachment)
        {
            Log.DebugFormat("Attachment remove");

            // The attachment reference is released straight away; only an invalidation follows.
            attachment.RefRelease();
            Addin.Invalidate();
        }

        private void Item_BeforeDelete(object item, ref bool cancel)
        {
            Log.Debug("Before delete");
            // The deleted item's reference is released before the check, and the delete is blocked
            // when CanClose refuses.
            item.RefRelease();

            cancel = !CanClose();
        }

        private void Item_BeforeForward(object forward, ref bool cancel)
        {
            Log.Debug("Before forward");
            // Stores this window's item in the shared manager so SetParentItem can link it as the
            // parent of the new forward, then releases the forward object.
            _manager.ParentObject = OutlookItem.NativeItem;
            forward.RefRelease();

            if (ItemWillNotClose())
                return;

            cancel = ShouldCancelReplyOrForward();
        }

        private void Item_BeforeReply(object response, ref bool cancel)
        {
            Log.Debug("Before Reply");
            // Same as forward, except that replies are checked even for unsaved or meeting items.
            _manager.ParentObject = OutlookItem.NativeItem;
            response.RefRelease();

            cancel = ShouldCancelReplyOrForward();
        }

        private void Item_BeforeSend(ref bool cancel)
        {
            Log.Debug("Before send");
            // Sending is blocked whenever CanClose refuses.
            cancel = !CanClose();
        }

        private void Item_Close(ref bool cancel)
        {
            try
            {
                Log.DebugFormat("Item close {0:X}", TopLevelWindow.ToInt32());

                // If CanClose throws, neither cancel nor the flags change.
                cancel = !CanClose();

                _mailCloseCalled = true;
                _mailCloseCanceled = cancel;
            }
            catch (Exception ex)
            {
                Log.Error("Failed processing close event", ex);
            }
            
        }

        #endregion

        private bool ShouldCancelReplyOrForward()
        {
            // Reads the CloseOrig value from Outlook's preferences key for the add-in's Office
            // major version. A reply or forward is cancelled only when that value exists, equals 1
            // and CanClose refuses.
            var key = string.Format(@"Software\Microsoft\Office\{0}\Outlook\Preferences", Addin.MajorVersion);
            var value = Win32Utils.ReadRegistryKey(key, "CloseOrig");

            return value != null && (int)value == 1 && !CanClose();
        }

        /// <summary>
        /// One logger per class, named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
