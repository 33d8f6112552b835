/*
 * Checks whether message recipients can open the links in a message, site by site, and reports
 * which people and links lack access. Recipient names and emails come from the first two message
 * parameters. splitBySite groups link URLs by the visible site configuration each resolves to, and
 * its filter lets only sites allowed to verify access pass. For each site, findInaccessible gets
 * that server's user-profile cache, turns recipient emails into account names with
 * resolveAccounts, asks the site's verify-access manager for per-link permissions and fills shared
 * lists of inaccessible people and links. The nested UI subclass adds a non-blocking wait dialog,
 * which cancels the operation when the user closes it, and a warning dialog that asks whether to
 * go on.
 */
using System;
using System.Collections.Generic;


using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.messaging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.social.cache;
using com.daltedor.social;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.window;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.controls;
using org.eclipse.swt.graphics;
using com.daltedor.common.controls;
using MessageDialog = com.daltedor.common.ImprovedMessageDialog;
using com.daltedor.configurations;
using System.Collections.Concurrent;
using java.util;

namespace com.daltedor.sharepoint.sidebar.mail.messaging
{
    public abstract class BaseVerifyAccessOperation : MessageOperation
    {
        /// <summary>
        /// Display names paired by index with _emails; findInaccessible reads _names[i] for every
        /// index of _emails, so this array must be at least as long.
        /// </summary>
        protected internal String[] _names;
        protected internal String[] _emails;
        protected internal static MultiMap splitBySite(String[] urls)
        {
            // Uses the default filter, which keeps only sites where access can be verified.
            return splitBySite(urls, new CanVerifyAccessFilter());
        }
        protected internal static MultiMap splitBySite(String[] urls, Predicate filter)
        {
            // AnonymousSession1 maps each URL to its site configuration, or to null when no
            // visible site matches or the filter rejects it, and JColl.split gathers the result
            // into a MultiMap.
            return JColl.split(urls, false, new AnonymousSession1(filter));
        }
        public class CanVerifyAccessFilter : java.lang.Object, Predicate
        {
            protected internal CanVerifyAccessFilter()
            {
            }
            public virtual bool evaluate(ISiteConfiguration conf)
            {
                // OneDrive sites that support ad-hoc sharing are excluded while the ad-hoc sharing
                // setting is anything but No. Every other site passes only when its
                // CanVerifyAccess property is true.
                if (conf.isAnyOneDriveSite() && conf.supportsAdHocSharing() && AdHocShareEnum.FromSettings() != AdHocShareEnum.No)
                    return false;
                return ISiteConfiguration.Properties.CanVerifyAccess.isTrue(conf);
            }
            public virtual bool evaluate(object obj)
            {
                return evaluate((ISiteConfiguration) obj);
            }
        }

        public BaseVerifyAccessOperation(SideBarViewPart sidebar, IMessage message, int paramsNum) :
            base(sidebar, message, paramsNum)

        {
            // Parameter 0 holds recipient names and parameter 1 their emails, in matching order.
            _names = DirectMessage.toStringArray(getParam(0));
            _emails = DirectMessage.toStringArray(getParam(1));
        }
        protected class AnonymousSession1 : java.lang.Object, Transformer
        {
            private Predicate _filter;

            public AnonymousSession1(Predicate p)
            {
                _filter = p;
            }

            public virtual ISiteConfiguration transform(String url)
            {
                // Only visible sites are searched, and a URL with no match or a rejected site
                // yields null.
                ISiteConfiguration conf = SiteHelper.findSiteConfiguration(url, IConfigurationProvider.VisibleSites);
                if (conf == null || !_filter.evaluate(conf))
                    return null;
                return conf;
            }

