/*
 * Keeps one status note and its date per account name in a shared map, created as a
 * CaseInsensitiveHashMap. putStatus wraps each note in a StatusUserProperties, and getStatus hands
 * that wrapper back as UserProperties. getStatus, putStatus and hasStatus are synchronized on the
 * instance, so calls from different threads do not overlap on the map.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
namespace com.daltedor.sharepoint.sidebar.social.cache
{
	[SourceFile("UserStatusManager.java")]
	public class UserStatusManager : global::java.lang.Object
	{
		/// <summary>
		/// Putting the same account again replaces the earlier entry, because Map.put overwrites
		/// the value for an existing key.
		/// </summary>
		[Modifiers(Modifiers.Private)]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lcom/daltedor/contentlibrary/UserProperties;>;")]
		private global::java.util.Map _statusMap;

		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual global::com.daltedor.contentlibrary.UserProperties getStatus(string key)
		{
			// Returns null for an account that was never put, as Map.get does for a missing key.
			return (global::com.daltedor.contentlibrary.UserProperties)_statusMap.get(key);
		}

		[LineNumberTable(new byte[]
		{
			159,
			136,
			66,
			117
		})]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void putStatus(string accountName, string status, object date)
		{
			// The date is stored as given, and the note is turned into a property at once.
			_statusMap.put(accountName, new global::com.daltedor.sharepoint.sidebar.social.cache.UserStatusManager.StatusUserProperties(status, date));
		}

		[LineNumberTable(34)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool hasStatus()
		{
			// Nothing in this class removes entries, so after the first putStatus this stays true.
			if (_statusMap.size() > 0)
			{
				return true;
			}
			return false;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			137,
			108
		})]
		public UserStatusManager() => _statusMap = new global::com.daltedor.common.collections.CaseInsensitiveHashMap();

        /// <summary>
        /// A read-only UserProperties view over one status note, in which "SPS-StatusNotes" is the
        /// only key that resolves to a property.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        [InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class StatusUserProperties : global::java.lang.Object, global::com.daltedor.contentlibrary.UserProperties
		{
			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private object _date;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private global::com.daltedor.contentlibrary.UserProperty _status;

			[LineNumberTable(48)]
			public virtual string getStatus()
			{
				object rhs = _status;
				// Covers the case where UserProperty.create gave back null: the caller then gets
				// no status text.
				if (rhs == null)
				{
					return null;
				}
				// The cast relies on the property having been created with
				// UserPropertyType.String.
				return (string)_status.getValue();
			}

			[HideFromJava]
			[LineNumberTable(new byte[]
			{
				159,
				132,
				130,
				137,
				104,
				119
			})]
			public StatusUserProperties(string status, object date)
			{
				_date = date;
				// The key literal must match the one getUserProperty compares against, or lookups
				// by key return null.
				_status = global::com.daltedor.contentlibrary.UserProperty.create("SPS-StatusNotes", status, global::com.daltedor.contentlibrary.UserPropertyType.String);
			}

			[LineNumberTable(49)]
			public virtual object getCreationTime() => _date;

			/// <summary>
			/// Fixed answers: priority is always 0, and no meta property is ever available.
			/// </summary>
			[LineNumberTable(50)]
			public virtual int getPriority() => 0;

			[LineNumberTable(51)]
			public virtual string getMetaProperty(string property) => null;

			[LineNumberTable(53)]
			public virtual global::com.daltedor.contentlibrary.UserProperty getUserProperty(string key)
			{
				// A case-sensitive match against the one supported key; any other key yields null.
				if (!global::java.lang.String.instancehelper_equals(key, "SPS-StatusNotes"))
				{
					return null;
				}
				return _status;
			}

			/// <summary>
			/// For example, date D and note "away" give "D - away".
			/// </summary>
			[LineNumberTable(55)]
			public override string toString() => com.daltedor.common.JTextUtil.format("{0} - {1}", new object[]
			{
				_date,
				getStatus()
			});
		}
	}
}
