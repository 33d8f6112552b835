/*
 * Supplies people suggestions for mentions within the EveryoneExceptExternalUsers scope. Each
 * match is labelled with its title, plus its email in angle brackets when one is set, and gets an
 * icon chosen by principal type. Sites flagged as cloud domains get no search-directory entry.
 */
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.social;
using com.daltedor.social;
using com.daltedor.utils;
using org.eclipse.swt.graphics;

namespace com.daltedor.sharepoint.sidebar.mentions
{
	public class MentionsProvider : SuggestedPeopleOfGroupProvider
	{
		public MentionsProvider(SuggestedViewModel viewModel):base(viewModel, ShareDialogBaseViewModel.ShareWithScope.EveryoneExceptExternalUsers)
		{
		}

		public override string getLabel(ISharingAssignment term)
		{
			string email = ((IPropertiesBase)term.Properties).getString("EmailAddress");
			// A missing or empty EmailAddress leaves just the title.
			return term.Title + (!JTextUtil.IsNullOrEmpty(email) ? (" <" + email + ">" ) : "");
		}

		protected internal override bool shouldAddSearchDirectoryEntry()
		{
			return ((IPropertiesBase)UserProfileHelper.getSocialSite()).isTrue("site.IsCloudDomain") ? false : true;
		}

		public override bool hasImages()
		{
			return true;
		}

		public override Image getImage(ISharingAssignment term)
		{
			// Principal types other than 1, 2 and 3 get no image.
			switch (term.PrincipalType)
			{
				case 3:
					return FabricImages.__nb8c144abcbf48c8ba0cae0f5.getImage();
				case 2:
					return FabricImages.__n520795e348d357a238087676.getImage();
				case 1:
					return FabricImages.__n09a58f3492236dd4a8597b4c.getImage();
				default:
					return null;
			}
		}
	}
}
