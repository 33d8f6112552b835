/*
 * Models one activity in a user's profile sidebar feed: who did it, when, from which source, and
 * how it is identified, on top of the feed item view state in SimpleFeedItemView. Either the
 * constructor builds the view from its parts, or the delegate constructor takes an existing
 * IFeedItemView. Both then go through initMembers for the activity's own fields. getUniqueID picks
 * an id lazily and caches it, and equality, hashing and toString build on that id, the date and
 * the activity type. changeUser and updateFrom swap the user or the delegate, and the explicit
 * interface members forward to the public ones.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using ikvm.runtime;

using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.utils;
using Obvaro.SDK;
using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	/// <summary>
	/// Feed activity that carries a user, date, source key and numeric id on top of the feed item
	/// view state; its identity depends on these and on the activity type, not on the user or
	/// params.
	/// </summary>
	[Implements(new string[] { "com.daltedor.sharepoint.social.profile.sidebar.activities.IUserActivity" })]
	public class UserActivity : SimpleFeedItemView, IUserActivity, IFeedItemView, IProperties, IPropertiesBase
	{
		private UserSelectionInfo _userInfo;

		private java.util.Date _date;

		// Key of the source the activity came from; part of the fallback id and of equality.
		private string _sourceKey;

		// Not serialized, so after deserialization it is null and getUniqueID rebuilds it on the
		// next call.
		[NonSerialized]
		private string _cachedUniqueId;

		// A value of -1 means there is no numeric id, and getUniqueID falls back to the "id"
		// property or a composed key.
		private long _uniqueID;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			123,
			110
		})]
		public UserActivity(long uniqueID, string sourceKey, UserSelectionInfo userInfo, string activityType, IActivityParam[] activityParams, java.util.Date date, string templateText, string iconName, string parentId, string[] childrenIds, IWrappedList actions, IFullScreenScroller fsScroller, IActionsInfo actionsInfo) : base(activityType, templateText, activityParams, iconName, parentId, childrenIds, actions, fsScroller, actionsInfo)
		{
			// Base construction runs first, so the view state exists before the activity fields
			// are set.
			this.initMembers(uniqueID, sourceKey, userInfo, date);
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			162,
			104,
			105,
			104,
			104
		})]
		private void initMembers(long uniqueID, string sourceKey, UserSelectionInfo userInfo, java.util.Date date)
		{
			this._userInfo = userInfo;
			this._date = date;
			this._sourceKey = sourceKey;
			this._uniqueID = uniqueID;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			105,
			136,
			107,
			152,
			109,
			100,
			174
		})]
		public virtual string getUniqueID()
		{
			string result;
			// The first id found is kept; later changes to the date or properties do not alter a
			// cached id.
			if (this._cachedUniqueId != null)
			{
				result = this._cachedUniqueId;
			}
			else
			{
				string text;
				// Example: uniqueID 42 yields "42".
				if (this._uniqueID != -1L)
				{
					string id = java.lang.Long.toString(this._uniqueID);
					text = id;
					this._cachedUniqueId = id;
					result = text;
				}
				else
				{
					// Used only when there is no numeric id, so a numeric id wins over an "id"
					// property.
					string @string = base.getString("id");
					if (@string != null)
					{
						text = @string;
						this._cachedUniqueId = @string;
						result = text;
					}
					else
					{
						// Last resort key in the form sourceKey_activityType_date, for example
						// "s1_post_" followed by the date's string form.
						text = new java.lang.StringBuilder().append(this.getSourceKey()).append("_").append(this.getActivityType()).append("_").append(this._date).toString();
						this._cachedUniqueId = text;
						result = text;
					}
				}
			}
			return result;
		}

		[LineNumberTable(60)]
		public virtual UserSelectionInfo getUserInfo()
		{
			return this._userInfo;
		}

		[LineNumberTable(65)]
		public virtual java.util.Date getDate()
		{
			return this._date;
		}

		[LineNumberTable(55)]
		public virtual string getSourceKey()
		{
			return this._sourceKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			107,
			110
		})]
		public UserActivity(long uniqueID, string sourceKey, UserSelectionInfo userInfo, java.util.Date date, IFeedItemView feedViewDelegate) : base(feedViewDelegate)
		{
			// Shares the view state of feedViewDelegate rather than building its own; changeUser
			// uses this path.
			this.initMembers(uniqueID, sourceKey, userInfo, date);
		}

		// Leaves parent, children, actions, full screen scroller and actions info null.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			162,
			123
		})]
		public UserActivity(long uniqueID, string sourceKey, UserSelectionInfo userInfo, string activityType, IActivityParam[] activityParams, java.util.Date date, string templateText, string iconName) : this(uniqueID, sourceKey, userInfo, activityType, activityParams, date, templateText, iconName, null, null, null, null, null)
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			98,
			104
		})]
		public virtual void setDate(java.util.Date date)
		{
			// A new date changes equality and hash code, but not a unique id that is already
			// cached.
			this._date = date;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(74)]
		protected override int internalHashCode()
		{
			// Hashes a subset of the fields internalEquals compares, so equal activities get equal
			// hashes.
			return JTextUtil.getHashCode(new object[]
			{
				this.getUniqueID(),
				this._date,
				this.getActivityType()
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			123,
			162,
			101,
			99,
			114,
			131,
			104,
			127,
			3,
			116,
			23
		})]
		protected override bool internalEquals(object obj)
		{
			bool result;
			if (this == obj)
			{
				result = true;
			}
			else if (obj == null || base.GetType() != obj.GetType())
			{
				result = false;
			}
			else
			{
				UserActivity userActivity2 = (UserActivity)obj;
				// User info and params are ignored: the same activity shown for different users is
				// still equal.
				if (this.getUniqueID() == userActivity2.getUniqueID() && this._date.equals(userActivity2._date) && JTextUtil.nullEquals(this.getActivityType(), userActivity2.getActivityType()) && JTextUtil.nullEquals(this._sourceKey, userActivity2._sourceKey))
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			119,
			66,
			103,
			116,
			49,
			137
		})]
		protected override string internalToString()
		{
			java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
			IActivityParam[] activityParams;
			int count = (activityParams = this.getActivityParams()).Length;
			for (int i = 0; i < count; i++)
			{
				IActivityParam activityParam = activityParams[i];
				// Every param is followed by a comma, the last one included, so params "a" and "b"
				// give "a,b,".
				stringBuffer.append(activityParam).append(',');
			}
			return JTextUtil.format("{0} - {1}, {2} ({3})", new object[]
			{
				this.getUserInfo(),
				this.getActivityType(),
				stringBuffer,
				this.getDate()
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(100)]
		public virtual IUserActivity changeUser(UserSelectionInfo userInfo)
		{
			// Returns a new activity and leaves this one unchanged; the raw _uniqueID is passed,
			// so a -1 id is worked out again by the copy.
			return new UserActivity(this._uniqueID, this.getSourceKey(), userInfo, this.getDate(), this._dlgt);
		}

		[LineNumberTable(new byte[]
		{
			159,
			112,
			98,
			104
		})]
		public virtual void updateFrom(IUserActivity newAct)
		{
			// Only the delegate is replaced; user, date, source key and any cached id stay as they
			// were.
			this._dlgt = newAct;
		}

		// These explicit interface members forward to the public methods inherited from the base.
		string IFeedItemView.getActivityType()
		{
			return this.getActivityType();
		}

		string IFeedItemView.getTemplateText()
		{
			return this.getTemplateText();
		}

		IActivityParam[] IFeedItemView.getActivityParams()
		{
			return this.getActivityParams();
		}

		string IFeedItemView.getIconName()
		{
			return this.getIconName();
		}

		string IFeedItemView.getParentId()
		{
			return this.getParentId();
		}

		string[] IFeedItemView.getChildrenIds()
		{
			return this.getChildrenIds();
		}

		IWrappedList IFeedItemView.getActions(IFullScreenScroller a, IActionsControl b, FeedItemViewActionType c, object d, object e, object f)
		{
			return this.getActions(a, b, c, d, e, f);
		}

		IFullScreenScroller IFeedItemView.getFullScreenScroller()
		{
			return this.getFullScreenScroller();
		}

		IActionsInfo IFeedItemView.getActionsInfo()
		{
			return this.getActionsInfo();
		}

		string[] IProperties.getPropertyNames()
		{
			return this.getPropertyNames();
		}

		object IProperties.getProperty(string a)
		{
			return this.getProperty(a);
		}

		IProperties IProperties.setProperty(string a, object b)
		{
			return this.setProperty(a, b);
		}

		IProperties IProperties.addPropertySource(IProperties a)
		{
			return this.addPropertySource(a);
		}

		string IPropertiesBase.getString(string a)
		{
			return this.getString(a);
		}

		bool IPropertiesBase.isTrue(string a)
		{
			return this.isTrue(a);
		}
	}
}
