using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// A taxonomy term as a CSOM ProcessQuery reply gives it. Ids are in the reply's
    /// "/Guid(...)/" form.
    /// </summary>
    [JsonObject]
    public class CSOMTerm
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PathOfTerm { get; set; }

        public CSOMTermSet TermSet { get; set; }

        /// <summary>
        /// The term set a term belongs to; only its id is read.
        /// </summary>
        [JsonObject]
        public class CSOMTermSet
        {
            public string Id { get; set; }
        }
    }
}
