/*
 * Callback that receives a site connection event identified by a string ID.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentSiteConnectionEvent {
    void onEvent(String eventId);
}
}
