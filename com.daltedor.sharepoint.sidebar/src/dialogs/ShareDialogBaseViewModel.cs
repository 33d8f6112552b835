/*
 * Declares the view-model contract for a share dialog, bound through the ViewModel interface to
 * ShareDialogBaseModel, plus the ShareWithScope enum used to pick a search scope. Search,
 * recent-share and icon members take or return ISharingAssignment, the same type the model stores
 * in its share-with map. ShareWithScope has nine constants: four built in the static constructor
 * and five by field initializers. Each one converts to display text with getText and to a
 * lowercase key with getScope, and toScope turns that key back into a constant; valueOf instead
 * takes the exact constant name.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using System;
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using java = global::java;
	using com = global::com;
	using org = global::org;
	using obvaro = global::com.daltedor.obvaro.bridge;
	using swt = global::org.eclipse.swt;
	using sharepoint = global::com.daltedor.sharepoint;
	
	
    /// <summary>
    /// Contract the dialog uses to read labels, visibility and enablement flags, run searches and
    /// initialize against a ShareDialogBaseModel.
    /// </summary>
    [Implements(new string[] {
        "com.daltedor.common.ui.widgets.ViewModel"
    })]
    [Signature("Ljava/lang/Object;Lcom/daltedor/common/ui/widgets/ViewModel<Lcom/daltedor/sharepoint/sidebar/dialogs/ShareDialogBaseModel;>;")]
    public interface ShareDialogBaseViewModel : global::com.daltedor.common.ui.widgets.ViewModel
    {
        string getDialogTitle();

        bool isRequiredInitialization();

        bool allowsShare();

        bool isSharePublicOptionEnabled();

        string getSharingStatus();

        string getExternalSharingStatus();

        swt.graphics.Image getExternalSharingStatusImage();

        string getAnyChangesNote();

        string getShareWithLabel();

        bool isShareWithNoOneOptionVisible();

        string getNoOneOptionLabel();

        string getPeopleOrCommunityOptionLabel();

        bool isSharePublicOptionVisible();

        string getPublicOptionLabel();

        ShareDialogBaseViewModel.ShareWithScope[] getAvailableScopes();

        int[] getAvailablePermissions();

        string getSharePermissionDisplayName(int i);

        bool showAllowOthersToShareCheckbox();

        string getAllowOthersToShareMessage();

        bool showEveryoneCanContributeChekbox();

        bool showSharingNotesTextbox();

        string getSharingMessageLabel();

        bool isAuthor(string str);

        string getCannotShareWithOwnerMessage();

        // Takes the same ISharingAssignment objects the model holds, so entries rebuilt by the
        // model's updateSharedWith are new instances with the same Id.
        swt.graphics.Image getSharingAssignmentIcon(global::com.daltedor.social.ISharingAssignment isa);

        string getRemoveTooltip();

        string getDisplayNameSuffix(global::com.daltedor.social.ISharingAssignment isa);

        bool showEveryoneCanContributeChekboxWhenSharePublic();

        string getSharePublicNotes();

        string getEveryoneCanContribute();

        string getPrivateSharingNote();

        string getShareWithListEmptyMessage();

        bool isSharedPublic();

        string getShareWithPublicCommunityConfirmMessage();

        // ShareDialogBaseModel.setSharingNotes stores any string as given, so the model itself
        // enforces no length limit on notes.
        bool isShareNotesLenValid(string str);

        string getSharePublicConfirmMessage();

        string getShareButtonText();

        // Results are ISharingAssignment values that can go straight into the model's
        // addUserProfileToShare; a result whose Id is already in the model replaces that entry.
        global::com.daltedor.social.ISharingAssignment[] searchPeopleOrCommunity(string str, ShareDialogBaseViewModel.ShareWithScope sdbvmsws, bool b);

        string getSearchDirectoryOptionText();

        string getNoResultFoundMessage();

        int getMinSuggestionLength();

        global::com.daltedor.social.ISharingAssignment[] getRecentSharedWith();

        bool hasInternal();

        // Called before postInit; either may throw any Throwable, which the caller must handle.
        [Throws(new string[] {
            "java.lang.Throwable"
        })]
        void init(global::org.eclipse.core.runtime.IProgressMonitor ipm);

        [Throws(new string[] {
            "java.lang.Throwable"
        })]
        void postInit(global::org.eclipse.core.runtime.IProgressMonitor ipm);

        string getAccessDenyMessage();

        bool limitPermissions(int i);

        bool isCurrentUser(global::com.daltedor.social.ISharingAssignment isa);

        string getCannotShareWithYourselfMessage();

        string getCannotShareWithPublicCommunityMessage();

        bool isAvailablePermissionsEnabled();

        bool canInvitePeople();

        bool isInvitePeopleEnabled();

        bool getInvitePeople();

        // The model keeps no invite flag of its own; it only writes one, as a string under
        // PROP_INVITE_PEOPLE, into each entry when updateSharedWith runs.
        void setInvitePeople(bool b);

        bool isFileNotExists();

        global::com.daltedor.social.IListEntry getCachedListEntry(global::com.daltedor.sharepoint.view.ViewItem vi);

        // Nine constants in all, with ordinals 0 to 8: People, Groups, Communities and All, then
        // TENANT through EveryoneExceptExternalUsers.
        [Serializable]
        [Signature("Ljava/lang/Enum<Lcom/daltedor/sharepoint/sidebar/dialogs/ShareDialogBaseViewModel$ShareWithScope;>;")]
        [InnerClass(null, Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
        public sealed class ShareWithScope : global::java.lang.Enum
        {
            /// <summary>
            /// Order matters: the ordinals 0 to 3 follow the declaration order set in the static
            /// constructor.
            /// </summary>
            public static readonly ShareDialogBaseViewModel.ShareWithScope People;

            public static readonly ShareDialogBaseViewModel.ShareWithScope Groups;

            public static readonly ShareDialogBaseViewModel.ShareWithScope Communities;

            public static readonly ShareDialogBaseViewModel.ShareWithScope All;
            // Further scopes the share views name, after the declared ones.
            public static readonly ShareDialogBaseViewModel.ShareWithScope TENANT = new ShareDialogBaseViewModel.ShareWithScope("TENANT", 4);
            public static readonly ShareDialogBaseViewModel.ShareWithScope EXTERNAL = new ShareDialogBaseViewModel.ShareWithScope("EXTERNAL", 5);
            public static readonly ShareDialogBaseViewModel.ShareWithScope TEAM = new ShareDialogBaseViewModel.ShareWithScope("TEAM", 6);
            public static readonly ShareDialogBaseViewModel.ShareWithScope DIRECTORY_CENTER = new ShareDialogBaseViewModel.ShareWithScope("DIRECTORY_CENTER", 7);
            public static readonly ShareDialogBaseViewModel.ShareWithScope EveryoneExceptExternalUsers = new ShareDialogBaseViewModel.ShareWithScope("EveryoneExceptExternalUsers", 8);

            /// <summary>
            /// Backs values(); its nine entries are in ordinal order, so each index equals that
            /// constant's ordinal.
            /// </summary>
            private static readonly ShareDialogBaseViewModel.ShareWithScope[] ENUM_VALUES;

            /// <summary>
            /// Display text for scope choices: only the first three constants get localized strings
            /// from ShareDialogMessages. Every other constant, including the five added ones, shows
            /// its name through toString, so TENANT shows "TENANT".
            /// </summary>
            [LineNumberTable(new byte[] {
            159, 138, 162, 127, 3, 103, 103, 135
        })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string getText()
            {
                string str;
                // All has no localized text and falls back to its enum name.
                if (this == People)
                    str = ShareDialogMessages.ScopeCombo_Person;
                else if (this == Groups)
                    str = ShareDialogMessages.ScopeCombo_Group;
                else if (this == Communities)
                    str = ShareDialogMessages.ScopeCombo_Community;
                else
                    str = this.toString();
                return str;
            }

            /// <summary>
            /// Matching uses String equals, so it is exact and case-sensitive: "people" gives
            /// People, but "People" or "PEOPLE" gives null.
            /// </summary>
            [LineNumberTable(new byte[] {
            159, 129, 162, 110, 103, 110, 103, 110, 103,
            110, 135
        })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static ShareDialogBaseViewModel.ShareWithScope toScope(string s)
            {
                ShareDialogBaseViewModel.ShareWithScope   shareWithScope;
                // Inverse of getScope: the lowercase scope names map back to constants; anything
                // else, including null, gives null rather than throwing.
                if (global::java.lang.String.instancehelper_equals(s, (object) "people"))
                    shareWithScope = ShareDialogBaseViewModel.ShareWithScope.People;
                else if (global::java.lang.String.instancehelper_equals(s, (object) "communities"))
                    shareWithScope = ShareDialogBaseViewModel.ShareWithScope.Communities;
                else if (global::java.lang.String.instancehelper_equals(s, (object) "groups"))
                    shareWithScope = ShareDialogBaseViewModel.ShareWithScope.Groups;
                else if (global::java.lang.String.instancehelper_equals(s, (object) "all"))
                    shareWithScope = ShareDialogBaseViewModel.ShareWithScope.All;
                else
                    shareWithScope = null;
                return shareWithScope;
            }

            /// <summary>
            /// Private, so code outside this class cannot create further scopes; the name and
            /// ordinal go to java.lang.Enum.
            /// </summary>
            [LineNumberTable(13)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            private ShareWithScope(string str, int i)
                : base(str, i)
            {
            }

            [LineNumberTable(1)]
            public static ShareDialogBaseViewModel.ShareWithScope[] values()
            {
                // Returns a copy so callers cannot reorder or replace the shared constants array.
                return (ShareDialogBaseViewModel.ShareWithScope[]) ENUM_VALUES.Clone();
            }

            /// <summary>
            /// C# runs the field initializers of TENANT through EveryoneExceptExternalUsers before
            /// this body, so those five exist before People, even though their ordinals are higher.
            /// </summary>
            [LineNumberTable(new byte[] { 159, 139, 162, 31, 34 })]
            static ShareWithScope()
            {
                ShareDialogBaseViewModel.ShareWithScope.People = new ShareDialogBaseViewModel.ShareWithScope("People", 0);
                ShareDialogBaseViewModel.ShareWithScope.Groups = new ShareDialogBaseViewModel.ShareWithScope("Groups", 1);
                ShareDialogBaseViewModel.ShareWithScope.Communities = new ShareDialogBaseViewModel.ShareWithScope("Communities", 2);
                ShareDialogBaseViewModel.ShareWithScope.All = new ShareDialogBaseViewModel.ShareWithScope("All", 3);
                // Must be filled after the four constants are created, or it would hold nulls.
                ShareDialogBaseViewModel.ShareWithScope.ENUM_VALUES = new ShareDialogBaseViewModel.ShareWithScope[9]
                    {
                        ShareDialogBaseViewModel.ShareWithScope.People,
                        ShareDialogBaseViewModel.ShareWithScope.Groups,
                        ShareDialogBaseViewModel.ShareWithScope.Communities,
                        ShareDialogBaseViewModel.ShareWithScope.All,
                        TENANT, EXTERNAL, TEAM, DIRECTORY_CENTER, EveryoneExceptExternalUsers
                    };
            }

            /// <summary>
            /// Returns true for People, Groups and Communities only; All and the five later
            /// constants (TENANT, EXTERNAL, TEAM, DIRECTORY_CENTER, EveryoneExceptExternalUsers)
            /// all give false.
            /// </summary>
            [LineNumberTable(new byte[] {
            159, 135, 98, 223, 3, 131
        })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool supportsFastList()
            {
                bool flag;
                // All is the only scope without fast list support.
                if (this == People || this == Groups || this == Communities)
                    flag = true;
                else
                    flag = false;
                return flag;
            }

            /// <summary>
            /// Gives the lowercase plural key that toScope reads back, for example Groups gives
            /// "groups". TENANT gives "all", and toScope("all") returns All, so getScope followed
            /// by toScope returns the same constant only for People, Groups, Communities and All.
            /// </summary>
            [LineNumberTable(new byte[] {
            159, 132, 98, 159, 3, 135, 135, 135
        })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string getScope()
            {
                string str;
                // Any constant other than the three named ones maps to "all", matching what
                // toScope accepts.
                if (this == Communities)
                    str = "communities";
                else if (this == Groups)
                    str = "groups";
                else if (this == People)
                    str = "people";
                else
                    str = "all";
                return str;
            }

            /// <summary>
            /// Passes this class to java.lang.Enum.valueOf, so the name must match one of the nine
            /// constant names exactly, for example "TENANT" or "EveryoneExceptExternalUsers".
            /// </summary>
            [LineNumberTable(1)]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static ShareDialogBaseViewModel.ShareWithScope valueOf(string str)
            {
                // Unlike toScope, this expects the constant name such as "People" and throws for
                // unknown names.
                return (ShareDialogBaseViewModel.ShareWithScope) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ShareDialogBaseViewModel.ShareWithScope>.Value, str);
            }
        }
    }
}
