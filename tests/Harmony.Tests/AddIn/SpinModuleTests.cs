using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.obvaro.bridge;
using com.daltedor.obvaro.bridge.outlook;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Daltedor.Harmony.Config;
using Daltedor.Native;
using BrandingConfiguration = Daltedor.Harmony.Preferences.BrandingConfiguration;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The SharePoint module as the add-in's start (see Outlook) loaded it, talking to the sidebar engine that start
    /// launched. Messages from the engine reach the module's listener window as the engine sends them (WM_COPYDATA);
    /// where the module answers an engine window's question, that window's listener is played by a handler registered
    /// in the bridge under the window's listener id (PlayedEngine), which is put back afterwards.
    /// </summary>
    [Collection("SidebarMessageBridge")]
    public partial class SpinModuleTests : IDisposable
    {
        private readonly PlayedEngine _engine = new PlayedEngine();

        public SpinModuleTests()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();
        }

        public void Dispose()
        {
            _engine.Dispose();
        }

        // The user opens About from the sidebar's menu: the module asks the engine for the licence in force (no licence
        // is installed: the evaluation the engine made at its first start) and gives the box its line, the edition and
        // the trial's end date.
        [Fact]
        public void About_ShowsTheLicenceTheEngineHasInForce()
        {
            var licence = com.daltedor.sharepoint.sidebar.LicenseVerification.verifyLicense();
            Assert.True(licence.isEvaluation() && !licence.isExpired());
            Outlook.Post(() => Outlook.AddIn.UICommands.Single(c => c.Id == "AboutHarmony").Execute());
            Daltedor.Harmony.OutlookSidebar.AboutBox box = null;
            Until(() => (box = Outlook.Run(() => System.Windows.Forms.Application.OpenForms.OfType<Daltedor.Harmony.OutlookSidebar.AboutBox>().FirstOrDefault())) != null);
            string shown = box.LicenseInformation;
            Outlook.Run(() => box.Close());

            Assert.StartsWith(BrandingConfiguration.Edition, shown);
            Assert.EndsWith(DateTime.Now.AddDays(licence.getDaysToExpire()).ToShortDateString(), shown);
        }

        [Fact]
        public void EngineCommand_WithResultIsAnsweredToTheAskingListener()
        {
            var window = Listen(42, ("MessageWithResult-7", p => ""), ("MessageWithResult-8", p => ""));

            FromEngine("MessageWithResult", "GetCurrentUserEmailAddress", "MessageWithResult-7", "42");
            FromEngine("MessageWithResult", "NoSuchCommand", "MessageWithResult-8", "42", "x");

            Assert.Equal(new[] { "dana@contoso.example" }, window.Calls[0].Item2);
            Assert.Equal("MessageWithResult-8", window.Calls[1].Item1);
            Assert.Equal(new[] { "" }, window.Calls[1].Item2);
        }

        // The module's reporter, as the add-in's Init made it, posts the user's usage to the status service the
        // installation names (its setting pointed at the stand-in on this machine) and keeps the status it answers: the
        // installation refused, the add-in counts as blocked.
        [Fact]
        public void UsageReport_PostsTheUsersUsageAndKeepsTheStatusTheServerReturns()
        {
            const string key = @"HKEY_CURRENT_USER\Software\Daltedor\Harmony";
            object url = Registry.GetValue(key, "IP Server URL", null), stored = Registry.GetValue(key, "IP Server Status", null);
            string status = HarmonyConfig.EnterpriseStatus;
            using (var server = new Analytics.StatusServer())
            {
                Registry.SetValue(key, "IP Server URL", server.Url);
                try
                {
                    Outlook.Module.UsageReporter.Report(true);

                    Assert.Contains(server.Received, r => r.Contains("\"email\":\"dana@contoso.example\"")
                                                         && r.Contains("\"uuid\":\"" + Outlook.Module.RegistrationManager.InstallGuid + "\""));
                    Assert.True(Outlook.AddIn.IsBlocked);
                }
                finally
                {
                    HarmonyConfig.EnterpriseStatus = status;
                    using (var harmony = Registry.CurrentUser.OpenSubKey(@"Software\Daltedor\Harmony", true))
                    {
                        if (url == null) harmony.DeleteValue("IP Server URL", false); else harmony.SetValue("IP Server URL", url);
                        if (stored == null) harmony.DeleteValue("IP Server Status", false); else harmony.SetValue("IP Server Status", stored);
                    }
                }
            }
        }

        /// <summary>A message the engine sends the module's listener window (Win32APIWrapper.SendCopyDataMessage).</summary>
        private static void FromEngine(params string[] message)
        {
            var listener = (DisposableNativeWindow)BridgeContainer.GetBridge<IMailPropertiesBridge>();
            com.daltedor.common.win32.Win32APIWrapper.SendCopyDataMessage(0, listener.Handle.ToInt64(), string.Join("\uFFF1", message));
        }

        private PlayedEngine.Listener Listen(long owner, params (string Name, Func<string[], string> Answer)[] answers)
        {
            return _engine.Listen(owner, answers);
        }
    }

    /// <summary>
    /// The engine's listeners played by handlers registered in the bridge the way the engine registers them (slot 0
    /// for its main listener, a window listener id for each sidebar); disposing puts back what held each slot.
    /// </summary>
    internal sealed class PlayedEngine : IDisposable
    {
        private readonly Dictionary<long, ISidebarMessageBridge> _previous = new Dictionary<long, ISidebarMessageBridge>();

        /// <summary>A listener that answers the messages it knows and records every call.</summary>
        internal Listener Listen(long owner, params (string Name, Func<string[], string> Answer)[] answers)
        {
            var listener = new Listener();
            foreach (var a in answers)
                listener.Answers[a.Name] = a.Answer;
            Remove(owner);
            SidebarMessageBridge.SetHandler(owner, listener);
            return listener;
        }

        /// <summary>No listener in the slot.</summary>
        internal void Remove(long owner)
        {
            if (!_previous.ContainsKey(owner)) _previous[owner] = SidebarMessageBridge.GetHandler(owner);
            SidebarMessageBridge.RemoveHandler(owner);
        }

        public void Dispose()
        {
            foreach (long owner in _previous.Keys)
            {
                if (_previous[owner] != null) SidebarMessageBridge.SetHandler(owner, _previous[owner]);
                else SidebarMessageBridge.RemoveHandler(owner);
            }
        }

        internal class Listener : ISidebarMessageBridge
        {
            public readonly Dictionary<string, Func<string[], string>> Answers = new Dictionary<string, Func<string[], string>>();
            private readonly List<Tuple<string, string[]>> _calls = new List<Tuple<string, string[]>>();

            /// <summary>The calls so far (a copy: the module's threads go on calling).</summary>
            public List<Tuple<string, string[]>> Calls { get { lock (_calls) return _calls.ToList(); } }

            public IDirectMessage GetDirectMessageHandler(string msgName)
            {
                return Answers.ContainsKey(msgName) ? new Message(this, msgName) : null;
            }

            private class Message : IDirectMessage
            {
                private readonly Listener _listener;
                private readonly string _name;

                public Message(Listener listener, string name)
                {
                    _listener = listener;
                    _name = name;
                }

                public string Handle(string[] msgsParams)
                {
                    lock (_listener._calls) _listener._calls.Add(Tuple.Create(_name, msgsParams));
                    return _listener.Answers[_name](msgsParams);
                }
            }
        }
    }
}
