/*
 * Defines how a sidebar plugin takes part in drag and drop. It declares the SWT transfer formats
 * the plugin accepts, and it inspects a drop event for dragged Outlook items, folder names, item
 * count and extension. It turns a drop onto a target view item into a list of upload item data and
 * is told when a workbench part closes. According to their attributes, two of the methods may
 * throw UnsupportedDropSourceException. The nested Adapter returns null, zero or false, or does
 * nothing, so an implementer overrides only the parts it supports.
 */
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using com.daltedor.sharepoint.view;
using System;
namespace com.daltedor.sharepoint.sidebar.plugins
{
	#region Imports
	using Obvaro.SDK;

	using com.daltedor.sharepoint.sidebar;
	using com.daltedor.sharepoint.view;

	using java.util;

	using org.eclipse.swt.dnd;
	using org.eclipse.ui;
	#endregion

	public interface SidebarPluginEventsHandler
	{
		// Methods
		string getDraggedOutlookFolderNameIfAny(DropTargetEvent dte, ViewItem vi, SideBarViewPart sbvp);
		
		/// <summary>
		/// The return type is an untyped list; the signature attribute says its elements are
		/// strings, and the throws attribute declares UnsupportedDropSourceException for
		/// unsupported drag sources.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UnsupportedDropSourceException" })]
		[global::IKVM.Attributes.Signature("(Lorg/eclipse/swt/dnd/DropTargetEvent;)Ljava/util/List<Ljava/lang/String;>;")]
		List getDraggedFolderNamesIfAny(DropTargetEvent dte);
		
		/// <summary>
		/// Per the signature attribute, the result is a list of upload item data, and the call may
		/// throw UnsupportedDropSourceException.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UnsupportedDropSourceException" })]
		[global::IKVM.Attributes.Signature("(Lorg/eclipse/swt/dnd/DropTargetEvent;Lcom/daltedor/sharepoint/view/ViewItem;Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Z)Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
		List handleDropEvent(DropTargetEvent dte, ViewItem vi, SideBarViewPart sbvp, bool b);
		
		/// <summary>
		/// Takes the event, the target view item, the sidebar and a string array, and returns an
		/// int count.
		/// </summary>
		int getDraggedItemsCountAndExtension(DropTargetEvent dte, ViewItem vi, SideBarViewPart sbvp, string[] strarr);
		
		bool isOutlookItem(DropTargetEvent dte);
		
		/// <summary>
		/// Transfer types are how SWT declares which data formats a drop target accepts.
		/// </summary>
		Transfer[] getDropFormats();
		
		/// <summary>
		/// Receives the workbench part that was closed.
		/// </summary>
		void partClosed(IWorkbenchPart iwp);
		
		// Nested Types
		public class Adapter : java.lang.Object, SidebarPluginEventsHandler
		{
			// Methods
			[global::IKVM.Attributes.Throws(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UnsupportedDropSourceException" })]
			[global::IKVM.Attributes.Signature("(Lorg/eclipse/swt/dnd/DropTargetEvent;)Ljava/util/List<Ljava/lang/String;>;")]
			[global::IKVM.Attributes.LineNumberTable(30)]
			public virtual List getDraggedFolderNamesIfAny(DropTargetEvent dropEvent)
			{
				// Null here means no folder names; callers that go through the Adapter see null,
				// not an empty list.
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(32)]
			public virtual int getDraggedItemsCountAndExtension(DropTargetEvent dropEvent, ViewItem target, SideBarViewPart sidebar, string[] itemExtensionResult)
			{
				// Reports zero items and leaves the string array parameter untouched.
				return 0;
			}
			
			[global::IKVM.Attributes.LineNumberTable(34)]
			public virtual Transfer[] getDropFormats()
			{
				// Null means this handler contributes no drop formats.
				return null;
			}
			
			[global::IKVM.Attributes.Throws(new string[] { "com.daltedor.sharepoint.sidebar.plugins.UnsupportedDropSourceException" })]
			[global::IKVM.Attributes.Signature("(Lorg/eclipse/swt/dnd/DropTargetEvent;Lcom/daltedor/sharepoint/view/ViewItem;Lcom/daltedor/sharepoint/sidebar/SideBarViewPart;Z)Ljava/util/List<LObvaro/SDK/IUploadItemData;>;")]
			[global::IKVM.Attributes.LineNumberTable(36)]
			public virtual List handleDropEvent(DropTargetEvent dropEvent, ViewItem target, SideBarViewPart sidebar, bool emulate)
			{
				// Returns null whatever the flag, and it never throws the declared exception.
				return null;
			}
			
			/// <summary>
			/// A no-op, so closing a part triggers nothing here.
			/// </summary>
			[global::IKVM.Attributes.LineNumberTable(37)]
			public virtual void partClosed(IWorkbenchPart part)
			{
			}
			
			[global::IKVM.Attributes.LineNumberTable(38)]
			public virtual string getDraggedOutlookFolderNameIfAny(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView)
			{
				// Null means no Outlook folder name was found.
				return null;
			}
			
			[global::IKVM.Attributes.LineNumberTable(39)]
			public virtual bool isOutlookItem(DropTargetEvent @event)
			{
				// False by default, so no dragged item is treated as an Outlook item.
				return false;
			}
			
			// Constructors
			[MethodImpl(MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(27)]
			public Adapter()
			{
			}
		}
	}
}
