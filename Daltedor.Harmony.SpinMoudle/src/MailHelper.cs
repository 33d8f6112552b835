/*
 * Exposes every sidebar request as a named message with arguments. Each public method picks a
 * message name, passes its arguments to one of the private send overloads, and converts the string
 * reply into a bool, array, number or struct. The overloads fill in defaults (no target window, no
 * message processing while waiting, a ten-minute timeout) until the last one turns the arguments
 * into strings. It then hands them either to a direct in-process handler registered for that
 * target and name, or to the shared handler that Init creates. The Safe variants log failures and
 * return an empty string instead of throwing, and the UI variants wait without limit while
 * processing other messages.
 */
using System;
using com.daltedor.obvaro.bridge.outlook;
using Daltedor.Native;
using log4net;
using com.daltedor.configurations;
using com.daltedor.obvaro.bridge;
using com.daltedor.settings;
using com.daltedor.utils;
using System.Windows.Forms;
using Daltedor.Utils;
using Daltedor.Harmony.AddIn;

namespace Daltedor.Harmony.SpinMoudle
{
    /// <summary>
    /// Static facade whose only state is the handler created by Init and the logger.
    /// </summary>
    class MSGWrapper : SidebarMessageBridge
    {        
        private static readonly ILog Log = LogManager.GetLogger(typeof(MSGWrapper));

        /// <summary>
        /// Null until Init runs, so any message that finds no direct handler fails until then.
        /// </summary>
        private static MessageHandler _managedHandler;

        /// <summary>
        /// Each call replaces the handler, so later messages go through the newest one.
        /// </summary>
        public static void Init(string windowName)
        {
            _managedHandler = new MessageHandler(windowName);
        }

        /// <summary>
        /// Waits without a timeout while processing other messages, and a failed or empty reply
        /// comes back as an empty array.
        /// </summary>
        public static string[] AddSite(int session, IntPtr owner)
        {
            return Split(SafeUISendToSidebar("ADDSITE", session, owner));
        }

        /// <summary>
        /// Same flow as AddSite, with the ADDCLOUDSITE command instead.
        /// </summary>
        public static string[] AddloudSite(int session, IntPtr owner)
        {
            return Split(SafeUISendToSidebar("ADDCLOUDSITE", session, owner));
        }

        /// <summary>
        /// Sent to the listener window with the plain send, so errors propagate to the caller and
        /// the reply is ignored.
        /// </summary>
        public static void AttachTaxonomy(string id, IntPtr listener)
        {
            SendToSidebar(listener, "ATTACHTAXONOMY", id);
        }

        /// <summary>
        /// Safe send to the listener: errors are logged and swallowed.
        /// </summary>
        public static void ResizeSidebar(IntPtr listener)
        {
            SafeSendToSidebar(listener, "RESIZESIDEBAR");
        }

        /// <summary>
        /// Uses the short timeout and lets other messages be processed while waiting, and a failure
        /// is only logged.
        /// </summary>
        public static void CloseSidebarWindow(string handle)
        {
            SafeSendToSidebar(IntPtr.Zero, true, MessageTimeOut.TIMEOUT_SHORT, "CLOSEWINDOW", handle);
        }

        public static void CreateModel(IntPtr modelParenetKey, IntPtr newModelKey)
        {
            SendToSidebar("CREATEMODEL", modelParenetKey, newModelKey);
        }

        public static void NavigationButtonPressed(int button, bool isMouseDown, int x, int y, IntPtr listener)
        {
            SafeSendToSidebar(listener, "NAVIGATIONBUTTONPRESSED", button, isMouseDown, x, y);
        }

        /// <summary>
        /// The reply is read by Utils.IsTrue, while exceptions from sending are not caught here.
        /// </summary>
        public static bool IsSidebarInitialized()
        {
            return bSendToSidebar("ISSIDEBARINITIALIZED");
        }

        /// <summary>
        /// The reply is split on the separator and each piece is parsed as an int, so a non-numeric
        /// piece throws FormatException and a failure reply gives an empty array.
        /// </summary>
        public static int[] CreateSitesSession()
        {
            return IntSplit(SendToSidebar("CREATESITESSESSION"));
        }

