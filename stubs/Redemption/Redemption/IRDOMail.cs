// Stand-in for Redemption.IRDOMail (the Redemption MAPI library).
using System;

namespace Redemption
{
    public interface IRDOMail : _MAPIProp
    {
        string EntryID { get; }
        string MessageClass { get; set; }
        string Subject { get; set; }
        string Body { get; set; }
        string HTMLBody { get; set; }
        string RTFBody { get; }
        int BodyFormat { get; set; }
        string Categories { get; set; }
        string ConversationTopic { get; set; }
        string ConversationIndex { get; }
        DateTime CreationTime { get; }
        DateTime ReceivedTime { get; set; }
        DateTime SentOn { get; set; }
        bool Sent { get; set; }
        bool UnRead { get; set; }
        int Importance { get; set; }
        RDOAddressEntry Sender { get; set; }
        string SenderName { get; set; }
        string SenderEmailAddress { get; set; }
        string SenderEmailType { get; set; }
        string SenderEntryID { get; }
        RDORecipients Recipients { get; }
        RDOAttachments Attachments { get; }
        RDOUserProperties UserProperties { get; }
        void Save();
        void SaveAs(string Path, object Type = null);
        void Import(string Path, int Type);
        void Delete(object DeleteFlags = null);
        RDOMail Move(RDOFolder DestFolder);
        void Display(object Modal = null, object ParentWnd = null);
        void SetProps(object PropTags, object Values);
    }
}
