using ikvm.@internal;
using org.eclipse.osgi.util;

namespace com.daltedor.sharepoint.sidebar.dialogs
{
    /// <summary>
    /// Localized texts of the visible-columns and column-filter dialogs. Besides the fields NLS
    /// fills, column names and descriptions are looked up by key in the same bundle
    /// ("&lt;column&gt;" and "&lt;column&gt;ColumnDescription").
    /// </summary>
    public class VisibleColumnsMessages : NLS
    {
        private const string BUNDLE_NAME = "com.daltedor.sharepoint.sidebar.dialogs.visiblecolumns";

        public static string DialogTitle;

        public static string DialogAdd;

        public static string DialogAddNewColumn;

        public static string DialogAddNewTitle;

        public static string DialogDuplicateColumn;

        public static string DialogDuplicateColumnTitle;

        public static string DialogMoveDown;

        public static string DialogMoveUp;

        public static string DialogRemove;

        public static string DialogWidht;

        public static string EmailHeaderDescription;

        public static string EmailHeaderOrListItemDescription;

        public static string FilterColumnDialogHeader;

        public static string FilterColumnDialogTitle;

        public static string VisibleColumnsDialogDescription;

        private static java.util.Properties _bundle;

        static VisibleColumnsMessages()
        {
            NLS.initializeMessages(BUNDLE_NAME, ClassLiteral<VisibleColumnsMessages>.Value);
        }

        private VisibleColumnsMessages()
        {
        }

        /// <summary>
        /// The bundle's text for the key, or null when the bundle has none.
        /// </summary>
        public static string getString(string key)
        {
            if (key == null)
                return null;
            lock (typeof(VisibleColumnsMessages))
            {
                if (_bundle == null)
                {
                    _bundle = new java.util.Properties();
                    java.io.InputStream input = ClassLiteral<VisibleColumnsMessages>.Value.getResourceAsStream("/" + BUNDLE_NAME.Replace('.', '/') + ".properties");
                    if (input != null)
                    {
                        try
                        {
                            _bundle.load(input);
                        }
                        finally
                        {
                            input.close();
                        }
                    }
                }
                return _bundle.getProperty(key);
            }
        }

        /// <summary>
        /// The localized display name of a built-in column, or null when the bundle has none.
        /// </summary>
        public static string getVisibleColumnDisplayName(string name)
        {
            return getString(name);
        }
    }
}
