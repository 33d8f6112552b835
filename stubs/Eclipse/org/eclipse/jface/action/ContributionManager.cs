// Stand-in for org.eclipse.jface.action.ContributionManager (JFace): keeps the items of a menu or tool bar, in order and in groups
using System.Collections.Generic;

namespace org.eclipse.jface.action
{
    public abstract class ContributionManager : java.lang.Object, IContributionManager
    {
        private readonly List<IContributionItem> contributions = new List<IContributionItem>();
        private bool dirty = true;

        protected ContributionManager() { }

        public virtual void add(IAction action) => add(new ActionContributionItem(action));

        public virtual void add(IContributionItem item)
        {
            if (allowItem(item)) doInsert(contributions.Count, item);
        }

        protected internal virtual bool allowItem(IContributionItem itemToAdd) => true;

        private void doInsert(int index, IContributionItem item)
        {
            contributions.Insert(index, item);
            item.setParent(this);
            itemAdded(item);
        }

        protected internal virtual void itemAdded(IContributionItem item) => markDirty();

        protected internal virtual void itemRemoved(IContributionItem item) => markDirty();

        public virtual void appendToGroup(string groupName, IAction action) => appendToGroup(groupName, new ActionContributionItem(action));

        /// <summary>Adds the item at the end of the group the named marker starts (before the next marker).</summary>
        public virtual void appendToGroup(string groupName, IContributionItem item)
        {
            int i = indexOfGroup(groupName);
            if (i < 0) throw new java.lang.IllegalArgumentException("Group not found: " + groupName);
            i++;
            while (i < contributions.Count && !contributions[i].isGroupMarker()) i++;
            if (allowItem(item)) doInsert(i, item);
        }

        private int indexOfGroup(string groupName) =>
            contributions.FindIndex(c => c.isGroupMarker() && c.getId() == groupName);

        public virtual IContributionItem find(string id) => id == null ? null : contributions.Find(c => id == c.getId());

        public virtual IContributionItem[] getItems() => contributions.ToArray();

        public virtual void insert(int index, IContributionItem item)
        {
            if (index > contributions.Count) throw new java.lang.IndexOutOfBoundsException("inserting " + item.getId() + " at " + index);
            if (allowItem(item)) doInsert(index, item);
        }

        public virtual bool isDirty()
        {
            if (dirty) return true;
            foreach (IContributionItem c in contributions) if (c.isDirty()) return true;
            return false;
        }

        public virtual void setDirty(bool dirty) { this.dirty = dirty; }

        public virtual bool isEmpty() => contributions.Count == 0;

        public virtual void markDirty() => setDirty(true);

        public virtual IContributionItem remove(string id)
        {
            IContributionItem item = find(id);
            return item == null ? null : remove(item);
        }

        public virtual IContributionItem remove(IContributionItem item)
        {
            if (!contributions.Remove(item)) return null;
            itemRemoved(item);
            return item;
        }

        public virtual void removeAll()
        {
            IContributionItem[] items = getItems();
            contributions.Clear();
            foreach (IContributionItem item in items) item.dispose();
            markDirty();
        }

        public abstract void update(bool force);
    }
}
