using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.Preferences;
using Daltedor.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The sidebar of an Outlook window and its task pane: in windows opened in Outlook after the add-in's start (see
    /// Outlook), with the settings in the profile; the panel colour of another Office version and theme on a sidebar
    /// made for it, with settings under a scratch HKCU key that stands for the whole hive.
    /// </summary>
    public class SidebarTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        /// <summary>
        /// Prefs and every key derived from them (Software\Daltedor\...) under HKCU\root, made the shared provider (the
        /// caller puts back the one it found, Config.SettingsTests.KeepSharedProvider).
        /// </summary>
        internal static RegistrySettings NewSettings(string root)
        {
            var settings = new RegistrySettings(Registry.CurrentUser.CreateSubKey(root), @"Software\Daltedor\Prefs");
            BaseConfigurationElement.InitializeSettingsProvider(settings, false);
            return settings;
        }

        internal static IHarmony NewHarmony(bool enterprise, ISettingsProvider settings,
            OfficeVersionEnum office = OfficeVersionEnum.Office2016OrLater, string theme = "White")
        {
            var branding = new Daltedor.Harmony.Preferences.BrandingConfiguration(settings, enterprise);
            var config = Fake.Of<IConfigurationProvider>(new Dictionary<string, object> { { "BrandingConfiguration", branding }, { "Settings", settings } });
            return Fake.Of<IHarmony>(new Dictionary<string, object> {
                { "IsEnterprise", enterprise }, { "OfficeType", office }, { "ConfigurationProvider", config }, { "Events", new EventsDispatcher() },
                { "ThemeManager", Fake.Of<IThemeManager>(new Dictionary<string, object> { { "Theme", theme } }) } });
        }

        /// <summary>The sidebar of a main window the user opens now; the window is closed again.</summary>
        private static Sidebar NewExplorerSidebar()
        {
            return Outlook.Run(() =>
            {
                var explorer = Outlook.Application.OpenExplorer();
                var sidebar = (Sidebar)((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(explorer)).Sidebar;
                explorer.Close();
                return sidebar;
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
                Assert.Equal(350, NewExplorerSidebar().LastNormalWidth);

                keys.setProperty("LastWidth", null); // a sidebar closed at the default stores it under the current key
                keys.setProperty("LastNormalWidth", 300);
                Assert.Equal(300, NewExplorerSidebar().LastNormalWidth);
                Assert.Equal(300, keys.getIntProperty("LastWidth"));

                keys.setProperty("LastWidth", 420);
                Assert.Equal(420, NewExplorerSidebar().LastNormalWidth);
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
                Outlook.Run(() => Descendants(Control.FromHandle(sidebar.Handle)).OfType<ToolStrip>()
                    .Single(t => t.GetType().Name == "ContentPanelToolStrip").Items[7].PerformClick()); // collapse
                Assert.Equal(SidebarMode.Collapsed, sidebar.SidebarMode);
                Assert.Equal(sidebar.CollapsedWidth, Outlook.Run(() => Descendants(Control.FromHandle(explorer.Handle))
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

        private static IEnumerable<Control> Descendants(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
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

        // Office 2013 and later keep the 2010 palette for its Black theme.
        [Fact]
        public void PanelColourFollowsTheOfficeVersionAndItsTheme()
        {
            using (global::Harmony.Tests.Config.SettingsTests.KeepSharedProvider())
            {
                var settings = NewSettings(_root);
                var events = new EventsDispatcher();
                var window = Fake.Of<IOutlookWindow>(new Dictionary<string, object> { { "IsExplorer", true }, { "Events", events } });
                var host = Fake.Of<IWidgetHost>(new Dictionary<string, object> { { "OutlookWindow", window }, { "Events", events } });
                var sidebar = new Sidebar(host, NewHarmony(false, settings, OfficeVersionEnum.Office2013, "Black"), new CTPFactoryClass(() => null));
                try
                {
                    Assert.Equal(Color.FromArgb(133, 133, 133).ToArgb(), Sidebar.Theme.PanelBegin.ToArgb());
                }
                finally
                {
                    // The sidebars' theme (one for all) is Outlook's again.
                    sidebar.Dispose();
                    if (Outlook.AddIn != null) Outlook.Run(() => sidebar.ThemeInit(Outlook.AddIn));
                }
            }
        }
    }

    /// <summary>
    /// An interface implementation answering the named properties with the given values and every
    /// other member with its default (events are accepted and never raised).
    /// </summary>
    internal class Fake : RealProxy
    {
        private readonly IDictionary<string, object> _values;

        private Fake(Type type, IDictionary<string, object> values) : base(type) { _values = values; }

        public static T Of<T>(IDictionary<string, object> values)
        {
            return (T)new Fake(typeof(T), values).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
            var type = ((MethodInfo)call.MethodBase).ReturnType;
            object value;
            if (!_values.TryGetValue(name, out value) && type.IsValueType && type != typeof(void))
                value = Activator.CreateInstance(type);
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
