using System;
using System.Reflection;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J17 site list: the add-in edits the engine's configured sites through a site-list session (the sites page of its
    // options): it opens a session on a copy of the list, reads and removes entries, and commits the copy, which the
    // configuration provider saves.
    public class SitesTests
    {
        private static readonly string Sep = IMessage.SeparatorStr;
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public SitesTests()
        {
            EmbeddedEngine.Start();
        }

        private static string[] openSession()
        {
            settle();
            return EmbeddedEngine.Send("CREATESITESSESSION").Split(Sep[0]);
        }

        // Adding or removing a site that is the social server changes the social server, and the engine then syncs with
        // it in the background (SocialSyncManager: its site collections are provisioned into the list). The list is
        // read once those jobs have run.
        private static void settle()
        {
            org.eclipse.core.runtime.jobs.IJobManager jobs = org.eclipse.core.runtime.jobs.Job.getJobManager();
            while (jobs.find(null).Length > 0) jobs.join(null, null);
        }

        // Empties the configured list through a session, the way the add-in's "Remove" and "OK" do.
        private static void removeAllSites()
        {
            string[] session = openSession();
            for (int i = int.Parse(session[1]) - 1; i >= 0; i--)
                EmbeddedEngine.Send("REMOVESITE", session[0], i.ToString());
            EmbeddedEngine.Post("UPDATESITESLIST", session[0]);
            EmbeddedEngine.Send("ENDSITESSESSION", session[0]);
            settle();
        }

        private ISiteConfiguration site(string name, string path) =>
            SiteConfiguration.createSyncedSiteConfiguration(name, _sp.Root + path, false, ISiteConfiguration.ePreviewStatus.Default, false, null, false, true);

        [Fact]
        public void SiteRemovedInASession_IsGoneFromTheSavedListOnceTheSessionIsCommitted()
        {
            removeAllSites();
            IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
            Assert.True(provider.addSiteConfiguration(site("Team A", "sites/a")));

            string[] session = openSession();
            Assert.Equal("1", session[1]);
            Assert.Equal("Team A" + Sep + _sp.Root + "sites/a" + Sep + "false" + Sep + "false", EmbeddedEngine.Send("GETSITE", session[0], "0"));
            EmbeddedEngine.Send("REMOVESITE", session[0], "0");
            Assert.Equal(1, provider.getSiteConfigurations(1).size());
            Assert.Equal("", EmbeddedEngine.Post("UPDATESITESLIST", session[0]));
            EmbeddedEngine.Send("ENDSITESSESSION", session[0]);

            Assert.Equal(0, provider.getSiteConfigurations(1).size());
            Assert.Equal(0, new ConfigurationProvider().getSiteConfigurations(1).size());
            Assert.Equal("0", openSession()[1]);
        }

        // The sites page's "Add": ADDSITE opens the add-site dialog over the session's list. The user types the address of
        // a site already in the list and presses OK: it is refused and the dialog stays open, so the user cancels and
        // the add-in gets no site.
        [Fact]
        public void AnAddressAlreadyInTheListIsRefusedWhenAddingASite()
        {
            removeAllSites();
            Assert.True(ExtensionsHelper.getConfigurationProvider().addSiteConfiguration(site("Team A", "sites/a")));
            string[] session = openSession();
            var user = new User(_sp.Root + "sites/a/");
            JUIUtil.syncExec(new User.Filter(user, true));
            try
            {
                Assert.Equal("", EmbeddedEngine.Post("ADDSITE", session[0], "0"));
                Assert.True(user.Refused);
            }
            finally
            {
                JUIUtil.syncExec(new User.Filter(user, false));
                EmbeddedEngine.Send("ENDSITESSESSION", session[0]);
                removeAllSites();
            }
        }

        // Types the address into the add-site dialog when it shows, presses OK, and Cancel when the dialog stays.
        private sealed class User : java.lang.Object, Listener, java.lang.Runnable
        {
            private readonly string _url;
            private AddSiteDialog _dialog;
            internal bool Refused;

            internal User(string url) { _url = url; }

            public void handleEvent(Event e)
            {
                if (e.widget is Shell shell && shell.getData() is AddSiteDialog dialog)
                {
                    _dialog = dialog;
                    JUIUtil.asyncExec(this);
                }
            }

            public void run()
            {
                ((Text)typeof(AddSiteDialog).GetField("_urlText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_dialog)).setText(_url);
                press(IDialogConstants.OK_ID);
                Refused = _dialog.getShell() != null;
                if (Refused) press(IDialogConstants.CANCEL_ID);
            }

            private void press(int id) =>
                ((Button)typeof(org.eclipse.jface.dialogs.Dialog).GetMethod("getButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_dialog, new object[] { id }))
                    .notifyListeners(SWT.Selection, new Event());

            internal sealed class Filter : java.lang.Object, java.lang.Runnable
            {
                private readonly User _user;
                private readonly bool _add;
                internal Filter(User user, bool add) { _user = user; _add = add; }

                public void run()
                {
                    if (_add) Display.getDefault().addFilter(SWT.Show, _user);
                    else Display.getDefault().removeFilter(SWT.Show, _user);
                }
            }
        }

        // Outside the widget editions the sidebar holds one visible site: a second one is refused.
        [Fact]
        public void SecondSite_IsRefused()
        {
            removeAllSites();
            IConfigurationProvider provider = ExtensionsHelper.getConfigurationProvider();
            Assert.True(provider.addSiteConfiguration(site("Team A", "sites/a")));

            Assert.False(provider.addSiteConfiguration(site("Team B", "sites/b")));

            Assert.Equal("1", openSession()[1]);
            removeAllSites();
        }
    }
}
