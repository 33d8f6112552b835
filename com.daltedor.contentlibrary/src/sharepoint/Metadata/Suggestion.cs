using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary.sharepoint.Metadata {
    /// <summary>
    /// A suggested term in a GetSuggestions reply. Id may carry a prefix before a '|', Paths hold
    /// the term's ";ancestors:label;" paths and Synonyms is ';'-separated.
    /// </summary>
    [JsonObject]
    public class Suggestion {
        public string Id { get; set; }
        public string DefaultLabel { get; set; }
        public string Description { get; set; }
        public string[] Paths { get; set; }
        public string Synonyms { get; set; }
    }
}
