/*
 * Gives each CSOM object an integer Id from a shared counter at construction and lets
 * XmlSerializer handle the listed subclasses through this base type. It also defines the relative
 * endpoint path for query requests.
 */
using ikvm.extensions;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;

namespace com.daltedor.contentlibrary {
    [XmlInclude(typeof(CSOMActionSetProperty))]
    [XmlInclude(typeof(CSOMObjectPath))]
    [XmlInclude(typeof(CSOMMethod))]
    [XmlInclude(typeof(CSOMObjectIdentityQuery))]
    [XmlInclude(typeof(CSOMConstructor))]
    [XmlInclude(typeof(CSOMPathStaticMethod))]
    [XmlInclude(typeof(CSOMPathStaticProperty))]
    public class CSOMObject {
        public const string CSOMEndPoint = "/_vti_bin/client.svc/ProcessQuery";

        /// <summary>
        /// Shared by all instances: ids start at 1 and rise per construction, so each object gets a
        /// distinct Id until deserialization overwrites it through the setter.
        /// </summary>
        private static int nextId = 1;
        public CSOMObject() {
            this.Id = CSOMObject.nextId++;
        }

        private int id;
        /// <summary>
        /// Written as an attribute. XmlSerializer omits it when the value is 0, which constructed
        /// objects never have.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int Id {
            get { return id; }
            set { id = value; }
        }
    }
}
