namespace com.daltedor.contentlibrary.metadata {
    /// <summary>
    /// Body of the taxonomy service's CreateTaxonomyItem call, adding a term named newName under
    /// parentId in a term set of a term store.
    /// </summary>
    [JsonObject]
    public class CreateTaxonomyItemRequest {
        public const string URL = "/_vti_bin/TaxonomyInternalService.json/CreateTaxonomyItem";

        public string sspId { get; set; }
        public string termsetId { get; set; }
        public string parentId { get; set; }
        public string newName { get; set; }
        public int parentType { get; set; }
    }
}
