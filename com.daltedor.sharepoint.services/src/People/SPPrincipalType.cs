using System;
using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.People
{
    /// <summary>
    /// Kinds of principals the People service looks for.
    /// </summary>
    [Flags]
    [XmlType(Namespace = People.Ns)]
    public enum SPPrincipalType
    {
        None = 0,
        User = 1,
        DistributionList = 2,
        SecurityGroup = 4,
        SharePointGroup = 8,
        All = 15
    }
}