        public static void EditHeaderMapping(IntPtr owner)
        {
            SendToSidebar("EDITHEADERMAPPING", owner);
        }

        public static void EditSaveAttachmentsSettings(IntPtr owner)
        {
            SendToSidebar("EDITSAVEATTACHMENTSSETTINGS", owner);
        }

        public static string[] EditSite(int session, IntPtr owner, int index)
        {
            return Split(SafeUISendToSidebar("EDITSITE", session, owner, index));
        }

        public static void EditTaxonomySettings(IntPtr owner)
        {
            SendToSidebar("EDITTAXONOMYSETTINGS", owner);
        }

        public static void EditVisibleColumns(IntPtr owner)
        {
            SendToSidebar("EDITVISIBLECOLUMNS", owner);
        }

        public static void OpenViewAdvancedSettings(IntPtr owner)
        {
            SendToSidebar("OPENVIEWADVANCEDSETTINGS", owner);
        }

        public static void EndSitesSession(int session)
        {
            SendToSidebar("ENDSITESSESSION", session);
        }

        public static void EndUploadAttachments(string operationKey, IntPtr listener)
        {
            // The reply is discarded, and errors are logged rather than thrown.
            SafeUISendToSidebar(listener, "ENDUPLOADATTACHMENTS", operationKey);
        }

        /// <summary>
        /// The enum member's name, not its number, is sent.
        /// </summary>
        public static string GetBrandingProperty(BrandingProperties prop)
        {
            return SafeSendToSidebar("GETBRANDINGPROPETY", prop.ToString());
        }

        /// <summary>
        /// Returns the raw reply, which has not passed through GetResultOrEmpty as the Safe
        /// variants' replies do.
        /// </summary>
        public static string ConnectRulesToFolder(string url, bool refreshOnError)
        {
            return SendToSidebar("CONNECTRULESTOFOLDER", url, refreshOnError);
        }

        public static string DisconnectRulesFolder(string url)
        {
            return SendToSidebar("DISCONNECTRULESFOLDER", url);
        }

        public static string GetCurrentLocation(bool ifUploadable, IntPtr msgHandle)
        {
            // A zero handle returns null without sending anything; otherwise the handle serves as
            // both the target and a parameter.
            if (msgHandle == IntPtr.Zero) return null;
            return SafeSendToSidebar(msgHandle, "GETCURRENTLOCATION", ifUploadable, msgHandle);
        }

        public static string GetResolvedLocation(string url, IntPtr msgHandle)
        {
            // Plain send, so unlike GetCurrentLocation a zero handle is still sent and errors
            // propagate.
            return SendToSidebar(msgHandle, "GETRESOLVEDLOCATION", url, msgHandle);
        }

        public static string GetAttachmentsLocation(string curLoc, LocationOperationType opType, IntPtr modalWindow)
        {
            // The literal ATTACHMENTS goes first among the parameters of the GETLOCATION message.
            return SafeUISendToSidebar("GETLOCATION", "ATTACHMENTS", curLoc, opType, modalWindow);
        }

        #region Deserialize Favorite Sytsem.String Fields

        /// <summary>
        /// Asks the other side to read one named field out of a serialized favorite, returning an
        /// empty string on failure; the helpers below differ only in the field name.
        /// </summary>
        public static string GetFavoriteField(string serializedFavorite, string fieldName)
        {
            return SafeSendToSidebar("GETFAVORITEFIELD", serializedFavorite, fieldName);
        }

        public static string GetSerializedLocation(string location)
        {
            return GetFavoriteField(location, "SerializedLocation");
        }

        public static string GetBreadCrumbs(string location)
        {
            return GetFavoriteField(location, "BreadCrumbs");
        }

        public static string GetLocationType(string location)
        {
            return GetFavoriteField(location, "LocationType");
        }

        public static string GetLocationServerType(string location)
        {
            return GetFavoriteField(location, "ServerType");
        }

