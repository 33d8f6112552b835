// Helper of the Outlook stand-in (no Outlook type): the stand-in's message file. SaveAs(olMSG) writes an item as
// XML (fields, recipients, attachments, properties); OpenSharedItem and embedded messages read it back.
// Text and HTML saves write the body only.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public static class MsgFile
    {
        public static void Write(OlItemClass item, string path, OlSaveAsType type)
        {
            if (type == OlSaveAsType.olTXT || type == OlSaveAsType.olRTF) File.WriteAllText(path, "Subject: " + item.Subject + "\r\n\r\n" + item.Body, Encoding.UTF8);
            else if (type == OlSaveAsType.olHTML) File.WriteAllText(path, item.HTMLBody, Encoding.UTF8);
            else File.WriteAllBytes(path, ToBytes(item));
        }

        public static byte[] ToBytes(OlItemClass item)
        {
            var x = new XElement("message",
                new XAttribute("class", (int)item.Class), new XAttribute("messageClass", item.MessageClass ?? ""),
                new XAttribute("sent", item.Sent), new XAttribute("format", (int)item.BodyFormat), new XAttribute("importance", (int)item.Importance),
                new XElement("subject", item.Subject), new XElement("categories", item.Categories),
                new XElement("body", item.Body), item.BodyFormat == OlBodyFormat.olFormatHTML ? new XElement("html", item.HTMLBody) : null,
                new XElement("sender", new XAttribute("name", item.SenderName ?? ""), new XAttribute("address", item.SenderEmailAddress ?? ""), new XAttribute("type", item.SenderEmailType ?? "")),
                Value("sentOn", item.SentOn), Value("received", item.ReceivedTime), Value("created", item.CreationTime),
                item.RecipientList.List.Cast<RecipientClass>().Select(r => new XElement("recipient", new XAttribute("name", r.Name ?? ""), new XAttribute("address", r.Entry?.SmtpAddress ?? ""), new XAttribute("type", r.Type))),
                item.AttachmentList.List.Cast<AttachmentClass>().Select(a => new XElement("attachment", new XAttribute("type", (int)a.Type),
                    new XAttribute("fileName", a.FileName ?? ""), new XAttribute("displayName", a.DisplayName ?? ""), new XAttribute("position", a.Position),
                    new XAttribute("pathName", a.PathName ?? ""), a.Content == null ? "" : Convert.ToBase64String(a.Content))),
                item.UserPropertyList.List.Cast<UserPropertyClass>().Select(p => Value("userProperty", p.Value, new XAttribute("name", p.Name), new XAttribute("propertyType", (int)p.Type))),
                item.Props.Values.Select(p => Value("property", p.Value, new XAttribute("name", p.Key))));
            return Encoding.UTF8.GetBytes(x.ToString());
        }

        public static OlItemClass Read(NameSpaceClass session, string path) => FromBytes(session, File.ReadAllBytes(path));

        public static OlItemClass FromBytes(NameSpaceClass session, byte[] bytes)
        {
            XElement x;
            try { x = XElement.Parse(Encoding.UTF8.GetString(bytes)); }
            catch (System.Xml.XmlException e) { throw new InvalidDataException("Not a message file.", e); }
            var itemClass = (OlObjectClass)(int)x.Attribute("class");
            var item = itemClass == OlObjectClass.olAppointment ? (OlItemClass)new AppointmentItemClass(session) : new MailItemClass(session) { Class = itemClass };
            item.MessageClass = (string)x.Attribute("messageClass");
            item.Subject = (string)x.Element("subject");
            item.Categories = (string)x.Element("categories");
            if (x.Element("html") != null) item.HTMLBody = (string)x.Element("html");
            else item.Body = (string)x.Element("body");
            item.BodyFormat = (OlBodyFormat)(int)x.Attribute("format");
            item.Importance = (OlImportance)(int)x.Attribute("importance");
            item.Sent = (bool)x.Attribute("sent");
            var sender = x.Element("sender");
            item.SenderName = (string)sender.Attribute("name");
            item.SenderEmailAddress = (string)sender.Attribute("address");
            item.SenderEmailType = (string)sender.Attribute("type");
            item.SentOn = (DateTime)ValueOf(x.Element("sentOn"));
            item.ReceivedTime = (DateTime)ValueOf(x.Element("received"));
            item.CreationTime = (DateTime)ValueOf(x.Element("created"));
            foreach (var r in x.Elements("recipient"))
            {
                var address = (string)r.Attribute("address");
                item.RecipientList.AddEntry(address.Length > 0 ? session.AddressEntryFor((string)r.Attribute("name"), address) : null, (string)r.Attribute("name"), (int)r.Attribute("type"));
            }
            foreach (var a in x.Elements("attachment"))
                item.AttachmentList.List.Add(new AttachmentClass(item.AttachmentList, (OlAttachmentType)(int)a.Attribute("type"), (string)a.Attribute("fileName"),
                    (string)a.Attribute("displayName"), a.Value.Length == 0 ? null : Convert.FromBase64String(a.Value), NullIfEmpty((string)a.Attribute("pathName")), (int)a.Attribute("position")));
            foreach (var p in x.Elements("userProperty"))
                item.UserPropertyList.Add((string)p.Attribute("name"), (OlUserPropertyType)(int)p.Attribute("propertyType")).Value = ValueOf(p);
            foreach (var p in x.Elements("property")) item.Props.SetProperty((string)p.Attribute("name"), ValueOf(p));
            return item;
        }

        private static string NullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;

        private static XElement Value(string name, object value, params XAttribute[] attributes)
        {
            var (kind, text) = value is byte[] b ? ("x", Convert.ToBase64String(b))
                : value is DateTime t ? ("t", t.ToString("o"))
                : value is bool f ? ("b", f.ToString())
                : value is int i ? ("i", i.ToString(CultureInfo.InvariantCulture))
                : value is double d ? ("d", d.ToString("R", CultureInfo.InvariantCulture))
                : value == null ? ("n", "") : ("s", Convert.ToString(value, CultureInfo.InvariantCulture));
            return new XElement(name, attributes, new XAttribute("kind", kind), text);
        }

        private static object ValueOf(XElement e)
        {
            var text = e.Value;
            switch ((string)e.Attribute("kind"))
            {
                case "x": return Convert.FromBase64String(text);
                case "t": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                case "b": return bool.Parse(text);
                case "i": return int.Parse(text, CultureInfo.InvariantCulture);
                case "d": return double.Parse(text, CultureInfo.InvariantCulture);
                case "n": return null;
                default: return text;
            }
        }
    }
}
