// B5 module ribbon items: the items Module.Init registers, driven through the add-in's ribbon callbacks by the control
// ids of the ribbon XML, with the windows, their sessions and the document-store service played by recording fakes
// (built here as Init builds them: from the add-in's start, see Outlook, a window's session waits for the engine's
// sidebar window, which the Eclipse stand-in does not open yet).
// B14 sidebar hot-keys: the keyboard hook is a Windows hook, which the Windows stand-in accepts and never fires; the
// hook is made here and its key callback is driven with the Ctrl and Alt state set in Mono's own keyboard state table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.SaveAttachments;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Xunit;
using static Harmony.Tests.AddIn.HarmonySaveAttachmentsTests;
using Control = System.Windows.Forms.Control;
using Module = Daltedor.Harmony.SpinMoudle.Module;

namespace Harmony.Tests.AddIn
{
    public partial class SpinModuleTests
    {
        [Fact]
        public void ModuleRibbonItems_ShowTheSavedLocation_VerifyLinks_SaveToARecentLocation_AndToggleSaveOnSend()
        {
            var app = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);
            var explorer = (ExplorerClass)app.OpenExplorer();
            var inspector = ((MailItem)app.CreateItem(OlItemType.olMailItem)).GetInspector;
            var calls = new List<string>();
            var location = Fake<ILocation>(("get_BreadCrumb", a => "Team > Docs > Plans"), ("get_Type", a => "Folder"));
            var item = Fake<IOutlookItem>(("get_SharePointLocation", a => "saved-plans"));
            var service = Fake<IAttachmentsService3>(("VerifyLinksAccess", a => { calls.Add(a[0] == item ? "verify item" : "verify other"); return null; }));
            var session = Fake<IAttachmentsProcessingSession3>(("get_ServicesAreAvailabe", a => true), ("get_ActiveService", a => service),
                ("get_MainWindow", a => Fake<IWidgetHost>()), ("CreateLocation", a => (string)a[0] == "saved-plans" ? location : null),
                ("get_RefreshedLocationsList", a => new List<ILocation> { location }),
                ("set_SaveMessageForcefully", a => { calls.Add("forcefully " + a[0]); return null; }),
                ("set_SaveMessage", a => { calls.Add("save on send " + a[0]); return null; }),
                ("set_OpenApplicationPageAfterSave", a => { calls.Add("open after save " + a[0]); return null; }));
            Func<bool, IOutlookWindow> window = isExplorer => Fake<IOutlookWindow>(("get_IsExplorer", a => isExplorer),
                ("CreateFromSelection", a => item), ("get_OutlookItem", a => item), ("get_CurrentSession", a => session),
                ("get_OutlookObj", a => isExplorer ? (object)explorer : inspector));
            var windows = new Dictionary<object, IOutlookWindow> { { explorer, window(true) }, { inspector, window(false) } };
            var invoker = Fake<ISaveAttachmentsInvoker>(("PromptAndConvert", a => { calls.Add("prompt at " + ((ILocation)a[4]).BreadCrumb); return DialogResult.OK; }));
            var config = Harmony(app).ConfigurationProvider;
            var harmony = Fake<IHarmony>(("get_Application", a => app), ("get_ConfigurationProvider", a => config),
                ("GetOutlookWindow", a => windows[a[0]]), ("get_GraphData", a => new List<ILocation>()),
                ("GetSaveAttachmentsInvoker", a => invoker), ("HasSupportedAttachments", a => true));
            var ribbon = new HarmonyAddIn();
            var registered = RibbonExtensibility.GetContextButtons().ToList();
            try
            {
                // As Module.Init registers them (the save-message buttons are not hidden by default).
                var support = new SaveAttachmentsSupport(harmony, UploadableType.Msg);
                ribbon.RegisterRibbonItem(new ShowLocationButton(harmony));
                ribbon.RegisterRibbonItem(new VerifyLinksAccessButton(harmony));
                ribbon.RegisterRibbonItem(new SaveMessageMenu(harmony, support));
                ribbon.RegisterRibbonItem(new SaveAttachmentsButton(harmony, support));
                ribbon.RegisterRibbonItem(new SaveMessageMenuButton(harmony, support));
                ribbon.RegisterRibbonItem(new CheckSaveMessageButton(harmony));

                var showLocation = new RibbonControl("ShowLocationButton", explorer);
                Assert.True(ribbon.Button_Visible(showLocation));
                Assert.True(ribbon.Button_Enabled(showLocation));
                ribbon.Button_Action(showLocation);
                var popup = System.Windows.Forms.Application.OpenForms.OfType<ShowLocationButtonInfo>().Single();
                Assert.Equal("Team > Docs > Plans", popup.Controls.OfType<LinkLabel>().Single().Text);
                popup.Close();

                var verify = new RibbonControl("VerifyLinksAccessButton", inspector);
                Assert.False(ribbon.Button_Visible(verify)); // unless the configuration shows it
                ribbon.Button_Action(verify);

                Assert.Equal("Save Message", ribbon.Button_Label(new RibbonControl("SaveMessageButton", explorer)));
                string menu = ribbon.Button_Content(new RibbonControl("SaveMessageMenu", explorer));
                string recent = Regex.Match(menu, "id=\"(SaveMessageMenuButton_Recent_[^\"]+)\"").Groups[1].Value;
                ribbon.Button_Action(new RibbonControl(recent, explorer));

                ribbon.Button_Action(new RibbonControl("CheckSaveMessageButton_NewMail_SaveAndOpen", inspector));
            }
            finally
            {
                RibbonExtensibility.GetContextButtons().Clear();
                foreach (var pair in registered)
                    RibbonExtensibility.GetContextButtons()[pair.Key] = pair.Value;
            }

