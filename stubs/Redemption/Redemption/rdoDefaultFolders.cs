// Stand-in for Redemption.rdoDefaultFolders (the Redemption MAPI library).
namespace Redemption
{
    public enum rdoDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderDrafts = 16,
        olFolderSyncIssues = 20,
        olFolderLocalFailures = 21,
        olFolderJunk = 23,
        olFolderRssFeeds = 25,
        olFolderSuggestedContacts = 30,
    }
}
