/*
 * Combines a built-in sidebar plugin and any supplied plugins into one SidebarPlugin, so callers
 * deal with a single object. The constructor places a BuiltInSidebarPlugin first in a shared list,
 * followed by the supplied plugins. Most queries walk that list in reverse, so the last supplied
 * plugin is asked first and the built-in one last. Initialisation and part-closed notifications go
 * forward to every plugin. Nested handlers for events, view items and labels keep a reference back
 * to the chain and read the same list. Each method either stops at the first plugin that gives an
 * answer or merges the answers from all of them.
 */
using System;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.jface;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.sidebar.plugins.builtin;
using com.daltedor.sharepoint.view;
using com.daltedor.social;
using Obvaro.SDK;
using java.util.logging;
using org.eclipse.core.runtime;
using org.eclipse.jface.viewers;
using org.eclipse.swt.dnd;
using org.eclipse.swt.graphics;
using org.eclipse.ui;
using org.eclipse.ui.progress;

namespace com.daltedor.sharepoint.sidebar.plugins
{
	/// <summary>
	/// Implements SidebarPlugin itself, so a chain can be used wherever a single plugin is
	/// expected.
	/// </summary>
	public class SidebarPluginsChain : java.lang.Object, SidebarPlugin
	{
		/// <summary>
		/// Shared with the nested label provider, which logs and swallows exceptions from plugin
		/// providers at SEVERE level.
		/// </summary>
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(ikvm.@internal.ClassLiteral<SidebarPluginsChain>.Value.getName());
		
