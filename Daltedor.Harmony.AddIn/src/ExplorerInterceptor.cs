/*
 * Wraps one Outlook Explorer window for the add-in. It hooks the window's messages so that closing
 * can be vetoed, and creates add-in items from the current selection while skipping the Outbox
 * folder. It keeps the sidebar in step with its toolbar and menu buttons. It also finds the Word
 * application behind the selected item for inline-response editing. JustAfterCreation sets up the
 * window hook and the Word application after the base class is ready. Selection changes pass the
 * selected item to the inspectors manager and then notify listeners.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Daltedor.Native;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using log4net;
using MIWF = Daltedor.Harmony.AddIn.Properties.Resources;

using Exception = System.Exception;
using _Application = Microsoft.Office.Interop.Outlook._Application;
using Selection = Microsoft.Office.Interop.Outlook.Selection;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Daltedor.Harmony.OutlookSidebar;
using Folder = Microsoft.Office.Interop.Outlook.Folder;
using Daltedor.Harmony.AddIn.Conversion;

namespace Daltedor.Harmony.AddIn
{
    internal partial class ExplorerInterceptor : InterceptorBase<Explorer>
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private static Image harmonyIcon;
        private static Image harmonyMaskIcon;
        private NativeWindowClosingHelper _closingHelper;


        private readonly String _outboxId;
        private readonly ExplorerInterceptorManager _manager;

        private CommandBarButton _btnShowObvaro;

        /// <summary>
        /// Attaches to the explorer's top-level window so that shutdown and close messages reach
        /// the interceptor before default handling.
        /// </summary>
        private class NativeWindowClosingHelper : DisposableNativeWindow
        {
            private readonly ExplorerInterceptor _interceptor;
            public NativeWindowClosingHelper(ExplorerInterceptor interceptor) : base(interceptor.TopLevelWindow) 
            {
                _interceptor = interceptor;
            }

            protected override void WndProc(ref Message m)
            {
                // Before this message is handled, the selection is cancelled and an
                // ExplorerShutdown event is raised. If any handler sets Cancel, the message is
                // swallowed and never reaches base.WndProc.
                if (m.Msg == 0x447)
                {
                    _interceptor.cancelSelection();
                    ExplorerShutdown explorerShutdown = new ExplorerShutdown();
                    _interceptor.FireEvent(explorerShutdown);
                    if (explorerShutdown.Cancel) return;
                }
                if (m.Msg == Win32.WM_CLOSE)
                {
                    try
                    {
                        _interceptor.cancelSelection();
                        // Returning here drops WM_CLOSE, so the window stays open whenever
                        // CanClose refuses.
                        if (!_interceptor.CanClose())
                        {
                            return;
                        }
                    } catch (Exception e)
                    {
                        // An exception is logged and the close then goes ahead through
                        // base.WndProc.
                        Log.Error(String.Empty, e);
                    }
                }
                base.WndProc(ref m);
            }
        }

        protected override void JustAfterCreation()
        {
            // The base setup runs first; the closing helper needs TopLevelWindow, and InitWordApp
            // needs the selection.
            base.JustAfterCreation();
            _closingHelper = new NativeWindowClosingHelper(this);
            InitWordApp();
        }

        private Microsoft.Office.Interop.Outlook.ExplorerEvents_CloseEventHandler _explorerCloseHandler;

        public override Object InlineResponseItem
        {
            get
            {
                // Read late-bound by reflection, so any failure, such as the member not existing,
                // returns null instead of throwing.
                Type t = Intercepted.GetType();
                try
                {
                    return t.InvokeMember("ActiveInlineResponse", BindingFlags.GetProperty, null, Intercepted, null);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        private Microsoft.Office.Interop.Word.Application _wordApp = null;

        public Document ActiveInlineResponseWordEditor
        {
            get
            {
                // If no Word application was found at creation, it is looked up again on each
                // access until one is found. Null is returned while none exists.
                if (_wordApp == null)
                    InitWordApp();

                if (_wordApp == null)
                    return null;

                return _wordApp.ActiveDocument;
            }
        }

        private void InitWordApp()
        {
            using (IOutlookItem item = CreateFromSelection())
            {
                // Only the Application of the selected item's Word editor is cached; the item
                // itself is disposed when the using block ends.
                if (item != null && item.WordEditor != null) _wordApp = ((Document)item.WordEditor).Application;
            }
        }

        public override bool IsInline { get { 
            return true;
        } }
        
        public override bool IsInlineEditMode {
            // True only when InlineResponseItem is non-null; the check goes through
            // RefCallAndRelease.
            get { return InlineResponseItem.RefCallAndRelease(o => o != null);; }
        }

        public override void RestoreState(bool fullyOpen)
        {
            var s = com.daltedor.configurations.SidebarStateBehavior.FromSettings();
            // An available Harmony service or the Default behavior uses the base restore.
            // Minimized collapses the sidebar. Any other behavior initialises the sidebar and sets
            // it to Normal from a background thread once Harmony is available.
            if (Harmony.IsAvailable(true) || s == com.daltedor.configurations.SidebarStateBehavior.Default)
            {
                base.RestoreState(fullyOpen);
            }
            else if (s == com.daltedor.configurations.SidebarStateBehavior.Minimized)
            {
                SetSidebarMode(SidebarMode.Collapsed);
            }
            else
            {
                InitSidebar();
                com.daltedor.utils.Localize.CreateThread(HideSidebar).Start();
            }
        }

        private void Application_ItemContextMenuDisplay(Microsoft.Office.Core.CommandBar CommandBar, Selection Selection)
        {
            using (var item = CreateFromSelection(Selection))
            {
                // The right-clicked item becomes the inspectors manager's parent object, the same
                // as on a selection change.
                if (item != null) _manager.InspectorsManager.ParentObject = item.NativeItem;
            }
        }

        public override void Activate()
        {
            Intercepted.Activate();
        }

        CommandBarButton _mnuItmPreferences;
        CommandBarButton _mnuItmShowObvaro;

        public override void EnableSelectionEvents()
        {
            base.EnableSelectionEvents();
            // Listeners get the current selection at once, instead of waiting for the next
            // selection change.
            NotifySelectionChanged();
        }

        public override void Close()
        {
            Intercepted.Close();
        }

        public override IOutlookItem CreateFromSelection()
        {
            return CreateFromSelection(null);
        }

        public override IOutlookItem CreateFromSelection(Selection selection)
        {
            // Null means no item: when the current folder is the Outbox, when nothing is selected,
            // or when any call throws (the error is logged).
            try
            {
                using (var activeFolderDisposer = Intercepted.CurrentFolder.RefDisposer())
                {
                    if (activeFolderDisposer.Item != null && activeFolderDisposer.Item.EntryID == _outboxId)
                        return null;

                    selection = selection ?? Intercepted.Selection.RefSave(activeFolderDisposer);
                    Log.DebugFormat("ExplorerInterceptor.CreateFromSelection: selection {0}", selection);
                    // Outlook collections start at 1, so only the first of, say, three selected
                    // mails is wrapped.
                    return selection != null && selection.Count > 0 ? Conversion.OutlookItem.Create(selection[1].RefSave(activeFolderDisposer), Addin) : null;
                }
            }
            catch (Exception e)
            {
                Log.Error("Failed creating outlook item from selection", e);
                return null;
            }
        }

        public void ShutdownExplorer()
        {
            Win32Utils.Shutdown(TopLevelWindow);
        }

        protected override void OnSidebarModeChanged(SidebarModeChanged e)
        {
            // The button looks pressed only in Normal mode; Collapsed and Closed both release it.
            MsoButtonState state = e.NewMode == SidebarMode.Normal ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp;            
            if (_btnShowObvaro != null) _btnShowObvaro.State = state;
            if (_mnuItmShowObvaro != null) _mnuItmShowObvaro.State = state;

            // The sidebar state is saved when it leaves Normal, before the base class handles the
            // change.
            if (e.OldMode == SidebarMode.Normal)
                Sidebar.SaveState();

            base.OnSidebarModeChanged(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            Log.Info("Handling explorer close.");
            base.OnClosed(e);
            // The second collect-and-wait pass reclaims objects freed by finalizers that ran in
            // the first.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #region Menu

        private void DestroyMenu()
        {
            if (_mnuItmPreferences != null)
            {
                _mnuItmPreferences.Delete(true);
                _mnuItmPreferences = null;
            }

            if (_mnuItmShowObvaro != null)
            {
                _mnuItmShowObvaro.Delete(true);
                _mnuItmShowObvaro = null;
            }

            // This is treated as an error when the user's removed the button manually
            try
            {
                // If Delete throws, _btnShowObvaro keeps its reference.
                if (_btnShowObvaro != null)
                {
                    _btnShowObvaro.Delete(true);
                    _btnShowObvaro = null;
                }
            }
            catch (Exception e)
            {
                Log.Debug("Failed deleting the Show Obvaro button. User probably deleted it manually", e);
            }
        }

        private void OpenPreferences(CommandBarButton ctrl, ref bool cancelDefault)
        {
            Addin.OpenPreferences();
        }

        private void OpenSidebar(CommandBarButton ctrl, ref bool cancelDefault)
        {
            // Toggles between Normal and Closed; cancelDefault is set when SetSidebarMode returns
            // false.
            cancelDefault = !Sidebar.SetSidebarMode(Sidebar.SidebarMode == SidebarMode.Normal ? SidebarMode.Closed : SidebarMode.Normal);
        }



        #endregion

        private void intercepted_SelectionChange()
        {
            // Invalidated before the folder and enablement checks, so it runs on every selection
            // change.
            Addin.Invalidate();

            using (var activeFolderDisposer = Intercepted.CurrentFolder.RefDisposer())
            {
                if (activeFolderDisposer.Item == null || activeFolderDisposer.Item.EntryID == _outboxId)
                    return;
            }

            // While selection events are disabled, the parent object is not updated and listeners
            // are not notified.
            if (!IsEnabledSelectionEvents())
                return;
            using (var item = CreateFromSelection())
            {
                if (item != null) _manager.InspectorsManager.ParentObject = item.NativeItem;
            }
            NotifySelectionChanged();
        }


        private void HideSidebar()
        {
            while (!Harmony.IsAvailable(true)) System.Threading.Thread.Sleep(100);
            // Polls every 100 ms on a background thread, then switches to Normal through
            // Addin.Invoke, which the sidebar call needs to happen on the UI thread.
            Addin.Invoke(new MethodInvoker(() => Sidebar.SetSidebarMode(SidebarMode.Normal)));
        }

    }
}
