/*
 * Pairs a feed entry with its entry array. Both references are stored as given, with no copying or
 * null checks, and the getters return them unchanged.
 */
namespace com.daltedor.social
{
    public class FeedWithIListEntries
    {
        private readonly IListEntry[] _entries;
        private readonly IListEntry _feed;

        public FeedWithIListEntries(IListEntry feed, IListEntry[] entrues)
        {
            _feed = feed;
            _entries = entrues;
        }

        public IListEntry[] getEntries()
        {
            return _entries;
        }

        public IListEntry getFeed()
        {
            return _feed;
        }
    }
}
