// Helper of the Outlook stand-in (no Outlook type): the stand-in's message file, SaveAs(olMSG)'s and a dragged item's.
// A compound file, as an Outlook message file (MS-OXMSG) is: its property stream with the fixed-length properties and a
// stream "__substg1.0_<id><type>" per string or binary property, of those the property accessor answers among the
// ones a reader of message files reads (no recipient or attachment storages); and the whole item as XML (fields,
// recipients, attachments, properties) in a stream of the stand-in's own, which OpenSharedItem, embedded messages and
// Redemption's GetMessageFromMsgFile read back. Text and HTML saves write the body only.
using System;
using System.Collections.Generic;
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

        // The stand-in's own stream is named as a binary property (0x67F0, of the ids MAPI leaves to a store provider): a
        // reader of message files takes any other name but the property stream's for a storage of recipients or attachments.
        private const string Own = "__substg1.0_67F00102", PropertyStream = "__properties_version1.0";

        // Subject, body, sender, times, importance, message class and id, conversation: what a reader of messages reads.
        private static readonly int[] Wanted = { 0x0017, 0x001A, 0x0026, 0x0036, 0x0037, 0x0039, 0x0050, 0x0070, 0x0071, 0x0C1A, 0x0C1E, 0x0C1F,
            0x0E06, 0x0E1B, 0x1000, 0x1035, 0x1039, 0x1042, 0x3007, 0x3008, 0x3013, 0x3016, 0x5909, 0x5D01, 0xFA49 };

        public static byte[] ToBytes(OlItemClass item)
        {
            // A top-level message's property stream: a 32-byte header (reserved, next recipient and attachment ids, their
            // counts: all 0 here), then per fixed-length property 16 bytes: tag (type, id), flags (readable, writable), value.
            var streams = new Dictionary<string, byte[]>();
            var fixedOnes = new MemoryStream();
            fixedOnes.Write(new byte[32], 0, 32);
            foreach (int id in Wanted)
            {
                var value = item.Props.Get(PropertyAccessorClass.Tag(id));
                if (value is string text) streams["__substg1.0_" + id.ToString("X4") + "001F"] = Encoding.Unicode.GetBytes(text);
                else if (value is byte[] bytes) streams["__substg1.0_" + id.ToString("X4") + "0102"] = bytes;
                else
                {
                    var (type, data) = value is int i ? (0x0003, BitConverter.GetBytes((long)i)) : value is bool f ? (0x000B, BitConverter.GetBytes(f ? 1L : 0L))
                        : value is DateTime t && t.Year >= 1601 ? (0x0040, BitConverter.GetBytes(t.ToFileTimeUtc())) : value is double d ? (0x0005, BitConverter.GetBytes(d)) : (0, null);
                    if (data == null) continue;
                    fixedOnes.Write(BitConverter.GetBytes(id << 16 | type), 0, 4);
                    fixedOnes.Write(BitConverter.GetBytes(6), 0, 4);
                    fixedOnes.Write(data, 0, 8);
                }
            }
            streams[PropertyStream] = fixedOnes.ToArray();
            streams[Own] = Xml(item);
            var file = new MemoryStream();
            using (var root = OpenMcdf.RootStorage.Create(file, OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.LeaveOpen))
                foreach (var s in streams)
                    using (var to = root.CreateStream(s.Key)) to.Write(s.Value, 0, s.Value.Length);
            return file.ToArray();
        }

        private static byte[] Xml(OlItemClass item)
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
            try
            {
                using (var root = OpenMcdf.RootStorage.Open(new MemoryStream(bytes)))
                using (var own = root.OpenStream(Own))
                    x = XElement.Load(own);
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is IOException || e is FormatException) { throw new InvalidDataException("Not a message file.", e); }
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
