/*
 * Holds a name, a location and a use count that starts at 1 and grows through increaseCount.
 * Equality and hashing look only at the location, so two suggestions for the same path are equal
 * even when their names or counts differ. Java and .NET serialization both go through the IKVM
 * Serialization helpers.
 */
using System;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using System.Runtime.Serialization;
namespace com.daltedor.sharepoint.sidebar.suggestions
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	[SourceFile("Suggestion.java")]
	public class Suggestion : global::java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 4571113551757464810L;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _name;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _location;

		// The only mutable field, and it is left out of equals and hashCode, so raising it does
		// not move an instance already stored in a hash collection.
		private int _count;

		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			137,
			104,
			104,
			104
		})]
		public Suggestion(string name, string fullPath)
		{
			_name = name;
			_location = fullPath;
			// Creating a suggestion counts as its first occurrence.
			_count = 1;
		}

		[LineNumberTable(new byte[]
		{
			159,
			137,
			162,
			111
		})]
		public virtual void increaseCount()
		{
			// There is no upper bound, so the count wraps past int's maximum value.
			_count++;
		}

		[LineNumberTable(28)]
		public virtual int getCount() => _count;

		[LineNumberTable(33)]
		public virtual string getName() => _name;

		// For location "/a/b" with a count of 3, the result is "/a/b=3;". The name is not
		// included.
		[LineNumberTable(38)]
		public override string toString() => global::com.daltedor.common.JTextUtil.format("{0}={1};", new object[]
		{
			_location,
			global::java.lang.Integer.valueOf(_count)
		});

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			99,
			125
		})]
		public override int hashCode()
		{
			int hash = 1;
			// A null location gives 31*1+0 = 31; otherwise the result is 31 plus the string's
			// hash.
			hash = 31 * hash + ((_location != null) ? global::java.lang.String.instancehelper_hashCode(_location) : 0);
			return hash;
		}

		[LineNumberTable(new byte[]
		{
			159,
			130,
			162,
			101,
			163,
			100,
			163,
			111,
			163,
			104,
			105,
			105,
			163,
			116,
			163
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires the exact runtime type, so an instance of a subclass never equals a base
			// instance.
			if (base.GetType() != obj.GetType())
			{
				return false;
			}
			Suggestion suggestion = (Suggestion)obj;
			// Two null locations count as equal, which matches hashCode giving 31 for both.
			if (_location == null)
			{
				if (suggestion._location != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(_location, suggestion._location))
			{
				return false;
			}
			return true;
		}

		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo param0, global::System.Runtime.Serialization.StreamingContext param1) => Serialization.writeObject(this, param0);

		[HideFromJava]
		void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) => GetObjectData(info, context);

		// The constructor used for deserialization, which restores the fields through readObject.
		[HideFromJava]
		protected Suggestion(global::System.Runtime.Serialization.SerializationInfo param0, global::System.Runtime.Serialization.StreamingContext param1) => Serialization.readObject(this, param0);
	}
}
