using System;
using System.Collections.Generic;
using System.Reflection;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Extensibility;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A6 on-send interception: Outlook's ItemSend reaches OnSendInterceptor, which tells its
    /// listeners (the Titus classification listener when that integration is on) that the send
    /// started and ended. The window part (prompt, replace with links, save the message) needs the
    /// message window's interceptor, which hooks Windows (user32) and cannot run under Mono; here
    /// the item has no native window, so the interceptor lets the send through.
    /// </summary>
    public class OnSendTests : IDisposable
    {
        private const string MarkedByTitus = "http://schemas.microsoft.com/mapi/string/{a94e2d1d-bd8c-4945-b94e-ed6e225de3cf}/MarkedByTitus";
        private readonly bool _hadDaltedorKey = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor") != null;
        private readonly ApplicationClass _outlook = new ApplicationClass();

        public void Dispose()
        {
            EmailConfiguration2.EnableTitusIntegration.setOverride(null);
            HarmonyConfig.IsAllowedToRun = true;
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
            if (!_hadDaltedorKey)
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Daltedor", false);
        }

        private class Listener : OnSendEventListener
        {
            public readonly List<string> Calls = new List<string>();
            public void OnStart(IOutlookItem item) { Calls.Add("start " + item.Subject); }
            public void OnSendIntercepted(IOutlookItem item) { Calls.Add("intercepted"); }
            public void OnEnd(IOutlookItem item, bool isCanceled) { Calls.Add("end " + isCanceled); }
        }

        /// <summary>The interceptor wired to ItemSend as the inspector manager wires it.</summary>
        private object NewInterceptor()
        {
            var addin = new HarmonyAddIn();
            Array custom = new object[0];
            addin.OnConnection(_outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            var type = typeof(HarmonyAddIn).Assembly.GetType("Daltedor.Harmony.AddIn.OnSendInterceptor");
            var interceptor = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { addin }, null);
            _outlook.ItemSend += (ApplicationEvents_11_ItemSendEventHandler)Delegate.CreateDelegate(
                typeof(ApplicationEvents_11_ItemSendEventHandler), interceptor, "ItemSend");
            return interceptor;
        }

        private MailItem Mail(string subject)
        {
            var mail = (MailItem)_outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.To = "someone@contoso.test";
            return mail;
        }

        [Fact]
        public void SendTellsEachListenerOnce_TitusMarksTheMailAllowed_RestrictedOrBlockedMailIsLeftAlone()
        {
            EmailConfiguration2.EnableTitusIntegration.setOverride("true");
            var interceptor = NewInterceptor();
            var listener = new Listener();
            var type = interceptor.GetType();
            var add = type.GetMethod("AddEventsListener");
            add.Invoke(interceptor, new object[] { listener });
            add.Invoke(interceptor, new object[] { listener });

            var mail = Mail("Report");
            mail.Send();
            Assert.True(mail.Sent);
            Assert.Equal(new[] { "start Report", "end False" }, listener.Calls);
            Assert.Equal("allow", mail.PropertyAccessor.GetProperty(MarkedByTitus));

            listener.Calls.Clear();
            var restricted = Mail("Secret");
            restricted.Permission = OlPermission.olDoNotForward;
            restricted.Send();
            HarmonyConfig.IsAllowedToRun = false;
            Mail("Blocked").Send();
            Assert.Empty(listener.Calls);

            HarmonyConfig.IsAllowedToRun = true;
            type.GetMethod("RemoveEventsListener").Invoke(interceptor, new object[] { listener });
            Mail("Later").Send();
            Assert.Empty(listener.Calls);
        }
    }
}
