using System;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// Data of a WindowCreateHandler event: the window that was created.
    /// </summary>
    public class NewWindowCreatedArgs : EventArgs
    {
        public NewWindowCreatedArgs(IntPtr window)
        {
            Window = window;
        }

        public IntPtr Window { get; private set; }
    }
}
