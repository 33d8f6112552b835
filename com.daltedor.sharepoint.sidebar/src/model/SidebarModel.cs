using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.dialogs;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.taxonomy;
using com.daltedor.sharepoint.view;
using com.daltedor.common.patterns;
using com.daltedor.sharepoint.sidebar.broadcast;
using com.daltedor.sharepoint.sidebar.operations.broadcast;
using java.util;
using org.eclipse.swt.@internal;

namespace com.daltedor.sharepoint.sidebar.model
{
	/// <summary>
	/// State of one sidebar window: its navigation content and history, the operation handlers
	/// that may veto operations, and the listeners told when the location, the selected site or the
	/// visible columns change. Models of embedded windows are kept per host window handle, so
	/// parts opened again for the same window share the model.
	/// </summary>
	public class SidebarModel : java.lang.Object
	{
		private static readonly Map _models = new HashMap();

		private readonly SidebarModel _parent;

		private readonly ListenerContainer _listeners = new ListenerContainer.WithInvoker(ikvm.@internal.ClassLiteral<SidebarModelChangedListener>.Value);

		private readonly List _operationHandlers = new ArrayList();

		private readonly Map _data = new HashMap();

		private readonly JobManager _jobManager = new JobManager();

		private NavigationHistory _navigationHistory;

		private NavigationContent _navigationContent;

		private NavigationContent.NavigationContextChangeReason _lastReason;

		private bool _inDocumentsTab = true;

		private bool _processingSelectionChanged;

		static SidebarModel()
		{
			SidebarModelsManager.Dispatcher.addListener(new BroadcastExecutor());
		}

		/// <summary>
		/// A model made with a parent (a dialog's view of the sidebar) starts at the parent's
		/// location.
		/// </summary>
		public SidebarModel(SidebarModel parent)
		{
			_parent = parent;
			_navigationHistory = new NavigationHistory();
			_navigationContent = parent == null ? new NavigationContent(this, (string)null) : parent.getNavigationContent().cloneFor(this);
		}

		public static SidebarModel getModel(LONG handle)
		{
			lock (_models)
			{
				return (SidebarModel)_models.get(java.lang.Long.valueOf(handle.value));
			}
		}

		public static void setModelKey(LONG handle, SidebarModel model)
		{
			lock (_models)
			{
				_models.put(java.lang.Long.valueOf(handle.value), model);
			}
		}

		/// <summary>
		/// Forgets the model of the window; the caller decides when to dispose it.
		/// </summary>
		public static SidebarModel removeModel(long handle)
		{
			lock (_models)
			{
				return (SidebarModel)_models.remove(java.lang.Long.valueOf(handle));
			}
		}

		/// <summary>
		/// Copy for another window: same location, a copy of the history, own listeners and handlers.
		/// </summary>
		public override object clone()
		{
			SidebarModel copy = new SidebarModel(null);
			copy._navigationHistory = (NavigationHistory)_navigationHistory.clone();
			copy._navigationContent = _navigationContent.cloneFor(copy);
			copy._inDocumentsTab = _inDocumentsTab;
			copy._data.putAll(_data);
			return copy;
		}

		public virtual void dispose()
		{
			_listeners.clearListeners();
			lock (_operationHandlers)
			{
				_operationHandlers.clear();
			}
		}

		public virtual bool hasParentModel()
		{
			return _parent != null;
		}

		public virtual NavigationContent getNavigationContent()
		{
			return _navigationContent;
		}

		public virtual NavigationHistory getNavigationHistory()
		{
			return _navigationHistory;
		}

		public virtual JobManager getJobManager()
		{
			return _jobManager;
		}

		public virtual TableVisibleColumn[] getVisibleColumns()
		{
			return _navigationContent.getVisibleColumns();
		}

		public virtual ViewItem getCurrentLocation()
		{
			return _navigationContent.getCurrentLocation();
		}

		public virtual ISiteConfiguration getSiteConfiguration()
		{
			return _navigationContent.getSiteConfiguration();
		}

		/// <summary>
		/// Selects another site and tells the listeners; selecting the current site does nothing.
		/// </summary>
		public virtual void setSiteConfiguration(ISiteConfiguration config)
		{
			ISiteConfiguration old = getSiteConfiguration();
			if (JTextUtil.nullEquals(old, config))
			{
				return;
			}
			_navigationContent.setSiteConfiguration(config);
			siteConfigurationSelectionChanged(config, old);
		}

