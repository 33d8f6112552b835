using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using Daltedor.Harmony.SpinMoudle;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Harmony.Tests.AddIn;
using Xunit;

namespace Harmony.Tests.Engine
{
    // J17 site list: the SharePoint module's sites page (in the preferences dialog opened from the ribbon) edits the
    // engine's configured sites through a site-list session (MSGWrapper): it opens a session on a copy of the list, adds
    // a site with the engine's add-site dialog, edits one with the same dialog, removes entries, and commits the copy on
    // Apply, which the configuration provider saves.
    public class SitesTests : IDisposable
    {
        private readonly FakeSharePointSite _sp = FakeSharePointSite.Instance;

        public SitesTests()
        {
            EmbeddedEngine.Start();
            removeAllSites();
        }

        public void Dispose() => removeAllSites();

        private static int[] openSession()
        {
            settle();
            return MSGWrapper.CreateSitesSession();
        }

        // Adding or removing a site that is the social server changes the social server, and the engine then syncs with
        // it in the background (SocialSyncManager: its site collections are provisioned into the list). The list is
        // read once those jobs have run.
        internal static void settle()
        {
            org.eclipse.core.runtime.jobs.IJobManager jobs = org.eclipse.core.runtime.jobs.Job.getJobManager();
            while (jobs.find(null).Length > 0) jobs.join(null, null);
        }

        // Empties the configured list through a session, the way the page's "Remove" and "OK" do.
        internal static void removeAllSites()
        {
            int[] session = openSession();
            for (int i = session[1] - 1; i >= 0; i--)
                MSGWrapper.RemoveSite(session[0], i);
            MSGWrapper.UpdateSitesList(session[0]);
            MSGWrapper.EndSitesSession(session[0]);
            settle();
        }

        // The sidebar in Outlook's main window taken to its home as the user takes it there: the Home button of its
        // toolbar, which shows away from the home only (at the home, nothing to do).
        // (Pressed again if a navigation still pending, such as to a site just added, takes the sidebar away after all.)
        internal static void goHome(com.daltedor.sharepoint.sidebar.SideBarViewPart view = null)
        {
            for (int home = 0, i = 0; home < 3 && i < 100; i++, System.Threading.Thread.Sleep(200))
            {
                settle();
                bool away = false;
                SidebarPart.OnUiThread(() =>
                {
                    ToolBar bar = (view ?? EmbeddedEngine.View()).getSidebarToolbar().getCoolBar().getToolBar();
                    if (away = bar.isVisible())
                        bar.getItems().Single(b => (b.getData() as org.eclipse.jface.action.ActionContributionItem)?.getAction() is com.daltedor.sharepoint.sidebar.controls.SideBarBreadcrumbs.NavigateHome)
                            .notifyListeners(SWT.Selection, new Event());
                });
                home = away ? 0 : home + 1;
            }
            settle();
        }

        // The user at the sidebar's home in Outlook's main window opens the site from the Sites row: expands the row and
        // double-clicks the site's row (the row's callout closed).
        internal static void openSiteAtHome(string url)
        {
            bool opened = false;
            for (int i = 0; i < 300 && !opened; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() =>
                {
                    Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                    TreeItem sites = tree.getItems().FirstOrDefault(r => r.getData() is com.daltedor.sharepoint.view.AllSharePointSitesViewItem);
                    if (sites == null) return; // not drawn yet
                    if (!sites.getExpanded()) tree.notifyListeners(SWT.Expand, new Event { item = sites });
                    sites.setExpanded(true);
                    TreeItem row = sites.getItems().FirstOrDefault(r => (r.getData() as com.daltedor.sharepoint.view.SiteConfigViewItem)?.getAccessUrl() == url);
                    if (opened = row != null)
                    {
                        tree.setSelection(row);
                        tree.notifyListeners(SWT.Selection, new Event { item = row });
                        StandaloneSidebar.DoubleClick(row);
                    }
                });
            Assert.True(opened);
            NotificationsTests.CloseTips();
        }

