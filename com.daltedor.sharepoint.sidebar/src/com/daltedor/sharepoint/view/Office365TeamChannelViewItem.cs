using com.daltedor.common;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.social;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Sidebar entry for a channel of a team; it opens the channel's folder through a favourite.
	/// </summary>
	public class Office365TeamChannelViewItem : SpecialFavoriteViewItem
	{
		private readonly IOffice365TeamChannel _channel;

		private readonly bool _isFromFavoritesView;

		public Office365TeamChannelViewItem(IOffice365TeamChannel channel, bool isFromFavoritesView)
			: base(Favorite.createSpecialFavorite(channel.getDisplayName(), ((IOData)channel).getUrl(), null, getFavoriteType(channel), ContentLibraryListType.DocumentLibrary))
		{
			_channel = channel;
			_isFromFavoritesView = isFromFavoritesView;
		}

		private static IFavorite.FavoriteType getFavoriteType(IOffice365TeamChannel channel)
		{
			if (channel.getMembershipType() == MembershipType.Private)
			{
				return IFavorite.FavoriteType.Office365PrivateTeamChannel;
			}
			return channel.getMembershipType() == MembershipType.Shared ? IFavorite.FavoriteType.Office365SharedTeamChannel : IFavorite.FavoriteType.Office365TeamChannel;
		}

		public virtual IOffice365TeamChannel getChannel()
		{
			return _channel;
		}

		public virtual bool isFromFavoritesView()
		{
			return _isFromFavoritesView;
		}

		public override string getName()
		{
			return _channel.getDisplayName();
		}

		public override string getTitle()
		{
			return getName();
		}

		public override string getId()
		{
			return ((IOData)_channel).getId();
		}

		public override Image getImage(ImgType type)
		{
			return getChannelImage(_channel, type);
		}

		public override bool equals(object obj)
		{
			return obj is Office365TeamChannelViewItem && JTextUtil.nullEquals(getId(), ((Office365TeamChannelViewItem)obj).getId());
		}

		protected internal override int protectedHashCode()
		{
			return JTextUtil.getHashCode(new object[] { getType(), getId() });
		}

		/// <summary>
		/// Link that opens the channel in the Teams application.
		/// </summary>
		public virtual string getDeeplinkUrl()
		{
			return _channel.getWebUrl();
		}

		public static Image getChannelImage(IOffice365TeamChannel channel, ImgType type)
		{
			if (channel != null && channel.getMembershipType() == MembershipType.Private)
			{
				return FabricImages.TeamPrivateChannel.getImage(type);
			}
			if (channel != null && channel.getMembershipType() == MembershipType.Shared)
			{
				return FabricImages.TeamSharedChannel.getImage(type);
			}
			return FabricImages.TeamChannel.getImage(type);
		}

		public static bool areChannelsEnabled()
		{
			return Office365Configuration.Office365SupportTeamChannels.isTrue();
		}

		public static bool canShowChannels()
		{
			return Office365TeamViewItem.canShowTeams() && areChannelsEnabled();
		}

		/// <summary>
		/// Whether mail dropped on a channel is saved to the team's mailbox.
		/// </summary>
		public static bool isChannelDnDToTeamMailboxEnabled()
		{
			return canShowChannels() && EmailConfiguration2.ChannelDnDSavesToTeamMailbox.isTrue();
		}
	}
}
