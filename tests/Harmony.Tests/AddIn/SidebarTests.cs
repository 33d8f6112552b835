using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.daltedor.configurations;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Native;
using Daltedor.Utils;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The sidebar of an Outlook window and its task pane: in windows opened in Outlook after the add-in's start (see
    /// Outlook), with the settings in the profile.
    /// </summary>
    public class SidebarTests
    {
        /// <summary>The width of the sidebar's task pane in a main window the user opens now; the window is closed again.</summary>
        private static int NewExplorerPaneWidth()
        {
            return Outlook.Run(() =>
            {
                var explorer = (ExplorerClass)Outlook.Application.OpenExplorer();
                int width = PreferencesTests.All(Control.FromHandle(explorer.Handle)).OfType<TaskPaneSidebarAx>().Single().Parent.Width;
                explorer.Close();
                return width;
            });
        }

        [Fact]
        public void WidthComesFromTheCurrentKey_TheDeprecatedOneIsMovedOver_DefaultIs350()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var keys = IHarmonyConfiguration.SidebarExplorer;
            string width = keys.getProperty("LastNormalWidth"), deprecated = keys.getProperty("LastWidth");
            try
            {
                // A width a sidebar stored earlier in the run (closing at another width) is not this test's start.
                keys.setProperty("LastWidth", null);
                keys.setProperty("LastNormalWidth", null);
                Assert.Equal(350, NewExplorerPaneWidth());

                keys.setProperty("LastWidth", null); // a sidebar closed at the default stores it under the current key
                keys.setProperty("LastNormalWidth", 300);
                Assert.Equal(300, NewExplorerPaneWidth());
                Assert.Equal(300, keys.getIntProperty("LastWidth"));

                keys.setProperty("LastWidth", 420);
                Assert.Equal(420, NewExplorerPaneWidth());
            }
            finally
            {
                keys.setProperty("LastNormalWidth", width);
                keys.setProperty("LastWidth", deprecated);
            }
        }

        [Fact]
        public void TheTitlesCollapseButtonNarrowsTheTaskPaneToTheCollapsedWidth()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var keys = IHarmonyConfiguration.SidebarExplorer;
            string mode = keys.getProperty(Sidebar.SidebarModeValueName);
            var explorer = Outlook.Run(() => (ExplorerClass)Outlook.Application.OpenExplorer());
            try
            {
                var sidebar = Outlook.Run(() => (Sidebar)((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(explorer)).Sidebar);
                Outlook.Run(() => PreferencesTests.All(Control.FromHandle(sidebar.Handle)).OfType<ToolStrip>()
                    .Single(t => t.GetType().Name == "ContentPanelToolStrip").Items[7].PerformClick()); // collapse
                Assert.Equal(SidebarMode.Collapsed, sidebar.SidebarMode);
                Assert.Equal(sidebar.CollapsedWidth, Outlook.Run(() => PreferencesTests.All(Control.FromHandle(explorer.Handle))
                    .OfType<TaskPaneSidebarAx>().Single().Parent.Width));
                // The collapsed panel shows, and with it the collapsed main window's tip.
                global::Harmony.Tests.Programs.Wait.Until(() => Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().Any()));
                Assert.Equal(Sidebar.fixMSProductName(Daltedor.Harmony.OutlookSidebar.Properties.DisplayStrings.InfoTip_CollapsedExplorerMessage),
                    Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().Single().Message));
            }
            finally
            {
                Outlook.Run(() => { foreach (var tip in System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().ToList()) tip.Close(); });
                Outlook.Run(() => explorer.Close());
                keys.setProperty(Sidebar.SidebarModeValueName, mode);
            }
        }

        // The ribbon's show/hide toggle in a main window: off collapses the task pane to its strip, the toggle reads not
        // pressed and the main windows' stored mode says so; on again opens the pane at its width.
        [Fact]
        public void TheRibbonsToggleCollapsesAndReopensTheSidebar_TheModeIsStored()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var keys = IHarmonyConfiguration.SidebarExplorer;
            string mode = keys.getProperty(Sidebar.SidebarModeValueName), width = keys.getProperty("LastWidth");
            keys.setProperty(Sidebar.SidebarModeValueName, "Normal");
            var explorer = Outlook.Run(() => (ExplorerClass)Outlook.Application.OpenExplorer());
            var toggle = new global::Harmony.Tests.Engine.WebTabsTests.RibbonControl("ShowHarmony", explorer);
            Func<int> paneWidth = () => Outlook.Run(() => PreferencesTests.All(Control.FromHandle(explorer.Handle))
                .OfType<TaskPaneSidebarAx>().Single().Parent.Width);
            try
            {
                var sidebar = Outlook.Run(() => (Sidebar)((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(explorer)).Sidebar);
                Outlook.Run(() => Outlook.AddIn.Button_Toggle(toggle, false));
                Assert.Equal(sidebar.CollapsedWidth, paneWidth());
                Assert.False(Outlook.Run(() => Outlook.AddIn.Button_Pressed(toggle)));
                Assert.Equal("Collapsed", keys.getProperty(Sidebar.SidebarModeValueName));

                Outlook.Run(() => Outlook.AddIn.Button_Toggle(toggle, true));
                Assert.Equal(sidebar.LastNormalWidth, paneWidth());
                Assert.True(Outlook.Run(() => Outlook.AddIn.Button_Pressed(toggle)));
                Assert.Equal("Normal", keys.getProperty(Sidebar.SidebarModeValueName));
            }
            finally
            {
                Outlook.Run(() => { foreach (var tip in System.Windows.Forms.Application.OpenForms.OfType<InfoTip>().ToList()) tip.Close(); });
                Outlook.Run(() => explorer.Close());
                keys.setProperty(Sidebar.SidebarModeValueName, mode);
                keys.setProperty("LastWidth", width);
            }
        }

        [Fact]
        public void MessageWindowStoredOpenStartsCollapsedWhileTooManySidebarsAreOpen_WithoutOverwritingTheStoredMode()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var keys = IHarmonyConfiguration.SidebarInspector;
            string mode = keys.getProperty(Sidebar.SidebarModeValueName), max = SidebarConfiguration.MaxRecommendedSidebars.getValue();
            keys.setProperty(Sidebar.SidebarModeValueName, "Normal");
            Func<SidebarMode> open = () => Outlook.Run(() =>
            {
                var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
                mail.Display();
                var mode = ((InterceptorBase<Inspector>)Outlook.AddIn.GetOutlookWindow(mail.GetInspector)).Sidebar.SidebarMode;
                mail.GetInspector.Close(OlInspectorClose.olDiscard);
                return mode;
            });
            try
            {
                SidebarConfiguration.MaxRecommendedSidebars.setValue("0");
                Assert.Equal(SidebarMode.Collapsed, open());
                Assert.Equal(SidebarMode.Normal, Enum.Parse(typeof(SidebarMode), keys.getProperty(Sidebar.SidebarModeValueName), true));

                SidebarConfiguration.MaxRecommendedSidebars.setValue("100");
                Assert.Equal(SidebarMode.Normal, open());
            }
            finally
            {
                SidebarConfiguration.MaxRecommendedSidebars.setValue(max);
                keys.setProperty(Sidebar.SidebarModeValueName, mode);
            }
        }

        // A theme the user picks in Office is written to Office's Common key and told to every top-level window
        // (WM_MSO_BROADCASTCHANGE); the add-in's theme manager reads it again and the sidebar's panel takes its colour.
        // Office 2013 and later keep the 2010 palette for the Black theme.
        [Fact]
        public void PanelColourFollowsTheOfficeTheme()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
            var explorer = Outlook.Run(() => (ExplorerClass)Outlook.Application.OpenExplorer());
            var common = @"Software\Microsoft\Office\" + Outlook.AddIn.MajorVersion + @"\Common";
            var kept = new global::Harmony.Tests.Programs.KeptKey(common, "Theme");
            var theme = Outlook.AddIn.ThemeManager.Theme;
            try
            {
                var sidebar = Outlook.Run(() => (Sidebar)((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(explorer)).Sidebar);
                using (var key = Registry.CurrentUser.OpenSubKey(common, true)) key.SetValue("Theme", 3);
                OfficeThemeChanged("Black");
                Assert.Equal(Color.FromArgb(133, 133, 133), Outlook.Run(() => PreferencesTests.All(Control.FromHandle(sidebar.Handle))
                    .Single(c => c.GetType().Name == "ContentPanel").BackColor));
            }
            finally
            {
                kept.Dispose();
                OfficeThemeChanged(theme);
                Outlook.Run(() => explorer.Close());
            }
        }

        private static void OfficeThemeChanged(string theme)
        {
            var message = (WindowsMessages)Win32.RegisterWindowMessage("WM_MSO_BROADCASTCHANGE");
            Win32.EnumWindows((window, _) => { Win32.PostMessage(window, message, IntPtr.Zero, IntPtr.Zero); return true; });
            global::Harmony.Tests.Programs.Wait.Until(() => Outlook.Run(() => Outlook.AddIn.ThemeManager.Theme) == theme);
        }
    }
}