            Assert.Equal(new[] { "verify item", "forcefully True", "prompt at Team > Docs > Plans", "save on send True", "open after save True" }, calls);
        }

        [Fact]
        public void Hotkeys_CtrlAltWithTheConfiguredLetterExpandsMinimizesOrClosesTheActiveSidebar()
        {
            var modes = new List<int>();
            var host = Fake<IWidgetHost>(("SetSidebarMode", a => { modes.Add(Convert.ToInt32(a[0])); return true; }));
            var harmony = Fake<IHarmony>(("get_ActiveWidgetHost", a => host));
            var type = typeof(Module).Assembly.GetType("Daltedor.Harmony.SpinMoudle.SidebarHotkeyListenerHook");
            var module = new Module();
            GC.SuppressFinalize(module);
            var hook = Activator.CreateInstance(type, Private | BindingFlags.Public, null, new object[] { harmony, module, false }, null);
            var onKey = type.GetMethod("OnKey", Private);
            Action<Keys, bool> key = (k, up) => onKey.Invoke(hook, new object[] { IntPtr.Zero, 0, new IntPtr((int)k), new IntPtr(up ? int.MinValue : 1) });

            key(Keys.H, false); // no modifiers
            var table = (byte[])MonoKeyboard().GetType().GetField("key_state_table", Private).GetValue(MonoKeyboard());
            const int control = 0x11, alt = 0x12;
            table[control] = table[alt] = 0x80;
            try
            {
                key(Keys.H, true); // key up
                key(Keys.H, false);
                key(Keys.E, false);
                key(Keys.X, false);
                key(Keys.Q, false);
            }
            finally
            {
                table[control] = table[alt] = 0;
            }

            Assert.Equal(new[] { SidebarMode.Normal, SidebarMode.Collapsed, SidebarMode.Closed }.Select(m => (int)m), modes);
        }

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        /// <summary>The keyboard state Mono's X11 driver keeps (Control.ModifierKeys reads it).</summary>
        private static object MonoKeyboard()
        {
            var modifiers = Control.ModifierKeys; // starts the driver
            return typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("Keyboard", Private).GetValue(null);
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id, object context) { Id = id; Context = context; }
            public string Id { get; }
            public object Context { get; }
            public string Tag => null;
        }
    }
}
