/*
 * Data carriers for mail items and their attachment links, plus extension helpers over them.
 * EmailDetails and AttachmentLink hold values set by their constructors, while MailExtentions
 * decides which field definitions count as editable for mail and turns attachment links into
 * JSON-style dictionaries from ExtJson.CreateJsonObj, one dictionary per link.
 */
using System;
using System.Collections.Generic;

using com.daltedor.utils;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.utils.log;

namespace com.daltedor.social
{
    public class EmailDetails
    {
        public string subject, createdAt, from, to, bodySnippet;
        public bool hasAttachments;
        public AttachmentLink[] attachments;
        public ISharingAssignment[] mentioned;

        public EmailDetails(string subject, string createdAt, string from, string to, string bodySnippet, bool hasAttachments, ISharingAssignment[] mentioned, AttachmentLink[] attachments)
        {
            this.subject = subject;
            this.from = from;
            this.to = to;
            this.createdAt = createdAt;
            this.bodySnippet = bodySnippet;
            this.mentioned = mentioned;
            this.hasAttachments = hasAttachments;
            // A null attachment array becomes an empty one, so readers can loop over attachments
            // without a null check; hasAttachments is stored as given and is not derived from this
            // array.
            this.attachments = attachments ?? new AttachmentLink[0];
        }

        public virtual string getWebLink()
        {
            return string.Empty;
        }
    }

    public sealed class AttachmentLink
    {
        public readonly string OrigName;        
        public readonly string Name;
        public readonly string Url;
        public readonly int Id;

        public AttachmentLink(int id, string origName, string name, string url)
        {
            this.OrigName = origName;
            this.Name = name;
            this.Id = id;
            this.Url = url;
        }        
    }

	public static class MailExtentions
	{
		public static bool isMailEditableProperty(this FieldDefinition def)
		{
			if (def.isEditable())
				return true;

			// A field that is not editable by its own definition still counts as editable for mail
			// when its name is one of these six; the match is exact and case-sensitive.
			switch (def.getName())
			{
				case "Author":
				case "Editor":
				case "Created":
				case "Modified":
				case "ContentType":
				case "ContentTypeId":
					return true;
			}
			return false;
		}

		/// <summary>
		/// OrigName is not written; the map holds only name, id and url.
		/// </summary>
		public static IDictionary<string, object> toSimpleJson(this AttachmentLink that)
		{
            IDictionary<string, object> map = ExtJson.CreateJsonObj();
			map["name"] = that.Name;
			map["id"] = that.Id;
			map["url"] = that.Url;
			return map;
		}

		public static object[] toSimpleJson(this AttachmentLink[] that)
		{
			return Array.ConvertAll(that, l => l.toSimpleJson());
		}
	}
}
