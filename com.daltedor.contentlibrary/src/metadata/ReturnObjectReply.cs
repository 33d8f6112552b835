namespace com.daltedor.contentlibrary.metadata {
    /// <summary>
    /// Reply of a taxonomy service call that creates items: under "d", an error text or the
    /// created items.
    /// </summary>
    [JsonObject]
    public class ReturnObjectReply {
        public ReturnObject d { get; set; }

        [JsonObject]
        public class ReturnObject {
            public string Error { get; set; }
            public CreatedItem[] Content { get; set; }
        }

        [JsonObject]
        public class CreatedItem {
            public string Id { get; set; }
        }
    }
}
