// B4 per-window binding, B10 registration e-mail, B11 Outlook drop folders, B12 the mail-properties bridge and
// B13 proxy and theme push of the SharePoint module, in the Outlook stand-in, with the engine played by listeners in
// the message bridge (see SpinModuleTests). The module's own windows (the listener window, SpinControl) need user32,
// which Mono lacks: the module and its listener are built around it, and the drop-folder upload itself (which goes
// through the explorer's SpinControl) is left at the folder binding and the engine connection beneath it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using com.daltedor.obvaro.bridge;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.SpinMoudle;
using Daltedor.Harmony.SpinMoudle.OutlookRules;
using Microsoft.Office.Interop.Outlook;
using ProxySettings = Daltedor.Harmony.Preferences.ProxySettings;
using Module = Daltedor.Harmony.SpinMoudle.Module;
using Xunit;

namespace Harmony.Tests.AddIn
{
    public partial class SpinModuleTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void EachWindowGetsAnEngineModelUnderTheLastActiveOne_ItsLinksOpenInTheSidebar_ClosingDropsTheModel()
        {
            var engine = Listen(0, ("CREATEMODEL", p => ""), ("REMOVEMODEL", p => ""), ("NAVIGATETOURL", p => ""));
            var module = ModuleOf(Harmony(new ApplicationClass()));
            var first = new Dictionary<string, Delegate>();
            var second = new Dictionary<string, Delegate>();
            var firstWindow = Intercept(module, 11, first);
            first["Activated"].DynamicInvoke(firstWindow, EventArgs.Empty);
            var secondWindow = Intercept(module, 22, second);

            second["LinkClicked"].DynamicInvoke(secondWindow, new LinkClickedArgs("https://contoso.example/sites/team/a.docx", com.daltedor.configurations.UsageInfo.CopyLink));
            second["Closed"].DynamicInvoke(secondWindow, EventArgs.Empty);

            var calls = engine.Calls.SkipWhile(c => c.Item2.LastOrDefault() != "22").ToList();
            Assert.Equal(new[] { "CREATEMODEL", "NAVIGATETOURL", "REMOVEMODEL" }, calls.Select(c => c.Item1));
            Assert.Equal(new[] { "11", "22" }, calls[0].Item2);
            Assert.Equal(new[] { "https://contoso.example/sites/team/a.docx" }, calls[1].Item2);
            Assert.Equal(new[] { "22" }, calls[2].Item2);
        }