        public static string GetLocationServerTypeDisplayName(string location)
        {
            return GetFavoriteField(location, "ServerTypeDisplayName");
        }

        public static string GetShortBreadCrumbs(string location)
        {
            return GetFavoriteField(location, "ShortBreadCrumbs");
        }

        public static string GetTitle(string location)
        {
            return GetFavoriteField(location, "Title");
        }

        public static string GetFullUrl(string location)
        {
            return GetFavoriteField(location, "FullUrl");
        }
        public static string GetLocationUrl(string location)
        {
            return GetFavoriteField(location, "LocationUrl");
        }

        public static string GetDocumentName(string location)
        {
            return GetFavoriteField(location, "DocumentName");
        }

        /// <summary>
        /// The field's text is turned into a bool by Utils.IsTrue.
        /// </summary>
        public static bool GetLocationIsVerifiable(string location)
        {
            return com.daltedor.utils.Utils.IsTrue(GetFavoriteField(location, "LocationIsVerifiable"));
        }

        public static bool GetLocationIsOffline(string location)
        {
            return com.daltedor.utils.Utils.IsTrue(GetFavoriteField(location, "LocationIsOffline"));
        }

        public static bool GetLocationIsUploadEnabled(string location)
        {
            return com.daltedor.utils.Utils.IsTrue(GetFavoriteField(location, "LocationIsUploadEnabled"));
        }

        #endregion

        /// <summary>
        /// Expects a comma-separated reply ordered as licensed, days to expire, evaluation,
        /// downgraded, e.g. "True,30,False,False" giving 30 days left. Fewer than four values
        /// throws IndexOutOfRangeException, and text that Parse rejects throws FormatException; the
        /// send itself is not guarded either.
        /// </summary>
        public static ProductLicenseInformation GetProdcutLicenseInformation()
        {
            string[] tempRes = SendToSidebar("GETPRODUCTLICENSEINFORMATION").Split(',');
            ProductLicenseInformation retVal = new ProductLicenseInformation
                                                   {
                                                       IsProdcutLicensed = Boolean.Parse(tempRes[0]),
                                                       DaysToExpire = Int32.Parse(tempRes[1]),
                                                       IsEvaluationLicense = Boolean.Parse(tempRes[2]),
                                                       IsDowngraded = Boolean.Parse(tempRes[3])
                                                   };
            return retVal;
        }

        /// <summary>
        /// Each of these per-server checks sends the server name as the only parameter and reads
        /// the reply as a bool.
        /// </summary>
        public static bool IsFoliowedSitesEnabledForServer(string socialServer)
        {
            return bSendToSidebar("ISFOLLOWEDSITESENABLEDFORSERVER", socialServer);
        }

        public static bool IsOfficeGroupsEnabledForServer(string socialServer)
        {
            return bSendToSidebar("ISOFFICEGROUPSENABLEDFORSERVER", socialServer);
        }
        
        public static bool IsShowMySiteEnabledForServer(string socialServer)
        {
            return bSendToSidebar("ISMYSITEENABLEDFORSERVER", socialServer);
        }

        public static bool IsEmailHiddenForServer(string socialServer)
        {
            return bSendToSidebar("ISEMAILHIDDENFORSERVER", socialServer);
        }

        public static bool IsTopicsEnabledForServer(string socialServer)
        {
            return bSendToSidebar("ISTOPICSENABLEDFORSERVER", socialServer);
        }

        public static bool IsBrowserAuthenticationServer(string socialServer)
        {
            return bSendToSidebar("ISBROWSERAUTHENTICATIONSERVER", socialServer);
        }

        public static string[] GetSite(int session, int index)
        {
            // Items come back in reply order with empty ones dropped by Split.
            return Split(SendToSidebar("GETSITE", session, index));
        }

        public static string GetSocialServer()
        {
            return SendToSidebar("GETSOCIALSERVER");
        }

        public static string[] GetSocialServers()
        {
            return Split(SendToSidebar("GETSOCIALSERVERS"));
        }

