using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using com.daltedor.configurations;
using com.daltedor.settings;
using Daltedor.Harmony;
using Daltedor.Harmony.SaveAttachments;
using Daltedor.Harmony.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// The save-attachments ribbon buttons of the shared add-in library, in the Outlook stand-in,
    /// with the add-in (IHarmony) and its window/invoker played by recording fakes: from the add-in's
    /// start (see Outlook) the buttons wait for the window's sidebar session, which needs the engine's
    /// sidebar window, and the Eclipse stand-in does not open it yet.
    /// </summary>
    public class HarmonySaveAttachmentsTests
    {
        static HarmonySaveAttachmentsTests()
        {
            // Keep the configuration (and the usage counters) off the real registry.
            BaseConfigurationElement.InitializeSettingsProvider(new EmptySettings(), false);
        }

        [Fact]
        public void SaveAttachmentsButton_AsksTheWindowsInvokerToPromptWithAllAttachments()
        {
            var explorer = new ApplicationClass().OpenExplorer();
            var prompts = new List<object[]>();
            object askedFor = null;
            var invoker = Fake<ISaveAttachmentsInvoker>(("PromptAndConvert", a => { prompts.Add(a); return DialogResult.OK; }));
            var harmony = Harmony(explorer,
                ("GetSaveAttachmentsInvoker", a => { askedFor = a[0]; return invoker; }));
            var button = new SaveAttachmentsButton(harmony, new SaveAttachmentsSupport(harmony, UploadableType.Attachment));

            var control = new Control("SaveAttachmentsButton_Explorer", explorer);
            button.OnAction(control, false);

            Assert.Same(explorer, askedFor);
            // select all attachments, not the message, nothing forced, invoker's link choice, no location
            Assert.Equal(new object[] { true, false, false, false, null }, prompts.Single());
        }

        [Fact]
        public void SaveAttachmentsButton_IsDisabledForProtectedMailAndWhenTheAddInIsBlocked()
        {
            var app = new ApplicationClass();
            var explorer = (ExplorerClass)app.OpenExplorer();
            var blocked = false;
            var harmony = Harmony(explorer, ("get_IsBlocked", a => blocked));
            var button = new SaveAttachmentsButton(harmony, new SaveAttachmentsSupport(harmony, UploadableType.Attachment));
            var control = new Control("SaveAttachmentsButton_Explorer", explorer);

            var plain = Mail(app, "report.txt");
            explorer.Select(plain);
            Assert.True(button.GetEnabled(control));

            var doNotForward = Mail(app, "report.txt");
            doNotForward.Permission = OlPermission.olDoNotForward;
            explorer.Select(doNotForward);
            Assert.False(button.GetEnabled(control));

            // rights-protected content arrives as a single message.rpmsg attachment
            var protectedMail = Mail(app, "message.rpmsg");
            protectedMail.Attachments[1].PropertyAccessor.SetProperty(
                "http://schemas.microsoft.com/mapi/proptag/0x370E001E", "application/x-microsoft-rpmsg-message");
            explorer.Select(protectedMail);
            Assert.False(button.GetEnabled(control));

            explorer.Select(plain);
            blocked = true;
            Assert.False(button.GetEnabled(control));
        }

        [Fact]
        public void UploadedAttachmentLinksAreReadFromTheSidebarsHtml()
        {
            // The fragment the sidebar writes for an uploaded attachment.
            const string html = "<a href=\"https://srv/Docs/a%20b.docx?x=1&amp;y=2\"><img style='vertical-align:middle' " +
                                "src=\"file:///tmp/temp-1.jpg\" alt=\"a b.docx\"/></a>(<a href=\"https://srv/wopi?d=1\">Open in Office Online</a>)";
            var withIcon = new AttachmentReplacementContext(null, html, "/tmp/icon.png", true, false);
            Assert.Equal("https://srv/Docs/a%20b.docx?x=1&y=2", withIcon.TextLink);
            Assert.Equal("https://srv/wopi?d=1", withIcon.OWATextLink);
            Assert.Equal("Open in Office Online", withIcon.OWATextTitle);
            Assert.Equal("(<a href=\"https://srv/wopi?d=1\">Open in Office Online</a>)", withIcon.OWALink);
            Assert.NotEmpty(withIcon.CID);
            Assert.Contains("src=\"cid:" + withIcon.CID + "\"", withIcon.HtmlLink);
            Assert.DoesNotContain("file:", withIcon.HtmlLink);

            var noIcons = new AttachmentReplacementContext(null, html, "/tmp/icon.png", true, true);
            Assert.Equal("", noIcons.LinkFilePath);
            Assert.Equal("", noIcons.HtmlLink);
        }

        private static MailItem Mail(Microsoft.Office.Interop.Outlook.Application app, string attachment)
        {
            var mail = (MailItem)app.CreateItem(OlItemType.olMailItem);
            var dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            var path = System.IO.Path.Combine(dir, attachment);
            System.IO.File.WriteAllText(path, "x");
            mail.Attachments.Add(path);
            System.IO.Directory.Delete(dir, true); // the mail keeps the attachment's bytes
            return mail;
        }

        /// <summary>
        /// An add-in whose only window is the explorer; it has something to save there.
        /// </summary>
        private static IHarmony Harmony(Explorer explorer, params (string, Func<object[], object>)[] calls)
        {
            var settings = new EmptySettings();
            var configuration = Fake<Daltedor.Harmony.Preferences.IConfigurationProvider>(
                ("get_BrandingConfiguration", a => new Daltedor.Harmony.Preferences.BrandingConfiguration(settings, false)),
                ("get_EmailConfiguration", a => new Daltedor.Harmony.Preferences.EmailConfiguration(settings)));
            var window = Fake<IOutlookWindow>(("get_OutlookObj", a => explorer), ("get_IsExplorer", a => true));
            return Fake<IHarmony>(calls.Concat(new (string, Func<object[], object>)[]
            {
                ("get_ConfigurationProvider", a => configuration),
                ("GetOutlookWindow", a => a[0] == explorer ? window : null),
                ("HasSupportedAttachments", a => true),
            }).ToArray());
        }

        /// <summary>
        /// An object of interface T answering the named methods (property getters as get_X) and
        /// returning defaults for the rest; the first answer given for a name wins.
        /// </summary>
        internal static T Fake<T>(params (string, Func<object[], object>)[] calls) where T : class
        {
            return (T)new FakeProxy(typeof(T), calls).GetTransparentProxy();
        }

        private class FakeProxy : RealProxy
        {
            private readonly (string, Func<object[], object>)[] _calls;

            public FakeProxy(Type type, (string, Func<object[], object>)[] calls) : base(type)
            {
                _calls = calls;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var answer = _calls.FirstOrDefault(c => c.Item1 == call.MethodName).Item2;
                var type = ((MethodInfo)call.MethodBase).ReturnType;
                var result = answer != null ? answer(call.Args)
                    : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Control : IRibbonControl
        {
            public Control(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public string Id { get; }
            public object Context { get; }
            public string Tag => null;
        }
    }
}
