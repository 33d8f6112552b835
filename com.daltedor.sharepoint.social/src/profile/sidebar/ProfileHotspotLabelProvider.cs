/*
 * Supplies per-cell presence images for the profile columns of a documents tree viewer.
 * getAwarenessRow lazily creates and caches one AwarenessRow per column and user key, holding an
 * awareness object, its latest image and the elements that show it. getColumnImage returns that
 * image, and update registers the element and tags its tree item. When the awareness reports a
 * change, its listener stores the new image and refreshes each registered element that is still
 * displayed. Changes that arrive while a row is being built are replayed later through asyncExec,
 * and disposing the viewer control disposes each awareness that received a dispose listener.
 */
using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.sharepoint.sidebar.awareness;
using com.daltedor.sharepoint.sidebar.controls;
using com.daltedor.sharepoint.sidebar.model;
using com.daltedor.sharepoint.social.profile;
using org.eclipse.jface.viewers;
using org.eclipse.swt.widgets;
using com.daltedor.common.jface;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.view;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
	public class ProfileHotspotLabelProvider : java.lang.Object, ITableLabelProvider, com.daltedor.common.jface.IExtenderLabelProvider
	{
		/// <summary>
		/// One cached entry per column and user key, shared by every element that shows that user
		/// in that column.
		/// </summary>
		internal class AwarenessRow : java.lang.Object
		{
			public com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness;
			
			/// <summary>
			/// Elements to refresh on a status change; changed prunes entries whose tree item no
			/// longer shows them.
			/// </summary>
			public java.util.Set rows;
			
			/// <summary>
			/// Last image reported by the awareness; null until the first accepted change.
			/// </summary>
			public Image image;
			
			internal ProfileHotspotLabelProvider owner;
			
			public AwarenessRow(ProfileHotspotLabelProvider phlp, com.daltedor.contentlibrary.UserInfo userInfo)
			{
				owner = phlp;
				rows = new java.util.HashSet();
				image = null;
				// With no awareness the row still gets cached by getAwarenessRow, but it gets no
				// listeners and its image stays null.
				awareness = ProfileHotspotLabelProvider._awarenessControlFactory.createAwareness(userInfo);
				if (awareness == null)
				{
					return;
				}
				com.daltedor.sharepoint.sidebar.SideBarViewPart sbvp = com.daltedor.sharepoint.sidebar.SideBarViewPart.getSidebarForShell(phlp._documentsViewer.getControl().getShell());
				// The one-slot array is filled after the listener is built and handed to it, so
				// deferred changes re-enter through the registered listener.
				com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[] listener = new com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[1];
				listener[0] = new AwarenessListener(this, sbvp, listener);
				com.daltedor.common.JUIUtil.ensureDisposed(owner._documentsViewer.getControl(), awareness.addAwarenessListeners(listener[0]));
				owner._documentsViewer.getControl().addDisposeListener(new ViewerDisposeListener(this));
				// Called after the listener is registered, while getAwarenessRow holds
				// _isAwarenessBusy, so any change reported synchronously from here is deferred.
				awareness.init();
			}
			
			internal class ViewerDisposeListener : java.lang.Object, DisposeListener
			{
				internal ViewerDisposeListener(AwarenessRow row)
				{
					this.row = row;
				}
				
				internal AwarenessRow row;
				
				public virtual void widgetDisposed(DisposeEvent e)
				{
					// The awareness is disposed on a later UI turn rather than inside the dispose
					// callback.
					com.daltedor.common.JUIUtil.asyncExec(new DisposeAwarenessRunnable(this));
				}
				
				internal class DisposeAwarenessRunnable : java.lang.Object, java.lang.Runnable
				{
					internal DisposeAwarenessRunnable(ViewerDisposeListener listener)
					{
						this.listener = listener;
					}
					
					internal ViewerDisposeListener listener;
					
					public virtual void run()
					{
						listener.row.awareness.dispose();
					}
				}
			}
			
			internal class AwarenessListener : com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener.Adapter
			{
				internal AwarenessRow row;
				
				private com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[] listenerHolder;
				
				internal AwarenessListener(AwarenessRow row, com.daltedor.sharepoint.sidebar.SideBarViewPart sidebar, com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[] listenerHolder) : base(sidebar)
				{
					this.row = row;
					this.listenerHolder = listenerHolder;
				}
				
				public override void changed(object criteria, string status, string statusMessage, Image image)
				{
					// Once the viewer is gone or navigation failed, the change is dropped and the
					// image is not stored.
					if (row.owner._documentsViewer.getControl().isDisposed() || row.owner._model.getNavigationContent().isNavigationFailed())
					{
						return;
					}
					// A row is still being constructed, so the change is queued and replayed after
					// construction finishes.
					if (row.owner._isAwarenessBusy)
					{
						JUIUtil.asyncExec(new DeferredChange(this, listenerHolder, criteria, status, statusMessage, image));
						return;
					}
					row.image = image;
					// Iterates over a copy because stale elements are removed from the set inside
					// the loop.
					object[] rowsCopy = row.rows.toArray();
					for (int i = 0; i < rowsCopy.Length; i++)
					{
						object item = rowsCopy[i];
						TreeItem treeItem = row.owner._documentsViewer.findControlItem(item);
						// The item is missing, disposed, or now holds a different element, so this
						// element no longer shows the user.
						if (treeItem == null || treeItem.isDisposed() || treeItem.getData() != item)
						{
							row.rows.remove(item);
						}
						else
						{
							// Re-labels the element so the viewer asks getColumnImage again and
							// picks up the new image.
							row.owner._documentsViewer.update(item, (string[])null);
						}
					}
				}
				
				internal class DeferredChange : java.lang.Object, java.lang.Runnable
				{
					internal AwarenessListener owner;
					
					private com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[] listenerHolder;
					
					private object criteria;
					
					private string status;
					
					private string statusMessage;
					
					private Image image;
					
					internal DeferredChange(AwarenessListener owner, com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener[] listenerHolder, object criteria, string status, string statusMessage, Image image)
					{
						this.owner = owner;
						this.listenerHolder = listenerHolder;
						this.criteria = criteria;
						this.status = status;
						this.statusMessage = statusMessage;
						this.image = image;
					}
					
					public virtual void run()
					{
						// Replays through the listener itself; if a row is still being built by
						// then, it is deferred once more.
						listenerHolder[0].changed(criteria, status, statusMessage, image);
					}
				}
			}
		}
		
		private const string AWARENESS = "awareness";
		
		private const string AWARENESS_INIT = "awareness_init";
		
		/// <summary>
		/// Assigned once in the static constructor; when null, _awarenessInit is false for every
		/// instance.
		/// </summary>
		private static IAwarenessControlFactory _awarenessControlFactory;
		
		private Map _uniqueKeys;
		
		private DocumentsViewer _documentsViewer;
		
		private SidebarModel _model;
		
		private Map _profileColumns;
		
		/// <summary>
		/// Column index to a map from user key to AwarenessRow, so the same user in two columns
		/// gets separate rows.
		/// </summary>
		private Map _userAwarenessRows;
		
		/// <summary>
		/// True only while an AwarenessRow constructor runs inside getAwarenessRow.
		/// </summary>
		private bool _isAwarenessBusy;
		
		private bool _hrrView;
		
		private bool _awarenessInit;
		
		public ProfileHotspotLabelProvider(SidebarModel model, DocumentsViewer viewer, bool hrrView)
		{
			_uniqueKeys = new java.util.HashMap();
			_userAwarenessRows = new java.util.HashMap();
			_model = model;
			_documentsViewer = viewer;
			_hrrView = hrrView;
			// Decided once per provider; when false, getAwarenessRow returns null and update does
			// nothing, so no images appear.
			_awarenessInit = (_awarenessControlFactory != null && _awarenessControlFactory.initialize());
			_profileColumns = ProfileHotspotPluginEventsHandler.getProfileColumns(model, viewer.getTree());
		}

		private AwarenessRow getAwarenessRow(object element, int colIndex)
		{
			if (!_awarenessInit || JUIUtil.isDisposedOrNull(_documentsViewer.getControl()))
			{
				return null;
			}
			UserInfo userInfo = getUserInfo(element, colIndex);
			// The key is the account name, or the local id through valOrDefault; a null or empty
			// key yields no row.
			string key = (userInfo == null) ? null : JTextUtil.valOrDefault(userInfo.getAccountName(), userInfo.getUserLocalId());
			if (JTextUtil.IsNullOrEmpty(key))
			{
				return null;
			}
			Map map = (Map)_userAwarenessRows.get(java.lang.Integer.valueOf(colIndex));
			if (map == null)
			{
				map = new global::java.util.HashMap();
				_userAwarenessRows.put(java.lang.Integer.valueOf(colIndex), (java.util.HashMap)map);
			}
			AwarenessRow awarenessRow = (AwarenessRow)map.get(key);
			if (awarenessRow == null)
			{
				// The finally block clears the flag even when construction throws, and the failed
				// row is then not cached.
				_isAwarenessBusy = true;
				
				try
				{
					awarenessRow = new AwarenessRow(this, userInfo);
				}
				finally
				{
					_isAwarenessBusy = false;
				}
				map.put(key, awarenessRow);
			}
			return awarenessRow;
		}

		public virtual void update(object element, int columnIndex)
		{
			if (!_awarenessInit || element is ContainerViewItem)
			{
				return;
			}
			AwarenessRow awarenessRow = getAwarenessRow(element, columnIndex);
			if (awarenessRow == null)
			{
				return;
			}
			TreeItem treeItem = _documentsViewer.findControlItem(element);
			// If the item already carries this awareness under the column key and the element is
			// in the row set, it is already registered and there is nothing to do.
			if (JUIUtil.isDisposedOrNull(treeItem) || (treeItem.getData(getKey(columnIndex)) == awarenessRow.awareness && awarenessRow.rows.contains(element)))
			{
				return;
			}
			awarenessRow.rows.add(element);
			// Tags the tree item with this column's awareness so the item carries it under a key
			// unique to the column.
			treeItem.setData(getKey(columnIndex), awarenessRow.awareness);
		}
		
		public virtual Image getColumnImage(object element, int columnIndex)
		{
			AwarenessRow awarenessRow = getAwarenessRow(element, columnIndex);
			return (awarenessRow != null) ? awarenessRow.image : null;
		}

		private UserInfo getUserInfo(object element, int columnIndex)
		{
			if (element is ViewItem)
			{
				ViewItem viewItem = (ViewItem)element;
				// Outside the hrr view the profile column map is one position ahead, so cell
				// column 0 reads entry 1.
				if (!_hrrView)
				{
					columnIndex++;
				}
				IResourceProvider.UserInfoProvider userInfoProvider = (IResourceProvider.UserInfoProvider)_profileColumns.get(java.lang.Integer.valueOf(columnIndex));
				return (userInfoProvider != null) ? userInfoProvider.getUserInfo(viewItem) : null;
			}
			return null;
		}
		
		private string getKey(int i)
		{
			// Builds each column key once and caches it, so the same string object is reused.
			string text = (string)_uniqueKeys.get(java.lang.Integer.valueOf(i));
			if (text == null)
			{
				text = new java.lang.StringBuilder("awareness").append(i).toString();
				_uniqueKeys.put(java.lang.Integer.valueOf(i), text);
			}
			return text;
		}
		
		public virtual void addListener(ILabelProviderListener listener)
		{
		}
		
		public virtual void dispose()
		{
		}
		
		public virtual bool isLabelProperty(object element, string property)
		{
			return false;
		}
		
		public virtual void removeListener(ILabelProviderListener listener)
		{
		}
		
		/// <summary>
		/// Profile cells carry only images, so no text is supplied.
		/// </summary>
		public virtual string getColumnText(object element, int columnIndex)
		{
			return null;
		}

		static ProfileHotspotLabelProvider()
		{
			_awarenessControlFactory = RootAwarenessControlFactory.instance;
		}
	}
}
