/*
 * Connects the sidebar to its host application through native window messages. Commands are read
 * from the text of a hidden SWT Text widget: each change is parsed by Command.parse, checked
 * against VERSION in handleCommand and dispatched to the handler classes registered in the
 * constructor and in registerOpenCloseWindowsHandler. Replies and outgoing messages leave through
 * Win32APIWrapper.SendCopyDataMessage. The nested operations open and close embedded workbench
 * windows, resize the sidebar shell, and clone or retire sidebar models, sharing static state: the
 * handle-to-window map, the fallback host listener handle, the last removed model and an id
 * counter. startListening must run before commands can be read, and disposeInternal undoes what it
 * registered and created.
 */
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.win32;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using java.lang;
using java.lang.reflect;
using java.util;
using java.util.logging;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.events;
using org.eclipse.swt.@internal;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using System.Runtime.CompilerServices;

using Dialog = org.eclipse.jface.dialogs.Dialog;
using RECT = org.eclipse.swt.@internal.win32.RECT;

namespace com.daltedor.sharepoint.sidebar.messaging
{
    public class WindowsMessageListener : MessageListener
    {
        /// <summary>
        /// Handler for SETOUTLOOKLISTNER: stores the handle in the first parameter as the static
        /// fallback target that getListenerHandle uses when the configuration provider reports a
        /// zero handle.
        /// </summary>
        internal class SetOutlookWindowListner : DirectMessage.Void
        {
            private SetOutlookWindowListner()
            {
            }

            public override void vHandle(string[] msgParams)
            {
                _outlookListner = ExtLONG.parseLONG(msgParams[0]);
            }
        }

        internal class OpenNewWindow : UIMessageOperation
        {
            /// <summary>
            /// Runnable queued by OpenNewWindow that hands focus back to the window that was in the
            /// foreground before the new workbench window was opened.
            /// </summary>
            internal class ForegroundRestorer : Object, Runnable
            {
                internal WindowsMessageListener.OpenNewWindow _operation;
                private ExtLONG _foreground;

                internal ForegroundRestorer(WindowsMessageListener.OpenNewWindow operation, ExtLONG foreground)
                {
                    _operation = operation;
                    _foreground = foreground;
                }

                public virtual void run()
                {
                    OS.SetForegroundWindow(_foreground.value);
                }
            }

            public OpenNewWindow(SideBarViewPart sidebar, IMessage message)
                : base(sidebar, message, 4)
            {
            }

            /// <summary>
            /// Expects four parameters, in order: explorer flag, parent handle, owner handle and
            /// compose flag. The reply is "handle,listenerId"; for example, an editor listener
            /// handle 1234 with listener id "5678" gives "1234,5678". If the new window's active
            /// part is not a SideBarViewPart, the window is closed and the reply falls back to the
            /// defaults, "0,0".
            /// </summary>
            protected internal override void runInUI()
            {
                LONG editorListner = new ExtLONG(0L);
                string varme = "0";
                bool isExplorer = JTextUtil.isTrue(getParam(0));
                bool isCompose = JTextUtil.isTrue(getParam(3));
                LONG parent = ExtLONG.parseLONG(getParam(1));
                LONG owner = ExtLONG.parseLONG(getParam(2));
                SideBarViewPart.SidebarArguments sidebArg2 = new SideBarViewPart.SidebarArguments();
                sidebArg2.setArgument("Parent", parent);
                sidebArg2.setArgument("IsExplorer", Boolean.valueOf(isExplorer));
                sidebArg2.setArgument("IsCompose", Boolean.valueOf(isCompose));
                // The foreground window is captured before openWorkbenchWindow, so the restorer
                // queued right after opening can return focus to it once the UI loop runs.
                var foreground = new ExtLONG(OS.GetForegroundWindow());
                var window = PlatformUI.getWorkbench().openWorkbenchWindow(sidebArg2);
                JUIUtil.asyncExec(new ForegroundRestorer(this, foreground));
                IWorkbenchPart part = window.getActivePage().getActivePart();
                if (part is SideBarViewPart sbvp)
                {
                    editorListner = sbvp.setParentHandle(parent, owner);
                    varme = sbvp.getMessageListener().getListenerId();
                    // The window is keyed by the handle returned from setParentHandle, which is
                    // the handle CloseWindow later receives as its parameter.
                    WindowsMessageListener._openWindowsByHandle.put(editorListner, window);
                }
                else
                {
                    window.close();
                }
                JUIUtil.markEmbeddedWindow(editorListner);
                replySuccess(editorListner.value + "," + varme);
            }
        }

        internal class CloseWindow : UIMessageOperation
        {
            public CloseWindow(SideBarViewPart sidebar, IMessage message)
                : base(sidebar, message, 1)
            {
            }

