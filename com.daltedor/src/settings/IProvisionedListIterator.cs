/*
 * Cursor over ProvisionedListItem values: moveNext advances and returns a bool, and getCurrent
 * reads the item at the cursor.
 */
namespace com.daltedor.settings
{
    public interface IProvisionedListIterator
    {
        bool moveNext();
        ProvisionedListItem getCurrent();
    }
}
