/*
 * Supplies the people tab with a full-screen business card for one person. The tab reads the icon,
 * the type and a lazily built FullScreenInfo. That info creates the history item, starts the
 * profile load through PeopleTab.getFullProfile and offers a people search scope. The
 * micro-blogger info decides whether the viewer posts an own update or writes on another user's
 * board, with tooltips explaining when the action is disabled. The nested helpers share the outer
 * instance's user info and history item.
 */
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.externaltabs.fullscreen;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.peopletab.controls.repeater;
using com.daltedor.sharepoint.sidebar.peopletab.views;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.sharepoint.sidebar.toolkit;
using com.daltedor.sharepoint.social.profile.sidebar.activities;
using Obvaro.SDK.Social.Internal;
using IKVM.Attributes;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace com.daltedor.sharepoint.sidebar.peopletab.fullscreen
{
	[Implements("com.daltedor.sharepoint.sidebar.externaltabs.fullscreen.IFullScreenSource")]
	[SourceFile("BizcardFullScreenSource.java")]
	public class BizcardFullScreenSource : java.lang.Object, IFullScreenSource
	{
		/// <summary>
		/// Receives both refresh and the profile load started by FullScreenInfo.execute.
		/// </summary>
		private PeopleTab _peopleTab;

		[Modifiers(Modifiers.Private)]
		private ICardInfo _userInfo;

		[Modifiers(Modifiers.Private)]
		private IFullScreenInfo _fullScreenInfo;

		[Modifiers(Modifiers.Private)]
		private IMicroBloggerInfo _microBloggerInfo;

		/// <summary>
		/// Assigned only by FullScreenInfo.createHistoryItem and later retargeted by setUserInfo.
		/// </summary>
		[Modifiers(Modifiers.Private)]
		private BizcardHistoryItem _historyItem;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 133, 98, 137, 104, 104 })]
		public BizcardFullScreenSource(PeopleTab peopleTab, ICardInfo userInfo)
		{
			_peopleTab = peopleTab;
			_userInfo = userInfo;
		}

		[LineNumberTable(45)]
		public virtual ICardInfo getUserInfo()
		{
			return _userInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 129, 162, 104, 111 })]
		public virtual void setUserInfo(ICardInfo userInfo)
		{
			_userInfo = userInfo;
			// Keeps the history entry pointing at the new user. Because _historyItem is assigned
			// only in createHistoryItem, this call relies on that method having run first.
			_historyItem.setUser(userInfo);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(61)]
		public virtual Image getIcon()
		{
			return FabricImages.FABRIC_USER_24.getImage();
		}

		[LineNumberTable(50)]
		public virtual bool isTemporary()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 125, 66, 137, 237, 85 })]
		public virtual IFullScreenInfo getFullScreenInfo()
		{
			// Created on the first request and reused after that, so the tab always gets the same
			// info object for this source.
			if ((object)_fullScreenInfo == null)
			{
				_fullScreenInfo = new FullScreenInfo(this);
			}
			return _fullScreenInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(96)]
		public virtual FullScreenType getFullScreenType()
		{
			return FullScreenType.FullBizcard;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 117, 130, 150, 109, 117, 235, 70, 238, 110 })]
		public virtual IMicroBloggerInfo getMicroBloggerInfo()
		{
			// Only a UserSelectionInfo carries a profile to compare. For any other card type, or
			// once a board info is cached, the cached value is returned, which can be null.
			if ((object)_microBloggerInfo == null && _userInfo is UserSelectionInfo)
			{
				UserSelectionInfo userSelectionInfo = (UserSelectionInfo)_userInfo;
				// Compares the shown profile with the one returned by getProfileByUserName(null,
				// true). On a match an own-update info is returned; it is built anew on every call
				// because it is never cached.
				if (UserProfileHelper.areProfilesMatch(userSelectionInfo.getProfile2(), UserProfileHelper.getProfileByUserName(null, true)))
				{
					return new OwnMicroBloggerInfo(this, userSelectionInfo);
				}
				// Cached, so later calls skip the profile comparison and return this same board
				// info.
				_microBloggerInfo = new UserMicroBloggerInfo(this, userSelectionInfo);
			}
			return _microBloggerInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 102, 162, 113 })]
		public virtual void refresh()
		{
			// Shows this same source object again, so its cached info objects and history item
			// carry over into the refreshed view.
			_peopleTab.showFullScreen(this, true, false);
		}

		[LineNumberTable(168)]
		public virtual void dispose()
		{
		}

		[LineNumberTable(172)]
		public virtual object getProperty(string propertyName)
		{
			// No properties are exposed; every name yields null.
			return null;
		}

		[SpecialName]
		internal class FullScreenInfo : java.lang.Object, IFullScreenInfo
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal BizcardFullScreenSource _source;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 69 })]
			internal FullScreenInfo(BizcardFullScreenSource source)
			{
				_source = source;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 124, 130, 124 })]
			public virtual IHistoryItem createHistoryItem()
			{
				// Builds the entry from the current user info and stores it on the source, so
				// setUserInfo can retarget it later.
				_source._historyItem = new BizcardHistoryItem(_source._userInfo);
				return _source._historyItem;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 122, 66, 123 })]
			public virtual void execute(Control loadingIndicator, IHistoryItem currentItem)
			{
				_source._peopleTab.getFullProfile(_source, loadingIndicator, currentItem);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(85)]
			public virtual SearchScope getSearchScope()
			{
				// A people-type search scope whose image is the source's own user icon.
				return new BizcardSearchScope(this, SearchScope.Type.People);
			}

			[SpecialName]
			internal class BizcardSearchScope : SearchScope.Adapter
			{
				[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
				internal FullScreenInfo _info;

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(new byte[] { 159, 142, 98, 232, 160, 84 })]
				internal BizcardSearchScope(FullScreenInfo info, SearchScope.Type type)
					: base(type)
				{
					_info = info;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[LineNumberTable(86)]
				public override Image getImage()
				{
					return _info._source.getIcon();
				}
			}
		}

		[SpecialName]
		internal class OwnMicroBloggerInfo : DefaultMicroBloggerInfo
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal BizcardFullScreenSource _source;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private UserSelectionInfo _userSelectionInfo;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 105 })]
			internal OwnMicroBloggerInfo(BizcardFullScreenSource source, UserSelectionInfo userSelectionInfo)
			{
				_source = source;
				_userSelectionInfo = userSelectionInfo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(109)]
			public override string getUpdatedLocation()
			{
				// Keys the update by a fixed prefix plus the user name; for example, user name
				// user1 gives Update:BizcardFullScreenSource:user1.
				return new java.lang.StringBuilder("Update:BizcardFullScreenSource:").append(_userSelectionInfo.getUserName()).toString();
			}
		}

		[SpecialName]
		internal class UserMicroBloggerInfo : IMicroBloggerInfo.Adapter
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
			internal BizcardFullScreenSource _source;

			[Modifiers(Modifiers.Private | Modifiers.Final)]
			private UserSelectionInfo _userSelectionInfo;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 142, 98, 239, 160, 111 })]
			internal UserMicroBloggerInfo(BizcardFullScreenSource source, UserSelectionInfo userSelectionInfo)
			{
				_source = source;
				_userSelectionInfo = userSelectionInfo;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(148)]
			public override bool shouldDisableAction()
			{
				// The board action is enabled only when the user is on the social server and
				// branding reports an activity stream for them. If either check fails, the action
				// is disabled.
				if (_userSelectionInfo.isOnSocialServer() && hasActivityStream())
				{
					return false;
				}
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(153)]
			private bool hasActivityStream()
			{
				return BrandingProvider.instance().hasActivityStream(_userSelectionInfo);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(138)]
			public override string getEntityId()
			{
				return _userSelectionInfo.getUserName();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[] { 159, 113, 66, 105, 119, 31, 7 })]
			public override string getActionProgressToolTip()
			{
				// There are three outcomes. An enabled action gives the writing-in-progress text
				// with the card's display name. A disabled action with no activity stream gives an
				// empty string. A disabled action that does have an activity stream, which means
				// the user is not on the social server, gives the person-not-located message.
				if (!shouldDisableAction())
				{
					return JTextUtil.format(PeopleTabMessages.WritingMessageOnBoard, new object[1] { _source._userInfo.getDisplayName() });
				}
				if (!hasActivityStream())
				{
					return "";
				}
				return com.daltedor.sharepoint.social.profile.Messages.PersonWasNotLocated;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(123)]
			public override string getActionToolTip()
			{
				// Same formatted text as the balloon title, filled with the card's display name.
				return JTextUtil.format(PeopleTabMessages.WriteMessageOnBoard, new object[1] { _source._userInfo.getDisplayName() });
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(128)]
			public override string getBalloonTitle()
			{
				return JTextUtil.format(PeopleTabMessages.WriteMessageOnBoard, new object[1] { _source._userInfo.getDisplayName() });
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(133)]
			public override string getDialogTitle()
			{
				return PeopleTabMessages.WriteMessage;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(143)]
			public override string getUpdatedLocation()
			{
				// Uses the same prefix as the own-update case, keyed by getEntityId, which here
				// returns the user name.
				return new java.lang.StringBuilder("Update:BizcardFullScreenSource:").append(getEntityId()).toString();
			}
		}
	}
}
