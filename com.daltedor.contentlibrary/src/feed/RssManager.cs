/*
 * Sets up the feed reader to treat every item element in the document as an entry with no
 * namespace; the constants name item properties.
 */
namespace com.daltedor.contentlibrary.feed
{
    public class RssManager: FeedManager {       
        public static readonly string Title="Title";
        public static readonly string Link="Link";
        public static readonly string Description="Description";
        public static readonly string Author="Author";
        public static readonly string PubDate="PubDate";
        public static readonly string Guid="Guid";

        public RssManager() : base ("//item") {}        
    }
}
