/*
 * Business card for a suggested colleague, showing a star rating, a follow link with an animated
 * icon, and an ignore link. populateRightPanel builds the rating label and the ignore controls.
 * createJobLabel places the follow controls below the job label. Clicks on either action pass
 * through runnables that act only while _enableActions is true. The follow action starts an
 * add-colleague operation positioned just below the animated icon. operationAttempted then locks
 * both actions and shows progress text. operationFailed shows a red error message and disposes the
 * animated icon.
 */
using ikvm.@internal;
using IKVM.Attributes;
using org.eclipse.swt;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.events.bizcard;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.operations;
using java.lang;
namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
	public class SuggestedBizCard : BaseBizCard
	{
		private static readonly java.util.logging.Logger Log;

		private static CallerID callerId;

		/// <summary>
		/// Clickable animated icon next to the follow link; it is disposed and set to null by
		/// operationFailed.
		/// </summary>
		private AnimatedLabel _addColleagueAnimatedLabel;

		private StyledLabel _addColleagueLabel;

		private Label _starRating;

		private ClickableLabel _ignoreClickableLabel;

		private Text _ignoreLabel;

		/// <summary>
		/// Starts true and becomes false once an operation is attempted, after which both runnables
		/// ignore further clicks. No shown code sets it back to true.
		/// </summary>
		private bool _enableActions;

		[LineNumberTable(new byte[]
		{
			159, 124, 162, 140, 104
		})]
		public SuggestedBizCard(com.daltedor.sharepoint.sidebar.extensions.UserSelectionInfo userInfo, org.eclipse.swt.events.SelectionListener nameSelectionListener, org.eclipse.swt.widgets.Composite parent) : base(userInfo, nameSelectionListener, parent)
		{
			this._enableActions = true;
		}

		/// <summary>
		/// Maps a rating to an image. A rating of 0 logs a severe message and returns null. Ratings
		/// 1 to 4 pick their own images. 5 and every other value fall to FiveStars, so for example
		/// 7 or -1 both show five stars.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 122, 130, 99, 159, 2, 112, 131, 108, 131,
			108, 131, 108, 131, 108, 163, 204
		})]
		public static Image getRatingImage(int rating)
		{
			Image result = null;
			switch (rating)
			{
			case 0:
				SuggestedBizCard.Log.severe("User Entered here with no rating at all");
				break;
			case 1:
				result = SocialImages.getImage("OneStar");
				break;
			case 2:
				result = SocialImages.getImage("TwoStars");
				break;
			case 3:
				result = SocialImages.getImage("ThreeStars");
				break;
			case 4:
				result = SocialImages.getImage("FourStars");
				break;
			case 5:
			default:
				result = SocialImages.getImage("FiveStars");
				break;
			}
			return result;
		}

		/// <summary>
		/// These static accessors let the nested runnables read the card's private fields and reach
		/// its members.
		/// </summary>
		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(71)]
		internal static bool accessEnableActions(SuggestedBizCard sbc)
		{
			return sbc._enableActions;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(63)]
		internal static AnimatedLabel accessAddColleagueAnimatedLabel(SuggestedBizCard sbc)
		{
			return sbc._addColleagueAnimatedLabel;
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(190)]
		internal static Point accessLocation(SuggestedBizCard sbc, Control c)
		{
			return sbc.getLocation(c);
		}

		/// <summary>
		/// Two-column container anchored bottom-left that grabs extra vertical space, which pushes
		/// it to the bottom of its grid cell.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 104, 66, 118, 152
		})]
		private TightContainer createActionContainer(org.eclipse.swt.widgets.Composite parent)
		{
			TightContainer rateContainer = new TightContainer(parent, BaseProfileCard.STYLE, 2, false, 0, 0);
			rateContainer.setLayoutData(new GridData(SWT.LEFT, SWT.BOTTOM, false, true));
			return rateContainer;
		}

		/// <summary>
		/// Gives the screen position of the control's bottom-left corner. For bounds x=10, y=20,
		/// height=16, it converts the point (10, 36) from parent to display coordinates.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 94, 66, 104, 104, 123
		})]
		private Point getLocation(Control item)
		{
			Rectangle bounds = item.getBounds();
			Composite parent = item.getParent();
			return parent.toDisplay(bounds.x, bounds.y + bounds.height);
		}

		[LineNumberTable(new byte[]
		{
			159, 127, 103, 26
		})]
		static SuggestedBizCard()
		{
			SuggestedBizCard.Log = java.util.logging.Logger.getLogger(ClassLiteral<SuggestedBizCard>.Value.getName(), SuggestedBizCard.getCallerId());
		}

		/// <summary>
		/// Requires populateRightPanel to have created _starRating first. A rating of 0 sets a null
		/// image.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 115, 130, 104, 111
		})]
		public virtual void setRating(int rating)
		{
			Image ratingImage = SuggestedBizCard.getRatingImage(rating);
			this._starRating.setImage(ratingImage);
		}

		[LineNumberTable(116)]
		protected internal override bool showStatusLabel()
		{
			return false;
		}

		/// <summary>
		/// Casts op to SocialOperation to get the progress text. It disables both actions, starts
		/// the animation, switches the follow link to italic list-coloured text, and removes the
		/// ignore icon and text.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 112, 98, 136, 140, 115, 113, 113, 146, 109,
			109, 113, 115
		})]
		public override void operationAttempted(CardOperation op)
		{
			this._enableActions = false;
			this._addColleagueAnimatedLabel.start();
			this._addColleagueLabel.setForeground(JUIUtil.getSystemColor(SWT.COLOR_LIST_FOREGROUND));
			this._addColleagueLabel.setCursor(Constants.HAND_CURSOR);
			this._addColleagueLabel.setFont(JUIUtil.getItalicFont());
			this._addColleagueLabel.setText(((SocialOperation)op).getAttemptedMessage());
			this._ignoreClickableLabel.setClickAllowed(false);
			this._ignoreClickableLabel.setImage((Image)null);
			this._ignoreLabel.setCursor(Constants.HAND_CURSOR);
			this._ignoreLabel.setText("");
		}

		/// <summary>
		/// The error text depends on whether the site supports following people. The animated icon
		/// is stopped, disposed and nulled, and a full re-layout reclaims its space. _enableActions
		/// stays false.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 108, 130, 114, 110, 45, 134, 141, 109, 108,
			136, 107
		})]
		public override void operationFailed(CardOperation op)
		{
			this._addColleagueLabel.setForeground(JUIUtil.getSystemColor(SWT.COLOR_RED));
			this._addColleagueLabel.setText(SiteHelper.isSocialSiteSupportFollowingPeople() ? com.daltedor.sharepoint.social.profile.Messages.FailedToFollow : com.daltedor.sharepoint.social.profile.Messages.FailedToAddColleague);
			this._addColleagueLabel.setToolTipText(null);
			this._addColleagueAnimatedLabel.stop(true);
			this._addColleagueAnimatedLabel.dispose();
			this._addColleagueAnimatedLabel = null;
			this.layout(true, true);
		}

		/// <summary>
		/// Left empty so that this card has no bottom panel.
		/// </summary>
		[LineNumberTable(160)]
		protected internal override void createBottomPanel()
		{
		}

		/// <summary>
		/// Returns the action container in place of the base job control, with its top attached 10
		/// pixels below that control. The animated icon and the styled link share one
		/// ClickableLinkRunnable, so clicking either starts the same guarded follow operation.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 101, 66, 138, 232, 70, 105, 105, 143, 124,
			104, 109, 113, 110, 179, 121, 121, 113
		})]
		protected internal override Control createJobLabel(org.eclipse.swt.widgets.Composite parent, org.eclipse.swt.widgets.Control awareness)
		{
			Control control = base.createJobLabel(parent, awareness);
			SuggestedBizCard.ClickableLinkRunnable clickableLinkRunnable = new SuggestedBizCard.ClickableLinkRunnable(this);
			TightContainer rateContainer = this.createActionContainer(parent);
			FormData addColleagueFD = this.createFormData(rateContainer);
			addColleagueFD.top = new FormAttachment(control, 10);
			java.io.InputStream stream = Constants.getStream(ClassLiteral<SocialImages>.Value, "", "AjaxLoader.Animated", ".gif");
			string followUserText = SocialProvider.FollowUser.getString();
			this._addColleagueAnimatedLabel = new AnimatedLabel(rateContainer, stream, FabricImages.__nb1d2d045160b0b7d9a8da4a9);
			this._addColleagueAnimatedLabel.setToolTipText(followUserText);
			this._addColleagueAnimatedLabel.addSelectionListener(new SuggestedBizCard.ClickableLinkSelectionListener(this, clickableLinkRunnable));
			TightContainer labelsContainer = new TightContainer(rateContainer, BaseProfileCard.STYLE, 1, true, 0, 0, 2, 0);
			this._addColleagueLabel = JUIUtil.createStyledLink(labelsContainer, followUserText, followUserText, JUIUtil.getLinkColor(), clickableLinkRunnable, false);
			JUIUtil.setCssClassName(this._addColleagueLabel, "Link");
			return rateContainer;
		}

		/// <summary>
		/// Adds 3 pixels of height to the base size, for example 200x60 becomes 200x63.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 92, 65, 67, 105, 143
		})]
		public override Point getPreferredSize(bool includeStatus)
		{
			Point preferredSize = base.getPreferredSize(includeStatus);
			preferredSize.y += 3;
			return preferredSize;
		}

		/// <summary>
		/// Builds the rating label and then the ignore controls. The ignore icon and its text link
		/// both route to one IgnoreRunnable.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 90, 66, 119, 221, 232, 70, 137, 119, 113,
			179, 114, 126, 115
		})]
		protected internal override void populateRightPanel(TightContainer rightPanel)
		{
			this._starRating = new Label(rightPanel, BaseProfileCard.STYLE);
			this._starRating.setLayoutData(new GridData(SWT.CENTER, SWT.TOP, false, true));
			SuggestedBizCard.IgnoreRunnable ignoreRunnable = new SuggestedBizCard.IgnoreRunnable(this);
			TightContainer ignoreContainer = this.createActionContainer(rightPanel);
			this._ignoreClickableLabel = new DisablingSupportedLabel(ignoreContainer, FabricImages.__nc3dd7edb7ed4f2228efbb4e5);
			this._ignoreClickableLabel.setToolTipText(com.daltedor.sharepoint.social.profile.Messages.IgnoreColleague);
			this._ignoreClickableLabel.addSelectionListener(new SuggestedBizCard.IgnoreSelectionListener(this, ignoreRunnable));
			TightContainer ignoreLabelContainer = new TightContainer(ignoreContainer, BaseProfileCard.STYLE);
			this._ignoreLabel = JUIUtil.createLink(ignoreLabelContainer, com.daltedor.sharepoint.social.profile.Messages.IgnoreColleague, com.daltedor.sharepoint.social.profile.Messages.IgnoreColleague, JUIUtil.getLinkColor(), ignoreRunnable, false);
			JUIUtil.setCssClassName(this._ignoreLabel, "Link");
		}

		[Modifiers(Modifiers.Static | Modifiers.Synthetic), LineNumberTable(1)]
		internal static void accessFireEvent(SuggestedBizCard sbc, BizcardEventType bet)
		{
			sbc.fireEvent(bet);
		}

		internal static CallerID getCallerId()
		{
			if (SuggestedBizCard.callerId == null)
			{
				SuggestedBizCard.callerId = new SuggestedBizCard.CallerIdImpl();
			}
			return SuggestedBizCard.callerId;
		}

		/// <summary>
		/// Starts the add-colleague operation only while actions are enabled. It anchors the
		/// operation at the screen point just below the animated icon, within the card's shell.
		/// </summary>
		internal class ClickableLinkRunnable : java.lang.Object, Runnable
		{
			internal SuggestedBizCard card;

			internal ClickableLinkRunnable(SuggestedBizCard sbc)
			{
				this.card = sbc;
			}

			public virtual void run()
			{
				if (SuggestedBizCard.accessEnableActions(this.card))
				{
					SocialProvider.instance().getAddColleagueOperation(this.card, SuggestedBizCard.accessLocation(this.card, SuggestedBizCard.accessAddColleagueAnimatedLabel(this.card)), this.card.getShell()).start();
				}
			}
		}

		/// <summary>
		/// Forwards a selection on the animated icon to the shared runnable.
		/// </summary>
		internal class ClickableLinkSelectionListener : SelectionAdapter
		{
			internal SuggestedBizCard card;

			private readonly Runnable runnable;

			internal ClickableLinkSelectionListener(SuggestedBizCard sbc, Runnable r)
			{
				this.card = sbc;
				this.runnable = r;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				this.runnable.run();
			}
		}

		/// <summary>
		/// Fires ColleagueIgnored only while actions are enabled. It does not disable actions
		/// itself.
		/// </summary>
		internal class IgnoreRunnable : java.lang.Object, Runnable
		{
			internal SuggestedBizCard card;

			internal IgnoreRunnable(SuggestedBizCard sbc)
			{
				this.card = sbc;
			}

			public virtual void run()
			{
				if (SuggestedBizCard.accessEnableActions(this.card))
				{
					SuggestedBizCard.accessFireEvent(this.card, BizcardEventType.ColleagueIgnored);
				}
			}
		}

		/// <summary>
		/// Forwards a selection on the ignore icon to the shared runnable.
		/// </summary>
		internal class IgnoreSelectionListener : SelectionAdapter
		{
			internal SuggestedBizCard card;

			private readonly Runnable runnable;

			internal IgnoreSelectionListener(SuggestedBizCard sbc, Runnable r)
			{
				this.card = sbc;
				this.runnable = r;
			}

			public override void widgetSelected(SelectionEvent e)
			{
				this.runnable.run();
			}
		}

		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
