/*
 * Holds a fixed set of user details (account name, display name, email, optional SIP address and
 * site) plus a timestamp taken when the object is built, and answers lookups by property name. The
 * shorter constructors chain to the five-argument one and leave unsupplied values null.
 * getUserProperty maps a few case-insensitive names onto the stored fields, while the other
 * accessors return stored or constant values.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.sources;

[Implements(new string[] 
{
    "com.daltedor.contentlibrary.ContentUserProperties"
})]
public class DummyUserProperties : java.lang.Object, ContentUserProperties, UserProperties
{
	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private object _creationTime;

	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private string _accountName;

	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private string _displayName;

	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private string _email;

	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private string _sip;

	[Modifiers(Modifiers.Private | Modifiers.Final)]
	private ContentSite _site;

	// Leaves the SIP address null by passing null to the full constructor.
	[LineNumberTable(new byte[]
	{
		159, 137, 130, 111
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DummyUserProperties(string displayName, string accountName, string email, ContentSite site)
		: this(displayName, accountName, email, null, site)
	{
	}

	[LineNumberTable(new byte[]
	{
		159, 135, 130, 137, 109, 104,
		104, 104, 105, 105
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DummyUserProperties(string displayName, string accountName, string email, string sip, ContentSite site)
	{
		// The timestamp is taken here, so getCreationTime reports when this object was built.
		_creationTime = Utils.getNow(true);
		_accountName = accountName;
		_displayName = displayName;
		_email = email;
		_sip = sip;
		_site = site;
	}

	// Only the account name and site are kept; display name, email and SIP stay null, so lookups
	// for those names still return a property, but with a null value.
	[LineNumberTable(new byte[]
	{
		159, 136, 162, 110
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public DummyUserProperties(string accountName, ContentSite site)
		: this(null, accountName, null, null, site)
	{
	}

	[LineNumberTable(42)]
	public virtual ContentSite getSite()
	{
		return _site;
	}

	[LineNumberTable(47)]
	public virtual string getDisplayName()
	{
		return _displayName;
	}

	[LineNumberTable(52)]
	public virtual object getCreationTime()
	{
		return _creationTime;
	}

	// Every name gives null, so no meta property is ever available.
	[LineNumberTable(57)]
	public virtual string getMetaProperty(string propertyName)
	{
		return null;
	}

	[LineNumberTable(62)]
	public virtual int getPriority()
	{
		return int.MaxValue;
	}

	[LineNumberTable(new byte[]
	{
		159, 126, 162, 110, 110, 117,
		110, 110, 117, 110, 117, 110,
		117
	})]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual UserProperty getUserProperty(string name)
	{
		// "AccountName" and "UserId" both return the account name, and the property keeps the
		// caller's spelling, so "userid" yields a property named "userid".
		if (java.lang.String.instancehelper_equalsIgnoreCase("AccountName", name) || java.lang.String.instancehelper_equalsIgnoreCase("UserId", name))
		{
			return UserProperty.create(name, _accountName, UserPropertyType.String);
		}
		// "email" and "WorkEmail" both map to the stored email, typed as EMail rather than String.
		if (java.lang.String.instancehelper_equalsIgnoreCase("email", name) || java.lang.String.instancehelper_equalsIgnoreCase("WorkEmail", name))
		{
			return UserProperty.create(name, _email, UserPropertyType.EMail);
		}
		if (java.lang.String.instancehelper_equalsIgnoreCase("DisplayName", name))
		{
			return UserProperty.create(name, _displayName, UserPropertyType.String);
		}
		// Like the other names, SipAddress is matched ignoring case, so "sipaddress" gives the
		// chat address too.
		if (java.lang.String.instancehelper_equalsIgnoreCase("SipAddress", name))
		{
			return UserProperty.create(name, _sip, UserPropertyType.String);
		}
		// Any other name, and a null name, which equalsIgnoreCase never matches, returns null.
		return null;
	}

	[LineNumberTable(82)]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override string toString()
	{
		// Prints the account name followed by the email in angle brackets.
		return JTextUtil.format("{0} <{1}>", new object[] { _accountName, _email });
	}
}
