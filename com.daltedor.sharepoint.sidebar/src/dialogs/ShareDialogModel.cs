/*
 * A sharing-dialog model that starts in the people-or-community scope instead of the base default
 * of no one.
 */
namespace com.daltedor.sharepoint.sidebar.dialogs
{
	using System.Runtime.CompilerServices;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using java = global::java;
	using com = global::com;
	using org = global::org;
	using obvaro = global::com.daltedor.obvaro.bridge;
	using swt = global::org.eclipse.swt;
	using sharepoint = global::com.daltedor.sharepoint;
	

    public class ShareDialogModel : ShareDialogBaseModel
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 141, 162, 137, 106
        })]
        public ShareDialogModel()
		{
			// 2 is SHARING_OPTION_PEOPLE_OR_COMMUNITY, and it replaces the 1 set by the base
			// constructor.
			this.setShareOption(2);
		}
	}
}
