using System;
using System.Collections.Generic;
using System.Xml;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Reads the result packet of the search Query web method (urn:Microsoft.Search.Response):
    /// one row per Document. The columns are the union of what the documents carry: Title,
    /// Description, Date (as Modified), relevance (as Rank), Action/LinkUrl (as EncodedAbsUrl,
    /// its size as Size) and every Properties/Property by its Name. ID is read as an integer,
    /// Rank as a number, Modified as a date, all others as text.
    /// </summary>
    public sealed class SharePointSearchDataReader : SharePointDataReader
    {
        private sealed class Packet
        {
            public readonly List<Dictionary<string, string>> Rows = new List<Dictionary<string, string>>();
            public readonly List<string> Columns = new List<string>();
            public string Status;
            public SharePointListSchemaTable Schema;
        }

        private readonly List<Dictionary<string, string>> _rows;
        private int _index = -1;

        public SharePointSearchDataReader(string queryResponse, eSearchFor searchFor)
            : this(ReadPacket(queryResponse), searchFor)
        {
        }

        private SharePointSearchDataReader(Packet packet, eSearchFor searchFor)
            : base(packet.Schema, packet.Rows.Count)
        {
            _rows = packet.Rows;
            Status = packet.Status;
            SearchFor = searchFor;
        }

        /// <summary>The Status of the response, e.g. SUCCESS or ERROR_NO_RESPONSE.</summary>
        public string Status { get; private set; }

        public eSearchFor SearchFor { get; private set; }

        public override bool Read()
        {
            if (_index < _rows.Count)
                _index++;
            return _index < _rows.Count;
        }

        public override void Reset()
        {
            base.Reset();
            _index = -1;
        }

        public override bool IsDBNull(int ordinal)
        {
            return GetRawValue(ordinal) == null;
        }

        protected override string GetRawValue(int ordinal)
        {
            if (_index < 0 || _index >= _rows.Count)
                return null;
            string value;
            return _rows[_index].TryGetValue(GetName(ordinal), out value) ? value : null;
        }

        private static Packet ReadPacket(string xml)
        {
            var packet = new Packet();
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);

            foreach (XmlNode node in doc.GetElementsByTagName("Status", "*"))
            {
                packet.Status = node.InnerText;
                break;
            }

            foreach (XmlNode document in doc.GetElementsByTagName("Document", "*"))
            {
                var row = new Dictionary<string, string>(StringComparer.Ordinal);
                var relevance = document.Attributes["relevance"];
                if (relevance != null)
                    Set(packet, row, "Rank", relevance.Value);

                foreach (XmlNode child in document.ChildNodes)
                {
                    if (child.NodeType != XmlNodeType.Element)
                        continue;
                    switch (child.LocalName)
                    {
                        case "Action":
                            foreach (XmlNode link in child.ChildNodes)
                            {
                                if (link.LocalName != "LinkUrl")
                                    continue;
                                Set(packet, row, "EncodedAbsUrl", link.InnerText);
                                var size = link.Attributes["size"];
                                if (size != null)
                                    Set(packet, row, "Size", size.Value);
                            }
                            break;
                        case "Properties":
                            foreach (XmlNode property in child.ChildNodes)
                            {
                                if (property.NodeType != XmlNodeType.Element)
                                    continue;
                                string name = null, value = null;
                                foreach (XmlNode part in property.ChildNodes)
                                {
                                    if (part.LocalName == "Name")
                                        name = part.InnerText;
                                    else if (part.LocalName == "Value")
                                        value = part.InnerText;
                                }
                                if (!string.IsNullOrEmpty(name))
                                    Set(packet, row, name, value);
                            }
                            break;
                        case "Date":
                            Set(packet, row, "Modified", child.InnerText);
                            break;
                        default:
                            Set(packet, row, child.LocalName, child.InnerText);
                            break;
                    }
                }
                packet.Rows.Add(row);
            }

            packet.Schema = CreateSchema(packet.Columns);
            return packet;
        }

        private static void Set(Packet packet, Dictionary<string, string> row, string name, string value)
        {
            if (!packet.Columns.Contains(name))
                packet.Columns.Add(name);
            row[name] = value;
        }

        private static SharePointListSchemaTable CreateSchema(IEnumerable<string> columns)
        {
            var schema = new SharePointListSchemaTable();
            foreach (var name in columns)
            {
                var row = schema.NewRow();
                row[schema.NameColumn] = name;
                switch (name)
                {
                    case "ID":
                        row[schema.TypeColumn] = "Integer";
                        row[schema.DataTypeColumn] = typeof(int);
                        break;
                    case "Rank":
                        row[schema.TypeColumn] = "Number";
                        row[schema.DataTypeColumn] = typeof(double);
                        break;
                    case "Modified":
                        row[schema.TypeColumn] = "DateTime";
                        row[schema.DataTypeColumn] = typeof(DateTime);
                        break;
                    default:
                        row[schema.TypeColumn] = "Text";
                        row[schema.DataTypeColumn] = typeof(string);
                        break;
                }
                schema.Rows.Add(row);
            }
            return schema;
        }
    }
}
