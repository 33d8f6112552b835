/*
 * Listener called on creation with DnDFileProvider entries, on start, on stat, open and copy
 * steps, and on failure with an exception.
 */
namespace com.daltedor.common
{
    public interface ItemPasteToNativeListener
    {
        
        void onCreation(object obj, DnDFileProvider[] ddfparr);
        
        void onStart(bool b);
        
        void onStat(int i);
        
        void onOpen(int i);
        
        void onCopyTo(int i);
        
        void onFailure(int i1, int i2, System.Exception t);
    }
}
