/*
 * Hosts a browser page in a sidebar tab and carries the two-way traffic between that page and the
 * host. Requests from the page arrive as named commands in command. Token and handshake requests
 * are checked against the browser host's instance id before a refresh token goes back, and the
 * handshake outcome sets the ready flag and API version. Other requests are passed to the
 * listeners registered on eventHandler. A mail selection reported to setMessageId is saved by
 * saveCollageState and pushed to the page through the setMessageId JavaScript function, either at
 * once when the page is ready or later by HandshakeDoneListener after a successful handshake.
 * JavaScript calls are queued through JUIUtil.asyncExec, and the favorite-list listener added at
 * construction is removed in disposeInternal.
 */
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.services;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.utils;
using java.io;
using java.util;
using java.util.concurrent;
using java.util.logging;
using org.eclipse.swt.widgets;
using System;

namespace com.daltedor.sharepoint.sidebar.tabs
{
    public class BaseCollageTab : BrowserHostTab
    {
        /// <summary>
        /// Log - class loger
        /// </summary>
        private static readonly Logger Log = Logger.getLogger(typeof(BaseCollageTab).FullName);
        /// <summary>
        /// Extension given to the temporary file that getHtmlFileIfError creates.
        /// </summary>
        protected internal const string HtmlSuffix = ".html";

        private const string CONVERSATION_ID = "ConversationId";
        private const string CONVERSATION_INDEX = "ConversationIndex";
        private const string MESSAGEID = "MessageId";
        private const string SENDER_EMAIL_ADDRESS = "SenderEmailAddress";
        private const string SENDER_NAME = "SenderName";
        private const string SUBJECT = "Subject";

        /// <summary>
        /// Set from the handshake status, cleared on logout, and read by setMessageId to decide
        /// whether the selection can be sent right away.
        /// </summary>
        private bool _collageIsReady = false;
        /// <summary>
        /// Last conversation index accepted by setMessageId; a repeat single selection that matches
        /// it, ignoring case, is skipped.
        /// </summary>
        private string _prevConversationIndex;
        private string _conversationIndex;
        private string _messageId;
        private bool _isDraftMail;
        private bool _isMultipleSelection;
        private string _outlookItemType;
        private const long PENDING_RETRY_TIMEOUT = 250L;
        /// <summary>
        /// Reset to PENDING_RETRY_TIMEOUT (250) each time saveCollageState stores a new selection.
        /// </summary>
        private long _pendingRetryTimeout = PENDING_RETRY_TIMEOUT;

        /// <summary>
        /// Cleared to an empty string by saveCollageState.
        /// </summary>
        private volatile string _suggestedData;
        private java.util.concurrent.CountDownLatch _suggestedDataEvent;
        
        /// <summary>
        /// Its publisher passes each ICollageEventHandler call to every listener added in
        /// initCollageEventListeners.
        /// </summary>
        protected internal ListenerContainer eventHandler = new ListenerContainer(typeof(ICollageEventHandler));
        private CollageFavoriteSyncEventHandler _collageEventsHandler;
        /// <summary>
        /// Starts at 3 and is replaced only when a handshake supplies a version string that parses
        /// as an integer.
        /// </summary>
        private int _collageApiVersion = 3;

        /// <summary>
        /// Static, so it is worked out once for the type: the Outlook connector's address in an
        /// embedded window, otherwise the social configuration's encoded user email.
        /// </summary>
        private static string _currentUserEmail = JUIUtil.EMBEDDED_WINDOW ? ExtensionsHelper.getOutlookConnector().getCurrentUserMailAddressExchangeFirst() : SocialConfiguration.getSocialConfiguration().getEncodedUserEmail();

        protected internal string _origURL;
        /// <summary>
        /// Stays true until the first navigation made by the constructor or setMessageId;
        /// onSocialServerChanged and onActivate check it.
        /// </summary>
        private bool _initialNavigation = true;
        private bool _emailSelected = false;
        private string _searchTopic;
                        
