using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services.Copy
{
    /// <summary>
    /// Proxy of the SharePoint Copy service (_vti_bin/copy.asmx).
    /// </summary>
    [WebServiceBinding(Name = "CopySoap", Namespace = Ns)]
    public class Copy : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/soap/";

        [SoapDocumentMethod]
        public uint CopyIntoItems(string SourceUrl, string[] DestinationUrls, FieldInformation[] Fields, byte[] Stream, out CopyResult[] Results)
        {
            var results = Invoke("CopyIntoItems", new object[] { SourceUrl, DestinationUrls, Fields, Stream });
            Results = (CopyResult[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint CopyIntoItemsLocal(string SourceUrl, string[] DestinationUrls, out CopyResult[] Results)
        {
            var results = Invoke("CopyIntoItemsLocal", new object[] { SourceUrl, DestinationUrls });
            Results = (CopyResult[])results[1];
            return (uint)results[0];
        }

        [SoapDocumentMethod]
        public uint GetItem(string Url, out FieldInformation[] Fields, out byte[] Stream)
        {
            var results = Invoke("GetItem", new object[] { Url });
            Fields = (FieldInformation[])results[1];
            Stream = (byte[])results[2];
            return (uint)results[0];
        }
    }
}
