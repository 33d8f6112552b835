using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Proxy of the SharePoint Social Data service (_vti_bin/SocialDataService.asmx).
    /// </summary>
    [WebServiceBinding(Name = "SocialDataServiceSoap", Namespace = Ns)]
    public class SocialDataService : CustomSoapHttpClientProtocol
    {
        public const string Ns = "http://microsoft.com/webservices/SharePointPortalServer/SocialDataService";

        [SoapDocumentMethod]
        public System.DateTime SetRating(string url, int rating, string title, FeedbackData analysisDataEntry) => (System.DateTime)Invoke("SetRating", new object[] { url, rating, title, analysisDataEntry })[0];

        [SoapDocumentMethod]
        public SocialRatingDetail GetRatingOnUrl(string url) => (SocialRatingDetail)Invoke("GetRatingOnUrl", new object[] { url })[0];

        [SoapDocumentMethod]
        public int CountRatingsOnUrl(string url) => (int)Invoke("CountRatingsOnUrl", new object[] { url })[0];

        [SoapDocumentMethod]
        public SocialRatingAverageDetail GetRatingAverageOnUrl(string url) => (SocialRatingAverageDetail)Invoke("GetRatingAverageOnUrl", new object[] { url })[0];

        [SoapDocumentMethod]
        public SocialRatingDetail GetRatingOfUserOnUrl(string userAccountName, string url) => (SocialRatingDetail)Invoke("GetRatingOfUserOnUrl", new object[] { userAccountName, url })[0];

        [SoapDocumentMethod]
        public SocialCommentDetail[] GetCommentsOnUrl(string url, int maximumItemsToReturn, int startIndex, System.DateTime? excludeItemsTime) => (SocialCommentDetail[])Invoke("GetCommentsOnUrl", new object[] { url, maximumItemsToReturn, startIndex, excludeItemsTime })[0];

        [SoapDocumentMethod]
        public void DeleteComment(string url, System.DateTime lastModifiedTime) => Invoke("DeleteComment", new object[] { url, lastModifiedTime });

        [SoapDocumentMethod]
        public SocialCommentDetail AddComment(string url, string comment, bool isHighPriority, [XmlIgnore] bool isHighPrioritySpecified, string title) => (SocialCommentDetail)Invoke("AddComment", new object[] { url, comment, isHighPriority, isHighPrioritySpecified, title })[0];

        [SoapDocumentMethod]
        public System.DateTime UpdateComment(string url, System.DateTime lastModifiedTime, string comment, bool isHighPriority) => (System.DateTime)Invoke("UpdateComment", new object[] { url, lastModifiedTime, comment, isHighPriority })[0];

        [SoapDocumentMethod]
        public int CountCommentsOnUrl(string url) => (int)Invoke("CountCommentsOnUrl", new object[] { url })[0];
    }
}
