/*
 * Translates a SharePoint CAML view query (XML) into a SQL condition string for the offline item
 * store. parseViewQuery walks the query's Where node, and parseWhere and
 * parseLogicalOperatorExpression recurse through And/Or nodes down to comparison nodes.
 * parseComparisonOperatorExpression reads the FieldRef column name and hands the Value node to
 * parseValue, which picks a parser by the library field's type. Each parser returns an option
 * dictionary that tells the caller which operator to swap in and how to wrap each operand. Three
 * template tables, keyed by private conversion enums, are then filled with the operands to give
 * the final SQL fragment.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Collections.Generic;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint;
using com.daltedor.utils;
using com.daltedor.utils.log;

namespace com.daltedor.contentlibrary.syncOffline.storage {

    /// <summary>
    /// Its only state is the content library, whose field definitions, list UUID and UTC offset
    /// shape the translation, so one instance can translate any number of queries.
    /// </summary>
    public class SQLQueryBuilder {

        private readonly VFContentLibrary _lib;

        public SQLQueryBuilder(VFContentLibrary lib) {
            _lib = lib;
        }

        /// <summary>
        /// Emits one fragment per Where, GroupBy or OrderBy child, in document order, each followed
        /// by a space; a null node yields an empty string. GroupBy and OrderBy contribute only
        /// their trailing space, since their parsers return empty strings.
        /// </summary>
        public string parseViewQuery(XmlNode qryNode) {
            try {
                if (qryNode == null) return string.Empty;
                StringBuilder sb = new StringBuilder();
                foreach (XmlNode node in qryNode.ChildNodes) {
                    if (SPXmlUtils.nameIgnoreCaseEquals(node, "Where")) sb.AppendFormat("{0} ", parseWhere(node));
                    if (SPXmlUtils.nameIgnoreCaseEquals(node, "GroupBy")) sb.AppendFormat("{0} ", parseGroupBy(node));
                    if (SPXmlUtils.nameIgnoreCaseEquals(node, "OrderBy")) sb.AppendFormat("{0} ", parseOrderBy(node));
                }
                return sb.ToString();
            }
                #region catch

            catch (Exception) {
                // Logs the whole query XML and rethrows the original exception with its stack
                // intact, so callers still see the failure.
                Logger.Error(("parseViewQuery failed. View query: {0}").format(qryNode.OuterXml));
                throw;
            }

            #endregion
        }

        /// <summary>
        /// Returns an empty string for any input, so grouping adds nothing to the SQL.
        /// </summary>
        private static string parseGroupBy(XmlNode node) {
            return string.Empty;
        }

        /// <summary>
        /// Returns an empty string for any input, so ordering adds nothing to the SQL.
        /// </summary>
        private static string parseOrderBy(XmlNode orderNode) {
            return string.Empty;
        }


        /// <summary>
        /// Maps each CAML comparison to a SQL template: {0} is the left operand, {1} the right, and
        /// {2} the SQL symbol of the context operator. Positive comparisons exclude NULL rows and
        /// negative ones include them, so Neq matches a column with no value. BeginsWith and
        /// Contains put {1} inside quotes themselves, which is why their right operand is inserted
        /// raw. Only operators that are keys here are treated as comparisons by parseWhere and
        /// parseLogicalOperatorExpression.
        /// </summary>
        private static readonly Dictionary<CamlOperator, String> comparisonOperatorToSQLExpression =
            new Dictionary<CamlOperator, String>()
                {//generic expressions:
                    {CamlOperator.Eq, "({0}={1} AND {0} IS NOT NULL)"},
                    {CamlOperator.Geq, "({0}>={1} AND {0} IS NOT NULL)"},
                    {CamlOperator.Gt, "({0}>{1} AND {0} IS NOT NULL)"},
                    {CamlOperator.Leq, "({0}<={1} AND {0} IS NOT NULL)"},
                    {CamlOperator.Lt, "({0}<{1} AND {0} IS NOT NULL)"},
                    {CamlOperator.Neq, "({0}<>{1} OR {0} IS NULL)"},
                    {CamlOperator.BeginsWith, "(UPPER({0}) LIKE UPPER('{1}%'))"},
                    {CamlOperator.Contains, "(UPPER({0}) LIKE UPPER('%{1}%'))"},
                    {CamlOperator.IsNull, "({0} IS NULL)"},
                    {CamlOperator.IsNotNull, "({0} IS NOT NULL)"},
                    //special sql-functions expressions:
                    {CamlOperator.Between, "({0} BETWEEN {1})"},
                    {CamlOperator.NotBetween, "({0} NOT BETWEEN {1} OR {0} IS NULL)"},
                    {CamlOperator.RegexpEq, "(UPPER({0}) REGEXP '^(.*;#)?{1}(;#.*)?$')"},
                    {CamlOperator.RegexpNeq, "(UPPER({0}) NOT REGEXP '^(.*;#)?{1}(;#.*)?$' OR {0} IS NULL)"},
                    {CamlOperator.TaxonomyEq, "(UPPER({0}) REGEXP '(.*;)?{1}(;$)?')"},
                    {CamlOperator.TaxonomyNeq, "(UPPER({0}) NOT REGEXP '(.*;)?{1}(;$)?' OR {0} IS NULL)"},
                    {CamlOperator.TaxonomyCompare, "(COMPARE_TAXONOMY({0}, '{1}', '{2}') = TRUE)"},
                    {CamlOperator.PersonOrGroupCompare, "(COMPARE_PERGON_OR_GRP({0}, {1}, '{2}') = TRUE)"},
                    {CamlOperator.None, "{0}"},
                    //special case insensative expressions:
                    {CamlOperator.CIEq, "(UPPER({0})=UPPER({1}) AND {0} IS NOT NULL)"},
                    {CamlOperator.CIGeq, "(UPPER({0})>=UPPER({1}) AND {0} IS NOT NULL)"},
                    {CamlOperator.CIGt, "(UPPER({0})>UPPER({1}) AND {0} IS NOT NULL)"},
                    {CamlOperator.CILeq, "(UPPER({0})<=UPPER({1}) AND {0} IS NOT NULL)"},
                    {CamlOperator.CILt, "(UPPER({0})<UPPER({1}) AND {0} IS NOT NULL)"},
                    {CamlOperator.CINeq, "(UPPER({0})<>UPPER({1}) OR {0} IS NULL)"},
                    {CamlOperator.DoesNotContain, "(UPPER({0}) NOT LIKE UPPER('%{1}%') OR {0} IS NULL)"},
                };

        /// <summary>
        /// Instructions a value parser returns to replace the CAML operator before its template is
        /// chosen; camlComparisonOpToSQLComparison applies them.
        /// </summary>
        private enum ConvertComparisonOperator {
            None,
            AnyToNone,
            AnyToTaxonomyCompare,
            AnyToPersonOrGroupCompare,
            AnyToCaseInsensitive,
            DateUpperValue,
            EqToBetween,
            EqToContains,
            EqToGeq,
            EqToRegexpEq,
            EqToTaxonomyEq,
            NeqToNotBetween,
            NeqToRegexpNeq,
            NeqToTaxonomyNeq,
            NeqToDoesNotContain,
        }

        /// <summary>
        /// Throws KeyNotFoundException for an operator that has no template in the table.
        /// </summary>
        private static string formatComparisonToSQLExpression(CamlOperator op, params object[] args) {
            return comparisonOperatorToSQLExpression[op].format(args);
        }


        /// <summary>
        /// Templates for the left operand, where {0} is the column name, double-quoted by the
        /// template. FirstValueOfMultipleValue and LastValueOfMultipleValue hold a complete
        /// comparison ({1} SQL type, {2} operator, {3} value): it matches when the cast value
        /// before the first, or after the last, ';#' separator satisfies the comparison, or when
        /// the whole column does. They are paired with the None comparison template so nothing else
        /// is appended.
        /// </summary>
        private static readonly Dictionary<ConvertLeftOperand, String> leftOperandToSQLExpression =
            new Dictionary<ConvertLeftOperand, String>()
                {//generic expression:
                    {ConvertLeftOperand.None, "\"{0}\""},
                    {ConvertLeftOperand.ToUpper, "UPPER(\"{0}\")"},
                    {ConvertLeftOperand.TimestampToDate, "CONVERT(\"{0}\", DATE)"},
                    {ConvertLeftOperand.DateAdd, "DATEADD('DAY', {1}, \"{0}\")"},
                    {ConvertLeftOperand.FirstValueOfMultipleValue, @"(""{0}"" IS NOT NULL AND (LOCATE(';#',""{0}"") > 0 AND CAST (SUBSTRING	(""{0}"", 0, LOCATE(';#',""{0}"") - 1) AS {1}) {2} '{3}')
                    OR (""{0}"" {2} '{3}'))"},
                    {ConvertLeftOperand.LastValueOfMultipleValue, @"(""{0}"" IS NOT NULL AND (LOCATE(';#',""{0}"") > 0 AND CAST (SUBSTRING	(""{0}"", LOCATE(';#',""{0}"", -1) + 2) AS {1}) {2} '{3}')
                    OR (""{0}"" {2} '{3}'))"},
                    {ConvertLeftOperand.SelectAccountId, "(SELECT ACCOUNTID FROM LIST_INFO WHERE LIST_ID='{0}')"},
                };

        private enum ConvertLeftOperand {
            None,
            ToUpper,
            TimestampToDate,
            DateAdd,
            FirstValueOfMultipleValue,
            LastValueOfMultipleValue,
            SelectAccountId,
        }

        private static string formatFieldToSQLExpression(ConvertLeftOperand option, params object[] args) {
            return leftOperandToSQLExpression[option].format(args);
        }

        /// <summary>
        /// Doubles any double quote so a name can sit inside the double-quoted identifiers the
        /// templates build, e.g. a"b becomes a""b; null stays null.
        /// </summary>
        private static string escapeIdentifier(string name) {
            return name == null ? null : name.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Templates for the right operand. EncloseWithApostrophes is the fallback for plain
        /// values; None passes through values that already carry their own quotes or are quoted by
        /// the comparison template. DateBetween builds the 'start' AND 'end' pair used by BETWEEN.
        /// </summary>
        private static readonly Dictionary<ConvertRightOperand, String> rightOperandToSQLExpression =
            new Dictionary<ConvertRightOperand, String>()
                {//Generic expression:
                    {ConvertRightOperand.None, "{0}"},
                    {ConvertRightOperand.AnyToNone, string.Empty},
                    {ConvertRightOperand.EncloseWithApostrophes, "'{0}'"},
                    {ConvertRightOperand.EncloseWithApostrophesAndCheckNullValue, "'{0}' AND \"{1}\" IS NOT NULL"},
                    {ConvertRightOperand.DateBetween, "{0} AND {1}"},
                    {ConvertRightOperand.ToUpper, "UPPER('{0}')"},
                    {ConvertRightOperand.GetValueBeforeSeparator, @"SUBSTRING(""{0}"", 0, LOCATE(';#',""{0}"") - 1)"},
                    {ConvertRightOperand.SelectAccountId, "(SELECT ACCOUNTID FROM LIST_INFO WHERE LIST_ID='{0}')"},
                };

        private enum ConvertRightOperand {
            None,
            AnyToNone,
            DateBetween,
            EncloseWithApostrophes,
            EncloseWithApostrophesAndCheckNullValue,
            ToUpper,
            GetValueBeforeSeparator,
            SelectAccountId,
        }

        private static string formatValueToSQLExpression(ConvertRightOperand option, params object[] args) {
            return rightOperandToSQLExpression[option].format(args);
        }

        /// <summary>
        /// Each top-level child that is And/Or or a known comparison yields one fragment followed
        /// by a space; any other child is skipped.
        /// </summary>
        private string parseWhere(XmlNode whereNode) {
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode node in whereNode.ChildNodes) {
                if (CamlOperator.FromString(node.LocalName) == CamlLogicalOperator.And ||
                    CamlOperator.FromString(node.LocalName) == CamlLogicalOperator.Or) sb.AppendFormat("{0} ", parseLogicalOperatorExpression(node));
                if (comparisonOperatorToSQLExpression.ContainsKey(CamlOperator.FromString(node.LocalName))) sb.AppendFormat("{0} ", parseComparisonOperatorExpression(node));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Recurses through nested And/Or nodes. The first child with a non-null result becomes lhs
        /// and each later one overwrites rhs, so
        /// &lt;And&gt;&lt;Eq&gt;A&lt;/Eq&gt;&lt;Eq&gt;B&lt;/Eq&gt;&lt;/And&gt; gives (A AND B), the
        /// operator word being the node name upper-cased.
        /// </summary>
        private string parseLogicalOperatorExpression(XmlNode operatorNode) {
            string lhs = null;
            string rhs = null;
            string subExpr;
            foreach (XmlNode node in operatorNode.ChildNodes) {
                // Reset per child so an unrecognised child yields null instead of reusing the
                // previous sibling's expression.
                subExpr = null;
                if (CamlOperator.FromString(node.LocalName) == CamlLogicalOperator.And ||
                    CamlOperator.FromString(node.LocalName) == CamlLogicalOperator.Or) subExpr = parseLogicalOperatorExpression(node);
                else if (comparisonOperatorToSQLExpression.ContainsKey(CamlOperator.FromString(node.LocalName))) subExpr = parseComparisonOperatorExpression(node);
                if (lhs == null) lhs = subExpr;
                else rhs = subExpr;
            }
            // An operand that translates to nothing is dropped and the other is returned alone.
            if (CultureUtils.isEmpty(lhs) || CultureUtils.isEmpty(rhs)) return CultureUtils.NotEmpty(lhs) ? lhs : rhs ?? string.Empty;
            return "({0} {1} {2})".format(lhs, operatorNode.LocalName.ToUpperInvariant(), rhs);
        }

        /// <summary>
        /// Builds one comparison. The FieldRef child must come before Value, because parseValue
        /// receives the lhs read so far. The option dictionary from parseValue then decides the
        /// operator template and how each operand is wrapped. Returns an empty string when the
        /// column name is empty, or when the value is empty for anything but IsNull/IsNotNull, and
        /// parseLogicalOperatorExpression then drops it.
        /// </summary>
        private string parseComparisonOperatorExpression(XmlNode operatorNode) {
            Dictionary<ParseValueRetvalOptions, object> retvalOptions = new Dictionary<ParseValueRetvalOptions, object>();
            // The folder test is matched on its exact XML text, including attribute order and
            // spacing, and mapped to the $Type column; any other spelling of it goes through the
            // normal path.
            if (operatorNode.OuterXml.Equals("<Eq><FieldRef Name=\"FSObjType\" /><Value Type=\"Text\">1</Value></Eq>")) return "(\"$Type\" = 'folder')";
            CamlOperator ctxOp = CamlOperator.FromString(operatorNode.LocalName);
            string lhs = null;
            string rhs = null;
            foreach (XmlNode node in operatorNode.ChildNodes) {
                if (SPXmlUtils.nameIgnoreCaseEquals(node, "FieldRef")) lhs = parseFieldRef(node);
                if (SPXmlUtils.nameIgnoreCaseEquals(node, "Value")) {
                    retvalOptions = parseValue(node, lhs, CamlOperator.FromString(operatorNode.LocalName));
                    rhs = retvalOptions.ContainsKey(ParseValueRetvalOptions.RightOperand) ? retvalOptions[ParseValueRetvalOptions.RightOperand].ToString() : null;
                }
            }
            if (CultureUtils.NotEmpty(lhs)) {
                // IsNull and IsNotNull need no value, so they are emitted from the quoted column
                // alone.
                if (ctxOp == CamlOperator.IsNull || ctxOp == CamlOperator.IsNotNull) return formatComparisonToSQLExpression(ctxOp, formatFieldToSQLExpression(ConvertLeftOperand.None, escapeIdentifier(lhs)));
                if (CultureUtils.NotEmpty(rhs)) {
                    // Example: text field Title with Eq abc: parseValue returns
                    // AnyToCaseInsensitive, turning Eq into CIEq; rhs becomes 'abc' and lhs
                    // "Title", giving (UPPER("Title")=UPPER('abc') AND "Title" IS NOT NULL).
                    CamlOperator correctOp = retvalOptions.ContainsKey(ParseValueRetvalOptions.ConvertComparisonOperator)
                        ? camlComparisonOpToSQLComparison((ConvertComparisonOperator) retvalOptions[ParseValueRetvalOptions.ConvertComparisonOperator], ctxOp)
                        : ctxOp;
                    // Contains and BeginsWith templates already quote {1} and add the wildcards,
                    // so their value goes in raw. Otherwise the parser's ConvertRightOperand is
                    // applied, with RightOperandParams as the whole argument list when present,
                    // and values without a conversion fall back to single quotes.
                    rhs = correctOp == CamlOperator.Contains || correctOp == CamlOperator.BeginsWith
                              ? formatValueToSQLExpression(ConvertRightOperand.None, rhs)
                              : retvalOptions.ContainsKey(ParseValueRetvalOptions.ConvertRightOperand)
                                    ? !retvalOptions.ContainsKey(ParseValueRetvalOptions.RightOperandParams)
                                          ? formatValueToSQLExpression((ConvertRightOperand) retvalOptions[ParseValueRetvalOptions.ConvertRightOperand], retvalOptions[ParseValueRetvalOptions.RightOperand])
                                          : formatValueToSQLExpression((ConvertRightOperand) retvalOptions[ParseValueRetvalOptions.ConvertRightOperand], (object[]) retvalOptions[ParseValueRetvalOptions.RightOperandParams])
                                    : formatValueToSQLExpression(ConvertRightOperand.EncloseWithApostrophes, rhs);
                    // Without ConvertLeftOperand the FieldRef name is quoted as is; with it, the
                    // parser's LeftOperand name or its LeftOperandParams list feeds the chosen
                    // template.
                    lhs = !retvalOptions.ContainsKey(ParseValueRetvalOptions.ConvertLeftOperand)
                              ? formatFieldToSQLExpression(ConvertLeftOperand.None, escapeIdentifier(lhs))
                              : !retvalOptions.ContainsKey(ParseValueRetvalOptions.LeftOperandParams)
                                    ? formatFieldToSQLExpression((ConvertLeftOperand) retvalOptions[ParseValueRetvalOptions.ConvertLeftOperand], escapeIdentifier(retvalOptions[ParseValueRetvalOptions.LeftOperand].ToString()))
                                    : formatFieldToSQLExpression((ConvertLeftOperand) retvalOptions[ParseValueRetvalOptions.ConvertLeftOperand], (object[]) retvalOptions[ParseValueRetvalOptions.LeftOperandParams]);
                    // The context operator's SQL symbol is passed as {2}, which only the taxonomy
                    // and person-or-group templates consume.
                    return formatComparisonToSQLExpression(correctOp, lhs, rhs, ctxOp.getSQLOperator());
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Resolves the Name attribute to the SQL column name: query field definitions are mapped
        /// through SchemaSQLHelper, others keep their CAML name. An Ascending attribute appends '
        /// DESC ' only for the exact text FALSE, otherwise ' ASC '. A node without Name yields an
        /// empty string, which makes the comparison return empty.
        /// </summary>
        private string parseFieldRef(XmlNode fldRefNode) {
            StringBuilder sb = new StringBuilder();
            if (fldRefNode.Attributes != null) {
                if (fldRefNode.Attributes["Name"] != null) {
                    string fldName = SPXmlUtils.GetAttributeValue(fldRefNode, "Name");
                    FieldDefinition fld = _lib.getFieldDefinition(fldName);
                    if (fld != null && fld is VFQueryFieldDefinition) fldName = SchemaSQLHelper.getQueryColumnName(fld);
                    sb.AppendFormat("{0}", fldName);
                }
                if (fldRefNode.Attributes["Ascending"] != null) sb.AppendFormat(" {0} ", fldRefNode.Attributes["Ascending"].Value == "FALSE" ? "DESC" : "ASC");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Keys of the option dictionary each value parser returns. RightOperand holds the value
        /// and every parser here sets it; the Convert keys select templates or operator changes,
        /// and the Params keys carry an object[] used as the full argument list for the chosen
        /// template instead of the single operand.
        /// </summary>
        public enum ParseValueRetvalOptions {
            ConvertLeftOperand,
            ConvertRightOperand,
            ConvertComparisonOperator,
            LeftOperand,
            LeftOperandParams,
            RightOperand,
            RightOperandParams,
        }

        private Dictionary<ParseValueRetvalOptions, object> parseValue(XmlNode valueNode, string fldName, CamlOperator op) {
            // fldName is the column name from parseFieldRef, so it is mapped back to a field name
            // before the definition lookup.
            FieldDefinition fld = _lib.getFieldDefinition(SchemaSQLHelper.getFieldNameFromColumnName(fldName));
            return parseValue(valueNode, fldName, fld, op);
        }

        private Dictionary<ParseValueRetvalOptions, object> parseValue(XmlNode valueNode, string fldName, FieldDefinition repFd, CamlOperator op) {
            FieldTypeEnum repFname = repFd.getFieldType();
            // The raw text is the first child's Value: empty when the Value node has no children,
            // and null when its first child is an element rather than text, which
            // parsePersonOrGroup treats as a comparison against the list's account.
            string valueStr = valueNode.FirstChild != null ? valueNode.FirstChild.Value : string.Empty;
            // Trimmed and passed through Ext.escapeApostrophesForSQL once here, before any parser
            // embeds it in quotes.
            if (valueStr != null) valueStr = Ext.escapeApostrophesForSQL(valueStr.Trim());
            // Dispatch by field type: text compares case-insensitively, while yes/no, number,
            // choice, currency and file values compare as plain quoted values.
            if (repFname == FieldTypeEnum.SingleString || repFname == FieldTypeEnum.MulitLineString) return parseGenericValueCaseInsensitive(valueStr);
            if (repFname == FieldTypeEnum.YesNo || repFname == FieldTypeEnum.Number || repFname == FieldTypeEnum.Choice || repFname == FieldTypeEnum.Currency || repFname == FieldTypeEnum.File) return parseGenericValue(valueStr);
            if (repFname == FieldTypeEnum.PersonOrGroup) return parsePersonOrGroup(valueStr, repFd, op);
            if (repFname == FieldTypeEnum.TaxonomyFieldType) return parseTaxonomyValue(valueStr, repFd, op);
            if (repFname == FieldTypeEnum.MultipleChoice) return parseMultiChoiceValue(valueStr, null, op);
            if (repFname == FieldTypeEnum.DateAndTime) return parseDateTimeValue(valueNode, op);
            if (repFname == FieldTypeEnum.ModerationStatus) return parseModerationStatus(valueStr);
            // Checkbox-format lookups are multi-valued; otherwise a lookup with a values
            // definition is reparsed as that definition's type, keeping the same node and column,
            // and any other lookup is a plain value.
            if (repFname == FieldTypeEnum.Lookup) {
                LookupFieldDefinition lookupFd = (LookupFieldDefinition) repFd;
                if (lookupFd.getFormat() == ChoiceFormat.Checkbox) return parseMultiChoiceValue(valueStr, lookupFd, op);
                if (lookupFd.getValuesDefinition() != null) return parseValue(valueNode, fldName, lookupFd.getValuesDefinition(), op);
                return parseGenericValue(valueStr);
            }
            // Any other field type fails the whole query; parseViewQuery logs the query XML and
            // rethrows.
            throw new NotSupportedException("This view contains unsupported field type: " + repFname);
        }

        /// <summary>
        /// No conversion keys, so the caller keeps the CAML operator, single-quotes the value and
        /// double-quotes the column.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseGenericValue(string val) {
            return new Dictionary<ParseValueRetvalOptions, object>()
                       {
                           {ParseValueRetvalOptions.RightOperand, val},
                       };
        }

        /// <summary>
        /// Same value, but tells the caller to switch Eq, Neq, Lt, Leq, Gt and Geq to their
        /// UPPER-based forms; Contains and BeginsWith keep their operator and already compare in
        /// upper case.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseGenericValueCaseInsensitive(string val) {
            return new Dictionary<ParseValueRetvalOptions, object>()
                       {
                           {ParseValueRetvalOptions.RightOperand, val},
                           {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.AnyToCaseInsensitive},
                       };
        }

        /// <summary>
        /// For a multi-valued person field, Eq and Neq become Contains and DoesNotContain on the
        /// raw text, so the value matches anywhere within the stored list. Other operators and
        /// single-valued fields compare as plain values.
        /// </summary>
        private Dictionary<ParseValueRetvalOptions, object> parsePersonOrGroup(string val, FieldDefinition fld, CamlOperator op) {
            if (val != null) {
                if (fld is PersonOrGroupFieldDefinition && (fld as PersonOrGroupFieldDefinition).isMulti() && (op == CamlOperator.Eq || op == CamlOperator.Neq)) {
                    return new Dictionary<ParseValueRetvalOptions, object>()
                               {
                                   {ParseValueRetvalOptions.RightOperand, val},
                                   {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                                   {ParseValueRetvalOptions.ConvertComparisonOperator, ((op == CamlOperator.Eq) ? ConvertComparisonOperator.EqToContains : ConvertComparisonOperator.NeqToDoesNotContain)},
                               };
                }
                return parseGenericValue(val);
            }
            // Reached only for a null value: the field's column, the ACCOUNTID selected from
            // LIST_INFO by this library's list GUID, and the operator's SQL symbol are passed to
            // COMPARE_PERGON_OR_GRP.
            string currLibUUID = OfflineListItemStorage.formatGuidForSQL(_lib.getListUUID());
            return new Dictionary<ParseValueRetvalOptions, object>()
                       {
                           {ParseValueRetvalOptions.RightOperand, currLibUUID},
                           {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.SelectAccountId},
                           {ParseValueRetvalOptions.LeftOperand, fld.getName()},
                           {ParseValueRetvalOptions.ConvertLeftOperand, ConvertLeftOperand.None},
                           {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.AnyToPersonOrGroupCompare},
                       };
        }

        /// <summary>
        /// For taxonomy fields not rendered as a path, range operators compare only the part after
        /// the last ':', so A:B:C becomes C; text with no colon is kept whole, as LastIndexOf
        /// returns -1. Other operators use COMPARE_TAXONOMY with the raw value and SQL symbol.
        /// BeginsWith and Contains keep their operator and run LIKE on opLeftExpr: the field name
        /// when the value is a GUID, else its query column.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseTaxonomyValue(string val, FieldDefinition fld, CamlOperator op) {
            if (fld is TaxonomyFieldDefinition && !(fld as TaxonomyFieldDefinition).isPathRendered() && (op == CamlOperator.Lt || op == CamlOperator.Leq || op == CamlOperator.Geq || op == CamlOperator.Gt)) val = val.Substring(val.LastIndexOf(':') + 1);
            string opLeftExpr = (Utils.isGuid(val)) ? fld.getName() : SchemaSQLHelper.getQueryColumnName(fld);
            return
                !(op == CamlOperator.BeginsWith || op == CamlOperator.Contains)
                    ? new Dictionary<ParseValueRetvalOptions, object>()
                          {
                              {ParseValueRetvalOptions.RightOperand, val},
                              {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                              {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.AnyToTaxonomyCompare},
                          }
                    : new Dictionary<ParseValueRetvalOptions, object>()
                          {
                              {ParseValueRetvalOptions.RightOperand, val},
                              {ParseValueRetvalOptions.LeftOperand, opLeftExpr},
                              {ParseValueRetvalOptions.ConvertLeftOperand, ConvertLeftOperand.None},
                          };
        }

        /// <summary>
        /// Eq and Neq match the value as one whole entry of a ';#'-separated list: it is
        /// regex-escaped and upper-cased, so Blue matches RED;#BLUE but not RED;#BLUEISH, and Neq
        /// also matches NULL.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseMultiChoiceValue(string val, FieldDefinition fld, CamlOperator op) {
            if (op == CamlOperator.Eq) {
                return new Dictionary<ParseValueRetvalOptions, object>()
                           {
                               {ParseValueRetvalOptions.RightOperand, Regex.Escape(val).ToUpperInvariant()},
                               {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                               {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.EqToRegexpEq},
                           };
            } else if (op == CamlOperator.Neq) {
                return new Dictionary<ParseValueRetvalOptions, object>()
                           {
                               {ParseValueRetvalOptions.RightOperand, Regex.Escape(val).ToUpperInvariant()},
                               {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                               {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.NeqToRegexpNeq},
                           };
            } else {
                // Range operators on a lookup with a values definition compare one stored value
                // cast to that definition's SQL type: Lt/Leq test the first entry and Gt/Geq the
                // last. sqlType stays empty for types other than text, number, currency and date.
                if (fld is LookupFieldDefinition && (fld as LookupFieldDefinition).getValuesDefinition() != null)
                {
                    string leftOpValueExpr = SchemaSQLHelper.getQueryColumnName(fld);
                    FieldDefinition valFld = (fld as LookupFieldDefinition).getValuesDefinition();
                    FieldTypeEnum valType = valFld.getFieldType();
                    string sqlType = string.Empty;
                    if (valType == FieldTypeEnum.SingleString) sqlType = "STRING";
                    if (valType == FieldTypeEnum.Number || valType == FieldTypeEnum.Currency) sqlType = "NUMBER";
                    if (valType == FieldTypeEnum.DateAndTime) sqlType = "TIMESTAMP";
                    if (op == CamlOperator.Leq || op == CamlOperator.Lt || op == CamlOperator.Geq || op == CamlOperator.Gt) {
                        ConvertLeftOperand option = ((op == CamlOperator.Leq || op == CamlOperator.Lt) ? ConvertLeftOperand.FirstValueOfMultipleValue : ConvertLeftOperand.LastValueOfMultipleValue);
                        string sqlOperator = (op == CamlOperator.Lt) ? "<" : (op == CamlOperator.Leq) ? "<=" : (op == CamlOperator.Gt) ? ">" : ">=";
                        // The whole comparison lives in the left template, so AnyToNone selects
                        // the {0}-only template and the formatted right operand is not emitted.
                        return new Dictionary<ParseValueRetvalOptions, object>()
                                   {
                                       {ParseValueRetvalOptions.ConvertLeftOperand, option},
                                       {ParseValueRetvalOptions.LeftOperand, leftOpValueExpr},
                                       {ParseValueRetvalOptions.LeftOperandParams, new object[] {escapeIdentifier(leftOpValueExpr), sqlType, sqlOperator, val}},
                                       {ParseValueRetvalOptions.RightOperand, val},
                                       {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                                       {ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.AnyToNone},
                                   };
                    }
                }
                // All other cases compare the value as a plain quoted string with the original
                // operator.
                return new Dictionary<ParseValueRetvalOptions, object>()
                           {
                               {ParseValueRetvalOptions.RightOperand, val},
                           };
            }
        }

        /// <summary>
        /// The value is either a Today child, giving the current UTC time shifted by OffsetDays, or
        /// raw date text, which is shifted by the library offset in minutes. With IncludeTimeValue
        /// the exact timestamp is compared; otherwise the value is widened to a whole day.
        /// </summary>
        private Dictionary<ParseValueRetvalOptions, object> parseDateTimeValue(XmlNode dateTimeNode, CamlOperator op) {
            bool inclTime = SPXmlUtils.GetAttributeValue(dateTimeNode, "IncludeTimeValue").IsTrue();
            int libUtcOffset = _lib.getUtcOffset();
            DateTime calRetDtValue = DateTime.MinValue;
            bool rawDateTimeData = false;
            // DateTime.MinValue marks that no Today child was found; if there are several, the
            // last one wins.
            foreach (XmlNode node in dateTimeNode.ChildNodes) if (SPXmlUtils.nameIgnoreCaseEquals(node, "Today")) calRetDtValue = getTodayValue(node);
            if (calRetDtValue == DateTime.MinValue) {
                rawDateTimeData = true;
                calRetDtValue = (DateTime) Utils.parseDateTime(dateTimeNode.FirstChild.Value, true);
            }
            // Daylight saving is judged from the machine's local zone at that instant and takes an
            // hour off the offset, for both the raw shift and the day boundary.
            if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(calRetDtValue.ToLocalTime())) libUtcOffset -= 60;
            if (rawDateTimeData) calRetDtValue = calRetDtValue.AddMinutes(libUtcOffset);
            // Exact comparisons send the JDBC timestamp text, which the caller single-quotes by
            // default.
            if (inclTime) return new Dictionary<ParseValueRetvalOptions, object>() {{ParseValueRetvalOptions.RightOperand, calRetDtValue.toJDBCTimestamp()}};
            return parseDateOnlyValue(op, getTimeZoneDate(calRetDtValue, libUtcOffset));
        }

        /// <summary>
        /// A missing or non-numeric OffsetDays leaves 0 because TryParse resets it on failure;
        /// negative values move into the past.
        /// </summary>
        private static DateTime getTodayValue(XmlNode node) {
            int offsetDays = 0;
            int.TryParse(SPXmlUtils.GetAttributeValue(node, "OffsetDays"), out offsetDays);
            DateTime baseDate = DateTime.Now;
            baseDate = baseDate.ToUniversalTime();
            return baseDate.AddDays(offsetDays);
        }

        /// <summary>
        /// Converts to UTC, subtracts the offset, truncates to midnight and adds the offset back.
        /// With offset 120 and 23:30 UTC: 21:30, then 00:00, then 02:00.
        /// </summary>
        private static DateTime getTimeZoneDate(DateTime date, int libUtcOffset) {
            DateTime fixedDate = date.ToUniversalTime();
            fixedDate = fixedDate.AddMinutes(-libUtcOffset);
            fixedDate = fixedDate.Date;
            return fixedDate.AddMinutes(libUtcOffset);
        }

        /// <summary>
        /// Turns one day into a range: gtStr is its first instant and ltStr its last millisecond,
        /// both single-quoted. Eq becomes BETWEEN start AND end, and Neq NOT BETWEEN or NULL. Leq
        /// and Gt use the end with DateUpperValue, becoming &lt; end and &gt;= end; Geq and Lt use
        /// the start with the operator unchanged. Any other operator leaves the value empty, so the
        /// comparison is dropped.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseDateOnlyValue(CamlOperator op, DateTime date) {
            Dictionary<ParseValueRetvalOptions, object> retvalOptions = new Dictionary<ParseValueRetvalOptions, object>();
            string gtStr = date.toJDBCTimestamp().ToString();
            string ltStr = date.AddMilliseconds(-1).AddDays(1).toJDBCTimestamp().ToString();
            gtStr = formatValueToSQLExpression(ConvertRightOperand.EncloseWithApostrophes, gtStr);
            ltStr = formatValueToSQLExpression(ConvertRightOperand.EncloseWithApostrophes, ltStr);
            string val = string.Empty;
            if (op == CamlOperator.Eq) {
                retvalOptions.push(ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.EqToBetween);
                val = rightOperandToSQLExpression[ConvertRightOperand.DateBetween].format(gtStr, ltStr);
            }
            if (op == CamlOperator.Neq) {
                retvalOptions.push(ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.NeqToNotBetween);
                val = rightOperandToSQLExpression[ConvertRightOperand.DateBetween].format(gtStr, ltStr);
            }
            if (op == CamlOperator.Leq || op == CamlOperator.Gt) {
                retvalOptions.push(ParseValueRetvalOptions.ConvertComparisonOperator, ConvertComparisonOperator.DateUpperValue);
                val = ltStr;
            }
            if (op == CamlOperator.Geq || op == CamlOperator.Lt) val = gtStr;
            // ConvertRightOperand.None keeps the quotes already added; copying retvalOptions
            // carries the operator key, if one was set, into the result.
            return new Dictionary<ParseValueRetvalOptions, object>(retvalOptions)
                       {
                           {ParseValueRetvalOptions.RightOperand, val},
                           {ParseValueRetvalOptions.ConvertRightOperand, ConvertRightOperand.None},
                       };
        }

        /// <summary>
        /// Maps the moderation status text through ApprovalStatus to its integer code; the caller
        /// then quotes that number.
        /// </summary>
        private static Dictionary<ParseValueRetvalOptions, object> parseModerationStatus(string val) {
            return new Dictionary<ParseValueRetvalOptions, object>
                       {
                           {ParseValueRetvalOptions.RightOperand, BaseHarmonyEnum<ApprovalStatus>.FromString(val).getIntStatus().ToString()},
                       };
        }

        /// <summary>
        /// Applies a parser's operator instruction. AnyToNone, AnyToTaxonomyCompare and
        /// AnyToPersonOrGroupCompare are assigned and fall through to the final return, since no
        /// later test matches them. Every other instruction changes only the operators it names,
        /// e.g. EqToBetween turns Eq into Between but leaves Lt unchanged, and AnyToCaseInsensitive
        /// leaves Contains and BeginsWith as they are.
        /// </summary>
        private static CamlOperator camlComparisonOpToSQLComparison(ConvertComparisonOperator convertOp, CamlOperator op) {
            if (convertOp == ConvertComparisonOperator.None) return op;
            if (convertOp == ConvertComparisonOperator.AnyToNone) op = CamlOperator.None;
            if (convertOp == ConvertComparisonOperator.AnyToTaxonomyCompare) op = CamlOperator.TaxonomyCompare;
            if (convertOp == ConvertComparisonOperator.AnyToPersonOrGroupCompare) op = CamlOperator.PersonOrGroupCompare;
            if (convertOp == ConvertComparisonOperator.AnyToCaseInsensitive) {
                if (op == CamlOperator.Eq) return CamlOperator.CIEq;
                if (op == CamlOperator.Lt) return CamlOperator.CILt;
                if (op == CamlOperator.Leq) return CamlOperator.CILeq;
                if (op == CamlOperator.Gt) return CamlOperator.CIGt;
                if (op == CamlOperator.Geq) return CamlOperator.CIGeq;
                if (op == CamlOperator.Neq) return CamlOperator.CINeq;
            }
            if (convertOp == ConvertComparisonOperator.DateUpperValue) {
                if (op == CamlOperator.Leq) return CamlOperator.Lt;
                if (op == CamlOperator.Gt) return CamlOperator.Geq;
            }
            if (convertOp == ConvertComparisonOperator.EqToContains) if (op == CamlOperator.Eq) return CamlOperator.Contains;
            if (convertOp == ConvertComparisonOperator.EqToGeq) if (op == CamlOperator.Eq) return CamlOperator.Geq;
            if (convertOp == ConvertComparisonOperator.EqToBetween) if (op == CamlOperator.Eq) return CamlOperator.Between;
            if (convertOp == ConvertComparisonOperator.NeqToNotBetween) if (op == CamlOperator.Neq) return CamlOperator.NotBetween;
            if (convertOp == ConvertComparisonOperator.EqToRegexpEq) if (op == CamlOperator.Eq) return CamlOperator.RegexpEq;
            if (convertOp == ConvertComparisonOperator.NeqToRegexpNeq) if (op == CamlOperator.Neq) return CamlOperator.RegexpNeq;
            if (convertOp == ConvertComparisonOperator.EqToTaxonomyEq) if (op == CamlOperator.Eq) return CamlOperator.TaxonomyEq;
            if (convertOp == ConvertComparisonOperator.NeqToTaxonomyNeq) if (op == CamlOperator.Neq) return CamlOperator.TaxonomyNeq;
            if (convertOp == ConvertComparisonOperator.NeqToDoesNotContain) if (op == CamlOperator.Neq) return CamlOperator.DoesNotContain;
            return op;
        }
    }
}
