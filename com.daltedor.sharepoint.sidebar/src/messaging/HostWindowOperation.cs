/*
 * Passes a host-window request to a Listener stored in the sidebar properties under a context key,
 * running the call through UIMessageOperation's runInUI. The constructor parses two window values
 * and the key from the request.
 */
using org.eclipse.swt.@internal;
using ikvm.runtime;
using java.util.logging;
using com.daltedor.common;
using com.daltedor.utils;

namespace com.daltedor.sharepoint.sidebar.messaging
{
    public class HostWindowOperation : UIMessageOperation
    {
        private static readonly Logger Log = Logger.getLogger(typeof(HostWindowOperation).FullName);

        private LONG _windowListener;

        private LONG _window;

        private string _context;

        protected internal override void runInUI()
        {
            IProperties properties = _sidebar.getProperties();
            // A missing entry is logged and skipped, but a stored value that is not a Listener
            // makes the cast throw.
            Listener hostWindowHandler = (Listener)properties.getProperty(_context);
            if (hostWindowHandler == null)
            {
                Log.severe("Failed to find listener for context: " + _context);
                return;
            }
            hostWindowHandler.hostWindow(_windowListener, _window);
        }

        public HostWindowOperation(SideBarViewPart sidebar, IMessage message)
            : base(sidebar, message, 3)
        {
            // Parameters 0 and 1 go through ExtLONG.parseLONG, and parameter 2 is used unchanged
            // as the property key.
            _windowListener = ExtLONG.parseLONG(this.getParam(0));
            _window = ExtLONG.parseLONG(this.getParam(1));
            _context = this.getParam(2);
        }

        public interface Listener
        {
            void hostWindow(LONG windowListener, LONG window);
        }
    }
}