        // The fake site (or the given address) added as the user adds it on the sites page of the add-in's preferences:
        // Add (the engine's add-site dialog: the address, the title, Windows sign-in or, when asked, sign-in through the
        // browser or with the given user name and password, OK), then Apply; once the engine's jobs for it have run. A site
        // already in the list is not added again.
        internal static void addSite(string title = "Team A", string url = null, bool browser = false, string[] credentials = null)
        {
            url = url ?? FakeSharePointSite.Instance.Site;
            if (ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(33).toArray().Cast<ISiteConfiguration>().Any(c => c.getSiteUrl() == url))
                return;
            int[] session = openSession();
            atTheAddSiteDialog(url, () => MSGWrapper.AddSite(session[0], IntPtr.Zero), title, browser, credentials);
            MSGWrapper.UpdateSitesList(session[0]);
            MSGWrapper.EndSitesSession(session[0]);
            settle();
        }

        // In the sidebar window's domain (StandaloneSidebar.Run): the fake site added as the window's user adds it, from
        // "Click to add a site" at the window's home (the add-site dialog as above, with Windows or browser sign-in; the box
        // telling it was added OKed). The site as added, once the jobs for it have run.
        internal static ISiteConfiguration addSiteInTheWindow(bool browser = false)
        {
            goHome(StandaloneSidebar.View);
            var box = new OnShow(e =>
            {
                if (e.widget is Shell shell && shell.getData() is IconAndMessageDialog)
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => shell.getDefaultButton().notifyListeners(SWT.Selection, new Event())));
            });
            SidebarPart.OnUiThread(() => Display.getDefault().addFilter(SWT.Show, box));
            try
            {
                Func<com.daltedor.sharepoint.sidebar.controls.ClickableLabel> crumb = () => StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(
                    StandaloneSidebar.View.getSite().getShell(), l => l.isVisible() && l.getText() == com.daltedor.sharepoint.sidebar.SideBarMessages.SitesClickToAdd);
                StandaloneSidebar.Until(() => { bool shown = false; SidebarPart.OnUiThread(() => shown = crumb() != null); return shown; });
                atTheAddSiteDialog(FakeSharePointSite.Instance.Site, () => SidebarPart.OnUiThread(() =>
                {
                    foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp })
                        crumb().notifyListeners(type, new Event { button = 1, x = 2, y = 2 });
                }), "Team A", browser);
            }
            finally
            {
                SidebarPart.OnUiThread(() => Display.getDefault().removeFilter(SWT.Show, box));
            }
            settle();
            return ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(33).toArray().Cast<ISiteConfiguration>().Single(c => c.getSiteUrl() == FakeSharePointSite.Instance.Site);
        }

        // The user at the engine's add-site dialog while the action runs: types the address (and the title, choosing
        // Windows or browser sign-in, when given; the user name and password of "Use these credentials", when given) and
        // presses OK, and Cancel when the dialog stays (the address is refused).
        internal static void atTheAddSiteDialog(string url, Action action, string title = null, bool browser = false, string[] credentials = null)
        {
            var user = new User(url, title, browser, credentials);
            JUIUtil.syncExec(new User.Filter(user, true));
            try
            {
                action();
            }
            finally
            {
                JUIUtil.syncExec(new User.Filter(user, false));
            }
        }

        // The user at the engine's add-site dialog while the action runs, giving the fake site's address.
        internal static void AtTheAddSiteDialog(Action action) => atTheAddSiteDialog(FakeSharePointSite.Instance.Site, action);

        // On the sites page: the user selects its one row and presses Remove, answered Yes; the page removes the row once
        // the box has returned.
        private static void removeTheRow(Func<string, System.Windows.Forms.Control> find, System.Windows.Forms.ListView list)
        {
            Outlook.Run(() => list.Items[0].Selected = true);
            Outlook.Post(() => ((System.Windows.Forms.Button)find("btnRemove")).PerformClick());
            System.Windows.Forms.Form box = null;
            for (int i = 0; i < 200 && box == null; i++, System.Threading.Thread.Sleep(50))
                box = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox")));
            Outlook.Run(() => box.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "Yes").PerformClick());
            // The page removes the row once the box has returned.
            for (int i = 0; i < 200 && Outlook.Run(() => list.Items.Count) > 0; i++) System.Threading.Thread.Sleep(50);
            Assert.Equal(0, Outlook.Run(() => list.Items.Count));
        }

        // With Share Locations on (the preferences' option, on for a new user), the site the user adds in the sidebar
        // window, the social server once added, goes into the user's links (My Links) on it, in the group Sites, as the
        // engine syncs its sites with them.
        [Fact]
        public void ASiteAddedInTheWindowGoesIntoTheUsersLinks() => StandaloneSidebar.Run(() =>
        {
            System.Xml.Linq.XElement found = FakeSharePointSite.Instance.Data();
            try
            {
                addSiteInTheWindow();
                StandaloneSidebar.Until(() => FakeSharePointSite.Instance.Data().Elements("link").Any(l => (string)l.Attribute("group") == "Sites" &&
                                                                                               ((string)l.Attribute("url")).StartsWith(FakeSharePointSite.Instance.Site)));
            }
            finally
            {
                FakeSharePointSite.Instance.Restore(found);
            }
        });

        // A site whose server asks for forms sign-in (its sign-in host), added in the sidebar window with sign-in through the
        // browser: the engine's sign-in dialog loads the sign-in page the server names, which signs the user in and returns
        // to the site, the dialog closes and the engine takes the sign-in cookie, so the site opens from the Sites row at
        // its libraries.
        [Fact]
        public void ASiteAddedInTheWindowWithBrowserSignInOpensSignedIn() => StandaloneSidebar.Run(() =>
        {
            FakeSharePointSite.Instance.SignInHost = "127.0.0.1";
            try
            {
                addSiteInTheWindow(browser: true);
                StandaloneSidebar.AtSite();
            }
            finally
            {
                FakeSharePointSite.Instance.SignInHost = null;
                OAuthHelper.removeWininetCookies(FakeSharePointSite.Instance.Site);
            }
        });

        // A site shared to the user's links (Share Locations on) removed on the sites page and added there again: it is
        // listed again (the removed one, kept until the sync has taken its link off, counts no more against the one site
        // the edition allows), and the user's links hold the site once, with the link of the site added again, which
        // takes the title the user then gives the site there (Edit); the removed one, its link taken off, is asked to be
        // taken off no more at that sync.
        [Fact]
        public void ASiteSharedToTheUsersLinksRemovedAndAddedAgainIsListedWithItsOwnLink()
        {
            System.Xml.Linq.XElement found = _sp.Data(), none = new System.Xml.Linq.XElement(found);
            Func<string[]> links = () => _sp.Data().Elements("link").Where(l => (string)l.Attribute("group") == "Sites")
                .Select(l => (string)l.Attribute("id") + " " + (string)l.Attribute("name")).ToArray();
            try
            {
                // A user with no links yet (the sites earlier tests shared may have left theirs).
                System.Xml.Linq.Extensions.Remove(none.Elements("link"));
                _sp.Restore(none);
                addSite();
                string[] first = links();
                Assert.Single(first);
                removeAllSites();
                addSite();
                _sp.Answer(r => null); // (the requests from here on)
                int[] session = openSession();
                atTheAddSiteDialog(_sp.Site, () => MSGWrapper.EditSite(session[0], IntPtr.Zero, 0), "Team B");
                MSGWrapper.UpdateSitesList(session[0]);
                MSGWrapper.EndSitesSession(session[0]);
                settle();
                Assert.Equal("Team B", ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).toArray().Cast<ISiteConfiguration>().Single().getFriendlyName());
                Assert.EndsWith(" Team B", Assert.Single(links()));
                Assert.NotEqual(first[0].Split(' ')[0], links()[0].Split(' ')[0]);
                Assert.DoesNotContain(_sp.Taken(), r => (r.Action ?? "").EndsWith("/RemoveLink"));
            }
            finally
            {
                removeAllSites();
                _sp.Restore(found);
            }
        }

        // On the sites page of the preferences dialog opened from the ribbon, Add opens the engine's add-site dialog over
        // the page's session: the page lists the site, "New Site" until the user gives it a title; the same address
        // again is refused; Apply saves the list, and again once the user has removed it there.
        [Fact]
        public void ASiteAddedOnTheSitesPageIsSavedOnceApplied()
        {
            AddIn.PreferencesTests.InTheDialog(find =>
            {
                var list = (System.Windows.Forms.ListView)Outlook.Run(() => find("sitesUIList"));
                var add = (System.Windows.Forms.Button)Outlook.Run(() => find("btnAdd"));
                Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(list));
                atTheAddSiteDialog(_sp.Site + "/", () => Outlook.Run(() => add.PerformClick()));
                Assert.Equal(new[] { "New Site" }, Outlook.Run(() => list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text).ToArray()));
                atTheAddSiteDialog(_sp.Site, () => Outlook.Run(() => add.PerformClick()));
                Assert.Equal(1, Outlook.Run(() => list.Items.Count));
                Assert.Equal(0, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).size());
                Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                settle();
                Assert.Equal(1, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).size());
                // Removed again on the page, still open, it goes on the next Apply.
                removeTheRow(find, list);
                Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                settle();
                Assert.Equal(0, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).size());
            });
        }

        // On the sites page of the preferences dialog opened from the ribbon, Remove, answered Yes, takes the site off
        // the page but not yet off the configuration; Apply saves the list without it (the dialog's Cancel then ends the
        // page's session), and the sidebar of Outlook's main window, which showed the site, shows it no longer: it goes
        // home, whose crumb offers to add a site.
        [Fact]
        public void ASiteRemovedOnTheSitesPageIsGoneOnceApplied()
        {
            addSite();
            goHome();
            openSiteAtHome(_sp.Site);
            Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.Rows().Contains("Documents"));
            AddIn.PreferencesTests.InTheDialog(find =>
            {
                var list = (System.Windows.Forms.ListView)Outlook.Run(() => find("sitesUIList"));
                Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(list));
                removeTheRow(find, list);
                Assert.Equal(1, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).size());
                Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                settle();
                Assert.Equal(0, ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).size());
                Harmony.Tests.Programs.Wait.Until(() => !EmbeddedEngine.Rows().Contains("Documents"));
                bool offered = false;
                Harmony.Tests.Programs.Wait.Until(() =>
                {
                    SidebarPart.OnUiThread(() => offered = StandaloneSidebar.Find<com.daltedor.sharepoint.sidebar.controls.ClickableLabel>(EmbeddedEngine.View().getSite().getShell(),
                        l => l.isVisible() && l.getText() == com.daltedor.sharepoint.sidebar.SideBarMessages.SitesClickToAdd) != null);
                    return offered;
                });
            });
        }

        // On the sites page of the preferences dialog opened from the ribbon, Edit on the selected site opens the engine's
        // site dialog on the page's session: the title the user gives it shows in the page's row at once, and is saved to
        // the site's configuration on Apply only.
        [Fact]
        public void ASiteEditedOnTheSitesPageIsSavedOnceApplied()
        {
            addSite();
            Func<string> saved = () => ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).toArray().Cast<ISiteConfiguration>().Single().getFriendlyName();
            AddIn.PreferencesTests.InTheDialog(find =>
            {
                var list = (System.Windows.Forms.ListView)Outlook.Run(() => find("sitesUIList"));
                Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(list));
                Outlook.Run(() => list.Items[0].Selected = true);
                atTheAddSiteDialog(_sp.Site, () => Outlook.Run(() => ((System.Windows.Forms.Button)find("btnEdit")).PerformClick()), "Team B");
                Assert.Equal(new[] { "Team B" }, Outlook.Run(() => list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text).ToArray()));
                Assert.Equal("Team A", saved());
                Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                settle();
                Assert.Equal("Team B", saved());
            });
        }

        // A site added with "Use these credentials" but no user name or password, opened from the Sites row at the home of
        // the sidebar of Outlook's main window: the site's dialog asks for them, and the site opens signed in with those
        // the user gives, which its configuration keeps.
        [Fact]
        public void ASiteAddedWithoutCredentialsAsksForThemWhenOpened()
        {
            addSite(credentials: new[] { "", "" });
            goHome();
            atTheAddSiteDialog(_sp.Site, () => openSiteAtHome(_sp.Site), credentials: new[] { "bob", "secret" });
            Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.Rows().Contains("Documents"));
            Assert.Equal("bob", ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(1).toArray().Cast<ISiteConfiguration>().Single().getUsername());
        }

        // A site whose server asks for a user name and password, added with "Use these credentials" and a password that is
        // not the user's, opened from the Sites row at the home of the sidebar of Outlook's main window: the server refuses
        // the sign-in and the sidebar shows that the site cannot be reached, the user name or password being incorrect.
        // With the right password given on the sites page (Edit, Apply), the site opens at the user's refresh, and once it
        // is listed the message is gone (the table's listing hands the status panel its count).
        [Fact]
        public void ASiteAddedWithAWrongPasswordShowsItIsIncorrectWhenOpened()
        {
            _sp.PasswordHost = "127.0.0.1";
            try
            {
                addSite(credentials: new[] { "bob", "wrong" });
                goHome();
                openSiteAtHome(_sp.Site);
                string message = JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.LocationNotAccessible, _sp.Site);
                Func<bool> shown = () =>
                {
                    bool found = false;
                    SidebarPart.OnUiThread(() => found = StandaloneSidebar.Find<org.eclipse.swt.custom.StyledText>(EmbeddedEngine.View().getSite().getShell(), t => t.isVisible() &&
                        t.getText().Contains(message) && t.getText().Contains(com.daltedor.contentlibrary.Properties.ErrorMessages.Error_UsernameOrPasswordIncorrect)) != null);
                    return found;
                };
                Harmony.Tests.Programs.Wait.Until(shown);
                AddIn.PreferencesTests.InTheDialog(find =>
                {
                    var list = (System.Windows.Forms.ListView)Outlook.Run(() => find("sitesUIList"));
                    Outlook.Run(() => AddIn.PreferencesTests.OpenTabOf(list));
                    Outlook.Run(() => list.Items[0].Selected = true);
                    atTheAddSiteDialog(_sp.Site, () => Outlook.Run(() => ((System.Windows.Forms.Button)find("btnEdit")).PerformClick()), credentials: new[] { "bob", "secret" });
                    Outlook.Run(() => ((System.Windows.Forms.Button)find("propertiesApply")).PerformClick());
                    settle();
                });
                bool pressed = false;
                for (int i = 0; i < 300 && !pressed; i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() => pressed = PeopleTabTests.Refresh(EmbeddedEngine.View()));
                Harmony.Tests.Programs.Wait.Until(() => EmbeddedEngine.Rows().Contains("Documents"));
                Harmony.Tests.Programs.Wait.Until(() => !shown());
            }
            finally
            {
                _sp.PasswordHost = null;
                // Back (Alt+Left) to the home the site was opened from, which the next test finds.
                SidebarPart.OnUiThread(() => StandaloneSidebar.Find<Tree>(EmbeddedEngine.View().getSite().getShell()).notifyListeners(
                    SWT.KeyDown, new Event { keyCode = SWT.ARROW_LEFT, stateMask = SWT.ALT }));
                goHome();
            }
        }

        // Outside the widget editions the sidebar holds one visible site: with a site configured, a second one added from
        // the menu of the Sites row at the sidebar's home in Outlook's main window is refused, and the user is told.
        [Fact]
        public void SecondSite_IsRefused()
        {
            addSite();
            goHome();
            bool drawn = false; // the Sites row
            for (int i = 0; i < 300 && !drawn; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => drawn = EmbeddedEngine.View().getSharepointExplorer().getTree().getItems()
                    .Any(r => r.getData() is com.daltedor.sharepoint.view.AllSharePointSitesViewItem));
            string told = null;
            var box = new OnShow(e =>
            {
                if (e.widget is Shell shell && shell.getData() is IconAndMessageDialog)
                    JUIUtil.asyncExec(new StandaloneSidebar.Runner(() =>
                    {
                        told = StandaloneSidebar.Find<Label>(shell, l => l.getText().Length > 0).getText();
                        shell.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                    }));
            });
            SidebarPart.OnUiThread(() => Display.getDefault().addFilter(SWT.Show, box));
            try
            {
                // (right-clicked again while the sidebar, busy after going home, has no row or no enabled Add Site yet)
                atTheAddSiteDialog(_sp.Root + "sites/b", () =>
                {
                    bool chosen = false;
                    for (int i = 0; i < 300 && !chosen; i++, System.Threading.Thread.Sleep(100))
                        SidebarPart.OnUiThread(() =>
                        {
                            Tree tree = EmbeddedEngine.View().getSharepointExplorer().getTree();
                            TreeItem row = tree.getItems().FirstOrDefault(r => r.getData() is com.daltedor.sharepoint.view.AllSharePointSitesViewItem);
                            if (row == null) return;
                            tree.setSelection(row);
                            tree.notifyListeners(SWT.Selection, new Event { item = row });
                            org.eclipse.swt.graphics.Point at = tree.toDisplay(row.getBounds().x + 2, row.getBounds().y + 2);
                            tree.notifyListeners(SWT.MenuDetect, new Event { x = at.x, y = at.y });
                            Menu menu = tree.getMenu();
                            menu.setVisible(true);
                            chosen = menu.getItems().Any(m => m.getText().Replace("&", "") == com.daltedor.sharepoint.sidebar.SideBarMessages.SitesComboAddSite && m.isEnabled());
                            menu.setVisible(false);
                            if (chosen) StandaloneSidebar.Choose(menu, com.daltedor.sharepoint.sidebar.SideBarMessages.SitesComboAddSite);
                        });
                    Assert.True(chosen);
                });
            }
            finally
            {
                SidebarPart.OnUiThread(() => Display.getDefault().removeFilter(SWT.Show, box));
            }

            Assert.Equal(JTextUtil.format(com.daltedor.sharepoint.sidebar.SideBarMessages.SiteNotSuccessfullyAdded, "New Site"), told);
            Assert.Equal(1, openSession()[1]);
        }

        // Runs the action for each widget shown.
        internal sealed class OnShow : java.lang.Object, Listener
        {
            private readonly Action<Event> _action;
            internal OnShow(Action<Event> action) { _action = action; }
            public void handleEvent(Event e) => _action(e);
        }

        // Types the address into the add-site dialog when it shows, presses OK, and Cancel when the dialog stays.
        private sealed class User : java.lang.Object, Listener, java.lang.Runnable
        {
            private readonly string _url, _title;
            private readonly bool _browser;
            private readonly string[] _credentials;
            private Shell _dialog;

            internal User(string url, string title, bool browser, string[] credentials) { _url = url; _title = title; _browser = browser; _credentials = credentials; }

            // The dialog's text field that follows the label.
            private Text field(string label) => StandaloneSidebar.Find<Text>(_dialog, t => t.getParent().getChildren().TakeWhile(c => c != t).LastOrDefault() is Label l
                && l.getText().Replace("&", "") == label.Replace("&", ""));

            public void handleEvent(Event e)
            {
                if (e.widget is Shell shell && shell.getData() is AddSiteDialog)
                {
                    _dialog = shell;
                    JUIUtil.asyncExec(this);
                }
            }

            public void run()
            {
                StandaloneSidebar.Find<Text>(_dialog).setText(_url);
                if (_title != null)
                {
                    field(DialogMessages.MainPageSiteTitle).setText(_title);
                    string choice = _browser ? com.daltedor.sharepoint.sidebar.SideBarMessages.Authentication_UseBrowserAuthentication
                        : _credentials != null ? com.daltedor.sharepoint.sidebar.SideBarMessages.AuthenticationCredentialsCustom
                        : com.daltedor.sharepoint.sidebar.SideBarMessages.AuthenticationCredentialsWindows;
                    Button chosen = StandaloneSidebar.Find<Button>(_dialog, b => b.getVisible() && b.getText().Replace("&", "") == choice.Replace("&", ""));
                    foreach (Button radio in chosen.getParent().getChildren().OfType<Button>().Where(b => (b.getStyle() & SWT.RADIO) != 0))
                        radio.setSelection(radio == chosen);
                    chosen.notifyListeners(SWT.Selection, new Event());
                }
                if (_credentials != null)
                {
                    field(com.daltedor.sharepoint.sidebar.SideBarMessages.AuthenticationUsername).setText(_credentials[0]);
                    field(com.daltedor.sharepoint.sidebar.SideBarMessages.AuthenticationPassword).setText(_credentials[1]);
                }
                _dialog.getDefaultButton().notifyListeners(SWT.Selection, new Event());
                if (!_dialog.isDisposed())
                    StandaloneSidebar.Find<Button>(_dialog, b => b.getText() == IDialogConstants.CANCEL_LABEL).notifyListeners(SWT.Selection, new Event());
            }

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
    }
}
