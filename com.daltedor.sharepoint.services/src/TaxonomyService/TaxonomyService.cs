using System.Web.Services;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Proxy of the SharePoint Taxonomy client service (_vti_bin/taxonomyclientservice.asmx).
    /// </summary>
    [WebServiceBinding(Name = "TaxonomyClientServiceSoap", Namespace = Ns)]
    public class TaxonomyService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://schemas.microsoft.com/sharepoint/taxonomy/soap/";

        [SoapDocumentMethod]
        public string GetTermSets(string sharedServiceIds, string termSetIds, int lcid, string clientTimeStamps, string clientVersions, out string serverTermSetTimeStampXml)
        {
            var results = Invoke("GetTermSets", new object[] { sharedServiceIds, termSetIds, lcid, clientTimeStamps, clientVersions });
            serverTermSetTimeStampXml = (string)results[1];
            return (string)results[0];
        }

        [SoapDocumentMethod]
        public string AddTerms(System.Guid sharedServiceId, System.Guid termSetId, int lcid, string newTerms) => (string)Invoke("AddTerms", new object[] { sharedServiceId, termSetId, lcid, newTerms })[0];

        [SoapDocumentMethod]
        public string GetKeywordTermsByGuids(string termIds, int lcid) => (string)Invoke("GetKeywordTermsByGuids", new object[] { termIds, lcid })[0];

        [SoapDocumentMethod]
        public string GetTermsByLabel(string label, int lcid, StringMatchOption matchOption, int resultCollectionSize, string termIds, bool addIfNotFound) => (string)Invoke("GetTermsByLabel", new object[] { label, lcid, matchOption, resultCollectionSize, termIds, addIfNotFound })[0];
    }
}