        public static string GetFavorites(IntPtr msgHandle)
        {
            return SendToSidebar(msgHandle, "GETFAVORITES");
        }

        public static bool GetFactoryFeatureSupported(string feature, bool registeredSitesOnly)
        {
            return bSendToSidebar("GETFACTORYFEATURESUPPORTED", feature, registeredSitesOnly);
        }

        public static bool ShouldAutoShareLinks(string[] links)
        {
            // A string[] converts to object[], so links becomes the params array itself and each
            // link is sent as a separate parameter; {"a","b"} sends two parameters.
            return bSendToSidebar("SHOULDAUTOSHARELINKS", links);
        }

        public static bool IsKnownLink(string link)
        {
            return bSendToSidebar("ISKNOWNLINK", link);
        }

        public static bool AutoShareLinks(string[] links, string[] recipientNames, string[] recipientAddresses, IntPtr listener)
        {
            // Here the three arrays are three separate parameters, and a failed send yields an
            // empty string that goes through IsTrue.
            return com.daltedor.utils.Utils.IsTrue(SafeUISendToSidebar(listener, "AUTOSHARELINKS", links, recipientNames, recipientAddresses));
        }

        public static bool GetUseDefaultView()
        {
            return bSendToSidebar("GETUSEDEFAULTVIEW");
        }

        public static bool IsUseDefaultViewReadOnly()
        {
            return bSendToSidebar("ISUSEDEFAULTVIEWREADONLY");
        }

        public static bool GetUseRecentViewByDefault()
        {
            return bSendToSidebar("GETUSERECENTVIEW");
        }

        public static bool IsUseRecentViewModeReadOnly()
        {
            return bSendToSidebar("ISUSERECENTVIEWREADONLY");
        }

        public static void SetUseRecentViewByDefault(bool useRecentView)
        {
            SendToSidebar("SETUSERECENTVIEW", useRecentView);
        }

        public static int GetViewPageSize()
        {
            // int.Parse throws if the reply is null or not a number.
            return int.Parse(SendToSidebar("GETVIEWPAGESIZE"));
        }

        public static void SetViewPageSize(int viewPageSize)
        {
            SendToSidebar("SETVIEWPAGESIZE", viewPageSize);
        }

        public static bool IsViewPageSizeReadOnly()
        {
            return bSendToSidebar("ISVIEWPAGESIZEREADONLY");
        }

        public static bool HasFavoriteForUrl(string fullUrl)
        {
            return bSendToSidebar("HASFAVORITEFORURL", fullUrl);
        }

        public static bool HideWindow(IntPtr listener, bool completed, TaxonomyContextType context, bool tryCloseFullProps)
        {
            // Bools are sent as 1 or 0 and the enum as its integer value.
            string retVal = SafeUISendToSidebar(listener, "HIDEWINDOW", completed ? 1 : 0, (int)context, tryCloseFullProps ? 1 : 0);
            // Only a reply of exactly "1" counts as success; a failed send gives an empty string
            // and so false.
            return "1" == retVal;
        }

        public static string InstallLicense(string licPath)
        {
            // Waits without a timeout and processes other messages while it waits, so license
            // installation is never cut short. A refusal is answered as the engine replied it (the error marker and its
            // message), which the licence page shows, rather than thrown.
            try { return SendToSidebar(IntPtr.Zero, true, MessageTimeOut.TIMEOUT_INFINITE, "INSTALLLICENSE", licPath); }
            catch (MessageException e) { return MessageException.ErrorPrefix + e.Message; }
        }

        public static string OpenNewWindow(bool isExplorerWindow, IntPtr topParent, IntPtr directParent, bool isCompose)
        {
            // Waits like the UI variants but is not Safe, so failures throw.
            return  UISendToSidebar(IntPtr.Zero, "OPENNEWWINDOW", isExplorerWindow, topParent, directParent, isCompose);
        }        

