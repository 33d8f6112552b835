/*
 * Checks the links in an Outlook item, either before it is sent or on demand from the ribbon,
 * using two handlers: one verifies that recipients can open the linked documents, and the other
 * shares the links automatically. Both public entry points go through HandleLinks. It filters the
 * handlers, extracts the links, drops links already present in the parent item, normalizes them
 * and collects the recipients. It then runs the handlers on a worker thread against the sidebar
 * control. On send, the original send is cancelled, and the worker re-sends the item only if every
 * handler it ran approved. AccessVerifyer keeps caches of checked links and recipients between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using com.daltedor.utils;
using com.daltedor.configurations;
using log4net;
using Daltedor.Harmony.Utils;
using Daltedor.Utils;
using Daltedor.Windows.Forms;
using System.Linq;

namespace Daltedor.Harmony.SpinMoudle
{
    class LinkSharingService
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LinkSharingService));

        /// <summary>
        /// Supplies the configuration and the UI invoker that the worker thread uses to get back
        /// onto the UI thread.
        /// </summary>
        private readonly Module _module;

        private readonly OutlookWindowInterceptor _interceptor;

        /// <summary>
        /// Set while a worker run is in progress; BeforeSend lets every send through while it is
        /// set, including the re-send the worker itself issues.
        /// </summary>
        private bool _withinBeforeSend;

        private readonly LinksHandler[] _handlers;

        public LinkSharingService(SPAttachmentsService parent, OutlookWindowInterceptor interceptor)
        {
            _module = (Module) parent.Module;

            _interceptor = interceptor;

            // cfg is null if any step in this chain is null; AccessVerifyer then reports itself
            // disabled on send, and AutoSharer never reads it.
            var cfg = _module == null || _module.Harmony == null || _module.Harmony.ConfigurationProvider == null
                ? null 
                : _module.Harmony.ConfigurationProvider.EmailConfiguration;

            // Order matters: the worker runs handlers with All in this order, so a refused access
            // check stops auto-sharing and the send.
            _handlers = new LinksHandler[]
            {
                new AccessVerifyer(parent, cfg),
                new AutoSharer(cfg)
            };
        }

        /// <summary>
        /// Returns false (cancel the send) only when HandleLinks started a worker run; every other
        /// outcome and any exception let the send go ahead.
        /// </summary>
        public bool BeforeSend(IOutlookItem item)
        {
            try
            {
                return _withinBeforeSend || HandleLinks(_handlers, item, true) != HandleLinksResult.CancelSend;
            }
            catch (Exception ex)
            {
                LogMethods.Error(Log, ex, "Failed processing links.");

                return true;
            }
        }

        /// <summary>
        /// Clears every handler's cache so all links are checked afresh, then runs only the access
        /// verifier with fromSend false, which the handlers see as fromRibbon true.
        /// </summary>
        public void VerifyLinksAcccess(IOutlookItem item)
        {
            Array.ForEach(_handlers, h => h.Clear());

            String message = null;

            // CancelSend means a worker run was started, so no message is shown here.
            switch (HandleLinks(_handlers.Where(h => h is AccessVerifyer), item, false))
            {
                case HandleLinksResult.NoLinks:
                case HandleLinksResult.AlreadyHandled:
                    message = Properties.DisplayStrings.LinkSharingService_NoLinks;
                    break;
                case HandleLinksResult.NoRecipients:
                    message = Properties.DisplayStrings.LinkSharingService_NoRecipients;
                    break;
                case HandleLinksResult.CannotHandle:
                    message = Properties.DisplayStrings.LinkSharingService_CannotVerifyAccess;
                    break;
            }

            if (message != null)
            {
                MessageBox.Show(message, Properties.DisplayStrings.LinkSharingService_MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Outcome of HandleLinks; only CancelSend means a worker thread was started.
        /// </summary>
        private enum HandleLinksResult
        {
            NoLinks,
            NoRecipients, 
            AlreadyHandled,
            CannotHandle, 
            CancelSend
        }

        /// <summary>
        /// Call order used by HandleLinks: EnabledOnSend filters on send, ShouldHandle sees only
        /// the links, ShouldStillHandle also sees recipient addresses, and Handle runs on the
        /// worker thread and returns whether sending may continue.
        /// </summary>
        private interface LinksHandler
        {
            void Clear();

            bool EnabledOnSend();

            bool ShouldHandle(bool fromRibbon, String[] links);

            bool ShouldStillHandle(bool fromRibbon, String[] links, String[] emails);

            bool Handle(SpinControl owner, bool fromSend, String[] links, String[] linksTitles, String[] names, String[] emails);
        }

        private class AutoSharer : LinksHandler
        {
            private readonly EmailConfiguration _cfg;

            public AutoSharer(EmailConfiguration cfg)
            {
                _cfg = cfg;
            }

            public bool EnabledOnSend()
            {
                // Sharing on send is on unless the ad hoc share setting is No.
                return AdHocShareEnum.FromSettings() != AdHocShareEnum.No;
            }

            public bool ShouldHandle(bool fromRibbon, string[] links)
            {
                return MSGWrapper.ShouldAutoShareLinks(links);
            }

            public bool ShouldStillHandle(bool fromRibbon, string[] links, string[] emails)
            {
                // Always true, so once links qualify, auto-sharing is never skipped as already
                // handled.
                return true;
            }

            public bool Handle(SpinControl owner, bool fromSend, string[] links, string[] linksTitles, string[] names, string[] emails)
            {
                return MSGWrapper.AutoShareLinks(links, names, emails, owner.MsgHandle);
            }

            public void Clear()
            {
            }
        }

        /// <summary>
        /// Remembers which links and base locations were checked for a recipient set, so a repeat
        /// send to the same people skips re-verification.
        /// </summary>
        private class AccessVerifyer : LinksHandler
        {
            private readonly EmailConfiguration _cfg;

            /// <summary>
            /// Base locations reported through OnVerifyLocation; any link under one of them counts
            /// as checked.
            /// </summary>
            private readonly IList<String> _checkedBaseLinks = new List<String>();
            
            private readonly IDictionary<String, Boolean> _checkedLinks = new Dictionary<String, Boolean>(StringComparer.OrdinalIgnoreCase);
            
            /// <summary>
            /// Not readonly because RefreshEmails replaces it with the latest recipient set.
            /// </summary>
            private IDictionary<String, Boolean> _checkedEmails = new Dictionary<String, Boolean>(StringComparer.OrdinalIgnoreCase);

            public AccessVerifyer(SPAttachmentsService owner, EmailConfiguration cfg)
            {
                _cfg = cfg;

                // Locations verified elsewhere through the owner's event feed this cache too.
                owner.OnVerifyLocation += OnVerifyLocation;
            }

            public void Clear()
            {
                _checkedBaseLinks.Clear();
                _checkedEmails.Clear();
                _checkedLinks.Clear();
            }

            public bool EnabledOnSend()
            {
                return _cfg != null && _cfg.VerifyLinksAccess;
            }

            public bool ShouldHandle(bool fromRibbon, string[] links)
            {
                return links.Length > 0 && MSGWrapper.ShouldVerifyAccess(fromRibbon, links);
            }

            public bool ShouldStillHandle(bool fromRibbon, string[] links, string[] emails)
            {
                // Example: with links A and B, and A already checked for the same recipients, only
                // B is tested; if every link is checked, the empty array makes ShouldHandle false.
                return ShouldHandle(fromRibbon, UnhandledLinks(links, emails).ToArray());
            }

            private IEnumerable<String> UnhandledLinks(IEnumerable<String> links, IEnumerable<String> emails)
            {
                // The caches count only if every current recipient was among the checked
                // addresses; adding one new recipient makes every link unhandled again, while
                // removing recipients does not.
                return _checkedEmails.ContainsAll(emails)
                    ? links.Where(url => !_checkedLinks.ContainsKey(url) && !_checkedBaseLinks.Any(baseUrl => baseUrl.IsBaseUrlOf(url))) 
                    : links;
            }

            public bool Handle(SpinControl owner, Boolean fromSend, String[] links, String[] linksTitles, String[] names, String[] emails)
            {
                var unhandled = UnhandledLinks(links, emails).ToArray();

                // links and linksTitles are parallel arrays built in HandleLinks, so a title is
                // found by the link's position.
                var titles = unhandled.Select(l => linksTitles[links.IndexOf(l)]).ToArray();

                // If nothing is unhandled, the send is approved without showing any verification.
                var performSend = unhandled.Length == 0 || MSGWrapper.VerifyLinksAccess(names, emails, unhandled, titles, fromSend, owner.MsgHandle);

                // Caches are updated when verification approves, or on a ribbon run whatever the
                // result; a refused send leaves them untouched so the next send asks again.
                if (performSend || !fromSend)
                {
                    RefreshEmails(emails);

                    _checkedLinks.AddAll(unhandled); 
                }

                return performSend;
            }

            private void OnVerifyLocation(String baseLocation, String[] emails)
            {
                RefreshEmails(emails);

                _checkedBaseLinks.Add(baseLocation);
            }

            /// <summary>
            /// Example: the set {a,b} is replaced by {a}, so the caches are kept; a later {a,b}
            /// contains b, which is not in {a}, so the cached links and bases are cleared.
            /// </summary>
            private void RefreshEmails(IEnumerable<String> emails)
            {
                if (!_checkedEmails.ContainsAll(emails))
                {
                    _checkedLinks.Clear();
                    _checkedBaseLinks.Clear();
                }
        
                _checkedEmails = emails.ToDictionarySet(StringComparer.OrdinalIgnoreCase);
            }
        }

        private HandleLinksResult HandleLinks(IEnumerable<LinksHandler> handlers, IOutlookItem item, Boolean fromSend)
        {
            // On send, handlers disabled in settings are ignored; only the enabled ones are
            // considered.
            if (fromSend && handlers.Where(h => h.EnabledOnSend()).IsEmpty())
            {
                return HandleLinksResult.NoLinks;
            }

            if (fromSend)
            {
                handlers = handlers.Where(h => h.EnabledOnSend()).ToArray();
            }

            // Maps each link found in the item to the texts of its occurrences; the count of texts
            // is used below as the number of occurrences.
            var allLinks = item.GetItemLinks(MailUtils.LinkRegExp);

            if (allLinks.Count == 0)
            {
                return HandleLinksResult.NoLinks;
            }

            var links = allLinks.Keys.ToArray();

            // This first check uses all links, before reply/forward filtering and normalization.
            if (links.Length == 0 || handlers.Where(h => h.ShouldHandle(!fromSend, links)).IsEmpty())
            {
                return HandleLinksResult.NoLinks;
            }

            // For replies and forwards, only links that are new or occur more often than in the
            // parent are kept; a link appearing twice here and once in the parent stays, once in
            // both is dropped.
            if (item.ParentItem != null)
            {
                var allParentLinks = item.ParentItem.GetItemLinks(MailUtils.LinkRegExp);

                links = allLinks.Keys.Where(l => !allParentLinks.TryGetValue(l, out var parentLinkValues) || parentLinkValues.Count < allLinks[l].Count).ToArray();

                if (links.Length == 0)
                {
                    return HandleLinksResult.NoLinks;
                }
            }

            // The title is the first non-empty text for the link, or empty; it must be built
            // before normalization, because allLinks is keyed by the raw links.
            var linksTitles = links.Select(l => allLinks[l].FirstOrDefault(t => t.NotEmpty()) ?? String.Empty).ToArray();

            StandardizeSPLinks(links);

            // Handlers are asked again, because the links are now filtered and normalized.
            var activehandlers = handlers.Where(h => h.ShouldHandle(!fromSend, links)).ToArray();

            if (activehandlers.Length == 0)
            {
                return HandleLinksResult.NoLinks;
            }

            var recipients = item.GetPeople(false);

            var recipientNames = recipients.Select(person => person.Name).ToArray();
            
            var recipientAddresses = recipients.Select(person => person.Email).ToArray();

            if (recipientAddresses.Length == 0)
            {
                return HandleLinksResult.NoRecipients;
            }

            // Recipients are needed here so the access verifier can consult its caches.
            activehandlers = activehandlers.Where(h => h.ShouldStillHandle(!fromSend, links, recipientAddresses)).ToArray();

            if (activehandlers.Length == 0)
            {
                return HandleLinksResult.AlreadyHandled;
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug("Outlook recipients list for sharing:");

                foreach (String recipient in recipientAddresses)
                {
                    Log.DebugFormat("Recipient: {0}", recipient);
                }
            }

            // With an inline editor, IsO2K13 set and a MailItem, the item is opened in its own
            // window without blocking, and the window is marked not inline before the sidebar
            // starts.
            if (_interceptor.OutlookWindow.IsInline && _interceptor.IsO2K13 && (item.NativeItem is Microsoft.Office.Interop.Outlook.MailItem))
            {
                ((Microsoft.Office.Interop.Outlook.MailItem)item.NativeItem).Display(false);

                _interceptor.OutlookWindow.IsInline = false;
            }

            var window = (IWidgetHost) _interceptor.OutlookWindow;

            window.InitSidebar();

            _interceptor.OutlookWindow.CurrentSession.WaitUntilInitialized();

            // No sidebar control means handlers cannot run; nothing has been disabled or flagged
            // yet, so there is nothing to undo.
            if (_interceptor.Widget == null || _interceptor.Widget.Control == null)
            {
                return HandleLinksResult.CannotHandle;
            }

            var session = _interceptor.OutlookWindow.CurrentSession;

            session.ProcessingLinks = true;

            var spinControl = (SpinControl)_interceptor.Widget.Control;  

            // Set before the worker starts so the re-send it triggers is let through by
            // BeforeSend; it is cleared after the re-send has been queued, or if a handler throws.
            _withinBeforeSend = true;

            spinControl.WaitInitialized();

            // The worker disposes this clone in its finally block.
            item = (IOutlookItem) item.Clone();

            var invoker = _module.Invoker;

            // Re-enabled on the UI thread by the worker in both its success and failure paths.
            window.OutlookWindow.DisableWindow();

            Localize.StartThread("Auto Link Sharing", () =>
            {
                try
                {
                    invoker.Invoke(() => Cursor.Current = Cursors.AppStarting);

                    // All stops at the first handler returning false, so later handlers are not
                    // run.
                    bool performSend = activehandlers.All(h => h.Handle(spinControl, fromSend, links, linksTitles, recipientNames, recipientAddresses));

                    invoker.Invoke(delegate
                    {
                        window.OutlookWindow.EnableWindow();

                        session.ProcessingLinks = false;

                        // The re-send happens while _withinBeforeSend is still true, so BeforeSend
                        // lets it through.
                        if (fromSend && performSend)
                        {
                            MailUtils.SafeSend(_interceptor.OutlookWindow.OutlookItem);
                        }
                    });

                    _withinBeforeSend = false;
                }
                catch (Exception ex)
                {
                    LogMethods.Error(Log, ex, "Failed processing links.");

                    _withinBeforeSend = false;

                    invoker.Invoke(delegate
                    {
                        window.OutlookWindow.EnableWindow();

                        session.ProcessingLinks = false;
                    });
                }
                finally
                {
                    item.Dispose();
                }
            });

            // Returns at once while the worker is still running; BeforeSend turns this into false,
            // so Outlook cancels the original send.
            return HandleLinksResult.CancelSend;
        }

        /// <summary>
        /// Rewrites each entry of the caller's array in place with the normalized URL.
        /// </summary>
        private void StandardizeSPLinks(String[] links)
        {
            for (int i = 0; i < links.Length; i++)
            {
                links[i] = WebHelpers.getUrlWithNormalizedRootFolderPath(links[i]);
            }
        }
    }
}