        /// <summary>
        /// The page URL is derived before the listeners are set up, and the listeners are set up
        /// before any navigation, so handlers already exist when the page starts sending commands.
        /// </summary>
        public BaseCollageTab(SideBarViewPart sidebar, Composite parent, int style, BrowserHostPlugins plugin, string name, string url, bool allowInitialNavigation)
            : base(sidebar, parent, plugin, style, name, url)
        {
            _collageIsReady = false;
            
            _origURL = url;
            _browserURL = validateCollageUrl(_origURL);
            initCollageEventListeners();
                        
            if (allowInitialNavigation)
            {
                // _initialNavigation still holds its initial true here, so the page is loaded
                // whenever allowInitialNavigation is set.
                if(_initialNavigation || !_browserHost.isBrowserProcessRunning())
                {
                    _browserHost.navigate(_browserURL);
                }
                _initialNavigation = false;
            }   
        }

        protected internal override void onSocialServerChanged(IProperties prms)
        {
            // Refreshes only once a first navigation has happened, so a server change before the
            // page is ever loaded does not start a load.
            if(!_initialNavigation)
                refresh();
            base.onSocialServerChanged(prms);
        }

        /// <summary>
        /// Returns true if the current collage is ready to receive commands.
        /// </summary>
        public virtual bool isCollageReady()
        {
            return _collageIsReady;
        }
        public virtual int getCollageApiVersion()
        {
            return _collageApiVersion;
        }
        
        /// <summary>
        /// Refresh the site.
        /// </summary>
        public override void refresh()
        {
            // Re-derives the URL from _origURL instead of reusing _browserURL, so an override of
            // validateCollageUrl is applied again.
            _browserHost.navigate(validateCollageUrl(_origURL));
        }
        public virtual void setSearchTopic(string tag)
        {
            _searchTopic = tag;
        }

        protected internal static string getHtmlText(string relPath)
        {
            // Reads a resource through the Java class loader relative to this class and returns
            // its text.
            return JTextUtil.convertStreamToString(ikvm.runtime.Util.getClassFromTypeHandle(typeof(BaseCollageTab).TypeHandle).getResourceAsStream(relPath));
        }

        /// <summary>
        /// Writes fileContent as UTF-8 to a new temporary file and returns its absolute path.
        /// Returns "" when the file cannot be created or when closing the writer throws. A failure
        /// while writing is only logged, and the path of the possibly incomplete file is still
        /// returned.
        /// </summary>
        protected internal static string getHtmlFileIfError(string fileContent)
        {
            File tempFile = null;
            try
            {
                tempFile = File.createTempFile("ht_error", HtmlSuffix);
                // createTempFile creates the file on disk, so this check only catches a file that
                // is missing right after creation.
                if (!tempFile.exists())
                    return "";

                // Marks the file for deletion when the process exits, so error pages do not pile
                // up in the temp folder.
                JFileUtil.deleteOnExit(tempFile);
            }
            catch (IOException ex)
            {
                Log.log(Level.SEVERE, "CollageTab.getHtmlFileIfError failed.", ex);
                return "";
            }
            java.io.OutputStreamWriter stream_writer = null;
            try
            {
                try
                {
                    stream_writer = new OutputStreamWriter(new FileOutputStream(tempFile), "UTF-8");
                    stream_writer.write(fileContent);
                    stream_writer.flush();
                }
                catch (Exception ex)
                {
                    Log.log(Level.SEVERE, "CollageTab.getHtmlFileIfError failed writing to file " + tempFile.getAbsolutePath(), ex);
                }
                finally
                {
                    // An IOException from close is caught by the outer handler, which then returns
                    // "" instead of the path.
                    if (stream_writer != null)
                        stream_writer.close();
                }

                return tempFile.getAbsolutePath();
            }
            catch (IOException ex)
            {
                Log.log(Level.SEVERE, "CollageTab.getHtmlFileIfError failed.", ex);
                return "";
            }
        }

        public override void onSelect()
        {
            hideSearchPanel(true);
        }

        public override bool selectOnStartup()
        {
            return true;
        }

        public override void onActivate()
        {
            // After the first navigation the flag is cleared before base.onActivate runs, so the
            // base class sees it as false.
            if (_initialNavigation == false)
            {
                _navigateOnActivate = false;
            }
            
            base.onActivate();

            // A topic set through setSearchTopic, for example by onCollageTopicSelected on another
            // tab, is passed to the listeners once this tab becomes active.
            if (JTextUtil.notEmpty(_searchTopic))
            {
                ((ICollageEventHandler)eventHandler.getPublisher()).onSearchTopic(_searchTopic);
            }
            
            hideSearchPanel(true);
        }

