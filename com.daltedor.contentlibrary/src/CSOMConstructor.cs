/*
 * Serializable XML element named Constructor that carries one TypeId attribute beyond what
 * CSOMObject serializes. The parameterless constructor lets XmlSerializer create instances.
 */
using com.daltedor.contentlibrary.sharepoint.Utils;

namespace com.daltedor.contentlibrary
{
    [System.Xml.Serialization.XmlType("Constructor")]
    public class CSOMConstructor : CSOMObject
    {
        private string typeId;

        [System.Xml.Serialization.XmlAttribute]
        public string TypeId
        {
            get
            {
                return this.typeId;
            }
            set
            {
                this.typeId = value;
            }
        }

        public CSOMConstructor()
        {
        }
    }
}
