/*
 * Typed list of IMailHeaderMapping entries with lookups by header name. add rejects any other
 * element type. getFieldsNames trims both names, compares them ignoring case and returns the first
 * match's field string, or an empty string. The attachment check reads the "Attachments" entry's
 * field list, splits it on semicolons and sorts it. It then binary-searches that list for a
 * column's display name, its internal name and, when present, its user column's name.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.sharepoint;
using com.daltedor.sharepoint.sidebar.mail;
using com.daltedor.sharepoint.view;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;


namespace com.daltedor.sharepoint.sidebar.mail
{
	[System.Serializable]
	[Implements(new string[] { "java.io.Serializable" })]
	public class MailHeaderMappingList : java.util.ArrayList, java.io.Serializable.__Interface
	{
		
		// constructors
		[LineNumberTable(12)]
		public MailHeaderMappingList() : base()
		{
		}
		
		[LineNumberTable(new byte[] { 159, 128, 66, 101, 127, 5, 21, 174 })]
		public virtual string getFieldsNames(string headerName)
		{
			// A linear scan in which the first matching header wins, so later duplicates of a
			// header are never returned.
			for (int i = 0; i < this.size(); i++)
			{
				if (string.Equals(((com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping)this.@get(i)).getHeader().Trim(), headerName.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					return ((com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping)this.@get(i)).getFields();
				}
			}
			// Returns an empty string instead of null, so callers can split or test the result
			// without a null check.
			return "";
		}
		
		[LineNumberTable(new byte[] { 159, 138, 130, 105, 139 })]
		public override bool add(object headerMapping)
		{
			// The element type is checked here so that the casts in the lookup methods below
			// cannot fail on values added through this method.
			if (headerMapping is com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping)
			{
				return base.add(headerMapping);
			}

            throw new RuntimeException("headerMapping should be instance of MailHeaderMapping");
		}
		
		[LineNumberTable(new byte[] { 159, 136, 130, 109, 101, 53, 138 })]
		public virtual string[] getAllMappedHeaders()
		{
			// The array is sized from the current count and filled in list order, so it keeps any
			// duplicate headers.
			string[] headers = new string[this.size()];
			for (int i = 0; i < headers.Length; i++)
			{
				headers[i] = ((com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping)this.@get(i)).getHeader();
			}
			return headers;
		}
		
		[LineNumberTable(new byte[] { 159, 134, 130, 109, 104, 105, 109, 103 })]
		private string[] getAttachmentsMapping()
		{
			// The name lookup trims and ignores case, so an entry stored as " attachments " is
			// also found.
			string AttachmentMapping = this.getFieldsNames("Attachments");
			string[] AttachmentsMapping = new string[0];
			if (!JTextUtil.IsNullOrEmpty(AttachmentMapping))
			{
				AttachmentsMapping = java.lang.String.instancehelper_split(AttachmentMapping, ";");
			}
			// binarySearch requires sorted input. Example: fields "Files;Attach" become
			// ["Attach","Files"], and a column named "Files" is then found at index 1.
			Arrays.sort(AttachmentsMapping);
			return AttachmentsMapping;
		}
		
		[LineNumberTable(new byte[] { 159, 131, 66, 104, 112, 99, 112, 99, 125, 99 })]
		public virtual bool isMappedToAttachment(com.daltedor.sharepoint.view.TableVisibleColumn column)
		{
			// The array is rebuilt on every call, so changes to the list take effect at once.
			string[] AttachmentsMapping = this.getAttachmentsMapping();
			// Unlike the header lookup, this match is exact and case-sensitive.
			if (Arrays.binarySearch(AttachmentsMapping, column.getDisplayName()) >= 0)
			{
				return true;
			}
			if (Arrays.binarySearch(AttachmentsMapping, column.getName()) >= 0)
			{
				return true;
			}
			// A user column is optional, so it is tested for null before its name is read.
			if (column.getUserColumn() != null && Arrays.binarySearch(AttachmentsMapping, column.getUserColumn().getName()) >= 0)
			{
				return true;
			}
			return false;
		}
		
		// fields
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const long serialVersionUID = 0L;
		
		// this is here to support Serialization
		[HideFromJava]
		protected MailHeaderMappingList(SerializationInfo info, StreamingContext context) : base(info, context) {}
		
	}
}
