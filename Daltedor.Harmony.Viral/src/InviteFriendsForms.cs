namespace Daltedor.Harmony.Viral
{
    public interface IInviteFriendsForms
    {
        void SetNextPopupTime(NextPopupTime result);
        void ShowInviteExternalFriends(string whichExteranl);
        void ShowInviteOutlookFriends();
    }

    /// <summary>
    /// Values follow day offsets for the tomorrow and next-week options.
    /// </summary>
    public enum NextPopupTime
    {
        NextOutlookStartup = 0,
        Tommorow = 1,
        NextWeek = 7,
        Never = 5000
    }
}
