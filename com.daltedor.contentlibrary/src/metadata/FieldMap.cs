/*
 * Translates an integer field code to a string by delegating to one shared IFieldMapper, an
 * SpFieldMap created on first access to Instance.
 */
using com.daltedor.contentlibrary.sharepoint;

namespace com.daltedor.contentlibrary.metadata
{
    /// <summary>
    /// This is a singleton class.
    /// </summary>

    public class FieldMap {
		private static IFieldMapper _instance;

        internal static IFieldMapper Instance {
            get {
                if (_instance == null) {
                    _instance = new SpFieldMap();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each call goes through Instance, so the mapper exists before it is used.
        /// </summary>
        public static string Map(int field) {
            return Instance.Map(field);
        }
    }
}
