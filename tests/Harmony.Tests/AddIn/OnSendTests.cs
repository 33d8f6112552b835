using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A6 on-send interception from the add-in's start (see Outlook): Outlook's ItemSend reaches the OnSendInterceptor
    /// Init made, which tells its listeners (the Titus classification listener, the integration being on in the
    /// profile, see EmbeddedEngine) that the send started and ended. The window part (prompt, replace with links, save
    /// the message) needs the message's open window; these mails have none, so the interceptor lets the send through.
    /// </summary>
    public class OnSendTests
    {
        private const string MarkedByTitus = "http://schemas.microsoft.com/mapi/string/{a94e2d1d-bd8c-4945-b94e-ed6e225de3cf}/MarkedByTitus";

        private static MailItem Mail(string subject)
        {
            var mail = (MailItem)Outlook.Application.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.To = "someone@contoso.test";
            return mail;
        }

        [Fact]
        public void SendIsMarkedAllowedForTitus_RestrictedMailIsLeftAlone()
        {
            global::Harmony.Tests.Engine.EmbeddedEngine.Start();

            var mail = Mail("Report");
            var restricted = Mail("Secret");
            try
            {
                mail.Send();
                Assert.True(mail.Sent);
                Assert.Equal("allow", mail.PropertyAccessor.GetProperty(MarkedByTitus));

                restricted.Permission = OlPermission.olDoNotForward;
                restricted.Send();
                Assert.True(restricted.Sent);
                Assert.Throws<System.Runtime.InteropServices.COMException>(() => restricted.PropertyAccessor.GetProperty(MarkedByTitus));
            }
            finally
            {
                Outlook.Run(() => { mail.Delete(); mail.Delete(); restricted.Delete(); restricted.Delete(); });
            }
        }
    }
}
