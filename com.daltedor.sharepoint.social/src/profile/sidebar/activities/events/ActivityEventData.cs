/*
 * Holds the result of one activity fetch, passed around inside an ActivityEvent: when it started,
 * the parameters it used, the sources it asked, the activities and errors it got back, and
 * descriptors for fetching further pages. All fields are final and set once in the constructor.
 * The lists and map are stored as given, not copied, so the caller's later changes to them show
 * through the getters.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.lang;
using Obvaro.SDK.Social.Internal;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.events
{
	public class ActivityEventData : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.Date _startTime;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private FeedGetParams _getParams;

		/// <summary>
		/// Keys of the sources the fetch covered, as strings.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.List _sourceKeys;

		/// <summary>
		/// The activities returned, as IUserActivity items.
		/// </summary>
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.List _activities;

		/// <summary>
		/// Error messages collected during the fetch, as strings.
		/// </summary>
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.List errors;

		/// <summary>
		/// Per-key paging descriptors, mapping a string to whatever value the fetch needs to
		/// continue.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private java.util.Map nextPageDescriptors;

		[Signature("(Ljava/util/Date;LObvaro/SDK/Social/Internal/FeedGetParams;Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;Ljava/util/List<Ljava/lang/String;>;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			137,
			104,
			104,
			104,
			105,
			105,
			105
		})]
		public ActivityEventData(java.util.Date startTime, FeedGetParams getParams, java.util.List sourceKeys, java.util.List activities, java.util.List errors, java.util.Map nextPageDescriptors)
		{
			this._startTime = startTime;
			this._getParams = getParams;
			this._sourceKeys = sourceKeys;
			this._activities = activities;
			this.errors = errors;
			this.nextPageDescriptors = nextPageDescriptors;
		}

		[Signature("()Ljava/util/List<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/IUserActivity;>;")]
		[LineNumberTable(37)]
		public virtual java.util.List getActivities()
		{
			return this._activities;
		}

		[LineNumberTable(47)]
		public virtual java.util.Date getStartTime()
		{
			return this._startTime;
		}

		[LineNumberTable(59)]
		public virtual FeedGetParams getFeedGetParams()
		{
			return this._getParams;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(42)]
		public virtual java.util.List getSourceKeys()
		{
			return this._sourceKeys;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(64)]
		public virtual java.util.List getErrors()
		{
			return this.errors;
		}

		[Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;")]
		[LineNumberTable(32)]
		public virtual java.util.Map getNextPageDescriptors()
		{
			return this.nextPageDescriptors;
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			66,
			105,
			109
		})]
		public virtual long getQueryId()
		{
			long result;
			if (this._getParams != null)
			{
				// Without params the query id is 0, so callers can compare ids without a null
				// check.
				result = this._getParams.queryId;
			}
			else
			{
				result = 0L;
			}
			return result;
		}

		[LineNumberTable(69)]
		public virtual java.lang.Runnable getAfterProcessCallback()
		{
			// Always null here, so no callback runs after processing.
			return null;
		}
	}
}
