using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony;
using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.Preferences;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The sidebar of an Outlook window and its task pane, hosted by the Office stand-in. Settings
    /// live under a scratch HKCU key that stands for the whole hive. (The sidebar's own panels call
    /// the Windows user32 library, which Mono lacks, so these tests stop short of Sidebar.Attach.)
    /// </summary>
    public class SidebarTests : IDisposable
    {
        private readonly string _root = @"Software\HarmonyTests\" + Guid.NewGuid().ToString("N");
        private readonly RegistrySettings _settings;
        private readonly ApplicationClass _outlook = new ApplicationClass();

        public SidebarTests()
        {
            _settings = NewSettings(_root);
        }

        public void Dispose()
        {
            _outlook.Quit();
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            Registry.CurrentUser.DeleteSubKeyTree(_root, false);
        }

        private Sidebar NewSidebar(bool explorer, OfficeVersionEnum office = OfficeVersionEnum.Office2016OrLater, string theme = "White")
        {
            var events = new EventsDispatcher();
            var window = Fake.Of<IOutlookWindow>(new Dictionary<string, object> { { "IsExplorer", explorer }, { "Events", events } });
            var host = Fake.Of<IWidgetHost>(new Dictionary<string, object> { { "OutlookWindow", window }, { "Events", events } });
            return new Sidebar(host, NewHarmony(false, _settings, office, theme), new CTPFactoryClass(() => null));
        }

        /// <summary>
        /// Prefs and every key derived from them (Software\Daltedor\...) under HKCU\root.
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

        [Fact]
        public void TaskPaneControlIsMadeByItsProgIdInTheOutlookWindowAndReportsFocus()
        {
            var explorer = (ExplorerClass)_outlook.OpenExplorer();
            var window = (Form)Control.FromHandle(explorer.Handle);
            window.Show();

            var ctp = new CTPFactoryClass(() => null).CreateCTP("Daltedor.Harmony.OutlookSidebar.TaskPaneSidebarAx", "Sidebar", explorer);
            var pane = Assert.IsType<TaskPaneSidebarAx>(ctp.ContentControl);
            Assert.Same(window, pane.FindForm());

            bool focused = false;
            pane.FocusIn += (s, e) => focused = true;
            ctp.Visible = true;
            pane.Focus();
            System.Windows.Forms.Application.DoEvents();
            Assert.True(focused);
        }

        [Fact]
        public void WidthComesFromTheCurrentKey_TheDeprecatedOneIsMovedOver_DefaultIs350()
        {
            Assert.Equal(350, NewSidebar(true).LastNormalWidth);

            IHarmonyConfiguration.SidebarExplorer.setProperty("LastNormalWidth", 300);
            Assert.Equal(300, NewSidebar(true).LastNormalWidth);
            Assert.Equal(300, IHarmonyConfiguration.SidebarExplorer.getIntProperty("LastWidth"));

            IHarmonyConfiguration.SidebarExplorer.setProperty("LastWidth", 420);
            Assert.Equal(420, NewSidebar(true).LastNormalWidth);
        }

        [Fact]
        public void MessageWindowStoredOpenStartsCollapsedUntilFullyOpen_WithoutOverwritingTheStoredMode()
        {
            IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, "Normal");

            var sidebar = NewSidebar(false);
            sidebar.RestoreState(false);
            Assert.Equal(SidebarMode.Collapsed, sidebar.SidebarMode);
            sidebar.SaveState();
            Assert.Equal(SidebarMode.Normal, Enum.Parse(typeof(SidebarMode), IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName), true));

            sidebar.SetSidebarMode(SidebarMode.Closed);
            Assert.Equal(SidebarMode.Closed, Enum.Parse(typeof(SidebarMode), IHarmonyConfiguration.SidebarInspector.getProperty(Sidebar.SidebarModeValueName), true));

            var fullyOpen = NewSidebar(false);
            IHarmonyConfiguration.SidebarInspector.setProperty(Sidebar.SidebarModeValueName, "Normal");
            fullyOpen.RestoreState(true);
            Assert.Equal(SidebarMode.Normal, fullyOpen.SidebarMode);
        }

        [Theory]
        [InlineData(OfficeVersionEnum.Office2016OrLater, "White", 255, 255, 255)]
        [InlineData(OfficeVersionEnum.Office2013, "Black", 133, 133, 133)]
        [InlineData(OfficeVersionEnum.Office2010, "Blue", 205, 220, 237)]
        public void PanelColourFollowsTheOfficeVersionAndItsTheme(OfficeVersionEnum office, string theme, int r, int g, int b)
        {
            NewSidebar(true, office, theme);
            Assert.Equal(Color.FromArgb(r, g, b).ToArgb(), Sidebar.Theme.PanelBegin.ToArgb());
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
