using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.configurations;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Sidebar entry for a Microsoft Teams team; its children are the team's channels.
	/// </summary>
	public class Office365TeamViewItem : Office365GroupViewItem
	{
		public Office365TeamViewItem(IOffice365Group team)
			: base(team, IFavorite.FavoriteType.Office365Team)
		{
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.TeamsLogo.getImage(type);
		}

		/// <summary>
		/// The team's channels, limited to those the user keeps as favourites.
		/// </summary>
		public virtual IOffice365TeamChannel[] getChannels(bool refresh)
		{
			IOffice365TeamChannel[] channels = getGroup().getTeamChannels(refresh, false);
			return FavoriteTeamsAndChannelsHelper.getFavoriteChannels(getId(), channels ?? new IOffice365TeamChannel[0]);
		}

		/// <summary>
		/// Teams are shown when the social server supports them and the user has not turned them
		/// off.
		/// </summary>
		public static bool canShowTeams()
		{
			ISiteConfiguration social = UserProfileHelper.getSocialServerConfiguration();
			return social != null && ISiteConfiguration.Properties.SupportsOffice365Groups.isTrue(social) && Office365Configuration.SupportMicrosoftTeams.isTrue();
		}

		public static Transformer getTeamTransformer()
		{
			return new TeamTransformer();
		}

		public static Predicate getIsTeamPredicate()
		{
			return new IsTeamPredicate();
		}

		internal class TeamTransformer : java.lang.Object, Transformer
		{
			public virtual object transform(object obj)
			{
				return obj == null ? null : new Office365TeamViewItem((IOffice365Group)obj);
			}
		}

		internal class IsTeamPredicate : java.lang.Object, Predicate
		{
			public virtual bool evaluate(object obj)
			{
				return obj is IOffice365Group && ((IOffice365Group)obj).isTeam();
			}
		}
	}
}
