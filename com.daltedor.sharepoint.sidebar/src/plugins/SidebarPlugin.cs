/*
 * Defines the contract for a sidebar plugin. A plugin receives an initialisation context, can
 * supply a table label provider, extra visible columns, an events handler and a view item handler,
 * and answers per-column questions about icons and attachments. The nested Adapter implements
 * every method with a neutral result: null, false or no action. A plugin can extend it and
 * override only the hooks it needs.
 */
using com.daltedor.sharepoint.view;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using System.Collections;
using java.util;
namespace com.daltedor.sharepoint.sidebar.plugins
{
	#region Imports
	using List = System.Collections.IList;
	using ArrayList = System.Collections.ArrayList;

	using com.daltedor.sharepoint.sidebar.controls;
	using com.daltedor.sharepoint.sidebar.model;
	using com.daltedor.sharepoint.view;

	using org.eclipse.jface.viewers;
	#endregion

	public interface SidebarPlugin
	{
		// Methods
		bool isIconColumn(TableVisibleColumn tvc);
		
		void onSidebarInit(SidebarPluginContext spc);
		
		ITableLabelProvider createLabelProvider(SidebarModel sm, bool b, DocumentsViewer dv);
		
		SidebarPluginEventsHandler getEventsHandler();
		
		ListColumn[] extendedVisibleColumns();
		
		bool isMappedToAttachment(TableVisibleColumn tvc);
		
		SidebarPluginViewItemHandler getViewItemHandler();
		
		// Nested Types
		public class Adapter : java.lang.Object, SidebarPlugin
		{
			// Methods
			[global::IKVM.Attributes.LineNumberTable(34)]
			public virtual ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
			{
				// Returns null rather than a provider, so code that goes through the Adapter must
				// treat null as "this plugin supplies no label provider".
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(35)]
			public virtual ListColumn[] extendedVisibleColumns()
			{
				// Returns null, not an empty array, so "no extra columns" has to be detected with
				// a null check before iterating.
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(36)]
			public virtual SidebarPluginEventsHandler getEventsHandler()
			{
				// Null means no events handler, so any drag-and-drop hooks from this plugin are
				// absent unless a subclass overrides this.
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(37)]
			public virtual SidebarPluginViewItemHandler getViewItemHandler()
			{
				// Null means no view item handler is offered.
				return null;
			}
			
			/// <summary>
			/// Does nothing and ignores the context, so subclasses needing setup must override it.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(38)]
			public virtual void onSidebarInit(SidebarPluginContext context)
			{
			}
			
			[global::IKVM.Attributes.LineNumberTable(39)]
			public virtual bool isIconColumn(TableVisibleColumn col)
			{
				// With this default, no column is treated as an icon column.
				return false;
			}
			
			[global::IKVM.Attributes.LineNumberTable(40)]
			public virtual bool isMappedToAttachment(TableVisibleColumn col)
			{
				// With this default, no column is mapped to an attachment.
				return false;
			}
			
			// Constructors
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(31)]
			public Adapter()
			{
			}
		}
	}
}
