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
    /// The SharePoint module as the add-in's start (see Outlook) loaded it, talking to the sidebar engine. Where a job's
    /// result is the engine's answer, the engine's listeners are played by handlers registered in the bridge the way
    /// the engine registers them (slot 0 for its main listener, a window listener id for each sidebar); the engine's
    /// own handler is put back afterwards. Messages from the engine reach the module's listener window as the engine
    /// sends them (WM_COPYDATA).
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

        [Fact]
        public void LinkValidation_TheWindowsValidatorAsksTheEngineWhetherItKnowsTheLink()
        {
            var engine = Listen(0, ("ISKNOWNLINK", p => p[0].Contains("/sites/team") ? "1" : "0"));
            var validator = Outlook.Run(() => ((InterceptorBase<Explorer>)Outlook.AddIn.GetOutlookWindow(Outlook.Explorer)).LinkValidator);

            Assert.True(validator.IsLinkValid("https://contoso.example/sites/team/doc.docx"));
            Assert.False(validator.IsLinkValid("https://elsewhere.example/doc.docx"));
            Assert.False(validator.IsLinkValid(""));
            Assert.Equal(2, engine.Calls.Count);
            Assert.Equal(new[] { "https://contoso.example/sites/team/doc.docx" }, engine.Calls[0].Item2);
        }

        [Fact]
        public void LicenseInformation_TrialExpiredGraceAndAboutBoxRules()
        {
            var harmony = Outlook.AddIn;
            string product = harmony.ConfigurationProvider.BrandingConfiguration.ProductName;
            string edition = BrandingConfiguration.Edition;
            ILicenseManager manager = Outlook.Module.LicenseManager;

            // Without the engine there is no licence source: the module counts as disabled.
            _engine.Remove(0);
            Assert.True(manager.ShouldBeDisabled());
            Assert.Equal("", manager.GetLicenseInformation(false));
            Assert.Equal(edition, manager.GetLicenseInformation(true));

            // The engine answers "licensed,daysToExpire,evaluation,downgraded".
            string reply = null;
            Listen(0, ("GETPRODUCTLICENSEINFORMATION", p => reply));
            Func<string, bool, string> info = (r, aboutBox) => { reply = r; return manager.GetLicenseInformation(aboutBox); };

            string trial = info("True,10,True,False", false);
            string registered = info("True,10,False,False", false);
            Assert.Contains(product, trial);
            Assert.NotEqual(trial, registered);
            string expiredTrial = info("False,10,True,False", false);
            Assert.Contains(trial, expiredTrial);
            Assert.NotEqual(trial, expiredTrial);
            string expiredSubscription = info("False,10,False,True", false);
            Assert.DoesNotContain(trial, expiredSubscription);
            Assert.Equal(expiredSubscription, info("False,-3,True,False", false)); // past the date: not registered

            Assert.Contains(DateTime.Now.AddDays(10).ToShortDateString(), info("True,10,True,False", true));
            Assert.Equal(edition, info("True,10,False,False", true));
            Assert.NotEqual(edition, info("False,10,True,False", true));

            reply = "False,-40,False,True"; // downgraded subscription past its 30-day grace
            Assert.True(manager.ShouldBeDisabled());
            reply = "False,-20,False,True";
            Assert.False(manager.ShouldBeDisabled());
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
                        if (stored == null) harmony.DeleteValue("IP Server Status", false);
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
