/*
 * Intercepts Outlook's send event for mail, appointment and meeting items and decides, for each
 * send, whether to show the replace-attachments prompt, upload a copy of the message to a storage
 * location, or let the send go through unchanged. ItemSend filters the item and passes it to
 * InternalItemSend, which wraps all the work in listener callbacks: OnStart first, then OnEnd or
 * OnSendIntercepted. The decision comes from ShouldSaveMessage and ShouldProcessMail, which read
 * flags on the inspector's attachments-processing session. ProccessMail runs the prompt and
 * rewrites those flags, so a later evaluation of ShouldSaveMessage can turn true and lead into
 * SaveMessage and UploadMessage. Cancel is passed by reference throughout; once it is true,
 * Outlook does not send the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using log4net;
using Daltedor.Native;
using Daltedor.Windows.Forms;
using Daltedor.Utils;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.AddIn.Conversion;
using Daltedor.Harmony.Config;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Harmony.Utils;
using Microsoft.Office.Interop.Outlook;
using Daltedor.Harmony.AddIn.Properties;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Daltedor.Harmony.AddIn
{
	class OnSendInterceptor
	{
		readonly HarmonyAddIn _addin;
		readonly Daltedor.Harmony.Preferences.EmailConfiguration _emailConfiguration;
		/// <summary>
		/// Listeners notified around each send; AddEventsListener keeps each listener in the list
		/// at most once.
		/// </summary>
		readonly List<OnSendEventListener> _eventListeners = new List<OnSendEventListener>();
		static readonly ILog Log = LogManager.GetLogger(typeof(OnSendInterceptor));
        
		public OnSendInterceptor(HarmonyAddIn addin)
		{
			Log.Debug("Creating OnSendInterceptor");
			_addin = addin;
			_emailConfiguration = _addin.ConfigurationProvider.EmailConfiguration;
			// An integration listener is registered only when its configuration flag is on; other
			// listeners must be added through AddEventsListener.
			if (EmailConfiguration2.EnableTitusIntegration.isTrue())
				AddEventsListener(new TitusIntegrationListener());
		}

		public void AddEventsListener(OnSendEventListener listener)
		{
			// Removing before adding prevents duplicate notifications; re-adding an existing
			// listener moves it to the end of the notification order.
			_eventListeners.Remove(listener);
			_eventListeners.Add(listener);
		}

		public void RemoveEventsListener(OnSendEventListener listener)
		{
			_eventListeners.Remove(listener);
		}

		/// <summary>
		/// Shows the error that matches the operation that failed, either replacing attachments
		/// with links or saving them. It then switches off the replace prompt for this session,
		/// which makes ShouldProcessMail return false on later sends unless SaveMessage is set.
		/// </summary>
		public static void ReplaceAttachmentsFailed(Exception e, IInterceptor<Microsoft.Office.Interop.Outlook.Inspector> interceptor, bool replaceWithLinks)
		{
		    var session = ((IOutlookWindow) interceptor).CurrentSession;
			if (replaceWithLinks)
			{
                DialogUtils.ShowError(interceptor.TopLevelWindow,
					DisplayStrings.FailedReplaceAttachmentsTitle,
					DisplayStrings.FailedReplaceAttachmentsOnSend);
			}
			else
			{
				// With no active service the server type is empty, and the message is formatted
				// with a blank name.
				string serverType = session.ActiveService != null ? session.ActiveService.ServerTypeName : string.Empty;
				DialogUtils.ShowError(interceptor.TopLevelWindow,
					DisplayStrings.FailedSaveAttachmentsTitle,
					string.Format(DisplayStrings.FailedSaveAttachmentsOnSend, serverType));
			}
			 
			session.PromptAboutReplaceAtts = false;
		}

		/// <summary>
		/// Outlook's ItemSend handler. Any exception is logged rather than passed to Outlook, and
		/// cancel keeps whatever value it had when the exception was thrown.
		/// </summary>
		public void ItemSend(object item, ref bool cancel)
		{
			try
			{
				// The disposer wraps the item for the whole handler, so it is disposed on every
				// return path below.
				using (new RefDisposer(item))
				{
					Log.Debug("ItemSend start.");

					// check that item is email item
					if (!(item is MailItem || item is AppointmentItem|| item is MeetingItem))
						return;

					//check that element is not disabled at config
					if (!HarmonyConfig.IsAllowedToRun)
						return;

					// Mail items that the ribbon logic reports as restricted are sent without any
					// processing.
					if ((item is MailItem) && RibbonButton.isMailItemRestricted((MailItem)item)) return;

					InternalItemSend(item, ref cancel);
					Log.DebugFormat("ItemSend end. Cancel = {0}", cancel);
				}
			}
			catch (Exception e)
			{
				Log.Error("ItemSend failed", e);
			}
		}

		/// <summary>
		/// Returns true when the replace-attachments prompt should run, and in that case also sets
		/// cancel so Outlook's own send stops. The checks are ordered: a pending save prompt wins
		/// first, then link processing, the opt-out, a send already in progress, existing meetings,
		/// missing attachments, a disabled prompt and finally the domain filter.
		/// </summary>
		private static bool ShouldProcessMail(InspectorInterceptor interceptor, IOutlookItem outlookItem,
		                                     Daltedor.Harmony.Preferences.EmailConfiguration config, bool dontIntercept,
		                                     ref bool cancel)
		{
			var session = interceptor.CurrentSession;

			try
			{
				// Logging is wrapped so that a property read that throws while building the
				// message cannot abort the decision.
				Log.DebugFormat("ShouldProcessMail: dontIntercept: {0}, session.SaveMessage: {1}, session.PromptAboutReplaceAtts: {2},session.DontPromptAboutSaveMessage: {3}, session.ProcessingLinks: {4}, interceptor.SendInProgress :{5}, interceptor.OutlookItem.IsNew: {6}",
					dontIntercept,
					session.SaveMessage,
					session.PromptAboutReplaceAtts,
					session.DontPromptAboutSaveMessage,
					session.ProcessingLinks,
					interceptor.SendInProgress,
					interceptor.OutlookItem.IsNew);
			}
			catch
			{
			}

			// Returns true without setting cancel or changing the sidebar mode; only this early
			// exit behaves that way.
			if (session.SaveMessage && !session.DontPromptAboutSaveMessage)
			{
				return true;
			}

			if (session.ProcessingLinks)
			{
				return false;
			}

			if (dontIntercept)
			{
				return false;
			}

            // The in-progress flag is consumed here, so a send marked in progress passes through
            // once and the flag is cleared for the next send.
            if (interceptor.SendInProgress || cancel)
			{
				interceptor.SendInProgress = false;
				return false;
			}

			// Meeting items that are not new, such as updates to existing meetings, are never
			// processed.
			if (outlookItem.NativeItem is MeetingItem && !interceptor.OutlookItem.IsNew)
			{
				return false;
			}

			WaitForSession(interceptor);

			if (!interceptor.HasSupportedAttachments())
			{
				return false;
			}

            // With the prompt disabled and no save requested there is nothing to ask the user.
            if(!session.PromptAboutReplaceAtts && interceptor.CurrentSession.SaveMessage == false)
            {
                return false;
            }

            // In domains-only mode the prompt appears only when the recipients' domains pass
            // validation against the configured list; otherwise the mail is sent untouched.
            if (config.PromptAboutReplaceAtts == PromptAboutReplaceAttsOptions.DomainsOnly && outlookItem.NativeItem is MailItem)
            {
                MailItem mailItem = (MailItem)outlookItem.NativeItem;
                Application application = interceptor.Harmony.Application;

                List<string> recipientDomains = new List<string>();
                foreach (Recipient item in mailItem.Recipients)
                {
                    string emailAddress = GetEmailAddress(item);
                    if (emailAddress == null)
                        continue;

                    // An address that still starts with "/" is not in user@domain form; the SMTP
                    // lookup below is tried first, then resolution through the MAPI namespace and
                    // an RDO address entry.
                    if (emailAddress.StartsWith("/"))
                        emailAddress = MailUtils.GetSMTPAddress(item);

                    //try to convert with redemption - if that suceeds, we use redemption email address
                    if (emailAddress.StartsWith("/"))
                    {
                        try
                        {
                            using (var ns = application.GetNamespace("MAPI").RefDisposer())
                            {
                                var rec = ns.Item.CreateRecipient(emailAddress).RefSave(ns);
                                if (rec != null)
                                {
                                    if (rec.Resolve())
                                    {
                                        Redemption.RDOSession sess = MailUtils.CreateRdoSession(application);
                                        Redemption.RDOAddressEntry ae = sess.GetAddressEntryFromID(item.EntryID, 16);
                                        if (ae != null)
                                            emailAddress = ae.SMTPAddress;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed resolution is only logged; the loop goes on with the
                            // unconverted address, which may then yield an empty domain.
                            Log.Error(string.Format("ShouldProcessMail : failed to resolve SMTP address for {0} from MAPI namespace.", emailAddress), e);
                        }
                    }
                    
                    string domain = com.daltedor.utils.Utils.GetDomainFromEmail(emailAddress);                    
                    if (domain.NotEmpty() && !recipientDomains.Contains(domain))
                    {
                        recipientDomains.Add(domain);
                    }
                }

                // A null setting gives an empty array. "x.com, y.com,," gives ["x.com", "y.com"],
                // because entries are trimmed and blanks removed.
                string[] expectedDomains = (config.PromptAboutReplaceAttsDomains ?? string.Empty).Split(',').Select(x => x.Trim()).Where(x => x.NotEmpty()).ToArray();
                
				if (!com.daltedor.utils.Utils.ValidateDomains(recipientDomains.ToArray(), expectedDomains))
                {
                    Log.Debug("ShouldProcessMail: validate domains failed.");

                    // Debug dumping is guarded so a failing address lookup cannot change the
                    // decision; it reads recipient addresses a second time through
                    // GetEmailAddress.
                    try
                    {
                        if (Log.IsDebugEnabled)
                        {
                            Log.Debug("ValidateDomains: Recipients:");
                            foreach (Recipient item in mailItem.Recipients)
                            {
                                Log.Debug(GetEmailAddress(item));
                            }

                            Log.Debug("ValidateDomains: Recipients domains:");
                            foreach (string item in recipientDomains)
                            {
                                string domain = item;
                                Log.Debug(domain);
                            }

                            Log.Debug("ValidateDomains: Expected domains:");
                            foreach (string item in expectedDomains)
                            {
                                string domain = item;
                                Log.Debug(domain);
                            }
                        }
                    }
                    catch { }

                    return false;
                }
			}

			interceptor.SetSidebarMode (SidebarMode.Normal);
			// The original send is cancelled here so that InternalItemSend can run the prompt in
			// ProccessMail instead.
			cancel = true;

            return true;
		}

        /// <summary>
        /// returns recipient's email address
        /// </summary>
        /// <param name="recipient"></param>
        /// <returns></returns>
        private static string GetEmailAddress(Recipient recipient)
        {
            string addressType = recipient.AddressEntry.Type;
            if (addressType != null)
            {
                switch (addressType)
                {
                    case "EX":
                        ExchangeUser exchUser;
                        exchUser = recipient.AddressEntry.GetExchangeUser();
                        if (exchUser != null)
                            return exchUser.PrimarySmtpAddress;

                        ExchangeDistributionList exchDL;
                        exchDL = recipient.AddressEntry.GetExchangeDistributionList();
                        return exchDL != null
                                   ? exchDL.PrimarySmtpAddress
                                   : recipient.Address;

                    default:
                        break;
                }
            }

            return recipient.Address;
        }

		/// <summary>
		/// Returns true only when SaveMessage is set and either the item opts out of interception,
		/// or the replace prompt is off, the save prompt is suppressed and links are not being
		/// processed. ProccessMail leaves exactly that state after an OK without links:
		/// Prompt=false, DontPrompt=true.
		/// </summary>
		private static bool ShouldSaveMessage(IOutlookWindow interceptor, bool dontIntercept)
		{
			var session = interceptor.CurrentSession;
			try
			{
                Log.Debug(string.Format("ShouldSaveMessage: dontIntercept: {0}, session.SaveMessage: {1}, session.PromptAboutReplaceAtts: {2},session.DontPromptAboutSaveMessage: {3}, session.ProcessingLinks: {4}",
						dontIntercept,
						session.SaveMessage,
						session.PromptAboutReplaceAtts,
						session.DontPromptAboutSaveMessage,
						session.ProcessingLinks));
			}
			catch
			{
			}

			if (!session.SaveMessage)
			{
				return false;
			}

			if (dontIntercept)
			{
				return true;
			}

			if (!session.PromptAboutReplaceAtts)
			{
				if (session.DontPromptAboutSaveMessage && !session.ProcessingLinks)
					return true;
			}

			return false;
		}
        
		/// <summary>
		/// e may be null, as UploadMessage passes it when the service returns no id; null is not an
		/// UploadingServiceException, so the generic message is used.
		/// </summary>
		static void UploadMessageFailed(Exception e, IAttachmentsProcessingSession session, ref bool cancel)
		{
			String serverType = session.ActiveService != null? session.ActiveService.ServerTypeName : String.Empty;
			var title = DisplayStrings.FailedSaveMessageTitle;
		    string message = e is UploadingServiceException
		        ? e.Message
		        : string.Format(DisplayStrings.FailedSaveMessageNoSend, serverType);
            var intSession3 = session as IAttachmentsProcessingSession3;
		    // The save is mandatory when the location comes from the item and saving is forced.
		    // The user then gets an OK-only dialog and the send is always cancelled; otherwise
		    // Yes/No is shown and only No cancels.
		    bool isMandatory = (intSession3 != null && intSession3.LocationSource == LocationSource.Item && intSession3.SaveMessageForcefully);		    

            var dialogResult = BiDiMessageBox.Show(new Win32WindowWrapper(session.MainWindow.MainWindow),
				message + (isMandatory ? Environment.NewLine +
						   string.Format(DisplayStrings.SaveDialogAppearsOnSend, session.MainWindow.Harmony.ConfigurationProvider.BrandingConfiguration.FullProductName)
						   : Environment.NewLine + DisplayStrings.SendMessageAnyway),
				title,
				isMandatory ? MessageBoxButtons.OK : MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning);

			cancel = isMandatory || dialogResult == DialogResult.No;
			// The replace prompt is turned back on so the next send attempt goes through the full
			// decision again.
			session.PromptAboutReplaceAtts = true;
		}

		/// <summary>
		/// Pumps window messages until the interceptor has a session; it returns immediately if one
		/// already exists.
		/// </summary>
		static void WaitForSession(IOutlookWindow interceptor)
		{
			while (interceptor.CurrentSession == null)
				Win32Utils.DoEventssAndYield();
		}

		/// <summary>
		/// A snapshot, so listeners can add or remove listeners during a callback without
		/// disturbing the loop over the list.
		/// </summary>
		OnSendEventListener[] GetListeners()
		{
			return _eventListeners.ToArray();
		}
		
		void InternalItemSend(object item, ref bool cancel)
		{
			Log.Debug("OnSendInterceptor:ItemSend - item = " + item);
			// The wrapper is disposed when this method ends, after the finally block and its
			// deferred icon work have been queued.
			using ( var outlookItem = OutlookItem.Create(item, _addin) ) {
				{
					OnSendEventListener[] listeners = GetListeners();
					for ( int i = 0; i < listeners.Length; i++ ) {
						OnSendEventListener listener = listeners[ i ];
						// OnStart runs before the try block, so every return inside it still
						// reaches the finally block that sends OnEnd or OnSendIntercepted.
						listener.OnStart( outlookItem );
					}
				}
			    IOutlookItem parentItemToRestoreIcon = null;
				// -1 means no parent item was found; a valid index is captured before processing
				// so the icon can be restored afterwards.
				int parentIconIndex = -1; 
				// Set only when the prompt accepted a two-phase send; listeners are then told the
				// send was intercepted instead of ended.
				bool intercepted = false;
				try
				{
					OnSendInvoker invoker = null;
					Log.DebugFormat("ItemSend - inspector = {0}", outlookItem.Inspector);
				    
					IntPtr hwnd = ComUtils.GetHwnd(outlookItem.Inspector);
					// Without a window handle nothing is processed, and listeners receive OnEnd
					// with cancel unchanged.
					if (hwnd == IntPtr.Zero)
					{
						return;
					}

                    InspectorInterceptor interceptor = _addin.GetInterceptor(outlookItem.Inspector);
					if (interceptor == null)
					{
						return;
					}

                    if (interceptor.OutlookItem != null && interceptor.OutlookItem.ParentItem != null)
                    {
                        // The parent item is cloned onto the sent item so later processing has its
                        // own copy.
                        outlookItem.ParentItem = (OutlookItem) ((ICloneable) interceptor.OutlookItem.ParentItem).Clone();
                        parentIconIndex = interceptor.OutlookItem.ParentItem.IconIndex;
                    }

                    Log.DebugFormat("ItemSend - interceptor = {0}", interceptor);

					IAttachmentsProcessingSession currentSession = interceptor.CurrentSession;

                    Log.DebugFormat("ItemSend - currentSession = {0}", currentSession);

					if (currentSession == null)
					{
						return;
					}

					new InlineInspectorStateRestorer(interceptor, this);

					// Setting icon of the Parent Message for upload
                    if (MailUtils.IsIconSetByHarmony(parentIconIndex) && com.daltedor.configurations.UploadConfiguration.SetIconOnUploadedMessage.isTrue() && interceptor.OutlookItem != null && interceptor.OutlookItem.ParentItem != null)
					{
                        // A separate clone is kept for the deferred icon restore, but only when
                        // the add-in set the parent's current icon and the configuration asks for
                        // it.
                        parentItemToRestoreIcon = (OutlookItem) ((ICloneable) interceptor.OutlookItem.ParentItem).Clone();
					}

					bool dontIntercept = MailUtils.IsNotInterceptToSend(outlookItem);

					// An interceptor that refuses to close blocks the send outright.
					cancel = !interceptor.CanClose();

					if (cancel)
					{
						Log.Debug("Interceptor should not be closed. Sending canceled.");
						return;
					}

					try
					{
						// ShouldSaveMessage is checked first, so a send already in its save phase
						// skips the prompt; short-circuiting means ShouldProcessMail, which can
						// set cancel, runs only when no save is due.
						if (!ShouldSaveMessage(interceptor, dontIntercept)
                        && ShouldProcessMail(interceptor, outlookItem, _emailConfiguration, dontIntercept, ref cancel))
						{
							Log.Debug("InternalItemSend: processing mail");
							ProccessMail(ref invoker, interceptor, currentSession, ref cancel, outlookItem);
							// ProccessMail sets cancel to Cancel || (OK && TwoPhaseSend) and
							// IsSending to OK, so this is true exactly for OK with a two-phase
							// send.
							intercepted = cancel && currentSession.IsSending;
							if (cancel)
								return;
						}

						if (!interceptor.SendInProgress && !cancel)
						{
							// The session can veto the send; false from BeforeSend cancels it.
							cancel = !currentSession.BeforeSend(outlookItem);
							Log.Debug("InternalItemSend: cancel from beforeSend: " + cancel);
							if (cancel) return;
						}

						// This is evaluated again because ProccessMail may have just changed the
						// session flags. After an OK without links and without two-phase send, the
						// save and upload therefore happen in this same pass.
						if (ShouldSaveMessage(interceptor, dontIntercept))
						{
							SaveMessage(currentSession, item, outlookItem, interceptor, ref cancel);
						}

						Log.Debug("InternalItemSend: Sending should be canceled: " + cancel);
					}
					catch (Exception e)
					{
						Log.Error("InternalItemSend: Replace Attachments Failed", e);
						// If the failure came before ProccessMail, invoker is null and the error
						// is reported as a save-attachments failure.
						ReplaceAttachmentsFailed(e, interceptor, invoker != null && invoker.ReplaceWithLinks);
					}
				}
				finally
				{
					OnSendEventListener[] listeners = GetListeners();
					for ( int i = 0; i < listeners.Length; i++ ) {
						OnSendEventListener listener = listeners[ i ];
                        if (intercepted)
                            listener.OnSendIntercepted(outlookItem);
                        else
                            listener.OnEnd( outlookItem, cancel );
					}

                    // Icon restore applies only to mail items and is deferred by the configured
                    // timeout, so it runs after this handler returns; the closure owns and
                    // disposes the clone.
                    if (parentItemToRestoreIcon != null && parentItemToRestoreIcon.NativeItem is Microsoft.Office.Interop.Outlook._MailItem)
					{
                        _addin.BeginInvoke(((com.daltedor.configurations.UploadConfiguration.SetIconOnUploadedMessageTimeout.getInt())), () =>
							{
								try
								{
									try
									{
                                        // Restore the icon
                                        if (parentIconIndex == 514)
                                        {
                                            parentItemToRestoreIcon.IconIndex = parentIconIndex;
                                        }
                                        else
                                        {
                                            MailUtils.SetDeclareRecordIcon(parentItemToRestoreIcon);
                                        }
                                        parentItemToRestoreIcon.Save();
									}
									catch (Exception e)
									{
										Log.Debug("Exception caught while setting icon for parent item: ", e);
									}
								}
								finally
								{
									((IDisposable) parentItemToRestoreIcon).Dispose();
								}
							});
					}
				}
			}
        }
		
		/// <summary>
		/// Runs the replace-attachments prompt through an OnSendInvoker and translates the dialog
		/// result into the cancel flag and session flags that InternalItemSend and
		/// ShouldSaveMessage read afterwards.
		/// </summary>
		void ProccessMail(
			ref OnSendInvoker invoker,
			InspectorInterceptor interceptor,
			IAttachmentsProcessingSession currentSession,
			ref bool cancel,
			OutlookItem outlookItem)
		{
			bool isInline = interceptor.IsInline;
			Log.Debug("Processing mail message. Sending canceled: " + cancel);

			invoker = new OnSendInvoker(interceptor);
			// On failure or a cancelled send, listeners get OnEnd with cancel true for the
			// interceptor's item, separately from the notification in InternalItemSend.
			invoker.End += delegate(object s, SaveAttachmentsEndEventArgs e)
				{
					if (e.Status != OperationStatus.Success || e.SendCancelled)
					{
						OnSendEventListener[] listeners = GetListeners();
						for (int i = 0; i < listeners.Length; i++)
						{
							OnSendEventListener listener = listeners[i];
							listener.OnEnd(interceptor.OutlookItem, true);
						}
					}
				};

			var session = currentSession;

            var sharingLocation = outlookItem.SharePointLocation;

			// IsSending is raised before the prompt and reset from its result below.
			session.IsSending = true;
			var session3 = session as IAttachmentsProcessingSession3;
			if (session3 != null)
			{
				// Forced saving stays on only when conversations are saved in the same location
				// and the item already carries a sharing location.
				if (!_emailConfiguration.SaveConversationInTheSameLocation || string.IsNullOrEmpty(sharingLocation))
				{
					session3.SaveMessageForcefully = false;
				}
			}

			Log.Debug("Opening Replace Attachments prompt");
			var dialogRes = invoker.PromptAndConvert(
				session.IsPromptAboutReplaceAtts,
				session.SaveMessage,
				true,
                _emailConfiguration.ReplaceWithLinks);
			
			cancel = dialogRes == DialogResult.Cancel || (dialogRes == DialogResult.OK && invoker.TwoPhaseSend);
			session.IsSending = dialogRes == DialogResult.OK;	// continue to save upon success

			// After an OK without links, these flags make ShouldSaveMessage true, provided
			// SaveMessage is set, so the message upload follows.
			if (session.IsSending && !invoker.ReplaceWithLinks)
			{
				session.PromptAboutReplaceAtts = false;
				session.DontPromptAboutSaveMessage = true;
			}

			// Any result other than OK restores the session's earlier settings.
			if (!session.IsSending)
				session.RestoreSettings(true);
		}

		/// <summary>
		/// Uploads a copy of the sent message. It syncs the target location with the item, saves an
		/// RDO clone as a Unicode MSG at the uploadable's path and uploads it through
		/// UploadMessage. The clone and the uploadable are released in the finally block on every
		/// path.
		/// </summary>
		void SaveMessage(IAttachmentsProcessingSession currentSession, object item, OutlookItem outlookItem, InspectorInterceptor interceptor, ref bool cancel)
		{
			Log.Debug("Passing through the ItemSend for the 2nd time");

			MsgUploadable msgUploadable = new MsgUploadable(item, _addin);
			Redemption.IRDOMail rdoItemToUpload = null;

			try
			{
				var session3 = currentSession as IAttachmentsProcessingSession3;

				if (session3 != null)
				{
					if (session3.RenameUploadableMsg.NotEmpty())
						msgUploadable.RenameTo(session3.RenameUploadableMsg);

                    if (_emailConfiguration.SaveConversationInTheSameLocation)
                    {
                        try
                        {
                            var sharingLocation = outlookItem.SharePointLocation;
                            // With an item-sourced location, the location stored on the item
                            // becomes the session target. With a UI-sourced location, the user's
                            // chosen target is written back onto the item for later sends.
                            if (session3.LocationSource == LocationSource.Item && sharingLocation.NotEmpty())
                            {
                                var loc = session3.CreateLocation(outlookItem.SharePointLocation);
                                if (loc != null)
                                {
                                    currentSession.TargetLocation = loc;
                                }
                            }
                            if (session3.LocationSource == LocationSource.UI && currentSession.TargetLocation != null)
                            {
                                outlookItem.SharePointLocation =
                                    MailUtils.SerializeLocationData(currentSession.TargetLocation);
                            }
                        }
                        catch(Exception e)
                        {
                            Log.Error("Setting outlook item SharepointLocation to session target location failed!", e);
                        }
                    }
				}

				if (currentSession.IsEnabled(msgUploadable, currentSession.TargetLocation))
				{
					// New items and items opened in SendTo mode are saved first, before the dummy
					// copy is made.
					if (interceptor.SendToMode || outlookItem.IsNew)
						outlookItem.Save();

					string msgId = null;

					rdoItemToUpload = MailUtils.CloneMailItemToDummy(_addin, msgUploadable.PathName);
					try
					{
						//saving as format before saving dummy item locally 
						rdoItemToUpload.SaveAs(msgUploadable.PathName, Redemption.rdoSaveAsType.olMSGUnicode);
					}
					catch (Exception e)
					{
						// A failed SaveAs is only logged; the upload below is still attempted.
						string msg = string.Format("Exception caught when saving dummy item to {0}", msgUploadable.PathName);
						Log.Error(msg, e);
					}

					var openApplicationPage = currentSession is IAttachmentsProcessingSession3?(currentSession as IAttachmentsProcessingSession3).OpenApplicationPageAfterSave:false;
					// On upload failure the prompts are re-enabled so the next send asks again,
					// and the dummy clone is deleted.
					if (!UploadMessage(msgUploadable, currentSession, ref msgId, ref cancel, openApplicationPage, interceptor))
					{
						Log.Debug("Upload message failed. Sending canceled: " + cancel);
						currentSession.PromptAboutReplaceAtts = true;
						currentSession.DontPromptAboutSaveMessage = false;
                        MailUtils.SafeDelete(rdoItemToUpload);
						return;
					}

					if (currentSession is IAttachmentsProcessingSession2 &&
						((IAttachmentsProcessingSession2)currentSession).DeleteOnSave)
						outlookItem.DeleteAfterSubmit = true;

					// The id returned by the upload is prefixed with "Sent@"; when TaxonomyReopen
					// returns false, the dummy clone is deleted.
					if (!interceptor.TaxonomyReopen(rdoItemToUpload, "Sent@" + msgId))
                        MailUtils.SafeDelete(rdoItemToUpload);
				}
			}
			finally
			{
				ComUtils.RefRelease(rdoItemToUpload);
				msgUploadable.Release();
			}
		}

		/// <summary>
		/// Returns false and sets cancel through UploadMessageFailed when the service is missing,
		/// returns nothing or throws. The service result is split on ';'. For "123;abc", msgId is
		/// "123" and the location's Serialize becomes "abc"; for "123", only msgId is set.
		/// </summary>
		static bool UploadMessage(MsgUploadable msgUploadable, IAttachmentsProcessingSession currentSession,
		                          ref String msgId, ref bool cancel, bool openApplicationPage, InspectorInterceptor interceptor)
		{
			Log.Debug("Saving the message now");
			var service = currentSession.ActiveUploadingService;
			if (service == null)
			{
				// Without an uploading service the send is cancelled silently, with no dialog,
				// unlike the other failure paths.
				Log.Debug("Cancel because uploading service is null.");
				cancel = true;
				return false;
			}

			try
			{
				Log.Debug("Saving the message now");
				var targetLocation = currentSession.TargetLocation;
				var result = service.UploadMessage(targetLocation, msgUploadable, true,
				                              openApplicationPage, null);
				if (String.IsNullOrEmpty(result))
				{
					Log.Debug("Cancel after uploading message because msgId is empty.");
					UploadMessageFailed(null, currentSession, ref cancel);
					return false;
				}

				var res = result.Split(';');
				msgId = res[0];
				if (res.Length > 1)
					targetLocation.Serialize = res[1];

                // The sent item is marked with the final target location, including any serialized
                // data returned by the service.
                MailUtils.MarkItem(currentSession.MainWindow.Harmony, msgUploadable.Item, targetLocation);
			}
			catch (Exception e)
			{
				UploadMessageFailed(e, currentSession, ref cancel);
				Log.Error("Failed uploading the message itself. Send canceled: " + cancel, e);
				return false;
			}

			return true;
		}
	}
}
