// Stand-in for org.eclipse.osgi.baseadaptor.bundlefile.BundleFile (Equinox base adaptor): the content of a bundle
// (a directory or an archive), read entry by entry.
namespace org.eclipse.osgi.baseadaptor.bundlefile
{
    public abstract class BundleFile : java.lang.Object
    {
        protected java.io.File basefile;

        protected BundleFile() { }
        protected BundleFile(java.io.File basefile) { this.basefile = basefile; }

        public abstract void close();
        public abstract bool containsDir(string dir);
        public virtual java.io.File getBaseFile() => basefile;
        public abstract BundleEntry getEntry(string path);
        public abstract java.util.Enumeration getEntryPaths(string path);
        public abstract java.io.File getFile(string path, bool nativeCode);
        public abstract void open();

        /// <summary>Runs the osgi.filepermissions.command (e.g. "chmod +rx [fullpath]") on an extracted file; without
        /// that property nothing is done.</summary>
        protected static void setPermissions(java.io.File file)
        {
            string command = java.lang.System.getProperty("osgi.filepermissions.command");
            if (command == null) return;
            string[] parts = command.Split(' ');
            string args = string.Join(" ", System.Linq.Enumerable.Select(System.Linq.Enumerable.Skip(parts, 1), p => p == "[fullpath]" ? "\"" + file.getAbsolutePath() + "\"" : p));
            try
            {
                using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(parts[0], args) { UseShellExecute = false }))
                    process.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception) { }
        }
    }
}
