/*
 * Measures elapsed wall-clock time in milliseconds. The constructor records the start time.
 * getTimeDiff returns the milliseconds since then, and printTime writes that figure to standard
 * output after a message.
 */
namespace com.daltedor.common
{
    public class TimeTracker : java.lang.Object
    {
        internal long _start;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(18)]
        public virtual long getTimeDiff()
        {
            // The start is never reset, so each call measures from construction. Repeated calls
            // give growing totals, not lap times.
            return java.lang.System.currentTimeMillis() - _start;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 141, 130, 137, 108 })]
        public TimeTracker()
        {
            _start = java.lang.System.currentTimeMillis();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 98, 127, 19 })]
        public virtual void printTime(string msg)
        {
            // The output is the message, a colon and the elapsed milliseconds, for example "load:
            // 120". A null message prints as "null".
            java.lang.System.@out.println(new java.lang.StringBuilder().append(java.lang.String.valueOf(msg)).append(": ").append(getTimeDiff()).toString());
        }
    }
}
