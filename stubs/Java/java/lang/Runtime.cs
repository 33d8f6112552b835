// Stand-in for java.lang.Runtime (the Java class library, served by IKVM in the product).
namespace java.lang
{
    public class Runtime : Object
    {
        private static readonly Runtime _runtime = new Runtime();
        private Runtime() { }

        public static Runtime getRuntime() => _runtime;

        public Process exec(string command)
        {
            var tokens = new java.util.StringTokenizer(command);
            var parts = new string[tokens.countTokens()];
            for (int i = 0; i < parts.Length; i++) parts[i] = tokens.nextToken();
            return exec(parts);
        }

        public Process exec(string[] cmdarray)
        {
            if (cmdarray == null || cmdarray.Length == 0) throw new IllegalArgumentException("Empty command");
            if (isProgram(cmdarray[0])) return new Process(cmdarray);
            var psi = new global::System.Diagnostics.ProcessStartInfo(cmdarray[0])
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            var args = new global::System.Text.StringBuilder();
            for (int i = 1; i < cmdarray.Length; i++)
            {
                if (i > 1) args.Append(' ');
                args.Append(quote(cmdarray[i]));
            }
            psi.Arguments = args.ToString();
            try { return new Process(global::System.Diagnostics.Process.Start(psi)); }
            catch (global::System.ComponentModel.Win32Exception e) { throw new java.io.IOException("Cannot run program \"" + cmdarray[0] + "\": " + e.Message, e); }
        }

        // A .NET program (a managed .exe) off Windows: the Windows stand-in's desktop is this process's, so the program runs
        // on a thread of this process (java.lang.Process), where the caller sees its windows.
        private static bool isProgram(string file)
        {
            if (global::System.IO.Path.DirectorySeparatorChar == '\\' || !file.EndsWith(".exe", global::System.StringComparison.OrdinalIgnoreCase) || !global::System.IO.File.Exists(file)) return false;
            try { return global::System.Reflection.AssemblyName.GetAssemblyName(file) != null; }
            catch (global::System.BadImageFormatException) { return false; }
        }

        private static string quote(string arg) =>
            arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0 ? arg : "\"" + arg.Replace("\"", "\\\"") + "\"";

        public void gc() => global::System.GC.Collect();
        public void exit(int status) => global::System.Environment.Exit(status);
    }
}