        public static void OutlookItemSelected(string conversationIndex, string messageId, string subject, 
            string isDraftMail, int selectionCount, string outlookItemType, string[] emailAddresses, 
            string[] userNames, string serialNumber, IntPtr listener)
        {
            // The two arrays travel as single parameters among the others, since the call is in
            // expanded params form.
            SendToSidebar(listener, "OUTLOOKITEMSELECTED", conversationIndex, 
                messageId, subject, isDraftMail, selectionCount, outlookItemType, emailAddresses, userNames, serialNumber);
        }

        public static void PopupCreated(IntPtr handle, IntPtr parent)
        {
            SendToSidebar("POPUPCREATED", handle, parent);
        }

        public static void PopupDestroyed(IntPtr handle)
        {
            SendToSidebar("POPUPDESTROYED", handle);
        }

        public static void RemoveModel(IntPtr modelKey)
        {
            SendToSidebar("REMOVEMODEL", modelKey);
        }

        public static void RemoveSite(int session, int index)
        {
            SendToSidebar("REMOVESITE", session, index);
        }

        public static void SaveProxySettings(int settingsType, string httpProxy, int httpProxyPort, string httpsProxy,
                                             int httpsProxyPort, string socksProxy, int socksProxyPort,
                                             string proxyUsername, string proxyPassword, string nonProxyHosts)
        {
            SendToSidebar("SAVEPROXYSETTINGS", settingsType, httpProxy, httpProxyPort, httpsProxy, httpsProxyPort,
                          socksProxy, socksProxyPort, proxyUsername, proxyPassword, nonProxyHosts);
        }

        public static void SendUsageLogs()
        {
            SendToSidebar("SENDUSAGELOGS");
        }

        public static void SetOutlookListnerWindow(string newListener)
        {
            SendToSidebar("SETOUTLOOKLISTNER", newListener);
        }

        public static void NavigateToURL(string location, IntPtr listener, UsageInfo usageInfo)
        {
            SendToSidebar(listener, "NAVIGATETOURL", location);
            // The usage counter is incremented only after the send returns, so a send that throws
            // is not counted.
            UsageConfiguration.Increment(usageInfo);
        }

        public static void SetSocialServer(string socialServer)
        {
            SendToSidebar("SETSOCIALSERVER", socialServer);
        }

        public static void SetTheme(string theme, bool outlook2007, IntPtr listener)
        {
            // Safe send, so a theme change that fails is only logged.
            SafeSendToSidebar(listener, "SETTHEME", theme, outlook2007);
        }

        public static void SetUseDefaultView(bool useDefaultView)
        {
            SendToSidebar("SETUSEDEFAULTVIEW", useDefaultView);
        }

        public static void ShowTipDialog(IntPtr owner)
        {
            SafeSendToSidebar(owner, "SHOWTIPDIALOG");
        }

        public static bool VerifyLocation(string[] recipientNames, string[] recipientAddresses, string location, IntPtr parent, IntPtr listener)
        {
            // Safe UI send: waits without limit, and any failure reads as false through IsTrue.
            return com.daltedor.utils.Utils.IsTrue(SafeUISendToSidebar(listener, "VERIFYLOCATION", recipientNames, recipientAddresses, location, parent));
        }

        public static bool ShouldVerifyAccess(bool fromRibbon, string[] links)
        {
            // The flag and the array are two separate parameters here.
            return bSendToSidebar("SHOULDVERIFYLINKSACCESS", fromRibbon, links);
        }

        public static bool VerifyLinksAccess(string[] recipientNames, string[] recipientAddresses, string[] links, string[] linksTitles, bool fromSend, IntPtr listener)
        {
            return com.daltedor.utils.Utils.IsTrue(SafeUISendToSidebar(listener, "VERIFYLINKSACCESS", recipientNames, recipientAddresses, links, linksTitles, fromSend));
        }

        public static void Shutdown()
        {
            SendToSidebar("SHUTDOWN");
        }

