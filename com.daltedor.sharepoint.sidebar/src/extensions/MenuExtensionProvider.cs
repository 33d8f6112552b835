/*
 * Base class for menu contributions: four menu getters return null and isExtensible returns false
 * unless a subclass overrides them, while every concrete subclass must supply the contributed
 * actions and the content-type and favorites menus.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using org.eclipse.jface.action;
using IKVM.Attributes;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public abstract class MenuExtensionProvider : global::java.lang.Object
	{
		[LineNumberTable(6)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MenuExtensionProvider()
		{
		}

		[LineNumberTable(10)]
		public virtual IMenuManager getSortByMenu()
		{
			return null;
		}
		
		[LineNumberTable(11)]
		public virtual IMenuManager getMainMenu()
		{
			return null;
		}
		
		[LineNumberTable(12)]
		public virtual IMenuManager getSitesMenu()
		{
			return null;
		}
		
		[LineNumberTable(13)]
		public virtual IMenuManager getViewsMenu()
		{
			return null;
		}

		/// <summary>
		/// Defaults to false; only an override turns this on.
		/// </summary>
		[LineNumberTable(15)]
		public virtual bool isExtensible()
		{
			return false;
		}

		public abstract IAction[] getContributedActions();

		public abstract IMenuManager getContentTypesMenu();

		public abstract IMenuManager getFavoritesMenu();
	}
}
