/*
 * Declares a receiver for IMessage objects, called once per message.
 */
using com.daltedor.common;
using ikvm.@internal;

namespace com.daltedor.sharepoint.sidebar.messaging {
    public interface MessageHandler {
        void onMessage(com.daltedor.common.IMessage arg0);
    }
}