            public virtual object transform(object obj)
            {
                return transform((String)obj);
            }
        }
        protected internal virtual java.util.Map resolveAccounts(UserProfilesCache siteCache)
        {
            UserProfilesCache cache = siteCache;
            // The resolver setting is compared with "social" without regard to case. The social
            // server cache replaces the site cache only when it exists and has a site; otherwise
            // the site's own cache is used.
            if (java.lang.String.instancehelper_equalsIgnoreCase("social", ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().VerifyRecipientsEmailResolver))
            {
                UserProfilesCache scache = UserProfileHelper.getSocialServerCache();
                if (scache != null && scache.getSite() != null)
                    cache = scache;
            }

            // Only emails are searched, with an empty name list. The map goes from account name to
            // email, so if two profiles share an account name the later one overwrites the
            // earlier. Emails that match no profile are absent from the map.
            Collection persons = cache.searchResolve(new String[] { }, _emails);
            HashMap resolved = new HashMap();
            java.util.Iterator iterator = persons.iterator();
            while (iterator.hasNext())
            {
                UserProfile2 p = (UserProfile2)iterator.next();
                resolved.put(p.getAccountName(), p.getEMail());
            }
            return resolved;
        }
        protected internal virtual void findInaccessible(ISiteConfiguration siteConf, String[] urls,
            java.util.List inaccessiblePeople, java.util.List inaccessibleLinks)
        {
            // Cancellation is checked before and after the cache lookup, which may refresh
            // repeatedly, and after account resolution, so a cancel takes effect between the slow
            // remote steps.
            testCanceled();

            UserProfilesCache cache = UserProfileHelper.getCacheForServer(siteConf,
                UserProfileHelper.CacheRefreshLevel.REFRESH_CACHE_UNTIL_MAX_RETRIES);
            testCanceled();
            // A missing cache, or a cache without a site, is reported as an unreachable location
            // for this site's URL.
            if (cache == null || cache.getSite() == null)
                NavigationContent.throwLocationIsUnreachable(siteConf.getSiteUrl(), null);
            IVerifyAccessManager verifyAccessManager = (IVerifyAccessManager)cache.getSite().getManager(typeof(IVerifyAccessManager).Name);

            // A site without the verify-access manager cannot be checked, so a SideBarException
            // naming the site URL is thrown.
            if (verifyAccessManager == null)
            {
                String str = JTextUtil.format(Messages.VerifyAccessNoWebService, new Object[] { siteConf.getSiteUrl() });
                throw new SideBarException(str);
            }
            java.util.Map name2email = resolveAccounts(cache);
            testCanceled();

            // Only resolved account names are sent, so a recipient whose email did not resolve is
            // never found among the users with access below.
            AccessResult[] accessResults = verifyAccessManager.filterByAccess(urls, (String[])name2email.keySet().toArray(EmptyArrays.EMPTY_STRINGS));
            foreach (AccessResult ar in accessResults)
            {
                // A link open to anonymous users counts as accessible to everyone and adds nothing
                // to either list.
                if (ar.hasAnonymousAccess)
                    continue;

                // Login names granted canOpen are turned back into emails through name2email and
                // kept in a set that ignores case, so recipient emails can be matched against it
                // directly.
                CaseInsensitiveHashSet usersWithAccess = new CaseInsensitiveHashSet(ar.permissions.Length);
                foreach (UserAccess ua in ar.permissions)
                {
                    if (ua.canOpen)
                        usersWithAccess.add((String)name2email.get(ua.loginName));
                }

                // Example: recipients a@x and b@x, and link U grants canOpen only to the login
                // that maps to a@x. b@x is not in the set, so U goes into inaccessibleLinks and
                // b's name with email into inaccessiblePeople. The contains checks keep both lists
                // free of duplicates across links and across calls for several sites.
                for (int i = 0; i < _emails.Length; i++)
                {
                    if (!usersWithAccess.contains(_emails[i]))
                    {
                        if (!inaccessibleLinks.contains(ar.url))
                            inaccessibleLinks.add(ar.url);
                        String person = JTextUtil.addEmailToDisplayName(_names[i], _emails[i]);
                        if (!inaccessiblePeople.contains(person))
                            inaccessiblePeople.add(person);
                    }
                }
            }
        }
        protected internal override OperationEventHandler createEventHandler()
        {
            // The handler receives this operation twice: once as the enclosing instance and once
            // as its MessageOperation.
            return new AnonymousSession2(this, this, getMessage());
        }

        protected internal class AnonymousSession2 : MessageOperation.MessageOperationEventHandler
        {
            internal BaseVerifyAccessOperation _enclosing_BaseVerifyAccessOperation;

            public AnonymousSession2(
                BaseVerifyAccessOperation enclosing, MessageOperation a, IMessage b) : base(a, b)
            {
                _enclosing_BaseVerifyAccessOperation = enclosing;
            }
            public override bool onError(OperationBase op, System.Exception e)
            {
                // Returns false for every error, whatever the operation or exception.
                return false;
            }
        }

        /// <summary>
        /// Adds the wait and warning dialogs around the check; subclasses supply the warning dialog
        /// through createErrorDialog.
        /// </summary>
        public abstract class UI : BaseVerifyAccessOperation
        {

            /// <summary>
            /// Set once the wait dialog has been closed, either by code or by the user.
            /// AnonymousSession4.close reads it to tell a user cancel from a programmatic close.
            /// </summary>
            private bool _waitFinished = false;
            private org.eclipse.jface.dialogs.Dialog _waitDlg;
            protected internal Shell _parentShell;

            protected internal abstract MessageDialog createErrorDialog(String str, String[] strarr);


