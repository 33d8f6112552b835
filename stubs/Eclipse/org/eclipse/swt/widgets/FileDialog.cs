// Stand-in for org.eclipse.swt.widgets.FileDialog (open/save file chooser; with no desktop to ask, open() answers
// as a cancelled dialog).
namespace org.eclipse.swt.widgets
{
    public class FileDialog : Dialog
    {
        private string[] filterNames = new string[0], filterExtensions = new string[0], fileNames = new string[0];
        private string filterPath = "", fileName = "";
        public FileDialog(Shell parent, int style) : base(parent, style) { }

        public virtual string[] getFileNames() => fileNames;
        public virtual string getFilterPath() => filterPath;

        public virtual void setFileName(string @string) { fileName = @string; }
        public virtual void setFilterExtensions(string[] extensions) { filterExtensions = extensions; }
        public virtual void setFilterNames(string[] names) { filterNames = names; }
        public virtual void setFilterPath(string @string) { filterPath = @string; }

        /// <summary>Returns the chosen path, or null when the user cancels (always, here).</summary>
        public virtual string open()
        {
            fileNames = new string[0];
            return null;
        }
    }
}
