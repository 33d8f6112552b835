namespace com.daltedor.common.win32.mapi
{
    /// <summary>A recipient of a MAPI message (see Recipient).</summary>
    public interface IRecipient
    {
        string getDisplayName();

        string getEmail();

        void setEmail(string email);

        RecipientType getRecipientType();

        bool isResolved();
    }
}
