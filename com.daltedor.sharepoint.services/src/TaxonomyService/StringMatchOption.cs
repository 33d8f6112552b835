using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// How GetTermsByLabel matches the label.
    /// </summary>
    [XmlType(Namespace = TaxonomyService.Ns)]
    public enum StringMatchOption
    {
        StartsWith,
        ExactMatch
    }
}
