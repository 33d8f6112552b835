// The stand-in server's taxonomy client service (_vti_bin/TaxonomyClientService.asmx), GetTermSets: the term sets the
// Store keeps (<termset id store name changed> with its <term id label parent> elements) asked for by term store and
// term set id, each with its terms (labels, parent, path) in the export format SharePoint answers with; a set whose
// change time the client already has (its time stamp) is not sent again. The client object model's GetTermsById (Rest.cs)
// finds terms here too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private const string TaxonomyNs = "http://schemas.microsoft.com/sharepoint/taxonomy/soap/";

        private Reply Taxonomy(string method, XElement call)
        {
            if (method != "GetTermSets") return NotFound;
            string[] stores = XElement.Parse(P(call, "sharedServiceIds")).Elements().Select(e => e.Value).ToArray();
            string[] sets = XElement.Parse(P(call, "termSetIds")).Elements().Select(e => e.Value).ToArray();
            string[] stamps = XElement.Parse(P(call, "clientTimeStamps")).Elements().Select(e => e.Value).ToArray();
            string container = "", times = "";
            for (int i = 0; i < sets.Length; i++)
            {
                XElement set = Store.State.Elements("termset").FirstOrDefault(s => Guid.Parse((string)s.Attribute("id")) == Guid.Parse(sets[i]) &&
                                                                                    Guid.Parse((string)s.Attribute("store")) == Guid.Parse(stores[Math.Min(i, stores.Length - 1)]));
                if (set == null) return Fault("The term set " + sets[i] + " does not exist in the term store.", "0x80131500");
                string id = (string)set.Attribute("id"), name = (string)set.Attribute("name"), changed = (string)set.Attribute("changed");
                times += "<TS Id=\"" + Esc(id) + "\" Time=\"" + Esc(changed) + "\" />";
                if (i < stamps.Length && stamps[i] == changed) continue;
                container += "<TS a9=\"" + Esc(id) + "\" a12=\"" + Esc(name) + "\" a11=\"\" a16=\"true\" a17=\"true\" a68=\"\" />" + string.Concat(set.Elements("term").Select(t =>
                    "<T a9=\"" + Esc((string)t.Attribute("id")) + "\"><LS><TL a32=\"" + Esc((string)t.Attribute("label")) + "\" a31=\"true\" /></LS><TMS><TM a24=\"" + Esc(id) +
                    "\" a12=\"" + Esc(name) + "\" a40=\"" + Esc(TermPath(set, t)) + "\" a17=\"true\"" +
                    ((string)t.Attribute("parent") == null ? "" : " a25=\"" + Esc((string)t.Attribute("parent")) + "\"") + " /></TMS></T>"));
            }
            return Soap(method, "<GetTermSetsResult>" + Esc("<Container><TermStore>" + container + "</TermStore></Container>") + "</GetTermSetsResult>" +
                                "<serverTermSetTimeStampXml>" + Esc("<TSs>" + times + "</TSs>") + "</serverTermSetTimeStampXml>", TaxonomyNs);
        }

        // The client object model's GetTermsById on the term store: the terms of its term sets with those ids, in the
        // order asked, and their collection as a Query returns it (ids in the "/Guid(...)/" form, with the term set).
        private XElement[] TermsById(IEnumerable<string> ids) =>
            ids.SelectMany(id => Store.State.Elements("termset").Elements("term").Where(t => Guid.Parse((string)t.Attribute("id")) == Guid.Parse(id))).ToArray();

        private static string TermCollection(XElement[] terms) =>
            "{\"_ObjectType_\":\"SP.Taxonomy.TermCollection\",\"_Child_Items_\":[" + string.Join(",", terms.Select(t =>
                "{\"_ObjectType_\":\"SP.Taxonomy.Term\",\"Id\":" + Js("/Guid(" + Guid.Parse((string)t.Attribute("id")) + ")/") + ",\"Name\":" + Js((string)t.Attribute("label")) +
                ",\"Description\":\"\",\"PathOfTerm\":" + Js(TermPath(t.Parent, t)) + ",\"TermSet\":{\"_ObjectType_\":\"SP.Taxonomy.TermSet\",\"Id\":" +
                Js("/Guid(" + Guid.Parse((string)t.Parent.Attribute("id")) + ")/") + ",\"Name\":" + Js((string)t.Parent.Attribute("name")) + "}}")) + "]}";

        // The labels from the set's top term down to the term, separated by ';'.
        private static string TermPath(XElement set, XElement term)
        {
            XElement parent = set.Elements("term").FirstOrDefault(t => (string)t.Attribute("id") == (string)term.Attribute("parent"));
            return (parent == null ? "" : TermPath(set, parent) + ";") + (string)term.Attribute("label");
        }
    }
}