            /// <summary>
            /// Looks up the window by the handle in the first parameter. An unknown handle returns
            /// without doing anything. A null or disposed dialogs shell also returns early, and in
            /// that case the map entry is kept. In every other path, including a failed cast or a
            /// close that throws, the entry is removed at the end.
            /// </summary>
            protected internal override void runInUI()
            {
                LONG winHandle = ExtLONG.parseLONG(getParam(0));
                IWorkbenchWindow window = (IWorkbenchWindow)WindowsMessageListener._openWindowsByHandle.get(winHandle);
                if (window == null)
                {
                    return;
                }
                SideBarViewPart sidebar;
                try
                {
                    sidebar = (SideBarViewPart)window.getActivePage().getActivePart();
                    if (JUIUtil.isDisposedOrNull(sidebar.getDialogsShell()))
                    {
                        return;
                    }

                    if (JUIUtil.notDisposed(window.getShell()))
                    {
                        window.close();
                    }
                    // The page composite is disposed separately after closing the window; any
                    // failure here is swallowed so the outer block still removes the map entry.
                    try
                    {
                        var windowPageComposite = WindowsMessageListener.getWindowPageComposite(window);
                        if (JUIUtil.notDisposed(windowPageComposite))
                        {
                            windowPageComposite.dispose();
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
                catch (System.Exception exception)
                {
                    WindowsMessageListener.Log.log(Level.SEVERE, "closeWindow failed", exception);
                }
                WindowsMessageListener._openWindowsByHandle.remove(winHandle);
            }
        }

        public class ResizeWindow : DirectMessage.UIAsync
        {
            public ResizeWindow()
            {
            }

            /// <summary>
            /// Sizes the sidebar shell to fill its native parent window, anchored at the parent's
            /// origin. Example: a parent rectangle with left 100, right 400, top 50 and bottom 250
            /// gives bounds (0, 0, 300, 200). Returns quietly if the sidebar or its shell is
            /// missing or disposed.
            /// </summary>
            protected internal override void aUIHandle(string[] msgParams)
            {
                if (JUIUtil.isDisposedOrNull(_sidebar))
                    return;
                Shell shell = _sidebar.getSite().getShell();
                if (JUIUtil.isDisposedOrNull(shell))
                    return;
                RECT ownerRect = new RECT();
                OS.GetWindowRect(OS.GetParent(shell.handle), ownerRect);
                shell.setBounds(0, 0, ownerRect.right - ownerRect.left, ownerRect.bottom - ownerRect.top);
                JUIUtil.redraw(shell, true);
            }
        }

        public class CreateNewModel : DirectMessage.Void
        {
            public CreateNewModel()
            {
            }

            /// <summary>
            /// Parameters are the source target handle and the new target handle. If no model is
            /// registered for the source, the model most recently removed through REMOVEMODEL is
            /// used instead. A clone is registered under the new handle only when a source model
            /// exists and the new handle is nonzero.
            /// </summary>
            public override void vHandle(string[] @params)
            {
                LONG target = ExtLONG.parseLONG(@params[0]);
                LONG newTarget = ExtLONG.parseLONG(@params[1]);
                SidebarModel sm = SidebarModel.getModel(target);
                if (sm == null)
                    sm = WindowsMessageListener.getLastRemovedModel();
                if (sm != null && newTarget.value != 0L)
                {
                    SidebarModel clone = (SidebarModel)sm.clone();
                    SidebarModel.setModelKey(newTarget, clone);
                }
            }
        }

        internal class RemoveModel : DirectMessage.Void
        {
            private RemoveModel()
            {
            }

            /// <summary>
            /// Removes the model at the integer position in the first parameter and keeps it as the
            /// last removed model. This disposes whatever was kept before, so only one removed
            /// model is held at a time.
            /// </summary>
            public override void vHandle(string[] msgParams)
            {
                int position = Integer.parseInt(msgParams[0]);
                SidebarModel removedModel = SidebarModel.removeModel(position);
                WindowsMessageListener.setLastRemovedModel(removedModel);
            }
        }

        internal class Shutdown : DirectMessage.Async
        {
            private Shutdown()
            {
            }

            /// <summary>
            /// Runs asynchronously through the base class, so the shutdown is not performed inside
            /// the message handling that delivered it.
            /// </summary>
            protected internal override void aHandle(string[] msgParams)
            {
                ProcessUtils.shutdown();
            }
        }

        /// <summary>
        /// A parsed incoming message. It carries the sender and target handles used to address
        /// replies, the protocol version, the sync or async mode, the command name and its
        /// parameters. Either reply method sends at most once, because both return early after
        /// _replied is set.
        /// </summary>
        internal class Command : Object, IMessage
        {
            private long _sender;
            private long _target;
            private int _version = 0;
            private string _commandName;
            private bool _isSync;
            /// <summary>
            /// Starts as an empty array, so a message that parse cannot read still yields a
            /// non-null parameter list.
            /// </summary>
            private string[] _params = new string[0];
            private volatile bool _replied = false;

            private Command()
            {
            }

            public override string toString()
            {
                string strParams = JTextUtil.join(" , ", _params).Replace('\uFFF0', ArrayPrintableSeparator);
                return JTextUtil.format("Command name={0} sender={1} target={2} params={3}", _commandName, Long.valueOf(_sender), Long.valueOf(_target), strParams);
            }

            public virtual int getVersion()
            {
                return _version;
            }

            /// <summary>
            /// An empty or null message becomes SideBarMessages.InternalError. The text is prefixed
            /// with "***FAILED***" and sent from the target handle back to the sender.
            /// </summary>
            public virtual void replyError(string message)
            {
                if (_replied)
                    return;
                if (JTextUtil.IsNullOrEmpty(message))
                    message = SideBarMessages.InternalError;
                message = ("***FAILED***" + message);
                WindowsMessageListener.Log.fine("Replying " + message);
                Win32APIWrapper.SendCopyDataMessage(_target, _sender, message);
                _replied = true;
                WindowsMessageListener.Log.finest("End reply");
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            public virtual bool isReplied()
            {
                return _replied;
            }

            /// <summary>
            /// Splits on IMessage.SeparatorStr with limit -1, so trailing empty fields are kept as
            /// empty parameters. The layout is sender, target, "CHECKVERSION", version, command,
            /// then parameters. Example: tokens 100, 200, CHECKVERSION, 4, sync:GETSITE, a, b give
            /// sender 100, target 200, version 4, a sync command named GETSITE and parameters [a,
            /// b]. With fewer than five tokens or no CHECKVERSION marker, the defaults stay:
            /// version 0, so handleCommand rejects the command as a version mismatch. A parse
            /// exception logs, attempts an error reply and returns null.
            /// </summary>
            public static Command parse(string message)
            {
                Command current = new Command();
                try
                {
                    WindowsMessageListener.Log.fine("Raw message is: " + message.Replace('\uFFF1', '|').Replace('\uFFF0', ArrayPrintableSeparator));
                    string[] tokens = java.util.regex.Pattern.compile(IMessage.SeparatorStr).split(message, -1);

                    if (tokens.Length >= 5 && "CHECKVERSION".Equals(tokens[2]))
                    {
                        current._version = Integer.parseInt(tokens[3]);

                        current._sender = Long.parseLong(tokens[0]);
                        current._target = Long.parseLong(tokens[1]);

                        // Substring(5) strips "sync:" and Substring(6) strips "async:". A name
                        // with neither prefix is treated as synchronous.
                        if (tokens[4] != null && tokens[4].StartsWith("sync:", System.StringComparison.Ordinal))
                        {
                            current._isSync = true;
                            current._commandName = tokens[4].Substring(5);
                        }
                        else
                        {
                            if (tokens[4] != null && tokens[4].StartsWith("async:", System.StringComparison.Ordinal))
                            {
                                current._isSync = false;
                                current._commandName = tokens[4].Substring(6);
                            }
                            else
                            {
                                current._isSync = true;
                                current._commandName = tokens[4];
                            }
                        }
                        current._params = new string[tokens.Length - 5];
                        for (int i = 5; i < tokens.Length; ++i)
                        {
                            current._params[i - 5] = tokens[i];
                        }
                    }
                }
                catch (System.Exception e)
                {
                    WindowsMessageListener.Log.log(Level.SEVERE, "", e);
                    current.replyError(e.Message);
                    return null;
                }
                return current;
            }

            public virtual bool isSync()
            {
                return _isSync;
            }

            /// <summary>
            /// A null message is sent as an empty string. The send result is only logged, not
            /// returned.
            /// </summary>
            public virtual void replySuccess(string message)
            {
                if (_replied)
                    return;
                message = JTextUtil.nullToEmpty(message);
                if (WindowsMessageListener.Log.isLoggable(Level.FINE))
                {
                    WindowsMessageListener.Log.log(Level.FINE, JTextUtil.format("Replying {0} to {1}", message, Long.valueOf(_sender)));
                }
                long result = Win32APIWrapper.SendCopyDataMessage(_target, _sender, message);
                _replied = true;
                if (WindowsMessageListener.Log.isLoggable(Level.FINEST))
                {
                    WindowsMessageListener.Log.finest("End reply: " + result);
                }
            }

            public virtual string getCommandName()
            {
                return _commandName;
            }

            public virtual string[] getParams()
            {
                return _params;
            }

            /// <summary>
            /// Returns a copy of the parameters from index idx onward. For example, [a, b, c] with
            /// idx 1 gives [b, c]. Returns null when idx is at or past the end, so idx 3 on that
            /// array yields null rather than an empty array.
            /// </summary>
            public virtual string[] getParams(int idx)
            {
                if (_params == null || _params.Length <= idx)
                    return null;
                string[] args = new string[_params.Length - idx];
                for (int i = idx; i < _params.Length; ++i)
                {
                    args[i - idx] = _params[i];
                }
                return args;
            }

            public virtual void replySuccess()
            {
                replySuccess(null);
            }

            /// <summary>
            /// Sends "__DialogHandle__:" followed by a native handle to the sender. The handle is
            /// the grandparent of the dialog's button bar, or its direct parent when the dialog is
            /// a MessageDialog. It returns that handle, not the reply value, which is only logged.
            /// </summary>
            public virtual LONG sendReparentDialogMessage(Dialog dialog)
            {
                ExtLONG DialogParentHandle = new ExtLONG(OS.GetParent(OS.GetParent(dialog.buttonBar.handle)));
                if (dialog is MessageDialog)
                {
                    DialogParentHandle.value = OS.GetParent(dialog.buttonBar.handle);
                }
                WindowsMessageListener.Log.log(Level.FINE, JTextUtil.format("Reparenting dialog handle {0} on {1}", Long.valueOf(DialogParentHandle.value), Long.valueOf(_sender)));
                long NewLONG = Win32APIWrapper.SendCopyDataMessage(_target, _sender, "__DialogHandle__:" + DialogParentHandle.value);
                WindowsMessageListener.Log.finest("End reply: " + NewLONG);
                return DialogParentHandle;
            }
        }

        /// <summary>
        /// Receives every change to the hidden text widget and treats the full current text as one
        /// command. Synchronous commands run inside the modify event itself; asynchronous ones are
        /// queued to the UI thread through AsyncCommandRunner.
        /// </summary>
        internal class TextModifyHandler : Object, ModifyListener
        {
            internal WindowsMessageListener _listener;

            internal TextModifyHandler(WindowsMessageListener listener)
            {
                _listener = listener;
            }

            public virtual void modifyText(ModifyEvent e)
            {
                var command = WindowsMessageListener.Command.parse(_listener._textListener.getText());
                if (command == null)
                    return;
                if (command.isSync())
                {
                    _listener.handleCommand(command);
                }
                else
                    JUIUtil.asyncExec(new AsyncCommandRunner(this, command));
            }

            internal class AsyncCommandRunner : Object, Runnable
            {
                internal WindowsMessageListener.TextModifyHandler _handler;
                private WindowsMessageListener.Command _command;

                internal AsyncCommandRunner(WindowsMessageListener.TextModifyHandler handler, WindowsMessageListener.Command command)
                {
                    _handler = handler;
                    _command = command;
                }

                public virtual void run()
                {
                    _handler._listener.handleCommand(_command);
                }
            }
        }

        /// <summary>
        /// Direct handler that copies the first parameter of its message into slot 0 of the array
        /// shared with sendToOutlook, which reads the result from there.
        /// </summary>
        internal class ResultReceiver : DirectMessage.Void
        {
            internal WindowsMessageListener _listener;
            private string[] _result;

            internal ResultReceiver(WindowsMessageListener listener, string[] result)
            {
                _listener = listener;
                _result = result;
            }

            public override void vHandle(string[] msgParams)
            {
                _result[0] = msgParams[0];
            }
        }

        /// <summary>
        /// Must equal the version field of every incoming command; any other value makes
        /// handleCommand reply with RebootToCompleteUpdate.
        /// </summary>
        private const int VERSION = 4;
        private static readonly string VERSION_STR = Integer.toString(VERSION);
        private const char ArrayPrintableSeparator = '¦';
        private const string GetFileAsFileEventName = "GetFileAsFileEvent";
        private const string GetFolderContentEventName = "GetFolderContentEvent";
        public const string GetFoldersTreeEventName = "GetFoldersTreeEvent";
        private static readonly Logger Log = Logger.getLogger(classOf<WindowsMessageListener>().getName());

        /// <summary>
        /// Maps native handles (LONG keys) to IWorkbenchWindow. OpenNewWindow and the static
        /// initializer add entries, and CloseWindow removes them.
        /// </summary>
        private static HashMap _openWindowsByHandle = new HashMap();
        private static LONG _outlookListner = new ExtLONG(0L);
        internal static SidebarModel _lastRemovedModel;
        /// <summary>
        /// Starts at 1, so the first id handed out by allocateUniqueId is 1.
        /// </summary>
        internal static long _uniqueId = 1L;
        internal static readonly object _uniqueIdLock = new Object();
        private Shell _listenerShell;
        private org.eclipse.swt.widgets.Text _textListener;
        private LONG _textHandle;

        /// <summary>
        /// At class load, registers the active workbench window, if there is one, under the native
        /// handle of its page composite. Failures are logged so class initialization still
        /// completes.
        /// </summary>
        static WindowsMessageListener()
        {
            IWorkbenchWindow iWorkbenchWindow;
            try
            {
                iWorkbenchWindow = PlatformUI.getWorkbench().getActiveWorkbenchWindow();
                if (iWorkbenchWindow != null)
                {
                    WindowsMessageListener._openWindowsByHandle.put(WindowsMessageListener.getWindowHandle(iWorkbenchWindow), iWorkbenchWindow);
                }
            }
            catch (System.Exception exception)
            {
                WindowsMessageListener.Log.log(Level.SEVERE, "", exception);
            }
        }

        /// <summary>
        /// Turns a .NET type into its java.lang.Class through the IKVM runtime, for the handler
        /// registrations and the class-level locks.
        /// </summary>
        private static java.lang.Class classOf<T>()
        {
            return ikvm.runtime.Util.getClassFromTypeHandle(typeof(T).TypeHandle);
        }

        /// <summary>
        /// Creates a result handler with a name made unique by allocateUniqueId, such as
        /// "MessageWithResult-3". It adds msg, that handler name and this listener's id to the
        /// arguments, sends "MessageWithResult" to the host, then unregisters the handler. It
        /// returns whatever ResultReceiver stored by the time the send returned, or null if nothing
        /// was stored.
        /// </summary>
        public override string sendToOutlook(string msg, params object[] arguments)
        {
            string[] tempResult = new string[1];
            MessageListener.DirectMessageInstanceHandler resultHandler = new MessageListener.DirectMessageInstanceHandler(this, "MessageWithResult-" + allocateUniqueId(), new ResultReceiver(this, tempResult));
            sendMessageToOutlookApp("MessageWithResult", (object[])JColl.insertAll(arguments, new object[] { msg, resultHandler.getMessageName(), getListenerId() }));
            unregisterMessageHandler(resultHandler);
            return tempResult[0];
        }

        /// <summary>
        /// Maps command names to handler classes. Registrations inside the EMBEDDED_WINDOW block
        /// exist only in embedded mode, and the window and model commands are added later by
        /// startListening.
        /// </summary>
        public WindowsMessageListener()
        {
            registerDirectHandler("SETTHEME", classOf<ThemeChangedOperation2>());
            registerDirectHandler("POPUPCREATED", classOf<PopupTrackingOperations.Created>());
            registerDirectHandler("POPUPDESTROYED", classOf<PopupTrackingOperations.Destroyed>());
            registerDirectHandler("EDITVISIBLECOLUMNS", classOf<MiscOperations.VisibleColumnsOperation>());
            registerDirectHandler("EDITTAXONOMYSETTINGS", classOf<MiscOperations.EditTaxonomySettingsOperation>());
            registerDirectHandler("SAVEPROXYSETTINGS", classOf<SaveProxySettingsOperation>());
            registerDirectHandler("CREATESITESSESSION", classOf<SiteListSessionOperation>());
            registerDirectHandler("GETSITE", classOf<SiteListSessionOperation.GetSite>());
            registerMessageHandler("ADDSITE", classOf<SiteListSessionOperation.AddSite>());
            registerMessageHandler("UPDATESITESLIST", classOf<SiteListSessionOperation.UpdateList>());
            registerMessageHandler("ADDCLOUDSITE", classOf<SiteListSessionOperation.AddCloudSite>());
            registerMessageHandler("EDITSITE", classOf<SiteListSessionOperation.EditSite>());
            registerDirectHandler("REMOVESITE", classOf<SiteListSessionOperation.RemoveSite>());
            registerDirectHandler("ENDSITESSESSION", classOf<SiteListSessionOperation.EndSitesSession>());
            registerDirectHandler("ISSIDEBARINITIALIZED", classOf<SiteListSessionOperation.IsSitdebarInitialized>());
            registerDirectHandler("SWAPSITESINSITESLIST", classOf<SiteListSessionOperation.SwapSites>());
            registerDirectHandler("SORTSITESINSITESLIST", classOf<SiteListSessionOperation.SortSiteListOrder>());
            registerDirectHandler("GETUSEDEFAULTVIEW", classOf<DefaultViewOperations.GetValue>());
            registerDirectHandler("SETUSEDEFAULTVIEW", classOf<DefaultViewOperations.SetValue>());
            registerDirectHandler("ISUSEDEFAULTVIEWREADONLY", classOf<DefaultViewOperations.IsReadOnly>());
            registerDirectHandler("GETUSERECENTVIEW", classOf<RecentViewOperations.GetValue>());
            registerDirectHandler("SETUSERECENTVIEW", classOf<RecentViewOperations.SetValue>());
            registerDirectHandler("ISUSERECENTVIEWREADONLY", classOf<RecentViewOperations.IsReadOnly>());
            registerDirectHandler("GETVIEWPAGESIZE", classOf<RecentViewOperations.GetViewPageSize>());
            registerDirectHandler("SETVIEWPAGESIZE", classOf<RecentViewOperations.SetViewPageSize>());
            registerDirectHandler("ISVIEWPAGESIZEREADONLY", classOf<RecentViewOperations.IsViewPageSizeReadOnly>());
            registerDirectHandler("OPENVIEWADVANCEDSETTINGS", classOf<MiscOperations.OpenViewAdvancedSettingsOperation>());
            registerDirectHandler("OPENTEMPLATE", classOf<MiscOperations.BeldadexETMHandler>());
            registerDirectHandler("SENDCOMMAND", classOf<SendCommandOperation>());
            registerDirectHandler("SENDCOMMANDSYNC", classOf<SendCommandOperationSync>());
            registerDirectHandler("SENDPROMISECOMMAND", classOf<SendPromiseCommandOperation>());
            if (JUIUtil.EMBEDDED_WINDOW)
            {
                registerDirectHandler("ISMYSITEENABLEDFORSERVER", classOf<SocialServerPreferenceOperations.IsMySiteEnabledForServer>());
                registerDirectHandler("ISEMAILHIDDENFORSERVER", classOf<SocialServerPreferenceOperations.IsEmailHiddenForServer>());
                registerDirectHandler("ISTOPICSENABLEDFORSERVER", classOf<SocialServerPreferenceOperations.IsTopicsEnabledForServer>());
                registerDirectHandler("ISBROWSERAUTHENTICATIONSERVER", classOf<SocialServerPreferenceOperations.IsBrowserAuthenticationServer>());
                registerDirectHandler("ISFOLLOWEDSITESENABLEDFORSERVER", classOf<SocialServerPreferenceOperations.IsFollowedSieEnabledForServer>());
                registerDirectHandler("ISKNOWNLINK", classOf<MiscOperations.IsValidLink>());
                registerDirectHandler("ISOFFICEGROUPSENABLEDFORSERVER", classOf<SocialServerPreferenceOperations.IsSupportOfficeGroups>());
                registerDirectHandler("SETSOCIALSERVER", classOf<SocialServerPreferenceOperations.SetSocialServer>());
                registerDirectHandler("GETSOCIALSERVER", classOf<SocialServerPreferenceOperations.GetSocialServer>());
                registerDirectHandler("GETSOCIALSERVERS", classOf<SocialServerPreferenceOperations.GetSocialServers>());
                registerDirectHandler("GETPRODUCTLICENSEINFORMATION", classOf<LicenseOperation.GetProductLicenseInformation>());
                registerDirectHandler("GETFACTORYFEATURESUPPORTED", classOf<GetFactoryFeatureSupportedOperation>());
                registerMessageHandler("INSTALLLICENSE", classOf<LicenseOperation.InstallNewLicenseOperation>());
                registerDirectHandler("GETFAVORITES", classOf<MiscOperations.GetFavoritesOperation>());
                registerDirectHandler("SETFOCUSONSIDEBAR", classOf<MiscOperations.SetFocusOnSidebarOperation>());
            }
        }

        /// <summary>
        /// The hidden shell must exist before startMainListener, which sets its title. The text
        /// widget must have a modify listener before its handle is given to the bridge, so any text
        /// change seen after that point is parsed.
        /// </summary>
        public override void startListening()
        {
            _listenerShell = new Shell(8);
            _listenerShell.setVisible(false);
            if (!JUIUtil.EMBEDDED_WINDOW)
            {
                startMainListener();
            }
            _textListener = new org.eclipse.swt.widgets.Text(_listenerShell, org.eclipse.swt.SWT.NONE);
            registerOpenCloseWindowsHandler();
            _textListener.addModifyListener(new TextModifyHandler(this));
            _textHandle = new LONG(_textListener.handle);
            SidebarMessageBridge.SetHandler(_textHandle.value, this);
        }

        /// <summary>
        /// Uses the native handle of the window's page composite as the window's identity, matching
        /// the keys the static initializer stores.
        /// </summary>
        public static LONG getWindowHandle(IWorkbenchWindow window)
        {
            Composite source = WindowsMessageListener.getWindowPageComposite(window);
            return new ExtLONG(source.handle);
        }

        /// <summary>
        /// Each of the three steps has its own try block, so a failure in one, for example loading
        /// the plugin chain, is logged and the rest still run. Registering under key 0 makes this
        /// instance the bridge handler for that key.
        /// </summary>
        public override void startMainListener()
        {
            try
            {
                ExtensionsHelper.getSidebarPluginsChain();
            }
            catch (System.Exception exception)
            {
                WindowsMessageListener.Log.log(Level.SEVERE, "startMainListener: Failed initializing plugins chain", exception);
            }
            try
            {
                _listenerShell.setText(getShellTitleName());
            }
            catch (System.Exception exception2)
            {
                WindowsMessageListener.Log.log(Level.SEVERE, "startMainListener: Failed setting text on the main listener window", exception2);
            }
            try
            {
                SidebarMessageBridge.SetHandler(0L, this);
            }
            catch (System.Exception exception3)
            {
                WindowsMessageListener.Log.log(Level.SEVERE, "startMainListener: Failed setting handler for bridge", exception3);
            }
        }

        private void registerOpenCloseWindowsHandler()
        {
            registerDirectHandler("CREATEMODEL", classOf<WindowsMessageListener.CreateNewModel>());
            registerDirectHandler("REMOVEMODEL", classOf<WindowsMessageListener.RemoveModel>());
            registerMessageHandler("OPENNEWWINDOW", classOf<WindowsMessageListener.OpenNewWindow>());
            registerMessageHandler("CLOSEWINDOW", classOf<WindowsMessageListener.CloseWindow>());
            registerDirectHandler("SHUTDOWN", classOf<WindowsMessageListener.Shutdown>());
            registerDirectHandler("SETOUTLOOKLISTNER", classOf<WindowsMessageListener.SetOutlookWindowListner>());
            registerDirectHandler("RESIZESIDEBAR", classOf<WindowsMessageListener.ResizeWindow>());
        }

        /// <summary>
        /// Embedded mode always gets "MailIntegrationListenerEmbedded". Otherwise the title is
        /// "MailIntegrationListener6" when the configuration reports a standalone window, and
        /// "MailIntegrationListener8" when it does not.
        /// </summary>
        private string getShellTitleName()
        {
            IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
            if (JUIUtil.EMBEDDED_WINDOW)
            {
                return "MailIntegrationListenerEmbedded";
            }
            return !configurationProvider.hasStandaloneWindow() ? "MailIntegrationListener8" : "MailIntegrationListener6";
        }

        /// <summary>
        /// Disposes the stored model and clears the field. It takes no lock, so callers hold the
        /// class lock, as setLastRemovedModel does.
        /// </summary>
        private static void finallyRemoveModel()
        {
            if (_lastRemovedModel == null)
            {
                return;
            }
            _lastRemovedModel.dispose();
            _lastRemovedModel = null;
        }

        /// <summary>
        /// Post-increment under _uniqueIdLock, so concurrent callers get distinct values 1, 2, 3
        /// and so on.
        /// </summary>
        public static long allocateUniqueId()
        {
            lock (_uniqueIdLock)
            {
                return _uniqueId++;
            }
        }

        /// <summary>
        /// The id is the decimal form of the text widget's native handle. It is an empty string
        /// before startListening or after the widget is disposed.
        /// </summary>
        public override string getListenerId()
        {
            if (!JUIUtil.notDisposed(_textListener))
            {
                return "";
            }
            return String.valueOf(_textListener.handle);
        }

        public static void sendMessageToOutlookApp(string cmd, params object[] arguments)
        {
            WindowsMessageListener.Log.fine("Sending to Outlook: ");
            WindowsMessageListener.sendMessageToNetApp(WindowsMessageListener.getListenerHandle(), cmd, arguments);
        }

        /// <summary>
        /// Prefers the handle from the configuration provider and falls back to the one set by
        /// SETOUTLOOKLISTNER only when the configured value is zero.
        /// </summary>
        public static LONG getListenerHandle()
        {
            LONG externalListenerHandle = ExtensionsHelper.getConfigurationProvider().getExternalListenerHandle();
            if (externalListenerHandle.value == 0L)
            {
                externalListenerHandle = _outlookListner;
            }
            return externalListenerHandle;
        }

        /// <summary>
        /// A null or zero handle silently skips the send. Otherwise the formatted message goes out
        /// with a source handle of 0.
        /// </summary>
        public static void sendMessageToNetApp(LONG handle, string cmd, params object[] arguments)
        {
            if (handle != null && handle.value != 0L)
            {
                string sendString = MessageListener.createMessage(cmd, arguments);
                WindowsMessageListener.Log.fine(JTextUtil.format("Sending to handle - {0}. Message is: {1}", Long.valueOf(handle.value), sendString));
                Win32APIWrapper.SendCopyDataMessage(0L, handle.value, sendString);
            }
        }

        /// <summary>
        /// Reads the private "pageComposite" field of WorkbenchWindow through Java reflection. A
        /// window of another class makes Field.get throw, and callers such as CloseWindow catch
        /// that.
        /// </summary>
        public static Composite getWindowPageComposite(IWorkbenchWindow window)
        {
            Field fieldPageComposite = classOf<org.eclipse.ui.@internal.WorkbenchWindow>().getDeclaredField("pageComposite");
            fieldPageComposite.setAccessible(true);
            return (Composite)fieldPageComposite.get(window);
        }

        /// <summary>
        /// Reads under the class lock also taken by setLastRemovedModel.
        /// </summary>
        private static SidebarModel getLastRemovedModel()
        {
            lock (classOf<WindowsMessageListener>())
            {
                return _lastRemovedModel;
            }
        }

        /// <summary>
        /// Under the class lock, disposes the previously stored model before keeping the new one. A
        /// null argument therefore leaves no model stored at all.
        /// </summary>
        private static void setLastRemovedModel(SidebarModel removedModel)
        {
            lock (classOf<WindowsMessageListener>())
            {
                WindowsMessageListener.finallyRemoveModel();
                if (removedModel != null)
                {
                    WindowsMessageListener._lastRemovedModel = removedModel;
                }
            }
        }

        /// <summary>
        /// The version check comes before dispatch. onMessageHandlers returns true when a
        /// registered handler took the command; anything else gets an InternalError reply. An
        /// exception gets an error reply only if the handler had not already replied, so the sender
        /// never receives two replies.
        /// </summary>
        private void handleCommand(Command current)
        {
            Log.fine("Received command " + current.toString());
            try
            {
                if (current.getVersion() != VERSION)
                {
                    Log.log(Level.SEVERE, JTextUtil.format(
                                "DLL & Java version mismatch. DLL version: {0} Java version: {1} Message: {2}",
                                Integer.valueOf(current.getVersion()), Integer.valueOf(VERSION), current));
                    current.replyError(SideBarMessages.RebootToCompleteUpdate);
                }
                else
                {
                    if (onMessageHandlers(current))
                        return;
                    Log.severe("Unknown command name " + current.toString());
                    current.replyError(SideBarMessages.InternalError);
                }
            }
            catch (System.Exception ex)
            {
                Log.log(Level.SEVERE, "Error handling command " + current.toString(), ex);
                if (!current.isReplied())
                    current.replyError(ex.Message);
            }
        }

        /// <summary>
        /// Creates a temporary file, with suffix ".file" when eventName starts with
        /// GetFileAsFileEventName and ".msg" otherwise. It creates a named event before sending, so
        /// the host cannot signal before the event exists. It then sends srcPath, the file and
        /// eventName to the host. The call blocks with no timeout (-1) until the event is signaled
        /// and then returns the file's absolute path. If the temporary file cannot be created, it
        /// returns an empty string.
        /// </summary>
        public static string sendMessageToOutlook(string srcPath, string messageName, string eventName)
        {
            Log.fine("Sending message to Outlook");
            string filepath;
            try
            {
                java.io.File fileTempPath = !eventName.StartsWith(GetFileAsFileEventName, System.StringComparison.Ordinal)
                    ? java.io.File.createTempFile("spexport", ".msg")
                    : java.io.File.createTempFile("spexport", ".file");
                LONG EventHandle = new LONG(Win32APIWrapper.CreateEvent(0L, 0, 0, eventName));
                sendMessageToOutlookApp(messageName, new object[] { srcPath, fileTempPath.getAbsoluteFile(), eventName });
                Win32APIWrapper.WaitForSingleObject(EventHandle.value, -1);
                OS.CloseHandle(EventHandle.value);
                filepath = fileTempPath.getAbsolutePath();
            }
            catch (java.io.IOException e1)
            {
                Log.log(Level.SEVERE, "Failed creating temp file", e1);
                return "";
            }
            return filepath;
        }

        /// <summary>
        /// Removes the bridge entry under key 0 only when this instance owns it, so another
        /// listener's main registration stays in place. It then removes this widget's entry and
        /// disposes the widget before its shell.
        /// </summary>
        protected internal override void disposeInternal()
        {
            if (SidebarMessageBridge.GetHandler(0L) == this)
                SidebarMessageBridge.RemoveHandler(0L);
            SidebarMessageBridge.RemoveHandler(_textHandle.value);
            _textListener.dispose();
            _listenerShell.dispose();
            base.disposeInternal();
        }
    }
}
