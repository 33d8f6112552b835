/*
 * Bridges the sidebar to Outlook by sending named commands with arguments and reading back string
 * replies. Replies are used raw, parsed as booleans, split on IMessage.StringArraySeparatorStr, or
 * taken as paths to files Outlook wrote. Most calls go through sendToOutlook on the application
 * listener or through WindowsMessageListener, which has no reply for app calls and a path reply
 * for event-keyed calls. The most involved path is resolveFields into populateMessageFields, which
 * has Outlook write a filled-in copy of a message to a temp .msg file. It also keeps a static map
 * from original to resolved addresses, so later messages can be rewritten without another Outlook
 * round trip.
 */
using com.daltedor.common;
using com.daltedor.common.win32.mapi;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.sidebar.messaging;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using IMessage = com.daltedor.common.win32.mapi.IMessage;
using OS = org.eclipse.swt.@internal.win32.OS;

namespace com.daltedor.sharepoint.sidebar.mail.outlook
{
    public class OutlookConnector : Object, IOutlookConnector
    {
        /// <summary>
        /// Created eagerly and handed out by getInstance; being public and not readonly, it can be
        /// reassigned, and getInstance then returns the new value.
        /// </summary>
        public static IOutlookConnector _instance = new OutlookConnector();
        private static Logger Log = Logger.getLogger(typeof (OutlookConnector).FullName);
        /// <summary>
        /// Maps an address as it appeared on a source message to the different address Outlook
        /// produced for the same sender or recipient. cacheResolvedAddresses is the only writer and
        /// resolveAddressesFromCache the only reader; nothing in this class removes entries.
        /// </summary>
        private static Map _exToSmtp = new HashMap();
        /// <summary>
        /// The event-name constants below get the current process id appended at each call site, so
        /// each sidebar process gets its own event name.
        /// </summary>
        private const string GetFolderContentEventName = "GetFolderContentEvent";
        private const string GetMessageAsFileEventName = "GetMessageAsFileEvent";
        private const string GetFileAsFileEventName = "GetFileAsFileEvent";
        private const string CheckItemsInOutlookSelectionEventName = "CheckItemsInOutlookSelection";
        private const int OutlookWaitTimeout = 15000;

        public OutlookConnector()
        {
        }

        public static IOutlookConnector getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Packs the five flags into bits 0 to 4 in argument order and always sets bit 10. Example:
        /// only resolveAddresses and addPreviewData true gives 1 | 8 = 9, then 1024 | 9 = 1033.
        /// </summary>
        public virtual IMessage resolveFields(IMessage srcMessage, bool resolveAddresses, bool addCategory, bool copySavedLocation, bool addPreviewData, bool addEvaultData)
        {
            var fields = (resolveAddresses ? 1 : 0) << 0;
            fields |= (addCategory ? 1 : 0) << 1;
            fields |= (copySavedLocation ? 1 : 0) << 2;
            fields |= (addPreviewData ? 1 : 0) << 3;
            fields |= (addEvaultData ? 1 : 0) << 4;
            var populatedMsg = populateMessageFields(srcMessage, 1 << 10 | fields);
            return populatedMsg;
        }

