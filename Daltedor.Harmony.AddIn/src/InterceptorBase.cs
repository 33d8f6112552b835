/*
 * Wraps an intercepted Outlook object of type T, holding a COM reference to it, finding its
 * top-level window handle and giving it a sidebar whose mode changes are routed back through this
 * class. Most events go through an EventsDispatcher with AddHandler/FireEvent, while Activated and
 * Closed are plain synchronized events. Construction ends in JustAfterCreation, which runs at once
 * when the handle is known and is otherwise posted through the add-in's BeginInvoke; it attaches
 * the sidebar and hooks the window for activation messages. Selection notifications are debounced
 * with a sequence counter that disposal also bumps, so pending callbacks do nothing after the COM
 * reference is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using com.daltedor.configurations;
using com.daltedor.utils;
using log4net;
using Daltedor.Harmony.AddIn.Conversion;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Native;
using Daltedor.Utils;
using Exception = System.Exception;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    /// Abstract GenericInterceptor implementation.
    /// </summary>
    public abstract class InterceptorBase<T> : DisposableBase, IInterceptor<T>, IOutlookWindow, IWidgetHost, IMainWindowAccess, IEventsProvider where T : class
    {
        /// <summary>
        /// Handed to SetCloseEvent; subclasses call it when the intercepted object closes, which
        /// raises Closed through Intercepted_Closed.
        /// </summary>
        protected delegate void CloseHandler();
        
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created only in JustAfterCreation, so it can still be null when DisposeManaged runs,
        /// which checks for that.
        /// </summary>
        private InpterceptorActivationHelper _activationHelper;
        private readonly BcHelper _bcHelper;
        /// <summary>
        /// Bumped by each NotifySelectionChanged call, by cancelSelection and by DisposeManaged; a
        /// queued selection callback acts only if the value still equals the one it captured.
        /// </summary>
        private volatile int _currentSelectionSequence;
        /// <summary>
        /// Lazily filled by CurrentSession and dropped once the session reports its services
        /// unavailable.
        /// </summary>
        private IAttachmentsProcessingSession _currentSession;

        /// <summary>
        /// Non-null exactly while DisableWindow has disabled the Outlook window; WindowDisabled
        /// reads this.
        /// </summary>
        private OutlookWindowDisabler _windowDisabler;
        /// <summary>
        /// False until EnableSelectionEvents is called; before that NotifySelectionChanged returns
        /// at once.
        /// </summary>
        private bool _enableSelectionEvents;
        private readonly ISidebar _sidebar;
        private readonly OnlineHelp _onlineHelp;
        private ILinkValidatorManager _linkValidator;


        /// <summary>
        /// Any failure to read the window handle is swallowed, leaving TopLevelWindow at
        /// IntPtr.Zero, which makes the constructor defer JustAfterCreation instead of running it
        /// inline.
        /// </summary>
        protected InterceptorBase(HarmonyAddIn addin, T intercepted)
        {
            Addin = addin;
            Events = new EventsDispatcher();
            // The reference added here is balanced by RefRelease in DisposeManaged.
            Intercepted = ComUtils.RefAdd(intercepted);
            // Decides whether NotifySelectionChanged casts Intercepted to Explorer to count the
            // selected items.
            IsExplorer = intercepted is Explorer;


            IsReplyOrForward = false;
            try
            {
                TopLevelWindow = ComUtils.GetHwnd(Intercepted);
            }
            catch
            {
            }

            Log.Debug("Explorer interceptor ctor: hwnd: " + TopLevelWindow);

            _sidebar = Addin.SidebarFactory.CreateSidebar(this);
            // Registered on this interceptor's own dispatcher so that leaving Normal mode can be
            // vetoed in OnSidebarModeChanging.
            this.AddHandler<SidebarModeChanging>((sender, e) => OnSidebarModeChanging(e));
            _sidebar.AddHandler<SidebarModeChanged>((s, e) => OnSidebarModeChanged(e));

            if (addin.SupportOnlineHelp)
                _onlineHelp = new OnlineHelp(this);

            // Runs the subclass override from the base constructor, so the override sees subclass
            // fields before the subclass constructor body has set them.
            SetCloseEvent(Intercepted_Closed);
            _bcHelper = new BcHelper(this);
            // With a known handle the sidebar is attached now; otherwise the add-in runs it later,
            // when the window may exist.
            if (TopLevelWindow != IntPtr.Zero)
                JustAfterCreation();
            else
                Addin.BeginInvoke(new MethodInvoker(JustAfterCreation));
        }
        /// <summary>
        /// Retries the handle lookup when it is still zero, then attaches the sidebar; errors are
        /// only logged, and the activation helper is created afterwards whatever the outcome, using
        /// whatever TopLevelWindow holds then.
        /// </summary>
        protected virtual void JustAfterCreation()
        {
            try
            {
                if (TopLevelWindow == IntPtr.Zero)
                    TopLevelWindow = ComUtils.GetHwnd(Intercepted);
                _sidebar.Attach();
            }
            catch (Exception e)
            {
                Log.Error("Failed to assign top-level window", e);
            }
            _activationHelper = new InpterceptorActivationHelper(this);
        }

        protected HarmonyAddIn Addin { get; private set; }
        public EventsDispatcher Events { get; private set; }

        public bool IsO2K13 { get { return Addin.IsO2K13; } }

        #region Inline Real / Dummy
        public virtual bool IsInline { get { return false; } set { } }
        public bool IsDummy { get; set; } //dummy inline work-around
        public virtual bool IsInlineEditMode { get { return false; } }
        public virtual object InlineResponseItem { get { return null; } }
        #endregion

        #region SkipIcons (true: Classic, false: Ribbon)
        /// <summary>
        /// Returns true in every case; nothing here switches it.
        /// </summary>
        public bool SkipIcons
        {
            get
            {
                return true; 
            }   
        }
        #endregion

        public bool IsReplyOrForward { get; protected set; }

        public virtual ISidebar Sidebar { get { return _sidebar; } }
       
        
        /// <summary>
        /// Set only by InitSidebar and never reset, so SidebarCreated fires at most once per
        /// interceptor.
        /// </summary>
        public bool SidebarInitialized { get; private set; }

        public SidebarMode SidebarMode { get { return Sidebar.SidebarMode; } }
        public bool SetSidebarMode(SidebarMode mode)
        {
            return Sidebar.SetSidebarMode(mode);
        }


        public virtual void RestoreState(bool fullyOpen)
        {
            Sidebar.RestoreState(fullyOpen);
        }

        /// <summary>
        /// Creates a session on first use, or after the previous one was dropped. If the cached or
        /// just-created session reports ServicesAreAvailabe false, the cache is cleared and null
        /// returned, so the next access tries a new session. Example: first call creates S and
        /// fires PreAttachmentsProcessing; later S turns unavailable, null is returned, and the
        /// following call creates and announces S2.
        /// </summary>
        public IAttachmentsProcessingSession CurrentSession
        {
            get
            {
                if (_currentSession == null)
                {
                    _currentSession = CreateAttachmentsProcessingSession();
                }
                if (_currentSession != null && !_currentSession.ServicesAreAvailabe)
                {
                    _currentSession = null;
                }
                return _currentSession;
            }
            protected set { _currentSession = value; }
        }

        /// <summary>
        /// Created once on first access; LinkValidation fires at that moment only, never on later
        /// reads.
        /// </summary>
        public ILinkValidatorManager LinkValidator
        {
            get
            {
                if (_linkValidator == null)
                {
                    _linkValidator = new LinkValidatorManager();
                    OnLinkValidationSessionCreated(_linkValidator);
                }
                return _linkValidator;
            }
        }
        
        public IHarmony Harmony
        {
            get { return Addin; }
        }
        /// <summary>
        /// Defaults to the intercepted window; subclasses may point it elsewhere.
        /// </summary>
        public virtual IntPtr MainWindow { get { return TopLevelWindow; } }

        #region Intercepted
        public T Intercepted { get; private set; }
        public bool IsExplorer { get; private set; }
        public IOutlookItem OutlookItem { get; protected set; }
        #endregion

        #region TopLevelWindow
        public IntPtr TopLevelWindow
        {
            get; private set;
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised by InpterceptorActivationHelper when the top-level window receives an activating
        /// message.
        /// </summary>
        protected virtual void OnActivated()
        {
            if (Activated != null)
            {
                Activated(this, EventArgs.Empty);
            }
        }

        protected virtual void OnAttachmentProcessingSessionCreated(IAttachmentsProcessingSession session)
        {
            this.FireEvent(new SessionCreatedArgs(session));
        }
        protected virtual void OnLinkValidationSessionCreated(ILinkValidatorManager manager)
        {
            this.FireEvent(new LinkValidationArgs(manager));
        }

        protected virtual void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        protected virtual void OnSidebarCreated(IWidgetHost host)
        {
            this.FireEvent(new SidebarCreatedArgs(host));
        }

        /// <summary>
        /// Invalidates the add-in on every mode change; entering Normal also runs InitSidebar,
        /// which announces the sidebar only the first time.
        /// </summary>
        protected virtual void OnSidebarModeChanged(SidebarModeChanged e)
        {
            Addin.Invalidate();
            if (e.NewMode == SidebarMode.Normal)
            {
                InitSidebar();
            }
        }

        /// <summary>
        /// Acts only when leaving Normal mode and nothing has cancelled yet: the sidebar is asked
        /// through ShouldClose, and its Cancel flag is copied back so it can veto the change.
        /// </summary>
        protected virtual void OnSidebarModeChanging(SidebarModeChanging eventArgs)
        {
            if (eventArgs.OldMode == SidebarMode.Normal && !eventArgs.Cancel)
            {
                CloseArgs args = new CloseArgs();
                Sidebar.ShouldClose(args);
                eventArgs.Cancel = args.Cancel;
            }
        }

        /// <summary>
        /// Synchronized makes the generated add and remove accessors lock, so subscriptions from
        /// several threads do not lose handlers.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Activated;

        [method: MethodImpl(MethodImplOptions.Synchronized)]
        public event EventHandler Closed;

        /// <summary>
        /// Stored in the EventsDispatcher rather than in a field, and raised by FireEvent with a
        /// SessionCreatedArgs.
        /// </summary>
        public event EventHandler<SessionCreatedArgs> PreAttachmentsProcessing
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        public event EventHandler<SidebarCreatedArgs> SidebarCreated
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        public event EventHandler<LinkClickedArgs> LinkClicked
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        public event EventHandler<LinkValidationArgs> LinkValidation
        {
            add { this.AddHandler(value); }
            remove { this.RemoveHandler(value); }
        }

        #endregion

        #region Implementation of IOutlookWindow

        public IOutlookWindow OutlookWindow { get { return this; } }

        /// <summary>
        /// Hands out the intercepted COM object itself, the same reference DisposeManaged later
        /// releases.
        /// </summary>
        object IOutlookWindow.OutlookObj { get { return Intercepted; } }
        #endregion

        #region Implementation of IWidgetHost

        public void AddBanner(IBanner banner)
        {
            Sidebar.AddBanner(banner);
        }

        public void AddWidget(IWidget widget)
        {
            _sidebar.AddWidget(widget);
        }

        /// <summary>
        /// Wrapped with AsReadOnly so callers cannot change the sidebar's widget list.
        /// </summary>
        public IEnumerable<IWidget> Widgets { get { return Sidebar.Widgets.AsReadOnly(); } }

        public bool WindowDisabled { get { return _windowDisabler != null; } }

        /// <summary>
        /// Does nothing once the sidebar is disposed. The disabler is built only once and only with
        /// a known handle, excluding the sidebar's window so the sidebar stays usable; the toolbar
        /// is disabled even when no handle exists.
        /// </summary>
        public void DisableWindow()
        {
            if (Sidebar.IsDisposed) //already disposed
                return;
            
            if (_windowDisabler == null && TopLevelWindow != IntPtr.Zero)
            {
                _windowDisabler = new OutlookWindowDisabler(TopLevelWindow);
                _windowDisabler.Exclude(Sidebar.Handle);
            }
            if (_windowDisabler != null)
            {
                _windowDisabler.Disable();
            }
            Sidebar.EnableToolbar(false);
        }

        public void EnableWindow()
        {
            if (Sidebar.IsDisposed) //already disposed
                return; 
            
            // Without a disabler only the toolbar is re-enabled. Clearing the disabler
            // afterwards lets WindowDisabled report false.
            if (_windowDisabler == null)
            {
                Sidebar.EnableToolbar(true);
                return;
            }
            // Re-enabled before the field is cleared, since clearing is what makes WindowDisabled
            // return false.
            _windowDisabler.ReEnable();
            Sidebar.EnableToolbar(true);
            _windowDisabler = null;
        }

        public virtual void NavigateTo(string link, UsageInfo usageInfo)
        {
            this.FireEvent(new LinkClickedArgs(link, usageInfo));
        }

        public virtual IWidget GetWidget(IModule module)
        {
            return Sidebar.GetWidget(module);
        }

        /// <summary>
        /// The sidebar may set closeArgs.Cancel to keep the window open.
        /// </summary>
        public virtual void OnClosing(CloseArgs closeArgs)
        {
            Log.Debug("OnClosing");
            Sidebar.ShouldClose(closeArgs);
        }

        public virtual void OnActivated(EventArgs closeArgs)
        {
            Log.Debug("OnActivated");
        }
        public bool CanClose()
        {
            return CanClose(new CloseArgs());
        }

        /// <summary>
        /// Fires the args through the dispatcher; if any handler sets Cancel, the result is false.
        /// </summary>
        public bool CanClose(CloseArgs closeArgs)
        {
            this.FireEvent(closeArgs);
            return !closeArgs.Cancel;
        }

        /// <summary>
        /// Bumping the counter makes any queued NotifySelectionChanged callback see a mismatch and
        /// skip its work.
        /// </summary>
        protected void cancelSelection()
        {
            _currentSelectionSequence++;
        }

        #endregion

        public bool IsTemporary { get; set; }

        #region Implementation of IInterceptor
       

        /// <summary>
        /// Returns false for a null item, no available session or a temporary interceptor. Without
        /// includeMsg, an item whose visible uploadables are all Msg, or that has none, returns
        /// false without asking the session; for example, a single attached message with includeMsg
        /// false gives false. Errors are logged and give false, and the uploadables are released in
        /// every case.
        /// </summary>
        public bool HasSupportedAttachments(IOutlookItem item, bool includeMsg)
        {
            Log.DebugFormat("Checking if has supported attachments, Include Msg: {0}", includeMsg);

            if (item == null 
                || CurrentSession == null 
                || IsTemporary
            )
            {
                return false;
            }

            IUploadable[] uploadables = null;
            try
            {
                uploadables = item.GetUserVisibleUploadables();
                return includeMsg || uploadables.Any(u => u.Type != UploadableType.Msg)
                           ? CurrentSession.HasSupportedUploadables(uploadables)
                           : false;
            }
            catch (Exception e)
            {
                var ex = string.Format("Failed checking for supported attachments, Include Msg: {0}", includeMsg);
                Log.Error(ex, e);
            }
            finally
            {
                ComUtils.Release(uploadables);
            }
            return false;
        }
        #endregion

        public void SelectWidget(IModule module)
        {
            Sidebar.SelectWidget(Sidebar.GetWidget(module));
        }

        #region Implementation of DisposableBase

        /// <summary>
        /// Tells the session whether the current item wraps a MailItem, and announces it through
        /// PreAttachmentsProcessing before returning it; an unavailable service yields null, which
        /// CurrentSession treats as no session.
        /// </summary>
        internal IAttachmentsProcessingSession CreateAttachmentsProcessingSession()
        {
            try{
                AttachmentsProcessingSession session = new AttachmentsProcessingSession(this, Addin, (OutlookItem != null) && (OutlookItem.NativeItem is MailItem));
                OnAttachmentProcessingSessionCreated(session);
                return session;
            }
            catch (ProcessingSessionNotAvailableException)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Called from dispose inside <c>lock</c> statement.
        /// </summary>
        protected override void DisposeManaged()
        {
            Log.Debug("Explorer interceptor DisposeManaged: hwnd: " + TopLevelWindow);
            // Invalidates selection callbacks still queued on the add-in so they do nothing after
            // disposal.
            _currentSelectionSequence++;
            if (_activationHelper != null)
            {
                _activationHelper.Dispose();
            }
            if (_bcHelper != null)
            {
                _bcHelper.Dispose();
            }
            _currentSession = null;
            Events.Dispose();

            Log.Debug("Releasing intercepted");
            // Releases the reference added in the constructor; Intercepted is then null, so later
            // use of it fails.
            ComUtils.RefRelease(Intercepted);
            Intercepted = null;
            Log.Debug("Disposed");
        }

        #endregion

        /// <summary>
        /// The flag is set before the event fires, so if a handler throws, the error is logged and
        /// rethrown but the sidebar is still treated as initialized.
        /// </summary>
        public void InitSidebar()
        {
            if (!SidebarInitialized)
            {
                try
                {
                    SidebarInitialized = true;
                    OnSidebarCreated(this);
                }
                catch (Exception e)
                {
                    Log.Error("Init sidebar failed.", e);
                    throw;
                }
            }
        }


        /// <summary>
        /// Does nothing unless the add-in supports online help; on first use the help is set up
        /// with the branding product name, help URL and the culture of the UI language, then shown.
        /// </summary>
        public void ShowOnlineHelp()
        {
            if (_onlineHelp != null)
            {
                if (!_onlineHelp.Initialized)
                    _onlineHelp.Init(Addin.SidebarFactory.CTPFactory, ((BrandingConfiguration)Addin.ConfigurationProvider.BrandingConfiguration).ProductName, ((BrandingConfiguration)Addin.ConfigurationProvider.BrandingConfiguration).ProductURLHelp, CultureUtils.getCultureInfo(Daltedor.Utils.UIUtil.LanguageId));
                _onlineHelp.Visible = true;
            }
        }

        protected void Intercepted_Closed()
        {
            OnClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Debounces selection changes: each call captures a new sequence number and queues a
        /// callback with a delay argument of 400. Only a callback whose number still matches, on an
        /// undisposed interceptor with people integration turned on, fires SelectionArgs. Example:
        /// three quick calls give 1, 2 and 3; callbacks 1 and 2 see 3 and skip, and only 3 fires.
        /// </summary>
        protected void NotifySelectionChanged()
        {
            if (!_enableSelectionEvents)
            {
                return;
            }
            long sequence = _currentSelectionSequence = _currentSelectionSequence + 1;
            Addin.BeginInvoke(400, new MethodInvoker(delegate
            {
                try
                {
                    if (sequence == _currentSelectionSequence && !IsDisposed && SocialConfiguration.ShowPeopleIntegration.isTrue())
                    {
                        Addin.Invalidate();
                        Log.Debug("NotifySelectionChanged");
                        using (var selection = CreateFromSelection())
                        {
                            // A null selection yields an empty Person array; explorers report
                            // their selection count, any other interceptor reports 1, and the
                            // selection item is disposed after the event.
                            this.FireEvent(new SelectionArgs(selection == null ? new Person[0] : selection.GetPeople(true), selection, IsExplorer ? ((Explorer)Intercepted).Selection.Count : 1));
                        }
                        Log.Debug("NotifySelectionChanged done");
                    }
                }
                catch (Exception e)
                {
                    Log.Warn("Failed notifying on selection changed", e);
                }
            }));
        }

        public virtual void EnableSelectionEvents()
        {
            _enableSelectionEvents = true;
        }


        public bool IsEnabledSelectionEvents()
        {
            return _enableSelectionEvents;
        }

        public abstract void Activate();

        public abstract IOutlookItem CreateFromSelection();

        public abstract IOutlookItem CreateFromSelection(Selection selection);

        public abstract void Close();

        /// <summary>
        /// Implementations must arrange for closeDelegate to be called when the intercepted object
        /// closes.
        /// </summary>
        protected abstract void SetCloseEvent(CloseHandler closeDelegate);

        /// <summary>
        /// Called by BcHelper on left-button release or double-click; empty by default.
        /// </summary>
        protected virtual void ProcessGetFocus()
        {

        }

        #region Nested type: BcHelper

        /// <summary>
        /// Installs a mouse hook as soon as it is built and removes it on Dispose or finalization.
        /// </summary>
        private class BcHelper : IDisposable
        {
            private const int WM_LBUTTONUP = 0x0202;
            private const int WM_LBUTTONDBLCLK = 0x0203;

            private readonly InterceptorBase<T> _interceptor;
            private readonly WindowsHook _hook;

            public BcHelper(InterceptorBase<T> interceptor)
            {
                _hook = new WindowsHook(Win32.HookType.MouseHook, MouseProc);
                _interceptor = interceptor;
            }
            public void Dispose()
            {
                if (_hook != null) _hook.Dispose();
            }
            private void MouseProc(IntPtr hookId, int nCode, IntPtr wParam, IntPtr lParam)
            {
                // For a mouse hook wParam carries the message identifier; no window check is made
                // here, so any left-button release or double-click the hook sees calls
                // ProcessGetFocus.
                if (wParam == (IntPtr)WM_LBUTTONUP || wParam == (IntPtr)WM_LBUTTONDBLCLK)
                {
                    _interceptor.ProcessGetFocus();
                }
            }
            ~BcHelper()
            {
                Dispose();
            }
        }

        #endregion
      
        #region Nested type: InpterceptorActivationHelper

        /// <summary>
        /// Subclasses the top-level window captured when JustAfterCreation ran, to notice when
        /// Outlook activates it.
        /// </summary>
        private class InpterceptorActivationHelper : DisposableNativeWindow
        {
            private readonly InterceptorBase<T> _interceptor;

            public InpterceptorActivationHelper(InterceptorBase<T> interceptor)
                : base(interceptor.TopLevelWindow)
            {
                _interceptor = interceptor;
            }

            protected override void WndProc(ref Message m)
            {
                bool isActivated;
                // Every message, activating or not, still goes on to base.WndProc so the window's
                // normal handling continues.
                if (Win32Utils.IsActivatingMessage(m,out isActivated))
                    if (isActivated) _interceptor.OnActivated();
                base.WndProc(ref m);
            }
        }

        #endregion
    }
}
