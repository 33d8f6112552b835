/*
 * Base class for the sidebar's JFace menu listeners. Each time a menu is about to show, the
 * listener checks whether menus are usable. If they are and the subclass's validate() passes,
 * setupActiveMenu fills the menu. Otherwise the menu gets a single disabled NoneApplicable entry,
 * so it never shows up empty. Subclasses reach the sidebar through sidebarPart.
 */
using System.Runtime.CompilerServices;

using com.daltedor.sharepoint.sidebar.extensions;

using IKVM.Attributes;

using org.eclipse.jface.action;

namespace com.daltedor.sharepoint.sidebar.actions
{
	public abstract class SidebarMenuListener : java.lang.Object, IMenuListener
	{
		/// <summary>
		/// Placeholder action that only carries its label; menuAboutToShow disables it before
		/// adding it.
		/// </summary>
		internal class NoneApplicableAction : Action
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal SidebarMenuListener listener;

			[LineNumberTable(new byte[] { 159, 142, 98, 232, 100 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal NoneApplicableAction(SidebarMenuListener sml, string a)
				: base(a)
			{
				listener = sml;
			}
		}

		internal SideBarViewPart sidebarPart;

		[Modifiers(Modifiers.Protected | Modifiers.Abstract)]
		protected internal abstract bool validate();

		[Modifiers(Modifiers.Protected | Modifiers.Abstract)]
		protected internal abstract void setupActiveMenu(IMenuManager imm);

		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isMenuEnabled()
		{
			// Three conditions must all hold: the UI is enabled, the part is active or a
			// standalone window is configured, and the documents tab is showing.
			return sidebarPart.isUIEnabled() && (sidebarPart.isActivePart() || ExtensionsHelper.getConfigurationProvider().hasStandaloneWindow()) && sidebarPart.inDocumentsTab();
		}

		[LineNumberTable(new byte[] { 159, 138, 98, 137, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SidebarMenuListener(SideBarViewPart sidebar)
		{
			sidebarPart = sidebar;
		}

		[LineNumberTable(new byte[] { 159, 135, 162, 113, 106, 194, 114, 104, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void menuAboutToShow(IMenuManager manager)
		{
			// validate() is called only once isMenuEnabled() is true, so subclasses may assume the
			// sidebar UI state checked above.
			if (isMenuEnabled() && validate())
			{
				setupActiveMenu(manager);
				return;
			}
			NoneApplicableAction noneApplicable = new NoneApplicableAction(this, SideBarMessages.NoneApplicable);
			// The entry is added disabled, so it is visible but cannot be run.
			noneApplicable.setEnabled(false);
			manager.add(noneApplicable);
		}

		/// <summary>
		/// Property view of sidebarPart, hidden from Java callers; its setter is private.
		/// </summary>
		[HideFromJava]
		protected internal SideBarViewPart _sidebar
		{
			get
			{
                return sidebarPart;
			}
            private set
            {
                sidebarPart = value;
            }
		}
	}
}