        private IMessage populateMessageFields(IMessage srcMessage, int fieldsToResolve)
        {
            Log.fine("resolving addresses");
            // Cached addresses are applied first; if that alone leaves the message resolved, bit 0
            // is cleared so Outlook does not resolve again. The local flag is also reset, so
            // nothing new is cached afterwards.
            bool resolveAddresses = (fieldsToResolve & 1) != 0;
            if (resolveAddresses)
            {
                resolveAddressesFromCache(srcMessage);
                if (srcMessage.isResolved())
                {
                    fieldsToResolve &= ~1;
                    resolveAddresses = false;
                }
            }

            // These values are read before dispose, and they already include any cache
            // substitutions made above.
            var srcPath = srcMessage.getStorageFilePath();
            var srcSenderEmail = srcMessage.getSenderEmailAddress();
            var srcRecipients = srcMessage.getRecipients();

            // From here on srcMessage is disposed and must not be used; only srcPath and the
            // captured values go forward.
            srcMessage.dispose();

            // Starts empty and is filled by Outlook. Its path goes to the caller inside the
            // returned Message, and nothing here deletes it.
            File dstFile = File.createTempFile("spexport", ".msg");

            var resultArr = populateMessageFieldsFromOutlook(srcPath, dstFile.getAbsolutePath(), fieldsToResolve);
            // An error reply is recognised only when all three hold: the destination file is still
            // empty, the reply has exactly two parts, and the first part is the marker. The second
            // part becomes the exception text, with SideBarMessages.InternalError as the default
            // given to JTextUtil.valOrDefault.
            if (dstFile.length() == 0 && resultArr.Length == 2 && resultArr[0] == "--error-message--")
            {
                string errorMsg = JTextUtil.valOrDefault(resultArr[1], SideBarMessages.InternalError);
                throw new IllegalMSGFormatException(errorMsg);
            }

            var destInfo = new Message(dstFile.getAbsolutePath());
            // The full split reply is attached unchanged, including any parts beyond the populated
            // file.
            destInfo.setExtraProperties(resultArr);

            // If Outlook did the resolving, its differences from the source are learned into the
            // cache. Otherwise the cache is applied to the result, so it carries the same
            // substitutions as the source did.
            if (resolveAddresses)
            {
                cacheResolvedAddresses(srcSenderEmail, srcRecipients, destInfo);
            }
            else
            {
                resolveAddressesFromCache(destInfo);
            }

            return destInfo;
        }

        public virtual string sendToOutlook(string msg, params object[] args)
        {
            // Every string-reply command in this class except notifyOutlookRulesONoFavorites goes
            // through this virtual method. An override here therefore redirects all of them.
            return SideBarViewPart.getApplicationListener().sendToOutlook(msg, args);
        }

        private string sendMessageToOutlook(string srcPath, string messageName, string eventName)
        {
            // Callers treat a reply equal to the srcPath they sent as failure and anything else as
            // a file path.
            return WindowsMessageListener.sendMessageToOutlook(srcPath, messageName, eventName);
        }

        private string[] populateMessageFieldsFromOutlook(string srcPath, string destPath, int fields)
        {
            var result = sendToOutlook("PopulateMessageFields", srcPath, destPath, Integer.valueOf(fields));
            // The reply is split on the shared separator and returned as an array;
            // populateMessageFields relies on its first two parts for error detection.
            return JTextUtil.split(result, new[] { global::com.daltedor.common.IMessage.StringArraySeparatorStr }, false);
        }

        /// <summary>
        /// Rewrites the message in place: the sender and each recipient whose current address is a
        /// cache key get the cached value. Addresses not in the cache are left as they are.
        /// </summary>
        private static void resolveAddressesFromCache(IMessage message)
        {
            var senderEmail = message.getSenderEmailAddress();

            if (_exToSmtp.containsKey(senderEmail))
            {
                var smtpAddress = (string) _exToSmtp.@get(senderEmail);
                message.setSenderEmailAddress(smtpAddress);
            }

            var iter = message.getRecipients().iterator();
            while (iter.hasNext())
            {
                IRecipient rec = (IRecipient) iter.next();
                var recipientEmail = rec.getEmail();
                if (_exToSmtp.containsKey(recipientEmail))
                {
                    var smtpAddress = (string) _exToSmtp.@get(recipientEmail);
                    rec.setEmail(smtpAddress);
                }
            }
        }

