using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Alerts
{
    /// <summary>
    /// Proxy of the SharePoint Alerts service (_vti_bin/alerts.asmx).
    /// </summary>
    [WebServiceBinding(Name = "AlertsSoap", Namespace = Ns)]
    public class Alerts : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/2002/1/alerts/";

        [SoapDocumentMethod]
        public DeleteFailure[] DeleteAlerts(string[] IDs) => (DeleteFailure[])Invoke("DeleteAlerts", new object[] { IDs })[0];

        [SoapDocumentMethod]
        public AlertInfo GetAlerts() => (AlertInfo)Invoke("GetAlerts", new object[0])[0];
    }
}