        public static bool StartProcessAttachments(string targetFolder, int attachmentCount, string operationKey, bool replace, bool send, IntPtr listener)
        {
            // Unlike the later upload steps, this start message uses the ten-minute timeout and no
            // message processing, and it is sent to the listener.
            return bSendToSidebar(listener, "STARTUPLOADATTACHMENTS", targetFolder, attachmentCount, operationKey, replace, send);
        }

        public static void SwapSitesInSitesList(int session, int index1, int index2)
        {
            SendToSidebar("SWAPSITESINSITESLIST", session, index1, index2);
        }

        public static void SortSitesInSitesList(int session, string sortColumn, string sortDirection)
        {
            SendToSidebar("SORTSITESINSITESLIST", session, sortColumn, sortDirection);
        }

        public static void UpdateSitesList(int session)
        {
            // The reply is ignored, and errors are logged rather than thrown.
            SafeUISendToSidebar("UPDATESITESLIST", session);
        }

        public static void SetFocusOnSidebar(IntPtr msgHandle, FocusDestination focusDestination)
        {
            // The enum member's name is sent.
            SafeSendToSidebar(msgHandle, "SETFOCUSONSIDEBAR", focusDestination.ToString()); 
        }

        public static string UploadNextAttachmentAsHtml2(string file, string targetName, string targetSpUrl, string targetHtmlDir, string operationKey, IntPtr listener)
        {
            // Not Safe: a failure throws to the caller instead of returning an empty string.
            return UISendToSidebar(listener, "UPLOADNEXTATTACHMENTASHTML", file, targetName, targetSpUrl, targetHtmlDir, operationKey);
        }

        public static string[] UploadEMailMessage(string file, string targetName, string targetSpUrl, bool replace, string uploadMode, bool openApplicationPage, bool bgUpload, bool? forceUniqueName, IntPtr listener)
        {
            // A null value is sent as an empty string, and a set value as "True" or "False".
            string forceUniqueNameString = forceUniqueName.HasValue ? forceUniqueName.ToString() : string.Empty;
            string res = UISendToSidebar(listener, "UPLOADEMAILMESSAGE", file, targetName, targetSpUrl, replace, uploadMode, openApplicationPage, bgUpload, forceUniqueNameString);
            return MessageHandler.ToStringArray(res);
        }

        /// <summary>
        /// Start of the overload chain. Each private helper supplies one default (zero target, no
        /// message processing, ten-minute timeout) and forwards, so every send ends in the
        /// five-argument SendToSidebar.
        /// </summary>
        private static bool bSendToSidebar(string msgName, params object[] msgParams)
        {
            return bSendToSidebar(IntPtr.Zero, msgName, msgParams);
        }

        private static bool bSendToSidebar(IntPtr target, string msgName, params object[] msgParams)
        {
            return com.daltedor.utils.Utils.IsTrue(SendToSidebar(target, msgName, msgParams));
        }

        private static string SafeUISendToSidebar(string msgName, params object[] msgParams)
        {
            return SafeUISendToSidebar(IntPtr.Zero, msgName, msgParams);
        }

        private static string UISendToSidebar(IntPtr target, string msgName, params object[] msgParams)
        {
            // Passes true so other messages are handled while waiting, with no timeout.
            return SendToSidebar(target, true, MessageTimeOut.TIMEOUT_INFINITE, msgName, msgParams);
        }

        private static string SafeUISendToSidebar(IntPtr target, string msgName, params object[] msgParams)
        {
            return SafeSendToSidebar(target, true, MessageTimeOut.TIMEOUT_INFINITE, msgName, msgParams);
        }

        private static string SendToSidebar(string msgName, params object[] msgParams)
        {
            return SendToSidebar(IntPtr.Zero, msgName, msgParams);
        }

        private static string SendToSidebar(IntPtr target, string msgName, params object[] msgParams)
        {
            return SendToSidebar(target, false, msgName, msgParams);
        }

        private static string SendToSidebar(IntPtr target, bool allowMessageProcessing, string msgName, params object[] msgParams)
        {
            return SendToSidebar(target, allowMessageProcessing, MessageTimeOut.TIMEOUT_10MIN, msgName, msgParams);
        }