        public override bool onDeselect()
        {
            hideSearchPanel(false);
            // Clears the topic so it is not sent again on the next activation.
            _searchTopic = "";
            return true;
        }

        public virtual bool isExplorer()
        {
            return _sidebar.isExplorer();
        }

        public virtual void setMessageId(string conversationIndex, string messageId, bool isDraftMail, bool isMultipleSelection, string outlookItemType)
        {
            Log.fine("setMessageId: " + JTextUtil.join(", ", new string[] { _browserURL, conversationIndex, messageId }));
            // Runs when the current or previous selection is multiple, or when the conversation
            // index changed. For example, a single selection "AB12" followed by a single selection
            // "ab12" is ignored, but the same pair is processed if either of them was a multiple
            // selection.
            if (isMultipleSelection || this._isMultipleSelection
                || !java.lang.String.instancehelper_equalsIgnoreCase(conversationIndex, _prevConversationIndex))
            {
                _prevConversationIndex = conversationIndex;
                saveCollageState(conversationIndex, messageId, isDraftMail, isMultipleSelection, outlookItemType);

                // The same load guard as the constructor: the page is loaded on the first
                // selection, or again if the browser process is no longer running.
                if (_initialNavigation || !_browserHost.isBrowserProcessRunning())
                {
                    _browserHost.navigate(_browserURL);
                }
                _initialNavigation = false;

                // If the page is not ready yet, HandshakeDoneListener sends the saved selection
                // after a successful handshake.
                if (this._emailSelected && this._collageIsReady)
                {
                    sendMessageId();
                }
            }
        }

        /// <summary>
        /// The base version returns the URL unchanged; subclasses can override it to adjust the
        /// page URL.
        /// </summary>
        protected internal virtual string validateCollageUrl(string url)
        {
            return url;
        }

        public override void command(string commandName, string[] @params)
        {
            ICollageEventHandler handler = (ICollageEventHandler)eventHandler.getPublisher();
            Log.log(Level.FINE, "CollageTab.command commandName: " + commandName + " args: " + @params);
            if ("DOCUMENT_COMPLETED".Equals(commandName))
            {
            }
            else if ("COLLAGE_REQUEST_TOKEN".Equals(commandName))
            {
                this.onCollageRequestToken(@params[0]);
            }
            else if ("COLLAGE_HANDSHAKE_REQUEST_TOKEN".Equals(commandName))
            {
                onHandshakeRequestToken(@params[0], @params[1]);
            }
            else if ("COLLAGE_HANDSHAKE_DONE".Equals(commandName))
            {
                onHandshakeDone(@params[0], @params[1], @params[2]);
            }
            else if ("COLLAGE_LOGGED_OUT".Equals(commandName))
            {
                onCollageLogout();
            }
            else if ("COLLAGE_SYNC_FAVORITES".Equals(commandName)) //Favorite list synchronization in Collage UI
            {
                handler.onFavoriteSyncResponse(@params[0], @params[1]);
            }
            else if ("COLLAGE_CREATE_MAIL".Equals(commandName))
            {
                handler.onMailCreate(@params[0], @params[1]);
            }
            else if ("COLLAGE_ERROR_REPORT".Equals(commandName))
            {
                handler.onErrorReport(@params[0], @params[1]);
            }
            else if ("COLLAGE_OPEN_URL".Equals(commandName))
            {
                handler.onOpenUrl(@params[0]);
            }
            else if ("COLLAGE_OPEN_MAIL".Equals(commandName))
            {
                handler.onMailOpen(@params[0]);
            }
            else if ("COLLAGE_OPEN_DOCUMENT".Equals(commandName))
            {
                handler.onOpenDocument(@params[0]);
            }
            else if ("COLLAGE_SAVE_TO_SHAREPOINT".Equals(commandName))
            {
                handler.onSaveToSharePoint(@params[0], @params[1], @params[2], @params[3], @params[4]);
            }
            else if ("COLLAGE_TOPIC_SELECTED".Equals(commandName))
            {
                onCollageTopicSelected(@params[0]);
            }
        }

