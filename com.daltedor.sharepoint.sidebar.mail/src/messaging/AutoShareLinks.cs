/*
 * Shares the files behind the links in an outgoing message with that message's recipients,
 * following the ad hoc sharing setting. ProcessLinksOperation reads the links from parameter 0 and
 * refuses to start when sharing is set to No, and AutoShareLinks takes recipient names and
 * addresses from parameters 1 and 2. AutoShareLinks.run walks each link through site
 * configuration, root site, content site, share manager and list entry, skipping the link at any
 * failed step. It then builds per-recipient assignments and applies one access level, taken from
 * settings or, in Prompt mode, asked once of the user. Failures collect in failedLinks and are
 * reported from onUIFinally.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.mail.dialogs;
using com.daltedor.social;
using com.daltedor.utils;
using org.eclipse.jface.window;
using java.util;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using ikvm.@internal;
using com.daltedor.settings;
using AccessLevel = com.daltedor.sharepoint.sidebar.dialogs.AccessLevel;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public abstract partial class ProcessLinksOperation : MessageOperation
    {
        /// <summary>
        /// Links from message parameter 0, split once in the constructor and read by run in
        /// subclasses.
        /// </summary>
        protected internal string[] _links { get; private set; }

        /// <summary>
        /// Parameter 0 holds the links to process.
        /// </summary>
        protected internal ProcessLinksOperation(string name, SideBarViewPart sidebar, IMessage message, int paramsNum, bool disableUI)
            : base(name, sidebar, message, paramsNum, 0, disableUI)
        {
            // Parameter 0 is split here, so every subclass sees the links already parsed before
            // onStart or run.
            _links = splitParam(getParam(0));
        }

        protected internal static string[] splitParam(string param)
        {
            // Shared by the subclass constructor to split the recipient name and address
            // parameters the same way as the links.
            return DirectMessage.toStringArray(param);
        }

        protected internal override bool onStart()
        {
            // When ad hoc sharing is off, the operation answers the message with false and does
            // not start, so run never executes.
            if (AdHocShareEnum.No == AdHocShareEnum.FromSettings())
            {
                replySuccess(false);
                return false;
            }
            return base.onStart();
        }

        public class AutoShareLinks : ProcessLinksOperation
        {
            /// <summary>
            /// Maps each original link to the message of the exception thrown while sharing it;
            /// onUIFinally reads it to warn the user and log details.
            /// </summary>
            private Map failedLinks = new HashMap();

            private static Logger Log = Logger.getLogger(ClassLiteral<AutoShareLinks>.Value.getName());
            /// <summary>
            /// Set only when the user cancels the share dialog; it suppresses the failure balloon
            /// and log in onUIFinally.
            /// </summary>
            private bool _isCanceled;

            /// <summary>
            /// Display names parallel to _recipientAddresses: index i of both arrays describes the
            /// same recipient, and createShareAssignments relies on that pairing.
            /// </summary>
            private string[] _recipientNames;

            private string[] _recipientAddresses;

            /// <summary>
            /// Rebuilt by createShareAssignments for each link with the recipients that did not
            /// resolve to a profile; chooseAccessLevel shows them in the dialog.
            /// </summary>
            private List _unresolvedNamesList = new ArrayList();

            /// <summary>
            /// Per-operation cache of content sites keyed by site URL, ignoring case, so several
            /// links on one site resolve it only once.
            /// </summary>
            private HashMap _sites = new CaseInsensitiveHashMap();
            private WaitMessageDialog _waitDialog;

            /// <summary>
            /// Picks which identifier of a profile to use: 1 gives the account name, 2 the e-mail,
            /// and 3 or any other value the user id.
            /// </summary>
            public virtual string getUserId(UserProfile2 profile, int idType)
            {
                switch (idType)
                {
                    case 1:
                        return profile.getAccountName();
                    case 2:
                        return profile.getEMail();
                    case 3:
                        return profile.getUserId();
                    default:
                        return profile.getUserId();
                }
            }

            private void turnOnWaitDialog()
            {
                // The dialog is opened non-blocking on the UI thread, so run keeps working on its
                // own thread while it is shown.
                this._waitDialog = new WaitMessageDialog(SideBarMessages.adHocShareWaitingMessageHeader, SideBarMessages.adHocShareWaitingMessageText, this.getDialogsShell(), false);
                JUIUtil.syncExec(ikvm.runtime.Delegates.toRunnable(delegate
                {
                    _waitDialog.setBlockOnOpen(false);
                    _waitDialog.open();
                }));
            }

            private ContentSite getSite(ContentSite rootSite, string link, ISiteConfiguration config)
            {
                // A missing link or root site yields null, and run then skips that link.
                if (link == null || rootSite == null)
                {
                    return null;
                }
                try
                {
                    // Normalizes the file link to the URL of the site that holds it, which is then
                    // used as the key for every lookup below.
                    link = rootSite.getSiteUrl(link);
                    // The root site itself is returned directly and is never stored in _sites.
                    if (string.Equals(link, rootSite.getUrl(), StringComparison.OrdinalIgnoreCase))
                    {
                        return rootSite;
                    }
                    ContentSite contentSite = (ContentSite)_sites.get(link);
                    if (contentSite != null)
                    {
                        return contentSite;
                    }
                    if (JFileUtil.urlStartsWith(link, rootSite.getUrl()))
                    {
                        contentSite = rootSite.getSite(link.Substring(rootSite.getUrl().Length + 1));
                    }
                    if (contentSite == null)
                    {
                        // Fallback for sites outside the root, or ones the root could not return,
                        // resolved from the full URL without refreshing the profile cache.
                        contentSite = SiteHelper.getSiteFromUrl(link, config, UserProfileHelper.CacheRefreshLevel.@None);
                    }
                    // Only found sites are cached, so a failed lookup is tried again for the next
                    // link on the same site.
                    if (contentSite != null)
                    {
                        _sites.put(link, contentSite);
                    }
                    return contentSite;
                }
                catch (java.io.UnsupportedEncodingException)
                {
                }
                catch (java.net.MalformedURLException)
                {
                }
                // URL encoding or parsing errors are swallowed and treated like an unknown site.
                return null;
            }

            private IListEntry getFileEntry(string link, IFileShareManager ifm)
            {
                IListEntry fullEntry = ifm.getFullEntry(link);
                if (fullEntry != null)
                {
                    string stringProperty = fullEntry.getStringProperty("visibility");
                    // Entries already marked public are returned as null, so run skips files that
                    // everyone can already see.
                    if (!"public".Equals(stringProperty))
                    {
                        return fullEntry;
                    }
                }
                return null;
            }

            private List createShareAssignments(ISiteConfiguration config, IFileShareManager sharingManager, IListEntry entry, AccessLevel defaultAccessLevel,
                bool allowExternalUsers)
            {
                // Flags external sharing as 1 or 0; only unresolved recipients are affected by it.
                int access = allowExternalUsers ? 1 : 0;
                // Role 2 only for Editable; Readonly, Public, DontShare and a null level in Prompt
                // mode all give role 1. run overwrites the assignments' Access later through
                // updateShareAccess.
                int sharingRole = (defaultAccessLevel != AccessLevel.Editable) ? 1 : 2;
                List list = new ArrayList();
                // Cleared per call so the dialog for this link lists only this link's unresolved
                // recipients.
                _unresolvedNamesList.clear();
                // All recipient addresses are resolved in one search, then matched to recipients
                // below by e-mail, ignoring case.
                Collection collection = UserProfileHelper.getCacheForServer(config).searchResolve(new string[0], _recipientAddresses);
                for (int i = 0; i < _recipientNames.Length; i++)
                {
                    bool alreadyResolvedUser = false;
                    Iterator enumerator = collection.iterator();
                    while (enumerator.hasNext())
                    {
                        UserProfile2 userProfile = (UserProfile2)enumerator.next();
                        if (string.Equals(_recipientAddresses[i], userProfile.getEMail(), StringComparison.OrdinalIgnoreCase))
                        {
                            alreadyResolvedUser = true;
                            // Internal users are identified by account name, the same id type that
                            // getOwnerId compares against.
                            string userId = getUserId(userProfile, 1);
                            int permissions = sharingManager.checkPermissions(entry, userId, 1);
                            // An assignment is added only when checkPermissions returns 0 for that
                            // user and the user is not the current user, so people who already
                            // have access and the sender get none.
                            if (permissions == 0 && !string.Equals(getOwnerId(1), userId, StringComparison.OrdinalIgnoreCase))
                            {
                                list.add(new SharingAssignment(userId, 1, 1, sharingRole));
                            }
                            // The first profile with a matching e-mail wins; later matches are
                            // ignored.
                            break;
                        }
                    }
                    if (!alreadyResolvedUser)
                    {
                        // Recorded as "name" plus e-mail for the dialog whether or not an external
                        // assignment is created.
                        _unresolvedNamesList.add(JTextUtil.addEmailToDisplayName(_recipientNames[i], _recipientAddresses[i]));
                        if (access != 0)
                        {
                            // Unresolved recipients become external assignments keyed by e-mail,
                            // marked as new users, and flagged for an invitation when the site
                            // configuration enables it.
                            ISharingAssignment sharingAssignment = new SharingAssignment(_recipientAddresses[i], 2, 5, sharingRole);
                            sharingAssignment.Properties.setProperty("IsNewUser", "true");
                            if (ISiteConfiguration.Properties.inviteExternalUsersEnabled.isTrue(config))
                                sharingAssignment.Properties.setProperty("PROP_INVITE_PEOPLE", java.lang.Boolean.valueOf(true));
                            list.add(sharingAssignment);
                        }
                    }
                }
                return list;
            }

            private void turnOffWaitDialog()
            {
                // Repeated calls do nothing once the dialog has been closed and the field cleared.
                if (_waitDialog != null)
                {
                    JUIUtil.syncExec(ikvm.runtime.Delegates.toRunnable(delegate
                    {
                        _waitDialog.close();
                        _waitDialog = null;
                    }));
                }
            }

            private AccessLevel chooseAccessLevel(IResourceProvider.ISharingProvider sharingProvider, IListEntry entry, int grantPermission,
                AccessLevel defaultPermission)
            {
                // The UI-thread delegate stores its result in this one-element array; it stays
                // null when the dialog is cancelled.
                AccessLevel[] res = new AccessLevel[1];
                JUIUtil.syncExec(ikvm.runtime.Delegates.toRunnable(delegate
                {
                    String siteNum = "";
                    // Joins the unresolved names with ", " and trims the trailing separator; for
                    // example ["A <a@x>", "B <b@x>"] gives "A <a@x>, B <b@x>". With none it stays
                    // empty.
                    if (_unresolvedNamesList.size() > 0)
                    {
                        var iterator = _unresolvedNamesList.iterator();
                        while (iterator.hasNext())
                        {
                            String site = (String)iterator.next();
                            siteNum += site + ", ";
                        }
                        siteNum = siteNum.Substring(0, siteNum.Length - 2);
                    }
                    ShareFilesDialogModel model = sharingProvider.createShareFileDialogModel(entry, siteNum, grantPermission, defaultPermission);
                    var ow = new ShareFilesDialog(getDialogsShell(), model);
                    var bDone = ow.open();
                    // Any button other than Cancel counts as a choice, including choosing not to
                    // share.
                    if (bDone != ShareFilesDialog.Buttons.CANCEL.ordinal())
                    {
                        var chosenPermission = ow.getSelectedPermission();
                        // When the user asks to remember the choice, it is saved as the default:
                        // DontShare sets sharing to No, and any other level sets Auto together
                        // with Edit or View as the default access.
                        if (model.showRememberMyChoseCheckbox() && ow.isRememberMyChose())
                        {
                            var settings = ExtensionsHelper.getConfigurationProvider().getSocialConfiguration();
                            if (chosenPermission == AccessLevel.DontShare)
                                AdHocShareEnum.No.ToSettings();
                            else
                            {
                                AdHocShareEnum.Auto.ToSettings();
                                (chosenPermission == AccessLevel.Editable ? AdHocShareDefaultAccess.Edit : AdHocShareDefaultAccess.View).ToSettings();
                            }
                        }
                        res[0] = chosenPermission;
                    }
                }));
                return res[0];
            }

            public virtual void reply(bool returnVal)
            {
                // Closes the wait dialog before answering, so the dialog does not outlive the
                // reply.
                turnOffWaitDialog();
                replySuccess(returnVal);
            }

            protected internal override void run()
            {
                // The settings are read after the base run, and the mode decides when the message
                // is answered.
                base.run();
                AdHocShareEnum adHocShareOption = AdHocShareEnum.FromSettings();
                // Outside Prompt mode the caller is answered true at once, and sharing proceeds in
                // the background with the level from settings.
                if (adHocShareOption != AdHocShareEnum.Prompt)
                {
                    replySuccess(true);
                }
                else
                {
                    turnOnWaitDialog();
                }
                // Stays 1 unless the user cancels the dialog, which makes the final reply false.
                int returnVal = 1;
                AdHocShareDefaultAccess adHocShareDefaultAccess = AdHocShareDefaultAccess.FromSettings();
                var accessLevel = AccessLevel.from(adHocShareDefaultAccess);
                // Null marks Prompt mode: the level is still to be asked; once chosen it is reused
                // for all later links.
                var fixedPermission = (adHocShareOption == AdHocShareEnum.Prompt) ? null : accessLevel;
                string[] links = _links;
                foreach (var link in links)
                {
                    string currLink = link;
                    // Links that are not recognized are ignored without being counted as failures.
                    if (!SiteHelper.isKnownLink(currLink, true))
                    {
                        continue;
                    }
                    ISiteConfiguration siteConfig = SiteHelper.findSiteConfiguration(currLink);
                    if (siteConfig == null)
                    {
                        // Retries the configuration lookup with the link's HTTP scheme switched
                        // before giving up on the link.
                        currLink = JFileUtil.switchHttpScheme(currLink);
                        siteConfig = SiteHelper.findSiteConfiguration(currLink);
                        if (siteConfig == null)
                        {
                            continue;
                        }
                    }
                    UserProfilesCache cache = UserProfileHelper.getCacheForServer(siteConfig, UserProfileHelper.CacheRefreshLevel.FromSiteOnly);
                    ContentSite rootSite = cache == null ? null : cache.getSite();
                    if (rootSite == null)
                    {
                        // Without a cached root site, the configuration of the link's top-level
                        // site is resolved and connected to directly.
                        siteConfig = SiteHelper.resolveFullUrlConfiguration(JWebUtil.getTopLevelSiteURL(currLink), true);
                        if (siteConfig == null)
                        {
                            continue;
                        }
                        rootSite = SiteHelper.connect(siteConfig);
                        if (rootSite == null)
                        {
                            continue;
                        }
                    }
                    // The link is rewritten to the form the root site checks for files; the
                    // original link is still used as the failure key.
                    currLink = SiteHelper.resolveDocumentViewerOrIDLink(rootSite, currLink);
                    if (!rootSite.isFile(currLink))
                    {
                        continue;
                    }
                    ContentSite site = this.getSite(rootSite, currLink, siteConfig);

                    if (site == null)
                    {
                        continue;
                    }
                    IFileShareManager ifm = SiteHelper.getFileShareManager(site);
                    if (ifm == null)
                    {
                        continue;
                    }
                    IListEntry entry = this.getFileEntry(currLink, ifm);
                    if (entry == null)
                    {
                        continue;
                    }
                    List sharingAssignments = this.createShareAssignments(siteConfig, ifm, entry, fixedPermission,
                        com.daltedor.configurations.SocialConfiguration.AllowShareExternalUsers.isTrue());
                    IResourceProvider.ISharingProvider irpsEmail = ResourceProvider.instance(siteConfig).getSharingProvider();
                    // A zero grant permission means the current user cannot share this entry, so
                    // the link is skipped silently.
                    int grantPermission = ifm.getGrantPermission(entry);

                    if (grantPermission == 0)
                    {
                        continue;
                    }
                    // The wait dialog is closed before any share dialog can appear; later calls
                    // for other links do nothing.
                    turnOffWaitDialog();

                    // Links where every recipient already has access, or where nothing applies,
                    // make no prompt and no change.
                    if (!sharingAssignments.isEmpty())
                    {
                        if (fixedPermission == null)
                        {
                            // The default access from settings preselects the dialog; the first
                            // link that needs sharing is the only one that prompts.
                            fixedPermission = this.chooseAccessLevel(irpsEmail, entry, grantPermission, accessLevel);
                            if (fixedPermission == null)
                            {
                                returnVal = 0;
                                _isCanceled = true;
                                // Cancelling stops the whole loop; fixedPermission stays null, so
                                // the reply after the loop sends false.
                                break;
                            }
                            // The caller is answered as soon as the user has chosen; since
                            // fixedPermission is now set, the reply after the loop is skipped.
                            this.reply(returnVal != 0);
                        }
                        if (fixedPermission == AccessLevel.DontShare)
                        {
                            // Not sharing ends processing for all remaining links, not just this
                            // one.
                            break;
                        }
                        var accessMode = fixedPermission;
                        string objectId = entry.getStringProperty("uuid");
                        try
                        {
                            // Public changes the file's visibility instead of sharing with the
                            // recipients; Editable and Readonly share with the assignments at
                            // access 2 or 1.
                            if (accessMode == AccessLevel.Public)
                            {
                                ifm.changeVisibility(entry, "public");
                            }
                            else if (accessMode == AccessLevel.Editable)
                            {
                                ifm.share(entry, this.updateShareAccess(sharingAssignments, 2), false, null);
                            }
                            else if (accessMode == AccessLevel.Readonly)
                            {
                                ifm.share(entry, this.updateShareAccess(sharingAssignments, 1), false, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one link is recorded and the loop continues with the
                            // next.
                            failedLinks.put(link, java.lang.Throwable.instancehelper_getMessage(ex));
                        }
                    }
                }
                // Reached with null only in Prompt mode when no link needed a prompt or the user
                // cancelled, so the caller is always answered once.
                if (fixedPermission == null)
                {
                    this.reply(returnVal != 0);
                }
            }

            private ISharingAssignment[] updateShareAccess(List toShareWith, int newAccessLevel)
            {
                Iterator enumerator = toShareWith.iterator();
                while (enumerator.hasNext())
                {
                    ISharingAssignment sharingAssignment = (ISharingAssignment)enumerator.next();
                    // Assignments are changed in place, overriding the access they were created
                    // with, then returned as an array for the share call.
                    sharingAssignment.Access = newAccessLevel;
                }
                return (ISharingAssignment[])toShareWith.toArray(new ISharingAssignment[0]);
            }

            private string getOwnerId(int idType)
            {
                // Gives an empty id when there is no social site or the user id is null, so no
                // recipient matches the owner check.
                ContentSite socialSite = UserProfileHelper.getSocialSite();
                if (socialSite == null)
                {
                    return "";
                }
                string userId = this.getUserId(UserProfileHelper.getCurrentSocialUser(), idType);
                if (userId != null)
                {
                    return userId;
                }
                return "";
            }

            private string formatErrorMessage()
            {
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                Iterator enumerator = failedLinks.entrySet().iterator();
                while (enumerator.hasNext())
                {
                    Map.Entry entry = (Map.Entry)enumerator.next();
                    // Each failure becomes "link  -  message" followed by a <p/> break for the
                    // warning log.
                    stringBuilder.append(new java.lang.StringBuilder().append((string)entry.getKey()).append("  ").append("-").append("  ").append((string)entry.getValue()).append("<p/>").toString());
                }
                return stringBuilder.toString();
            }

            /// <summary>
            /// Expects three parameters: links, recipient names and recipient addresses, the last
            /// two split into parallel arrays.
            /// </summary>
            public AutoShareLinks(SideBarViewPart sidebar, IMessage message) : base(MailMessages.ProcessingLinks, sidebar, message, 3, true)
            {
                this._recipientNames = ProcessLinksOperation.splitParam(this.getParam(1));
                this._recipientAddresses = ProcessLinksOperation.splitParam(this.getParam(2));
            }

            public override void respond(Exception e, bool isCanceled)
            {
                // Answers true whatever exception or cancel state is passed in.
                replySuccess(true);
            }

            protected internal override void onUIFinally()
            {
                base.onUIFinally();
                turnOffWaitDialog();
                // After a cancel, nothing is reported; otherwise a balloon tip naming the product
                // appears only when the main sidebar exists and some link failed, and the details
                // go to the log.
                if (!_isCanceled)
                {
                    SideBarViewPart mainSidebarView = SideBarViewPart.getMainSidebarView(false);
                    if (mainSidebarView != null && !failedLinks.isEmpty())
                    {
                        mainSidebarView.showBalloonTip(SideBarMessages.adHocShareFailureBalloonTipHeader,
                            JTextUtil.format(SideBarMessages.adHocShareFailureBalloonTipText, new object[] { BrandingConfigurationProvisioned.getBrandingConfiguration().getShortProductName() }), 1);
                        Log.log(Level.WARNING, this.formatErrorMessage());
                    }
                }
            }

            public class Should : DirectMessage.Bool
            {
                public Should()
                {
                    return;
                }

                public override bool bHandle(string[] links)
                {
                    // Returns false when sharing is off, true as soon as any link is known, and
                    // false for an empty or all-unknown list.
                    if (AdHocShareEnum.FromSettings() == AdHocShareEnum.No)
                    {
                        return false;
                    }
                    foreach (string link in links)
                    {
                        if (SiteHelper.isKnownLink(link, true))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }
    }
}