		public virtual SidebarPluginEventsHandler getEventsHandler()
		{
			return _chainedEventHandler;
		}
		
		
		/// <summary>
		/// Each call builds a new provider, which in turn asks every plugin for its own provider.
		/// The caller owns the result, and disposing it disposes those child providers.
		/// </summary>
		public virtual ITableLabelProvider createLabelProvider(SidebarModel model, bool hrrView, DocumentsViewer viewer)
		{
			return new SidebarPluginsChain.ChainedPluginLabelProvider(this, model, hrrView, viewer);
		}
		
		
		/// <summary>
		/// True as soon as any plugin maps the column to an attachment. False only when no plugin,
		/// the built-in one included, claims it.
		/// </summary>
		public virtual bool isMappedToAttachment(TableVisibleColumn col)
		{
			java.util.Iterator iterator = JColl.reverse(this._plugins).iterator();
			while (iterator.hasNext())
			{
				SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
				if (sidebarPlugin.isMappedToAttachment(col))
				{
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Unlike the queries, initialisation runs in list order. The built-in plugin is therefore
		/// initialised before the supplied ones, and each receives the same context.
		/// </summary>
		public virtual void onSidebarInit(SidebarPluginContext ctx)
		{
			java.util.Iterator iterator = this._plugins.iterator();
			while (iterator.hasNext())
			{
				SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
				sidebarPlugin.onSidebarInit(ctx);
			}
		}
		
		/// <summary>
		/// The built-in plugin is always at index 0, so a chain built from an empty array still
		/// holds one plugin. Example: plugins {A, B} give the list [built-in, A, B], and reversed
		/// lookups ask B, then A, then the built-in one.
		/// </summary>
		public SidebarPluginsChain(SidebarPlugin[] plugins)
		{
			SidebarPluginsChain spc = this;
			java.util.List pluginsList = new java.util.ArrayList();
			// The null second argument only selects the internal constructor and is otherwise
			// ignored.
			SidebarPluginsChain.ChainedPluginEventHandler chainedEventHandler = new SidebarPluginsChain.ChainedPluginEventHandler(spc, null);
			SidebarPluginsChain.ChainedPluginViewItemHandler chainedViewItemHandler = new SidebarPluginsChain.ChainedPluginViewItemHandler(spc, null);
			pluginsList.add(new BuiltInSidebarPlugin());
			JColl.addAll(pluginsList, plugins);
			_plugins = pluginsList;
			_chainedEventHandler = chainedEventHandler;
			_chainedViewItemHandler = chainedViewItemHandler;
		}
		
		
		public virtual SidebarPluginViewItemHandler getViewItemHandler()
		{
			return _chainedViewItemHandler;
		}
		
		/// <summary>
		/// Columns are concatenated in reverse plugin order. For [built-in, A, B] the result holds
		/// B's columns, then A's, then the built-in plugin's.
		/// </summary>
		public virtual ListColumn[] extendedVisibleColumns()
		{
			java.util.List @out = new java.util.ArrayList();
			java.util.Iterator iterator = JColl.reverse(this._plugins).iterator();
			while (iterator.hasNext())
			{
				SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
				JColl.addAll(@out, sidebarPlugin.extendedVisibleColumns());
			}
			return (ListColumn[])@out.toArray(new ListColumn[@out.size()]);
		}
		
		/// <summary>
		/// True if any plugin, checked last-first, treats the column as an icon column.
		/// </summary>
		public virtual bool isIconColumn(TableVisibleColumn col)
		{
			java.util.Iterator iterator = JColl.reverse(this._plugins).iterator();
			while (iterator.hasNext())
			{
				SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
				if (sidebarPlugin.isIconColumn(col))
				{
					return true;
				}
			}
			return false;
		}
  
		/// <summary>
		/// Private, but reached by the nested handlers through their back reference. They receive
		/// this same list object, not a copy.
		/// </summary>
		private java.util.List getPlugins()
		{
			return this._plugins;
		}
		
		
		/// <summary>
		/// Built once in the constructor with the built-in plugin first; nothing in this class adds
		/// or removes entries afterwards.
		/// </summary>
		private java.util.List _plugins;
		
		
		private SidebarPluginsChain.ChainedPluginEventHandler _chainedEventHandler;
		
		
		private SidebarPluginsChain.ChainedPluginViewItemHandler _chainedViewItemHandler;
		
		
		/// <summary>
		/// Event handler for the whole chain. Every method skips plugins whose getEventsHandler
		/// returns null.
		/// </summary>
		internal class ChainedPluginEventHandler : java.lang.Object, SidebarPluginEventsHandler
		{
			/// <summary>
			/// The first handler, in reverse plugin order, that returns a non-null list decides the
			/// drop, even if that list is empty; later handlers are not called. Null means no
			/// plugin handled the drop.
			/// </summary>
			public virtual java.util.List handleDropEvent(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView, bool emulate)
			{
				bool @bool = emulate;
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						java.util.List list = dropHandler.handleDropEvent(@event, target, targetView, @bool);
						if (list != null)
						{
							return list;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Unlike handleDropEvent, a result only stops the search if JColl.hasElements accepts
			/// it. A handler that reports no folder names therefore lets the next one try.
			/// </summary>
			public virtual java.util.List getDraggedFolderNamesIfAny(DropTargetEvent @event)
			{
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						java.util.List list = dropHandler.getDraggedFolderNamesIfAny(@event);
						if (JColl.hasElements(list))
						{
							return list;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// True if any handler recognises the dragged data as an Outlook item.
			/// </summary>
			public virtual bool isOutlookItem(DropTargetEvent @event)
			{
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null && dropHandler.isOutlookItem(@event))
					{
						return true;
					}
				}
				return false;
			}
			
			/// <summary>
			/// The same itemExtensionResult array is passed to each handler in turn; it is how a
			/// handler reports the extension alongside the count. The first non-zero count is
			/// returned, and zero means no handler counted anything.
			/// </summary>
			public virtual int getDraggedItemsCountAndExtension(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView, string[] itemExtensionResult)
			{
				int count = 0;
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						count = dropHandler.getDraggedItemsCountAndExtension(@event, target, targetView, itemExtensionResult);
						if (count != 0)
						{
							return count;
						}
					}
				}
				return 0;
			}
			
			/// <summary>
			/// Returns the first name JTextUtil.notEmpty accepts. Otherwise it returns whatever the
			/// last handler asked returned, or null when no plugin has a handler.
			/// </summary>
			public virtual string getDraggedOutlookFolderNameIfAny(DropTargetEvent @event, ViewItem target, SideBarViewPart targetView)
			{
				string result = null;
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						result = dropHandler.getDraggedOutlookFolderNameIfAny(@event, target, targetView);
						if (JTextUtil.notEmpty(result))
						{
							return result;
						}
					}
				}
				return result;
			}
			
			/// <summary>
			/// Every handler is told, in list order with the built-in plugin first; there is no
			/// early exit.
			/// </summary>
			public virtual void partClosed(IWorkbenchPart part)
			{
				java.util.Iterator iterator = this.background.getPlugins().iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						dropHandler.partClosed(part);
					}
				}
			}
			
			/// <summary>
			/// The second argument only distinguishes this constructor from the private one and is
			/// not used.
			/// </summary>
			internal ChainedPluginEventHandler(SidebarPluginsChain spc, SidebarPluginsChain.ChainedPluginEventHandler spccpeh) : this(spc)
			{
			}
			
