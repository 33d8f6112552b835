/*
 * Answers drag-over questions for the sidebar: how many items are being dragged onto a view item,
 * which file extension one of them has, and whether the dragged data is a string beginning with
 * "Outlook:\". Both methods walk the available transfer types and convert the native data of each
 * type that supports the event's current data type with DNDUtils.nativeToJava. The converted data
 * is stored in event.data. getDraggedItemsCountAndExtension can also ask handleDropEvent to build
 * an upload list and count it. Exceptions caught inside the try blocks are logged, and the search
 * moves on to the next transfer type.
 */
namespace com.daltedor.sharepoint.sidebar.plugins
{
	public abstract class SidebarPluginEventsHandlerImpl : SidebarPluginEventsHandler.Adapter
	{
		/// <summary>
		/// Named after this class's full name and set once in the static constructor, so every
		/// instance and subclass logs through it.
		/// </summary>
		private static global::java.util.logging.Logger Log;

		/// <summary>Loads the class (its static state) before a subclass is used.</summary>
		protected internal static void ClassInit()
		{
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		static SidebarPluginEventsHandlerImpl()
		{
			// GetCallerID runs here, so callerId is already set before any instance exists.
			global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl>.Value.getName(), global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.GetCallerID());
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SidebarPluginEventsHandlerImpl()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::System.Int32 getDraggedItemsCountAndExtension(global::org.eclipse.swt.dnd.DropTargetEvent
		@event, global::com.daltedor.sharepoint.view.ViewItem target, global::com.daltedor.sharepoint.sidebar.SideBarViewPart
		targetView, global::System.String[] itemExtensionResult)
		{
			// The view's internal file transfer is combined with the plugin's own drop formats, so
			// internally dragged items can be counted too.
			global::org.eclipse.swt.dnd.Transfer[] suppTransfers = (global::org.eclipse.swt.dnd.Transfer[])global::com.daltedor.common.collections.JColl.addAll(this.getDropFormats(), new global::org.eclipse.swt.dnd.Transfer[] {targetView.getInternalFileTransfer()});
			foreach (global::org.eclipse.swt.dnd.Transfer suppTransfer in suppTransfers)
			{
				// Null entries are skipped. When a matching transfer's data converts to null, or
				// its handling throws, the loop tries the next transfer.
				if (suppTransfer != null && suppTransfer.isSupportedType(@event.currentDataType))
				{
					if (suppTransfer is global::com.daltedor.common.win32.FileDescriptorTransfer)
					{
						// A file descriptor transfer computes the count itself and fills
						// itemExtensionResult directly.
						return ((global::com.daltedor.common.win32.FileDescriptorTransfer)suppTransfer).getDraggedItemsCountAndExtension(@event.currentDataType, itemExtensionResult);
					}

					if (suppTransfer is global::com.daltedor.sharepoint.sidebar.@internal.InternalFileTransfer)
					{
						global::com.daltedor.common.InternalDnDData[] internalDnDData = (global::com.daltedor.common.InternalDnDData[])global::com.daltedor.common.dnd.DNDUtils.nativeToJava(suppTransfer, @event.currentDataType);
						if (global::com.daltedor.common.collections.JColl.hasElements(internalDnDData))
						{
							// Only the first item's name supplies the extension. For example,
							// three internal items named a.docx, b.txt and c.pdf give a count of 3
							// and the extension of a.docx.
							itemExtensionResult[0] = global::com.daltedor.common.JFileUtil.getFileExtension(internalDnDData[0].getItemName());
						}

						return internalDnDData == null ? 0 : internalDnDData.Length;
					}

					// Stored on the event so that handleDropEvent can read the converted data.
					@event.data = global::com.daltedor.common.dnd.DNDUtils.nativeToJava(suppTransfer, @event.currentDataType);
					if (@event.data != null)
					{
						{
							global::System.Int32 size = 0;
							try
							{
								// An ordinal prefix check; a matching string returns 2 without
								// building an upload list.
								if (@event.data is global::System.String && ((global::System.String)@event.data).StartsWith("Outlook:\\", global::System.StringComparison.Ordinal))
								{
									{
										return 2;
									}
								}

								global::java.util.List suppFiles = this.handleDropEvent(@event, target, targetView, true);
								size = suppFiles == null ? 0 : suppFiles.size();
								// The extension is written only for exactly one item when the
								// caller's array has elements. Two files return 2 and leave the
								// array unchanged.
								if (size == 1 && global::com.daltedor.common.collections.JColl.hasElements(itemExtensionResult))
								{
									itemExtensionResult[0] = global::com.daltedor.common.JFileUtil.getFileExtensionIfExists(((global::Obvaro.SDK.IUploadItemData)suppFiles.get(0)).DestinationName);
								}

								return size;
							}
							catch (global::System.Exception
							suppE)
							{
								global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.Log.log(global::java.util.logging.Level.SEVERE, "Exception caught while getting drop items count.", suppE);
							}
						}
					}
				}
			}

			// Reached when no transfer supports the type, or when every matching one yields null
			// or fails.
			return 0;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override global::System.String getDraggedOutlookFolderNameIfAny(global::org.eclipse.swt.dnd.DropTargetEvent
		@event, global::com.daltedor.sharepoint.view.ViewItem target, global::com.daltedor.sharepoint.sidebar.SideBarViewPart
		targetView)
		{
			// Only the plugin's drop formats are searched here, and file descriptor transfers are
			// skipped.
			foreach (global::org.eclipse.swt.dnd.Transfer suppTransfer in this.getDropFormats())
			{
				if (suppTransfer != null && suppTransfer.isSupportedType(@event.currentDataType) && !(suppTransfer is global::com.daltedor.common.win32.FileDescriptorTransfer))
				{
					@event.data = global::com.daltedor.common.dnd.DNDUtils.nativeToJava(suppTransfer, @event.currentDataType);
					if (@event.data != null)
					{
						try
						{
							{
								if (@event.data is global::System.String && ((global::System.String)@event.data).StartsWith("Outlook:\\", global::System.StringComparison.Ordinal))
								{
									{
										// The whole string, prefix included, is returned.
										return (global::System.String)@event.data;
									}
								}
							}
						}
						catch (global::System.Exception
						suppE)
						{
							global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.Log.log(global::java.util.logging.Level.SEVERE, "Exception caught in dragSourceIsFolder.", suppE);
						}
					}
				}
			}

			// Null means no matching string was found.
			return null;
		}

		/// <summary>
		/// The first call creates the shared instance, and later calls return that same object.
		/// </summary>
		internal static global::ikvm.@internal.CallerID GetCallerID()
		{
			if (global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.callerId == null)
			{
				global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.callerId = new global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.CallerIDImpl();
			}

			return global::com.daltedor.sharepoint.sidebar.plugins.SidebarPluginEventsHandlerImpl.callerId;
		}

		private sealed class CallerIDImpl : global::ikvm.@internal.CallerID
		{
			internal CallerIDImpl()
			{
			}
		}
	}
}
