namespace com.daltedor.common.win32.mapi
{
    /// <summary>A MAPI message read from a .msg storage (see Message).</summary>
    public interface IMessage : IMapiObject
    {
        string getStorageFilePath();

        string getSenderEmailAddress();

        void setSenderEmailAddress(string emailAddress);

        java.lang.Iterable getRecipients();

        bool isResolved();
    }
}
