/*
 * Log levels as singletons compared by reference. The private constructor limits the levels to
 * these six instances, and they carry no name or ordering.
 */
namespace com.daltedor.utils.log {

    public class LogEnum {
        private LogEnum() {}

        public static readonly LogEnum No = new LogEnum();
        public static readonly LogEnum Info = new LogEnum();
        public static readonly LogEnum Warning = new LogEnum();
        public static readonly LogEnum Error = new LogEnum();
        public static readonly LogEnum Debug = new LogEnum();
        public static readonly LogEnum Failure = new LogEnum();
    }
}
