/*
 * Pairs a Friend with a selection flag and formats both as one string for display or logging.
 */
namespace Daltedor.Harmony.Viral
{
    class FriendInfo
    {
        public Friend Friend { get; set; }

        public bool Selected { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, Selected: {1}", Friend, Selected);
        }
    }
}
