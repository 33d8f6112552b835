/*
 * Completion callback: done receives a result object, and failed reports failure without details.
 */
namespace com.daltedor.common
{
    public interface UICallback
    {
        void done(object obj);
        
        void failed();
    }
}
