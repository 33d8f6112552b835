/*
 * Wraps one user profile as a repeater item. The item's hash, equality and text all come from that
 * profile, so two items holding equal profiles count as the same entry. Every item reports itself
 * as top level, and the property-change callback does nothing.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace com.daltedor.sharepoint.sidebar.peopletab.controls.repeater
{
	[Implements("com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem")]
	public class UserRepeaterItem : java.lang.Object, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem, java.beans.PropertyChangeListener
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 139, 66, 137, 104 })]
		public UserRepeaterItem(com.daltedor.contentlibrary.UserProfile2 prof2)
		{
			_profile2 = prof2;
		}

		[LineNumberTable(24)]
		public virtual void propertyChange(java.beans.PropertyChangeEvent evt)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(28)]
		public override int hashCode()
		{
			// A null profile hashes to 0, which matches equals treating two null-profile items as
			// equal.
			return ((object)_profile2 != null) ? java.lang.Object.instancehelper_hashCode(_profile2) : 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 134, 130, 105, 131, 109, 100, 141 })]
		public override bool equals(object other)
		{
			// Also rejects null, because a null reference is not a UserRepeaterItem.
			if (!(other is UserRepeaterItem))
			{
				return false;
			}
			com.daltedor.contentlibrary.UserProfile2 profile = ((UserRepeaterItem)other).getProfile2();
			// Equality is decided from the other item's side. If its profile is null, the items
			// match only when this profile is null too. Otherwise the profile's own equals
			// decides.
			if ((object)profile == null)
			{
				return (object)_profile2 == null;
			}
			return java.lang.Object.instancehelper_equals(profile, _profile2);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(46)]
		public override string toString()
		{
			return java.lang.Object.instancehelper_toString(_profile2);
		}

		[LineNumberTable(19)]
		public virtual com.daltedor.contentlibrary.UserProfile2 getProfile2()
		{
			return _profile2;
		}

		[LineNumberTable(51)]
		public virtual bool isTopLevel()
		{
			return true;
		}

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private com.daltedor.contentlibrary.UserProfile2 _profile2;
	}
}
