// Stand-in for the K2 workflow server's REST service (<web service address>/K2Services/REST.svc), which the sidebar's
// K2 integration calls with the user's Windows sign-in (taken as given: the Store's signed-in user): the process
// definitions the Store keeps (<process>: full name, name, its first activity and that activity's actions), a process
// started on a SharePoint item (kept as an <instance>, with the folio and the data fields sent, and the worklist item
// its first activity gives the user), and a worklist item by serial number. A process that does not exist, or a
// worklist item that does not, is K2's Failure.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace SharePoint
{
    public partial class Server
    {
        private const string ProcessNs = "http://schemas.k2.com/process/d1";
        private const string WorklistNs = "http://schemas.k2.com/worklist/d1";

        private Reply K2(Request r, string path)
        {
            string call = path.Substring(path.IndexOf("/K2Services/REST.svc/", StringComparison.OrdinalIgnoreCase) + 21);
            if (call == "Process/Definitions" && r.Method == "GET")
                return new Reply("<ProcessDefinitions xmlns=\"" + ProcessNs + "\">" + string.Concat(Store.State.Elements("process").Select(p =>
                    "<ProcessDefinition FullName=\"" + Esc((string)p.Attribute("fullName")) + "\" Name=\"" + Esc((string)p.Attribute("name")) + "\" />")) + "</ProcessDefinitions>");
            Match start = Regex.Match(call, "^Process/Definitions\\((.+)\\)/StartInstance$");
            if (start.Success && r.Method == "POST")
            {
                XElement process = Store.State.Elements("process").FirstOrDefault(p => (string)p.Attribute("fullName") == start.Groups[1].Value);
                if (process == null) return K2Failure("The process " + start.Groups[1].Value + " does not exist.", 404);
                XElement sent = XElement.Parse(r.Body);
                int id = Store.State.Elements("instance").Select(i => (int)i.Attribute("id")).DefaultIfEmpty(0).Max() + 1;
                var instance = new XElement("instance", new XAttribute("id", id), new XAttribute("process", (string)process.Attribute("fullName")),
                    new XAttribute("folio", (string)sent.Attribute("Folio") ?? ""), new XAttribute("by", Store.Account(Store.Me)), new XAttribute("started", Store.Now),
                    sent.Elements().Where(e => e.Name.LocalName == "DataField").Select(f => new XElement("field", new XAttribute("name", (string)f.Attribute("Name")), f.Value)),
                    new XElement("task", new XAttribute("serial", id + "_1"), new XAttribute("to", Store.Account(Store.Me)), new XAttribute("activity", (string)process.Attribute("activity"))));
                Store.State.Add(instance);
                Store.Changed();
                return new Reply("<ProcessInstance xmlns=\"" + ProcessNs + "\" ID=\"" + id + "\" Folio=\"" + Esc((string)instance.Attribute("folio")) + "\" />");
            }
            Match item = Regex.Match(call, "^Worklist/Items\\(([^)]+)\\)$", RegexOptions.IgnoreCase);
            if (item.Success && r.Method == "GET")
            {
                XElement task = Store.State.Elements("instance").Elements("task").FirstOrDefault(t => (string)t.Attribute("serial") == Uri.UnescapeDataString(item.Groups[1].Value));
                if (task == null) return K2Failure("The worklist item " + item.Groups[1].Value + " does not exist.", 404);
                XElement instance = task.Parent;
                XElement process = Store.State.Elements("process").FirstOrDefault(p => (string)p.Attribute("fullName") == (string)instance.Attribute("process"));
                return new Reply("<WorklistItem xmlns=\"" + WorklistNs + "\" SerialNumber=\"" + Esc((string)task.Attribute("serial")) + "\" Status=\"Available\"><ProcessInstance ID=\"" +
                    (string)instance.Attribute("id") + "\" Name=\"" + Esc((string)process?.Attribute("name")) + "\" Folio=\"" + Esc((string)instance.Attribute("folio")) +
                    "\" /><ActivityInstanceDestination ProcInstID=\"" + (string)instance.Attribute("id") + "\" Name=\"" + Esc((string)task.Attribute("activity")) + "\" StartDate=\"" +
                    Esc((string)instance.Attribute("started")) + "\" /><Actions>" + string.Concat(((string)process?.Attribute("actions") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(a => "<Action Name=\"" + Esc(a) + "\" />")) + "</Actions></WorklistItem>");
            }
            return K2Failure("The call " + call + " is not served.", 404);
        }

        private static Reply K2Failure(string message, int status) => new Reply("<Failure><Message>" + Esc(message) + "</Message></Failure>", status);
    }
}