		/// <summary>
		/// The sites the sidebar shows: configured, personal and offline sites.
		/// </summary>
		public virtual ISiteConfiguration[] getSiteConfigurations()
		{
			List configs = ExtensionsHelper.getConfigurationProvider().getSiteConfigurations(IConfigurationProvider.VisibleSites);
			return configs == null ? new ISiteConfiguration[0] : (ISiteConfiguration[])configs.toArray(new ISiteConfiguration[configs.size()]);
		}

		public virtual bool isOfflineCurrent()
		{
			ViewItem location = getCurrentLocation();
			return location != null && location.isOfflineItem();
		}

		public virtual bool isHomeView()
		{
			return _navigationContent.isTrue(INavigationData.IsHomeLocation);
		}

		public virtual bool isOffice365TeamsAndGroupsView()
		{
			return _navigationContent.isTrue(INavigationData.IsOffice365GroupsLocation);
		}

		public virtual bool inDocumentsTab()
		{
			return _inDocumentsTab;
		}

		public virtual void setInDcoumentsTab(bool inDocumentsTab)
		{
			_inDocumentsTab = inDocumentsTab;
		}

		public virtual bool isProcessingSelectionChanged()
		{
			return _processingSelectionChanged;
		}

		public virtual NavigationContent.NavigationContextChangeReason getLastNavigationContextChangeReason()
		{
			return _lastReason;
		}

		/// <summary>
		/// Keeps a value for the window under the key (a view's last state).
		/// </summary>
		public virtual void setData(object key, object value)
		{
			lock (_data)
			{
				_data.put(key, value);
			}
		}

		public virtual object getData(object key)
		{
			lock (_data)
			{
				return _data.get(key);
			}
		}

		public virtual ListenerContainer.ListenerHandle addListener(SidebarModelChangedListener listener)
		{
			return _listeners.addListener(listener);
		}

		/// <summary>
		/// The listener is called through the invoker (on the UI thread ...).
		/// </summary>
		public virtual ListenerContainer.ListenerHandle addListener(ListenerInvoker invoker, SidebarModelChangedListener listener)
		{
			return _listeners.addListener(invoker, listener);
		}

		public virtual void removeListener(SidebarModelChangedListener listener)
		{
			_listeners.removeListener(listener);
		}

		private SidebarModelChangedListener getPublisher()
		{
			return (SidebarModelChangedListener)_listeners.getPublisher();
		}

		/// <summary>
		/// Adds a handler asked before and after operations; a handler with the same key replaces
		/// the earlier one. Handlers are asked in ascending priority.
		/// </summary>
		public virtual void addMetadataHandler(IOperationHandler handler)
		{
			lock (_operationHandlers)
			{
				for (int i = _operationHandlers.size() - 1; i >= 0; i--)
				{
					if (JTextUtil.nullEquals(((IOperationHandler)_operationHandlers.get(i)).getKey(), handler.getKey()))
					{
						_operationHandlers.remove(i);
					}
				}
				int pos = 0;
				while (pos < _operationHandlers.size() && ((IOperationHandler)_operationHandlers.get(pos)).getPriority() <= handler.getPriority())
				{
					pos++;
				}
				_operationHandlers.add(pos, handler);
			}
		}

		public virtual void removeMetadataHandler(IOperationHandler handler)
		{
			lock (_operationHandlers)
			{
				_operationHandlers.remove(handler);
			}
		}

		private IOperationHandler[] getOperationHandlers()
		{
			lock (_operationHandlers)
			{
				return (IOperationHandler[])_operationHandlers.toArray(new IOperationHandler[_operationHandlers.size()]);
			}
		}

		public virtual bool onOperationStart(int operation)
		{
			return onOperationStart(operation, null, null);
		}

		public virtual bool onOperationStart(int operation, IDialogHandler dialogHandler)
		{
			return onOperationStart(operation, null, dialogHandler);
		}

		/// <summary>
		/// False as soon as one handler refuses the operation (pending property changes ...).
		/// </summary>
		public virtual bool onOperationStart(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			foreach (IOperationHandler handler in getOperationHandlers())
			{
				if (!handler.onOperationStart(operation, operationInfo, dialogHandler))
				{
					return false;
				}
			}
			return true;
		}

		public virtual bool onOperationEnd(int operation, object operationInfo)
		{
			return onOperationEnd(operation, operationInfo, null);
		}

		public virtual bool onOperationEnd(int operation, object operationInfo, IDialogHandler dialogHandler)
		{
			bool result = true;
			foreach (IOperationHandler handler in getOperationHandlers())
			{
				result &= handler.onOperationEnd(operation, operationInfo, dialogHandler);
			}
			return result;
		}

