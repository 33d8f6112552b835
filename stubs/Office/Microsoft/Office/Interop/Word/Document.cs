// Stand-in for Microsoft.Office.Interop.Word.Document (the Word object model, the editor of Outlook mail windows).
// The body of an Outlook item as Word edits it: its text, the hyperlinks in it (read from the HTML body) and the
// inline shapes (an RTF item shows its attachments as shapes at the end). Hyperlinks and shapes keep their place
// as text is inserted or removed before them, and every edit is written back to the item's body.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Interop.Word
{
    public interface Document : _Document
    {
    }

    internal class DocumentClass : Document
    {
        internal const char ShapeChar = '\uFFFC';
        private readonly OlItemClass _item;
        private readonly StringBuilder _text;
        private WdProtectionType _protection = WdProtectionType.wdNoProtection;

        internal DocumentClass(OlItemClass item)
        {
            _item = item;
            _text = new StringBuilder(item.Body);
            int from = 0;
            if (item.BodyFormat == OlBodyFormat.olFormatHTML)
                foreach (Match m in Regex.Matches(item.HTMLBody, "<a\\s[^>]*href=[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    var shown = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]+>", ""));
                    var at = shown.Length == 0 ? -1 : _text.ToString().IndexOf(shown, from, StringComparison.Ordinal);
                    if (at < 0) continue;
                    Links.Add(new HyperlinkClass(this, at, at + shown.Length, WebUtility.HtmlDecode(m.Groups[1].Value)));
                    from = at + shown.Length;
                }
            if (item.BodyFormat == OlBodyFormat.olFormatRichText)
                foreach (AttachmentClass a in item.AttachmentList)
                {
                    Shapes.Add(new InlineShapeClass(this, _text.Length, WdInlineShapeType.wdInlineShapeEmbeddedOLEObject,
                        a.Type == OlAttachmentType.olEmbeddeditem ? "Outlook.MsgAttach" : "Outlook.FileAttach", a));
                    _text.Append(ShapeChar);
                }
            Window = new WindowClass(this);
        }

        internal List<HyperlinkClass> Links { get; } = new List<HyperlinkClass>();
        internal List<InlineShapeClass> Shapes { get; } = new List<InlineShapeClass>();
        internal WindowClass Window { get; }
        internal int Length => _text.Length;
        internal string Text(int start, int end) => _text.ToString(start, end - start);

        public Application Application => new ApplicationClass(this);
        public Hyperlinks Hyperlinks => new HyperlinksClass(this, 0, Length);
        public InlineShapes InlineShapes => new InlineShapesClass(this, 0, Length);
        public Windows Windows => new WindowsClass(Window);
        public WdProtectionType ProtectionType => _protection;
        public void Unprotect(ref object Password) => _protection = WdProtectionType.wdNoProtection;

        public Range Range(ref object Start, ref object End) =>
            new RangeClass(this, Start == null || Start == System.Reflection.Missing.Value ? 0 : Convert.ToInt32(Start),
                                 End == null || End == System.Reflection.Missing.Value ? Length : Convert.ToInt32(End));

        /// <summary>Replaces [start, end) by text; what follows moves with it.</summary>
        internal void Replace(int start, int end, string text)
        {
            start = Math.Max(0, Math.Min(start, Length));
            end = Math.Max(start, Math.Min(end, Length));
            _text.Remove(start, end - start).Insert(start, text);
            int delta = text.Length - (end - start);
            foreach (var a in Links.Cast<Anchored>().Concat(Shapes))
            {
                if (a.Start >= end) a.Start += delta;
                else if (a.Start > start) a.Start = start;
                if (a.End >= end) a.End += delta;
                else if (a.End > start) a.End = start + text.Length;
            }
            Shapes.RemoveAll(s => s.End <= s.Start);
            Links.RemoveAll(l => l.End <= l.Start);
            _item.HTMLBody = ToHtml();
        }

        /// <summary>The text as HTML, with the hyperlinks as anchors and without the shapes.</summary>
        private string ToHtml()
        {
            var html = new StringBuilder("<html><body>");
            int at = 0;
            foreach (var l in Links.OrderBy(l => l.Start).Where(l => l.Start >= at))
            {
                html.Append(Encode(Text(at, l.Start))).Append("<a href=\"").Append(WebUtility.HtmlEncode(l.Address)).Append("\">").Append(Encode(Text(l.Start, l.End))).Append("</a>");
                at = l.End;
            }
            return html.Append(Encode(Text(at, Length))).Append("</body></html>").ToString();
        }

        private static string Encode(string s) => WebUtility.HtmlEncode(s.Replace(ShapeChar.ToString(), "")).Replace("\n", "<br>");
    }

    /// <summary>Something that sits on a stretch of the document text.</summary>
    internal abstract class Anchored
    {
        internal int Start, End;
    }
}
