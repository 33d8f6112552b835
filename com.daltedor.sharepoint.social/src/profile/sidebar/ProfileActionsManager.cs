/*
 * Builds the profile-card action providers for one selected user and supplies the drill-down
 * action that expands the card. The constructor first loads providers contributed to the
 * ProfileActions extension point, then adds the built-in colleague and Yammer providers when their
 * configuration switches are on. The drill-down action picks its chevron from the text direction.
 * When it runs, it makes the card fire a display event carrying the same user.
 */
namespace com.daltedor.sharepoint.social.profile.sidebar
{
    using System;

    using com.daltedor.common;
    using com.daltedor.configurations;
    using SocialConfiguration = com.daltedor.configurations.SocialConfiguration;
    using com.daltedor.sharepoint.sidebar.controls;
    using com.daltedor.sharepoint.sidebar.events.bizcard;
    using com.daltedor.sharepoint.sidebar.extensions;
    using com.daltedor.sharepoint.sidebar.social.actions;
    using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
    using com.daltedor.utils;
    using org.eclipse.core.runtime;
    using Platform = org.eclipse.core.runtime.Platform;

    public class ProfileActionsManager : com.daltedor.sharepoint.sidebar.social.actions.CardActionsProvider
    {
        private static java.util.logging.Logger Log;

        public ProfileActionsManager(UserSelectionInfo userInfo) :
            base()
        {
            ProfileActionsManager profileActionsManager = this;
            IExtensionPoint extensionPoint = Platform.getExtensionRegistry().getExtensionPoint("com.daltedor.sharepoint.social.ProfileActions");
            // If the extension point is not registered, the constructor returns before the
            // built-in providers are added, so the manager ends up with no providers at all.
            if (extensionPoint == null)
                return;
            IExtension[] extensions = extensionPoint.getExtensions();
            int length = extensions.Length;
            for (int index = 0; index < length; ++index)
            {
                IExtension extension = extensions[index];
                // A failure in one extension is logged and skipped so that later extensions and
                // the built-in providers still load. Failures include an empty element array, a
                // class that cannot be created or cast, or an exception thrown by
                // createProfileActions.
                try
                {
                    // Only the first configuration element of each extension is read.
                    IConfigurationElement configurationElement = extension.getConfigurationElements()[0];
                    IProfileActionsProvider profileActionsProvider = (IProfileActionsProvider)configurationElement.createExecutableExtension("class");
                    profileActionsManager.addProvider(profileActionsProvider.createProfileActions(userInfo));
                }
                catch (Exception ex)
                {
                    Log.log(java.util.logging.Level.WARNING, "Error adding resolver extension", ex);
                }
            }
            // Built-in providers are added after all extension providers, each gated by its own
            // configuration flag.
            if (((BaseConfigurationElement)SocialConfiguration.EnablePeopleViews).isTrue())
                this.addProvider((IProfileActionsProvider.IProfileActions)new ColleaguesActionsProvider(userInfo));
            if (((BaseConfigurationElement)SocialConfiguration.YammerEnabled).isTrue())
                this.addProvider((IProfileActionsProvider.IProfileActions)new YammerActionsProvider(userInfo));
        }

        static ProfileActionsManager()
        {
            // The logger is named after the class's full name and is created once, before the type
            // is first used.
            ProfileActionsManager.Log = java.util.logging.Logger.getLogger(typeof(ProfileActionsManager).FullName);
        }

        public override com.daltedor.sharepoint.sidebar.social.actions.IProfileAction getDrillDownAction(UserSelectionInfo userInfo, BaseProfileCard profileCard)
        {
            // Left-to-right layouts show a downward chevron and right-to-left layouts show a
            // leftward one.
            FabricImages imageKey = !Utils.IsRightToLeft() ? FabricImages.CHEVRON_DOWN : FabricImages.CHEVRON_LEFT;
            // The same show-more message serves as both the label and the tooltip.
            return new ProfileActionsManager.ShowMoreAction(this, imageKey, BizcardMessages.BizcardUtils_ShowMore, BizcardMessages.BizcardUtils_ShowMore, profileCard, userInfo);
        }

        internal class ShowMoreAction : ProfileAction
        {
            internal ProfileActionsManager owner;

            private BaseProfileCard profileCard;

            private UserSelectionInfo userInfo;

            internal ShowMoreAction(ProfileActionsManager owner, ImageKey imageKey, string text, string tooltip, BaseProfileCard profileCard, UserSelectionInfo userInfo)
                : base(imageKey, text, tooltip)
            {
                this.owner = owner;
                this.profileCard = profileCard;
                this.userInfo = userInfo;
            }

            public override void run()
            {
                // The user info passed at construction is sent as the event payload for
                // DisplayBizcard.
                this.profileCard.fireEvent(BizcardEventType.DisplayBizcard, (object)this.userInfo);
            }
        }
    }
}