        /// <summary>
        /// The sender is cached only when the source and result addresses differ ignoring case.
        /// Recipients are paired by display name, not by position; source recipients with no
        /// same-named result recipient, or with a null address, are skipped.
        /// </summary>
        private void cacheResolvedAddresses(string srcSenderEmail, Iterable srcRecipients, IMessage destMessage)
        {
            Log.fine("Caching resolved addresses");

            var destSenderEmail = destMessage.getSenderEmailAddress();
            if (!String.instancehelper_equalsIgnoreCase(srcSenderEmail, destSenderEmail))
            {
                _exToSmtp.put(srcSenderEmail, destSenderEmail);
            }

            var destRecipients = destMessage.getRecipients();

            var iter = srcRecipients.iterator();
            while (iter.hasNext())
            {
                IRecipient srcRec = (IRecipient) iter.next();
                var srcDisplayName = srcRec.getDisplayName();
                IRecipient destRec = getRecipientByDisplayName(destRecipients, srcDisplayName);
                if (destRec == null)
                {
                    Log.fine("Couldn't find recipient by display name");
                    continue;
                }

                var srcEmailAddr = srcRec.getEmail();
                var destEmailAddr = destRec.getEmail();

                // cache only Exchange
                if (srcEmailAddr != null && !String.instancehelper_equalsIgnoreCase(srcEmailAddr, destEmailAddr))
                {
                    _exToSmtp.put(srcEmailAddr, destEmailAddr);
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first recipient whose display name matches ignoring case,
        /// or null. With duplicate names, the earliest one wins.
        /// </summary>
        private IRecipient getRecipientByDisplayName(Iterable recipients, string displayName)
        {
            var iter = recipients.iterator();
            while (iter.hasNext())
            {
                var rec = (IRecipient) iter.next();
                if (String.instancehelper_equalsIgnoreCase(rec.getDisplayName(), displayName))
                {
                    return rec;
                }
            }
            return null;
        }

        /// <summary>
        /// Outlook writes the folder content to a file and replies with its path; a reply equal to
        /// the URL means failure and yields null.
        /// </summary>
        public virtual List getFolderContent(string rootFolderURL)
        {
            BufferedReader reader = null;
            List contents = null;
            var filePath = sendMessageToOutlook(rootFolderURL, "GetOutlookFolderContent", GetFolderContentEventName + OS.GetCurrentProcessId());
            if (filePath.Equals(rootFolderURL))
            {
                return null;
            }

            // Each UTF-8 line becomes one list entry. Any exception while opening or reading is
            // logged and turns the result into null instead of a partial list.
            try
            {
                string sCurLine = null;
                reader = new BufferedReader(new InputStreamReader(new FileInputStream(filePath), "UTF-8"));
                contents = new ArrayList();
                while ((sCurLine = reader.readLine()) != null)
                {
                    contents.add(sCurLine);
                }
            }
            catch (System.Exception e)
            {
                var str = "Exception caught while getting folder " + rootFolderURL + " content: " +
                          Throwable.instancehelper_getLocalizedMessage(e);
                Log.severe(str);
                contents = null;
            }
            finally
            {
                if (reader != null)
                {
                    try
                    {
                        reader.close();
                    }
                    catch (IOException)
                    {
                    }
                }
                if (!filePath.Equals(rootFolderURL))
                {
                    new File(filePath).delete();
                }
            }
            return contents;
        }

        /// <summary>
        /// This and the next two drag-and-drop calls, like the other sendMessageToOutlookApp calls
        /// here, pass boxed arguments and return nothing.
        /// </summary>
        public virtual void startDnDToObvaro(string id, bool isInspector)
        {
            WindowsMessageListener.sendMessageToOutlookApp("StartDnDToObvaro", id, Boolean.valueOf(isInspector));
        }

        public virtual void finishDnDToObvaro(string id)
        {
            WindowsMessageListener.sendMessageToOutlookApp("FinishDnDToObvaro", id);
        }

        public virtual void processItemsAfterDnDToObvaro(string fileName, int actions, string id, bool isFolderDnD)
        {
            WindowsMessageListener.sendMessageToOutlookApp("ProcessItemsAfterDnDToObvaro", fileName, Integer.valueOf(actions), id,
                                                           Boolean.valueOf(isFolderDnD));
        }

        /// <summary>
        /// Returns the path of the file Outlook saved, or null when the reply echoes itemID. The
        /// file is not deleted here, so the caller owns it.
        /// </summary>
        public virtual string getMessageAsFile(string itemID)
        {
            string tempFilePath = sendMessageToOutlook(itemID, "SaveMessageToFile",
                                                       GetMessageAsFileEventName + OS.GetCurrentProcessId());
            if (tempFilePath.Equals(itemID))
            {
                return null;
            }
            return tempFilePath;
        }

        /// <summary>
        /// Same contract as getMessageAsFile, using a different Outlook command and event name.
        /// </summary>
        public virtual string getFileAsFile(string itemID)
        {
            string tempFilePath = sendMessageToOutlook(itemID, "SaveFileToFile",
                                                       GetFileAsFileEventName + OS.GetCurrentProcessId());
            if (tempFilePath.Equals(itemID))
            {
                return null;
            }
            return tempFilePath;
        }

        /// <summary>
        /// Boolean.parseBoolean yields true only for "true" in any case; any other reply, null
        /// included, gives false.
        /// </summary>
        public virtual bool isOutlookFolderExist(string folderName)
        {
            var res = sendToOutlook("IsOutlookRuleFolderExist", folderName);
            return Boolean.parseBoolean(res);
        }

        /// <summary>
        /// Sends the same command as getOutlookRuleFolderNameByUrl, and treats any non-empty reply
        /// as the folder existing.
        /// </summary>
        public virtual bool isOutlookFolderWithUrlExist(string url)
        {
            var folderName = sendToOutlook("GetOutlookRuleFolderNameForUrl", url);
            return JTextUtil.notEmpty(folderName);
        }

        public virtual bool createOutlookRulesFolder(string folderName, string url, string favName, bool notify)
        {
            var ruleFolderCreated = sendToOutlook("CreateOutlookRuleFolder", folderName, url, favName, Boolean.valueOf(notify));
            return Boolean.parseBoolean(ruleFolderCreated);
        }
        
        public virtual bool attachOutlookRulesFolder(string storeId, string folderName, string url, string favName, bool changed)
        {
            var ruleFolderAttached = sendToOutlook("AttachOutlookRuleFolder", storeId, folderName, url, favName, Boolean.valueOf(changed));
            return Boolean.parseBoolean(ruleFolderAttached);
        }

        /// <summary>
        /// An empty reply gives null; otherwise the separated names come back as an array.
        /// </summary>
        public virtual string[] getOutlookRuleFolderNameByUrl(string url)
        {
            var folderName = sendToOutlook("GetOutlookRuleFolderNameForUrl", url);
            if (!JTextUtil.notEmpty(folderName)) return null;
            var folders = JTextUtil.split(folderName, new[] { global::com.daltedor.common.IMessage.StringArraySeparatorStr }, false);
            return folders;
        }

        /// <summary>
        /// Same reply handling as getOutlookRuleFolderNameByUrl, applied to entry ids.
        /// </summary>
        public virtual string[] getOutlookRuleFolderEntryIdByUrl(string url)
        {
            var folderId = sendToOutlook("GetOutlookRuleFolderEntryIdForUrl", url);
            if (!JTextUtil.notEmpty(folderId)) return null;
            var outputArr = JTextUtil.split(folderId, new[] { global::com.daltedor.common.IMessage.StringArraySeparatorStr }, false);
            return outputArr;
        }

        public virtual void stopFollowingOutlookRuleFolder(string urlProp)
        {
            sendToOutlook("StopFollowingOutlookRuleFolder", urlProp);
        }

        public virtual void uploadOutlookRulesFolderNow(string favUrl, int delay)
        {
            WindowsMessageListener.sendMessageToOutlookApp("UploadutlookRulesFolderNow", favUrl, Integer.valueOf(delay));
        }

        /// <summary>
        /// Calls the application listener directly, so an override of sendToOutlook does not affect
        /// this command; the reply is dropped.
        /// </summary>
        public virtual void notifyOutlookRulesONoFavorites(string urlProp)
        {
            SideBarViewPart.getApplicationListener().sendToOutlook("NotifyOutlookRulesNoFavorites", urlProp);
        }

        public virtual bool isOutlookFolderNameTaken(string newFolderName, string fullUrl)
        {
            var isTaken = sendToOutlook("IsOutlookFolderNameTaken", newFolderName, fullUrl);
            return Boolean.parseBoolean(isTaken);
        }

        public virtual bool openMessageById(string id)
        {
            var res = sendToOutlook("OpenExistingEmail", id);
            return Boolean.parseBoolean(res);
        }

        public virtual void notifyAdHocShareFailed(string subject, string body)
        {
            sendToOutlook("NotifyAdHocShareFailed", subject, body);
        }

        public virtual void generateErrorReport(string subject, string body)
        {
            WindowsMessageListener.sendMessageToOutlookApp("GenerateErrorReport", subject, body);
        }

        public virtual void generateMail(string subject, string body)
        {
            WindowsMessageListener.sendMessageToOutlookApp("CreateOutlookMail", subject, body);
        }
        
        /// <summary>
        /// The handle object is handed to the app call as is.
        /// </summary>
        public virtual void closeDummyInspector(ExtLONG parentHandle)
        {
            WindowsMessageListener.sendMessageToOutlookApp("CloseDummyInspector", parentHandle);
        }

        /// <summary>
        /// This and the other plain getters below return Outlook's reply string without parsing or
        /// null checks.
        /// </summary>
        public virtual string getCurrentUserMailAddressExchangeFirst()
        {
            return sendToOutlook("GetCurrentUserMailAddressExchangeFirst");
        }

        public virtual string getCurrentUserAddressesContains(string userAddress)
        {
            return sendToOutlook("CurrentUserAddressesContains", userAddress);
        }

        public virtual void updateGraphData(string url, string data)
        {
            WindowsMessageListener.sendMessageToOutlookApp("UpdateGraphData", url, data);
        }

        /// <summary>
        /// Reply is judged by JTextUtil.isTrue, not by the Boolean.parseBoolean used by the other
        /// boolean queries.
        /// </summary>
        public virtual bool shouldUploadFolder(string folder)
        {
            string res = sendToOutlook("ShouldUploadFolder", folder);
            return JTextUtil.isTrue(res);
        }

        public virtual string getOutlookUsername()
        {
            return sendToOutlook("GetOutlookUsername");
        }

        public virtual string getOutlookUserFullName()
        {
            return sendToOutlook("GetOutlookUserFullName");
        }

        public virtual void connectOutlookRulesFolders(bool refreshOnError)
        {
            sendToOutlook("ConnectOutlookRulesFolders", Boolean.valueOf(refreshOnError));
        }

        public virtual string getCurrentUserEmailAddress()
        {
            return sendToOutlook("GetCurrentUserEmailAddress");
        }

        public virtual string getSelectedMailAddress(string sessionId)
        {
            return sendToOutlook("GetSelectedMailAddress", sessionId);
        }

        public virtual string getSelectedEntryId(string sessionId, string internetMsgId)
        {
            return sendToOutlook("GetSelectedEntryId", sessionId, internetMsgId);
        }

        /// <summary>
        /// Reply is judged by JTextUtil.isTrue, as in shouldUploadFolder.
        /// </summary>
        public virtual bool isExplorerInComposeMode()
        {
            return JTextUtil.isTrue(sendToOutlook("IsInComposeMode"));
        }

        public virtual void addCategoryById(string id, string category)
        {
            WindowsMessageListener.sendMessageToOutlookApp("AddCategoryById", id, category);
        }
    }
}
