/*
 * Supplies Eclipse help for a sidebar by looking up one fixed context ID through HelpSystem,
 * ignoring the target, and returning a fixed message as the search expression.
 */
using IKVM.Attributes;
using java.lang;
using org.eclipse.help;

namespace com.daltedor.sharepoint.sidebar
{
	public class ContextProvider : Object, IContextProvider
	{
		[LineNumberTable(new byte[] { 159, 140, 130, 105, 104 })]
		public ContextProvider(string id)
		{
			fContextId = id;
		}

		[LineNumberTable(new byte[] { 159, 139, 162, 109 })]
		public virtual IContext getContext(object target)
		{
			return HelpSystem.getContext(fContextId);
		}

		[LineNumberTable(20)]
		public virtual int getContextChangeMask()
		{
			// The value 1 is IContextProvider.SELECTION, so help updates when the selection
			// changes.
			return 1;
		}

		[LineNumberTable(24)]
		public virtual string getSearchExpression(object target)
		{
			return SideBarMessages.ContextProvider_SearchExpression;
		}

		private string fContextId;
	}
}
