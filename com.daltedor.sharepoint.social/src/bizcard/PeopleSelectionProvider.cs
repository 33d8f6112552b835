/*
 * Screens workbench selection changes before the inherited people-selection handling runs. A
 * change passes on to the base class only when its part is a sidebar plugin context that names
 * this very instance as its people selection provider. Any other part gets true back and never
 * reaches the base handling.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using IKVM.Runtime;

using com.daltedor.sharepoint.sidebar.plugins;
using com.daltedor.sharepoint.sidebar.messaging;
using org.eclipse.jface.viewers;
using org.eclipse.ui;

namespace com.daltedor.sharepoint.social.bizcard
{
	public class PeopleSelectionProvider : DefaultPeopleSelectionProvider
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ClassInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public PeopleSelectionProvider()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 139, 162, 119, 131
		})]
		protected internal override bool handleSelection(IWorkbenchPart part, ISelection selection, int currentCallId)
		{
			// The check compares references, so an equal but different provider instance still
			// fails it.
			if (!(part is SidebarPluginContext) || (object)this != (object)((SidebarPluginContext)part).getPeopleSelectionProvider())
			{
				return true;
			}
			return base.handleSelection(part, selection, currentCallId);
		}

		[HideFromJava]
		static PeopleSelectionProvider() => DefaultPeopleSelectionProvider.ClassInit();

		internal PeopleSelectionEvent _lastEvent;
	}
}
