/*
 * Event arguments carrying an Outlook window, set once in the constructor.
 */
using System;

namespace Daltedor.Harmony
{
    public class WindowCreatedArgs : EventArgs
    {
        public WindowCreatedArgs(IOutlookWindow window)
        {
            OutlookWindow = window;
        }

        public IOutlookWindow OutlookWindow { get; private set; }
    }
}
