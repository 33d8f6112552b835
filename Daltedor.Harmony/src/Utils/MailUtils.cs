/*
 * Handles the add-in's Outlook mail chores. It reads and writes MAPI properties, marks uploaded
 * items with categories, icons and a stored location, and saves messages to .msg files. It also
 * lists folder contents for a waiting process and signals it through a named event. It builds flat
 * key/value arrays of message fields, turning Exchange senders and recipients into SMTP ones. Most
 * operations attach a Redemption session to Outlook's MAPI session through CreateRdoSession. COM
 * references are released through RefDisposer/RefSave. Shared static state covers the in-memory
 * sent-mail list, the attached-taxonomy map and the address cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using ADODB;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using Daltedor.Harmony.Code.Utilities;
using Daltedor.Harmony.Preferences;
using Daltedor.Harmony.Properties;
using Daltedor.Native;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;
using Redemption;
using Daltedor.Utils;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;
using MAPIFolder = Microsoft.Office.Interop.Outlook.MAPIFolder;
using Recipient = Microsoft.Office.Interop.Outlook.Recipient;
using Selection = Microsoft.Office.Interop.Outlook.Selection;
using UserProperty = Microsoft.Office.Interop.Outlook.UserProperty;

namespace Daltedor.Harmony.Utils
{
	public static partial class MailUtils
	{
		/// <summary>
		/// Logger named after MailUtils itself; it receives nearly all diagnostics from this class.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Separate logger keyed on the nested Sub type, so its output can be filtered apart from
		/// Log in the logging configuration.
		/// </summary>
		private static readonly ILog SubLog = LogManager.GetLogger(typeof (Sub));
		/// <summary>
		/// Empty type that exists only to give SubLog a distinct logger name.
		/// </summary>
		public class Sub {}

		public const string Untitled = "Untitled";

		/// <summary>
		/// Folder paths passed in from outside carry this prefix; methods strip it before calling
		/// GetFolderFromPath and ignore paths that lack it.
		/// </summary>
		public const string OutlookFolderNamePrefix = "Outlook:";

		/// <summary>
		/// Name of the user property that SafeSend stamps on an item and that IsNotInterceptToSend
		/// checks and then removes.
		/// </summary>
		public const string NotReplaceAttachmentsProperty = "DaltedorNotReplaceAttachmentsProperty";

		/// <summary>
		/// Same character class used inside LinkRegExp: any run of characters other than
		/// parentheses, quotes, braces, square brackets, whitespace and angle brackets.
		/// </summary>
		private const string NoBrackets = "[^(\"){}\\[\\]\\s<>]*";

		/// <summary>
		/// Matches http or https links. A link may hold bracketed segments opened by '(' or '{' and
		/// closed by ')' or '}', nested up to two levels, so URLs with parentheses are kept whole
		/// while a trailing quote, space or '&lt;' ends the match.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
		public static readonly Regex LinkRegExp = new Regex(@"http[s]?://([^(""){}\[\]\s<>]*([({][^(""){}\[\]\s<>]*([({][^(""){}\[\]\s<>]*[)}])*[)}])*)*", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// Named MAPI property holding the serialized save location; getSavedLocation falls back to
		/// OldSharePointLocation when this one is absent.
		/// </summary>
		public const string SharePointLocation = "http://schemas.microsoft.com/mapi/string/{30dd5043-d605-45b1-bbd4-c85ac5b6c46a}/SharePointLocation";

		public const string OldSharePointLocation = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/SharePointLocation";

		/// <summary>
		/// ParentItemId and OldParentItemId form the same current/older pair of named property
		/// schema names for the parent item id.
		/// </summary>
		public const string ParentItemId =
			"http://schemas.microsoft.com/mapi/string/{1399809C-B3F1-4236-9A5C-38F8DD01B8C6}/ParentItemId";

		public const string OldParentItemId =
			"http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/ParentItemId";

		/// <summary>
		/// Character placed between module, user and serialized location by SerializeLocationData.
		/// </summary>
		public const char LocationDataSeparator = (char) 0xE0;

		public const char LocationDataSeparatorOld = '^';

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long")]
		private const string PR_INTERNET_MESSAGE_ID =
			"http://schemas.microsoft.com/mapi/proptag/0x1035001E";

		public const string PR_HAS_ATTACH = "http://schemas.microsoft.com/mapi/proptag/0x0E1B000B";

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Long")]
		public const string PR_ICON_INDEX = "http://schemas.microsoft.com/mapi/proptag/0x10800003";

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "Long")]
		// 'Long' in PR_CONVERSATION_INDEX refers to the datatype of the property and not type neme usage    
		private const string PR_CONVERSATION_INDEX =
			"http://schemas.microsoft.com/mapi/proptag/0x00710102";

		private const string PR_CHANGE_KEY = "http://schemas.microsoft.com/mapi/proptag/0x65E20102";

		private const string PR_STORE_OFFLINE =
			"http://schemas.microsoft.com/mapi/proptag/0x6632000B";

		/// <summary>
		/// Named content-class property read by the eVault checks; its value is compared against
		/// EvaultPidNameContentClassExpectedValue.
		/// </summary>
		private const string EvaultPidNameContentClass =
			"http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/content-class";

		private const string EvaultPidNameContentClassExpectedValue = "urn:kvsplc-com:cc:vault:shortcut";

		public const string PR_SENDER_NAME = "http://schemas.microsoft.com/mapi/proptag/0x0C1A001F";

		public const string PR_SENDER_MAIL_TYPE = "http://schemas.microsoft.com/mapi/proptag/0x0C1E001F";

		public const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0C1F001F";

		public const string PR_SENDER_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x5D01001E";

		private const string PR_DISPLAY_NAME = "http://schemas.microsoft.com/mapi/proptag/0x3001001F";

		private const string PR_RECIPIENT_TYPE = "http://schemas.microsoft.com/mapi/proptag/0x0C150003";

		public const string MsgFileExtension = ".msg";

		public const string DefaultLogsArchiveFileName = "obvaro.logs.zip";

		/// <summary>
		/// Reads a property through an Outlook PropertyAccessor. It returns default(T) when the
		/// accessor is null, when the value is not of type T, or when the call throws; failures are
		/// logged only at debug level, so a missing property is not treated as an error.
		/// </summary>
		public static T GetProperty<T>(this PropertyAccessor propAccessor, string schemaName)
		{
		    if (propAccessor == null) return default(T);

			try
			{
				var property = propAccessor.GetProperty(schemaName);
				// A type mismatch, such as an int stored where a string is asked for, gives
				// default(T) rather than a conversion.
				return !(property is T) ? default(T) : (T) property;
			}
			catch (Exception ex)
			{
				var debugMessage = string.Format("Failed getting property '{0}'", schemaName);
				Log.Debug(debugMessage, ex);
				return default(T);
		    }
		}

		/// <summary>
		/// Deletes a property and only logs a warning on failure, so callers can remove properties
		/// that may not exist.
		/// </summary>
		public static void RemoveProperty(PropertyAccessor propAccessor, string schemaName) {
		    try {
		        propAccessor.DeleteProperty(schemaName);
		    } catch (Exception ex) {
		        var debugMessage = string.Format("Failed removing property '{0}'", schemaName);
		        Log.Warn(debugMessage, ex);
		    }
		}

		public static string GetLogFilesInArchive(IHarmony obvaro)
		{
			return GetLogFilesInArchive(obvaro, DefaultLogsArchiveFileName);
		}

	    public static string GetLogFilesInArchive(IHarmony obvaro, string archiveFileName)
	    {
	        // A null or empty archive name falls back to DefaultLogsArchiveFileName.
	        var archiveName = string.IsNullOrEmpty(archiveFileName) ? DefaultLogsArchiveFileName : archiveFileName;
	        return obvaro.GetLogFilesInArchive(archiveName);
	    }

	    /// <summary>
	    /// One-shot flag read by IsFromObvaro.
	    /// </summary>
	    private static bool _downloadedFromSideBar;
        
		/// <summary>
		/// Read-and-clear: the first call after the flag is set returns true and resets it, so each
		/// set is reported at most once.
		/// </summary>
		public static bool IsFromObvaro()
		{
			var temp = _downloadedFromSideBar;
			_downloadedFromSideBar = false;
			return temp;
		}
        
		/// <summary>
		/// Encodes the address's ASCII bytes as URL-safe Base64; characters outside ASCII do not
		/// survive the byte conversion.
		/// </summary>
		public static string GetEncodedEmail(string email)
		{
			return com.daltedor.utils.Utils.ConvertToBase64Url(Encoding.ASCII.GetBytes(email));
		}

		/// <summary>
		/// Walks CurrentUser, AddressEntry and GetExchangeUser, saving each COM reference into the
		/// disposer so all are released when the using block ends. Any failure, including a
		/// non-Exchange entry whose GetExchangeUser gives null, yields null.
		/// </summary>
		public static string GetCurrentUserFirstName(Application application)
		{
			using (var comSession = application.Session.RefDisposer())
			{
			    try {
			        return comSession.Item.CurrentUser.RefSave(comSession).AddressEntry.RefSave(comSession).GetExchangeUser().RefSave(comSession).FirstName;
			    } catch {
			        return null;
			    }
			}
		}

		public static string GetCurrentUserFullName(Application application)
		{
			using (var comSession = application.Session.RefDisposer())
			{
				try
				{
					// The full name is built as first name, a space, then last name; empty parts
					// leave a stray space, for example "Ann " when LastName is empty.
					var user = comSession.Item.CurrentUser.RefSave(comSession).AddressEntry.RefSave(comSession).GetExchangeUser().RefSave(comSession);
					return user.FirstName + " " + user.LastName;
				}
				catch
				{
					return null;;
				}
			}
		}

		public static string GetCurrentUserEmailAddress(Application application)
		{
			using (var comSession = application.Session.RefDisposer())
			{
				try
				{
					return comSession.Item.CurrentUser.RefSave(comSession).AddressEntry.RefSave(comSession).GetExchangeUser().RefSave(comSession).PrimarySmtpAddress;
				} catch {
				    return null;
				}
			}
		}

		/// <summary>
		/// Fills in subject, recipients, an optional renamed attachment and an HTML body on an
		/// existing mail, then returns the same object.
		/// </summary>
		public static MailItem InterceptCommand(MailItem mail, string subject, string to,
		                                        string attachmentPath, string htmlBody, string requestedAttchmentsName) {
            mail.Subject = subject;
            mail.To = to;

			if (attachmentPath.NotEmpty() && requestedAttchmentsName.NotEmpty())
			{
				// The attachment is first copied to the temp folder under the requested name, so
				// the attached file carries that name rather than the source file's name; an
				// existing temp file of that name is overwritten.
				var tmpFileName = Path.Combine(Path.GetTempPath(), requestedAttchmentsName);
				File.Copy(attachmentPath, tmpFileName, true);

				using(var attachments = mail.Attachments.RefDisposer()) {
					attachments.Item.Add(tmpFileName, OlAttachmentType.olByValue, 1, requestedAttchmentsName)
						.RefSave(attachments);
				}

				// The temp copy is removed once Attachments.Add has returned.
				PathMethods.SafeDelete(tmpFileName, Log);
			}

		    // The body format is switched to HTML even when no HTML body is given, so the item's
		    // format changes in both cases.
		    mail.BodyFormat = OlBodyFormat.olFormatHTML;
			if (htmlBody.NotEmpty())
				mail.HTMLBody = htmlBody;

		    return mail;
        }

		public static void OpenMessage(MailItem item) {
			OpenMessage(item, false);
		}

		/// <summary>
		/// Display failures, for example an item already shown modally, are logged and swallowed.
		/// </summary>
		public static void OpenMessage(MailItem item, bool isModal) {
			try
			{
				item.Display(isModal);
			}
			catch (Exception ex)
			{
                Log.Warn("Failed opening message", ex);
			}
		}

		/// <summary>
		/// Saves an Outlook item as a Unicode .msg through Redemption. It returns true only when
		/// the RDO object obtained for the item is a mail; session failures and exceptions give
		/// false.
		/// </summary>
		public static bool SaveMessageWithRDO(IHarmony harmony, IOutlookItem item, string path) {
			var application = harmony.Application;
			try {
				using (var session = CreateRdoSession(application).RefDisposer()) {
					if (null == session.Item) return false;
					var noSave = false;
					// IsNew is false when replying/forwaring, need to save before changing some props 
					try {
					    // New items are saved through Outlook first so the RDO view sees current
					    // properties. If that save throws, noSave records it and the RDO mail is
					    // saved instead just before SaveAs.
					    if (item.IsNew) item.Save();
					} catch (Exception ex) {
					    noSave = true;
					    Log.Error("SaveMessageWithRDO: Exception caught while saving raw msg.", ex);
					}
					// The second argument is false; the resulting RDO object is tied to the
					// session disposer so it is released with the session.
					var objFromOutlook = session.Item.GetRDOObjectFromOutlookObject(item.NativeItem, false).RefSave(session);
					var mail = objFromOutlook as IRDOMail;
					if (mail != null) {
					    if (noSave) mail.Save();
						mail.SaveAs(path, rdoSaveAsType.olMSGUnicode);
						return true;
					}
				}
			} catch (Exception ex) {
				Log.Error("SaveMessageWithRDO: Exception caught. Path:" + path, ex);
			} 
			return false;
		}

		/// <summary>
		/// Convenience overload using the Production flag set; its result array is discarded.
		/// </summary>
		public static void PopulateMessageFields(IHarmony harmony, string srcFile, string destFile) {
			PopulateMessageFields(harmony, srcFile, destFile, PopulateFieldPermissions.Production);
		}

		/// <summary>
		/// Loads srcFile as a message, decrypts it when needed, gathers fields into a flat array of
		/// alternating keys and values, then saves the possibly modified message to destFile. The
		/// debug lines before and after report whether either file is locked.
		/// </summary>
		public static string[] PopulateMessageFields(IHarmony harmony, string srcFile, string destFile, int fieldsToPopulate) {
		    if (Log.IsDebugEnabled) Log.DebugFormat("PopulateMessageFields [in]: src {0} is locked: {1}, dst {2} is locked: {3}", srcFile, com.daltedor.utils.Utils.isLockedFile(srcFile), destFile, com.daltedor.utils.Utils.isLockedFile(destFile));
			var results = new string[] { };
			try {
				var application = harmony.Application;
				// extract message properties
				using (var session = CreateRdoSession(application).RefDisposer()) {
					// The file-based message is saved into the session disposer so it is released
					// with the session.
					var msg = session.Item.GetMessageFromMsgFile(srcFile, false).RefSave(session);
					// Decryption runs before field extraction, so the S/MIME check inside
					// PopulateMessageFields sees the message returned here.
					msg = DecryptIfNecessary(msg, session);
					results = PopulateMessageFields(harmony, msg, fieldsToPopulate);
					// save message with extracted properties
					msg.SaveAs(destFile, rdoSaveAsType.olMSGUnicode);
				}
			}
			catch (Exception ex) {
				// On an exception the array is replaced only if nothing was collected; collected
				// fields are kept even when the final SaveAs fails.
				if (results.isEmptyOrNull()) {
					var token = "FormatMessage = "; // Should end with "FormatMessage = "S_OK""
					// Extracts the text after the token. For an exception message "x FormatMessage
					// = abc" the result is {"--error-message--", "abc"}; without the token the
					// second entry is empty.
					var errIdx = (ex.Message ?? string.Empty).IndexOf(token);
					results = new string[] { "--error-message--", errIdx >= 0 ? ex.Message.Substring(errIdx + token.Length) : "" };
				}
				Log.Warn(string.Format("Failed populating fields of '{0}' into '{1}'.", srcFile, destFile), ex);
			}

            if (Log.IsDebugEnabled) Log.DebugFormat("PopulateMessageFields [out]: src {0} is locked: {1}, dst {2} is locked: {3}", srcFile, com.daltedor.utils.Utils.isLockedFile(srcFile), destFile, com.daltedor.utils.Utils.isLockedFile(destFile));
		    return results;
		}

		/// <summary>
		/// Plain holder for a recipient's display name, SMTP address and recipient type, used while
		/// recipients are rebuilt.
		/// </summary>
		private class RecipentInfo {

		    public RecipentInfo(string name, string addr, int type) {
                this.Name = name;
                this.SmtpAddress = addr;
                this.RecipientType = type;
            }
        
            public string Name { get; private set; }
            public string SmtpAddress { get; private set; }
            public int RecipientType { get; private set; }
        }

		/// <summary>
		/// Builds a flat list: even indices are keys, odd ones values, and a pair is added only
		/// when its value is non-empty, except for the S/MIME flag and the smart-no-attach flag,
		/// which are always non-empty strings. fieldsToPopulate is a bit mask of
		/// PopulateFieldPermissions. In the Production bit the message is changed in place: an
		/// Exchange sender and non-SMTP recipients become SMTP entries. Any exception stops
		/// collection and the pairs gathered so far are returned.
		/// </summary>
		public static string[] PopulateMessageFields(IHarmony harmony, Redemption.RDOMail msg, int fieldsToPopulate) {
            var retList = new List<string>();
		    try {
		        // Each field group is tested separately with a bitwise AND, so callers can combine
		        // flags freely.
		        if ((fieldsToPopulate & PopulateFieldPermissions.Content) != 0)
		            addPropertyResult(retList, msg, "http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/content-type/0x0000001F");

                // Records whether the message arrived as an encrypted-message object, as "True" or
                // "False".
                addResult(retList, "harmon.ie.IsSMimeEncrypted", (msg is IRDOEncryptedMessage).ToString());
                if (Log.IsDebugEnabled) Log.DebugFormat("PopulateMessageFields: message {0}. Fields to populate: {1}", msg.Subject, fieldsToPopulate);

                // Diagnostic option: writes a copy of the message to a temp file and logs its path
                // before any sender or recipient change.
                if (harmony.ConfigurationProvider.EmailConfiguration.SaveTemporaryMessageOnUpload) {
                    var path = PathMethods.GetTempFileNameWithExtension("tmpitem");
                    msg.SaveAs(path, rdoSaveAsType.olMSGUnicode);
                    Log.InfoFormat("PopulateMessageFields: message is saved to file '{0}'", path);
                }

                #region Replacing Exchange addresses with SMTP addresses
                // Only senders whose email type starts with "EX" (case-insensitive) are rewritten;
                // other types are left as they are and only logged.
                if ((fieldsToPopulate & PopulateFieldPermissions.Production) != 0) {
                    var senderType = msg.SenderEmailType;
                    if (CultureUtils.StartsWithIgnoreCase(senderType, "EX")) {
                        using (var sender = msg.Sender.RefDisposer()) {
                            if (sender.Item == null) {
                                Log.ErrorFormat("PopulateMessageFields: No sender found for email '{0}'", msg.Subject);
                            } else {
                                if (Log.IsDebugEnabled)
                                    Log.DebugFormat(
                                        "PopulateMessageFields: Modifying email sender. Name: '{0}', SMTP address: '{1}'",
                                        string.IsNullOrEmpty(msg.SenderName) ? @"-- no sender name --" : msg.SenderName,
                                        sender.Item.SMTPAddress);
                                // With ResolveSMTPAddressOnSend the cached SMTP info is refreshed
                                // by address before use; otherwise the cached info is used
                                // directly.
                                if (harmony.ConfigurationProvider.EmailConfiguration.ResolveSMTPAddressOnSend) {
                                    var info = GetRefreshedSMTPInfo(harmony, sender.Item.Address, _addressCache.GetSMTPInfo(sender.Item));
                                    var oldSenderName = msg.SenderName;
                                    // A resolved name starting with "/" is not used as the
                                    // sender's display name, so the original name is kept.
                                    if (!info.Name.StartsWith("/"))
                                        msg.SenderName = info.Name;
                                    msg.SenderEmailAddress = info.SMTPAddress;
                                    msg.SenderEmailType = "SMTP";
                                    if (Log.IsDebugEnabled)
                                        Log.DebugFormat(
                                            "PopulateMessageFields: Resolved email sender. Subject:'{0}' email:'{1}' name:'{2}' original-name:'{3}'",
                                            msg.Subject, msg.SenderEmailAddress, msg.SenderName, oldSenderName);
                                } else {
                                    // Without refreshing, the cached SMTP address is assigned and
                                    // the sender name is replaced by the address entry's name only
                                    // when the current name starts with "/".
                                    var smtpAddress = msg.SenderEmailAddress = _addressCache.GetSMTPInfo(sender.Item).SMTPAddress;
                                    var oldSenderName = msg.SenderName;
                                    var newSenderName = oldSenderName;
                                    if (oldSenderName != null && oldSenderName.StartsWith("/"))
                                        msg.SenderName = newSenderName = sender.Item.Name;
                                    msg.SenderEmailType = "SMTP";
                                    if (Log.IsDebugEnabled)
                                        Log.DebugFormat("PopulateMessageFields: Resolved email sender. Subject:'{0}' email:'{1}' name:'{2}' original-name:'{3}'", msg.Subject, smtpAddress, newSenderName, oldSenderName);
                                }
                            }
                        }
                    } else {
                        if (Log.IsDebugEnabled) Log.DebugFormat(");PopulateMessageFields: Unmodified email sender. Subject:'{0}' type:'{1}'", msg.Subject, senderType);
                    }

                    Log.Debug("PopulateMessageFields: Resolving recipients");
                    // One disposer owns the Recipients collection for either strategy; the
                    // configuration chooses between a MAPI table query and per-recipient RDO
                    // resolution.
                    using (var disposer = new RefDisposer()) {
                        if (EmailConfiguration2.ResolveMessageFieldsWithMAPI.isTrue()) {
                            MAPIResolveRecipients(disposer, msg);
                        } else {
                            RDOResolveRecipients(harmony, disposer, msg);
                        }
                    }
                }
                #endregion

                // Always adds the smart-no-attach pair, because its value is a Boolean string that
                // is never empty.
                CopySmartNoAttach(msg, retList);
                if ((fieldsToPopulate & PopulateFieldPermissions.Categories) != 0)
                    addResult(retList, "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/cetegory/0x0000001F", msg.Categories);
                if ((fieldsToPopulate & PopulateFieldPermissions.SharepointLocation) != 0)
                    addResult(retList, "harmon.ie.saved-location", InnerGetSavedSharepointLocation(harmony, msg));
                if ((fieldsToPopulate & PopulateFieldPermissions.HTMLBody) != 0)
                    addResult(retList, "http://schemas.microsoft.com/mapi/proptag/0x10130102", FetchHTMLBody(harmony, msg));
                if ((fieldsToPopulate & PopulateFieldPermissions.EvaultData) != 0) 
                    CopyEvaultData(harmony, msg, retList);
		    } catch (Exception ex) {
                Log.Error("Exception caught in PopulateMessageFields", ex);
            }
		    return retList.ToArray();
		}

	    /// <summary>
	    /// Rebuilds the recipient list from a MAPI table read. If the read yields nothing the
	    /// recipients stay untouched. Otherwise all are cleared and only rows with a non-empty SMTP
	    /// address are re-added as SMTP recipients with their original type, so rows without one
	    /// are dropped.
	    /// </summary>
	    private static void MAPIResolveRecipients(RefDisposer disposer, RDOMail msg) {
	        var recipInfo = ResolveRecipientsSMTPAddresses(msg);
	        if (recipInfo == null || recipInfo.Count == 0) return;

	        var recips = msg.Recipients.RefSave(disposer);
	        // Clear runs only after every row has been read, since the read uses the same
	        // Recipients collection.
	        recips.Clear();
            foreach (var ri in recipInfo)
            {
                if (ri.SmtpAddress.NotEmpty())
                    recips.AddEx(ri.Name, ri.SmtpAddress, "SMTP", ri.RecipientType).RefRelease();
            }
        }

        /// <summary>
        /// Replaces each non-SMTP recipient that has a usable SMTP address with an SMTP entry of
        /// the same name and type. Replacements are appended after the loop, so converted
        /// recipients end up after the untouched ones.
        /// </summary>
        private static void RDOResolveRecipients(IHarmony harmony, RefDisposer disposer, RDOMail msg)
        {
            var rdRecips = msg.Recipients.RefSave(disposer);
            var resolvedRecips = new List<RecipentInfo>();
            // Recipients are 1-based, and the bound re-reads Count on each pass because deletions
            // shrink the collection.
            for (var i = 1; i <= rdRecips.Count; i++)
            {
                using (var recips = rdRecips.Item(i).RefDisposer())
                {
                    var currRecipAddressEntry = recips.Item.AddressEntry.RefSave(recips);
                    var smtpInfo = _addressCache.GetSMTPInfo(currRecipAddressEntry);
                    if (Log.IsDebugEnabled)
                        Log.DebugFormat("RDOResolveRecipients: smtp info: {0} {1}", smtpInfo.Name, smtpInfo.SMTPAddress);
                    if (harmony.ConfigurationProvider.EmailConfiguration.ResolveSMTPAddressOnSend)
                    {
                        smtpInfo = GetRefreshedSMTPInfo(harmony,
                                        smtpInfo.SMTPAddress, smtpInfo);
                        if (Log.IsDebugEnabled)
                            Log.DebugFormat("RDOResolveRecipients: refreshed smtp info: {0} {1}", smtpInfo.Name, smtpInfo.SMTPAddress);
                    }

                    // Recipients already of type SMTP (case-insensitive) are left in place; others
                    // are converted only when an SMTP address is known.
                    if (!"smtp".EqualsIgnoreCase(currRecipAddressEntry.Type) &&
                        smtpInfo != null && smtpInfo.SMTPAddress.NotEmpty())
                    {
                        // If the resolved address starts with "/", the recipient's own SMTPAddress
                        // is used instead.
                        var smtpAddress = smtpInfo.SMTPAddress.StartsWith("/")
                                            ? recips.Item.SMTPAddress
                                            : smtpInfo.SMTPAddress;
                        var ri = new RecipentInfo(recips.Item.Name, smtpAddress, recips.Item.Type);
                        if (Log.IsDebugEnabled)
                            Log.DebugFormat("RDOResolveRecipients: recipient info: {0} {1} {2}", ri.Name, ri.SmtpAddress, ri.RecipientType);

                        resolvedRecips.Add(ri);
                        recips.Item.Delete();
                        // Deleting item i shifts the next recipient into position i, so the index
                        // is stepped back to visit it. Example: with three recipients, deleting
                        // the first makes the old second one item 1, which is checked next.
                        i--;
                    }
                }
            }
            foreach (var ri in resolvedRecips)
                rdRecips.AddEx(ri.Name, ri.SmtpAddress, "SMTP", ri.RecipientType).RefRelease();
        }

		/// <summary>
		/// Reverses the marking: removes save categories, resets the icon, deletes the stored
		/// location and saves. A null item is ignored.
		/// </summary>
		public static void UnmarkOutlookItem(MailItem item) {
			if(item == null) return;
			
			// Categories may be separated by commas or semicolons; the kept ones are rejoined with
			// commas only.
			var categories = item.Categories.Split(',', ';');
			var onlyUserCategories = categories.Where(c => !HasSaveToOutlookCategory(c));
			item.Categories = String.Join(",", onlyUserCategories.ToArray());
			// -1 as icon index sets the icon back from the one chosen during marking.
			item.PropertyAccessor.SetProperty(PR_ICON_INDEX, -1);

			var obvaroPropItem = item.ItemProperties[SharePointLocation];
			if(obvaroPropItem != null)
				obvaroPropItem.Delete();

			item.Save();
		}

		public static bool HasSaveToOutlookCategory(MailItem item) {
			return item != null && HasSaveToOutlookCategory(item.Categories);
		}

		/// <summary>
		/// Builds the fixed part of the category text by formatting DisplayStrings.OutlookCategory
		/// with empty arguments and stripping the "[]" and "''" that remain, then tests for that
		/// text as an ordinal substring of the given category string.
		/// </summary>
		public static bool HasSaveToOutlookCategory(string category) {
			var firstCatVal = string.Format(DisplayStrings.OutlookCategory, string.Empty, string.Empty);
			firstCatVal = firstCatVal.Replace("[]", string.Empty).Replace("''", string.Empty);
			
			return category.IndexOf(firstCatVal) != -1;
		}

		public static void MarkItem(IHarmony harmony, IOutlookItem item, ILocation location) {
			MarkItem(harmony, item, location, false);
		}

		/// <summary>
		/// Marks an uploaded item as saved to a location: optional category, optional icon and, for
		/// non-attachments in online locations, the serialized location property. Null item or
		/// location does nothing, and every failure is logged as a warning rather than thrown. The
		/// item is not saved here; MarkItemAndSave does that.
		/// </summary>
		public static void MarkItem(IHarmony harmony, IOutlookItem item, ILocation location, bool isAttachment) {
			Log.DebugFormat("MarkItem harmony={0}, item={1}, location={2}", harmony, item == null ? null : item.Subject, 
			                location == null ? null : location.BreadCrumb);
			if (item == null || location == null)
				return;
			try
			{
				// Category and icon are both gated by MarkUploadedMessage, while the location
				// property below is written whatever that setting is.
				if (UploadConfiguration.MarkUploadedMessage.isTrue())
				{
					if (UploadConfiguration.SetCategoryOnUploadedMessage.isTrue())
					{
						item.AddCategory(
							string.Format(isAttachment ? DisplayStrings.OutlookCategoryAttachment : DisplayStrings.OutlookCategory,
							              location.CategoryTitle, location.BreadCrumb));
					}

					var markIcon = UploadConfiguration.SetIconOnUploadedMessage.isTrue();	
					// The icon is set only for items in Exchange stores, not for attachment
					// marking, and not for eVault or S/MIME items.
					if (markIcon && ((MAPIFolder)item.Parent).Store.ExchangeStoreType != OlExchangeStoreType.olNotExchange &&
						!isAttachment && !isSpecialItem(item, SpecialItemTypes.Evault | SpecialItemTypes.SMime))
					{
						// With declare-record enabled, non-draft mails get a declare-record icon
						// chosen by their last verb; drafts and non-mail items get the plain saved
						// icon.
						if (SidebarConfiguration.EnableDeclareRecordAction.isTrue() && item.NativeItem is MailItem && !isDraftMail(harmony, item.NativeItem as MailItem))
							SetDeclareRecordIcon(item);
						else
							item.IconIndex = (int)OutlookMailIconsUsedByObvaro.SaveItem;
						
						Log.DebugFormat("Item '{0}' successfuly marked", item.Subject);
					}
				    else {
                        if (Log.IsDebugEnabled && !isAttachment && markIcon) Log.DebugFormat("Decide not to mark email '{0}', ExchangeStoreType={1}, isEvaultItem={2}", item.Subject, ((MAPIFolder)item.Parent).Store.ExchangeStoreType != OlExchangeStoreType.olNotExchange, isSpecialItem(item, SpecialItemTypes.Evault | SpecialItemTypes.SMime));
				    }
				}
				// Offline locations and attachment marking never write the location property, and
				// it is written only when SaveSharepointLocation is on and the item is a MailItem.
				if(!isAttachment && !location.IsOffline) {
					if(harmony.getEmailConfiguration().SaveSharepointLocation && item.NativeItem is MailItem) {
                        Log.DebugFormat("Setting sharepoint location");
					    item.SharePointLocation = SerializeLocationData(location);
					}
				}
			}
			catch(Exception ex)
			{
				Log.Warn("Failed marking item", ex);
			}
		}

		/// <summary>
		/// Picks the icon from LastVerbExecuted: forward gives the forwarded variant, reply or
		/// reply-all the reply variant, anything else the base declare-record icon.
		/// </summary>
		public static void SetDeclareRecordIcon(IOutlookItem item)
		{
			int lastVerb = item.LastVerbExecuted;

			if (lastVerb == EXCHIVERB_FORWARD)
				item.IconIndex = (int)OutlookMailIconsUsedByObvaro.DeclareRecordFwd;
			else if(lastVerb == EXCHIVERB_REPLYTOSENDER || lastVerb == EXCHIVERB_REPLYTOALL)
				item.IconIndex = (int)OutlookMailIconsUsedByObvaro.DeclareRecordReply;
			else
				item.IconIndex = (int)OutlookMailIconsUsedByObvaro.DeclareRecord;
		}

		/// <summary>
		/// Verb values compared against LastVerbExecuted by SetDeclareRecordIcon.
		/// </summary>
		public static readonly int EXCHIVERB_REPLYTOSENDER = 102;
		public static readonly int EXCHIVERB_REPLYTOALL = 103;
		public static readonly int EXCHIVERB_FORWARD = 104;

		/// <summary>
		/// True when the index is one of the values defined in OutlookMailIconsUsedByObvaro.
		/// </summary>
		public static bool IsIconSetByHarmony(int index){
		    return Enum.IsDefined(typeof(OutlookMailIconsUsedByObvaro), index);
		}

		public static string SerializeLocationData(ILocation location) {
			return SerializeLocationData(location.ModuleName, location.User, location.Serialize);
		}

		/// <summary>
		/// Joins the parts with LocationDataSeparator: module "M", user "U", location "L" give M,
		/// separator, U, separator, L.
		/// </summary>
		public static string SerializeLocationData(string module, string user, string serializedLocation) {
			return string.Format("{1}{0}{2}{0}{3}", LocationDataSeparator, module, user, serializedLocation);
		}

		public static void MarkItemAndSave(IHarmony harmony, IOutlookItem item, ILocation location)
		{
			MarkItemAndSave(harmony, item, location, false);
		}

		/// <summary>
		/// Marks first, then saves; a save failure is logged, not thrown.
		/// </summary>
		public static void MarkItemAndSave(IHarmony harmony, IOutlookItem item, ILocation location, bool isAttachment)
		{
			MarkItem(harmony, item, location, isAttachment);
			try
			{
				item.Save();
			}
			catch (Exception ex)
			{
				LogMethods.Error(Log, ex, "Failed to save item.");
			}
		}

		/// <summary>
		/// Only paths with the "Outlook:" prefix are checked; any other path, or a failed session,
		/// gives false.
		/// </summary>
		public static bool FolderContainsEvaultItems(IHarmony harmony, string folderPath) {
			if (folderPath.StartsWith(OutlookFolderNamePrefix)) {
				var stripped = folderPath.Substring(OutlookFolderNamePrefix.Length);
				var session = CreateRdoSession(harmony.Application);
				if(session == null) {
                    Log.Error(string.Format("Leaving FolderContainsEvaultItems. Cannot create session"));
                    return false;
                }
                using (session.RefDisposer())
                using (var folder = session.GetFolderFromPath(stripped).RefDisposer()) {
	                if (null != folder.Item)
		                return CollectionContainsEvaultItems(harmony, folder.Item.Items.RefSave(folder).SafeEnum());
				}
			}
			return false;
		}

		public static bool SelectionContainsEvaultItems(IHarmony harmony, Selection selection) {
			return CollectionContainsEvaultItems(harmony, selection.SafeEnum());
		}

		/// <summary>
		/// The answer comes from the first element that is a Redemption mail or an Outlook
		/// MailItem; later elements are examined only when earlier ones are of other types or
		/// throw. An empty collection gives false.
		/// </summary>
		public static bool CollectionContainsEvaultItems<T>(IHarmony harmony, IEnumerable<T> collection) {
			foreach (var x in collection) {
				try {
					// Redemption objects are tested with the property checks in isEvaultItem;
					// Outlook items are wrapped and tested with isSpecialItem.
					if(x is IRDOMail) { // Redemption
						return isEvaultItem(x as IRDOMail);
					}

					if(x is MailItem) {
						using (var item = harmony.CreateOutlookItem(x))
						{
							return isSpecialItem(item, SpecialItemTypes.Evault);
						}
					}
				}
				catch(Exception ex) {
					Log.Error("Exception caught in MailUtils.SelectionContainsEvaultItems", ex);
				}
			}
			return false;
		}

		/// <summary>
		/// Marks, marks the parent of, or deletes selected items, matching them to the dictionary
		/// by internet message id.
		/// </summary>
		public static void ProcessSelection(IHarmony harmony, Selection selection, IDictionary<string, ILocation> itemsAndLocations, ProcessItemAction actions) {
            var emailConfig = harmony.getEmailConfiguration(); 
			// Returns early when no delete is requested and neither marking, parent marking nor
			// location saving is configured, so nothing would change.
			if ((actions & ProcessItemAction.Delete) == 0 &&
				UploadConfiguration.MarkUploadedMessage.isFalse() &&
				!emailConfig.MarkParentOfAttachment &&
				!emailConfig.SaveSharepointLocation
			)
				return;

			Log.DebugFormat("ProcessSelection harmony={0}, selection={1}, itemsAndLocations={2}, actions{3}", harmony, selection, itemsAndLocations, actions);
			foreach(var x in selection.SafeEnum()) {
				try{
                    // The internet message id is the dictionary key; an item without one gets
                    // whatever SafeGetProperty returns, which is then looked up like any other
                    // key.
                    var inetMsgId = GetInternetMessageId(x);
				    Log.DebugFormat("ProcessSelection inetMsgId={0}", inetMsgId);
					// Marking runs for any action set other than Delete alone.
					if (actions != ProcessItemAction.Delete) {
						using (var item = harmony.CreateOutlookItem(x)) {
							if (null != item) {
								ILocation loc;
								if (itemsAndLocations.TryGetValue(inetMsgId, out loc) && null != loc) {
								    Log.DebugFormat("ProcessSelection inetMsgId={0} location={1}", inetMsgId, loc.BreadCrumb);
									MarkItemAndSave(harmony, item, loc);
								}
								else if ((actions & ProcessItemAction.MarkParent) != 0 && Coll.notEmpty(itemsAndLocations)) {
									// With MarkParent set and no match, the item is marked with
									// the first dictionary entry's location as an attachment
									// parent, so no icon or location property is written.
									MarkItemAndSave(harmony, item, itemsAndLocations.First().Value, true);
								}
							}
						}
					}
				    if ((actions & ProcessItemAction.Delete) == ProcessItemAction.Delete) {
						if (itemsAndLocations.ContainsKey(inetMsgId)){ // DO NOT REMOVE - IT WILL DELETE PARENT IF ATTACHMENT
							DeleteItem(x);
						}
					}
				}
				catch(Exception ex) {
					Log.Error("Exception caught in ProcessSelection", ex);
				}
			} 
		}

		/// <summary>
		/// Here the dictionary keys are Outlook entry ids passed to GetItemFromID, unlike
		/// ProcessSelection, which uses internet message ids. Only the Mark action is handled, and
		/// each failing entry is logged while the rest continue.
		/// </summary>
		public static void ProcessItemsByIds(IHarmony harmony, IDictionary<string, ILocation> itemsAndLocations, ProcessItemAction actions) {
			using(var session = harmony.Application.Session.RefDisposer()) {
				foreach(var item in itemsAndLocations) {
					try{
						if ((actions & ProcessItemAction.Mark) == ProcessItemAction.Mark) {
							using(var comItem = harmony.CreateOutlookItem(session.Item.GetItemFromID(item.Key))) {
								if (null != comItem && item.Value != null) {
									MarkItemAndSave(harmony, comItem, item.Value);
								}
							}
						}
					}
					catch(Exception ex) {
						Log.Error("Exception caught in ProcessItemsByIds", ex);
					}
				}
			}
		}

		/// <summary>
		/// Opens the item by entry id, adds the category and saves; failures propagate to the
		/// caller.
		/// </summary>
		public static void AddCategoryById(IHarmony harmony, string id, string category) {
			using(var session = harmony.Application.Session.RefDisposer()) {
				var comItem = session.Item.GetItemFromID(id).RefSave(session);
				using (var item = harmony.CreateOutlookItem(comItem)) {
					if (null != item) {
						item.AddCategory(category);
						item.Save();
					}
				}
			}
		}


		/// <summary>
		/// An RDO mail counts as eVault when its content class is a case-insensitive suffix of the
		/// expected value, or when any of the Archive ID, Saveset ID or Original Message Class
		/// named properties is non-empty.
		/// </summary>
		public static bool isEvaultItem(IRDOMail msg) {
			var val = msg.GetProperty(EvaultPidNameContentClass);
			var ret = (val.NotEmpty() && EvaultPidNameContentClassExpectedValue.EndsWithIgnoreCase(val)) ||
						msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Archive ID").NotEmpty() ||
						msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Saveset ID").NotEmpty() ||
						msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Original Message Class").NotEmpty();

			if (Log.IsDebugEnabled) Log.DebugFormat("IsEvaultItem: message {0} is recognized as {1}eVault item", msg.Subject ?? msg.ConversationTopic, (ret ? "an " : "a non-"));
			return ret;
		}

		public static bool IsSMimeItem(this IOutlookItem msg)
        {
            var val = msg.GetProperty("http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/content-type/0x0000001F");
            return val.ContainsIgnoreCase("pkcs7-mime");
        }
        
		/// <summary>
		/// type is a flag set. The S/MIME test runs first and short-circuits; the eVault test
		/// repeats the property checks of isEvaultItem on an Outlook item. A mask with neither flag
		/// gives false.
		/// </summary>
		public static bool isSpecialItem(IOutlookItem msg, SpecialItemTypes type)
		{
		    // S/MIME is detected by a content-type containing "pkcs7-mime", ignoring case.
		    if ((type & SpecialItemTypes.SMime) != 0 && msg.IsSMimeItem()) return true;

		    if ((type & SpecialItemTypes.Evault) == 0) return false;
		    var val = msg.GetProperty(EvaultPidNameContentClass);
            var ret = (val.NotEmpty() && EvaultPidNameContentClassExpectedValue.EndsWithIgnoreCase(val)) ||
                        msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Archive ID").NotEmpty() ||
                        msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Saveset ID").NotEmpty() ||
                        msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Original Message Class").NotEmpty();
		    if (Log.IsDebugEnabled) Log.DebugFormat("IsEvaultItem: message {0} is recognized as {1}eVault item", msg.Subject ?? msg.ConversationTopic, (ret ? "an " : "a non-"));
			
			return ret;
		}

		/// <summary>
		/// Gathers identifiers used to match an Outlook item: internet message id (empty if
		/// absent), conversation index as undashed URL-encoded hex, subject, and sender email
		/// (empty without a sender).
		/// </summary>
		public static void GenerateOutlookItemParams(IOutlookItem item, out string conversationIndex, out string internetMessageId, out string senderEmailAddress, out string subject)
		{
			internetMessageId = item.GetProperty(PR_INTERNET_MESSAGE_ID) ?? string.Empty;
			conversationIndex = byteArrayToString(item.ConversationIndex);
			subject = item.Subject;
			var senderPerson = item.GetSender();
			senderEmailAddress = senderPerson != null ? senderPerson.Email : string.Empty;
            if (Log.IsDebugEnabled) Log.DebugFormat("MailUtils.GenerateOutlookItemParams: internet message id: '{0}', conversationIndex: '{1}', subject: '{2}', senderEmail: '{3}'", internetMessageId, conversationIndex, subject, senderEmailAddress);
		}

		/// <summary>
		/// Converts bytes to hex without dashes: {0x01, 0xAB} gives "01-AB", then "01AB", then URL
		/// encoding, which leaves hex digits unchanged. Null gives an empty string.
		/// </summary>
		private static string byteArrayToString(byte[] arr) 
		{
            if (arr == null) return string.Empty;
            
			var converted = BitConverter.ToString(arr);
			converted = converted.Replace("-", string.Empty);
            converted = com.daltedor.utils.Utils.URLEncode(converted);
			return converted;
		}
        
		/// <summary>
		/// Reads the internet message id of any Outlook COM item through SafeGetProperty.
		/// </summary>
		public static string GetInternetMessageId(object item) {
		    return SafeGetProperty(item, PR_INTERNET_MESSAGE_ID);
		}

		// Convert Exchange address to SMTP address on upload.
		private static List<RecipentInfo> ResolveRecipientsSMTPAddresses(RDOMail mail)
		{
		    // Reads the recipients through a MAPI table SQL query and returns one RecipentInfo per
		    // row that could be read. It does not modify the recipients itself.
		    var info = new List<RecipentInfo>();
			MAPITable mapiTable = null;
			Recordset adoRecordSet = null;
            var recips = mail.Recipients;
			try
			{
			    mapiTable = recips.MAPITable;
				// Column aliases match the constant names so the Fields lookups below can use
				// them; the table is queried as mapiTableRecipients.
				var sqlStr = string.Format("SELECT \"{0}\" AS PR_SMTP_ADDRESS, \"{1}\" AS PR_DISPLAY_NAME,  \"{2}\" AS PR_RECIPIENT_TYPE from mapiTableRecipients",
				            PR_SMTP_ADDRESS, PR_DISPLAY_NAME, PR_RECIPIENT_TYPE);
				adoRecordSet = mapiTable.ExecSQL(sqlStr) as Recordset;
				string addr = null, name = null;
			    var type = 0;
				// A null recordset ends the loop at once and gives an empty list.
				while (adoRecordSet != null && !adoRecordSet.EOF) {
				    try {
				        addr = adoRecordSet.Fields["PR_SMTP_ADDRESS"].Value as string;
				        name = adoRecordSet.Fields["PR_DISPLAY_NAME"].Value as string;
				        type = (int) adoRecordSet.Fields["PR_RECIPIENT_TYPE"].Value;
                        info.Add(new RecipentInfo(name, addr, type)); 
				    }
                    catch (Exception ex) {
                        var msg = string.Format("Exception caught in ResolveRecipientsSMTPAddresses for {0} {1} {2}", addr, name, type);
                        Log.Error(msg, ex);
                    }
				    finally {
				        // The finally block resets the row variables so the next failure log does
				        // not show the previous row's values, and it always advances, so a bad row
				        // is skipped rather than retried forever.
				        addr = name = string.Empty;
				        type = -1;

				        adoRecordSet.MoveNext();
				    }
				}
			}
			finally
			{
				// We have to release dispatch pointer in specific order: recordset, then mapitable and then rdorecipients
				// Use RefRelease to release single reference from each dispatch pointer created
				// we cannot use RefDisposer here because we are releasing RDORecipients from RDOMail that will be release in the end
				// of UploadMessage method we will release from method collection all resources
				// Redemption contain in RDORecipients hidden instance of session and we don't have access to it.
				recips.RefRelease();
				mapiTable.RefRelease();
				adoRecordSet.RefRelease();
			}
			return info;
		}

		/// <summary>
		/// Writes the folder's items, including all subfolders, as a flat text file of triples
		/// (entry id, file name, parent path). In every case, error or not, it signals eventName in
		/// the finally block so a waiting process resumes.
		/// </summary>
		public static void GetOutlookFolderContent(Application application, string folderPath, string destFile, string eventName, bool useSync) {
		    try {
		        if (folderPath.StartsWith(MailUtils.OutlookFolderNamePrefix)) {
		            var stripped = folderPath.Substring(MailUtils.OutlookFolderNamePrefix.Length);
		            Log.Debug(string.Format("Entering GetOutlookFolderContent. Folder path: {0}", folderPath));
		            var session = MailUtils.CreateRdoSession(application);
                    if (session == null) {
                        Log.Error(string.Format("Leaving GetOutlookFolderContent. Cannot create session"));
                        return;
                    }
                    using (var folder = session.GetFolderFromPath(stripped).RefDisposer()) {
		                // Only RDOFolder2 folders are listed; otherwise the user sees an error
		                // message box and no file is written.
		                if (folder.Item is RDOFolder2) {
		                    var items = new List<string>();
		                    MailUtils.ListFolderItems((RDOFolder2) folder.Item, items, stripped, useSync);
		                    // An empty result writes no file at all, so the reader must handle a
		                    // missing destFile.
		                    if (items.Count > 0) {
		                        Log.Debug(string.Format("In GetOutlookFolderContent. {0} entries passed for analysis",
		                            items.Count));
		                        File.WriteAllLines(destFile, items.ToArray());
		                    }
		                }
		                else {
		                    BiDiMessageBox.Show(
		                        DisplayStrings.ItemNameLocaleProblem,
		                        DisplayStrings.FolderCreationFailed,
		                        MessageBoxButtons.OK,
		                        MessageBoxIcon.Error,
		                        MessageBoxDefaultButton.Button1); // could not create the folder.
		                }
		            }
                    Log.Debug(string.Format("Leaving GetOutlookFolderContent. Folder path: {0}", folderPath));
		        }
		    } catch (Exception ex) {
		        Log.Error("Exception caught in GetOutlookFolderContent", ex);
		    } finally {
                // Signals the event even on exceptions or early returns, such as a failed session.
                SetNamedEvent(eventName);
            }
		}

		/// <summary>
		/// Writes one line per folder in the subtree, parent before children, and signals eventName
		/// afterwards whatever the outcome.
		/// </summary>
		public static void GetOutlookFoldersTree(Application application, string folderPath, string destFile, string eventName) {
		    try {
		        var items = new List<string>();
		        if (folderPath.StartsWith(MailUtils.OutlookFolderNamePrefix)) {
		            var stripped = folderPath.Substring(MailUtils.OutlookFolderNamePrefix.Length);
                    var session = MailUtils.CreateRdoSession(application);
                    if (session == null) {
                        Log.Error(string.Format("Leaving GetOutlookFolderContent. Cannot create session"));
                        return;
                    }
                    using (var folder = session.GetFolderFromPath(stripped).RefDisposer()) {
		                GetOutlookFolderTree(folder.Item, items, string.Empty);
		            }
		            File.WriteAllLines(destFile, items.ToArray());
		        }
		    } catch (Exception ex) {
		        Log.Error("Exception caught in GetOutlookFoldersTree", ex);
		    } finally {
                SetNamedEvent(eventName);
		    }
		}

		/// <summary>
		/// Depth-first recursion: each folder adds its path, then recurses with that path plus a
		/// backslash. Example: root "Inbox" with child "A" gives "Inbox" then "Inbox\A".
		/// </summary>
		private static void GetOutlookFolderTree(IRDOFolder folder, IList<string> folders, string path) {
            // Backslashes inside a folder name are replaced so that only the added separators
            // split path levels.
            var folderPath = path + folder.Name.Replace("\\", com.daltedor.utils.Utils.BackslashReplaceString);
            folders.Add(folderPath);
            foreach (var f in folder.Folders.SafeEnum()) {
                GetOutlookFolderTree(f, folders, folderPath + "\\");
            }
        }

		/// <summary>
		/// Unescapes the path and compares it, with and without the "Outlook:" prefix, against the
		/// full path of the public folders root. The result comes from the first account whose
		/// public folder lookup returns a folder; errors and no match give false.
		/// </summary>
		public static bool IsPublicFolder(Application application, string folderPath) {
			try{
				var currentFolder = GetUnescapedString(folderPath);

                Log.DebugFormat("IsPublicFolder() called for folder {0}\n", currentFolder);
                foreach(Account account in application.Session.Accounts.SafeEnum()) {
                    var folder = (MAPIFolder) account.Session.GetDefaultFolder(OlDefaultFolders.olPublicFoldersAllPublicFolders);

						
					if (folder != null) {
						// The parent of "All Public Folders" is used as the root when present, so
						// the whole public tree counts.
						var rootFolder = (MAPIFolder)(((MAPIFolder) folder).Parent ?? folder);
						var prefixedFolderPath = OutlookFolderNamePrefix + rootFolder.FullFolderPath;
						return currentFolder.StartsWith(rootFolder.FullFolderPath) || currentFolder.StartsWith(prefixedFolderPath);
					}
                }
			}
			catch(Exception ex) {
                Log.Error("Exception caught in IsPublicFolder()", ex);
			}
			return false;
		}

        /// <summary>
        /// Bounds-checked prefix compare of dst against src at offset start; a dst that would run
        /// past the end gives false.
        /// </summary>
        private static bool ArrayStartsWith(byte[] src, int start, byte[] dst) {
            if (start + dst.Length > src.Length) return false;
            for (var i = 0; i < dst.Length; i++) if (src[start + i] != dst[i]) return false;
            return true;
        }

        /// <summary>
        /// ASCII bytes of the RTF control word \fromhtml, whose presence marks RTF that wraps HTML.
        /// </summary>
        private static readonly byte[] IsHTMLRTFKey = new ASCIIEncoding().GetBytes("\\fromhtml");
        
        /// <summary>
        /// Looks for the marker starting at any of the first 1000 byte offsets only; a marker
        /// starting later is not found. Null gives false.
        /// </summary>
        public static bool IsHTMLRTF(byte[] rtfBody) {
            if (rtfBody == null) return false;
            for (var ndx = 0; ndx < 1000 && ndx < rtfBody.Length; ndx++) if (ArrayStartsWith(rtfBody, ndx, IsHTMLRTFKey)) return true;
            return false;
        }

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle")]
        private static extern bool CloseEventHandle(IntPtr handle);

        /// <summary>
        /// Opens an existing named Win32 event by name and sets it to wake a waiter; an empty name
        /// does nothing.
        /// </summary>
        public static void SetNamedEvent(string eventName) {
            if (eventName.NotEmpty()) {
                // EVENT_ALL_ACCESS
                var req = 0x1F0003u;
                var hEvent = Win32.OpenEventW(req, false, eventName);
                var err = Marshal.GetLastWin32Error();
                // Opening failure with an error code throws, which propagates out of the finally
                // blocks that call this method.
                if (hEvent == IntPtr.Zero && err != 0) throw new ApplicationException(string.Format("Opening event '{0}' failed with error code '{1}'", eventName, err));

                try {
                    // SetEvent returning zero is only logged; the handle is still closed in the
                    // finally block.
                    if (Win32.SetEvent(hEvent) == 0) {
                        var msg = string.Format("Setting named event '{0}' failed with error code '{1}'", eventName, Marshal.GetLastWin32Error());
                        Log.Error(msg);
                    }
                } finally {
                    if (hEvent != IntPtr.Zero) CloseEventHandle(hEvent);
                }
            }
        }

        /// <summary>
        /// Tries URI unescaping first; a UriFormatException falls back to HTML decoding, and any
        /// other exception returns the input unchanged.
        /// </summary>
        public static string GetUnescapedString(string s) {
            try {
                return Uri.UnescapeDataString(s);
            } catch(UriFormatException) {
                return HttpUtility.HtmlDecode(s);
            } catch(Exception) {
                return s;
            }
        }

		/// <summary>
		/// Mirror of GetUnescapedString: URI escaping, then HTML encoding on UriFormatException,
		/// then the input as is.
		/// </summary>
		public static string GetEscapedString(string s) {
			try {
				return Uri.EscapeDataString(s);
			} catch (UriFormatException) {
			    return HttpUtility.HtmlEncode(s);
			} catch (Exception) {
				return s;
			}
		}

		/// <summary>
		/// Lists the folder's own items, then recurses into subfolders, extending parentPath with a
		/// backslash and the escaped subfolder name. For example, subfolder "a b" under "Inbox"
		/// gives "Inbox\a%20b".
		/// </summary>
		private static void ListFolderItems(RDOFolder2 folder, IList<string> items, string parentPath, bool useSync) {
		    Log.Debug(string.Format("Entering ListFolderItems. Parent folder path: {0}", parentPath));
            if (useSync)
                ListFolderDocumentsSync(folder, items, parentPath);
            else
                ListFolderDocuments(folder, items, parentPath);
            using (var folders = folder.Folders.RefDisposer())
                foreach (RDOFolder f in folders.Item.SafeEnum()) ListFolderItems(f as RDOFolder2, items, parentPath + '\\' + GetEscapedString(f.Name), useSync);
            Log.Debug(string.Format("Leaving ListFolderItems. Parent folder path: {0}", parentPath));
        }

	    /// <summary>
	    /// Uses the Exchange synchronizer's item list instead of the folder's Items collection and
	    /// emits the same triples.
	    /// </summary>
	    private static void ListFolderDocumentsSync(RDOFolder2 folder, IList<string> items, string parentPath) {
	        using (var synchronizer = folder.ExchangeSynchonizer.RefDisposer()) {
	            // An empty sync state is passed, so the synchronizer enumerates the folder's items
	            // from the start.
	            var syncMessages = synchronizer.Item.SyncItems("").RefSave(synchronizer);
	            foreach (RDOSyncMessageItem si in syncMessages.SafeEnum()) {
	                items.Add(si.EntryID);
	                var mail = si.Item.RefSave(synchronizer);
	                // Document items keep their subject as file name; other items get ".msg"
	                // appended, for example "Report.msg".
	                items.Add(mail.SubjectOrUntitled() + (mail is RDODocumentItem ? string.Empty : MailUtils.MsgFileExtension));
	                items.Add(parentPath);
	            }
	        }
	    }

	    /// <summary>
	    /// Emits three list entries per item, in a fixed order: entry id, file name, parent path.
	    /// Readers rely on this grouping of three.
	    /// </summary>
	    private static void ListFolderDocuments(RDOFolder2 folder, IList<string> items, string parentPath) {
            using (var rdoItems = folder.Items.RefDisposer()) {
                foreach (IRDOMail it in rdoItems.Item.SafeEnum()) {
                    items.Add(it.EntryID);
                    items.Add(it.SubjectOrUntitled() + (it is RDODocumentItem ? string.Empty : MailUtils.MsgFileExtension));
                    items.Add(parentPath);
                }
            }
        }

		public static string SubjectOrUntitled(this IRDOMail e) {
			var s = e.Subject;
			return s.NotEmpty() ? s : Untitled;
		}

	    [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String)")]
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String,System.StringComparison)")]
	    public static Dictionary<string, List<string>> GetItemLinks(this IOutlookItem item, Regex linkPattern) {
			Dictionary<string, List<string>> links = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

			if(item != null) {
				if (item.Document != null)
					AddItemLinks(item.Document, links);
				else if (item.BodyFormat == OlBodyFormat.olFormatHTML && ((string)item.HTMLBody).NotEmpty())
					AddLinksFromMatches(linkPattern.Matches(item.HTMLBody), links);
				else if (((string)item.Body).NotEmpty())
					AddLinksFromMatches(linkPattern.Matches(item.Body), links);
			}
			return links;
		}

		private static void AddTitle(Dictionary<string, List<string>> links, string link, string title) {
			if (link.NotEmpty()) {
				link = link.TrimEnd('/');
				List<string> titles;
				links.TryGetValue(link, out titles);
				if (titles == null)
					titles = links[link] = new List<string>();
				titles.Add(title);
			}
		}

		/// <summary>
		/// Takes each Word hyperlink's address as the key and its display text as the title; a
		/// failing hyperlink is logged and skipped.
		/// </summary>
		private static void AddItemLinks(_Document doc, Dictionary<string, List<string>> links) {
			try {
				using (var htCol = doc.Hyperlinks.RefDisposer())
				{
					foreach (Hyperlink ht in htCol.Item.SafeEnum())
					{
						try
						{
							AddTitle(links, ht.Address, ht.TextToDisplay);
						} catch (Exception e) {
							Log.Error("AddItemLinks: failed adding title from hyperlink", e);
						}
					}
				}
			} catch (Exception e) {
				Log.Error("AddItemLinks: failed extracting item from hyperlinks collection", e);
			}
		}

	    [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String)")]
		[SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.IndexOf(System.String,System.StringComparison)")]
		private static void AddLinksFromMatches(MatchCollection matchCollection, Dictionary<string, List<string>> links) {
			// Empty matches are dropped before processing.
			foreach (var rg in matchCollection.Cast<Match>().Where(m => m.Value.NotEmpty()).Select(m => m.Value)) {
				var link = rg;
				// Cuts the match at the first '<' after position 0, removing markup the pattern
				// let through; the unescaped link becomes its title.
				if (link.IndexOf("<") > 0) link = rg.Substring(0, link.IndexOf("<"));
				AddTitle(links, link, System.Uri.UnescapeDataString(link));
			}
		}

		/// <summary>
		/// Saves the message with the given entry id as a Unicode .msg file and returns true on
		/// success. The named event is signaled in every case.
		/// </summary>
		public static bool SaveMessageToFile(Application application, String itemID, string destFile, string eventName) {
		    if (Log.IsDebugEnabled) Log.DebugFormat("SaveMessageToFile: start .message ID: '{0}', dest file: '{1}', event name: '{2}'", itemID, destFile, eventName);
		    try {
		        using (var session = CreateRdoSession(application).RefDisposer()) {
					if (null == session.Item) return false;
					var msg = MailUtils.GetMessageFromID(session.Item, itemID);
					if (msg == null) {
						Log.Error("SaveMessageToFile: message with ID " + itemID + "not found.");
						return false;
					}
					if (Log.IsDebugEnabled)
						Log.DebugFormat("SaveMessageToFile: message body format: {0}", msg.BodyFormat);
					// RDO for some reason problems when accessing some properties when unsent
					msg.RefSave(session);
					// Only unsent messages are saved before SaveAs.
					if (!msg.Sent)
						msg.Save();
					msg.SaveAs(destFile, rdoSaveAsType.olMSGUnicode);
		            return true;
		        }
		    } catch (Exception ex) {
		        Log.Error("Exception caught in SaveMessageToFile", ex);
		    } finally {
                SetNamedEvent(eventName);
            }
			return false;
		}

		/// <summary>
		/// Looks a message up without a store id; both overloads pass null as the last argument to
		/// Redemption's GetMessageFromID.
		/// </summary>
		public static RDOMail GetMessageFromID(this RDOSession session, string itemID) {
			return GetMessageFromID(session, itemID, (string) null);
		}

		public static RDOMail GetMessageFromID(this RDOSession session, string itemID, string storeId) {
			return session.GetMessageFromID(itemID, storeId, null);
		}

		/// <summary>
		/// Writes the first attachment of the message to destFile; a message without attachments
		/// writes nothing. The event is signaled whatever the outcome.
		/// </summary>
		public static void SaveFileToFile(Application application, string itemID, string destFile, string eventName) {
		    try {
		        using (var session = CreateRdoSession(application).RefDisposer()) {
		            if (null == session.Item) return;
		            var msg = MailUtils.GetMessageFromID(session.Item, itemID);

		            // No need to save since the casue for this method call is direct read from database. The item
		            // is already in the database. Doing so migtht cause problem due to some wrongly assigned
		            // recipient items. Formerly it's saved to the file, and not really stand out as a problem.
		            if(msg == null) {
		                return;
		            }

		            msg.RefSave(session);
						
		            // The break stops after the first attachment, so later attachments are never
		            // saved.
		            foreach (var att in msg.Attachments.RefSave(session).SafeEnum()) {
		                att.SaveAsFile(destFile);
		                break;
		            }
		        }
		    } catch(Exception ex) {
		        Log.Error("Exception caught in SaveFileToFile", ex);
		    } finally {
                SetNamedEvent(eventName);
            }
		}

		/// <summary>
		/// Adds the named property's string value under the property name as key; empty values add
		/// nothing.
		/// </summary>
		private static void addPropertyResult(IList<string> res, IRDOMail msg, string propName) {
			addResult(res, propName, msg.GetProperty(propName));
		}

		/// <summary>
		/// Keeps the flat list paired: the key and value are added together or not at all.
		/// </summary>
		private static void addResult(IList<string> res, string key, string value) {
			if (value.NotEmpty()) {
                res.Add(key);
                res.Add(value);
			}
		}

        /// <summary>
        /// For eVault items only. When Original Message Class begins with IPM.Document or IPM.Note
        /// it copies the three eVault properties and a download URL. Otherwise, when the content
        /// class marks an eVault shortcut, it copies just the URL.
        /// </summary>
        private static void CopyEvaultData(IHarmony harmony, IRDOMail msg, IList<string> res) {
			if (isEvaultItem(msg)) {
				var originalMessageClass = msg.GetProperty("http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Original Message Class");
				// Document classes ask for a URL carrying an attachment id; note classes ask for
				// one without it.
				if (originalMessageClass.NotEmpty() && (originalMessageClass.StartsWith("IPM.Document") || originalMessageClass.StartsWith("IPM.Note"))) {
					addPropertyResult(res, msg, "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Original Message Class");
					addPropertyResult(res, msg, "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Archive ID");
					addPropertyResult(res, msg, "http://schemas.microsoft.com/mapi/string/{D0F41A15-9E91-D111-84E6-0000F877D428}/Saveset ID");
					addResult(res, "harmon.ie.evault.url", getEvaultDownloadUrl(harmony, msg, originalMessageClass.StartsWith("IPM.Document")));
				}
				else if (EvaultPidNameContentClassExpectedValue.EndsWithIgnoreCase(msg.GetProperty(EvaultPidNameContentClass))) {
					addResult(res, "harmon.ie.evault.url", getEvaultDownloadUrl(harmony, msg, false));
				}
				if (Log.IsDebugEnabled) {
					Log.DebugFormat("CopyEvaultData for message {0}", msg.Subject ?? msg.ConversationTopic);
				    // Steps by two to log each key with its value from the paired list.
				    for (var i = 0; i < res.Count; i += 2) Log.DebugFormat("{0} = {1}", res[i], res[i + 1]);
				}
			}
        }

		/// <summary>
		/// Searches the RTF body first, then the HTML body; the first URL found is returned.
		/// Without an attachment id "&amp;Format=MSG" is appended. Nothing found gives an empty
		/// string.
		/// </summary>
		private static string getEvaultDownloadUrl(IHarmony harmony, IRDOMail msg, bool useAttachmentId) {
			var formatMsg = useAttachmentId ? string.Empty : "&Format=MSG";
			var ret = string.Empty;
			if ((ret = getEvaultItemUrlFromRTF(msg.RTFBody, useAttachmentId)).NotEmpty()) return ret + formatMsg;
			if ((ret = getEvaultItemUrlFromHTML(FetchHTMLBody(harmony, msg), useAttachmentId)).NotEmpty()) return ret + formatMsg;
			return string.Empty;
		}

		/// <summary>
		/// Splits the RTF before each '{' and after each '}' so every group is searched on its own,
		/// which stops the greedy patterns from spanning groups.
		/// </summary>
		private static string getEvaultItemUrlFromRTF(string rtf, bool useAttachmentId) {
			var ret = string.Empty;
			if (rtf.NotEmpty()) 
			{
				var inputParts = Regex.Split(rtf, @"(?<=^|})|(?={)");

				foreach (var inputPart in inputParts)
				{
					if ((ret = getEvaultItemUrl(inputPart, useAttachmentId)).NotEmpty()) break;
				}
			}
            return ret;
		}

		private static string getEvaultItemUrlFromHTML(string html, bool useAttachmentId) {
			var ret = string.Empty;
			if (html.NotEmpty()) {
				// Because the pattern has a capture group, Regex.Split also returns the text
				// inside each tag, so attribute values such as href are searched along with the
				// text between tags.
				var inputParts = Regex.Split(html, @"\<(.*?)\>");

			    foreach (var inputPart in inputParts) {
				    if ((ret = getEvaultItemUrl(inputPart, useAttachmentId)).NotEmpty()) break;
			    }
			}
			return ret;
		}

		/// <summary>
		/// Returns group 1 of the first match: the URL up to a closing quote, the end of input or,
		/// in the non-attachment form, the start of "&amp;AttachmentId". No match gives an empty
		/// string.
		/// </summary>
		private static string getEvaultItemUrl(string input, bool useAttachmentId) {
			var pattern = useAttachmentId ? @"(https*://.*/EnterpriseVault/.*\?VaultId=.*\&SavesetId=.*\&AttachmentId=.*?)(""|$)" : @"(https*://.*/EnterpriseVault/.*\?VaultId=.*\&SavesetId=.*?)(""|\&AttachmentId|$)";
			var rx = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
			foreach (Match match in rx.Matches(input))
			{
				return match.Groups[1].Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Converts the named field to a Boolean and always records it as "True" or "False".
		/// </summary>
		private static void CopySmartNoAttach(IRDOMail msg, IList<string> res) {
	        var smartNoAttach = Convert.ToBoolean(msg.Fields["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B"]);
			addResult(res, "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", smartNoAttach.ToString());
		}

        public static ILocation getSavedLocation(IHarmony harmony, IOutlookItem item) {
            return getSavedLocation(harmony, item.SharePointLocation);
        }

        public static ILocation getSavedLocation(IHarmony harmony, IRDOMail msg) {
            // Reads the current location property and falls back to the older one only when the
            // current one is absent.
            var serializedLocation = msg.GetProperty(SharePointLocation) ?? msg.GetProperty(OldSharePointLocation);
            return getSavedLocation(harmony, serializedLocation);
        }

        /// <summary>
        /// Rebuilds a location from its serialized form through the active window's attachment
        /// session. It returns null when the input is null or the MAPI not-found text, when no
        /// suitable window or session exists, or on error.
        /// </summary>
        public static ILocation getSavedLocation(IHarmony harmony, string serializedLocation) {
            try {
        	    if ((serializedLocation == null) || serializedLocation.Equals(MAPICode.MAPI_E_NOT_FOUND.ToString())) return null;

                // Prefers the active widget host; otherwise uses the active Inspector or Explorer
                // to find the window.
                var activeWidget = harmony.ActiveWidgetHost as IOutlookWindow;
                if (activeWidget == null) {
                    var application = harmony.Application;
                    using (var disposer = application.ActiveWindow().RefDisposer()) {
                        if (disposer.Item is Inspector) {
                            activeWidget = harmony.GetOutlookWindow(disposer.Item as Inspector);
                        }
                        else if (disposer.Item is Explorer) {
                            activeWidget = harmony.GetOutlookWindow(disposer.Item as Explorer);
                        }
                    }
                }
                if (activeWidget != null) {
                    // Only sessions implementing IAttachmentsProcessingSession3 can create a
                    // location.
                    var session = activeWidget.CurrentSession as IAttachmentsProcessingSession3;
                    if (session != null) {
                        return session.CreateLocation(serializedLocation);
                    }
                }
            }
            catch(Exception ex) {
                Log.Error("Exception caught in InnerGetSavedSharepointLocation", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns only the breadcrumb text, or null when no location is stored.
        /// </summary>
        private static string InnerGetSavedSharepointLocation(IHarmony harmony, IRDOMail msg) {
            var loc = getSavedLocation(harmony, msg);
		    return loc == null ? null : loc.BreadCrumb;
		}

		/// <summary>
		/// Creates a Redemption session sharing Outlook's logged-on MAPI session by copying its
		/// MAPIOBJECT, so no separate logon is needed. It returns null on failure, and callers
		/// check for that.
		/// </summary>
		public static RDOSession CreateRdoSession(this Application application) {
		    try {
		        RDOSession session = new RDOSessionClass();
		        using (var comSession = application.Session.RefDisposer()) {
		            session.MAPIOBJECT = comSession.Item.MAPIOBJECT;
		        }
		        return session;
		    } catch(Exception e) {
                Log.Error("Failed creating RdoSession", e);
            }
		    return null;
		}

		/// <summary>
		/// Folder callback for TraverseAllFolders; returning false skips that folder's subfolders
		/// while traversal continues elsewhere.
		/// </summary>
		public delegate bool EnumFolders(string storeId, string parentId, string entryId, string name, IRDOFolder folder);

		/// <summary>
		/// Visits mail folders that are not search folders, passing store id, parent id, entry id
		/// and name to the callback. Hidden folders and folders whose default message class is not
		/// exactly IPM.Note are skipped with their whole subtree.
		/// </summary>
		private static void TraverseFolder(RefDisposer<RDOSession> session, string storeId, string storeName, IRDOFolder folder, EnumFolders enumFolders, string[] entryIdsToHide) {
			if ((int) OlItemType.olMailItem == folder.DefaultItemType && folder.FolderKind != rdoFolderKind.fkSearch) {
				var entryId = folder.EntryID;
				var parent = folder.Parent.RefSave(session);
				var parentId = parent != null ? parent.EntryID : null;
				var name = folder.Name;
				// Hidden folders are matched with CompareEntryIDs rather than string equality,
				// since the same folder can have different entry id strings.
				if (entryIdsToHide.Any(hiddenId => session.Item.CompareEntryIDs(entryId, hiddenId)) ||
				    folder.DefaultMessageClass != "IPM.Note") {
				    var ignoredClass = folder.DefaultMessageClass;
                    Log.DebugFormat("Ignoring folder {0} with message class {1}", name, ignoredClass);
				    return;
				}
				// The IPM_SUBTREE root is reported under the store's name.
				if ("IPM_SUBTREE".EqualsIgnoreCase(name))
					name = storeName;
				// A folder whose parent id equals its own entry id is reported with no parent,
				// marking it as a top-level node.
				if(parentId.NotEmpty() && session.Item.CompareEntryIDs(parentId, entryId))
					parentId = null;
                Log.DebugFormat("Tracing folder {0}", name);
				if (!enumFolders(storeId, parentId, entryId, name, folder))
					return;
				foreach (var currentFolder in folder.Folders.RefSave(session).SafeEnum())
					TraverseFolder(session, storeId, storeName, currentFolder, enumFolders, entryIdsToHide);
			}
		}

		/// <summary>
		/// Walks folders of the primary Exchange mailbox stores whose offline property reads true,
		/// starting at each store's IPM root.
		/// </summary>
		public static void TraverseAllFolders(Application app, EnumFolders enumFolders) {
            Log.Debug("Starting traverse");
            using (var session = MailUtils.CreateRdoSession(app).RefDisposer()) {
				foreach (var store in session.Item.Stores.RefSave(session).SafeEnum()) {
					var storeName = store.Name;
					var storeId = store.EntryID;
					// The offline flag is read as a bool; a missing or non-bool value gives false
					// and the store is skipped.
					if (store.StoreKind == TxStoreKind.skPrimaryExchangeMailbox && GetProperty<bool>(store, PR_STORE_OFFLINE))
					{
						var defaultFolderIds = new[] {
						                             	rdoDefaultFolders.olFolderDeletedItems,
						                             	rdoDefaultFolders.olFolderDrafts,
						                             	rdoDefaultFolders.olFolderJunk,
						                             	rdoDefaultFolders.olFolderJournal,
						                             	rdoDefaultFolders.olFolderLocalFailures,
						                             	rdoDefaultFolders.olFolderOutbox,
						                             	rdoDefaultFolders.olFolderRssFeeds,
						                             	rdoDefaultFolders.olFolderSyncIssues
						                             };
						// Entry ids of special default folders to hide; folders that cannot be
						// fetched are dropped from the list.
						var entryIdsToHide =
							defaultFolderIds.Select(
								oldf => {
									try
									{
										return store.GetDefaultFolder(oldf);
									}
									catch
									{
										return null;
									}
								}).Where(f => null != f).Select(
								f => f.EntryID).ToArray();
						TraverseFolder(session, storeId, store.Name,
						               store.IPMRootFolder.RefSave(session), enumFolders, entryIdsToHide);
					}
				}
			}
            Log.Debug("Ending traverse");
        }

		public static int GetRandomNumberBetween(int minVal, int maxVal)
		{
			Random clRandom = new Random();
			return clRandom.Next(minVal, maxVal);
		}

		/// <summary>
		/// Combines baseDate's day with an "HH:mm" time and moves it to the next day unless it is
		/// strictly later than baseDate. Example: base at 14:30 and time "09:15" gives 09:15 the
		/// next day, while "18:00" gives 18:00 the same day. A time in another format makes
		/// ParseExact throw.
		/// </summary>
		public static DateTime GetCurrentDateTimeByTimeStr(string time, DateTime baseDate)
		{
			string sBaseDate = baseDate.ToString("MM/dd/yyyy");

			string sDateTime = sBaseDate + " " + time;
			DateTime dtRes = DateTime.ParseExact(sDateTime, "MM/dd/yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			if (dtRes > baseDate)
				return dtRes;
			else
				return dtRes.AddDays(1);
		}

		/// <summary>
		/// Creates a new Redemption MAPIUtils object; the caller owns its release.
		/// </summary>
		public static MAPIUtils CreateMAPIUtils()
		{
			return new MAPIUtilsClass();
		}


		#region Safe Send Operation

		/// <summary>
		/// This method is used to mark the item as sent.
		/// Occasionally Outlook sends an item multiple times causing Obvaro to upload the item multiple times,
		/// even if it has been already uploaded.
		/// If the item is marked as sent we won't upload it again.
		/// The item is unmarked after uploading is complete or a warning is shown to the user and he decides to
		/// continue uploading.
		/// Some items in Outlook don't have revision number and it is not possible to distinguish one item from another.
		/// Since this code is non persistent, we allow some time to pass before unmarking the item.
		/// </summary>
		private static readonly ICollection<object> SentMails = new List<object>();

		/// <summary>
		/// Marks the item in SentMails and stamps NotReplaceAttachmentsProperty before sending, so
		/// the send handler can recognise it through IsNotInterceptToSend. Outlook 2013 skips the
		/// explicit save. A COM error equal to the named code gives false; all other outcomes give
		/// true.
		/// </summary>
		public static bool SafeSend(IOutlookItem item) {
			try {
				MarkAsSent(item.NativeItem);
				// The property is set through ItemProperties when it exists, otherwise added as a
				// user property.
				SetProperty(item.ItemProperties, item.UserProperties, NotReplaceAttachmentsProperty, true);

				if (!item.Addin.IsO2K13)
					item.Save();

				item.Send();
			}
			catch (COMException ex) {
				if (ex.ErrorCode == unchecked((int) 0x80020009))
					return false;
			}

			return true;
		}
        /// <summary>
        /// Same marking as the other overload for a raw MailItem; the property collections are held
        /// in a disposer and released before Save and Send.
        /// </summary>
        public static bool SafeSend(MailItem item)
		{
			try
			{
				MarkAsSent(item);
                using (var disposer = new RefDisposer())
                {
                    var itemProps = item.ItemProperties.RefSave(disposer);
                    var userProps = item.UserProperties.RefSave(disposer);
                    SetProperty(itemProps, userProps, NotReplaceAttachmentsProperty, true);
                }
                item.Save();

				item.Send();
				return false;
			}
			catch (COMException ex)
			{
				const int attempToSendMultipleTimesError = unchecked((int)0x80020009);
				if (ex.ErrorCode == attempToSendMultipleTimesError)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sets a value through a PropertyAccessor, logging a warning instead of throwing on
		/// failure.
		/// </summary>
		public static void SetProperty(PropertyAccessor propAccessor, string schemaName, object value) {
			try {
				propAccessor.SetProperty(schemaName, value);
			} catch (Exception ex) {
				var debugMessage = String.Format("Failed setting property '{0}' to value {1}", schemaName, value);
				Log.Warn(debugMessage, ex);
			}
		}

        /// <summary>
        /// String form of the typed reader below.
        /// </summary>
        public static string GetProperty(this _MAPIProp item, string propertyName)
        {
            return GetProperty<string>(item, propertyName);
        }

        /// <summary>
        /// Reads through the Redemption Fields indexer; a null or wrongly typed value gives
        /// default(T). Exceptions from the indexer are not caught here.
        /// </summary>
        public static T GetProperty<T>(this _MAPIProp item, string propertyName)
        {
            var prop = item.Fields[propertyName];
            if (prop != null && prop is T)
                return (T)prop;
            return default(T);
        }

        /// <summary>
        /// Finds or creates a user property of that name, typed from the value by
        /// MapTypeToRdoPropertyType, then sets its printable flag and value. Failures are logged as
        /// warnings.
        /// </summary>
        public static void SetProperty(this IRDOMail item, string propertyName, bool isPrintable, object value)
        {
            try
            {
                using (var rdProps = item.UserProperties.RefDisposer())
                {
                    var prop = rdProps.Item.Find(propertyName, true);
                    if (prop == null)
                        prop =
                            rdProps.Item.Add(propertyName, MapTypeToRdoPropertyType(value), true, false);
                    prop.RefSave(rdProps);
                    prop.Printable = isPrintable;
                    prop.Value = value;
                }
            }
            catch (Exception ex)
            {
                var debugMessage = String.Format("Failed setting property '{0}' to value {1}", propertyName, value);
                Log.Warn(debugMessage, ex);
            }
        }

        /// <summary>
        /// Sets one property by tag through SetProps, logging failures as warnings.
        /// </summary>
        public static void SetProperty(this IRDOMail item, string tag, object value)
        {
            try
            {
                item.SetProps(new[] {tag}, new[] {value});
            }
            catch (Exception ex)
            {
                var debugMessage = String.Format("Failed setting property '{0}' to value {1}", tag, value);
                Log.Warn(debugMessage, ex);
            }
        }

        /// <summary>
        /// Updates an existing item property by name; when none exists, a typed user property is
        /// added instead. Failures are logged, not thrown.
        /// </summary>
        public static void SetProperty(ItemProperties itemProps, UserProperties userProps, string propertyName, object value)
		{
			try
			{
				// The indexer result is wrapped in a disposer even when null, so the reference is
				// released on both branches.
				var itemProperty = itemProps[propertyName];
				using (new RefDisposer(itemProperty))
				{
					if (itemProperty != null)
					{
						itemProperty.Value = value;
					}
					else
					{
						AddUserProperty(userProps, propertyName, value);
					}
				}
			} catch (Exception ex) {
				var debugMessage = String.Format("Failed setting property '{0}' to value {1}", propertyName, value);
				Log.Warn(debugMessage, ex);
			}
		}

		private static void AddUserProperty(UserProperties userProps, string propertyName, object value)
		{
			var type = MapTypeToPropertyType(value);
			// The property type also serves as the display format argument.
			var newProp = userProps.Add(propertyName, type, false, type);
			using (new RefDisposer(newProp))
			{
				newProp.Value = value;
			}
		}

        /// <summary>
        /// Maps the runtime type to an RDO user property type. Only the exact types listed are
        /// recognised, so a long or float value falls back to text; for example 5 gives olInteger
        /// while 5L gives olText.
        /// </summary>
        private static rdoUserPropertyType MapTypeToRdoPropertyType(object value)
        {
            if (value is string)
            {
                return rdoUserPropertyType.olText;
            }
            if (value is double)
            {
                return rdoUserPropertyType.olNumber;
            }
            if (value is DateTime)
            {
                return rdoUserPropertyType.olDateTime;
            }
            if (value is bool)
            {
                return rdoUserPropertyType.olYesNo;
            }
            if (value is decimal)
            {
                return rdoUserPropertyType.olCurrency;
            }
            if (value is int)
            {
                return rdoUserPropertyType.olInteger;
            }
            return rdoUserPropertyType.olText;
        }
        
		/// <summary>
		/// Outlook equivalent of the RDO mapping, with the same fallback to text.
		/// </summary>
		private static OlUserPropertyType MapTypeToPropertyType(object value)
		{
			if (value is string)
			{
				return OlUserPropertyType.olText;
			}
			if (value is double)
			{
				return OlUserPropertyType.olNumber;
			}
			if (value is DateTime)
			{
				return OlUserPropertyType.olDateTime;
			}
			if (value is bool)
			{
				return OlUserPropertyType.olYesNo;
			}
			if (value is decimal)
			{
				return OlUserPropertyType.olCurrency;
			}
			if (value is int)
			{
				return OlUserPropertyType.olInteger;
			}
			return OlUserPropertyType.olText;
		}

		/// <summary>
		/// Reports whether a send should bypass interception: true when the native item is in
		/// SentMails or carries NotReplaceAttachmentsProperty. The finally block always clears both
		/// markers, so a marker answers only one check and the next send of the item is intercepted
		/// again.
		/// </summary>
		internal static bool IsNotInterceptToSend(IOutlookItem item)
		{
			try
			{
				// Membership uses the native object reference, so the same object passed to
				// MarkAsSent must be passed here.
				if (IsMarkedAsSent(item.NativeItem))
				{
					return true;
				}
				using (var uprop = item.UserProperties[NotReplaceAttachmentsProperty].RefDisposer() ) {
					return uprop.Item != null;						
				}
			}
			finally
			{
				UnmarkSent(item.NativeItem);
				RemoveUserProperty(item.UserProperties, NotReplaceAttachmentsProperty);
			}
		}

		/// <summary>
		/// SentMails is locked for every access because sends and send events can run on different
		/// threads.
		/// </summary>
		private static bool IsMarkedAsSent(object outlookItem)
		{
            lock (MailUtils.SentMails) {
                return MailUtils.SentMails.Contains(outlookItem);
            }
		}

		private static void MarkAsSent(object outlookItem)
		{
            lock (MailUtils.SentMails) {
                MailUtils.SentMails.Add(outlookItem);
            }
		}

		private static void UnmarkSent(object outlookItem)
		{
            lock (MailUtils.SentMails) {
                MailUtils.SentMails.Remove(outlookItem);
            }
		}

		/// <summary>
		/// Removes the first user property whose name matches exactly (case-sensitive) and stops;
		/// 1-based indexes follow the Outlook collection.
		/// </summary>
		public static void RemoveUserProperty(UserProperties properties, string propertyName)
		{
			for (int i = 1; i <= properties.Count; i++)
			{
				using (var pr = properties[i].RefDisposer())
				{
					if (pr.Item.Name.Equals(propertyName))
					{
						properties.Remove(i);
						return;
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Creates a new note in the drafts folder, imports msgFile into it, sets a sender and
		/// marks it as sent and saved. The caller gets an RDO mail it must release, and null on any
		/// failure.
		/// </summary>
		public static RDOMail CloneMailItemToDummy(IHarmony obvaro, string msgFile)
		{
			try
			{
				var config = obvaro.ConfigurationProvider.EmailConfiguration;

				Application application = obvaro.Application;

                RDOSession rdSession = CreateRdoSession(application);
				// The session is not wrapped in a disposer here, since the returned mail depends
				// on it.
				RDOFolder dr = rdSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts);
			    if (null == dr) {
			        Log.Error("CloneMailItemToDummy: Cannot get default drafts folder");
			        return null;
			    }
				RDOMail rdMail = dr.Items.Add("IPM.Note");
			    if (null == rdMail) {
			        Log.Error("CloneMailItemToDummy: Cannot add item to drafts folder");
			        return null;
			    }
			    if (!File.Exists(msgFile)) {
			        Log.ErrorFormat("CloneMailItemToDummy: file {0} does not exist!", msgFile);
                    return null;
			    }
			    // Import overwrites the new item's content with the file's, so the item keeps only
			    // its place in drafts.
			    rdMail.Import(msgFile, (int) rdoSaveAsType.olMSG);

                // With resolving on, the sender is tried in order: resolve the imported address
                // through Outlook's MAPI namespace, then the imported sender entry id, then the
                // current user.
                if (config.ResolveSMTPAddressOnSend) {
                    bool resolved = false;
                    if (rdMail.SenderEmailAddress.NotEmpty()) {
                        
                        try {
                            using (var ns = obvaro.Application.GetNamespace("MAPI").RefDisposer()) {
                                var recip = ns.Item.CreateRecipient(rdMail.SenderEmailAddress).RefSave(ns);
                                if (null != recip && recip.Resolve()) {
                                    // The resolved recipient's entry id is turned into an RDO
                                    // address entry, and its name is used as the sender name.
                                    rdMail.Sender = rdSession.GetAddressEntryFromID(recip.EntryID, 16);
                                    rdMail.SenderName = recip.AddressEntry.RefSave(ns).Name;
                                    resolved = true;
                                }
                            }
                        }
                        catch (Exception ex) {
                            Log.Error(string.Format("CloneMailItemToDummy : failed to resolve SMTP address for {0} from MAPI namespace.", rdMail.SenderEmailAddress), ex);
                        }
                    }

                    if (!resolved && rdMail.SenderEntryID.NotEmpty()) {
                        try {
                            rdMail.Sender = rdSession.GetAddressEntryFromID(rdMail.SenderEntryID, 16);
                            resolved = true;
                        } catch (Exception ex) {
                            Log.Error(string.Format("CloneMailItemToDummy : failed to resolve SMTP address for {0} from RDO session.", rdMail.SenderEntryID), ex);
                        }
                    }

                    // Falls back to the current user when neither lookup succeeded.
                    if (!resolved)
                        rdMail.Sender = rdSession.CurrentUser;
                } else {
					rdMail.Sender = rdSession.CurrentUser;
				}

	            if (Log.IsDebugEnabled) {
                    using (var sndr = rdMail.Sender.RefDisposer())
                    Log.DebugFormat("CloneMailItemToDummy: message sender: {0} ({1})", (sndr.Item == null ? "null" : sndr.Item.Address), (sndr.Item == null ? "null" : sndr.Item.SMTPAddress));
                }

				// Optionally moves the sent time to now instead of keeping the imported one.
				if (config.ResolveDateOnSend)
					rdMail.SentOn = DateTime.Now;

				// Marking as sent before saving makes the draft look like a sent message.
				rdMail.Sent = true;
				rdMail.Save();

				return rdMail;
			}
			catch (Exception ex) {
			    Log.Error("Failed cloning mail item", ex);
			}

			return null;
		}

		/// <summary>
		/// Deletes an RDO item, ignoring null and logging failures as warnings.
		/// </summary>
		public static void SafeDelete(IRDOMail mail) {
			if (null == mail)
				return;
			try {
				mail.Delete();
			} catch (Exception ex) {
				Log.Warn("Failed to delete RDO item " + mail.EntryID, ex);
			}
		}

		/// <summary>
		/// Maps entry ids to taxonomy values between MarkAttachedTaxonomy and
		/// UnmarkAttachedTaxonomy.
		/// </summary>
		private static readonly Dictionary<string, string> AttachedTaxonomyEntries = new Dictionary<string, string>();

		/// <summary>
		/// First value wins: a second mark for the same entry id is ignored until the entry is
		/// unmarked.
		/// </summary>
		public static void MarkAttachedTaxonomy(string entryId, string value)
		{
			if (!AttachedTaxonomyEntries.ContainsKey(entryId))
			{
				AttachedTaxonomyEntries[entryId] = value;
			}
		}

		/// <summary>
		/// Returns and removes the stored value in one step; null or unknown ids give null.
		/// </summary>
		public static string UnmarkAttachedTaxonomy(string entryId)
		{
			string found = null;
			if (entryId != null && AttachedTaxonomyEntries.ContainsKey(entryId))
			{
				found = AttachedTaxonomyEntries[entryId];
				AttachedTaxonomyEntries.Remove(entryId);
			}
			return found;
		}


		/// <summary>
		/// Shared address cache used for all SMTP lookups below.
		/// </summary>
		private static readonly MailAddressCache _addressCache = MailAddressCache.Instance;

		public static string GetSMTPAddress(this Recipient r)
		{
			return _addressCache.GetSMTPInfo(r).SMTPAddress;
		}

		/// <summary>
		/// Delegates to the cache, which may re-resolve the address and return updated info.
		/// </summary>
		public static MailAddressCache.UserSMTPInfo GetRefreshedSMTPInfo(IHarmony harmony, string address,
		                                                                  MailAddressCache.UserSMTPInfo info)
		{
			return _addressCache.GetRefreshedSMTPInfo(harmony, address, info);
		}

        public static string GetCurrentUserName(Application application, rdoAccountType type)
		{
			return _addressCache.GetCurrentUserName(application, type);
		}

        /// <summary>
        /// Defaults to the Exchange account type.
        /// </summary>
        public static string GetCurrentUserName(Application application)
		{
			return _addressCache.GetCurrentUserName(application, rdoAccountType.atExchange);
		}

		/// <summary>
		/// Returns the first address, Exchange ones first, in URL-safe Base64; with no address it
		/// returns an empty string.
		/// </summary>
		public static string GetCurrentUserMailAddressExchangeFirst(Application application)
		{
			var addresses = GetCurrentUserMailAddressesExchangeFirst(application);
			var first = addresses != null ? addresses.FirstOrDefault() : null;
		    var returnValue = first.NotEmpty() ? GetEncodedEmail(first) : string.Empty;
            Log.DebugFormat("GetCurrentUserMailAddressExchangeFirst: returned mail address: {0}", returnValue);
		    return returnValue;
		}

		/// <summary>
		/// Case-insensitive membership test against the current user's addresses; a null list gives
		/// false.
		/// </summary>
		public static bool CurrentUserAddressesContains(Application application, string address)
		{
            var addresses = GetCurrentUserAddresses(application);
            return addresses != null && addresses.Any(a => CultureUtils.EqualsIgnoreCase(address, a));
		}

        /// <summary>
        /// A configured CurrentEmail value wins, split on ';' with each part trimmed. Otherwise the
        /// user's addresses are used, Exchange first, keeping only valid email addresses.
        /// </summary>
        public static string[] GetUsageCurrentEmails(IHarmony harmony) {
            if (IHarmonyConfiguration.CurrentEmail.getValue().NotEmpty()) {
                string[] tempArray = IHarmonyConfiguration.CurrentEmail.getValue().Split(';');
                for (int i = 0; i < tempArray.Length; i++)
                    tempArray[i] = tempArray[i].Trim();
                return tempArray;
            } else {
                string[] EmailAddress;
                var listOfAdresses = GetCurrentUserMailAddressesExchangeFirst(harmony.Application);
                if (listOfAdresses != null)
                    EmailAddress = listOfAdresses.ToArray();
                else
                    EmailAddress = new string[0];

                var tempAdrList = EmailAddress.Where(TextUtil.IsValidEmailAddress).ToList();

                return tempAdrList.ToArray();
            }
        }


        /// <summary>
        /// Union keeps first-seen order and removes duplicates, so Exchange addresses stay in
        /// front, followed by the other sets. If the Exchange lookup gives null, the result is
        /// null.
        /// </summary>
        public static IEnumerable<string> GetCurrentUserMailAddressesExchangeFirst(Application application)
        {
            var addresses = _addressCache.GetCurrentUserSMTPAddresses(application, rdoAccountType.atExchange);
            if (addresses == null) return null;
            addresses = addresses.Union(_addressCache.GetCurrentUserSMTPAddresses(application, true));
            addresses = addresses.Union(_addressCache.GetCurrentUserSMTPAddresses(application));
            return addresses;
        }

        public static string GetCurrentUserSMTPAddress(Application application, rdoAccountType type)
        {
            return _addressCache.GetCurrentUserSMTPAddress(application, type);
        }
        public static string GetCurrentUserSMTPAddress(this Application application)
        {
            return GetCurrentUserSMTPAddress(application, rdoAccountType.atExchange);
        }

        public static IEnumerable<string> GetCurrentUserAddresses(Application application)
        {
            return _addressCache.GetCurrentUserAddresses(application);
        }

		/// <summary>
		/// Retrieves the outlook MailItem according to its Entry Id.
		/// </summary>
		/// <param name="application">The outlook application.</param>
		/// <param name="entryId">The item's entry id.</param>
		/// <returns>The requested item's MailItem</returns>
		public static Object GetItemById(Application application, string entryId)
		{
			return application.Session.GetItemFromID(entryId);
		}

		/// <summary>
		/// Retrieves the outlook MailItem from the active explorer.
		/// </summary>
		/// <param name="application">The outlook application.</param>
		/// <returns>The mail item or null if not found.</returns>
		public static MailItem GetSelectedItemFromActiveExplorer(Application application)
		{
			// Returns the first selected item if it is a MailItem; 1-based indexing follows
			// Outlook.
			using (var explorer = application.ActiveExplorer().RefDisposer())
			{
				var selection = explorer.Item.Selection.RefSave(explorer);
				if (selection != null && selection.Count > 0)
					return selection[1] as MailItem;
			}
			return null;
		}

		public static Recipient GetSenderFromActiveExplorer(Application application)
		{
			using (var explorer = application.ActiveExplorer().RefDisposer())
			{
				return explorer.Item.Session.CurrentUser;
			}
		}

		public static Recipient GetSenderFromActiveInspector(Application application)
		{
			using (var inspector = application.ActiveInspector().RefDisposer())
			{
				return inspector.Item.Session.CurrentUser;
			}
		}

		/// <summary>
		/// Uses the inspector when the active window is an Inspector, otherwise the explorer; both
		/// return the session's current user.
		/// </summary>
		public static Recipient GetSenderFromActiveWindow(Application application)
		{
			return (application.ActiveWindow() is Inspector)
				? GetSenderFromActiveInspector(application)
				: GetSenderFromActiveExplorer(application);
		}


		public static AttachmentSelection GetAttachmentSelection(this Explorer explorer)
		{
		    // The property is looked up by reflection, so when the interop type does not have it
		    // the method returns null instead of failing to bind.
		    var attachmentSelectionProperty = typeof (_Explorer).GetProperty("AttachmentSelection",
			                                                                 typeof (AttachmentSelection));
		    return (attachmentSelectionProperty != null && explorer != null)
		               ? (AttachmentSelection) attachmentSelectionProperty.GetValue(explorer, null)
		               : null;
		}

		public static AttachmentSelection GetAttachmentSelection(Inspector inspector)
		{
		    var attachmentSelectionProperty = typeof (_Inspector).GetProperty("AttachmentSelection",
			                                                                 typeof (AttachmentSelection));
		    return (attachmentSelectionProperty != null && inspector != null)
		               ? (AttachmentSelection) attachmentSelectionProperty.GetValue(inspector, null)
		               : null;
		}

		/// <summary>
		/// A mail counts as a draft when it is unsent or when a reply draft exists for it.
		/// </summary>
		public static bool isDraftMail(IHarmony harmony, MailItem item) {
			return !item.Sent || HasDraftMailItem(harmony, item);
		}

		/// <summary>
		/// Looks in the drafts folder for an unsent message whose conversation index extends this
		/// mail's index. A reply's index starts with the parent's and is longer, so a match means a
		/// reply is being drafted.
		/// </summary>
		public static bool HasDraftMailItem(IHarmony harmony, MailItem parentMailItem) {
			try {
				var conversationIndex = GetProperty<byte[]>(parentMailItem.PropertyAccessor, PR_CONVERSATION_INDEX);
				if (null == conversationIndex || conversationIndex.Length == 0) return false;
				// Dashes are removed so the hex matches the string form of RDO ConversationIndex,
				// compared case-insensitively.
				var convIndString = BitConverter.ToString(conversationIndex).Replace("-", string.Empty);
				if(string.IsNullOrEmpty(convIndString)) return false;

				RDOSession rdSession = MailUtils.CreateRdoSession(harmony.Application);
				if (null == rdSession) return false;
				using (rdSession.RefDisposer())
				using (var rdDraftFolder = rdSession.GetDefaultFolder(rdoDefaultFolders.olFolderDrafts).RefDisposer()) {
					if (null != rdDraftFolder.Item) {
						foreach (IRDOMail msg in rdDraftFolder.Item.Items.RefSave(rdDraftFolder).SafeEnum()) {
							var ci = msg.ConversationIndex;
							if (ci.NotEmpty() && ci.Length > convIndString.Length && ci.StartsWithIgnoreCase(convIndString) && !msg.Sent)
								return true;
						}
					}
				}
			} catch (Exception ex) {
				Log.Error("Exception caught in FindDraftMailItem.", ex);
			}
            return false;
        }

		public static string getConversationTopic(MailItem parentMailItem) {
			return parentMailItem.ConversationTopic;
		}

		/// <summary>
		/// Unlike byteArrayToString, this keeps the dashes, for example "01-AB", and gives an empty
		/// string on failure.
		/// </summary>
		public static string getConversationIndex(MailItem parentMailItem) {
			var ci = string.Empty;
			try {
				var c = GetProperty<byte[]>(parentMailItem.PropertyAccessor, PR_CONVERSATION_INDEX);
				if (c != null) ci = BitConverter.ToString(c);
			} catch (Exception ex) {
				Log.Error("Exception caught while getting conversation index.", ex);
			}
			return ci;
		}

		/// <summary>
		/// Notifications are recognised only by these two message classes, the ones
		/// CreateNotification writes.
		/// </summary>
		public static bool IsObvaroNotification(IRDOMail item) {
			return item.MessageClass == "IPM.POST.OBVARO.ERROR" || item.MessageClass == "IPM.POST.OBVARO.INFO";
		}

		/// <summary>
		/// Adds a post item to the folder looking like a received, unread message, with the error
		/// or info icon; errors also get high importance. Failures are logged with only the message
		/// text.
		/// </summary>
		public static void CreateNotification(RDOFolder folder, bool isError, string subj, string conversationTopic, string message) {
			var messageClass = isError ? "IPM.POST.OBVARO.ERROR" : "IPM.POST.OBVARO.INFO";
			var icon = isError ? OutlookMailIconsUsedByObvaro.OutlookRulesError : OutlookMailIconsUsedByObvaro.OutlookRulesInfo;
			try {
				using (var items = folder.Items.RefDisposer()) {
					var item = items.Item.Add(messageClass).RefSave(items);
						item.Subject = subj;
						item.ConversationTopic = conversationTopic;
						item.BodyFormat = (int) OlBodyFormat.olFormatHTML;
						item.HTMLBody = string.Format("<font size=2 face=\"verdana\">{0}</font>", message);
						item.ReceivedTime = DateTime.Now;
						item.SentOn = DateTime.Now;
						item.Sent = true;
						// Sets the icon through the raw icon index property, since the item is an
						// RDO object.
						item.SetProperty(PR_ICON_INDEX, icon);
						item.UnRead = true;
						item.Importance = isError ? (int) OlImportance.olImportanceHigh : (int) OlImportance.olImportanceNormal;
						item.Save();
				}
			} catch (Exception e) {
				Log.Error(e.Message);
			}
		}

		public static RDOFolder CreateFolder(this RDOFolder folder, string folderName) {
			return CreateFolder(folder, folderName, default(OlDefaultFolders));
		}

		/// <summary>
		/// Returns the existing subfolder of that name or creates it; a null parent gives null.
		/// </summary>
		public static RDOFolder CreateFolder(this RDOFolder folder, string folderName, OlDefaultFolders type) {
			if (null == folder)
				return null;
			using (var folders = folder.Folders.RefDisposer()) {
				return folders.Item[folderName] ??
				       folders.Item.Add(folderName, (int) type);
			}
		}

		/// <summary>
		/// Returns the named subfolder, or whatever the indexer gives when it is absent; a null
		/// parent gives null.
		/// </summary>
		public static RDOFolder GetFolder(this RDOFolder folder, string folderName) {
			if (null == folder)
				return null;
			using (var folders = folder.Folders.RefDisposer())
				return folders.Item[folderName];
		}

		public static bool OpenMessageById(IHarmony harmony, string id) {
			using (var session = harmony.Application.Session.RefDisposer()) {
				try {
					var item = session.Item.GetItemFromID(id);
					// Display is queued on the UI thread through BeginInvoke, so this returns
					// before the item is shown; the display result is released afterwards.
					harmony.BeginInvoke(new MethodInvoker(() => DisplayItem(item).RefRelease()));
					return item != null;
				}
				catch (Exception e) {
					// The item is not exists.
					Log.Error("Could not find existing message for id " + id, e);
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the account address of the folder of the first selected item that has one; an
		/// empty string otherwise or on error.
		/// </summary>
		public static string GetSelectionMailAddress(IHarmony harmony, Selection selection) {
			try {
				foreach (var x in selection.SafeEnum())
				{
					using (var item = harmony.CreateOutlookItem(x))
					{
						if(item == null)
						{
							continue;
						}

						var address = item.AccountAddressForFolder;
						if (address.NotEmpty()) return address;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Error("MailUtils.GetMailAddress failed.", ex);
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the first selected item whose internet message id equals the given one; the
		/// caller owns that wrapper.
		/// </summary>
		public static IOutlookItem GetItemFromSelection(IHarmony harmony, Selection selection, string internetMessageId) {
			if (null == selection || selection.Count == 0) return null;
			foreach (var x in selection.SafeEnum()) {
				var item = harmony.CreateOutlookItem(x);
				if (item != null && internetMessageId == item.GetProperty(PR_INTERNET_MESSAGE_ID))
					return item;
				// Non-matching wrappers are disposed at once so their COM references are released.
				using (item) { }
			}
			return null;
		}

		/// <summary>
		/// Returns the selection of the first Word window that has one, or null.
		/// </summary>
		public static Microsoft.Office.Interop.Word.Selection GetFirstSelection(Microsoft.Office.Interop.Word.Windows windows) {
			if (null != windows) {
				foreach (Microsoft.Office.Interop.Word.Window w in windows.SafeEnum()) {
					var selection = w.Selection;
					if (null != selection) return selection;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns an address only when the editor's selection holds exactly one hyperlink;
		/// otherwise null.
		/// </summary>
		public static string GetLinkFromWordEditor(Document document) {
			using (var disposer = new RefDisposer()) {
				var windows = document != null ? document.Windows.RefSave(disposer) : null;
				var selection = GetFirstSelection(windows).RefSave(disposer);
				var links = selection != null ? selection.Hyperlinks.RefSave(disposer) : null;
				if (links != null && links.Count == 1) {
					foreach (Hyperlink link in links.SafeEnum()) {
						if (link.Address != null)
							return link.Address;
					}
				}
			}
			return null;
		}
	}
}