        /// <summary>
        /// The favorites handler is registered twice: on the configured favorite list, with UI
        /// async invocation, to hear list changes, and on eventHandler to receive sync responses
        /// from the page.
        /// </summary>
        private void initCollageEventListeners()
        {
            _collageEventsHandler = new CollageFavoriteSyncEventHandler(_browserHost, this);
            ExtensionsHelper.getConfigurationProvider().getFavoriteList().addListener(ListenerInvoker.UIASyncInvoke, _collageEventsHandler);
            
            eventHandler.addListener(_collageEventsHandler);
            eventHandler.addListener(new CollageHostIntegrator(_browserHost, _sidebar));
            eventHandler.addListener(new CollageSearchTopicsEventHandler(_browserHost, this));
            eventHandler.addListener(new HandshakeDoneListener(this));
        }

        /// <summary>
        /// Returns null when no social server is configured. A missing or empty token is logged but
        /// still returned.
        /// </summary>
        private string getRefreshToken()
        {
            ISiteConfiguration socialCfg = UserProfileHelper.getSocialServerConfiguration();
            if (socialCfg == null)
                return null;

            string url = socialCfg.getSiteUrl();
            string refreshToken = MicrosoftGraphAuthentication.getRefreshToken(url, false);
            if (JTextUtil.IsNullOrEmpty(refreshToken))
            {
                Log.severe(JTextUtil.format("CollageTab.getRefreshToken: token not found for {0}.", url));
            }

            return refreshToken;
        }

        public virtual void sendRefreshToken(string token)
        {
            // The token value itself is never logged, only whether it is null.
            Log.fine (JTextUtil.format("CollageTab.sendRefreshToken. Token: {0}", token != null ? "<hidden>" : "null"));

            JUIUtil.asyncExec(new RefreshTokenSender(this, token));
        }
        
        public virtual void saveCollageState(string conversationIndex, string messageId, bool isDraftMail, bool isMultipleSelection, string outlookItemType) 
        {
            // Stores the selection for MessageIdSender to read later and marks that an email is
            // selected, which enables sending after a handshake.
            _conversationIndex = conversationIndex;
            _messageId = messageId;
            _isDraftMail = isDraftMail;
            _isMultipleSelection = isMultipleSelection;
            _outlookItemType = outlookItemType;
            _emailSelected = true;
            this._suggestedData = ""; // unsynchronized; call before messageId signiture in next
            System.Threading.Thread.MemoryBarrier(); // compiler, hw cache - to make the unsynchronized change above effective
            _pendingRetryTimeout = PENDING_RETRY_TIMEOUT;
        }

        private void sendMessageId()
        {
            Log.fine("Sending message id to: " + _browserURL);

            JUIUtil.asyncExec(new MessageIdSender(this));
        }

        /// <summary>
        /// On an invalid session a null token is sent, which reaches the page as the string "null".
        /// </summary>
        private void onCollageRequestToken(string sessionId)
        {
            if (isValidSession(sessionId) == true)
            {
                sendRefreshToken();
            }
            else
            {
                //Invalid session - client MUST ignore this request
                sendRefreshToken(null);
            }
        }

        private void onHandshakeRequestToken(string sessionId, string version)
        {
            if (isValidSession(sessionId) == true)
            {
                // The API version is stored before the token is requested, so it is already set
                // when the page receives the token.
                setCollageApiVersion(version);
                sendRefreshToken();
            }
            else
            {
                //Invalid session - client MUST ignore this request
                sendRefreshToken(null);
            }
        }

        /// <summary>
        /// Listeners are told only when the session is valid, but the ready flag is set in every
        /// case. For example, status "true" with a wrong session id makes the tab ready without
        /// notifying any listener.
        /// </summary>
        protected internal virtual void onHandshakeDone(string sessionId, string status, string message)
        {
            Log.fine(JTextUtil.format("onHandshakeDone ('{0}', '{1}')", sessionId, status));
            if (isValidSession(sessionId))
            {
                ((ICollageEventHandler)eventHandler.getPublisher()).onHandshakeDone(status);
            }
            setCollageStatus(JTextUtil.isTrue(status));
        }

