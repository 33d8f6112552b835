/*
 * Converts an HTML string to plain text in one left-to-right pass. getText walks the shared cursor
 * pos over source. At '<' it has getTag consume the whole tag, then convertTag turns that tag into
 * a newline, a bullet, alt text or nothing, checking the previous tag to avoid doubled breaks. At
 * '&' getSpecialCharactersReplacement decodes an entity and jumpTo advances pos past it.
 */
using System;

namespace com.daltedor.common
{
    public class Html2Text {

        /// <summary>
        /// getText resets this cursor, and getTag and jumpTo leave it on the last consumed
        /// character so the loop's pos++ steps past it.
        /// </summary>
        private int pos;
        private int len;
        private string source;

        public virtual string getText(string source) {
            return getText(source, false);
        }

        /// <summary>
        /// With htmlDecoded true, entities are copied as they stand and "&lt;*" yields a literal
        /// '&lt;'. Any exception while parsing is logged and makes the result an empty string.
        /// </summary>
        public virtual string getText(string source, bool htmlDecoded) {
            if (source == null) return null;
            pos = 0;
            this.source = source;
            len = source.Length;
            java.lang.StringBuffer sb = new java.lang.StringBuffer();
            string content = null;
            // Raw text of the tag just seen. Any ordinary character clears it, so a block tag
            // directly after text adds no line break.
            string prevTag = null;
            try {
                while (pos < len) {
                    Log.fine("par: " + pos + "," + len);
                    int c = source[pos];
                    switch (c) {
                    case 60:
                        // pos moves onto the '*' and the loop's increment skips it, so "<*" emits
                        // a single '<'.
                        if (htmlDecoded && pos + 1 < len && source[pos + 1] == '*') {
                            pos++;
                            content = "<";
                        } else {
                            string prev=prevTag;
                            prevTag = getTag();
                            content = convertTag(prevTag, prev);
                        }
                        break;

                    // Line feeds become spaces, and prevTag is kept, so tags separated only by
                    // newlines still count as adjacent.
                    case 10:
                        content = " ";
                        break;

                    default:
                        prevTag = null;
                        if (c == 38 && !htmlDecoded) {
                            string replacement = getSpecialCharactersReplacement();
                            if (replacement != null) {
                                content = replacement;
                                // Skips to the ';' so the loop's pos++ moves past the entity.
                                jumpTo(';');
                            } else {
                                content = "&";
                            }
                        } else {
                            content = "" + (char) c;
                        }
                        break;
                    }
                    sb.append(content);
                    pos++;
                }
            } catch (Exception ex) {
                Log.log(java.util.logging.Level.SEVERE, "Exception parsing to text", ex);
                return "";
            }
            Log.fine("Html2Text result: " + sb);
            return sb.toString();
        }

        private string getTag() {
            int indLevel = 1;
            bool quoted = false;
            java.lang.StringBuffer tag=new java.lang.StringBuffer();
            tag.append(source[pos]);
            // Nesting counts '<' and '>' outside double quotes, so "<a title=\"x>y\">" ends at the
            // final '>'. pos stops on that '>', or at len if the tag never closes.
            while (indLevel > 0 && ++pos < len) {
                int c = source[pos];
                if (c == 34) quoted=!quoted;
                if (c == 60 && !quoted) indLevel++;
                else if (c == 62 && !quoted) indLevel--;
                tag.append((char) c);
            }
            return tag.toString();
        }

        private string convertTag(string tag, string prevTag) {
            string converted = "";
            // For img, the text between alt=" and the next quote is returned, so <img alt="logo">
            // gives logo. Without alt the image yields nothing.
            if (isTag(tag, "img")) {
               int ind = tag.IndexOf("alt=\"", StringComparison.Ordinal);
               if (ind != -1) {
                   ind += 5;
                   int to = tag.IndexOf("\"", ind, StringComparison.Ordinal);
                   converted = tag.Substring(ind, to - ind);
               }
            } else if (isTag(tag, "li")) {
                // The first item right after <ul> already follows that tag's newline, so only
                // later items start a new line.
                if (isTag(prevTag, "ul")) {
                    converted = "* ";
                } else {
                    converted = "\n" + "* ";
                }
            } else if (isTag(tag, "/div")) {
                converted = (isTag(prevTag, "br"))?"":"\n";
            } else if (isTag(tag, "br")) {
                converted = "\n";
            } else if (prevTag != null) {
                if (isTag(tag, "div")) {
                    converted = (isTag(prevTag, "/div")|| isTag(prevTag, "div") || isTag(prevTag, "br"))?"":"\n";
                } else if (isTag(tag, "p") || isTag(tag, "ul") || isTag(tag, "/ul")) {
                    converted = "\n";
                }
            }
            return converted;
        }

        private string getSpecialCharactersReplacement() {
            // Takes the span from '&' to the next ';', so "&amp;" is decoded by Utils.HtmlDecode.
            // If no ';' follows, or any character in between is not a letter, digit or '#', it
            // returns null and getText emits a plain '&'.
            int end = source.IndexOf(';', pos);
            if (end < 0) return null;
            for (int i = pos + 1; i < end; i++) {
                if (!char.IsLetterOrDigit(source[i]) && source[i] != '#') return null;
            }
            return com.daltedor.utils.Utils.HtmlDecode(source.Substring(pos, ((end < 0) ? source.Length : end + 1) - pos));
        }

        private void jumpTo(char sc) {
            while (pos < len) {
                int c = source[pos];
                if (c == sc) return;
                pos++;
            }
        }

        /// <summary>
        /// The name must be followed by '&gt;', '/' or a space, so "&lt;b&gt;" is not taken as "br".
        /// </summary>
        private bool isTag(string tag, string tagint) {
            if (tag == null) {
                return false;
            }
            string tagOpen=("<" + tagint + ">");
            string tagOpenWithProps=("<" + tagint + " ");
            string tagSelfClosed=("<" + tagint + "/");
            if (!JTextUtil.startsWithIgnoreCase(tag, tagOpen) && !JTextUtil.startsWithIgnoreCase(tag, tagOpenWithProps)
                && !JTextUtil.startsWithIgnoreCase(tag, tagSelfClosed))
                return false;

            return true;
        }

        private static java.util.logging.Logger Log;

        public virtual string removeFrom(string source, string text) {
            // Returns source up to the first ordinal match of text, so "abcXdef" with "X" gives
            // "abc".
            int i = source.IndexOf(text, StringComparison.Ordinal);
            return source.Substring(0, i);
        }

        static Html2Text() { Log = java.util.logging.Logger.getLogger(typeof(Html2Text).FullName); }
    }
}
