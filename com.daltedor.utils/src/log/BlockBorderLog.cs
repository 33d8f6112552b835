/*
 * Starts a PerformanceChecker timing block and reports a start message through
 * Logger.WritePerformance as soon as it is constructed.
 */
namespace com.daltedor.utils.log {
    public class BlockBorderLog : PerformanceChecker {
        public BlockBorderLog(string msg, params object[] prms) : this(Utils.logFormat(msg, prms)) { }
        public BlockBorderLog(string msg) : base(msg)
        {
            Logger.WritePerformance("{0} started", msg);
        }
    }
}
