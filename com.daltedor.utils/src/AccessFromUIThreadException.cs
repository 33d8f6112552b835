/*
 * Exception for network access from the UI thread; ToString appends the current stack trace when
 * the instance was never thrown and so has none.
 */
using System;
using System.Diagnostics;

namespace com.daltedor.utils {
    public class AccessFromUIThreadException : System.Exception {
        public AccessFromUIThreadException() : base("Attempt to access to network from UI thread.") {
        }

        public override string ToString() {
            if( StackTrace.NotEmpty() )
                return base.ToString();

            return base.ToString() + Environment.NewLine + new StackTrace();
        }
    }
}
