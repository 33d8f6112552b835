/*
 * Ordered collection of ProvisionedListItem values that hands out iterators in three forms
 * (filtered, plain and full). It also removes an item, with a force flag, and reads or moves an
 * item's index.
 */
namespace com.daltedor.settings
{
    public interface IProvisionedList
    {
        IProvisionedListIterator getIterator(IProvisionedIteratorFilter filter);
        IProvisionedListIterator getIterator();
        IProvisionedListIterator getFullIterator();
        void removeItem(ProvisionedListItem item, bool force);
        void setItemIndex(ProvisionedListItem item, int index);
        int getItemIndex(ProvisionedListItem item);
    }
}
