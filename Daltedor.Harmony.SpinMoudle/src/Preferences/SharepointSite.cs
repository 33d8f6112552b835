namespace Daltedor.Harmony.SpinMoudle.Preferences
{
    /// <summary>
    /// One registered site as the engine lists it: friendly name, URL, sub-sites-hidden flag and
    /// read-only flag, in that order.
    /// </summary>
    public class SharepointSite
    {
        public SharepointSite(string friendlyName, string url, bool hideSubsites, bool isReadOnly)
        {
            FriendlyName = friendlyName;
            Url = url;
            HideSubsites = hideSubsites;
            IsReadOnly = isReadOnly;
        }

        public string FriendlyName { get; private set; }
        public string Url { get; private set; }
        public bool HideSubsites { get; private set; }
        public bool IsReadOnly { get; private set; }
    }
}
