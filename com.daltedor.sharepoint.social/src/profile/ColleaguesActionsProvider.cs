/*
 * Supplies the colleague menu entries for a profile card: edit, remove or stop following, and add
 * or follow. provideActions responds only to the Menu action type. provideMenuActions then checks
 * hasMenuActions, looks the person up through the cached colleague manager, and picks entries by
 * whether a colleague record was found and whether the site supports following people. Each entry
 * is a nested ProfileAction. Its run builds an operation, reports it to the card through an
 * OperationStarted event and then starts it, so card listeners hear of the operation before it
 * begins.
 */
namespace com.daltedor.sharepoint.social.profile
{
	using com.daltedor.common;
	using com.daltedor.contentlibrary;
	using Obvaro.SDK.Social.Internal;
	using com.daltedor.sharepoint.sidebar.social.cache;
	using com.daltedor.sharepoint.sidebar.social.actions;
    using com.daltedor.sharepoint.social.profile.sidebar.bizcard;
    using com.daltedor.sharepoint.social.profile.sidebar.bizcard.operations;
	using com.daltedor.sharepoint.sidebar.controls;
	using com.daltedor.sharepoint.sidebar.events.bizcard;
	using com.daltedor.sharepoint.sidebar.extensions;
	using com.daltedor.sharepoint.sidebar.social;
    using org.eclipse.swt.graphics;
	using org.eclipse.swt.widgets;
	
	using static com.daltedor.sharepoint.sidebar.SiteHelper;

    

    public class ColleaguesActionsProvider : java.lang.Object, IProfileActionsProvider.IProfileActions
    {
  
        
        /// <summary>
        /// Person the menu is built for, set once by the constructor and read by both
        /// hasMenuActions and provideMenuActions.
        /// </summary>
        private UserSelectionInfo _userInfo;

       
        private void provideMenuActions(java.util.List actions, Shell shell, BaseProfileCard profileCard)
        {
            // Repeats the eligibility check, so no entry is added for the current account, for a
            // person off the social server, or when the cache is unavailable.
            if (!hasMenuActions())
            {
                return;
            }

            UserProfilesCache manager = UserProfileHelper.getSocialServerCache();
            ColleaguesManager colleaguesManager = manager.getColleaguesManager();
            // This corner is passed as the location to the edit and add operations, not to remove.
            Point leftBottomCorner = profileCard.LeftBottomCorner;
            UserProperties colleague = colleaguesManager.getColleague(this._userInfo.getUserName());


            // A null lookup means the colleague manager has no record for this user name, which
            // selects the add/follow branch.
            bool isColleague = colleague != null;
            bool supportsFollowing = isSocialSiteSupportFollowingPeople();


            // Edit is offered only to colleagues on sites without following. A colleague therefore
            // gets two entries (edit, remove) on such sites and one (stop following) on following
            // sites, and a non-colleague gets exactly one add entry.
            if (isColleague && !supportsFollowing)
            {
                string label = Messages.EditColleague;
                ProfileAction action = new EditColleagueAction(FabricImages.EditColleague, label, label, profileCard, colleague, leftBottomCorner, shell);
                actions.add(action);
            }

            if(isColleague)
			{
				// On following sites the same remove action is labelled Stop Following and passes
				// supportsFollowing on, so its confirmation wording matches the menu label.
				string label  = supportsFollowing ? Messages.StopFollowing : Messages.RemoveColleague;

				ProfileAction action  = new RemoveColleagueAction(FabricImages.RemoveColleague, label, label, profileCard, colleague, shell, supportsFollowing);

				actions.add(action);
			}
			else
			{
				// The add label comes from the provider's follow title rather than Messages. The
				// action gets no colleague object because none was found.
				string label  = SocialProvider.FollowActionTitle.getString();

				ProfileAction action  = new AddColleagueAction(FabricImages.AddToCollleagues, label, label, profileCard, leftBottomCorner, shell);

				actions.add(action);
			}
        }

        public virtual bool hasMenuActions()
        {
            UserProfilesCache manager = UserProfileHelper.getSocialServerCache();
            if ((manager == null) || (SocialProvider.GlobalFlag_bPD_SPSocialSharedObjectsAreAdded.isTrue() == true) || (this._userInfo.getProfile2() == null))
            {
                return false;
            }
            ColleaguesManager colleaguesManager = manager.getColleaguesManager();
            string currentUserAccountName = colleaguesManager.getCurrentUserAccountName();
            string userName = this._userInfo.getUserName();
            if (java.lang.String.instancehelper_equalsIgnoreCase(currentUserAccountName, userName) || !this._userInfo.isOnSocialServer())
            {
                return false;
            }
            return true;
        }

        public ColleaguesActionsProvider(UserSelectionInfo userInfo)
        {
            this._userInfo = userInfo;
        }

