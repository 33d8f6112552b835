// Stand-in for java.lang.Process (the Java class library, served by IKVM in the product), over a .NET process, or over a
// .NET program run on a thread of its own (Runtime.exec).
namespace java.lang
{
    public class Process : Object
    {
        private readonly global::System.Diagnostics.Process _process;
        private readonly global::System.Threading.Thread _program;
        private int _exitCode;

        internal Process(global::System.Diagnostics.Process process) { _process = process; }

        // The program's Main on a thread of its own (STA, as Windows Forms programs declare it), in the caller's application
        // domain: the Windows stand-in answers for the Windows Forms windows of the domain that asks.
        internal Process(string[] cmdarray)
        {
            var args = new string[cmdarray.Length - 1];
            global::System.Array.Copy(cmdarray, 1, args, 0, args.Length);
            _program = new global::System.Threading.Thread(() =>
            {
                // A program that fails ends its own process only.
                try { _exitCode = global::System.AppDomain.CurrentDomain.ExecuteAssembly(cmdarray[0], args); }
                catch (global::System.Exception) { _exitCode = 1; }
            });
            _program.SetApartmentState(global::System.Threading.ApartmentState.STA);
            _program.Start();
        }

        public java.io.InputStream getInputStream() => new ikvm.io.InputStreamWrapper(_process?.StandardOutput.BaseStream ?? global::System.IO.Stream.Null);

        public int waitFor()
        {
            if (_process == null)
            {
                _program.Join();
                return _exitCode;
            }
            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void destroy()
        {
            if (_process == null) return;
            try { if (!_process.HasExited) _process.Kill(); }
            catch (global::System.InvalidOperationException) { }
        }
    }
}
