// Stand-in for Microsoft.Office.Interop.Outlook.UserProperty (the Outlook object model; Outlook is the host program).
namespace Microsoft.Office.Interop.Outlook
{
    public interface UserProperty
    {
        string Name { get; }
        OlUserPropertyType Type { get; }
        object Value { get; set; }
        void Delete();
    }

    public class UserPropertyClass : UserProperty
    {
        private readonly UserPropertiesClass _owner;

        internal UserPropertyClass(UserPropertiesClass owner, string name, OlUserPropertyType type)
        {
            _owner = owner;
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public OlUserPropertyType Type { get; }
        public object Value { get; set; }
        public void Delete() => _owner.List.Remove(this);
    }
}
