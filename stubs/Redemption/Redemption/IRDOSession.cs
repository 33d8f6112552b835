// Stand-in for Redemption.IRDOSession (the Redemption MAPI library).
namespace Redemption
{
    public interface IRDOSession
    {
        object MAPIOBJECT { get; set; }
        RDOStores Stores { get; }
        RDOAccounts Accounts { get; }
        RDOAddressEntry CurrentUser { get; }
        RDOAddressBook AddressBook { get; }
        rdoExchangeConnectionMode ExchangeConnectionMode { get; }
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
        RDOFolder GetFolderFromID(string EntryID, object EntryIDStore = null, object Flags = null);
        RDOFolder GetFolderFromPath(string FolderPath);
        RDOMail GetMessageFromID(string EntryIDMessage, object EntryIDStore = null, object Flags = null);
        RDOMail GetMessageFromMsgFile(string FileName, object CreateNew = null);
        RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null);
        object GetRDOObjectFromOutlookObject(object OutlookObject, object ShareSession = null);
        bool CompareEntryIDs(string EntryID1, string EntryID2);
    }
}
