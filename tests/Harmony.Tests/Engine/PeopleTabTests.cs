using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using com.daltedor.configurations;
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
        // Whether it was there and enabled: a disabled button takes no press.
        internal static bool Refresh(SideBarViewPart sidebar)
        {
            var button = StandaloneSidebar.Find<ClickableLabel>(sidebar.getNavigationPanel(), l => l.getToolTipText() == com.daltedor.sharepoint.sidebar.controls.Messages.NavigationPanel_RefreshTooltip);
            if (button == null || !button.isEnabled()) return false;
            foreach (int type in new[] { SWT.MouseDown, SWT.MouseUp })
                button.notifyListeners(type, new Event { button = 1 });
            return true;
        }

        // The Colleagues view brought up in the sidebar, and its cards once they show the names given (only those; null: any).
        private static BaseProfileCard[] Colleagues(SideBarViewPart sidebar, params string[] names)
        {
            IView view = null;
            SidebarPart.OnUiThread(() => ShowPeople(sidebar, out view));
            Assert.Equal("Colleagues", view?.getId());
            BaseProfileCard[] cards = null;
            for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(100))
            {
                SidebarPart.OnUiThread(() => cards = Cards(view.getControl()).ToArray());
                if (names == null ? cards.Length > 0 : names.OrderBy(n => n).SequenceEqual(cards.Select(c => c.getUserInfo().getDisplayName()).OrderBy(n => n))) return cards;
            }
            throw new Xunit.Sdk.XunitException("The Colleagues view shows " + string.Join(", ", cards.Select(c => c.getUserInfo().getDisplayName())));
        }

        internal static IEnumerable<Control> Descendants(Control control) =>
            new[] { control }.Concat(control is Composite c && !c.isDisposed() ? c.getChildren().SelectMany(Descendants) : Enumerable.Empty<Control>());

        internal static IEnumerable<BaseProfileCard> Cards(Control control) => Descendants(control).OfType<BaseProfileCard>();

        // The user's refresh (the navigation panel's button) of the Colleagues view once it shows, then its cards once they
        // show the names given: the engine's colleagues read again from the site.
        internal static BaseProfileCard[] Refreshed(SideBarViewPart sidebar, params string[] names)
        {
            Colleagues(sidebar, null);
            bool pressed = false;
            for (int i = 0; i < 300 && !pressed; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => pressed = Refresh(sidebar));
            Assert.True(pressed, "The refresh could not be pressed.");
            return Colleagues(sidebar, names);
        }

        // A job in the sidebar of a message window (the ribbon's Show toggle), taken by the add-in to the site's Documents
        // (the refresh shows away from home) once the main window's sidebar is there; the window closed after.
        internal static void InAMessageWindow(Action<SideBarViewPart> job)
        {
            BrowsedSite.Open("/Docs", true);
            SitesTests.settle();
            string mode = IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName);
            Inspector inspector = null;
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
                // The link is taken once the window's sidebar has come up: its own first navigation (to its start
                // location, still running when the window shows) is over, so the link's navigation does not race it.
                bool up = false;
                for (int i = 0; i < 300 && !up; i++, System.Threading.Thread.Sleep(100))
                {
                    SitesTests.settle();
                    SidebarPart.OnUiThread(() => up = sidebar.isUIEnabled());
                }
                MSGWrapper.NavigateToURL(Sp.Site + "/Docs", control.MsgHandle, UsageInfo.BaseNavigation);
                bool there = false;
                for (int i = 0; i < 300 && !there; i++, System.Threading.Thread.Sleep(100))
                    SidebarPart.OnUiThread(() => there = sidebar.getCurrentLocation()?.getFullUrl() == Sp.Site + "/Docs" && StandaloneSidebar.Find<Tree>(sidebar.getSite().getShell()) != null);
                Assert.True(there, "The message window's sidebar did not go to the link.");
                job(sidebar);
            }
            finally
            {
                if (inspector != null) Outlook.Run(() => inspector.Close(OlInspectorClose.olDiscard));
                IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, mode);
            }
        }

        // The people tab of the message window's sidebar holds the personal control (the way to micro-blogging: the user's
        // status and posts, MicroBloggerDialog), made for the signed-in user once the tab is built.
        [Fact]
        public void ThePeopleTabHoldsTheUsersPersonalControl() => InAMessageWindow(sidebar =>
        {
            string user = null;
            for (int i = 0; i < 300 && user == null; i++, System.Threading.Thread.Sleep(100))
                SidebarPart.OnUiThread(() => user = Descendants(((ViewsTab)sidebar.getPeopleTab()).getControl()).OfType<PersonalControl>().SingleOrDefault()?.getProfile()?.getAccountName());
            Assert.Equal("corp\\ann", user);
        });

        // Cy made Ann's colleague on the site by another client (the server's data changed) shows with the user's refresh;
        // the refresh after the data is put back leaves the engine no Cy.
        [Fact]
        public void TheColleaguesViewShowsTheUsersColleagues() => InAMessageWindow(sidebar =>
        {
            XElement found = Sp.Data();
            try
            {
                Assert.Equal("bob@corp.test", Assert.Single(Colleagues(sidebar, "Bob Ray")).getUserInfo().getEmail());
                XElement changed = Sp.Data();
                changed.Add(new XElement("colleague", new XAttribute("of", "corp\\ann"), new XAttribute("account", "corp\\cy"), new XAttribute("group", "Team")));
                Sp.Restore(changed);
                Refreshed(sidebar, "Bob Ray", "Cy Dee");
            }
            finally
            {
                Sp.Restore(found);
                Refreshed(sidebar, "Bob Ray");
            }
        });
    }
}
