/*
 * A serializable value that records where a local item was synced from: its id, social server,
 * group and account name, plus a mutable dirty flag. The constructor normalizes the group and the
 * server, so equals and hashCode compare the normalized forms. The dirty flag is left out of both,
 * which means marking an origin dirty does not change its identity. .NET serialization goes
 * through IKVM's Java serialization bridge in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

using IKVM.Attributes;

using ikvm.@internal;
using ikvm.runtime;
using java.io;

using com.daltedor.common;

namespace com.daltedor.sharepoint.sidebar.extensions{

[Implements(new string[] {"java.io.Serializable"})]
[Serializable]
public class SyncOrigin : global::java.lang.Object , global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
{
// Holds the normalized server name, which getSocialServer returns.
global::System.String _socilaServer;

global::System.String _group;

global::System.String _id;

// The only field that can change after construction; setDirty writes it and isDirty reads it.
bool _dirty;

global::System.String _accountName;

// Takes the id and the group from the link, so the link must be non-null.
[LineNumberTable(new byte[] {159, 137, 162, 119})]
public SyncOrigin(global::com.daltedor.contentlibrary.ContentLink link, global::System.String socilaServer, global::System.String accountName)
	: this(link.getId(), socilaServer, link.getGroup(), accountName)
{
}

[LineNumberTable(72)]
public virtual global::System.Boolean isDirty()
{
    return _dirty;
}

[LineNumberTable(41)]
public virtual global::System.String getSocialServer()
{
    return _socilaServer;
}

[LineNumberTable(46)]
public virtual global::System.String getGroup()
{
    return _group;
}

[LineNumberTable(36)]
public virtual global::System.String getId()
{
    return _id;
}

[LineNumberTable(new byte[] {159, 123, 97, 67, 104})]
public virtual void setDirty(bool dirty)
{
    _dirty = dirty;
}

// The id and account name are stored exactly as given; only the group and the server pass through
// normalize.
[LineNumberTable(new byte[] {159, 136, 130, 137, 104, 109, 109, 105})]
public SyncOrigin(global::System.String id, global::System.String socilaServer, global::System.String group, global::System.String accountName) 
    : base()
{
	_id = id;
	_group = normalize(group);
	_socilaServer = normalize(socilaServer);
	_accountName = accountName;
}

[LineNumberTable(51)]
[MethodImpl(MethodImplOptions.NoInlining)]
static global::System.String normalize(global::System.String group)
{
	// nullToEmpty runs first, so the trim of spaces and toLower always get a non-null string.
	return global::com.daltedor.common.JTextUtil.toLower(global::com.daltedor.common.JTextUtil.trim(global::com.daltedor.common.JTextUtil.nullToEmpty(group), " "));
}

[LineNumberTable(new byte[] {159, 128, 66, 105, 99, 104, 116, 116,
			116, 247, 61})]
public  override global::System.Boolean equals(global::System.Object obj)
{
	bool result;
	// A null obj also fails the type test and gives false.
	if (!(obj is SyncOrigin))
	{
		result = false;
	}
	else
	{
		SyncOrigin syncOrigin = (SyncOrigin)obj;
		// The id, group, server and account name must all match; _dirty is not compared.
		if (global::java.lang.String.instancehelper_equals(_id, syncOrigin.getId()) && global::java.lang.String.instancehelper_equals(_group, syncOrigin.getGroup()) && global::java.lang.String.instancehelper_equals(_socilaServer, syncOrigin.getSocialServer()) && global::java.lang.String.instancehelper_equals(_accountName, syncOrigin._accountName))
		{
			return true;
		}
		return false;
	}
	return result;
}

[LineNumberTable(67)]
public  override global::System.Int32 hashCode()
{
	// Hashes the same four fields that equals compares, so equal origins give equal hashes.
	global::System.Object[] values = new global::System.Object[] { _id, _group, _socilaServer, _accountName};
	return JTextUtil.getHashCode(values);
}

[LineNumberTable(82)]
public virtual global::System.String getAccountName()
{
	return _accountName;
}

[SecurityCritical]
[IKVM.Attributes.HideFromJava]
protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo param_0, global::System.Runtime.Serialization.StreamingContext param_1)
{
	// Writes the object's Java-serialized field state into the SerializationInfo through IKVM.
	ikvm.@internal.Serialization.writeObject(this, param_0);
}

[SecurityCritical]
void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo param_0, global::System.Runtime.Serialization.StreamingContext param_1)
{
	// Forwards to the protected virtual method so that subclasses can override the serialization.
	GetObjectData(param_0, param_1);
}

[IKVM.Attributes.HideFromJava]
protected SyncOrigin(global::System.Runtime.Serialization.SerializationInfo param_0, global::System.Runtime.Serialization.StreamingContext param_1) 
    : base()
{
	// Restores the fields written by GetObjectData; the normal constructor does not run, so no
	// normalization happens here.
	ikvm.@internal.Serialization.readObject(this, param_0);
}
}
}