			private ChainedPluginEventHandler(SidebarPluginsChain spc)
			{
				this.background = spc;
			}
			
			/// <summary>
			/// Merges the transfer types of all handlers, with the last plugin's types first.
			/// </summary>
			public virtual Transfer[] getDropFormats()
			{
				java.util.List list = new java.util.ArrayList();
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginEventsHandler dropHandler = sidebarPlugin.getEventsHandler();
					if (dropHandler != null)
					{
						JColl.addAll(list, dropHandler.getDropFormats());
					}
				}
				return (Transfer[])list.toArray(new Transfer[list.size()]);
			}
			
			
			/// <summary>
			/// The owning chain, read through getPlugins on every call.
			/// </summary>
			internal SidebarPluginsChain background;
		}
		
		
		/// <summary>
		/// Presents all plugin label providers as one table label provider with colour support. Its
		/// child providers are stored in reverse plugin order, so looping forward over the array
		/// gives later plugins priority.
		/// </summary>
		internal class ChainedPluginLabelProvider : LabelProvider, ITableLabelProvider, IBaseLabelProvider, IColorProvider
		{
			/// <summary>
			/// Static bridge to fireLabelProviderChanged, so the nested listener can raise events
			/// on this provider.
			/// </summary>
			internal static void notifyLabelProviderChanged(SidebarPluginsChain.ChainedPluginLabelProvider spccplp, LabelProviderChangedEvent lpce)
			{
				spccplp.fireLabelProviderChanged(lpce);
			}
			
			/// <summary>
			/// Attached to the workbench decorator by getDecorator. It re-sends each decorator
			/// change as an event whose source is this chained provider, keeping the affected
			/// elements, so this provider's own listeners hear about them.
			/// </summary>
			internal class DecoratorListener : java.lang.Object, ILabelProviderListener
			{
				internal SidebarPluginsChain.ChainedPluginLabelProvider background;
				
				internal DecoratorListener(SidebarPluginsChain.ChainedPluginLabelProvider spccplp)
				{
					this.background = spccplp;
				}
				
				public virtual void labelProviderChanged(LabelProviderChangedEvent @event)
				{
					SidebarPluginsChain.ChainedPluginLabelProvider.notifyLabelProviderChanged(this.background, new LabelProviderChangedEvent(this.background, @event.getElements()));
				}
			}
			
			/// <summary>
			/// Placeholder rows from PendingUpdateAdapter get no image.
			/// </summary>
			public virtual org.eclipse.swt.graphics.Image getColumnImage(object element, int columnIndex)
			{
				if (element is PendingUpdateAdapter)
				{
					return null;
				}
				// Outside the hrr view, column 0 is reserved and always empty, and the other
				// indices shift down by one. For example, viewer column 3 becomes 2 for the plugin
				// providers and for shouldDecorate.
				if (!this._hrrView)
				{
					if (columnIndex == 0)
					{
						return null;
					}
					columnIndex--;
				}
				// The first pass lets every extender provider prepare for this element and column
				// before any image is requested. A failure in one is logged and does not stop the
				// others.
				ITableLabelProvider[] labelProviders = this._labelProviders;
				int count = labelProviders.Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					if (iTableLabelProvider is IExtenderLabelProvider)
					{
						try
						{
							((IExtenderLabelProvider)iTableLabelProvider).update(element, columnIndex);
						}
						catch (Exception ex)
						{
							SidebarPluginsChain.Log.log(Level.SEVERE, "", ex);
						}
					}
				}
				// In the second pass, the first non-null image wins. Only images for Type or
				// Attachments columns go through the workbench decorator, which falls back to the
				// plain image when it returns nothing. An exception in one provider or during
				// decoration is logged, and the next provider is tried.
				labelProviders = this._labelProviders;
				count = labelProviders.Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					try
					{
						Image columnImage = iTableLabelProvider.getColumnImage(element, columnIndex);
						if (columnImage != null)
						{
							try
							{
								if (this.shouldDecorate(columnIndex))
								{
									Image valOrDefault = (Image)JTextUtil.valOrDefault(this.getDecorator().decorateImage(columnImage, element), columnImage);
									return valOrDefault;
								}
								return columnImage;
							}
							catch (Exception ex3)
							{
								SidebarPluginsChain.Log.log(Level.SEVERE, "", ex3);
							}
						}
					}
					catch (Exception ex4)
					{
						SidebarPluginsChain.Log.log(Level.SEVERE, "", ex4);
					}
				}
				return null;
			}
			
			/// <summary>
			/// Placeholder rows get their label from the adapter, using the unshifted index.
			/// </summary>
			public virtual string getColumnText(object element, int index)
			{
				if (element is PendingUpdateAdapter)
				{
					return ((PendingUpdateAdapter)element).getLabel(java.lang.Integer.valueOf(index));
				}
				// Applies the same column shift as getColumnImage. The first non-null text wins,
				// and exceptions are logged and skipped.
				if (!this._hrrView)
				{
					if (index == 0)
					{
						return null;
					}
					index--;
				}
				ITableLabelProvider[] labelProviders = this._labelProviders;
				int count = labelProviders.Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					try
					{
						string columnText = iTableLabelProvider.getColumnText(element, index);
						if (columnText != null)
						{
							return columnText;
						}
					}
					catch (Exception ex)
					{
						SidebarPluginsChain.Log.log(Level.SEVERE, "", ex);
					}
				}
				return null;
			}
			
			/// <summary>
			/// Only providers that also implement IColorProvider are asked, and the first non-null
			/// colour wins. Unlike the column methods, exceptions here are not caught.
			/// </summary>
			public virtual Color getBackground(object element)
			{
				if (element is PendingUpdateAdapter)
				{
					return null;
				}
				ITableLabelProvider[] labelProviders;
				int count = (labelProviders = this._labelProviders).Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					if (iTableLabelProvider is IColorProvider)
					{
						Color background = ((IColorProvider)iTableLabelProvider).getBackground(element);
						if (background != null)
						{
							return background;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Follows the same order and rules as getBackground, for the text colour.
			/// </summary>
			public virtual Color getForeground(object element)
			{
				if (element is PendingUpdateAdapter)
				{
					return null;
				}
				ITableLabelProvider[] labelProviders;
				int count = (labelProviders = this._labelProviders).Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					if (iTableLabelProvider is IColorProvider)
					{
						Color foreground = ((IColorProvider)iTableLabelProvider).getForeground(element);
						if (foreground != null)
						{
							return foreground;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// The index is the shifted plugin column index. Decoration applies only when the model
			/// has a visible column at that index whose user column is named Type or Attachments. A
			/// null array, an index past the end or a column without a user column gives false.
			/// </summary>
			private bool shouldDecorate(int index)
			{
				TableVisibleColumn[] visibleColumns = this._model.getVisibleColumns();
				if (visibleColumns != null && visibleColumns.Length > index)
				{
					ListColumn userColumn = visibleColumns[index].getUserColumn();
					if (userColumn != null)
					{
						string name = userColumn.getName();
						if (!"Type".Equals(name) && !"Attachments".Equals(name))
						{
							return false;
						}
						return true;
					}
				}
				return false;
			}
			
			/// <summary>
			/// Created lazily on the first decorated image, with the listener registered on it
			/// once. Decorator changes reach this provider's listeners only from then on.
			/// </summary>
			private ILabelDecorator getDecorator()
			{
				if (this._decorator == null)
				{
					this._decorator = PlatformUI.getWorkbench().getDecoratorManager().getLabelDecorator();
					this._decorator.addListener(this._listener);
				}
				return this._decorator;
			}


			/// <summary>
			/// Detaches the listener before disposing the decorator and clears the field, so a
			/// later getDecorator call would fetch and register again. Every child provider is then
			/// disposed, since this provider created them.
			/// </summary>
			public override void dispose()
			{
				if (this._decorator != null)
				{
					this._decorator.removeListener(this._listener);
					this._decorator.dispose();
					this._decorator = null;
				}
				ITableLabelProvider[] labelProviders;
				int count = (labelProviders = this._labelProviders).Length;
				for (int i = 0; i < count; i++)
				{
					ITableLabelProvider iTableLabelProvider = labelProviders[i];
					iTableLabelProvider.dispose();
				}
				base.dispose();
			}
			
			
			/// <summary>
			/// Asks each plugin, last first, for its own provider with the same model, view flag
			/// and viewer. Plugins that return null add nothing to the array.
			/// </summary>
			public ChainedPluginLabelProvider(SidebarPluginsChain spc, SidebarModel model, bool hrrView, DocumentsViewer viewer)
			{
				this.background = spc;
				this._listener = new SidebarPluginsChain.ChainedPluginLabelProvider.DecoratorListener(this);
				this._model = model;
				this._hrrView = hrrView;
				java.util.List list = new java.util.ArrayList();
				java.util.Iterator iterator = JColl.reverse(spc.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					ITableLabelProvider iTableLabelProvider = sidebarPlugin.createLabelProvider(model, hrrView, viewer);
					if (iTableLabelProvider != null)
					{
						list.add(iTableLabelProvider);
					}
				}
				this._labelProviders = (ITableLabelProvider[])list.toArray(new ITableLabelProvider[list.size()]);
			}
			
			internal SidebarPluginsChain background;
			
			/// <summary>
			/// Fixed at construction; index 0 belongs to the last plugin that supplied a provider.
			/// </summary>
			private ITableLabelProvider[] _labelProviders;
			
			private SidebarModel _model;
			
			private ILabelDecorator _decorator;
			
			/// <summary>
			/// True for the hrr view, where viewer columns map directly to plugin columns without
			/// the reserved first column.
			/// </summary>
			private bool _hrrView;
			
			private ILabelProviderListener _listener;

			/// <summary>
			/// These explicit interface members forward listener management and isLabelProperty to
			/// the LabelProvider implementations.
			/// </summary>
			void org.eclipse.jface.viewers.IBaseLabelProvider.addListener(org.eclipse.jface.viewers.ILabelProviderListener a) => this.addListener(a);
			bool org.eclipse.jface.viewers.IBaseLabelProvider.isLabelProperty(object a, string b) => this.isLabelProperty(a, b);
			void org.eclipse.jface.viewers.IBaseLabelProvider.removeListener(org.eclipse.jface.viewers.ILabelProviderListener a) => this.removeListener(a);
		}
		
		
		/// <summary>
		/// View item handler for the chain. Like the event handler, it skips plugins without a
		/// handler and asks them last-first.
		/// </summary>
		internal class ChainedPluginViewItemHandler : java.lang.Object, SidebarPluginViewItemHandler
		{
			/// <summary>
			/// The second argument is ignored; it only selects the private constructor.
			/// </summary>
			internal ChainedPluginViewItemHandler(SidebarPluginsChain spc, SidebarPluginsChain.ChainedPluginViewItemHandler spccpvih) : this(spc)
			{
			}
			
			private ChainedPluginViewItemHandler(SidebarPluginsChain spc)
			{
				this.background = spc;
			}
			
			/// <summary>
			/// The first plugin that builds a view item for the node wins, so a supplied plugin can
			/// take over a node before the built-in one sees it. Returns null if no plugin builds
			/// one.
			/// </summary>
			public virtual ViewItem createViewItem(ContentNode node, ISiteConfiguration config)
			{
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginViewItemHandler viewItemHandler = sidebarPlugin.getViewItemHandler();
					if (viewItemHandler != null)
					{
						ViewItem viewItem = viewItemHandler.createViewItem(node, config);
						if (viewItem != null)
						{
							return viewItem;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Uses the same first-non-null rule for the email details of an uploaded document.
			/// </summary>
			public virtual EmailDetails createEmailDetails(DocumentItem doc, IUploadItemData uplodaData)
			{
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginViewItemHandler viewItemHandler = sidebarPlugin.getViewItemHandler();
					if (viewItemHandler != null)
					{
						EmailDetails emailDetails = viewItemHandler.createEmailDetails(doc, uplodaData);
						if (emailDetails != null)
						{
							return emailDetails;
						}
					}
				}
				return null;
			}
			
			/// <summary>
			/// Returns true as soon as one handler reports that it opened the item, and the
			/// remaining handlers are not asked. False means no plugin opened it.
			/// </summary>
			public virtual bool openDocumentItem(IDownloadableItem item, bool edit, IProgressMonitor monitor, UIOperationContext uiCtx)
			{
				bool @bool = edit;
				java.util.Iterator iterator = JColl.reverse(this.background.getPlugins()).iterator();
				while (iterator.hasNext())
				{
					SidebarPlugin sidebarPlugin = (SidebarPlugin)iterator.next();
					SidebarPluginViewItemHandler viewItemHandler = sidebarPlugin.getViewItemHandler();
					if (viewItemHandler != null && viewItemHandler.openDocumentItem(item, @bool, monitor, uiCtx))
					{
						return true;
					}
				}
				return false;
			}
			
			internal SidebarPluginsChain background;
		}
	}
}
