namespace com.daltedor.contentlibrary.metadata {
    /// <summary>
    /// Body of the taxonomy service's GetSuggestions call: the terms of a term set, in a term store,
    /// whose labels start with the given text.
    /// </summary>
    [JsonObject]
    public class SuggestionsRequest {
        public const string URL = "/_vti_bin/TaxonomyInternalService.json/GetSuggestions";

        public string start { get; set; }
        public int lcid { get; set; }
        public string sspList { get; set; }
        public string termSetList { get; set; }
        public string anchorId { get; set; }
        public bool isAddTerms { get; set; }
        public string excludedTermset { get; set; }
    }
}