        private void onCollageLogout()
        {
            Log.fine("onCollageLogout");
            ((ICollageEventHandler)eventHandler.getPublisher()).onLogout();
            setCollageStatus(false);
        }
        private void onCollageTopicSelected(string topic)
        {
            // Hands the topic to the sidebar's collage tab, which may be another instance, and
            // selects it; that tab's onActivate then publishes the topic.
            if (_sidebar.getCollageTab() != null)
            {
                _sidebar.getCollageTab().setSearchTopic(topic);
                _sidebar.selectCollageTab();
            }
            
        }
                
        private bool isValidSession(string sessionId)
        {
            // A session is valid only when the id is non-empty and equal to the browser host's
            // instance id.
            bool res = JTextUtil.notEmpty(sessionId) && sessionId.Equals(_browserHost.getInstanceId());
            if (res == false)
                Log.log(Level.SEVERE, "Collage session ID (" + sessionId + ") is invalid.");
            return res;
        }

        
        /// <summary>
        /// Send a refresh token to the Collage UI.
        /// The refresh token is need to connect the the SP rest API
        /// </summary>
        public virtual void sendRefreshToken()
        {
            sendRefreshToken(getRefreshToken());
        }

        public virtual void setCollageStatus(bool b)
        {
            _collageIsReady = b;
        }
        private void setCollageApiVersion(string version)
        {
            // A version of "true" means no number was given, so the current value is kept. "4"
            // sets 4, and a non-numeric value is logged and leaves the value unchanged.
            if (java.lang.String.instancehelper_equalsIgnoreCase("true", version)) return;
            try
            {
                _collageApiVersion = java.lang.Integer.parseInt(version);
            }
            catch (java.lang.NumberFormatException e)
            {
                Log.log(Level.SEVERE, "Collage API version (" + version + ") is invalid.", e);
            }
        }
        protected internal override void disposeInternal() 
        {
            // Removes the favorite-list listener added in initCollageEventListeners before the
            // base class disposes the tab.
            ExtensionsHelper.getConfigurationProvider().getFavoriteList().removeListener(_collageEventsHandler);
            base.disposeInternal();
        }

        public static string getCollageTopicsForConversationId(string conversationId)
        {
            return CollageServices.getCollageTopicsForConversationId(conversationId);
        }

        /// <summary>
        /// Pushes the saved selection once the page reports a successful handshake, provided an
        /// email has already been selected.
        /// </summary>
        private class HandshakeDoneListener : ICollageEventHandler.CollageEventHandlerAdapter
        {
            private readonly BaseCollageTab _tab;

            internal HandshakeDoneListener(BaseCollageTab tab)
            {
                _tab = tab;
            }

            public override void onHandshakeDone(string status)
            {
                if (JTextUtil.isTrue(status) && _tab._emailSelected)
                    _tab.sendMessageId();
            }
        }

        /// <summary>
        /// Sends a token to the page from the UI thread. The instance id goes first so the page can
        /// match the session, and a null token is sent as the string "null".
        /// </summary>
        private class RefreshTokenSender : java.lang.Object, java.lang.Runnable
        {
            private readonly BaseCollageTab _tab;
            private readonly string _token;

            internal RefreshTokenSender(BaseCollageTab tab, string token)
            {
                _tab = tab;
                _token = token;
            }

            public virtual void run()
            {
                _tab._browserHost.invokeJavaScript("setRefreshToken", false, new string[] { _tab._browserHost.getInstanceId(), _token != null ? _token : "null" });
            }
        }

        /// <summary>
        /// Reads the tab's selection fields when run rather than when created, so it sends the most
        /// recently saved selection.
        /// </summary>
        private class MessageIdSender : java.lang.Object, java.lang.Runnable
        {
            private readonly BaseCollageTab _tab;

            internal MessageIdSender(BaseCollageTab tab)
            {
                _tab = tab;
            }

            public virtual void run()
            {
                _tab._browserHost.invokeJavaScript("setMessageId", true, new string[] { _tab._messageId, java.lang.String.valueOf(_tab._isDraftMail), java.lang.String.valueOf(_tab._isMultipleSelection), _tab._outlookItemType });
            }
        }
    }
}
