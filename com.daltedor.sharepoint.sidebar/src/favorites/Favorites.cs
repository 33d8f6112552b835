/*
 * A single shared instance keeps a list of favorites that is stored through Preferences under one
 * key and loaded lazily. Reads go through getList, which loads the stored list the first time and
 * again after any save clears the cache. Each change (add, remove, setFavorites) edits the cached
 * list, writes it with save, and then reload drops the cache.
 */
#region Imports

using System;
using com.daltedor.sharepoint.sidebar.preferences;
using java.util;
#endregion

namespace com.daltedor.sharepoint.sidebar.favorites {
    public class Favorites : Object {
        #region Fields

        private static volatile Favorites _instance;

        private ArrayList _list;

        private const String FAVORITES = "FAVORITES";

        #endregion

        #region Methods

        public static Favorites getInstance() {
            return _instance;
        }

        /// <summary>
        /// Copies the list into a new array sized to the current count, so changing the array
        /// leaves the list unchanged.
        /// </summary>
        public virtual Favorite[] getFavorites() {
            return (Favorite[]) getList().toArray(new Favorite[this.getList().size()]);
        }

        #endregion

        #region C-tors

        private Favorites() {
        }

        #endregion

        #region Get/Set

        private ArrayList getList() {
            if (_list == null) {
                _list = load();
            }
            return _list;
        }

        /// <summary>
        /// When nothing is stored under the key, an empty list is used, so getList never returns
        /// null.
        /// </summary>
        private static ArrayList load() {
            ArrayList list = (ArrayList) Preferences.load(FAVORITES);
            if (list == null)
                list = new ArrayList();
            return list;
        }

        private static void save(ArrayList list) {
            Preferences.save(FAVORITES, list);
            // Clears the cache after writing, so the next getList reloads the stored copy instead
            // of reusing the list that was just edited.
            _instance.reload();
        }

        private void reload() {
            _list = null;
        }

        #endregion

        #region Static Initializer

        static Favorites() {
            _instance = new Favorites();
        }

        public virtual bool contains(IFavorite fav) {
            return this.getList().contains(fav);
        }

        public virtual Favorite getExisting(IFavorite favorite)
        {
            Iterator iterator = this.getList().iterator();
            while (iterator.hasNext())
            {
                object existing = iterator.next();
                // Casts each entry to Favorite and returns the stored instance equal to the
                // argument, or null when none matches.
                if (((Favorite)existing).equals(favorite))
                {
                    return (Favorite)existing;
                }
            }
            return null;
        }

        public virtual void add(IFavorite fav) {
            // A favorite already in the list is ignored and nothing is saved.
            if (this.getList().contains(fav)) {
                return;
            }
            this.getList().add(fav);
            save(this.getList());
        }

        public virtual void remove(IFavorite fav) {
            // Removing a favorite that is not in the list returns without saving.
            if (!this.getList().contains(fav)) {
                return;
            }
            this.getList().remove(fav);
            save(this.getList());
        }

        public virtual void setFavorites(Favorite[] favs) {
            ArrayList list = getList();
            // Replaces the whole contents, so an empty array saves an empty list.
            list.clear();
            foreach (Favorite fav1 in favs) {
                list.add(fav1);
            }
            save(list);
        }

        #endregion
    }
}
