using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's Colleagues view (J25) in the sidebar of Outlook's main window (EmbeddedEngine; its profile turns
    // the people views on): the user, at the site's library Documents, brings up the people tab with Alt+P and its
    // Colleagues view, selected as the tab's views toolbar selects it (the branding gives the tab no toolbar, and this
    // window's tab, made before any site was configured, stays in its Updates mode); the view lists a business card for
    // each colleague the site's user profile service holds for the signed-in user (the site is the social server).
    public class PeopleTabTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;
        private com.daltedor.sharepoint.sidebar.tabs.ISidebarTab _shownTab;

        public PeopleTabTests()
        {
            EmbeddedEngine.Start();
            BrowsedSite.Open("/Docs", true);
            SitesTests.settle();
            SidebarPart.OnUiThread(() => _shownTab = EmbeddedEngine.View().getSelectedTab());
        }

        public void Dispose()
        {
            if (_shownTab != null) SidebarPart.OnUiThread(() => EmbeddedEngine.View().selectTab(_shownTab));
            SitesTests.removeAllSites();
        }

        // On the UI thread: the people tab of the sidebar in Outlook's main window brought up with Alt+P at the view with
        // that id (set as its toolbar item would: this branding gives SocialToolBarEnabled no value, so there is none).
        internal static ViewsTab ShowView(string id, out IView view)
        {
            var sidebar = EmbeddedEngine.View();
            var people = (ViewsTab)sidebar.getPeopleTab();
            Press(StandaloneSidebar.Find<Tree>(sidebar.getSite().getShell()), 'p', SWT.ALT);
            people.setSelectedView(view = people.getViewById(id));
            return people;
        }

        // On the UI thread: a key pressed in a control of the sidebar, as SWT delivers it (the sidebar's shortcuts see it).
        internal static void Press(Control control, char key, int modifiers)
        {
            control.forceFocus();
            control.notifyListeners(SWT.KeyDown, new Event { keyCode = key, stateMask = modifiers });
        }

        // On the UI thread: a click on the refresh button of the sidebar's navigation panel (it refreshes the selected tab;
        // it shows once the documents tab has been at a location other than home, and stays while another tab shows).
        // Whether it was enabled: a disabled button takes no press.
        internal static bool Refresh()
        {
            var button = StandaloneSidebar.Find<ClickableLabel>(EmbeddedEngine.View().getNavigationPanel(), l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.NavigationPanel_RefreshTooltip);
            if (!button.isEnabled()) return false;
            foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp })
                button.notifyListeners(type, new Event { button = 1 });
            return true;
        }

        // The Colleagues view brought up, and its cards once they show the names given.
        internal static BaseProfileCard[] Colleagues(params string[] names)
        {
            IView view = null;
            SidebarPart.OnUiThread(() => ShowView("Colleagues", out view));
            BaseProfileCard[] cards = null;
            for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(100))
            {
                SidebarPart.OnUiThread(() => cards = Cards(view.getControl()).ToArray());
                if (!names.Except(cards.Select(c => c.getUserInfo().getDisplayName())).Any()) return cards;
            }
            throw new Xunit.Sdk.XunitException("The Colleagues view shows " + string.Join(", ", cards.Select(c => c.getUserInfo().getDisplayName())));
        }

        internal static IEnumerable<Control> Descendants(Control control) =>
            new[] { control }.Concat(control is Composite c && !c.isDisposed() ? c.getChildren().SelectMany(Descendants) : Enumerable.Empty<Control>());

        internal static IEnumerable<BaseProfileCard> Cards(Control control) => Descendants(control).OfType<BaseProfileCard>();

        // Cy added as a colleague elsewhere (another client of the site) shows with the user's refresh (the navigation
        // panel's button).
        [Fact]
        public void TheColleaguesViewShowsTheUsersColleagues()
        {
            Assert.Equal("bob@corp.test", Assert.Single(Colleagues("Bob Ray")).getUserInfo().getEmail());

            UserProfileManager elsewhere = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null).getUserProfileManager();
            UserProperties cy = elsewhere.addColleague("corp\\cy", "Team", 0, true);
            try
            {
                SidebarPart.OnUiThread(() => Refresh());
                Assert.Equal(2, Colleagues("Bob Ray", "Cy Dee").Length);
            }
            finally
            {
                elsewhere.removeColleague(cy);
                com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache().getColleaguesManager().getColleagues(true);
            }
        }
    }
}
