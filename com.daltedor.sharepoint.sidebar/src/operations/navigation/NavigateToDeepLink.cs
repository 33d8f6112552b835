/*
 * Opens a Microsoft Teams channel from a deep link. The URL is decoded on construction. onStart
 * refuses links unless channels can be shown and the URL has the channel prefix. run reads the
 * groupId query value and the first path segment after the prefix, then looks up the team and its
 * channel. A missing team or channel raises a SideBarException. On success, onGetNextOperation
 * chains to navigating to the channel's favorite.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.social;
using com.daltedor.utils;
using com.daltedor.sharepoint.view;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.sidebar.operations.navigation
{
	public class NavigateToDeepLink : BaseNavigateOperation
	{
		private string _url;

		private IOffice365Group _team;

		private IOffice365TeamChannel _channel;

		public NavigateToDeepLink(SideBarViewPart sidebar, string url) : base(SideBarMessages.ConnectingToSite, sidebar)
		{
			this._url = JFileUtil.decodeUrl(url);
		}

		public static bool isEnabled(string url)
		{
			if (Office365TeamChannelViewItem.canShowChannels() && JFileUtil.urlStartsWith(url, "https://teams.microsoft.com/l/channel/"))
			{
				return true;
			}
			return false;
		}

		protected internal override bool onStart()
		{
			if (NavigateToDeepLink.isEnabled(this._url) && base.onStart())
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Errors are matched against the social server configuration rather than the sidebar's
		/// current site.
		/// </summary>
		protected internal override ISiteConfiguration getTargetSiteConfiguration() => UserProfileHelper.getSocialServerConfiguration();

		protected internal override void run()
		{
			base.run();
			string paramValue = UriQueryBuilder.getParamValue(this._url, "groupId");
			// The prefix was checked in onStart. For example,
			// ".../l/channel/abc/General?groupId=g" leaves "abc/General?groupId=g", which the next
			// step cuts to "abc".
			string channelSegment = this._url.Substring("https://teams.microsoft.com/l/channel/".Length);
			if (channelSegment.IndexOf('/') != -1)
			{
				channelSegment = channelSegment.Substring(0, channelSegment.IndexOf('/'));
			}
			this._team = Office365GroupsHelper.getOffice365Group(paramValue);
			if (this._team == null)
			{
				string message = JTextUtil.format(SideBarMessages.DeepLinkTeamNotFound, new object[]
				{
					paramValue,
					this._url
				});
				// The message includes both the group id and the full link.
				throw new SideBarException(message);
			}
			this._channel = this._team.getTeamChannel(false, channelSegment);
			if (this._channel == null)
			{
				string message = JTextUtil.format(SideBarMessages.DeepLinkChannelNotFound, new object[]
				{
					this._url
				});
				throw new SideBarException(message);
			}
		}

		protected internal override OperationBase onGetNextOperation()
		{
			// _channel is set only when run found the channel; otherwise the base next operation
			// is used.
			if (this._channel != null)
			{
				return new NavigateToFavorite(base._sidebar, new Office365TeamChannelViewItem(this._channel, false).getFavorite());
			}
			return base.onGetNextOperation();
		}
	}
}
