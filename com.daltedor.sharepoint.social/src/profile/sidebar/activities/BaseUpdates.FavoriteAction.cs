using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public abstract partial class BaseUpdates
	{
		/// <summary>
		/// The activities shown after the last filter pass, each mapped to the instance shown; an
		/// activity counts as shown only when it maps to itself.
		/// </summary>
		private java.util.Map _activityHolder
		{
			get { return _displayedItems; }
		}

		internal partial class FavoriteAction
		{
			/// <summary>
			/// A check-box entry for one followed favorite. Its state comes from the saved filter,
			/// and a favorite without a saved state is shown.
			/// </summary>
			internal FavoriteAction(BaseUpdates owner, ProvisionedFavorite fav) : base(fav.getFavName(), IAction.AS_CHECK_BOX)
			{
				_owner = owner;
				_fav = fav;
				_imageDescriptor = FabricImages.FavoriteStarFill.getDescriptor();
				setToolTipText(fav.getToolTip());
				string saved = owner.getData(new java.lang.StringBuilder(BaseUpdates.FAV_FILTER).append(fav.getFavName()).toString(), null);
				setChecked(JTextUtil.IsNullOrEmpty(saved) || java.lang.Boolean.parseBoolean(saved));
			}
		}
	}
}
