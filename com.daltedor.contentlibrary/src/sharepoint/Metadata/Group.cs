using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    /// <summary>
    /// One group of suggested terms in a GetSuggestions reply.
    /// </summary>
    [JsonObject]
    public class Group {
        public Suggestion[] Suggestions { get; set; }
    }
}
