using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.social.actions;
using Obvaro.SDK.Social.Internal;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public partial class GenericCard
	{
		/// <summary>
		/// The activity text goes in the name panel (alternative layout) or in the bottom panel.
		/// When a card has neither, the text gets a full-width container of its own here.
		/// </summary>
		private void createContentWithContainer(Composite parent)
		{
			if (isAlternativeLayout() || _bottomPanel != null)
			{
				return;
			}
			TightContainer container = new TightContainer(parent, SWT.NONE, 1, false, 0, 0);
			container.setLayoutData(new GridData(SWT.FILL, SWT.TOP, true, false, 3, 1));
			createContentActivityControl(container);
		}

		private partial class CardActionsControl
		{
			internal CardActionsControl(GenericCard card, Composite parent, BaseProfileCard profileCard, UserSelectionInfo userInfo, IProfileActionsProvider.IProfileActions provider, bool showText, bool showMore, bool alignRight, bool showStatus, IActionsInfo actionsInfo)
				: base(parent, profileCard, userInfo, provider, showText, showMore, alignRight, showStatus, actionsInfo)
			{
				_card = card;
			}
		}
	}
}
