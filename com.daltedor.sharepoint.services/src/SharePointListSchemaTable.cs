using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Xml;

namespace com.daltedor.sharepoint.services
{
    /// <summary>
    /// Typed table of list fields: one row (ListSchemaRow) per field, one column per attribute a
    /// field element of the Lists service schema can carry, plus ExtraData (the field's child
    /// elements) and DataType (its CLR type). The list, server and regional settings of the
    /// list ride along as properties.
    /// </summary>
    [Serializable]
    public class SharePointListSchemaTable : DataTable
    {
        private static readonly object[] ColumnSpecs =
        {
            "Aggregation", typeof(string), "AllowDeletion", typeof(bool), "AllowHyperlink", typeof(bool),
            "AllowMultiVote", typeof(bool), "AppendOnly", typeof(bool), "AuthoringInfo", typeof(string),
            "BaseType", typeof(string), "CalType", typeof(int), "CanToggleHidden", typeof(bool),
            "ClassInfo", typeof(string), "ColName", typeof(string), "Commas", typeof(bool), "Decimals", typeof(int),
            "Description", typeof(string), "Dir", typeof(string), "DisplaceOnUpgrade", typeof(bool),
            "DisplayImage", typeof(string), "DisplayName", typeof(string), "DisplayNameSrcField", typeof(string),
            "Div", typeof(double), "EnableLookup", typeof(bool), "ExceptionImage", typeof(string),
            "FieldRef", typeof(string), "FillInChoice", typeof(bool), "Filterable", typeof(bool),
            "FilterableNoRecurrence", typeof(bool), "ForcedDisplay", typeof(string), "Format", typeof(string),
            "FromBaseType", typeof(bool), "Group", typeof(string), "HeaderImage", typeof(string),
            "Height", typeof(int), "Hidden", typeof(bool), "HTMLEncode", typeof(bool), "Id", typeof(string),
            "IMEMode", typeof(string), "Indexed", typeof(bool), "IsolateStyles", typeof(bool),
            "JoinColName", typeof(string), "JoinRowOrdinal", typeof(int), "JoinType", typeof(string),
            "LCID", typeof(int), "List", typeof(string), "Max", typeof(double), "MaxLength", typeof(int),
            "Min", typeof(double), "Mult", typeof(bool), "Name", typeof(string), "NegativeFormat", typeof(string),
            "Node", typeof(string), "NoEditFormBreak", typeof(bool), "NumLines", typeof(int),
            "Percentage", typeof(bool), "PIAttribute", typeof(string), "PITarget", typeof(string),
            "PrependId", typeof(bool), "Presence", typeof(bool), "PrimaryKey", typeof(bool),
            "PrimaryPIAttribute", typeof(string), "PrimaryPITarget", typeof(string), "ReadOnly", typeof(bool),
            "ReadOnlyEnforced", typeof(bool), "RenderXMLUsingPattern", typeof(bool), "Required", typeof(bool),
            "RestrictedMode", typeof(bool), "ResultType", typeof(string), "RichText", typeof(bool),
            "RichTextMode", typeof(string), "RowOrdinal", typeof(int), "Sealed", typeof(bool),
            "SeparateLine", typeof(bool), "SetAs", typeof(string), "ShowAddressBookButton", typeof(bool),
            "ShowField", typeof(string), "ShowInDisplayForm", typeof(bool), "ShowInEditForm", typeof(bool),
            "ShowInFileDlg", typeof(bool), "ShowInListSettings", typeof(bool), "ShowInNewForm", typeof(bool),
            "ShowInVersionHistory", typeof(bool), "ShowInViewForms", typeof(bool), "Sortable", typeof(string),
            "SourceID", typeof(string), "StaticName", typeof(string), "StorageTZ", typeof(string),
            "StripWS", typeof(string), "SuppressNameDisplay", typeof(string), "TextOnly", typeof(string),
            "Title", typeof(string), "Type", typeof(string), "UniqueId", typeof(string),
            "UnlimitedLengthInDocumentLibrary", typeof(bool), "URLEncode", typeof(bool),
            "URLEncodeAsUrl", typeof(bool), "UserSelectionMode", typeof(string), "UserSelectionScope", typeof(int),
            "Viewable", typeof(bool), "Width", typeof(int), "WikiLinking", typeof(bool), "XName", typeof(string),
            "ExtraData", typeof(string), "DataType", typeof(System.Type)
        };

        public SharePointListSchemaTable()
            : this(true)
        {
        }

        /// <param name="initColumns">false leaves the table without columns.</param>
        public SharePointListSchemaTable(bool initColumns)
        {
            TableName = "ListSchema";
            if (!initColumns)
                return;
            for (int i = 0; i < ColumnSpecs.Length; i += 2)
                Columns.Add((string)ColumnSpecs[i], (Type)ColumnSpecs[i + 1]);
        }

        public NameValueCollection ListAttributes { get; set; } = new NameValueCollection();

        public NameValueCollection ServerAttributes { get; set; }

