using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.People
{
    /// <summary>
    /// A user or group found by the People service.
    /// </summary>
    [XmlType(Namespace = People.Ns)]
    public class PrincipalInfo
    {
        public string AccountName { get; set; }

        public int UserInfoID { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public string Department { get; set; }

        public string Title { get; set; }

        public PrincipalInfo[] MoreMatches { get; set; }

        public SPPrincipalType PrincipalType { get; set; }
    }
}
