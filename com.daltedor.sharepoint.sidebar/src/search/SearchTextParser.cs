/*
 * Turns a typed search string into a stream of callbacks. The Tokenizer splits the text into word,
 * whitespace-run and operator tokens. parse can merge those tokens through getCompressedTokens,
 * then walks them. Each field-operator-value run is typed by parseValue and routed by an Operation
 * to one comparison method of ParseEvents. Operator texts are read once, at construction, from
 * SocialProvider's people-search operators and shared with the Tokenizer through _operators, while
 * field names are resolved through the ISearchFieldsProvider on every lookup. A second class
 * exposes each provisioned search column as an optional list column.
 */
using System;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.search {
    /// <summary>
    /// parse keeps its working state in locals and a new Tokenizer, so only _operators and the
    /// fields provider carry over between calls.
    /// </summary>
    public class SearchTextParser : java.lang.Object {
        /// <summary>
        /// Kept in provider order, and both the Tokenizer and getOperator take the first entry that
        /// matches. If one operator text is a prefix of another, for example "&gt;" before "&gt;=",
        /// the earlier one wins.
        /// </summary>
        private SearchTextParser.Operation[] _operators;
        private readonly ISearchFieldsProvider _fieldsProvider;

        public SearchTextParser(ISearchFieldsProvider fieldsProvider) {
            _fieldsProvider = fieldsProvider;
            // Operators are fetched only here, so this parser never sees later changes to the
            // provider's operator set.
            com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator[] searchOperators = SocialProvider.instance().getPeopleSearchOperators();
            java.util.ArrayList operations = new java.util.ArrayList(searchOperators.Length);
            for (int i = 0; i < searchOperators.Length; i++) {
                com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator searchOperator = searchOperators[i];
                ((java.util.List)operations).add(new SearchOperatorOperation(searchOperator.getName(), searchOperator));
            }
            _operators = (SearchTextParser.Operation[])((java.util.List)operations).toArray(new SearchTextParser.Operation[0]);
        }

        public virtual void parse(string text, SearchTextParser.ParseEvents events) {
            // For "size>10", where ">" is an operator name, this gives ["size", ">", "10"]. For
            // "size > 10" it gives ["size", " ", ">", " ", "10"].
            string[] tokens = new SearchTextParser.Tokenizer(this, text).getTokens();
            // Compression happens before the walk, so the walk only sees the merged tokens and
            // never the original split.
            if (SocialProvider.AreSearchTokensCompressed.isTrue()) {
                tokens = getCompressedTokens(tokens);
            }
            for (int fieldInd = 0; fieldInd < tokens.Length; fieldInd++) {
                SearchTextParser.Operation op = null;
                string token = tokens[fieldInd];
                // Whitespace tokens can never name a field, so they are passed straight through as
                // spaces.
                if (!isPossibleField(token)) {
                    if (isSpace(token)) {
                        events.onSpace(token);
                    } else {
                        events.onFreeText(token);
                    }
                    continue;
                }
                // Set only when a field, an operator and a value have all been consumed; otherwise
                // the field token is reported as free text.
                bool handled = false;
                // valueInd may reach tokens.Length so that running out of tokens is handled inside
                // the loop instead of after it.
                for (int valueInd = fieldInd + 1; valueInd <= tokens.Length; valueInd++) {
                    if (valueInd == tokens.Length) {
                        if (op == null) {
                            break;
                        }
                        // The error is raised only when a known field and an operator were both
                        // found but no value followed, as in "size >".
                        com.daltedor.contentlibrary.search.SearchMetadata field = getField(tokens[fieldInd]);
                        if (field == null) {
                            break;
                        }
                        // The error covers the field token through the last token. handled stays
                        // false, so the field token is also reported as free text, and the
                        // operator and spaces after it are then walked as ordinary tokens.
                        events.onParseError(null, com.daltedor.common.JTextUtil.format(SearchMessages.ExpectValue, new object[]{ _fieldsProvider.getDisplayKeyName(field) }), getSubRange(tokens, fieldInd, valueInd));
                        break;
                    }
                    string nextToken = tokens[valueInd];
                    // Spaces between field, operator and value are skipped, which lets "size > 10"
                    // and "size>10" parse the same way.
                    if (isSpace(nextToken)) {
                        continue;
                    }
                    // The first non-space token after the field must be an operator. Any other
                    // token ends the attempt, and the field word becomes free text.
                    if (op == null) {
                        op = getOperator(nextToken);
                        if (op != null) {
                            continue;
                        }
                    }
                    // The second non-space token is taken as the value. An unknown field name also
                    // ends the attempt here, because onField returns false.
                    if (op == null || !onField(tokens, op, fieldInd, valueInd, events)) {
                        break;
                    }
                    // The outer loop's increment then resumes at the token after the value, so the
                    // spaces and operator in between are never reported on their own.
                    fieldInd = valueInd;
                    handled = true;
                    break;
                }
                if (!handled) {
                    events.onFreeText(token);
                }
            }
            // Called exactly once per parse, after every token has produced its event.
            events.onEnd();
        }

        /// <summary>
        /// Matches display key names case-insensitively and returns the first hit. It returns null
        /// when the provider has no fields array.
        /// </summary>
        private com.daltedor.contentlibrary.search.SearchMetadata getField(string name) {
            com.daltedor.contentlibrary.search.SearchMetadata[] fields = _fieldsProvider.getFields();
            if (fields != null) {
                for (int i = 0; i < fields.Length; i++) {
                    if (java.lang.String.instancehelper_equalsIgnoreCase(_fieldsProvider.getDisplayKeyName(fields[i]), name)) {
                        return fields[i];
                    }
                }
            }
            return null;
        }

        private SearchTextParser.Operation getOperator(string str) {
            // A token that starts with a letter, digit or other identifier character is never an
            // operator. This matches the Tokenizer, which only looks for operators at
            // non-identifier characters.
            if (java.lang.Character.isJavaIdentifierPart(java.lang.String.instancehelper_charAt(str, 0))) {
                return null;
            }
            for (int i = 0; i < _operators.Length; i++) {
                if (java.lang.String.instancehelper_equals(_operators[i].@operator, str)) {
                    return _operators[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Splits merged text into leading spaces, a trimmed body and trailing spaces, adding only
        /// the pieces that are present. For example, "  a b " adds "  ", "a b" and " ". Only the '
        /// ' character counts as a space here.
        /// </summary>
        private void organizeSpaces(string compressedToken, java.util.List compressedTokens) {
            char[] charArray = java.lang.String.instancehelper_toCharArray(compressedToken);
            int i;
            for (i = 0; i < charArray.Length; i++) {
                if (charArray[i] != ' ') {
                    break;
                }
            }
            if (i > 0) {
                string leadingSpaces = java.lang.String.instancehelper_substring(compressedToken, 0, i);
                compressedTokens.add(leadingSpaces);
                // Text made only of spaces yields a single token, so no empty body is ever added.
                if (i == charArray.Length) {
                    return;
                }
                compressedToken = java.lang.String.instancehelper_substring(compressedToken, i);
                charArray = java.lang.String.instancehelper_toCharArray(compressedToken);
            }
            int lastNonSpace = charArray.Length - 1;
            for (; lastNonSpace >= 0; lastNonSpace += -1) {
                if (charArray[lastNonSpace] != ' ') {
                    break;
                }
            }
            string trimmedToken = java.lang.String.instancehelper_substring(compressedToken, 0, lastNonSpace + 1);
            compressedTokens.add(trimmedToken);
            if (lastNonSpace < charArray.Length - 1) {
                string trailingSpaces = java.lang.String.instancehelper_substring(compressedToken, lastNonSpace + 1);
                compressedTokens.add(trailingSpaces);
            }
        }

        /// <summary>
        /// Merges every run of plain tokens into one free-text string and keeps field names and
        /// operators as their own tokens. For "a b size &gt; 10", the tokens "a", " ", "b", " ",
        /// "size" and " " merge into "a b size ", which organizeSpaces splits into "a b size" and "
        /// ". That makes the first token "a b size", which getField does not match.
        /// </summary>
        private string[] getCompressedTokens(string[] tokens) {
            java.util.ArrayList arrayList = new java.util.ArrayList(tokens.Length);
            string freeText = "";
            for (int i = 0; i < tokens.Length; i++) {
                string token = tokens[i];
                // A token stays separate only if it is an operator, or if it is a known field
                // immediately followed by an operator token. A field followed by a space does not
                // qualify, and neither does the last token unless it is an operator.
                if ((i >= tokens.Length - 1 || this.getField(token) == null || this.getOperator(tokens[i + 1]) == null) && this.getOperator(token) == null) {
                    freeText = new java.lang.StringBuilder().append(freeText).append(token).toString();
                } else {
                    // Pending free text is flushed before the separate token so the original order
                    // is kept.
                    if (!java.lang.String.instancehelper_equals("", freeText)) {
                        this.organizeSpaces(freeText, arrayList);
                        freeText = "";
                    }
                    ((java.util.List)arrayList).add(token);
                }
            }
            // Flushes any free text left after the last separate token.
            if (!java.lang.String.instancehelper_equals("", freeText)) {
                this.organizeSpaces(freeText, arrayList);
            }
            return (string[])((java.util.List)arrayList).toArray(new string[0]);
        }

        private bool isPossibleField(string str) {
            // True for any token whose first character is not whitespace.
            return this.isSpace(str) ? false : true;
        }

        private bool isSpace(string str) {
            // Only the first character is checked. No token here is empty: the Tokenizer adds only
            // non-empty substrings, and organizeSpaces adds only non-empty pieces.
            return java.lang.Character.isSpace(java.lang.String.instancehelper_charAt(str, 0));
        }

        /// <summary>
        /// Copies the half-open range from start up to but not including end.
        /// </summary>
        private static string[] getSubRange(string[] array, int start, int end) {
            string[] array2 = new string[end - start];
            java.lang.System.arraycopy(array, start, array2, 0, end - start);
            return array2;
        }

        /// <summary>
        /// Returns false only for an unknown field. An invalid value still returns true, because
        /// parseValue has already reported it, so the tokens count as consumed.
        /// </summary>
        private bool onField(string[] tokens, SearchTextParser.Operation op, int fieldInd, int valueInd, SearchTextParser.ParseEvents events) {
            com.daltedor.contentlibrary.search.SearchMetadata field = this.getField(tokens[fieldInd]);
            if (field == null) {
                return false;
            }
            // valueInd + 1 makes the range include the value, together with the field, the
            // operator and any spaces between them.
            string[] subRange = getSubRange(tokens, fieldInd, valueInd + 1);
            object value = this.parseValue(field.type, subRange, tokens[valueInd], events);
            if (value != null) {
                op.onOperation(field, value, subRange, events);
            }
            return true;
        }

        private object parseValue(string type, string[] tokens, string rawValue, SearchTextParser.ParseEvents events) {
            string valueText = rawValue;
            // A leading quote is stripped, and so is a trailing one if present. Both "\"10\"" and
            // "\"10" become 10. The quote-stripped text is used only by the typed branches below.
            if (java.lang.String.instancehelper_charAt(valueText, 0) == '"') {
                if (java.lang.String.instancehelper_length(valueText) > 1 && java.lang.String.instancehelper_charAt(valueText, java.lang.String.instancehelper_length(valueText) - 1) == '"') {
                    valueText = java.lang.String.instancehelper_substring(valueText, 1, java.lang.String.instancehelper_length(valueText) - 1);
                } else {
                    valueText = java.lang.String.instancehelper_substring(valueText, 1, java.lang.String.instancehelper_length(valueText));
                }
            }
            // Int64 goes through Long.parseLong. Bad text reports InvalidNumber over the
            // field-to-value tokens and returns null, so no operation event fires.
            if ((object)type == (object)"System.Int64") {
                try {
                    return java.lang.Long.valueOf(java.lang.Long.parseLong(valueText));
                } catch (java.lang.NumberFormatException e) {
                    events.onParseError(e, com.daltedor.common.JTextUtil.format(SearchMessages.InvalidNumber, new object[]{ valueText }), tokens);
                    return null;
                }
            }
            if ((object)type == (object)"System.Double") {
                try {
                    // Any exception from Utils.parseDouble is reported as InvalidNumber in the
                    // same way.
                    return java.lang.Double.valueOf(com.daltedor.utils.Utils.parseDouble(valueText));
                } catch (System.Exception e) {
                    events.onParseError(e, com.daltedor.common.JTextUtil.format(SearchMessages.InvalidNumber, new object[]{ valueText }), tokens);
                    return null;
                }
            }
            if ((object)type == (object)"System.DateTime") {
                try {
                    // Any exception from DateTimeConverter.parseDate is reported as InvalidDate.
                    return DateTimeConverter.parseDate(valueText);
                } catch (System.Exception e) {
                    events.onParseError(e, com.daltedor.common.JTextUtil.format(SearchMessages.InvalidDate, new object[]{ valueText }), tokens);
                    return null;
                }
            }
            if ((object)type == (object)"System.Boolean") {
                try {
                    // Java's parseBoolean does not throw. It returns true only for "true" in any
                    // case, so text such as "yes" becomes false.
                    return java.lang.Boolean.valueOf(java.lang.Boolean.parseBoolean(valueText));
                } catch (System.Exception e) {
                    events.onParseError(e, com.daltedor.common.JTextUtil.format(SearchMessages.InvalidBoolean, new object[]{ valueText }), tokens);
                    return null;
                }
            }
            // Other types get the raw token back, including any surrounding quotes.
            return rawValue;
        }

        /// <summary>
        /// Bridges an ISearchOperator to ParseEvents by comparing its friendly name with the
        /// SearchMessages names.
        /// </summary>
        private class SearchOperatorOperation : SearchTextParser.Operation {
            private readonly com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator searchOperator;

            internal SearchOperatorOperation(string @operator, com.daltedor.sharepoint.sidebar.search.editor.ISearchOperator searchOperator) : base(@operator) {
                this.searchOperator = searchOperator;
            }

            public override void onOperation(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens, SearchTextParser.ParseEvents events) {
                // The comparison is exact. A friendly name that matches none of the six branches
                // produces no event, and the parsed value is dropped.
                string friendlyName = searchOperator.getFriendlyName();
                if (java.lang.String.instancehelper_equals(SearchMessages.LessThan, friendlyName)) {
                    events.onLessThan(@field, value, tokens);
                } else if (java.lang.String.instancehelper_equals(SearchMessages.MoreThan, friendlyName)) {
                    events.onBiggerThan(@field, value, tokens);
                } else if (java.lang.String.instancehelper_equals(SearchMessages.EqualLessThan, friendlyName)) {
                    events.onEqualOrLessThan(@field, value, tokens);
                } else if (java.lang.String.instancehelper_equals(SearchMessages.EqualMoreThan, friendlyName)) {
                    events.onEqualOrBiggerThan(@field, value, tokens);
                } else if (java.lang.String.instancehelper_equals(SearchMessages.Equals, friendlyName)) {
                    events.onEqual(@field, value, tokens);
                } else if (java.lang.String.instancehelper_equals(SearchMessages.Contains, friendlyName)) {
                    events.onContains(@field, value, tokens);
                }
            }
        }

        /// <summary>
        /// Pairs an operator's token text, which the Tokenizer and getOperator match against, with
        /// the event it raises.
        /// </summary>
        internal abstract class Operation : java.lang.Object {
            public readonly string @operator;

            public abstract void onOperation(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens, SearchTextParser.ParseEvents events);

            public Operation(string @operator) {
                this.@operator = @operator;
            }
        }

        /// <summary>
        /// Base exception for search failures. The single-argument constructor passes a null cause.
        /// </summary>
        [Serializable]
        public class SearchException : java.lang.Exception {
            public SearchException(string msg) : this(msg, (System.Exception)null) {
            }

            public SearchException(string msg, System.Exception cause) : base(msg, cause) {
            }
        }

        [Serializable]
        public class SearchParseException : SearchTextParser.SearchException {
            public SearchParseException(string msg, System.Exception cause) : base(msg, cause) {
            }
        }

        /// <summary>
        /// Does all its scanning in the constructor. i is the scan position, and tokenAt is where
        /// the pending token starts.
        /// </summary>
        internal class Tokenizer : java.lang.Object {
            private int i;
            private int tokenAt;
            private java.util.ArrayList tokens;
            private string searchText;
            private readonly SearchTextParser parser;

            public Tokenizer(SearchTextParser parser, string theSearchText) {
                this.parser = parser;
                this.tokens = new java.util.ArrayList();
                this.searchText = theSearchText;
                while (i < java.lang.String.instancehelper_length(searchText)) {
                    int j = java.lang.String.instancehelper_charAt(searchText, i);
                    // A double quote pulls everything up to the closing quote into the current
                    // token, so spaces and operators inside quotes do not split it.
                    if (j == '"') {
                        this.skipQuotedText((char)j);
                        continue;
                    }
                    // Only a parenthesis at the start of a token groups text. The token then runs
                    // up to the first ')', and nested parentheses are not counted.
                    if (i == tokenAt && j == '(') {
                        this.skipQuotedText(')');
                        continue;
                    }
                    // A space character ends the pending token and starts a whitespace-run token.
                    if (java.lang.Character.isSpaceChar((char)j)) {
                        this.addCurrentToken();
                        this.addSpaceToken();
                        continue;
                    }
                    // Only characters that cannot be part of a Java identifier are checked as
                    // operator starts. A character that is not an operator stays in the current
                    // token.
                    if (!java.lang.Character.isJavaIdentifierPart((char)j) && this.addOperatorAndCurrentToken()) {
                        continue;
                    }
                    // Identifier characters, and any other character that did not start a token
                    // boundary, extend the current token.
                    i++;
                }
                // Flushes whatever text remains after the last boundary.
                this.addCurrentToken();
            }

            public virtual string[] getTokens() {
                return (string[])tokens.toArray(new string[0]);
            }

            /// <summary>
            /// Steps past the opening character and stops just after endQuote. Without a closing
            /// character it consumes the rest of the text.
            /// </summary>
            private void skipQuotedText(char endQuote) {
                i++;
                for (; i < java.lang.String.instancehelper_length(searchText); i++) {
                    if (java.lang.String.instancehelper_charAt(searchText, i) == endQuote) {
                        i++;
                        break;
                    }
                }
            }

            private void addCurrentToken() {
                // Empty spans are never added, so two boundaries in a row produce no empty token.
                if (tokenAt < i) {
                    tokens.add(java.lang.String.instancehelper_substring(searchText, tokenAt, i));
                }
                tokenAt = i;
            }

            /// <summary>
            /// The run continues over any Character.isSpace character after the first one and then
            /// becomes its own token.
            /// </summary>
            private void addSpaceToken() {
                i++;
                for (; i < java.lang.String.instancehelper_length(searchText); i++) {
                    if (!java.lang.Character.isSpace(java.lang.String.instancehelper_charAt(searchText, i))) {
                        break;
                    }
                }
                addCurrentToken();
            }

            /// <summary>
            /// Flushes the pending token, then adds the operator text as a separate token. For
            /// "size&gt;10" this emits "size" and then "&gt;".
            /// </summary>
            private bool addOperatorAndCurrentToken() {
                for (int index = 0; index < parser._operators.Length; index++) {
                    string operatorText = parser._operators[index].@operator;
                    if (java.lang.String.instancehelper_startsWith(searchText, operatorText, i)) {
                        this.addCurrentToken();
                        i += java.lang.String.instancehelper_length(operatorText);
                        this.addCurrentToken();
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Callbacks for parse, raised in text order. Spaces and free text are reported as well, so
        /// a listener can rebuild the whole input.
        /// </summary>
        public interface ParseEvents {
            void onLessThan(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onEqualOrLessThan(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onBiggerThan(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onEqualOrBiggerThan(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onEqual(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onContains(com.daltedor.contentlibrary.search.SearchMetadata @field, object value, string[] tokens);

            void onFreeText(string text);

            void onSpace(string text);

            /// <summary>
            /// cause is null for a missing value. tokens holds the slice of input the error covers.
            /// </summary>
            void onParseError(System.Exception cause, string message, string[] tokens);

            void onEnd();
        }
    }

    /// <summary>
    /// Builds one optional list column per provisioned search column, in the iterator's order.
    /// </summary>
    public class SearchVisibleColumnsProvider : com.daltedor.sharepoint.sidebar.plugins.SidebarPlugin.Adapter {

        public SearchVisibleColumnsProvider() {
        }

        public override com.daltedor.sharepoint.view.ListColumn[] extendedVisibleColumns() {
            java.util.ArrayList arrayList = new java.util.ArrayList();
            com.daltedor.settings.IProvisionedListIterator provisionedListIterator = ((com.daltedor.settings.ProvisionedList)com.daltedor.contentlibrary.search.ProvisionedSearchColumns.getInstance(false)).getIterator();
            while (provisionedListIterator.moveNext()) {
                com.daltedor.contentlibrary.search.ProvisionedSearchColumn provisionedSearchColumn = (com.daltedor.contentlibrary.search.ProvisionedSearchColumn)provisionedListIterator.getCurrent();
                com.daltedor.sharepoint.view.ListColumn column = new com.daltedor.sharepoint.view.ListColumn(((com.daltedor.settings.ProvisionedItem)provisionedSearchColumn).getName(), provisionedSearchColumn.getSiteColumnNames(), provisionedSearchColumn.getDisplayName(), provisionedSearchColumn.getDescription(), true, false, null, false, false);
                // Marks the column as optional for every search column added here.
                column.setOptional(true);
                ((java.util.List)arrayList).add(column);
            }
            return (com.daltedor.sharepoint.view.ListColumn[])((java.util.List)arrayList).toArray(new com.daltedor.sharepoint.view.ListColumn[0]);
        }
    }
}
