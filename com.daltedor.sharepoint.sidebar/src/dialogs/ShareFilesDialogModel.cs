/*
 * Holds the inputs of a share-files dialog and returns them through getters: the unresolved names
 * text, the offered access levels, a granted level, a default level and a sharing provider. All
 * five are set once in the constructor and never reassigned. Title, question and unresolved-people
 * text come from ShareDialogMessages rather than from fields.
 */
using IKVM.Attributes;


using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
	public class ShareFilesDialogModel : java.lang.Object, IResourceProvider.ISharingProviderGetter
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string _unresolvedNames;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AccessLevel _grantPermissions;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AccessLevel[] _availablePermissions;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private AccessLevel _defaultPermission;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private IResourceProvider.ISharingProvider _sharingProvider;

		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			137,
			104,
			104,
			104,
			105,
			105
		})]
		public ShareFilesDialogModel(string unresolvedNames, AccessLevel[] availablePermissions, AccessLevel grantPermissions, AccessLevel defaultPermission, IResourceProvider.ISharingProvider sharingProvider)
		{
			// No argument is checked, so a null passed here comes back unchanged from the matching
			// getter.
			this._unresolvedNames = unresolvedNames;
			this._availablePermissions = availablePermissions;
			this._grantPermissions = grantPermissions;
			this._defaultPermission = defaultPermission;
			this._sharingProvider = sharingProvider;
		}

		[LineNumberTable(30)]
		public virtual string getUnresolvedNames()
		{
			return this._unresolvedNames;
		}

		[LineNumberTable(35)]
		public virtual AccessLevel getGrantPermission()
		{
			return this._grantPermissions;
		}

		[LineNumberTable(40)]
		public virtual AccessLevel[] getAvailablePermissions()
		{
			// Returns the array the constructor received, not a copy, so changes to its elements
			// are seen by every caller.
			return this._availablePermissions;
		}

		[LineNumberTable(45)]
		public virtual string getDialogTitle()
		{
			return ShareDialogMessages.ShareFilesDialog_Title;
		}

		[LineNumberTable(50)]
		public virtual string getDialogMessage()
		{
			return ShareDialogMessages.ShareFilesDialog_Question;
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			162,
			112,
			57
		})]
		public virtual string getUnresolvedPeopleMessage()
		{
			string text = ShareDialogMessages.ShareFilesDialog_UnresolvedPeople;
			java.lang.StringBuilder builder = new java.lang.StringBuilder(java.lang.String.valueOf((object)text));
			// The note is appended only when SiteHelper.isOfficeOnlineRegistered() returns true;
			// otherwise an empty string is appended and the result equals the base message.
			builder.append((!SiteHelper.isOfficeOnlineRegistered()) ? "" : ShareDialogMessages.ShareFilesDialog_UnresolvedPeople_Note);
			return builder.toString();
		}

		[LineNumberTable(61)]
		public virtual AccessLevel getDefaultPermission()
		{
			return this._defaultPermission;
		}

		[LineNumberTable(66)]
		public virtual bool showRememberMyChoseCheckbox()
		{
			// Constant true, so every instance reports that the remember-choice checkbox should be
			// shown.
			return true;
		}

		[LineNumberTable(71)]
		public virtual IResourceProvider.ISharingProvider getSharingProvider()
		{
			return this._sharingProvider;
		}
	}
}
