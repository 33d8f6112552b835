using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// A user profile property with its values.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public class PropertyData
    {
        public bool IsValueChanged { get; set; }

        public string Name { get; set; }

        public ValueData[] Values { get; set; }
    }
}
