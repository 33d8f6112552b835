using System;
using System.Linq;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.social.dialogs;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
using org.eclipse.swt;
using org.eclipse.jface.dialogs;
using org.eclipse.swt.custom;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // Business card actions (J26) in the sidebar of Outlook's main window: the user finds Cy with the people tab's search
    // (its Search view; Ctrl+F, the search box, Enter), opens the more-actions menu of Cy's card
    // and takes its add action (AddColleagueOperation, titled Follow where the site follows people: the card's follow),
    // then OKs the colleague dialog once it has the user's groups; the site's user profile service then holds Cy as the
    // user's colleague.
    public class BizcardTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;
        private com.daltedor.sharepoint.sidebar.tabs.ISidebarTab _shownTab;
        private IView _shownView;
        private readonly System.Xml.Linq.XElement _found = Sp.Data();

        public BizcardTests()
        {
            EmbeddedEngine.Start();
            SitesTests.addSite();
            SidebarPart.OnUiThread(() => _shownTab = EmbeddedEngine.View().getSelectedTab());
        }

        public void Dispose()
        {
            if (_shownView != null) SidebarPart.OnUiThread(() => ((ViewsTab)EmbeddedEngine.View().getPeopleTab()).setSelectedView(_shownView));
            if (_shownTab != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(_shownTab));
            bool added = cyIsAnnsColleague();
            Sp.Restore(_found);
            // (the engine's colleagues, to which the card's add put Cy, read again as the user has them read: no Cy left)
            if (added) PeopleTabTests.InAMessageWindow(sidebar => PeopleTabTests.Refreshed(sidebar, "Bob Ray"));
            SitesTests.removeAllSites();
        }

        internal static T Shown<T>(Func<T> find) where T : class
        {
            T found = null;
            for (int i = 0; i < 300 && found == null; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => found = find());
            Assert.NotNull(found);
            return found;
        }

        private sealed class Listener : java.lang.Object, org.eclipse.swt.widgets.Listener
        {
            private readonly Action<Event> _handle;
            internal Listener(Action<Event> handle) { _handle = handle; }
            public void handleEvent(Event e) => _handle(e);
        }

        // The people tab's search for Cy (Ctrl+F, the search box, Enter); its view, and the view the tab showed before.
        internal static IView SearchCy(out IView shownView)
        {
            IView search = null, shown = null;
            // (selected by the program: no control shows the Search view in this branding; the tab's own view put back after)
            SidebarPart.OnUiThread(() =>
            {
                ViewsTab people = PeopleTabTests.ShowPeople(EmbeddedEngine.View(), out shown);
                people.setSelectedView(search = people.getViewById("Search"));
            });
            StyledText box = null; // (Ctrl+F does nothing while the search panel is not shown yet)
            for (int i = 0; i < 100 && box == null; i++, System.Threading.Thread.Sleep(50))
                SidebarPart.OnUiThread(() =>
                {
                    PeopleTabTests.Press(search.getControl(), 'f', SWT.CTRL);
                    box = search.getControl().getDisplay().getFocusControl() as StyledText;
                });
            SidebarPart.OnUiThread(() =>
            {
                box.setText("Cy");
                box.notifyListeners(SWT.KeyUp, new Event { keyCode = SWT.CR, character = '\r' });
            });
            shownView = shown;
            return search;
        }

        // The more-actions menu of Cy's card in the people tab's search results, as a click on the card's More shows it.
        private Menu cardMenuOfCy()
        {
            IView search = SearchCy(out _shownView);
            // The card found and clicked at once: the results' rows are made again at each refresh of the list.
            Menu menu = null;
            var shown = new Listener(e => menu = (Menu)e.widget);
            return Shown(() =>
            {
                BaseProfileCard card = PeopleTabTests.Cards(search.getControl()).FirstOrDefault(c => !c.isDisposed() && c.getUserInfo().getDisplayName() == "Cy Dee");
                var more = card == null ? null : StandaloneSidebar.Find<ClickableLabel>(card, l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.ProfileActionsControl_MoreActions);
                if (more == null) return null;
                more.getDisplay().addFilter(SWT.Show, shown);
                more.notifyListeners(SWT.MouseDown, new Event { button = 1 });
                more.notifyListeners(SWT.MouseUp, new Event { button = 1 });
                more.getDisplay().removeFilter(SWT.Show, shown);
                return menu;
            });
        }

        // On the UI thread, kept busy by the user at the dialogs: the card menu's add action, then OK in the colleague
        // dialog once it has the user's groups.
        private static void addFromTheMenu(Menu menu, SharingFromTheMenuTests.AtTheDialog user)
        {
            JUIUtil.asyncExec(user);
            JUIUtil.asyncExec(new StandaloneSidebar.Runner(() => menu.getItems()
                .First(i => i.getText() == com.daltedor.sharepoint.social.profile.Messages.AddColleague).notifyListeners(SWT.Selection, new Event())));
            Button ok = Shown(() => Display.getDefault().getShells().Where(s => s.getData() is AddEditColleagueDialog)
                .SelectMany(PeopleTabTests.Descendants).OfType<Button>().FirstOrDefault(b => b.getText() == IDialogConstants.OK_LABEL && b.isEnabled()));
            SidebarPart.OnUiThread(() => ok.notifyListeners(SWT.Selection, new Event()));
        }

        private static bool cyIsAnnsColleague() =>
            Sp.Data().Elements("colleague").Any(c => (string)c.Attribute("of") == "corp\\ann" && (string)c.Attribute("account") == "corp\\cy");

        [Fact]
        public void TheCardsAddActionMakesThePersonAColleagueOnTheSite()
        {
            Menu menu = cardMenuOfCy();
            using (var user = new SharingFromTheMenuTests.AtTheDialog())
            {
                addFromTheMenu(menu, user);

                Shown(() => cyIsAnnsColleague() ? menu : null);
            }
        }

        // An add the site refuses (an answer that is no SOAP reply): the operation's failure dialog tells the user, and
        // the site holds no new colleague.
        [Fact]
        public void AnAddTheSiteRefusesIsReportedToTheUser()
        {
            Menu menu = cardMenuOfCy();
            Sp.Answer(r => (r.Action ?? "").EndsWith("AddColleague") ? "Service Unavailable" : null);
            try
            {
                using (var user = new SharingFromTheMenuTests.AtTheDialog())
                {
                    addFromTheMenu(menu, user);
                    Shell failure = Shown(() => Display.getDefault().getShells().FirstOrDefault(s =>
                        s.getText() == com.daltedor.sharepoint.sidebar.operations.Messages.NotifyingOperation_OperationFailed && s.isVisible()));
                    string told = null;
                    SidebarPart.OnUiThread(() =>
                    {
                        told = string.Join(" ", PeopleTabTests.Descendants(failure).OfType<Label>().Select(l => l.getText()));
                        PeopleTabTests.Descendants(failure).OfType<Button>().First(b => b.getText() == IDialogConstants.OK_LABEL).notifyListeners(SWT.Selection, new Event());
                    });

                    Assert.Contains(com.daltedor.sharepoint.social.profile.Messages.FailedToAddColleague, told);
                    Assert.Contains(Sp.Taken(), r => (r.Action ?? "").EndsWith("AddColleague"));
                    Assert.False(cyIsAnnsColleague());
                }
            }
            finally
            {
                Sp.Answer(r => null);
            }
        }

        // The person of a document in the sidebar window (StandaloneSidebar): a click on the Modified By cell of Bob's
        // budget.xlsx in the library Documents, which the user follows (AddToFavorites, Follow checked), opens Bob's full
        // card (ProfileLinkProvider), whose documents section (ProfileActivitiesControl: ProfileDocumentActivitiesSource, on
        // the followed locations it reads at its start) reads the library's changes and lists those Bob made, not Ann's a.docx.
        [Fact]
        public void APersonCellOpensTheCardWithTheDocumentsThePersonChanged() => StandaloneSidebar.Run(() =>
        {
            var config = ExtensionsHelper.getConfigurationProvider();
            var site = SitesTests.addSiteInTheWindow();
            com.daltedor.sharepoint.sidebar.favorites.IFavorite library = null;
            try
            {
                StandaloneSidebar.InLibrary();
                library = AddToFavorites.FromTheViewMenu(StandaloneSidebar.View);
                StandaloneSidebar.OnUi(() =>
                {
                    Tree tree = StandaloneSidebar.Tree();
                    var cell = StandaloneSidebar.Select("budget.xlsx").getBounds(Array.FindIndex(tree.getColumns(), c => c.getText() == "Modified By"));
                    foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp })
                        tree.notifyListeners(type, new Event { button = 1, x = cell.x + 2, y = cell.y + 2 });
                });
                string[] lines = null;
                StandaloneSidebar.Until(() =>
                {
                    StandaloneSidebar.OnUi(() =>
                    {
                        var documents = StandaloneSidebar.Find<ProfileActivitiesControl>(StandaloneSidebar.View.getSite().getShell());
                        lines = documents == null ? new string[0] : PeopleTabTests.Descendants(documents).OfType<ActivityParamsControl>().Select(l => l.getText()).ToArray();
                    });
                    return lines.Length > 0;
                });

                Assert.Contains(lines, l => l.Contains("budget.xlsx"));
                Assert.DoesNotContain(lines, l => l.Contains("a.docx"));
            }
            finally
            {
                StandaloneSidebar.OnUi(() =>
                {
                    if (library != null) config.getFavoriteList().removeFavorite(library);
                    config.removeSiteConfiguration(site);
                    StandaloneSidebar.View.selectDocumentTab();
                });
            }
        });
    }
}
