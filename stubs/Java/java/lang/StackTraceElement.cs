// Stand-in for java.lang.StackTraceElement (the Java class library, served by IKVM in the product).
using System.Collections.Generic;
using System.Diagnostics;

namespace java.lang
{
    public sealed class StackTraceElement : Object
    {
        private readonly string _class, _method, _file;
        private readonly int _line;

        public StackTraceElement(string declaringClass, string methodName, string fileName, int lineNumber)
        {
            _class = declaringClass; _method = methodName; _file = fileName; _line = lineNumber;
        }

        public string getClassName() => _class;
        public string getMethodName() => _method;
        public string getFileName() => _file;
        public int getLineNumber() => _line;

        public override string toString() =>
            _class + "." + _method + "(" + (_file == null ? "Unknown Source" : _line >= 0 ? _file + ":" + _line : _file) + ")";

        internal static StackTraceElement[] from(global::System.Exception e) => from(new StackTrace(e, true));

        internal static StackTraceElement[] from(StackTrace trace)
        {
            var list = new List<StackTraceElement>();
            foreach (var frame in trace.GetFrames() ?? new StackFrame[0])
            {
                var m = frame.GetMethod();
                if (m == null) continue;
                string cls = m.DeclaringType == null ? "" : Class.forType(m.DeclaringType).getName();
                int line = frame.GetFileLineNumber();
                list.Add(new StackTraceElement(cls, m.Name, global::System.IO.Path.GetFileName(frame.GetFileName()), line == 0 ? -1 : line));
            }
            return list.ToArray();
        }
    }
}
