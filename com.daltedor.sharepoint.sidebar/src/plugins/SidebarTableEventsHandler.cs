/*
 * Declares the callbacks a sidebar table handler receives: initialization with the sidebar model,
 * a flag and the documents viewer, notifications before and after the table is rendered, and a
 * tooltip lookup for a tree item at a point.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;
using com.daltedor.common;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;

namespace com.daltedor.sharepoint.@sidebar.plugins
{
	/// <summary>
	/// The Or call pattern is what ListenerContainer is told to use when it combines several of
	/// these handlers.
	/// </summary>
	[ListenerContainer.CallPattern(ListenerContainer.eListenerPattern.__Enum.Or)]
	public interface SidebarTableEventsHandler
	{
		void onAfterTableRendered();

		void onBeforeTableRendered();

		string getTooltipText(TreeItem ti, Point p);

		void onInit(SidebarModel sm, bool b, DocumentsViewer dv);

		/// <summary>
		/// Gives empty render callbacks and a null tooltip, so a subclass only has to implement
		/// onInit.
		/// </summary>
		public abstract class Adapter : Object, SidebarTableEventsHandler
		{
			[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
			public abstract void onInit(SidebarModel sm, bool b, DocumentsViewer dv);

			[LineNumberTable(21)]
			public virtual void onAfterTableRendered()
			{
			}

			[LineNumberTable(22)]
			public virtual void onBeforeTableRendered()
			{
			}

			[LineNumberTable(23)]
			public virtual string getTooltipText(TreeItem item, Point pt)
			{
				// With null, this handler supplies no tooltip text for any item or point.
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(19)]
			public Adapter()
			{
			}
		}
	}
}
