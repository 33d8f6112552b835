/*
 * Wraps one Outlook item, NativeItem, behind a single interface: body and HTML, the Word editor
 * document, recipients and people, attachments, conversation data, categories, and save, move,
 * copy, send and delete. It is IDisposable and ICloneable, so whoever holds an instance owns its
 * disposal, and Clone returns object, which must be cast back.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Word;

namespace Daltedor.Harmony
{
	public interface IOutlookItem : IDisposable,
		ICloneable
	{
	    IHarmony Addin { get; }
	    bool IsEvent { get; }
	    string Body { get; set; }
	    object WordEditor { get; }
	    OlBodyFormat BodyFormat { get; }
	    bool DeleteAfterSubmit { get; set; }
	    Microsoft.Office.Interop.Word.Document Document { get; }
	    string EntryId { get; }
	    string HTMLBody { get; set; }
	    bool HasGroups { get; }
        Inspector Inspector { get; }
		bool IsFromObvaro { get; }
	    bool IsNew { get; }
	    object  NativeItem { get; }
        UserProperties UserProperties { get; }
        ItemProperties ItemProperties { get; }
	    PropertyAccessor PropertyAccessor { get; }
	    Person[] GetPeople(bool withSender);
	    Person GetSender();
	    string[] Recipients { get; }
	    string[] ResolvedRecipients { get; }
	    bool Sent { get; }
	    string Subject { get; set; }

	    void SaveAs(string path, OlSaveAsType type);
	    /// <summary>
	    /// CopyTo returns a new wrapper for the copy, while Move returns nothing, so code that
	    /// moves an item gets no wrapper for the moved item.
	    /// </summary>
	    IOutlookItem CopyTo(MAPIFolder target);
	    void Save();
	    void Move(MAPIFolder folder);
	    void Delete();
	    void Send();
        string SharePointLocation { get; set; }

        /// <summary>
        /// pos is an int position and isLink a separate flag; the call returns the Outlook
        /// Attachment it creates.
        /// </summary>
        Attachment CreateAttachment(string source, string displayName, int pos, bool isLink);
        Attachment[] GetAttachments();

	    IOutlookItem ParentItem { get; set; }
        IUploadable[] GetUserVisibleUploadables();
        /// <summary>
        /// Conversation id and index are raw byte arrays, so compare them by content, not by
        /// reference.
        /// </summary>
        byte[] ConversationId { get; set; }
        byte[] ConversationIndex { get; set; }
        string ConversationTopic { get; set; }
        int IconIndex { get; set; }

        void AddCategory(string category);


        Folder Parent { get; }

	    int LastVerbExecuted { get; }
	    OlObjectClass Class { get; }



        string AccountAddressForFolder { get; }
	}
}
