using System.ComponentModel;

namespace Daltedor.Harmony.AddIn
{
    /// <summary>
    ///  Explorer close event args
    /// </summary>
    public class ExplorerShutdown : CancelEventArgs
    {
        /// <summary>
        /// close event constructor
        /// </summary>
        public ExplorerShutdown() { }

        /// <summary>
        /// close event constructor
        /// </summary>
        /// <param name="cancel">Should the close operation be cancelled</param>
        public ExplorerShutdown(bool cancel) : base(cancel) { }
    }
}
