// Stand-in for java.lang.Process (the Java class library, served by IKVM in the product), over a .NET process.
namespace java.lang
{
    public class Process : Object
    {
        private readonly global::System.Diagnostics.Process _process;

        internal Process(global::System.Diagnostics.Process process) { _process = process; }

        public java.io.InputStream getInputStream() => new ikvm.io.InputStreamWrapper(_process.StandardOutput.BaseStream);

        public int waitFor()
        {
            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void destroy()
        {
            try { if (!_process.HasExited) _process.Kill(); }
            catch (global::System.InvalidOperationException) { }
        }
    }
}
