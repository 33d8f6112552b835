/*
 * Supplies one shared list of the two boolean choices, "true" then "false", through the enum-style
 * value list it extends.
 */
namespace com.daltedor.sharepoint.sidebar.search.editor
{
    internal class BooleanPossibleValues : global::com.daltedor.sharepoint.sidebar.search.editor.EnumPossibleValues
    {
        public static global::com.daltedor.sharepoint.sidebar.search.editor.BooleanPossibleValues Default;

        /// <summary>
        /// The constructor is private, so Default is the only instance created.
        /// </summary>
        private BooleanPossibleValues(string[] values)
            : base(values)
        {
        }

        static BooleanPossibleValues()
        {
            Default = new global::com.daltedor.sharepoint.sidebar.search.editor.BooleanPossibleValues(new[]
                {
                    "true",
                    "false"
                });
        }
    }
}
