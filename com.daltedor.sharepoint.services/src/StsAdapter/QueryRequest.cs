using System.Xml.Serialization;

namespace com.daltedor.sharepoint.services.StsAdapter
{
    /// <summary>
    /// A DSP query: the DSQuery element sent to dspsts.asmx.
    /// </summary>
    [XmlType(Namespace = StsAdapter.Ns)]
    public class QueryRequest
    {
    }
}
