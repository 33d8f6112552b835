using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.obvaro.bridge.outlook;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.sidebar.messaging;
using Daltedor.Harmony;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.SpinMoudle;
using Microsoft.Office.Interop.Outlook;
using org.eclipse.swt;
using org.eclipse.swt.widgets;
using Outlook = Harmony.Tests.AddIn.Outlook;
using UserProperties = com.daltedor.contentlibrary.UserProperties;
using Xunit;

namespace Harmony.Tests.Engine
{
    // The people tab's Colleagues view (J25) in the sidebar of a message window (opened with the ribbon's Show toggle; the
    // profile turns the people views on), taken by the add-in to the site's library Documents: the user brings up the
    // people tab with Alt+P at its first view, Colleagues (the branding gives the tab no views toolbar; the tab of
    // Outlook's main window, made before any site was configured, stays in its Updates mode: the Updates view only); the
    // view lists a business card for each colleague the site's user profile service holds for the signed-in user (the
    // site is the social server).
    public class PeopleTabTests : IDisposable
    {
        private static readonly FakeSharePointSite Sp = FakeSharePointSite.Instance;

        public PeopleTabTests()
        {
            EmbeddedEngine.Start();
            BrowsedSite.Open("/Docs", true);
            SitesTests.settle();
        }

        public void Dispose() => SitesTests.removeAllSites();

        // On the UI thread: the people tab of a sidebar brought up with Alt+P, and the view it shows.
        internal static ViewsTab ShowPeople(SideBarViewPart sidebar, out IView view)
        {
            var people = (ViewsTab)sidebar.getPeopleTab();
            Press(StandaloneSidebar.Find<Tree>(sidebar.getSite().getShell()), 'p', SWT.ALT);
            string shown = people.getSelectedViewKey();
            view = shown == null ? null : people.getViewById(shown);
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
        internal static bool Refresh(SideBarViewPart sidebar)
        {
            var button = StandaloneSidebar.Find<ClickableLabel>(sidebar.getNavigationPanel(), l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.NavigationPanel_RefreshTooltip);
            if (!button.isEnabled()) return false;
            foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp })
                button.notifyListeners(type, new Event { button = 1 });
            return true;
        }

        // The Colleagues view brought up in the sidebar, and its cards once they show the names given.
        private static BaseProfileCard[] Colleagues(SideBarViewPart sidebar, params string[] names)
        {
            IView view = null;
            SidebarPart.OnUiThread(() => ShowPeople(sidebar, out view));
            Assert.Equal("Colleagues", view?.getId());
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
            string mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            Inspector inspector = null;
            UserProfileManager elsewhere = ContentSiteConnection.createSite("SharePoint", Sp.Site, new SimpleSiteCredentials("ann", "pw", "corp"), null, null).getUserProfileManager();
            UserProperties cy = null;
            try
            {
                var mail = Outlook.Run(() => (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem));
                Outlook.Run(() => mail.Display());
                inspector = mail.GetInspector;
                var window = Outlook.Run(() => (IWidgetHost)Outlook.AddIn.GetOutlookWindow(inspector));
                Outlook.Run(() => Outlook.AddIn.Button_Toggle(new WebTabsTests.RibbonControl("OuterShowHarmony", inspector), true)); // the ribbon's toggle
                var control = Outlook.Run(() => (SpinControl)window.GetWidget(Outlook.Module).Control);
                control.WaitInitialized();
                var sidebar = ((MessageListener)SidebarMessageBridge.GetHandler(control.MsgHandle.ToInt64())).getSidebar();
                MSGWrapper.NavigateToURL(Sp.Site + "/Docs", control.MsgHandle, UsageInfo.BaseNavigation); // (refresh shows away from home)
                for (int i = 0; i < 300 && sidebar.getModel().getSiteConfiguration() == null; i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("bob@corp.test", Assert.Single(Colleagues(sidebar, "Bob Ray")).getUserInfo().getEmail());

                cy = elsewhere.addColleague("corp\\cy", "Team", 0, true);
                bool pressed = false;
                for (int i = 0; i < 300 && !pressed; i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() => pressed = Refresh(sidebar));
                Assert.True(pressed, "The refresh could not be pressed.");
                Assert.Equal(2, Colleagues(sidebar, "Bob Ray", "Cy Dee").Length);
            }
            finally
            {
                if (cy != null) elsewhere.removeColleague(cy);
                com.daltedor.sharepoint.sidebar.social.UserProfileHelper.getSocialServerCache().getColleaguesManager().getColleagues(true);
                if (inspector != null) Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, mode);
            }
        }
    }
}
