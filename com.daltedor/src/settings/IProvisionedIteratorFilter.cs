/*
 * Predicate over ProvisionedItem values, given to IProvisionedList.getIterator(filter) to decide
 * which items are accepted.
 */
namespace com.daltedor.settings
{
    public interface IProvisionedIteratorFilter
    {
        bool accept(ProvisionedItem item);
    }
}
