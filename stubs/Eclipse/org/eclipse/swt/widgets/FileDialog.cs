// Stand-in for org.eclipse.swt.widgets.FileDialog (open/save file chooser): the desktop's file dialog, Windows Forms'
// OpenFileDialog or SaveFileDialog (which Mono draws), shown modal with the title, filters, folder and name set; open()
// answers the path chosen (the first one of several), null when the user cancels.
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

        /// <summary>Returns the chosen path, or null when the user cancels. The names chosen (getFileNames) are in the
        /// folder getFilterPath answers.</summary>
        public virtual string open()
        {
            System.Windows.Forms.FileDialog dialog = (style & SWT.SAVE) != 0
                ? new System.Windows.Forms.SaveFileDialog { OverwritePrompt = false }
                : (System.Windows.Forms.FileDialog)new System.Windows.Forms.OpenFileDialog { Multiselect = (style & SWT.MULTI) != 0 };
            using (dialog)
            {
                dialog.Title = title;
                var filters = new System.Collections.Generic.List<string>();
                for (int i = 0; i < filterExtensions.Length; i++)
                    filters.Add((i < filterNames.Length ? filterNames[i] : filterExtensions[i]) + "|" + filterExtensions[i]);
                dialog.Filter = string.Join("|", filters);
                if (System.IO.Directory.Exists(filterPath ?? "")) dialog.InitialDirectory = filterPath;
                dialog.FileName = fileName ?? "";
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
                filterPath = System.IO.Path.GetDirectoryName(dialog.FileNames[0]);
                fileNames = System.Array.ConvertAll(dialog.FileNames, System.IO.Path.GetFileName);
                fileName = fileNames[0];
                return dialog.FileNames[0];
            }
        }
    }
}
