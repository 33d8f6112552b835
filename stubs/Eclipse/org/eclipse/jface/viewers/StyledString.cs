// Stand-in for org.eclipse.jface.viewers.StyledString (JFace): text with styled ranges, as shown by styled label providers
using System.Collections.Generic;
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

        public virtual StyledString append(string @string) => append(@string, null);

        public virtual StyledString append(string @string, Styler styler)
        {
            if (string.IsNullOrEmpty(@string)) return this;
            if (styler != null) runs.Add(new KeyValuePair<int[], Styler>(new[] { buffer.Length, @string.Length }, styler));
            buffer.Append(@string);
            return this;
        }

        public virtual void setStyle(int offset, int length, Styler styler)
        {
            if (styler != null && length > 0) runs.Add(new KeyValuePair<int[], Styler>(new[] { offset, length }, styler));
        }

        public virtual string getString() => buffer.ToString();

        public override string toString() => getString();
    }
}
