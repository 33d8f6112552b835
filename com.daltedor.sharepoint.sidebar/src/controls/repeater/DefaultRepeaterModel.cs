/*
 * Holds an ordered list of repeater items and tells registered listeners about each addition,
 * replacement and removal after the list has changed. Listener registration is guarded by a lock
 * on the model. Each notification loop walks a fresh copy of the listener list, so a listener that
 * registers or unregisters during a callback does not disturb the loop in progress. The model also
 * owns one user profile set, which it disposes when that set is replaced or the model is disposed.
 */
using System.Collections.Generic;
using java.lang;
using java.util;
using java.util.logging;
using com.daltedor.sharepoint.sidebar.controls.repeater;
using com.daltedor.sharepoint.sidebar.social;

namespace com.daltedor.sharepoint.sidebar.controls.repeater
{ 
	public class DefaultRepeaterModel : RepeaterModel
	{

        private static Logger Log = Logger.getLogger(typeof(DefaultRepeaterModel).FullName);

    
        private readonly List _items;

    
        private readonly List _listeners;
        private UserProfileSet _set;

    
        /// <summary>
        /// The given list is kept by reference, not copied, so the caller's list and the model
        /// share the same items.
        /// </summary>
        public DefaultRepeaterModel(List items) 
		{
            _items = items;
            _listeners = new ArrayList();
        }

    
        public DefaultRepeaterModel() : this(new java.util.ArrayList())
		{
        }

    
        public virtual void addItem(RepeaterItem item)
		{
            _items.add(item);
            for (Iterator it = getClonedListener().iterator(); it.hasNext(); )
			{
				RepeaterModelChangedListener listener = (RepeaterModelChangedListener)it.next();
				listener.itemAdded(item);
            }
        }

        /// <summary>
        /// Copies the listener list under the lock so callers can iterate and call listeners
        /// without holding it.
        /// </summary>
        private List getClonedListener()
			
		{
            lock(this)
			{
                return new java.util.ArrayList(_listeners);
            }
        }

    
        /// <summary>
        /// All items are stored before any listener hears of the first one, so each callback
        /// already sees the full batch in the model. Each item then gets its own listener snapshot.
        /// </summary>
        public virtual void addItems(List items)
		{
        	    for (Iterator it = items.iterator(); it.hasNext(); )
			{
				RepeaterItem ri = (RepeaterItem)it.next();
				_items.add(ri);
            }
        
        	    for (Iterator it = items.iterator(); it.hasNext(); )
			{
				RepeaterItem ri = (RepeaterItem)it.next();
				for (Iterator it2 = getClonedListener().iterator(); it2.hasNext(); )
				{
					RepeaterModelChangedListener listener = (RepeaterModelChangedListener)it2.next();
					listener.itemAdded(ri);
				}
            }
        }

    
        public   virtual void setItem(int index, RepeaterItem newItem)
		{
            // The previous item is read before it is overwritten, so listeners receive both the
            // new and the old value.
            RepeaterItem oldItem = _items.size() <= index ? null : (RepeaterItem)_items.get(index);
            _items.set(index, newItem);
            for (Iterator it = getClonedListener().iterator(); it.hasNext(); )
			{
				RepeaterModelChangedListener listener = (RepeaterModelChangedListener)it.next();
				listener.itemModified(newItem, oldItem);
            }
        }

    
        public virtual void removeItem(RepeaterItem item)
		{
            // The position is taken before removal. For an item not in the list, indexOf gives -1
            // and listeners are still called with -1.
            int idx = _items.indexOf(item);
            _items.remove(item);
            for (Iterator it = getClonedListener().iterator(); it.hasNext(); )
			{
				RepeaterModelChangedListener listener = (RepeaterModelChangedListener)it.next();
				listener.itemRemoved(item, idx);
            }
        }

        public virtual void addModelChangedListener(RepeaterModelChangedListener listener)
			
		{
            lock(this)
			{
                _listeners.add(listener);
            }
        }

        public virtual void removeModelChangedListener(RepeaterModelChangedListener listener)
			
		{
            lock(this)
			{
                _listeners.remove(listener);
            }
        }

    
        /// <summary>
        /// Returns a read-only view of the live listener list rather than a snapshot.
        /// </summary>
        protected internal virtual List getListeners()
			
		{
            lock(this)
			{
                return Collections.unmodifiableList(_listeners);
            }
        }

    
        public virtual List getItems()
		{
            return Collections.unmodifiableList(_items);
        }

    
        public virtual int size()
		{
        	    return _items.size();
        }

    
        public virtual bool isEmpty()
		{
            return _items.isEmpty();
        }

    
        /// <summary>
        /// Any previous set is disposed before the new one is stored.
        /// </summary>
        public virtual void setProfileSet(UserProfileSet set)
		{
        	    if (_set != null)
			{
				_set.dispose();
            }
            _set = set;
        }

    
        public virtual UserProfileSet getProfileSet()
		{
            return this._set;
        }

    
        public virtual void dispose()
		{
        	    if (_set != null)
			{
				_set.dispose();
			}
			// Clearing the field makes a second dispose call do nothing.
			_set = null;
        }
    }

}
