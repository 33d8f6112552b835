/*
 * Declares a mail source that takes listeners and collects messages starting from a given date.
 */
namespace com.daltedor.obvaro.bridge
{
    public interface IMailBridge
    {
        void addListener(IMailListener collector);

        void collectFrom(object startDateObject);
    }
}
