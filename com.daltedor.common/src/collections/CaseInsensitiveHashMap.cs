/*
 * A hash map whose string keys are normalized through JTextUtil.toLower before each insert,
 * lookup, containment test and removal, so callers can use differing forms of a key. Writes
 * through the untyped put and putAll are funnelled into put(string, object), so keys stored by
 * these methods are kept in normalized form.
 */
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
namespace com.daltedor.common.collections
{
	[Serializable]
	[SignatureAttribute("<V:Ljava/lang/Object;>Ljava/util/HashMap<Ljava/lang/String;TV;>;")]
	public class CaseInsensitiveHashMap : java.util.HashMap
	{
		/// <summary>
		/// Non-string keys pass through unchanged.
		/// </summary>
		private static object toLower(object key)
		{
			return (!(key is string)) ? key : JTextUtil.toLower((string)key);
		}
		[SignatureAttribute("(Ljava/lang/String;TV;)TV;")]
		public virtual object put(string key, object value)
		{
			return base.put(JTextUtil.toLower(key), value);
		}
		public CaseInsensitiveHashMap()
		{
		}
		public CaseInsensitiveHashMap(int size) : base(size)
		{
		}
		public override bool containsKey(object key)
		{
			return base.containsKey(toLower(key));
		}
		[SignatureAttribute("(Ljava/lang/Object;)TV;")]
		public override object get(object key)
		{
			return base.get(toLower(key));
		}
		[SignatureAttribute("(Ljava/lang/Object;)TV;")]
		public override object remove(object key)
		{
			return base.remove(toLower(key));
		}
		[SignatureAttribute("(Ljava/util/Map<+Ljava/lang/String;+TV;>;)V")]
		public override void putAll(java.util.Map m)
		{
			// Each key is cast to string, so a non-string key throws InvalidCastException. Routing
			// each copy through put normalizes it, so two source keys that normalize alike keep
			// only the value iterated last.
			java.util.Iterator iterator = m.keySet().iterator();
			while (iterator.hasNext())
			{
				string key = (string)iterator.next();
				object value = m.get(key);
				put(key, value);
			}
		}
		[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		public override object put(object obj1, object obj2)
		{
			// The cast makes a non-string key throw InvalidCastException rather than be stored
			// without normalizing.
			return put((string)obj1, obj2);
		}
		[HideFromJava]
		protected CaseInsensitiveHashMap(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