		/// <summary>
		/// Tells the listeners that the location shown changed; with notifyAll (a change the user
		/// made) the navigation is also broadcast, and the other windows at the same place refresh
		/// from it.
		/// </summary>
		public virtual void fireNavigationContextChanged(INavigationData data, bool notifyAll, NavigationContent.NavigationContextChangeReason reason)
		{
			_lastReason = reason;
			navigationContextChanged(data, reason);
			if (notifyAll)
			{
				SidebarModelsManager.onAfterNavigation(this, new BroadcastRefresh(data), new SameLocationCondition(data));
			}
		}

		public virtual void navigationContextChanged(INavigationData data, NavigationContent.NavigationContextChangeReason reason)
		{
			getPublisher().navigationContextChanged(data, reason);
		}

		public virtual void siteConfigurationSelectionChanged(ISiteConfiguration newSite, ISiteConfiguration oldSite)
		{
			_processingSelectionChanged = true;
			try
			{
				getPublisher().siteConfigurationSelectionChanged(newSite, oldSite);
			}
			finally
			{
				_processingSelectionChanged = false;
			}
		}

		public virtual void visibleColumnsConfigurationChanged()
		{
			getPublisher().visibleColumnsConfigurationChanged();
		}

		/// <summary>
		/// Runs a broadcast navigation operation on the models of the other windows it matches.
		/// </summary>
		internal class BroadcastExecutor : java.lang.Object, SidebarModelsManager.NavigationBroadcastListener
		{
			public virtual void onAfterNavigation(SidebarModel source, IBroadcastOperation operation, IOperationCondition condition)
			{
				SidebarModel[] models;
				lock (_models)
				{
					models = (SidebarModel[])_models.values().toArray(new SidebarModel[0]);
				}
				foreach (SidebarModel model in models)
				{
					if (model != source && condition.match(model))
					{
						operation.execute(model);
					}
				}
			}
		}

		/// <summary>
		/// Tracks which operation owns the window's current navigation: an operation registers and
		/// gets a tag, a later registration replaces it, and only the owner's deregistration clears
		/// it.
		/// </summary>
		public class JobManager : java.lang.Object
		{
			private object _jobTag;

			public virtual object register(object job)
			{
				lock (this)
				{
					_jobTag = new java.lang.Object();
					return _jobTag;
				}
			}

			public virtual object getJobTag()
			{
				lock (this)
				{
					return _jobTag;
				}
			}

			public virtual void deregister(object job, object tag)
			{
				lock (this)
				{
					if (tag != null && tag == _jobTag)
					{
						_jobTag = null;
					}
				}
			}
		}

		/// <summary>
		/// The table columns of a library out of the configured list columns.
		/// </summary>
		public class ListTableVisibleColumns : java.lang.Object
		{
			public static TableVisibleColumn[] filterVisibleColumns(ListVisibleColumns columns, ContentLibrary library, ListColumnFilter filter)
			{
				ArrayList result = new ArrayList();
				foreach (ListColumn column in columns.getColumns())
				{
					TableVisibleColumn tvc = new TableVisibleColumn(column, library);
					if (tvc.getVisible() && (filter == null || filter.accept(tvc)))
					{
						result.add(tvc);
					}
				}
				return (TableVisibleColumn[])result.toArray(new TableVisibleColumn[result.size()]);
			}

			/// <summary>
			/// Name of the first column that shows text rather than an icon; null when there is
			/// none.
			/// </summary>
			public static string getFirstNonIconColumn(TableVisibleColumn[] columns)
			{
				if (columns != null)
				{
					foreach (TableVisibleColumn column in columns)
					{
						if (!ListVisibleColumns.TYPEICON_COLUMN.Equals(column.getName()) && !ListVisibleColumns.APPICON_COLUMN.Equals(column.getName()))
						{
							return column.getName();
						}
					}
				}
				return null;
			}
		}

		public class LibraryViewComparer : java.lang.Object
		{
			/// <summary>
			/// Same view (same id and query) and the same tag filter; no tags and an empty tag
			/// filter are the same.
			/// </summary>
			public static bool sameViewAndTags(LibraryView view1, ITerm[] tags1, LibraryView view2, ITerm[] tags2)
			{
				if (view1 == null || view2 == null)
				{
					if (view1 != view2)
					{
						return false;
					}
				}
				else if (!JTextUtil.nullEquals(view1.getId(), view2.getId()) || !view1.hasSameQuery(view2, false))
				{
					return false;
				}
				bool noTags1 = tags1 == null || tags1.Length == 0;
				bool noTags2 = tags2 == null || tags2.Length == 0;
				if (noTags1 || noTags2)
				{
					return noTags1 == noTags2;
				}
				return Arrays.equals(tags1, tags2);
			}
		}
	}
}
