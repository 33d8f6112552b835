using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.Profile
{
    /// <summary>
    /// One value of a user profile property.
    /// </summary>
    [XmlType(Namespace = UserProfileService.Ns)]
    public class ValueData
    {
        public object Value { get; set; }
    }
}