        [Fact]
        public void Registration_SendsAMailWithTheUsersSignatureToTheRegistrationAddress_Once()
        {
            var app = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);
            var module = ModuleOf(Harmony(app));
            bool detached = false;
            typeof(Module).GetField("_registrationManager", Private).SetValue(module, HarmonySaveAttachmentsTests.Fake<IRegistrationManager>(
                ("get_IsRegistered", a => true), ("get_InstallGuid", a => "guid-7"), ("remove_Registered", a => { detached = true; return null; })));
            string signatures = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Signatures");
            bool made = !Directory.Exists(signatures);
            // What this test makes goes afterwards: the Signatures folder, or its Microsoft folder if that is new too.
            string madeRoot = Directory.Exists(Path.GetDirectoryName(signatures)) ? signatures : Path.GetDirectoryName(signatures);
            if (made)
            {
                Directory.CreateDirectory(signatures);
                File.WriteAllText(Path.Combine(signatures, "Dana.htm"), "<p>Dana Reyes, Contoso<img src=\"Dana_files/logo.png\"></p>");
            }
            try
            {
                typeof(Module).GetMethod("SendRegistrationEmail", Private).Invoke(module, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                if (made) Directory.Delete(madeRoot, true);
            }

            var sent = (MailItem)app.Session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail).Items[1];
            Assert.Equal(Resource("RegistrationEmail"), sent.To);
            Assert.Contains(module.Name, sent.Subject);
            Assert.EndsWith("guid-7", sent.Subject);
            Assert.Contains(module.Name, sent.HTMLBody);
            if (made) // the user's only signature, its pictures pointed at the signature folder
                Assert.Contains("Dana Reyes, Contoso<img src=\"" + new Uri(signatures).AbsoluteUri + "/Dana_files/logo.png\"", sent.HTMLBody);
            Assert.True(detached);
        }

        [Fact]
        public void DropFolders_AreMadeUnderTheProductFolderPerAddress_FollowedThroughTheEngine_AndReleased()
        {
            var app = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);
            var harmony = Harmony(app);
            var engine = Listen(0, ("HASFAVORITEFORURL", p => "1"), ("CONNECTRULESTOFOLDER", p => "favorite-1"), ("DISCONNECTRULESFOLDER", p => ""));
            const string plans = "https://contoso.example/sites/team/Docs/Plans", other = "https://contoso.example/sites/team/Docs/Other";
            var tracker = new FolderTracker(ModuleOf(harmony));
            try
            {
                tracker.InitRootFolder();
                Assert.True(tracker.CreateFolder("Plans", plans, "Plans", true));
                Assert.True(tracker.CreateFolder("Plans", other, "Other", false)); // the name is bound to another address

                var root = Subfolder(app.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Parent, harmony.ConfigurationProvider.BrandingConfiguration.ProductName);
                Assert.Equal(plans, Subfolder(root, "Plans").WebViewURL);
                Assert.Equal(other, Subfolder(root, "Plans (2)").WebViewURL);
                Assert.Equal(1, root.Items.Count); // the notice of the first folder
                Assert.Equal("Plans (2)", tracker.GetFolderNameForUrl(other)[0]);

                tracker.GetFollowedFolderByName("Plans").FollowFavorite(false, true, 0);
                Assert.Equal(new[] { plans }, engine.Calls.Single(c => c.Item1 == "HASFAVORITEFORURL").Item2);
                Assert.Equal(new[] { plans, "0" }, engine.Calls.Single(c => c.Item1 == "CONNECTRULESTOFOLDER").Item2);

                Assert.True(tracker.StopFollowingFolder(plans));
                Assert.Equal(new[] { plans }, engine.Calls.Single(c => c.Item1 == "DISCONNECTRULESFOLDER").Item2);
                Assert.Equal("", Subfolder(root, "Plans").WebViewURL);
                Assert.Null(tracker.GetFolderNameForUrl(plans));
            }
            finally
            {
                tracker.Dispose();
            }
        }

        [Fact]
        public void MailPropertiesBridge_AnswersForTheMailDraggedFromTheExplorerUntilTheDragEnds()
        {
            var app = new ApplicationClass("Dana Reyes", "dana@contoso.example", exchange: true);
            var draft = (MailItem)app.CreateItem(OlItemType.olMailItem);
            draft.To = "dana@contoso.example";
            draft.Subject = "Plans";
            draft.HTMLBody = "<p>Plans attached</p>";
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "plans.docx");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "x");
            draft.Attachments.Add(file);
            draft.Send();
            var mail = (MailItem)app.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox).Items[1];
            string id = (string)mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001F");
            ((ExplorerClass)app.OpenExplorer()).Select(mail);
            // The add-in wraps Outlook's items for the module; nothing of it but the application is needed here.
            var addIn = (HarmonyAddIn)FormatterServices.GetUninitializedObject(typeof(HarmonyAddIn));
            GC.SuppressFinalize(addIn);
            typeof(HarmonyAddIn).GetProperty("Application").SetValue(addIn, app);
            var harmony = HarmonySaveAttachmentsTests.Fake<IHarmony>(("get_Application", a => app), ("CreateOutlookItem", a => addIn.CreateOutlookItem(a[0])));
            var listener = (InboundMessageListener)FormatterServices.GetUninitializedObject(typeof(InboundMessageListener));
            GC.SuppressFinalize(listener);
            Set(listener, "_harmony", harmony);
            Set(listener, "_application", app);
            Set(listener, "_dndSelections", new Dictionary<string, object>());
            Set(listener, "_dndSessions", Activator.CreateInstance(typeof(InboundMessageListener).GetField("_dndSessions", Private).FieldType));
            var bridge = (IMailPropertiesBridge)listener;

            Receive(listener, "StartDnDToObvaro", "drag-1", "false");
            var fields = bridge.resolveFields("drag-1", id, 256 | 128 | 512);
            string[] attachments = bridge.getVisibleAttachments("drag-1", id);
            var unknown = bridge.resolveFields("drag-1", "<other@contoso.example>", 256);
            Receive(listener, "FinishDnDToObvaro", "drag-1");

            Assert.Equal(new[] { "EntryId", "BodyFormat", "IsMailItem" }, fields.Select(f => f.Name));
            Assert.Equal(new[] { mail.EntryID, "HTML", "True" }, fields.Select(f => f.Value));
            Assert.Equal(new[] { "plans.docx" }, attachments);
            Assert.Empty(unknown);
            Assert.Empty(bridge.resolveFields("drag-1", id, 256));
        }

        [Fact]
        public void OnceTheEngineIsAvailable_TheProxyAndThemeArePushed_AndLaterProxySavesFollow()
        {
            var engine = Listen(0, ("SAVEPROXYSETTINGS", p => ""), ("SETTHEME", p => ""));
            int invalidated = 0;
            var module = ModuleOf(HarmonySaveAttachmentsTests.Fake<IHarmony>(
                ("get_ThemeManager", a => HarmonySaveAttachmentsTests.Fake<IThemeManager>(("get_Theme", b => "Black"))),
                ("get_IsO2K7", a => true), ("Invalidate", a => { invalidated++; return null; })));
            var proxy = ProxySettings.Default;
            string host = proxy.HttpProxy;
            ushort port = proxy.httpProxyPort;
            var saving = (SettingsSavingEventHandler)Delegate.CreateDelegate(typeof(SettingsSavingEventHandler), typeof(Module).GetMethod("OnProxySettingsSaving", Private));
            try
            {
                proxy.HttpProxy = "proxy.contoso.example";
                proxy.httpProxyPort = 8080;
                typeof(Module).GetMethod("SpinManager_SpinAvailable", Private).Invoke(module, null);
                proxy.HttpProxy = "proxy2.contoso.example";
                typeof(ApplicationSettingsBase).GetMethod("OnSettingsSaving", Private).Invoke(proxy, new object[] { proxy, new CancelEventArgs() });
            }
            finally
            {
                proxy.SettingsSaving -= saving;
                proxy.HttpProxy = host;
                proxy.httpProxyPort = port;
            }

            Assert.Equal(new[] { "SAVEPROXYSETTINGS", "SETTHEME", "SAVEPROXYSETTINGS" }, engine.Calls.Select(c => c.Item1));
            Assert.Equal(new[] { "proxy.contoso.example", "8080" }, engine.Calls[0].Item2.Skip(1).Take(2));
            Assert.Equal(new[] { "Black", "1" }, engine.Calls[1].Item2);
            Assert.Equal("proxy2.contoso.example", engine.Calls[2].Item2[1]);
            Assert.Equal(1, invalidated);
        }

        private static Module ModuleOf(IHarmony harmony)
        {
            var module = new Module();
            GC.SuppressFinalize(module);
            typeof(Module).GetField("_harmony", Private).SetValue(module, harmony);
            return module;
        }

        /// <summary>An Outlook window with the given main window, handed to the module's window interceptor; its event handlers are kept by name.</summary>
        private static IOutlookWindow Intercept(Module module, long handle, Dictionary<string, Delegate> events)
        {
            Func<string, (string, Func<object[], object>)> add = name => ("add_" + name, a => { events[name] = (Delegate)a[0]; return null; });
            var window = HarmonySaveAttachmentsTests.Fake<IOutlookWindow>(("get_MainWindow", a => new IntPtr(handle)),
                add("Activated"), add("Closed"), add("LinkClicked"));
            Activator.CreateInstance(typeof(Module).Assembly.GetType("Daltedor.Harmony.SpinMoudle.OutlookWindowInterceptor"), Private | BindingFlags.Public,
                null, new object[] { module, window }, null);
            return window;
        }

        private static FolderClass Subfolder(object folder, string name)
        {
            return ((MAPIFolder)folder).Folders.Cast<FolderClass>().Single(f => f.Name == name);
        }

        private static string Resource(string name)
        {
            return (string)typeof(Module).Assembly.GetType("Daltedor.Harmony.SpinMoudle.Properties.Resources").GetProperty(name, Private | BindingFlags.Public).GetValue(null);
        }
    }
}
