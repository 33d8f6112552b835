/*
 * Parses an XML term-set export, reports each term to an ITermSetData sink and keeps the term
 * set's own properties on this object. Read clears the terms collected so far and opens a reading
 * session on the sink. It then walks the XML, loads each TS or T start element as a node and hands
 * it to SetTermSetProperties or AddTerm. Finally it closes the session and returns the terms
 * added. If the sink also implements ICustomTermSetData, the order, merged ids, parent id and set
 * name go through that interface as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using com.daltedor.obvaro.data;

namespace com.daltedor.sharepoint.services
{
    public class SharePointTermSetData
    {
        /// <summary>
        /// Parent id given to terms whose TM node has no a25 attribute.
        /// </summary>
        public const string EmptyGuid = "00000000-0000-0000-0000-000000000000";

        private readonly ITermSetData _termSetData;
        private readonly ICustomTermSetData _customTermSetData;
        private readonly List<ITermData> _termIds = new List<ITermData>();

        public SharePointTermSetData(ITermSetData termSetData)
        {
            _termSetData = termSetData;
            // Null when the sink lacks the custom interface, so every extended call below is
            // skipped.
            _customTermSetData = _termSetData as ICustomTermSetData;
        }

        public ITermData[] Read(string input)
        {
            return Read(new StringReader(input));
        }

        public ITermData[] Read(TextReader input)
        {
            // The list is cleared on every call, so the returned array holds only terms from this
            // input.
            _termIds.Clear();
            _termSetData.startReadingSession();
            XmlTextReader reader = new XmlTextReader(input);
            // With no resolver, external DTDs and entities referenced by the input are not
            // fetched.
            reader.XmlResolver = null;
            bool readNext = true;
            // ReadNode already leaves the reader on the node after the element it consumed.
            // readNext = false makes this condition short-circuit, so Read is not called and that
            // following node is not skipped.
            while (!readNext || reader.Read())
            {
                readNext = true;
                if (reader.IsStartElement())
                {
                    String name = reader.Name;
                    switch (name)
                    {
                        case "TS":
                            // The whole TS subtree is consumed here, so any T elements nested
                            // inside it are not added as terms.
                            SetTermSetProperties(ReadNode(reader));
                            readNext = false;
                            continue;
                        case "T":
                            AddTerm(ReadNode(reader));
                            readNext = false;
                            continue;
                    }
                }
            }
            _termSetData.endReadingSession();
            return _termIds.ToArray();
        }

        private XmlNode ReadNode(XmlReader container)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Reads the current element with its entire subtree and advances the reader past its
            // end tag.
            XmlNode node = doc.ReadNode(container);
            return node;
        }

        //
        // TERM SET PROPERTIES
        //

        public string Id { get; private set; }

        public string Name { get; private set; }

        public bool AvailableForTagging { get; private set; }

        public string ContactEmail { get; private set; }

        public string Description { get; private set; }

        public bool SubmissionPolicy { get; private set; }

        /// <summary>
        /// Returns null when the node, its attribute collection or the named attribute is missing.
        /// </summary>
        private string GetValueForAttribute(XmlNode node, string name)
        {
            if (node == null || node.Attributes == null)
            {
                return null;
            }
            XmlAttribute atr = node.Attributes[name];
            return atr == null ? null : atr.Value;
        }

        /// <summary>
        /// The default survives only a missing attribute. An unparsable value makes TryParse write
        /// false, so a16="yes" yields false even when the default is true.
        /// </summary>
        private static bool GetBoolValueForAttribute(XmlNode node, string name, bool defaultValue)
        {
            bool boolValue = defaultValue;
            if (node == null || node.Attributes == null)
            {
                return boolValue;
            }
            XmlAttribute atr = node.Attributes[name];
            if (atr != null && atr.Value != null)
                Boolean.TryParse(atr.Value, out boolValue);
            return boolValue;
        }

        /// <summary>
        /// As with booleans, an unparsable value gives 0 rather than the default. For example,
        /// a72="x" gives order 0, not -1.
        /// </summary>
        private static int GetIntValueForAttribute(XmlNode node, string name, int defaultValue)
        {
            int intValue = defaultValue;
            if (node == null || node.Attributes == null)
            {
                return intValue;
            }
            XmlAttribute atr = node.Attributes[name];
            if (atr != null && atr.Value != null)
                Int32.TryParse(atr.Value, out intValue);
            return intValue;
        }

        //SPTerm
        private void AddTerm(XmlNode term)
        {
            string termId = GetValueForAttribute(term, "a9");
            XmlNodeList termLabelNodes = term.SelectNodes("LS/TL");
            XmlNode termDescription = term.SelectSingleNode("DS/TD");
            XmlNode termName = term.SelectSingleNode("TMS/TM");
            XmlNodeList mergedInNodeList = term.SelectNodes("MIS/MI");
            // A term without an id, labels or a TM node is dropped silently and is not returned.
            if (termId == null || termLabelNodes == null || termLabelNodes.Count == 0 || termName == null)
            {
                return;
            }
            string termDescriptionText = termDescription == null ? string.Empty : GetValueForAttribute(termDescription, "a11");
            var syonyms = new List<string>();
            string name = null;
            // Labels without a32 are ignored. If several labels are marked default, the last one
            // becomes the name. All other labels become synonyms.
            foreach (XmlNode term_label_node in termLabelNodes)
            {
                string title = GetValueForAttribute(term_label_node, "a32");
                if (title == null)
                {
                    continue;
                }
                bool isDefault = GetBoolValueForAttribute(term_label_node, "a31", false);
                if (isDefault)
                {
                    name = title;
                }
                else
                {
                    syonyms.Add(title);
                }
            }

            // Without a default label the term is dropped.
            if (name == null)
            {
                return;
            }
            int order = GetIntValueForAttribute(term, "a72", -1);
            // Semicolons become colons, so "a;b;c" is passed on as "a:b:c". A missing a40 gives an
            // empty string.
            string id = (GetValueForAttribute(termName, "a40") ?? string.Empty).Replace(';', ':');
            bool available = GetBoolValueForAttribute(termName, "a17", true);
            string parentId = GetValueForAttribute(termName, "a25") ?? EmptyGuid;
            List<string> mergedFromTermIdList = new List<string>();
            if (null != mergedInNodeList)
            {
                foreach (XmlNode mergedInNode in mergedInNodeList)
                {
                    string mergedInTermId = GetValueForAttribute(mergedInNode, "a9");
                    if (null != mergedInTermId)
                        mergedFromTermIdList.Add(mergedInTermId);
                }
            }
            string guid = GetValueForAttribute(termName, "a12") ?? string.Empty;
            ITermData termData = _termSetData.addTerm(guid, termId, name, id, termDescriptionText, available);
            if (null != _customTermSetData)
            {
                // The cast relies on a custom sink returning ICustomTermData from addTerm.
                ICustomTermData customTermData = (ICustomTermData)termData;
                _customTermSetData.setOrder(customTermData, order);
                foreach (string mergedTermId in mergedFromTermIdList)
                    _customTermSetData.addMergedTerm(customTermData, mergedTermId);
                _customTermSetData.setParentId(customTermData, parentId);
            }
            // Synonyms are set after the custom properties, and only then is the term recorded for
            // the result.
            _termSetData.setSynonyms(termData, syonyms.ToArray());
            _termIds.Add(termData);
        }

        private void SetTermSetProperties(XmlNode termSetNode)
        {
            // Missing text attributes become empty strings, while the missing flags a16 and a17
            // default to true.
            Id = GetValueForAttribute(termSetNode, "a9") ?? string.Empty;
            Description = GetValueForAttribute(termSetNode, "a11") ?? string.Empty;
            Name = GetValueForAttribute(termSetNode, "a12") ?? string.Empty;
            bool submissionPolicy = GetBoolValueForAttribute(termSetNode, "a16", true);
            SubmissionPolicy = submissionPolicy;
            bool availableForTagging = GetBoolValueForAttribute(termSetNode, "a17", true);
            AvailableForTagging = availableForTagging;
            ContactEmail = GetValueForAttribute(termSetNode, "a68") ?? string.Empty;
            // The set name reaches the sink only through the custom interface.
            if (_customTermSetData != null)
                _customTermSetData.setName(Name);
        }
    }
}
