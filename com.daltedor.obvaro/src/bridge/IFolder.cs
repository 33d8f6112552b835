/*
 * Declares a folder node with its identifiers, a follow flag, and child folders returned as an
 * array.
 */
namespace com.daltedor.obvaro.bridge
{
    public interface IFolder
    {
        string getName();

        string getFullName();

        string getEntryId();

        string getStoreId();

        bool hasChildren();

        bool isFollowed();

        IFolder[] getFolders();
    }
}
