/*
 * Subclasses an inspector's top-level window and filters its messages for that
 * InspectorInterceptor. It can swallow commands, calls ResetClose when the window moves to a
 * negative coordinate, and briefly re-enables a disabled window while a focus or activation
 * message is processed.
 */
using System.Windows.Forms;
using Daltedor.Native;

namespace Daltedor.Harmony.AddIn
{
    internal class ResetCloseNativeWindowHelper : DisposableNativeWindow
    {
        private const int WM_COMMAND = 0x0111;
        private const int WM_MOVE = 0x0003;
        private const int WM_SETFOCUS = 0x0007;

        public ResetCloseNativeWindowHelper( InspectorInterceptor interceptor )
            : base( interceptor.TopLevelWindow )
        {
            _interceptor = interceptor;
        }

        private readonly InspectorInterceptor _interceptor;

        protected override void WndProc( ref Message m )
        {
            // Returning without calling base.WndProc drops the command, so the window never acts
            // on it.
            if (m.Msg == WM_COMMAND && _interceptor.IfCancelCommand((int)m.WParam))
            {
                return;
            }

            // LParam holds x in the low word and y in the high word as signed 16-bit values. For
            // example, 0xFFF60010 gives x 16 and y -10, which triggers ResetClose.
            if (m.Msg == WM_MOVE && (unchecked((short)((long)m.LParam & 0xFFFF)) < 0 || unchecked((short)(((long)m.LParam >> 16) & 0xFFFF)) < 0))
                _interceptor.ResetClose();

            bool reEnable = false;
            bool activate;
            bool mouseActivate = m.Msg == WM_SETFOCUS;
            bool activating = Win32Utils.IsActivatingMessage( m, out activate );
            // The window is disabled again only after base processing, so it handles the message
            // while enabled and ends up back in its disabled state.
            if ((mouseActivate || activating) && _interceptor.WindowDisabled)
            {
                reEnable = true;
                _interceptor.EnableWindow();
            }

            base.WndProc( ref m );

            if ( reEnable )
                _interceptor.DisableWindow();
        }
    }
}