        /// <summary>
        /// Returns 30 for every action type, whatever type is asked for.
        /// </summary>
        public virtual int getSequence(IProfileActionsProvider.ActionType actionType)
        {
            return 30;
        }

		/// <summary>
		/// Only menu requests add entries; other action types leave the list untouched. The
		/// userInfo argument is not read, because entries always use the constructor's _userInfo.
		/// </summary>
		public virtual void provideActions(IActionsControl actionsControl, java.util.List actions, IProfileActionsProvider.ActionType actionType, UserSelectionInfo userInfo, Shell shell, BaseProfileCard profileCard)
        {
            if (actionType == IProfileActionsProvider.ActionType.Menu)
            {
                provideMenuActions(actions, shell, profileCard);
            }
		}

		   /// <summary>
		   /// Converts the item's lower-left corner to display coordinates. Bounds are relative to
		   /// the parent, so the parent does the conversion, and the item itself is used when it
		   /// has no parent.
		   /// </summary>
		   private Point getLocation(Composite item)
		   {
			Rectangle bounds = item.getBounds();
			Composite parent = item.getParent() == null ? item : item.getParent();
			return parent.toDisplay(bounds.x,bounds.y+bounds.height);
		   }

        /// <summary>
        /// Menu entry that opens the colleague editing operation at the stored location over the
        /// given shell.
        /// </summary>
        internal class EditColleagueAction : ProfileAction
        {
            private readonly BaseProfileCard profileCard;
            private readonly UserProperties colleague;
            private readonly Point location;
            private readonly Shell shell;

            internal EditColleagueAction(ImageKey image, string text, string toolTipText, BaseProfileCard profileCard, UserProperties colleague, Point location, Shell shell) : base(image, text, toolTipText)
            {
                this.profileCard = profileCard;
                this.colleague = colleague;
                this.location = location;
                this.shell = shell;
            }

            public override void run()
            {
                EditColleagueOperation operation = new EditColleagueOperation(profileCard, colleague, location, shell);
                profileCard.fireEvent(BizcardEventType.OperationStarted, operation);
                operation.start();
            }
        }

        /// <summary>
        /// Keeps supportsFollowing so the confirming operation it creates shows wording that
        /// matches the menu label.
        /// </summary>
        internal class RemoveColleagueAction : ProfileAction
        {
            private readonly BaseProfileCard profileCard;
            private readonly UserProperties colleague;
            private readonly Shell shell;
            private readonly bool supportsFollowing;

            internal RemoveColleagueAction(ImageKey image, string text, string toolTipText, BaseProfileCard profileCard, UserProperties colleague, Shell shell, bool supportsFollowing) : base(image, text, toolTipText)
            {
                this.profileCard = profileCard;
                this.colleague = colleague;
                this.shell = shell;
                this.supportsFollowing = supportsFollowing;
            }

            public override void run()
            {
                ConfirmedRemoveColleagueOperation operation = new ConfirmedRemoveColleagueOperation(profileCard, colleague, shell, supportsFollowing);
                profileCard.fireEvent(BizcardEventType.OperationStarted, operation);
                operation.start();
            }

            /// <summary>
            /// Overrides only the confirmation title and message format; the removal itself is
            /// inherited.
            /// </summary>
            internal class ConfirmedRemoveColleagueOperation : RemoveColleagueOperation
            {
                private readonly bool supportsFollowing;

                internal ConfirmedRemoveColleagueOperation(BaseProfileCard profileCard, UserProperties colleague, Shell shell, bool supportsFollowing) : base(profileCard, colleague, shell)
                {
                    this.supportsFollowing = supportsFollowing;
                }

                public override string getConfirmMessageBoxTitle()
                {
                    // The title uses the same choice as the menu label, so the dialog heading
                    // matches the clicked entry.
                    return supportsFollowing ? Messages.StopFollowing : Messages.RemoveColleague;
                }

                public override string getConfirmMessageBoxMessageFormat()
                {
                    return supportsFollowing ? Messages.StopFollowingPerson : Messages.RemoveColleagueFromNetwork;
                }
            }
        }

        /// <summary>
        /// Add entry. Unlike edit and remove it holds no colleague record, only the location and
        /// shell for its operation.
        /// </summary>
        internal class AddColleagueAction : ProfileAction
        {
            private readonly BaseProfileCard profileCard;
            private readonly Point location;
            private readonly Shell shell;

            internal AddColleagueAction(ImageKey image, string text, string toolTipText, BaseProfileCard profileCard, Point location, Shell shell) : base(image, text, toolTipText)
            {
                this.profileCard = profileCard;
                this.location = location;
                this.shell = shell;
            }

            public override void run()
            {
                AddColleagueOperation operation = new AddColleagueOperation(profileCard, location, shell);
                profileCard.fireEvent(BizcardEventType.OperationStarted, operation);
                operation.start();
            }
        }
    }
}
