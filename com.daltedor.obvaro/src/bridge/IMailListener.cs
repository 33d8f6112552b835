/*
 * Declares callbacks for the contacts of each message, tagged with an int source, and for the end
 * of collection.
 */
using com.daltedor.obvaro.data;

namespace com.daltedor.obvaro.bridge
{
    public interface IMailListener
    {
        void onDoneCollecting();

        void onMessage(int source, IContact[] contacts);
    }
}
