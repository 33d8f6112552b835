namespace com.daltedor.contentlibrary.metadata {
    /// <summary>
    /// One group of suggested terms in a GetSuggestions reply.
    /// </summary>
    [JsonObject]
    public class Group {
        public Suggestion[] Suggestions { get; set; }
    }
}
