using com.daltedor.contentlibrary.metadata;

namespace com.daltedor.contentlibrary
{
    /// <summary>
    /// A term collection as a CSOM ProcessQuery reply gives it: its object type and its items.
    /// </summary>
    [JsonObject]
    public class TermsCollection
    {
        public string _ObjectType_ { get; set; }

        public CSOMTerm[] _Child_Items_ { get; set; }
    }
}
