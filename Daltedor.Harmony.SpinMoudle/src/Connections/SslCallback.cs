/*
 * Decides whether to accept a server certificate by asking the user. The callback unpacks the
 * authority and certificate from its argument array and shows a certificate error form on a
 * separate STA thread. It blocks until that form closes and accepts the certificate only when the
 * form's result is Yes.
 */
using com.daltedor.obvaro.bridge;
using System.Windows.Forms;
using System.Threading;
using com.daltedor.utils;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Daltedor.Harmony.SpinMoudle.Connections
{
    class SslCallback : BridgeBoolCallback
    {
        private Module _spinModule;

        public SslCallback(Module spinModule)
        {
            _spinModule = spinModule;
        }

        public bool execute(object[] parameters)
        {
            // With fewer than five arguments the certificate is refused without showing anything.
            if (parameters.Length < 5)
                return false;

            string authority = (string)parameters[0];
            object sender = parameters[1];
            X509Certificate certificate = (System.Security.Cryptography.X509Certificates.X509Certificate)parameters[2];
            X509Chain chain = (System.Security.Cryptography.X509Certificates.X509Chain)parameters[3];
            SslPolicyErrors sslPolicyErrors = (SslPolicyErrors)parameters[4];

            // If the UI thread ends without assigning a result, this stays No and the certificate
            // is refused.
            DialogResult res = DialogResult.No;
            Thread UIThread = Localize.CreateThread("SSLUIThread", delegate()
            {
                using (SslErrorForm certificateErrorForm = new SslErrorForm(authority, certificate))
                {
                    Application.Run(certificateErrorForm);
                    res = certificateErrorForm.DialogResult;
                }
            });
            // Windows Forms needs a single-threaded apartment, and the apartment must be set
            // before Start.
            UIThread.SetApartmentState(ApartmentState.STA);
            UIThread.Start();
            // Join blocks the caller until the form closes, so the returned value reflects the
            // user's choice.
            UIThread.Join();
            return (DialogResult.Yes == res);
        }
    }
}
