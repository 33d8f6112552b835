// Stand-in for org.eclipse.ui.XMLMemento (the Eclipse workbench): an IMemento kept as an XML document
using System.Xml;

namespace org.eclipse.ui
{
    public sealed class XMLMemento : java.lang.Object, IMemento
    {
        private readonly XmlDocument factory;
        private readonly XmlElement element;

        private XMLMemento(XmlDocument document, XmlElement element)
        {
            factory = document;
            this.element = element;
        }

        /// <summary>Reads a memento from XML; throws WorkbenchException when the text is no XML document.</summary>
        public static XMLMemento createReadRoot(java.io.Reader reader)
        {
            var text = new global::System.Text.StringBuilder();
            var buffer = new char[4096];
            try
            {
                int n;
                while ((n = reader.read(buffer, 0, buffer.Length)) > 0) text.Append(buffer, 0, n);
                var document = new XmlDocument();
                document.LoadXml(text.ToString());
                return new XMLMemento(document, document.DocumentElement);
            }
            catch (global::System.Exception e) when (e is XmlException || e is java.io.IOException)
            {
                throw new WorkbenchException("Could not read the XML memento", e);
            }
        }

        public static XMLMemento createWriteRoot(string type)
        {
            var document = new XmlDocument();
            XmlElement root = document.CreateElement(type);
            document.AppendChild(root);
            return new XMLMemento(document, root);
        }

        public IMemento createChild(string type)
        {
            XmlElement child = factory.CreateElement(type);
            element.AppendChild(child);
            return new XMLMemento(factory, child);
        }

        public IMemento[] getChildren(string type)
        {
            var result = new global::System.Collections.Generic.List<IMemento>();
            foreach (XmlNode n in element.ChildNodes)
                if (n is XmlElement e && e.Name == type) result.Add(new XMLMemento(factory, e));
            return result.ToArray();
        }

        public string getString(string key) => element.HasAttribute(key) ? element.GetAttribute(key) : null;

        public void putString(string key, string value)
        {
            if (value == null) return;
            element.SetAttribute(key, value);
        }

        /// <summary>Writes the whole document as XML.</summary>
        public void save(java.io.Writer writer)
        {
            var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = false };
            var text = new global::System.Text.StringBuilder();
            using (XmlWriter w = XmlWriter.Create(text, settings)) factory.Save(w);
            writer.write(text.ToString());
            writer.flush();
        }
    }
}