        /// <summary>
        /// The main method actually sends the message, finds the target window and returns an answer.
        /// </summary>
        /// <param name="msgName"> the target method name in the javascript code on the other side</param>
        /// <param name="msgParams"> An array of params to in the message perhaps to pass to the target method when it is invoked</param>
        /// <param name="target">The window which the message is directed to</param>
        /// <param name="allowMessageProcessing">Allows this function to handle other message from the script host (sidebar javascipt etc. on the queue
        /// including calls on this thread like callbacks from the script host to this thread. YOU SHOULD NOT USE TRUE FOR THIS PARAM because it might enforce
        /// a reentrant bug.</param>
        /// <param name="timeout">
        /// Sets the length of time the sending process waits for a response to its message.
        /// </param>
        private static string SendToSidebar(IntPtr target, bool allowMessageProcessing, MessageTimeOut timeout, string msgName, params object[] msgParams)
        {
            // Every argument is turned into a string before either path, so direct handlers and
            // the window handler receive the same form.
            string[] sMsgParams = MessageHandler.ToStringParams(msgParams);

            // If the message can be processed in process = use direct message.
            IDirectMessage directMessageHandler = SidebarMessageBridge.GetDirectHandler(target.ToInt64(), msgName);
            // The target as a 64-bit number plus the message name select a direct handler; when
            // one exists the message never reaches _managedHandler, and the timeout and
            // message-processing settings do not apply.
            if (directMessageHandler != null)
                return directMessageHandler.Handle(sMsgParams);

            // Throws if Init has not created the handler yet.
            return _managedHandler.SendMessage(target, allowMessageProcessing, timeout, msgName, sMsgParams);
        }

        private static string SafeSendToSidebar(string msgName, params object[] msgParams)
        {
            return SafeSendToSidebar(IntPtr.Zero, msgName, msgParams);
        }


        /// <summary>
        /// The only public send helper; it gives outside callers the safe send with the ten-minute
        /// timeout and no message processing.
        /// </summary>
        public static string SafeSendToSidebar(IntPtr target, string msgName, params object[] msgParams)
        {
            return SafeSendToSidebar(target, false, MessageTimeOut.TIMEOUT_10MIN, msgName, msgParams);
        }

        /// <summary>
        /// Any exception from sending or from converting the reply, including one from a direct
        /// handler, is logged with the message name and replaced by an empty string.
        /// </summary>
        private static string SafeSendToSidebar(IntPtr target, bool allowMessageProcessing, MessageTimeOut timeout, string msgName, params object[] msgParams)
        {
            string strRes;
            try
            {
                strRes = MessageHandler.GetResultOrEmpty(SendToSidebar(target, allowMessageProcessing, timeout, msgName, msgParams));
            }
            catch (Exception e)
            {
                LogMethods.Error(Log, e, "Failed invoking {0}", msgName);
                strRes = String.Empty;
            }

            return strRes;
        }

        /// <summary>
        /// List replies are split on this one character.
        /// </summary>
        private static readonly char[] Separator = new char[] { '\uFFF1' };
        private static string[] Split(string strRes)
        {
            // A null, empty or failure reply gives an empty array rather than a single empty
            // element.
            if (string.IsNullOrEmpty(strRes) || MessageHandler.IsFailure(strRes))
                return new string[0];
            // RemoveEmptyEntries drops empty items, so a reply of A, separator, separator, B gives
            // {"A","B"} and an empty field shifts the later fields down by one.
            return strRes.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
        }

        private static int[] IntSplit(string strRes)
        {
            string[] arrStrRes = Split(strRes);

            // A non-numeric item makes int.Parse throw, so no partial array is returned.
            int[] res = new int[arrStrRes.Length];
            for (int i = 0; i < arrStrRes.Length; i++)
                res[i] = int.Parse(arrStrRes[i]);

            return res;
        }
    }

    /// <summary>
    /// Exception that carries only a message text.
    /// </summary>
    class MessagingException : Exception
    {
        public MessagingException(string message)
            : base(message)
        {
        }
    }
}
