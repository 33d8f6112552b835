/*
 * Decides, for each drag-enter, drag-over and operation-change event on the sidebar tree, whether
 * a drop is allowed and which operation and visual feedback to show. Subclasses supply
 * getTargetItem, and handleEvent turns a null target into DROP_NONE. Otherwise it picks copy or
 * move from the allowed operations, whether the drag carries the internal file transfer type, the
 * move-on-drag setting and an eVault check routed through the parent's message listener. On
 * Windows major versions below 6, highlighting is done by swapping a tree item's colours, which
 * highlightItem saves and unhighlightItem restores. dragEnter records the time and current
 * location before the first handleEvent, and dispose sets the disposed flag and releases the
 * parent.
 */
using java.util.logging;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{

	using JTextUtil = global::com.daltedor.common.JTextUtil;
	using JUIUtil = global::com.daltedor.common.JUIUtil;
	using BaseViewItem = global::com.daltedor.sharepoint.view.BaseViewItem;
	using CustomizedToolTip = global::com.daltedor.common.jface.CustomizedToolTip;
	using ExtensionsHelper = global::com.daltedor.sharepoint.sidebar.extensions.ExtensionsHelper;
	using DNDConfiguration = global::com.daltedor.configurations.DNDConfiguration;
	using BaseConfigurationElement = global::com.daltedor.configurations.BaseConfigurationElement;
	using InternalFileTransfer = global::com.daltedor.sharepoint.sidebar.@internal.InternalFileTransfer;
	using DropTarget = global::com.daltedor.common.dnd.DropTarget;
	using OS = global::org.eclipse.swt.@internal.win32.OS;
	using Point = global::org.eclipse.swt.graphics.Point;

	/// <summary>
	/// drop listener for Drag and drop functionality
	/// 
	/// </summary>
	public abstract class BaseDropListener : DropTargetAdapter, global::com.daltedor.common.Disposable
	{
		protected internal const int ITEM_TOOLTIP_NAME_LEN = 55;
		protected internal const int ITEM_TOOLTIP_DELAY = 1000;

		/// <summary>
		/// Sidebar location captured at dragEnter; handleEvent compares the target to it by
		/// reference, and it is passed to the events handler for Outlook folder detection.
		/// </summary>
		protected internal ViewItem _currentLocation;

		protected internal SideBarViewPart m_parent;

		protected internal bool _isDisposed;

		protected internal CustomizedToolTip _tooltip;

		protected internal string _action;

		/// <summary>
		/// Item whose colours highlightItem has swapped; _bgColor and _fgColor keep its original
		/// colours until unhighlightItem puts them back.
		/// </summary>
		protected internal TreeItem _highlightedItem;

		protected internal Color _bgColor;
		protected internal Color _fgColor;

		/// <summary>
		/// Event time of the most recent dragEnter.
		/// </summary>
		protected internal int _enterDragTime = 0;

		private static Logger Log;

		static BaseDropListener()
		{
			Log = Logger.getLogger(typeof(BaseDropListener).FullName);
		}

		/// <param name="parent"> the parent view part </param>
		/// <param name="model"> the model the component is associated with </param>
		internal BaseDropListener(SideBarViewPart parent, SidebarModel model) : base()
		{
			m_parent = parent;
		}

		/// <summary>
		/// Maps the event to the sidebar item under the pointer; a null result makes handleEvent
		/// refuse the drop.
		/// </summary>
		protected internal abstract BaseViewItem getTargetItem(DropTargetEvent dte);

		protected internal virtual bool isTeamChannelTarget(BaseViewItem item)
		{
			return item is Office365TeamChannelViewItem;
		}

		/// <summary>
		/// Returns the event's item only if the pointer, converted from display to tree
		/// coordinates, lies inside one of its column bounds; with zero columns the loop never runs
		/// and null is returned.
		/// </summary>
		protected internal virtual TreeItem getTargetTreeItem(DropTargetEvent @event)
		{
			if (@event.item is TreeItem)
			{
				TreeItem item = (TreeItem)@event.item;
				for (int i = 0, size = item.getParent().getColumnCount(); i < size; i++)
				{
					Point p = item.getParent().toControl(@event.x, @event.y);

					if (item.getBounds(i).contains(p))
					{
						return item;
					}
				}
			}
			return null;
		}

		/// <param name="event"> </param>
		/// <returns> true in case of internal dnd file transfer for SP folders inside the tree, false otherwise </returns>
		protected internal virtual bool isInternal(DropTargetEvent @event)
		{
			// True only when the target's transfer list holds an InternalFileTransfer and one of
			// the data types offered by the drag matches that transfer's first supported type.
			TransferData[] transfers = @event.dataTypes;

			Widget @object = @event.widget;

			if (!(@object is DropTarget))
			{
				return false;
			}

			DropTarget target = (DropTarget)@object;

			Transfer[] transfer = target.getTransfer();
			if (transfer == null)
			{
				return false;
			}

			for (int index = 0; index < transfer.Length; index++)
			{
				Transfer t = transfer[index];

				if (!(t is InternalFileTransfer))
				{
					continue;
				}
				InternalFileTransfer internalFileTransfer = (InternalFileTransfer)t;
				for (int i = 0; i < transfers.Length; i++)
				{
					if (transfers[i].type == internalFileTransfer.getSupportedTypes()[0].type)
					{
						return true;
					}
				}
			}
			return false;
		}

		protected internal virtual bool dragSourceContainsEvaultItems(DropTargetEvent @event)
		{
			// The eVault query is skipped when eVault support is off or when an Outlook folder is
			// being dragged; otherwise Outlook's reply is read as a boolean.
			if (!ExtensionsHelper.getConfigurationProvider().getEmailConfiguration().SupportEvault)
			{
				return false;
			}
			if (JTextUtil.notEmpty(getDraggedOutlookFolderNameIfAny(@event)))
			{
				return false;
			}

			return JTextUtil.isTrue(m_parent.getMessageListener().sendToOutlook("DragSourceContainsEvaultItems", new object[0]));
		}

		protected internal virtual string getDraggedOutlookFolderNameIfAny(DropTargetEvent @event)
		{
			try
			{
				// Exceptions from the plugin chain are logged and turned into null so drag
				// handling can continue.
				return ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().getDraggedOutlookFolderNameIfAny(@event, _currentLocation, m_parent);
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "DragSourceIsOutlookFolder caused an exception.", e);
				return null;
			}
		}

		protected internal virtual BaseViewItem handleEvent(DropTargetEvent @event)
		{
			BaseViewItem target = getTargetItem(@event);
			bool dndIsAllowed = target != null;
			if (dndIsAllowed)
			{
				// Move is chosen only when the source allows move, the drag is not an internal
				// tree transfer and MoveEmailOnDrag is true. Example: operations COPY|MOVE from an
				// external source with the setting on gives DROP_MOVE; the same drag from inside
				// the tree gives DROP_COPY.
				int notAllowedOrMove = ((@event.operations & DND.DROP_MOVE) != 0 && (!isInternal(@event) && ((BaseConfigurationElement) DNDConfiguration.MoveEmailOnDrag).isTrue())) ? DND.DROP_MOVE : DND.DROP_COPY;

				// eVault items are always forced to copy; otherwise only DROP_DEFAULT is replaced,
				// so an operation already set in detail is kept.
				if (dragSourceContainsEvaultItems(@event))
				{
					@event.detail = DND.DROP_COPY;
				}
				else if (@event.detail == DND.DROP_DEFAULT)
				{
					@event.detail = notAllowedOrMove;
				}

				// Below major version 6 only scroll feedback is given; selection is shown by
				// highlightItem instead.
				if (OS.WIN32_MAJOR < 6)
				{
					@event.feedback = DND.FEEDBACK_SCROLL;
				}
				else
				{
					// When hovering over the current location, select feedback is left out.
					if ((object)target == (object)_currentLocation)
					{
						@event.feedback = DND.FEEDBACK_SCROLL | DND.FEEDBACK_EXPAND;
					}
					else
					{
						@event.feedback = DND.FEEDBACK_SELECT | DND.FEEDBACK_SCROLL | DND.FEEDBACK_EXPAND;
					}
				}
			}
			else
			{
				// Even with no valid target, scroll and expand stay on so the pointer can reach a
				// valid item in a collapsed or hidden branch.
				@event.detail = DND.DROP_NONE;
				@event.feedback = DND.FEEDBACK_SCROLL | DND.FEEDBACK_EXPAND;
			}

			if (Log.isLoggable(Level.FINE))
			{
				Log.fine("BaseDropListener.handleEvent: target is " + (target != null ? target.getFullUrl() : "null") + ", dnd is allowed: " + (dndIsAllowed ? "true" : "false") + ", event: " + @event.operations + "," + @event.detail + "," + @event.feedback);
			}

			return target;
		}

		protected internal virtual void highlightItem(TreeItem item)
		{
			// The item must be non-null here; call unhighlightItem before highlighting another
			// item, because the saved colours are overwritten.
			if (OS.WIN32_MAJOR < 6)
			{
				_highlightedItem = item;
				_bgColor = _highlightedItem.getBackground();
				_fgColor = _highlightedItem.getForeground();
				_highlightedItem.setBackground(JUIUtil.getOSColor(OS.COLOR_HIGHLIGHT));
				_highlightedItem.setForeground(JUIUtil.getOSColor(OS.COLOR_HIGHLIGHTTEXT));
			}
		}

		protected internal virtual void unhighlightItem()
		{
			if (OS.WIN32_MAJOR < 6)
			{
				if (_highlightedItem != null)
				{
					_highlightedItem.setBackground(_bgColor);
					_highlightedItem.setForeground(_fgColor);
					_highlightedItem = null;
					_fgColor = _bgColor = null;
				}
			}
		}

		/// <summary>
		/// Obtains a list of names per each item in the <seealso cref="DropTargetEvent"/> it supports. The supported items include any and all Outlook folders and all
		/// items in them, Evault folder and all items in it, and any Sharepoint documents.
		/// </summary>
		/// <param name="event"> </param>
		/// <returns> A list of folder names, where each name appears (supported items.count+x) times. x=1 or 2. 1 for Outlook/SP folders, 2 for Evault folders. </returns>
		protected internal virtual global::java.util.List getDnDFolderNames(DropTargetEvent @event)
		{
			try
			{
				// Callers must handle a null result as well as the list, since any exception is
				// logged and mapped to null.
				return ExtensionsHelper.getSidebarPluginsChain().getEventsHandler().getDraggedFolderNamesIfAny(@event);
			}
			catch (System.Exception e)
			{
				Log.log(Level.SEVERE, "Calculating number of dragged items caused an exception.", e);
				return null;
			}
		}

		public override void dragEnter(DropTargetEvent @event)
		{
			// Time and location are recorded before the first handleEvent so the reference
			// comparison there uses this drag's location.
			_enterDragTime = @event.time;
			_currentLocation = m_parent.getCurrentLocation();
			handleEvent(@event);
		}

		public override void dragOperationChanged(DropTargetEvent @event)
		{
			handleEvent(@event);
		}

		public override void dragOver(DropTargetEvent @event)
		{
			handleEvent(@event);
		}

		public override void dragLeave(DropTargetEvent @event)
		{

			// The tooltip is hidden and dropped so a later dragEnter starts without one.
			if (_tooltip != null)
			{
				_tooltip.hide();
				_tooltip = null;
			}
			base.dragLeave(@event);
		}

		public virtual bool isDisposed()
		{
			return _isDisposed;
		}

		public virtual void dispose()
		{
			_isDisposed = true;
			m_parent = null;
		}
	}

}
