/*
 * Inverts a profile query: runOperator passes the set's profiles to the wrapped query with this
 * operator as receiver, and each profile handed back through addProfile is removed, leaving the
 * ones not reported.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.contentlibrary;
using Object = java.lang.Object;

namespace com.daltedor.sharepoint.sidebar.social
{
	
	public sealed class NotQueryOperator:Object, QueryOperator
	{
		[Modifiers(Modifiers.Private)]
		private UserProfileQuery _query;

		[Modifiers(Modifiers.Private)]
		private UserProfileSet _set;

		[LineNumberTable(new byte[]{159, 136, 66, 111})]
		public void  addProfile(UserProfile2 user)
		{
			// Depends on runOperator having stored the set first.
			_set.remove(user);
			return ;
		}

		[LineNumberTable(new byte[]{159, 140, 162, 137, 104})]
		public NotQueryOperator(UserProfileQuery query)
		{
			_query = query;
		}

		[LineNumberTable(new byte[]{159, 138, 130, 108, 111})]
		public void  addProfile(UserProperties user)
		{
			// Wraps the single properties object in a one-element profile so both overloads share
			// one removal path.
			UserProperties[] properties = new UserProperties[]{user};
			addProfile(new UserProfile2(properties));
			return ;
		}


		[LineNumberTable(new byte[]{159, 135, 98, 104, 117})]
		public void  runOperator(UserProfileSet set)
		{
			this._set = set;
			_query.runQuery(set.getUserProfiles(), this);
			return ;
		}
	}
}
