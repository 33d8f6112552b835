// Stand-in for Microsoft.Office.Interop.Outlook.ItemProperty (the Outlook object model; Outlook is the host program).
using System.Reflection;

namespace Microsoft.Office.Interop.Outlook
{
    public interface ItemProperty
    {
        string Name { get; }
        object Value { get; set; }
        void Delete();
    }

    public class ItemPropertyClass : ItemProperty
    {
        private readonly OlItemClass _item;
        private readonly PropertyInfo _field;
        private readonly UserProperty _user;

        internal ItemPropertyClass(OlItemClass item, PropertyInfo field, UserProperty user)
        {
            _item = item;
            _field = field;
            _user = user;
        }

        public string Name => _user?.Name ?? _field.Name;

        public object Value
        {
            get => _user != null ? _user.Value : _field.GetValue(_item, null);
            set { if (_user != null) _user.Value = value; else _field.SetValue(_item, value, null); }
        }

        /// <summary>Only user properties can be deleted.</summary>
        public void Delete()
        {
            if (_user == null) throw new System.InvalidOperationException("The built-in property " + Name + " cannot be deleted.");
            _user.Delete();
        }
    }
}
