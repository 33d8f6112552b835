/*
 * Named setting values, each held by one static field as an instance whose fixed name ToString
 * returns.
 */
namespace com.daltedor.contentlibrary
{
    public class RecordDeclerationSettings
    {
        private readonly string _name;
        
        public RecordDeclerationSettings(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Equals is not overridden, so comparisons go by reference, and a separately constructed
        /// instance with the same name will not equal these fields.
        /// </summary>
        public static RecordDeclerationSettings BlockEditAndDelete = new RecordDeclerationSettings("BlockEditAndDelete");
        public static RecordDeclerationSettings BlockDelete = new RecordDeclerationSettings("BlockDelete");
        public static RecordDeclerationSettings None = new RecordDeclerationSettings("None");
    }
}
