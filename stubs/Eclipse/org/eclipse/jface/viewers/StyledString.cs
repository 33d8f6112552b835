// Stand-in for org.eclipse.jface.viewers.StyledString (JFace): text with styled ranges, as shown by styled label providers
using System.Collections.Generic;
using org.eclipse.swt.custom;
using org.eclipse.swt.graphics;

namespace org.eclipse.jface.viewers
{
    public class StyledString : java.lang.Object
    {
        /// <summary>Sets the look (font, colours...) of a range of a styled string.</summary>
        public abstract class Styler : java.lang.Object
        {
            public abstract void applyStyles(TextStyle textStyle);
        }

        private readonly global::System.Text.StringBuilder buffer = new global::System.Text.StringBuilder();
        private readonly List<KeyValuePair<int[], Styler>> runs = new List<KeyValuePair<int[], Styler>>();

        public StyledString() { }

        public StyledString(string @string) : this(@string, null) { }

        public StyledString(string @string, Styler styler) { append(@string, styler); }

        public virtual StyledString append(string @string) => append(@string, null);

        public virtual StyledString append(string @string, Styler styler)
        {
            if (string.IsNullOrEmpty(@string)) return this;
            if (styler != null) runs.Add(new KeyValuePair<int[], Styler>(new[] { buffer.Length, @string.Length }, styler));
            buffer.Append(@string);
            return this;
        }

        public virtual StyledString append(StyledString @string)
        {
            int offset = buffer.Length;
            buffer.Append(@string.buffer);
            foreach (var r in @string.runs) runs.Add(new KeyValuePair<int[], Styler>(new[] { r.Key[0] + offset, r.Key[1] }, r.Value));
            return this;
        }

        public virtual void setStyle(int offset, int length, Styler styler)
        {
            if (styler != null && length > 0) runs.Add(new KeyValuePair<int[], Styler>(new[] { offset, length }, styler));
        }

        public virtual string getString() => buffer.ToString();

        public virtual int length() => buffer.Length;

        public virtual StyleRange[] getStyleRanges()
        {
            var result = new StyleRange[runs.Count];
            for (int i = 0; i < runs.Count; i++)
            {
                var range = new StyleRange();
                range.start = runs[i].Key[0];
                range.length = runs[i].Key[1];
                runs[i].Value.applyStyles(range);
                result[i] = range;
            }
            return result;
        }

        public override string toString() => getString();
    }
}