        public NameValueCollection RegionalSettings { get; set; }

        public string LatestChangeToken { get; set; }

        /// <summary>
        /// Reads back a table written by WriteXml (data only); the element name of the first row
        /// gives the table name.
        /// </summary>
        public static SharePointListSchemaTable FromString(string xml)
        {
            var table = new SharePointListSchemaTable();
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                table.TableName = node.LocalName;
                break;
            }
            table.ReadXml(new XmlNodeReader(doc));
            return table;
        }

        protected override Type GetRowType()
        {
            return typeof(ListSchemaRow);
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return new ListSchemaRow(builder);
        }

        protected override DataTable CreateInstance()
        {
            return new SharePointListSchemaTable();
        }

        public DataColumn AggregationColumn { get { return Columns["Aggregation"]; } }
        public DataColumn AllowDeletionColumn { get { return Columns["AllowDeletion"]; } }
        public DataColumn AllowHyperlinkColumn { get { return Columns["AllowHyperlink"]; } }
        public DataColumn AllowMultiVoteColumn { get { return Columns["AllowMultiVote"]; } }
        public DataColumn AppendOnlyColumn { get { return Columns["AppendOnly"]; } }
        public DataColumn AuthoringInfoColumn { get { return Columns["AuthoringInfo"]; } }
        public DataColumn BaseTypeColumn { get { return Columns["BaseType"]; } }
        public DataColumn CalTypeColumn { get { return Columns["CalType"]; } }
        public DataColumn CanToggleHiddenColumn { get { return Columns["CanToggleHidden"]; } }
        public DataColumn ClassInfoColumn { get { return Columns["ClassInfo"]; } }
        public DataColumn ColNameColumn { get { return Columns["ColName"]; } }
        public DataColumn CommasColumn { get { return Columns["Commas"]; } }
        public DataColumn DecimalsColumn { get { return Columns["Decimals"]; } }
        public DataColumn DescriptionColumn { get { return Columns["Description"]; } }
        public DataColumn DirColumn { get { return Columns["Dir"]; } }
        public DataColumn DisplaceOnUpgradeColumn { get { return Columns["DisplaceOnUpgrade"]; } }
        public DataColumn DisplayImageColumn { get { return Columns["DisplayImage"]; } }
        public DataColumn DisplayNameColumn { get { return Columns["DisplayName"]; } }
        public DataColumn DisplayNameSrcFieldColumn { get { return Columns["DisplayNameSrcField"]; } }
        public DataColumn DivColumn { get { return Columns["Div"]; } }
        public DataColumn EnableLookupColumn { get { return Columns["EnableLookup"]; } }
        public DataColumn ExceptionImageColumn { get { return Columns["ExceptionImage"]; } }
        public DataColumn FieldRefColumn { get { return Columns["FieldRef"]; } }
        public DataColumn FillInChoiceColumn { get { return Columns["FillInChoice"]; } }
        public DataColumn FilterableColumn { get { return Columns["Filterable"]; } }
        public DataColumn FilterableNoRecurrenceColumn { get { return Columns["FilterableNoRecurrence"]; } }
        public DataColumn ForcedDisplayColumn { get { return Columns["ForcedDisplay"]; } }
        public DataColumn FormatColumn { get { return Columns["Format"]; } }
        public DataColumn FromBaseTypeColumn { get { return Columns["FromBaseType"]; } }
        public DataColumn GroupColumn { get { return Columns["Group"]; } }
        public DataColumn HeaderImageColumn { get { return Columns["HeaderImage"]; } }
        public DataColumn HeightColumn { get { return Columns["Height"]; } }
        public DataColumn HiddenColumn { get { return Columns["Hidden"]; } }
        public DataColumn HTMLEncodeColumn { get { return Columns["HTMLEncode"]; } }
        public DataColumn IdColumn { get { return Columns["Id"]; } }
        public DataColumn IMEModeColumn { get { return Columns["IMEMode"]; } }
        public DataColumn IndexedColumn { get { return Columns["Indexed"]; } }
        public DataColumn IsolateStylesColumn { get { return Columns["IsolateStyles"]; } }
        public DataColumn JoinColNameColumn { get { return Columns["JoinColName"]; } }
        public DataColumn JoinRowOrdinalColumn { get { return Columns["JoinRowOrdinal"]; } }
        public DataColumn JoinTypeColumn { get { return Columns["JoinType"]; } }
        public DataColumn LCIDColumn { get { return Columns["LCID"]; } }
        public DataColumn ListColumn { get { return Columns["List"]; } }
        public DataColumn MaxColumn { get { return Columns["Max"]; } }
        public DataColumn MaxLengthColumn { get { return Columns["MaxLength"]; } }
        public DataColumn MinColumn { get { return Columns["Min"]; } }
        public DataColumn MultColumn { get { return Columns["Mult"]; } }
        public DataColumn NameColumn { get { return Columns["Name"]; } }
        public DataColumn NegativeFormatColumn { get { return Columns["NegativeFormat"]; } }
        public DataColumn NodeColumn { get { return Columns["Node"]; } }
        public DataColumn NoEditFormBreakColumn { get { return Columns["NoEditFormBreak"]; } }
        public DataColumn NumLinesColumn { get { return Columns["NumLines"]; } }
        public DataColumn PercentageColumn { get { return Columns["Percentage"]; } }
        public DataColumn PIAttributeColumn { get { return Columns["PIAttribute"]; } }
        public DataColumn PITargetColumn { get { return Columns["PITarget"]; } }
        public DataColumn PrependIdColumn { get { return Columns["PrependId"]; } }
        public DataColumn PresenceColumn { get { return Columns["Presence"]; } }
        public DataColumn PrimaryKeyColumn { get { return Columns["PrimaryKey"]; } }
        public DataColumn PrimaryPIAttributeColumn { get { return Columns["PrimaryPIAttribute"]; } }
        public DataColumn PrimaryPITargetColumn { get { return Columns["PrimaryPITarget"]; } }
        public DataColumn ReadOnlyColumn { get { return Columns["ReadOnly"]; } }
        public DataColumn ReadOnlyEnforcedColumn { get { return Columns["ReadOnlyEnforced"]; } }
        public DataColumn RenderXMLUsingPatternColumn { get { return Columns["RenderXMLUsingPattern"]; } }
        public DataColumn RequiredColumn { get { return Columns["Required"]; } }
        public DataColumn RestrictedModeColumn { get { return Columns["RestrictedMode"]; } }
        public DataColumn ResultTypeColumn { get { return Columns["ResultType"]; } }
        public DataColumn RichTextColumn { get { return Columns["RichText"]; } }
        public DataColumn RichTextModeColumn { get { return Columns["RichTextMode"]; } }
        public DataColumn RowOrdinalColumn { get { return Columns["RowOrdinal"]; } }
        public DataColumn SealedColumn { get { return Columns["Sealed"]; } }
        public DataColumn SeparateLineColumn { get { return Columns["SeparateLine"]; } }
        public DataColumn SetAsColumn { get { return Columns["SetAs"]; } }
        public DataColumn ShowAddressBookButtonColumn { get { return Columns["ShowAddressBookButton"]; } }
        public DataColumn ShowFieldColumn { get { return Columns["ShowField"]; } }
        public DataColumn ShowInDisplayFormColumn { get { return Columns["ShowInDisplayForm"]; } }
        public DataColumn ShowInEditFormColumn { get { return Columns["ShowInEditForm"]; } }
        public DataColumn ShowInFileDlgColumn { get { return Columns["ShowInFileDlg"]; } }
        public DataColumn ShowInListSettingsColumn { get { return Columns["ShowInListSettings"]; } }
        public DataColumn ShowInNewFormColumn { get { return Columns["ShowInNewForm"]; } }
        public DataColumn ShowInVersionHistoryColumn { get { return Columns["ShowInVersionHistory"]; } }
        public DataColumn ShowInViewFormsColumn { get { return Columns["ShowInViewForms"]; } }
        public DataColumn SortableColumn { get { return Columns["Sortable"]; } }
        public DataColumn SourceIDColumn { get { return Columns["SourceID"]; } }
        public DataColumn StaticNameColumn { get { return Columns["StaticName"]; } }
        public DataColumn StorageTZColumn { get { return Columns["StorageTZ"]; } }
        public DataColumn StripWSColumn { get { return Columns["StripWS"]; } }
        public DataColumn SuppressNameDisplayColumn { get { return Columns["SuppressNameDisplay"]; } }
        public DataColumn TextOnlyColumn { get { return Columns["TextOnly"]; } }
        public DataColumn TitleColumn { get { return Columns["Title"]; } }
        public DataColumn TypeColumn { get { return Columns["Type"]; } }
        public DataColumn UniqueIdColumn { get { return Columns["UniqueId"]; } }
        public DataColumn UnlimitedLengthInDocumentLibraryColumn { get { return Columns["UnlimitedLengthInDocumentLibrary"]; } }
        public DataColumn URLEncodeColumn { get { return Columns["URLEncode"]; } }
        public DataColumn URLEncodeAsUrlColumn { get { return Columns["URLEncodeAsUrl"]; } }
        public DataColumn UserSelectionModeColumn { get { return Columns["UserSelectionMode"]; } }
        public DataColumn UserSelectionScopeColumn { get { return Columns["UserSelectionScope"]; } }
        public DataColumn ViewableColumn { get { return Columns["Viewable"]; } }
        public DataColumn WidthColumn { get { return Columns["Width"]; } }
        public DataColumn WikiLinkingColumn { get { return Columns["WikiLinking"]; } }
        public DataColumn XNameColumn { get { return Columns["XName"]; } }
        public DataColumn ExtraDataColumn { get { return Columns["ExtraData"]; } }
        public DataColumn DataTypeColumn { get { return Columns["DataType"]; } }
    }
}
