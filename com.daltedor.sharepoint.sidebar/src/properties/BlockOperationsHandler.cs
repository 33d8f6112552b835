/*
 * Blocks sidebar operations whose type bits overlap its handled set, which is the base class's set
 * plus bit 256. It is built from the sidebar and a list of view items. When a blocked operation
 * starts and has bit 2 set, it first restores the explorer's UI selection to the stored items,
 * then refuses the operation. onOperationEnd gives the same answer, false for handled types and
 * true otherwise. The logger and caller id are set up once in the static constructor.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.taxonomy;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties
{
	[Implements(new string[]
	{
		"com.daltedor.sharepoint.sidebar.taxonomy.IOperationHandler"
	})]
	public class BlockOperationsHandler : TaxonomyDialogUtil.BaseTaxonomyHandler, IOperationHandler
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::java.util.logging.Logger Log;
		[Signature("Ljava/util/List<Lcom/daltedor/sharepoint/view/ViewItem;>;")]
		private List _currentViewItems;
		private SideBarViewPart _sidebar;
		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		internal static bool assertionsDisabled;
		[SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(29)]
		protected internal override int getHandledOperationTypes()
		{
			return base.getHandledOperationTypes() | 256;
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			130,
			182
		})]
		static BlockOperationsHandler()
		{
			// assertionsDisabled is true when assertions are off for this class; getTaxonomyItems
			// depends on it.
			BlockOperationsHandler.assertionsDisabled = !ClassLiteral<BlockOperationsHandler>.Value.desiredAssertionStatus();
			// getCallerId lazily creates the caller id that is passed to the logger lookup.
			BlockOperationsHandler.Log = global::java.util.logging.Logger.getLogger(ClassLiteral<BlockOperationsHandler>.Value.getName(), BlockOperationsHandler.getCallerId());
		}

		[Signature("(Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Ljava/util/List<Lcom/daltedor/sharepoint/view/ViewItem;>;)V")]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			130,
			111,
			104,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public BlockOperationsHandler(SideBarViewPart sidebar, List selectedViewItems)
			: base(sidebar.getUIOperationCtx())
		{
			_sidebar = sidebar;
			// The list is kept as given, and onOperationStart reads it later to restore the
			// selection.
			_currentViewItems = selectedViewItems;
		}

		[LineNumberTable(new byte[]
		{
			159,
			134,
			98,
			99,
			139,
			148,
			159,
			8,
			131,
			127,
			1
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationStart(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			bool result = true;
			// Example: if the base returns 2, the handled set is 258, so operation 2 is blocked
			// (result false), while operation 1 passes through as true.
			if ((operation & getHandledOperationTypes()) != 0)
			{
				// The selection is restored only when bit 2 is set and the list is non-empty; an
				// empty list leaves the UI selection untouched.
				if ((operation & 2) != 0 && _currentViewItems.size() > 0)
				{
					_sidebar.getSharepointExplorer().selectOnlyUI((ViewItem[])_currentViewItems.toArray(new ViewItem[0]));
				}
				result = false;
			}
			BlockOperationsHandler.Log.fine(new java.lang.StringBuilder("*** BlockOperationsHandler.onOperationStart - ret=").append(result).toString());
			return result;
		}

		[LineNumberTable(48), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool onOperationEnd(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			// Mirrors onOperationStart: false for handled types, true for every other type.
			return (operation & getHandledOperationTypes()) == 0;
		}

		[LineNumberTable(54)]
		public virtual int getPriority()
		{
			return -1;
		}

		[LineNumberTable(59)]
		public virtual string getKey()
		{
			return "BlockOperationsHandler";
		}

		[LineNumberTable(new byte[]
		{
			159,
			126,
			66,
			115
		}), MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override global::com.daltedor.sharepoint.view.ViewItem[] getTaxonomyItems()
		{
			// When assertions are enabled this throws AssertionError; otherwise it returns null,
			// so callers must accept null.
			if (!BlockOperationsHandler.assertionsDisabled)
			{
				throw new java.lang.AssertionError();
			}
			return null;
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Creates the caller id on the first call and returns that same instance afterward.
			if (BlockOperationsHandler.callerId == null)
			{
				BlockOperationsHandler.callerId = new CallerIdImpl();
			}
			return BlockOperationsHandler.callerId;
		}

		private sealed class CallerIdImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
