using com.daltedor.contentlibrary.sharepoint.Metadata;

namespace com.daltedor.contentlibrary.metadata {
    /// <summary>
    /// Reply of the taxonomy service's GetSuggestions call: groups of suggested terms under "d".
    /// </summary>
    [JsonObject]
    public class SuggestionsReply {
        public SuggestionsResult d { get; set; }

        [JsonObject]
        public class SuggestionsResult {
            public Group[] Groups { get; set; }
        }
    }
}
