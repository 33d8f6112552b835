using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.services.microsoftgraph;
using com.daltedor.sharepoint.sidebar.favorites;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.view
{
	/// <summary>
	/// Sidebar entry for an Office 365 group; it opens the group's site through a favourite built
	/// from the group.
	/// </summary>
	public class Office365GroupViewItem : SpecialFavoriteViewItem
	{
		private readonly IOffice365Group _group;

		public Office365GroupViewItem(IOffice365Group group)
			: this(group, IFavorite.FavoriteType.Office365Group)
		{
		}

		protected internal Office365GroupViewItem(IOffice365Group group, IFavorite.FavoriteType type)
			: base(Favorite.createSpecialFavorite(group.getDisplayName(), group.getSiteUrl(), null, type, ContentLibraryListType.DocumentLibrary))
		{
			_group = group;
		}

		public virtual IOffice365Group getGroup()
		{
			return _group;
		}

		public override string getName()
		{
			return _group.getDisplayName();
		}

		public override string getTitle()
		{
			return getName();
		}

		public override string getId()
		{
			return ((IOData)_group).getId();
		}

		public override Image getImage(ImgType type)
		{
			return FabricImages.Group.getImage(type);
		}

		public override bool equals(object obj)
		{
			return obj is Office365GroupViewItem && obj.GetType() == GetType() && JTextUtil.nullEquals(getId(), ((Office365GroupViewItem)obj).getId());
		}

		protected internal override int protectedHashCode()
		{
			return JTextUtil.getHashCode(new object[] { getType(), getId() });
		}

		/// <summary>
		/// Favourite of the group whose site holds the url, or null when no group does.
		/// </summary>
		public static IFavorite getOffice365GroupFavorite(string url)
		{
			IOffice365Group group = Office365GroupsHelper.getContainingOffice365Group(url);
			return group == null ? null : create(group).getFavorite();
		}

		public static Office365GroupViewItem create(IOffice365Group group)
		{
			return group.isTeam() ? new Office365TeamViewItem(group) : new Office365GroupViewItem(group);
		}

		/// <summary>
		/// Turns groups into entries (teams become team entries).
		/// </summary>
		public static Transformer getTransformer()
		{
			return new GroupTransformer(false);
		}

		/// <summary>
		/// Turns teams into team entries; other groups give null.
		/// </summary>
		public static Transformer getOnlyTeamsTransformer()
		{
			return new GroupTransformer(true);
		}

		internal class GroupTransformer : java.lang.Object, Transformer
		{
			private readonly bool _onlyTeams;

			internal GroupTransformer(bool onlyTeams)
			{
				_onlyTeams = onlyTeams;
			}

			public virtual object transform(object obj)
			{
				IOffice365Group group = (IOffice365Group)obj;
				if (group == null || (_onlyTeams && !group.isTeam()))
				{
					return null;
				}
				return create(group);
			}
		}
	}
}
