/*
 * Shows, in full screen, the comments around a single activity entry, with its property source
 * supplied at construction. onActivate may narrow the repeater to one entry and its direct
 * children before the base activation runs. startQuery copies entry, user and view settings from
 * that source into the feed request before the base query runs. activityFilterSelect drops "like"
 * and "update" items, and getUpdatedLocation builds a key from _communityId and the _entryId that
 * startQuery stores.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.common;
using com.daltedor.contentlibrary.feed;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.externaltabs.views;
using com.daltedor.sharepoint.social.profile.sidebar.activities.repeater;
using com.daltedor.utils;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public abstract class AllComments : FullScreenUpdates
	{
		/// <summary>
		/// Property source read on each activation and query, so values it holds at those moments
		/// are the ones used.
		/// </summary>
		protected internal ViewFullScreenSource _fsSource;

		protected internal string _communityId;

		/// <summary>
		/// Stays null until startQuery reads "activity.rollup.id".
		/// </summary>
		protected internal string _entryId;

		public override abstract string getName();

		[LineNumberTable(new byte[] { 159, 135, 130, 120, 104, 137 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AllComments(ImageManager imageManager, BaseToolBar toolbar, Composite parent, ViewFullScreenSource fsSource, java.lang.Boolean refresh)
			: base(imageManager, toolbar, parent, refresh.booleanValue(), Repeater.RepeaterControlType.List)
		{
			_setFilteredActs = null;
			_fsSource = fsSource;
		}

		[LineNumberTable(new byte[]
		{
			159, 133, 130, 242, 69, 123, 243, 71,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void onActivate()
		{
			string text = _fsSource.getStringProperty("id");
			// The filter is added only for a non-empty "id" with no "activity.rollup.id", and it
			// must be in place before base.onActivate runs.
			if (JTextUtil.notEmpty(text) && _fsSource.getStringProperty("activity.rollup.id") == null)
			{
				EntryFilter entryFilter = new EntryFilter(this, text);
				_repeater.addFilter(entryFilter);
			}
			base.onActivate();
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 66, 114, 100, 147, 151, 119,
			113, 123, 123, 157, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void startQuery(FeedGetParams getPrms)
		{
			string stringProperty = _fsSource.getStringProperty("user");
			if (stringProperty != null)
			{
				getPrms.props.setProperty("user", stringProperty);
			}
			// Stored so that getUpdatedLocation can later build its key from the same entry.
			_entryId = _fsSource.getStringProperty("activity.rollup.id");
			// The setProperty calls are chained, so each one adds to the same props. As this
			// class's shouldDisableAction returns true, "contributor" is set to false here.
			getPrms.props.setProperty("ALL_COMMENTS_VIEW", java.lang.Boolean.valueOf(true)).setProperty("UPDATE_LOCATION", getViewUpdatedLocation()).setProperty(AtomManager.ActivityType, _fsSource.getStringProperty(AtomManager.ActivityType)).setProperty("entryUri", _fsSource.getStringProperty("entryUri"))
				.setProperty("contributor", java.lang.Boolean.valueOf(!shouldDisableAction()));
			base.startQuery(getPrms);
		}

		[LineNumberTable(new byte[] { 159, 120, 130, 136, 141, 126, 131 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool activityFilterSelect(UserActivityRepeaterItem item)
		{
			IUserActivity activity = item.getActivity();
			// A null verb is kept, as are all verbs other than "like" and "update".
			string @string = activity.getString("activity.verb");
			if (@string != null)
			{
				if ("like".Equals(@string) || "update".Equals(@string))
				{
					return false;
				}
			}
			return true;
		}

		[LineNumberTable(new byte[] { 159, 109, 130, 103, 105, 191, 18, 157 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string getUpdatedLocation()
		{
			string text = "Update:";
			// With _communityId "c1" and _entryId "e9", the result is "Update:Community:c1:e9".
			// Without a community id it is "Update:e9".
			if (_communityId != null)
			{
				text = string.Concat(new string[] { text, "Community:", _communityId, ":" });
			}
			// If startQuery has not run, _entryId is null and C# appends nothing, giving just
			// "Update:".
			text += _entryId;
			return text;
		}

		[LineNumberTable(151)]
		public override bool shouldDisableAction()
		{
			return true;
		}

		[LineNumberTable(146)]
		public override bool showOldComment()
		{
			return false;
		}

		public override string getId()
		{
			return "AllComments";
		}

		protected internal override bool needsDocumentActions()
		{
			return false;
		}

		protected internal override bool needsSocialActions()
		{
			return false;
		}

		public override string getActionProgressToolTip()
		{
			return null;
		}

		public override string getActionToolTip()
		{
			return null;
		}

		public override string getBalloonTitle()
		{
			return null;
		}

		public override string getDialogTitle()
		{
			return null;
		}

		public override string getEntityId()
		{
			return null;
		}

		public override string getPostUri()
		{
			return null;
		}

		[EnclosingMethod(null, "onActivate", "()V")]
		[Signature("Lcom/daltedor/sharepoint/sidebar/controls/repeater/RepeaterFilterAdapter<Lcom/daltedor/sharepoint/social/profile/sidebar/activities/repeater/UserActivityRepeaterItem;>;")]
		internal class EntryFilter : RepeaterFilterAdapter
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal AllComments _owner;

			[Modifiers(Modifiers.Private | Modifiers.Final | Modifiers.Synthetic)]
			private readonly string _uniqueEntryId;

			[LineNumberTable(new byte[] { 159, 131, 130, 121, 63, 10 })]
			public virtual bool select(UserActivityRepeaterItem item)
			{
				string uniqueID = item.getActivity().getUniqueID();
				// An item is kept when it is the entry itself or its direct child. For entry "A":
				// an item with id "A" is kept, one with parent "A" is kept, and one with parent
				// "B" is dropped. Deeper descendants are dropped unless their parent id is "A".
				bool flag = !uniqueID.Equals(_uniqueEntryId);
				bool result;
				if (flag)
				{
					string parentId = item.getActivity().getParentId();
					if (!(parentId != null && parentId.Equals(_uniqueEntryId)))
					{
						result = false;
						return result;
					}
				}
				result = true;
				return result;
			}

			[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
			[LineNumberTable(1)]
			public override bool select(RepeaterItem ri)
			{
				// The repeater calls this general overload. Any item that is not a
				// UserActivityRepeaterItem makes the cast throw InvalidCastException.
				return select((UserActivityRepeaterItem)ri);
			}

			[LineNumberTable(new byte[] { 159, 142, 98, 239, 107 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal EntryFilter(AllComments ac, string str)
			{
				_owner = ac;
				_uniqueEntryId = str;
			}
		}
	}
}
