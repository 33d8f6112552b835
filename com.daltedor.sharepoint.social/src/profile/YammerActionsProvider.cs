/*
 * Supplies a single toolbar action for a profile card that opens the selected person's feed. The
 * provider keeps the UserSelectionInfo given to its constructor. For toolbar requests,
 * provideActions adds a ViewFeedAction. That action reads the provider's user info to decide
 * whether it is enabled and, when run, to build the feed URL through getFeedUrl and fire a
 * DisplayBizcard event on the card.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.social.actions;
using com.daltedor.sharepoint.sidebar.yammer;
using com.daltedor.configurations;
using java.util;
namespace com.daltedor.sharepoint.social.profile
{

	using IActionsControl = Obvaro.SDK.Social.Internal.IActionsControl;
	using JTextUtil = com.daltedor.common.JTextUtil;
	using ImageKey = com.daltedor.common.ImageKey;
	using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
	using BaseProfileCard = com.daltedor.sharepoint.sidebar.controls.BaseProfileCard;
	using BrowserCardInfo = com.daltedor.sharepoint.sidebar.extensions.BrowserCardInfo;
	using UserSelectionInfo = com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo;
	using BizcardEventType = com.daltedor.sharepoint.sidebar.events.bizcard.BizcardEventType;
	using IProfileActionsProvider = com.daltedor.sharepoint.sidebar.social.actions.IProfileActionsProvider;
	using ProfileAction = com.daltedor.sharepoint.sidebar.social.actions.ProfileAction;
	using Shell = org.eclipse.swt.widgets.Shell;

	public class YammerActionsProvider : java.lang.Object, IProfileActionsProvider.IProfileActions
	{

		internal UserSelectionInfo userInfo;
		
		public YammerActionsProvider(UserSelectionInfo userInfo)
		{
			this.userInfo = userInfo;
		}

		public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
		{
			// Every action type gets the same sequence value, 5.
			return 5;
		}

		public virtual bool hasMenuActions()
		{
			return false;
		}

		public virtual void provideActions(IActionsControl actionsControl, List actions, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
		{
			// Other action types add nothing, so the list is returned unchanged.
			if (actionType == IProfileActionsProvider.ActionType.Toolbar)
			{
				provideToolbarAtions(actions, shell, profileCard);
			}
		}
		
		private void provideToolbarAtions(List actions, Shell parent, BaseProfileCard profileCard)
		{
			// The title is empty, the tooltip is the formatted message with the display name
			// filled in, and the description is null.
			ViewFeedAction action = new ViewFeedAction(this, FabricImages.Yammer, "", JTextUtil.format(Messages.YammerActionsProvider_ViewFeed, new object[]{userInfo.getDisplayName()}), null, profileCard);
			actions.add(action);
		}

		private string getFeedUrl(UserSelectionInfo userInfo)
		{
			string email = userInfo.getEmail();
			// The URL comes from the configured network setting and the user's email; the two
			// remaining arguments are passed as null.
			return YammerTab.getYammerFeedUrl(((BaseConfigurationElement)SocialConfiguration.YammerNetworkForUserFeed).getValue(), email, null, null);
		}

		internal class ViewFeedAction : ProfileAction
		{
			internal YammerActionsProvider provider;
			private BaseProfileCard profileCard;

			internal ViewFeedAction(YammerActionsProvider provider, ImageKey imageKey, string title, string toolTip, string description, BaseProfileCard profileCard) : base(imageKey, title, toolTip, description)
			{
				this.provider = provider;
				this.profileCard = profileCard;
			}

			public override void run()
			{
				// Opens a browser card through the profile card's event, carrying the feed URL, a
				// title formatted with the display name, and the same image as the toolbar icon.
				profileCard.fireEvent(BizcardEventType.DisplayBizcard, new BrowserCardInfo(provider.getFeedUrl(provider.userInfo), JTextUtil.format(Messages.YammerActionsProvider_UsersFeed, new object[]{provider.userInfo.getDisplayName()}), true, FabricImages.Yammer.getImage(), false));
			}

			public override bool getEnabled()
			{
				// The action is enabled only when the feature is switched on and the user exists,
				// is on the social server and has a non-empty email. The null check runs before
				// any call on userInfo, so a missing user yields false.
				if (((BaseConfigurationElement)SocialConfiguration.YammerEnabled).isTrue() && provider.userInfo != null && provider.userInfo.isOnSocialServer() && JTextUtil.notEmpty(provider.userInfo.getEmail())) return true;
				return false;
			}
		}
	}
}
