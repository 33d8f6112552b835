/*
 * Editable, serializable mapping from a mail header name to a semicolon-separated field list.
 * Unlike the default mapping, its header and fields can both be changed, it reports itself as
 * removable, and its version is a stored number that DefaultMailHeaderMapping.upgrade raises.
 * Equality and hashing use only the header. Serialization goes through the ISerializable methods
 * and the protected constructor, which hand the object's state to the Java serialization helper.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.sharepoint.sidebar.mail;
using ikvm.lang;
using java.io;
using java.lang;


namespace com.daltedor.sharepoint.sidebar.mail
{
	[System.Serializable]
	[Implements(new string[] { "java.io.Serializable", "com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping" })]
	public class MailHeaderMapping : java.lang.@Object, java.io.Serializable.__Interface, com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping, ISerializable
	{
		
		// constructors
		[LineNumberTable(new byte[] { 159, 139, 162, 137, 104, 104 })]
		public MailHeaderMapping(string header, string fields)
		{
			this._header = header;
			this._fields = fields;
		}
		
		[LineNumberTable(33)]
		public virtual string getHeader()
		{
			return this._header;
		}
		
		[LineNumberTable(23)]
		public virtual string getFields()
		{
			return this._fields;
		}
		
		[LineNumberTable(new byte[] { 159, 135, 66, 104 })]
		public virtual void setFields(string value)
		{
			// DefaultMailHeaderMapping.upgrade calls this to append upgrade fields to a user
			// mapping.
			this._fields = value;
		}
		
		[LineNumberTable(38)]
		public virtual string getDisplayName()
		{
			return MailMessages.getVisibleColumnDisplayName(this._header);
		}
		
		[LineNumberTable(new byte[] { 159, 132, 162, 104 })]
		public virtual void setHeader(string value)
		{
			// Changing the header changes both equals and hashCode, so a mapping held in a
			// hash-based collection should be removed before renaming and added back afterwards.
			this._header = value;
		}
		
		[LineNumberTable(new byte[] { 159, 130, 66, 108, 163, 104 })]
		public override bool equals(object obj)
		{
			if (obj == null || !(obj is com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping))
			{
				return false;
			}
			com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping mailHeaderMapping = (com.daltedor.sharepoint.sidebar.mail.IMailHeaderMapping)obj;
			// The header comparison is case-sensitive, and any IMailHeaderMapping implementation
			// with the same header counts as equal.
			return mailHeaderMapping.getHeader().Equals(this.getHeader());
		}
		
		[LineNumberTable(58)]
		public override int hashCode()
		{
			return java.lang.String.instancehelper_hashCode(this.getHeader());
		}
		
		[LineNumberTable(63)]
		public virtual bool isReadOnly()
		{
			return false;
		}
		
		[LineNumberTable(68)]
		public virtual bool isRemoveable()
		{
			return true;
		}
		
		[LineNumberTable(73)]
		public virtual int getVersion()
		{
			return this._version;
		}
		
		[LineNumberTable(new byte[] { 159, 123, 130, 104 })]
		public virtual void setVersion(int version)
		{
			// Written by DefaultMailHeaderMapping.upgrade to record which default version this
			// mapping has caught up with.
			this._version = version;
		}
		
		// fields
		[Modifiers(Modifiers.Private)]
		private string _header;
		
		[Modifiers(Modifiers.Private)]
		private string _fields;
		
		// Starts at 0, so a new mapping counts as older than a version-1 default and is eligible
		// for upgrade.
		[Modifiers(Modifiers.Private)]
		private int _version;
		
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public const long serialVersionUID = 0L;
		
		[HideFromJava]
		[System.Security.SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		[HideFromJava]
		void global::System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
{
			// The explicit interface method forwards to the protected virtual one, so subclasses
			// can override serialization.
			this.GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected MailHeaderMapping(SerializationInfo info, StreamingContext context)
		{
			// Restores the fields through the helper instead of running the public constructor.
			ikvm.@internal.Serialization.readObject(this, info);
		}
		
	}
}
