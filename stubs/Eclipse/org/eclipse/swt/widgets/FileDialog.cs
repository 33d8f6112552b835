// Stand-in for org.eclipse.swt.widgets.FileDialog (open/save file chooser; with no desktop to ask, open() answers
// as a cancelled dialog).
namespace org.eclipse.swt.widgets
{
    public class FileDialog : Dialog
    {
        private string[] filterNames = new string[0], filterExtensions = new string[0], fileNames = new string[0];
        private string filterPath = "", fileName = "";
        private int filterIndex = -1;
        private bool overwrite;

        public FileDialog(Shell parent) : this(parent, SWT.APPLICATION_MODAL) { }
        public FileDialog(Shell parent, int style) : base(parent, style) { }

        public virtual string getFileName() => fileName;
        public virtual string[] getFileNames() => fileNames;
        public virtual string[] getFilterExtensions() => filterExtensions;
        public virtual int getFilterIndex() => filterIndex;
        public virtual string[] getFilterNames() => filterNames;
        public virtual string getFilterPath() => filterPath;
        public virtual bool getOverwrite() => overwrite;

        public virtual void setFileName(string @string) { fileName = @string; }
        public virtual void setFilterExtensions(string[] extensions) { filterExtensions = extensions; }
        public virtual void setFilterIndex(int index) { filterIndex = index; }
        public virtual void setFilterNames(string[] names) { filterNames = names; }
        public virtual void setFilterPath(string @string) { filterPath = @string; }
        public virtual void setOverwrite(bool overwrite) { this.overwrite = overwrite; }

        /// <summary>Returns the chosen path, or null when the user cancels (always, here).</summary>
        public virtual string open()
        {
            fileNames = new string[0];
            return null;
        }
    }
}