            public UI(SideBarViewPart sidebar, IMessage message, int paramsNum) :
                base(sidebar, message, paramsNum)
            {
            }
            protected internal override bool onUIStart()
            {
                _parentShell = getDialogsShell();
                _waitDlg = new AnonymousSession4(this, Messages.VerifyAccessDialogTitle,
                    Messages.VerifyAccessWaitMessage, _parentShell);
                // Opened without blocking, so onUIStart returns and the operation can run while
                // the dialog is shown.
                _waitDlg.setBlockOnOpen(false);
                _waitDlg.open();
                return base.onUIStart();
            }
            protected internal virtual void closeWaitDialog()
            {
                if (!_waitFinished)
                {
                    // The flag is set before close() so that AnonymousSession4.close sees it and
                    // does not cancel the operation. The check makes repeated calls from the error
                    // and finally paths do nothing.
                    _waitFinished = true;
                    if (_waitDlg != null)
                        _waitDlg.close();
                }
            }

            protected internal class AnonymousSession4 : com.daltedor.sharepoint.sidebar.dialogs.WaitMessageDialog
            {
                internal BaseVerifyAccessOperation.UI _enclosing_UI;

                public AnonymousSession4(BaseVerifyAccessOperation.UI enclosing, String a, String b, Shell c) : base(a, b, c)
                {
                    _enclosing_UI = enclosing;
                }
                public override bool close()
                {
                    // A close while the flag is still false comes from the user rather than
                    // closeWaitDialog, and cancels the operation.
                    if (!_enclosing_UI._waitFinished)
                    {
                        _enclosing_UI.cancel();
                    }
                    _enclosing_UI._waitFinished = true;
                    return base.close();
                }
            }

            protected internal virtual bool displayIfError(java.util.Collection unresolvedPeople,
                java.util.Collection unresolvedUrls)
            {
                closeWaitDialog();

                // With no inaccessible people there is nothing to ask, so the caller may go on.
                if (JColl.isNullOrEmpty(unresolvedPeople))
                    return true;
                int response = createErrorDialog(
                    JTextUtil.join(", ", unresolvedPeople),
                    (String[])unresolvedUrls.toArray(new String[] { })).open();

                // Only the first button, index 0, counts as going on; any other result returns
                // false.
                return response == 0;
            }
            protected internal override void onUIError(Exception e)
            {
                closeWaitDialog();
                base.onUIError(e);
            }


            protected internal override void onUIFinally()
            {
                closeWaitDialog();
                // Runs after the wait dialog is closed and passes false to replySuccess before the
                // base finishing step.
                replySuccess(false);
                base.onUIFinally();
            }

            public class VerifyMessageDialog : MessageDialog
            {
                internal String _unresolved;
                internal String _question;

                /// <summary>
                /// The warning text is the dialog message, shown with the warning icon under the
                /// verify-access title.
                /// </summary>
                protected internal VerifyMessageDialog(Shell parentShell, String unresolved, String warning, String question,
                    String[] dialogButtonLabels)
                    :
                    base(parentShell, Messages.VerifyAccessDialogTitle, null, warning, MessageDialog.WARNING,
                        dialogButtonLabels, (int[])null, (String[])null, 1, 1)
                {
                    _unresolved = unresolved;
                    _question = question;
                }
                /// <summary>
                /// Builds the expandable recipients block holding the unresolved text and makes it
                /// fill its grid cell with the given width hint.
                /// </summary>
                protected internal virtual Composite createCollapsibleWarning(Composite parent, int widthHint)
                {
                    CollapsibleWarning warning = new CollapsibleWarning(parent, SWT.NONE,
                        Messages.VerifyAccessRecipients, _unresolved, false);
                    GridData gd = new GridData(SWT.FILL, SWT.FILL, true, true);
                    gd.widthHint = widthHint;
                    warning.setLayoutData(gd);
                    return warning;
                }
                public VerifyMessageDialog(Shell parentShell, String unresolved, String warning, String question)
                    :
                    this(parentShell, unresolved, warning, question, JUIUtil.YesNoStrings)
                {
                }
                protected internal override Control createCustomArea(Composite parent)
                {
                    // The width of 500 is passed through JUIUtil.scale before it is used as the
                    // width hint.
                    int widthHint = JUIUtil.scale(500);
                    Composite composite = createCollapsibleWarning(parent, widthHint);

                    // An empty label is placed inside the warning composite, ahead of the question
                    // container.
                    new Label(composite, SWT.NONE);
                    TightContainer tc = new TightContainer(composite, SWT.NONE);
                    tc.setLayoutData(new GridData(SWT.FILL, SWT.FILL, true, true));
                    Label qlbl = new Label(tc, SWT.NONE);
                    qlbl.setText(_question);
                    // The warning composite is returned as the custom area, not the question
                    // container.
                    return composite;
                }
            }
        }
    }
}
