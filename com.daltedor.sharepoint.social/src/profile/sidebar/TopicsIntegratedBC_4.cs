/*
 * Dispose listener that disposes the card's collage tab through JUIUtil.safeDispose when the card
 * itself is disposed. The collage is created in the card's constructor.
 */
using java.lang;
using org.eclipse.swt.events;
using java.util;
using com.daltedor.common;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    internal class TopicsIntegratedBC_4 : Object, DisposeListener, org.eclipse.swt.@internal.SWTEventListener, EventListener
    {
        internal TopicsIntegratedBC _owner;

        internal TopicsIntegratedBC_4(TopicsIntegratedBC tibc)
        {
            _owner = tibc;
        }

        public virtual void widgetDisposed(DisposeEvent e)
        {
            JUIUtil.safeDispose(TopicsIntegratedBC.getCollage(_owner));
        }
    }
}
