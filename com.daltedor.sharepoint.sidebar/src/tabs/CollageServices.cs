using com.daltedor.common;
using com.daltedor.utils;
using java.util.logging;

namespace com.daltedor.sharepoint.sidebar.tabs
{
    /// <summary>
    /// Calls of the topics (Collage) server made outside its page: the server answers GraphQL queries under
    /// SocialConfiguration.TopicsServerUrl.
    /// </summary>
    public class CollageServices
    {
        private static readonly Logger Log = Logger.getLogger(typeof(CollageServices).FullName);

        private const string GraphQLPath = "/graphql";

        private const string TopicsQuery = "query($id: String!) { updateById(id: $id) { topics { name } } }";

        /// <summary>
        /// The server's JSON answer for the conversation ("data.updateById.topics" lists the topics), or null when no
        /// topics server is configured or the request fails.
        /// </summary>
        public static string getCollageTopicsForConversationId(string conversationId)
        {
            string server = com.daltedor.configurations.SocialConfiguration.TopicsServerUrl.getValue();
            if (JTextUtil.IsNullOrEmpty(server) || JTextUtil.IsNullOrEmpty(conversationId))
            {
                return null;
            }
            var body = ExtJson.CreateJsonObj();
            body["query"] = TopicsQuery;
            body.CreateJsonObj("variables")["id"] = conversationId;
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    client.UseDefaultCredentials = true;
                    client.Encoding = System.Text.Encoding.UTF8;
                    client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                    return client.UploadString(server.TrimEnd('/') + GraphQLPath, "POST", body.toJsonString());
                }
            }
            catch (System.Exception e)
            {
                Log.log(Level.WARNING, "Failed reading the topics of conversation " + conversationId, e);
                return null;
            }
        }
    }
}
