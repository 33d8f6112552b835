#pragma warning disable 1591

namespace com.daltedor.sharepoint.services {
    
    
    /// <summary>
    ///Represents strongly named DataRow class.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class ListSchemaRow : global::System.Data.DataRow {
        
        private SharePointListSchemaTable tableListSchema;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ListSchemaRow(global::System.Data.DataRowBuilder rb) : 
                base(rb) {
            this.tableListSchema = ((SharePointListSchemaTable)(this.Table));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Aggregation {
            get {
                try {
                    return ((string)(this[this.tableListSchema.AggregationColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Aggregation\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AggregationColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AllowDeletion {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.AllowDeletionColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AllowDeletion\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AllowDeletionColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AllowHyperlink {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.AllowHyperlinkColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AllowHyperlink\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AllowHyperlinkColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AllowMultiVote {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.AllowMultiVoteColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AllowMultiVote\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AllowMultiVoteColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool AppendOnly {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.AppendOnlyColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AppendOnly\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AppendOnlyColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string AuthoringInfo {
            get {
                try {
                    return ((string)(this[this.tableListSchema.AuthoringInfoColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'AuthoringInfo\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.AuthoringInfoColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BaseType {
            get {
                try {
                    return ((string)(this[this.tableListSchema.BaseTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'BaseType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.BaseTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalType {
            get {
                try {
                    return ((int)(this[this.tableListSchema.CalTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'CalType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.CalTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool CanToggleHidden {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.CanToggleHiddenColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'CanToggleHidden\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.CanToggleHiddenColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ClassInfo {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ClassInfoColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ClassInfo\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ClassInfoColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ColName {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ColNameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ColName\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ColNameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Commas {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.CommasColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Commas\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.CommasColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Decimals {
            get {
                try {
                    return ((int)(this[this.tableListSchema.DecimalsColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Decimals\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DecimalsColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Description {
            get {
                try {
                    return ((string)(this[this.tableListSchema.DescriptionColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Description\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DescriptionColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Dir {
            get {
                try {
                    return ((string)(this[this.tableListSchema.DirColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Dir\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DirColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool DisplaceOnUpgrade {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.DisplaceOnUpgradeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DisplaceOnUpgrade\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DisplaceOnUpgradeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DisplayImage {
            get {
                try {
                    return ((string)(this[this.tableListSchema.DisplayImageColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DisplayImage\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DisplayImageColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DisplayName {
            get {
                try {
                    return ((string)(this[this.tableListSchema.DisplayNameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DisplayName\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DisplayNameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string DisplayNameSrcField {
            get {
                try {
                    return ((string)(this[this.tableListSchema.DisplayNameSrcFieldColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DisplayNameSrcField\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DisplayNameSrcFieldColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double Div {
            get {
                try {
                    return ((double)(this[this.tableListSchema.DivColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Div\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DivColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool EnableLookup {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.EnableLookupColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'EnableLookup\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.EnableLookupColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ExceptionImage {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ExceptionImageColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ExceptionImage\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ExceptionImageColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string FieldRef {
            get {
                try {
                    return ((string)(this[this.tableListSchema.FieldRefColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'FieldRef\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FieldRefColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FillInChoice {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.FillInChoiceColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'FillInChoice\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FillInChoiceColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Filterable {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.FilterableColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Filterable\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FilterableColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FilterableNoRecurrence {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.FilterableNoRecurrenceColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'FilterableNoRecurrence\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FilterableNoRecurrenceColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ForcedDisplay {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ForcedDisplayColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ForcedDisplay\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ForcedDisplayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Format {
            get {
                try {
                    return ((string)(this[this.tableListSchema.FormatColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Format\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FormatColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool FromBaseType {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.FromBaseTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'FromBaseType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.FromBaseTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Group {
            get {
                try {
                    return ((string)(this[this.tableListSchema.GroupColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Group\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.GroupColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HeaderImage {
            get {
                try {
                    return ((string)(this[this.tableListSchema.HeaderImageColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'HeaderImage\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.HeaderImageColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Height {
            get {
                try {
                    return ((int)(this[this.tableListSchema.HeightColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Height\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.HeightColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Hidden {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.HiddenColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Hidden\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.HiddenColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool HTMLEncode {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.HTMLEncodeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'HTMLEncode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.HTMLEncodeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Id {
            get {
                try {
                    return ((string)(this[this.tableListSchema.IdColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Id\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.IdColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string IMEMode {
            get {
                try {
                    return ((string)(this[this.tableListSchema.IMEModeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'IMEMode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.IMEModeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Indexed {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.IndexedColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Indexed\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.IndexedColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsolateStyles {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.IsolateStylesColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'IsolateStyles\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.IsolateStylesColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string JoinColName {
            get {
                try {
                    return ((string)(this[this.tableListSchema.JoinColNameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'JoinColName\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.JoinColNameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int JoinRowOrdinal {
            get {
                try {
                    return ((int)(this[this.tableListSchema.JoinRowOrdinalColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'JoinRowOrdinal\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.JoinRowOrdinalColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string JoinType {
            get {
                try {
                    return ((string)(this[this.tableListSchema.JoinTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'JoinType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.JoinTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int LCID {
            get {
                try {
                    return ((int)(this[this.tableListSchema.LCIDColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'LCID\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.LCIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string List {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ListColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'List\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ListColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double Max {
            get {
                try {
                    return ((double)(this[this.tableListSchema.MaxColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Max\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.MaxColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int MaxLength {
            get {
                try {
                    return ((int)(this[this.tableListSchema.MaxLengthColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'MaxLength\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.MaxLengthColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public double Min {
            get {
                try {
                    return ((double)(this[this.tableListSchema.MinColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Min\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.MinColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Mult {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.MultColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Mult\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.MultColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Name {
            get {
                try {
                    return ((string)(this[this.tableListSchema.NameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.NameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string NegativeFormat {
            get {
                try {
                    return ((string)(this[this.tableListSchema.NegativeFormatColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'NegativeFormat\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.NegativeFormatColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Node {
            get {
                try {
                    return ((string)(this[this.tableListSchema.NodeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Node\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.NodeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool NoEditFormBreak {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.NoEditFormBreakColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'NoEditFormBreak\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.NoEditFormBreakColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int NumLines {
            get {
                try {
                    return ((int)(this[this.tableListSchema.NumLinesColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'NumLines\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.NumLinesColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Percentage {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.PercentageColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Percentage\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PercentageColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PIAttribute {
            get {
                try {
                    return ((string)(this[this.tableListSchema.PIAttributeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PIAttribute\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PIAttributeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PITarget {
            get {
                try {
                    return ((string)(this[this.tableListSchema.PITargetColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PITarget\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PITargetColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool PrependId {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.PrependIdColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PrependId\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PrependIdColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Presence {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.PresenceColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Presence\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PresenceColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool PrimaryKey {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.PrimaryKeyColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PrimaryKey\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PrimaryKeyColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PrimaryPIAttribute {
            get {
                try {
                    return ((string)(this[this.tableListSchema.PrimaryPIAttributeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PrimaryPIAttribute\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PrimaryPIAttributeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PrimaryPITarget {
            get {
                try {
                    return ((string)(this[this.tableListSchema.PrimaryPITargetColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'PrimaryPITarget\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.PrimaryPITargetColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ReadOnly {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ReadOnlyColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ReadOnlyColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ReadOnlyEnforced {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ReadOnlyEnforcedColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ReadOnlyEnforced\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ReadOnlyEnforcedColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool RenderXMLUsingPattern {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.RenderXMLUsingPatternColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'RenderXMLUsingPattern\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RenderXMLUsingPatternColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Required {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.RequiredColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Required\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RequiredColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool RestrictedMode {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.RestrictedModeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'RestrictedMode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RestrictedModeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ResultType {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ResultTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ResultType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ResultTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool RichText {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.RichTextColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'RichText\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RichTextColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string RichTextMode {
            get {
                try {
                    return ((string)(this[this.tableListSchema.RichTextModeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'RichTextMode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RichTextModeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int RowOrdinal {
            get {
                try {
                    return ((int)(this[this.tableListSchema.RowOrdinalColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'RowOrdinal\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.RowOrdinalColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Sealed {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.SealedColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Sealed\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SealedColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool SeparateLine {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.SeparateLineColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'SeparateLine\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SeparateLineColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SetAs {
            get {
                try {
                    return ((string)(this[this.tableListSchema.SetAsColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'SetAs\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SetAsColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowAddressBookButton {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowAddressBookButtonColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowAddressBookButton\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowAddressBookButtonColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ShowField {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ShowFieldColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowField\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowFieldColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInDisplayForm {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInDisplayFormColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInDisplayForm\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInDisplayFormColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInEditForm {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInEditFormColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInEditForm\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInEditFormColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInFileDlg {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInFileDlgColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInFileDlg\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInFileDlgColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInListSettings {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInListSettingsColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInListSettings\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInListSettingsColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInNewForm {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInNewFormColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInNewForm\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInNewFormColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInVersionHistory {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInVersionHistoryColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInVersionHistory\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInVersionHistoryColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool ShowInViewForms {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ShowInViewFormsColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ShowInViewForms\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ShowInViewFormsColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Sortable {
            get {
                try {
                    return ((string)(this[this.tableListSchema.SortableColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Sortable\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SortableColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SourceID {
            get {
                try {
                    return ((string)(this[this.tableListSchema.SourceIDColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'SourceID\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SourceIDColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StaticName {
            get {
                try {
                    return ((string)(this[this.tableListSchema.StaticNameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'StaticName\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.StaticNameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StorageTZ {
            get {
                try {
                    return ((string)(this[this.tableListSchema.StorageTZColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'StorageTZ\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.StorageTZColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string StripWS {
            get {
                try {
                    return ((string)(this[this.tableListSchema.StripWSColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'StripWS\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.StripWSColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SuppressNameDisplay {
            get {
                try {
                    return ((string)(this[this.tableListSchema.SuppressNameDisplayColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'SuppressNameDisplay\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.SuppressNameDisplayColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string TextOnly {
            get {
                try {
                    return ((string)(this[this.tableListSchema.TextOnlyColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'TextOnly\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.TextOnlyColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Title {
            get {
                try {
                    return ((string)(this[this.tableListSchema.TitleColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Title\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.TitleColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Type {
            get {
                try {
                    return ((string)(this[this.tableListSchema.TypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.TypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UniqueId {
            get {
                try {
                    return ((string)(this[this.tableListSchema.UniqueIdColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'UniqueId\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.UniqueIdColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool UnlimitedLengthInDocumentLibrary {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.UnlimitedLengthInDocumentLibraryColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'UnlimitedLengthInDocumentLibrary\' in table \'ListSchema\' is DBNull." +
                            "", e);
                }
            }
            set {
                this[this.tableListSchema.UnlimitedLengthInDocumentLibraryColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool URLEncode {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.URLEncodeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'URLEncode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.URLEncodeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool URLEncodeAsUrl {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.URLEncodeAsUrlColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'URLEncodeAsUrl\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.URLEncodeAsUrlColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string UserSelectionMode {
            get {
                try {
                    return ((string)(this[this.tableListSchema.UserSelectionModeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'UserSelectionMode\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.UserSelectionModeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int UserSelectionScope {
            get {
                try {
                    return ((int)(this[this.tableListSchema.UserSelectionScopeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'UserSelectionScope\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.UserSelectionScopeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Viewable {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.ViewableColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Viewable\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ViewableColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Width {
            get {
                try {
                    return ((int)(this[this.tableListSchema.WidthColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'Width\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.WidthColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool WikiLinking {
            get {
                try {
                    return ((bool)(this[this.tableListSchema.WikiLinkingColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'WikiLinking\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.WikiLinkingColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string XName {
            get {
                try {
                    return ((string)(this[this.tableListSchema.XNameColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'XName\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.XNameColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ExtraData {
            get {
                try {
                    return ((string)(this[this.tableListSchema.ExtraDataColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'ExtraData\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.ExtraDataColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Type DataType {
            get {
                try {
                    return ((global::System.Type)(this[this.tableListSchema.DataTypeColumn]));
                }
                catch (global::System.InvalidCastException e) {
                    throw new global::System.Data.StrongTypingException("The value for column \'DataType\' in table \'ListSchema\' is DBNull.", e);
                }
            }
            set {
                this[this.tableListSchema.DataTypeColumn] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAggregationNull() {
            return this.IsNull(this.tableListSchema.AggregationColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAggregationNull() {
            this[this.tableListSchema.AggregationColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAllowDeletionNull() {
            return this.IsNull(this.tableListSchema.AllowDeletionColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAllowDeletionNull() {
            this[this.tableListSchema.AllowDeletionColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAllowHyperlinkNull() {
            return this.IsNull(this.tableListSchema.AllowHyperlinkColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAllowHyperlinkNull() {
            this[this.tableListSchema.AllowHyperlinkColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAllowMultiVoteNull() {
            return this.IsNull(this.tableListSchema.AllowMultiVoteColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAllowMultiVoteNull() {
            this[this.tableListSchema.AllowMultiVoteColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAppendOnlyNull() {
            return this.IsNull(this.tableListSchema.AppendOnlyColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAppendOnlyNull() {
            this[this.tableListSchema.AppendOnlyColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsAuthoringInfoNull() {
            return this.IsNull(this.tableListSchema.AuthoringInfoColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetAuthoringInfoNull() {
            this[this.tableListSchema.AuthoringInfoColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsBaseTypeNull() {
            return this.IsNull(this.tableListSchema.BaseTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetBaseTypeNull() {
            this[this.tableListSchema.BaseTypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsCalTypeNull() {
            return this.IsNull(this.tableListSchema.CalTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetCalTypeNull() {
            this[this.tableListSchema.CalTypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsCanToggleHiddenNull() {
            return this.IsNull(this.tableListSchema.CanToggleHiddenColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetCanToggleHiddenNull() {
            this[this.tableListSchema.CanToggleHiddenColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsClassInfoNull() {
            return this.IsNull(this.tableListSchema.ClassInfoColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetClassInfoNull() {
            this[this.tableListSchema.ClassInfoColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsColNameNull() {
            return this.IsNull(this.tableListSchema.ColNameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetColNameNull() {
            this[this.tableListSchema.ColNameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsCommasNull() {
            return this.IsNull(this.tableListSchema.CommasColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetCommasNull() {
            this[this.tableListSchema.CommasColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDecimalsNull() {
            return this.IsNull(this.tableListSchema.DecimalsColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDecimalsNull() {
            this[this.tableListSchema.DecimalsColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDescriptionNull() {
            return this.IsNull(this.tableListSchema.DescriptionColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDescriptionNull() {
            this[this.tableListSchema.DescriptionColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDirNull() {
            return this.IsNull(this.tableListSchema.DirColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDirNull() {
            this[this.tableListSchema.DirColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDisplaceOnUpgradeNull() {
            return this.IsNull(this.tableListSchema.DisplaceOnUpgradeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDisplaceOnUpgradeNull() {
            this[this.tableListSchema.DisplaceOnUpgradeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDisplayImageNull() {
            return this.IsNull(this.tableListSchema.DisplayImageColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDisplayImageNull() {
            this[this.tableListSchema.DisplayImageColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDisplayNameNull() {
            return this.IsNull(this.tableListSchema.DisplayNameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDisplayNameNull() {
            this[this.tableListSchema.DisplayNameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDisplayNameSrcFieldNull() {
            return this.IsNull(this.tableListSchema.DisplayNameSrcFieldColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDisplayNameSrcFieldNull() {
            this[this.tableListSchema.DisplayNameSrcFieldColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDivNull() {
            return this.IsNull(this.tableListSchema.DivColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDivNull() {
            this[this.tableListSchema.DivColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsEnableLookupNull() {
            return this.IsNull(this.tableListSchema.EnableLookupColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetEnableLookupNull() {
            this[this.tableListSchema.EnableLookupColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsExceptionImageNull() {
            return this.IsNull(this.tableListSchema.ExceptionImageColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetExceptionImageNull() {
            this[this.tableListSchema.ExceptionImageColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFieldRefNull() {
            return this.IsNull(this.tableListSchema.FieldRefColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFieldRefNull() {
            this[this.tableListSchema.FieldRefColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFillInChoiceNull() {
            return this.IsNull(this.tableListSchema.FillInChoiceColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFillInChoiceNull() {
            this[this.tableListSchema.FillInChoiceColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFilterableNull() {
            return this.IsNull(this.tableListSchema.FilterableColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFilterableNull() {
            this[this.tableListSchema.FilterableColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFilterableNoRecurrenceNull() {
            return this.IsNull(this.tableListSchema.FilterableNoRecurrenceColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFilterableNoRecurrenceNull() {
            this[this.tableListSchema.FilterableNoRecurrenceColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsForcedDisplayNull() {
            return this.IsNull(this.tableListSchema.ForcedDisplayColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetForcedDisplayNull() {
            this[this.tableListSchema.ForcedDisplayColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFormatNull() {
            return this.IsNull(this.tableListSchema.FormatColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFormatNull() {
            this[this.tableListSchema.FormatColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsFromBaseTypeNull() {
            return this.IsNull(this.tableListSchema.FromBaseTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetFromBaseTypeNull() {
            this[this.tableListSchema.FromBaseTypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsGroupNull() {
            return this.IsNull(this.tableListSchema.GroupColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetGroupNull() {
            this[this.tableListSchema.GroupColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsHeaderImageNull() {
            return this.IsNull(this.tableListSchema.HeaderImageColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetHeaderImageNull() {
            this[this.tableListSchema.HeaderImageColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsHeightNull() {
            return this.IsNull(this.tableListSchema.HeightColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetHeightNull() {
            this[this.tableListSchema.HeightColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsHiddenNull() {
            return this.IsNull(this.tableListSchema.HiddenColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetHiddenNull() {
            this[this.tableListSchema.HiddenColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsHTMLEncodeNull() {
            return this.IsNull(this.tableListSchema.HTMLEncodeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetHTMLEncodeNull() {
            this[this.tableListSchema.HTMLEncodeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsIdNull() {
            return this.IsNull(this.tableListSchema.IdColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetIdNull() {
            this[this.tableListSchema.IdColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsIMEModeNull() {
            return this.IsNull(this.tableListSchema.IMEModeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetIMEModeNull() {
            this[this.tableListSchema.IMEModeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsIndexedNull() {
            return this.IsNull(this.tableListSchema.IndexedColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetIndexedNull() {
            this[this.tableListSchema.IndexedColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsIsolateStylesNull() {
            return this.IsNull(this.tableListSchema.IsolateStylesColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetIsolateStylesNull() {
            this[this.tableListSchema.IsolateStylesColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsJoinColNameNull() {
            return this.IsNull(this.tableListSchema.JoinColNameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetJoinColNameNull() {
            this[this.tableListSchema.JoinColNameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsJoinRowOrdinalNull() {
            return this.IsNull(this.tableListSchema.JoinRowOrdinalColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetJoinRowOrdinalNull() {
            this[this.tableListSchema.JoinRowOrdinalColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsJoinTypeNull() {
            return this.IsNull(this.tableListSchema.JoinTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetJoinTypeNull() {
            this[this.tableListSchema.JoinTypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsLCIDNull() {
            return this.IsNull(this.tableListSchema.LCIDColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetLCIDNull() {
            this[this.tableListSchema.LCIDColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsListNull() {
            return this.IsNull(this.tableListSchema.ListColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetListNull() {
            this[this.tableListSchema.ListColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsMaxNull() {
            return this.IsNull(this.tableListSchema.MaxColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetMaxNull() {
            this[this.tableListSchema.MaxColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsMaxLengthNull() {
            return this.IsNull(this.tableListSchema.MaxLengthColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetMaxLengthNull() {
            this[this.tableListSchema.MaxLengthColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsMinNull() {
            return this.IsNull(this.tableListSchema.MinColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetMinNull() {
            this[this.tableListSchema.MinColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsMultNull() {
            return this.IsNull(this.tableListSchema.MultColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetMultNull() {
            this[this.tableListSchema.MultColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsNameNull() {
            return this.IsNull(this.tableListSchema.NameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetNameNull() {
            this[this.tableListSchema.NameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsNegativeFormatNull() {
            return this.IsNull(this.tableListSchema.NegativeFormatColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetNegativeFormatNull() {
            this[this.tableListSchema.NegativeFormatColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsNodeNull() {
            return this.IsNull(this.tableListSchema.NodeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetNodeNull() {
            this[this.tableListSchema.NodeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsNoEditFormBreakNull() {
            return this.IsNull(this.tableListSchema.NoEditFormBreakColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetNoEditFormBreakNull() {
            this[this.tableListSchema.NoEditFormBreakColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsNumLinesNull() {
            return this.IsNull(this.tableListSchema.NumLinesColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetNumLinesNull() {
            this[this.tableListSchema.NumLinesColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPercentageNull() {
            return this.IsNull(this.tableListSchema.PercentageColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPercentageNull() {
            this[this.tableListSchema.PercentageColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPIAttributeNull() {
            return this.IsNull(this.tableListSchema.PIAttributeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPIAttributeNull() {
            this[this.tableListSchema.PIAttributeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPITargetNull() {
            return this.IsNull(this.tableListSchema.PITargetColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPITargetNull() {
            this[this.tableListSchema.PITargetColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPrependIdNull() {
            return this.IsNull(this.tableListSchema.PrependIdColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPrependIdNull() {
            this[this.tableListSchema.PrependIdColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPresenceNull() {
            return this.IsNull(this.tableListSchema.PresenceColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPresenceNull() {
            this[this.tableListSchema.PresenceColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPrimaryKeyNull() {
            return this.IsNull(this.tableListSchema.PrimaryKeyColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPrimaryKeyNull() {
            this[this.tableListSchema.PrimaryKeyColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPrimaryPIAttributeNull() {
            return this.IsNull(this.tableListSchema.PrimaryPIAttributeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPrimaryPIAttributeNull() {
            this[this.tableListSchema.PrimaryPIAttributeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsPrimaryPITargetNull() {
            return this.IsNull(this.tableListSchema.PrimaryPITargetColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetPrimaryPITargetNull() {
            this[this.tableListSchema.PrimaryPITargetColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsReadOnlyNull() {
            return this.IsNull(this.tableListSchema.ReadOnlyColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetReadOnlyNull() {
            this[this.tableListSchema.ReadOnlyColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsReadOnlyEnforcedNull() {
            return this.IsNull(this.tableListSchema.ReadOnlyEnforcedColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetReadOnlyEnforcedNull() {
            this[this.tableListSchema.ReadOnlyEnforcedColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRenderXMLUsingPatternNull() {
            return this.IsNull(this.tableListSchema.RenderXMLUsingPatternColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRenderXMLUsingPatternNull() {
            this[this.tableListSchema.RenderXMLUsingPatternColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRequiredNull() {
            return this.IsNull(this.tableListSchema.RequiredColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRequiredNull() {
            this[this.tableListSchema.RequiredColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRestrictedModeNull() {
            return this.IsNull(this.tableListSchema.RestrictedModeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRestrictedModeNull() {
            this[this.tableListSchema.RestrictedModeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsResultTypeNull() {
            return this.IsNull(this.tableListSchema.ResultTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetResultTypeNull() {
            this[this.tableListSchema.ResultTypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRichTextNull() {
            return this.IsNull(this.tableListSchema.RichTextColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRichTextNull() {
            this[this.tableListSchema.RichTextColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRichTextModeNull() {
            return this.IsNull(this.tableListSchema.RichTextModeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRichTextModeNull() {
            this[this.tableListSchema.RichTextModeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsRowOrdinalNull() {
            return this.IsNull(this.tableListSchema.RowOrdinalColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetRowOrdinalNull() {
            this[this.tableListSchema.RowOrdinalColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSealedNull() {
            return this.IsNull(this.tableListSchema.SealedColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSealedNull() {
            this[this.tableListSchema.SealedColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSeparateLineNull() {
            return this.IsNull(this.tableListSchema.SeparateLineColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSeparateLineNull() {
            this[this.tableListSchema.SeparateLineColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSetAsNull() {
            return this.IsNull(this.tableListSchema.SetAsColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSetAsNull() {
            this[this.tableListSchema.SetAsColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowAddressBookButtonNull() {
            return this.IsNull(this.tableListSchema.ShowAddressBookButtonColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowAddressBookButtonNull() {
            this[this.tableListSchema.ShowAddressBookButtonColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowFieldNull() {
            return this.IsNull(this.tableListSchema.ShowFieldColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowFieldNull() {
            this[this.tableListSchema.ShowFieldColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInDisplayFormNull() {
            return this.IsNull(this.tableListSchema.ShowInDisplayFormColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInDisplayFormNull() {
            this[this.tableListSchema.ShowInDisplayFormColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInEditFormNull() {
            return this.IsNull(this.tableListSchema.ShowInEditFormColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInEditFormNull() {
            this[this.tableListSchema.ShowInEditFormColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInFileDlgNull() {
            return this.IsNull(this.tableListSchema.ShowInFileDlgColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInFileDlgNull() {
            this[this.tableListSchema.ShowInFileDlgColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInListSettingsNull() {
            return this.IsNull(this.tableListSchema.ShowInListSettingsColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInListSettingsNull() {
            this[this.tableListSchema.ShowInListSettingsColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInNewFormNull() {
            return this.IsNull(this.tableListSchema.ShowInNewFormColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInNewFormNull() {
            this[this.tableListSchema.ShowInNewFormColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInVersionHistoryNull() {
            return this.IsNull(this.tableListSchema.ShowInVersionHistoryColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInVersionHistoryNull() {
            this[this.tableListSchema.ShowInVersionHistoryColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsShowInViewFormsNull() {
            return this.IsNull(this.tableListSchema.ShowInViewFormsColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetShowInViewFormsNull() {
            this[this.tableListSchema.ShowInViewFormsColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSortableNull() {
            return this.IsNull(this.tableListSchema.SortableColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSortableNull() {
            this[this.tableListSchema.SortableColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSourceIDNull() {
            return this.IsNull(this.tableListSchema.SourceIDColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSourceIDNull() {
            this[this.tableListSchema.SourceIDColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsStaticNameNull() {
            return this.IsNull(this.tableListSchema.StaticNameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetStaticNameNull() {
            this[this.tableListSchema.StaticNameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsStorageTZNull() {
            return this.IsNull(this.tableListSchema.StorageTZColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetStorageTZNull() {
            this[this.tableListSchema.StorageTZColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsStripWSNull() {
            return this.IsNull(this.tableListSchema.StripWSColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetStripWSNull() {
            this[this.tableListSchema.StripWSColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsSuppressNameDisplayNull() {
            return this.IsNull(this.tableListSchema.SuppressNameDisplayColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetSuppressNameDisplayNull() {
            this[this.tableListSchema.SuppressNameDisplayColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsTextOnlyNull() {
            return this.IsNull(this.tableListSchema.TextOnlyColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetTextOnlyNull() {
            this[this.tableListSchema.TextOnlyColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsTitleNull() {
            return this.IsNull(this.tableListSchema.TitleColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetTitleNull() {
            this[this.tableListSchema.TitleColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsTypeNull() {
            return this.IsNull(this.tableListSchema.TypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetTypeNull() {
            this[this.tableListSchema.TypeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUniqueIdNull() {
            return this.IsNull(this.tableListSchema.UniqueIdColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetUniqueIdNull() {
            this[this.tableListSchema.UniqueIdColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUnlimitedLengthInDocumentLibraryNull() {
            return this.IsNull(this.tableListSchema.UnlimitedLengthInDocumentLibraryColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetUnlimitedLengthInDocumentLibraryNull() {
            this[this.tableListSchema.UnlimitedLengthInDocumentLibraryColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsURLEncodeNull() {
            return this.IsNull(this.tableListSchema.URLEncodeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetURLEncodeNull() {
            this[this.tableListSchema.URLEncodeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsURLEncodeAsUrlNull() {
            return this.IsNull(this.tableListSchema.URLEncodeAsUrlColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetURLEncodeAsUrlNull() {
            this[this.tableListSchema.URLEncodeAsUrlColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUserSelectionModeNull() {
            return this.IsNull(this.tableListSchema.UserSelectionModeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetUserSelectionModeNull() {
            this[this.tableListSchema.UserSelectionModeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsUserSelectionScopeNull() {
            return this.IsNull(this.tableListSchema.UserSelectionScopeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetUserSelectionScopeNull() {
            this[this.tableListSchema.UserSelectionScopeColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsViewableNull() {
            return this.IsNull(this.tableListSchema.ViewableColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetViewableNull() {
            this[this.tableListSchema.ViewableColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsWidthNull() {
            return this.IsNull(this.tableListSchema.WidthColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetWidthNull() {
            this[this.tableListSchema.WidthColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsWikiLinkingNull() {
            return this.IsNull(this.tableListSchema.WikiLinkingColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetWikiLinkingNull() {
            this[this.tableListSchema.WikiLinkingColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsXNameNull() {
            return this.IsNull(this.tableListSchema.XNameColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetXNameNull() {
            this[this.tableListSchema.XNameColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsExtraDataNull() {
            return this.IsNull(this.tableListSchema.ExtraDataColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetExtraDataNull() {
            this[this.tableListSchema.ExtraDataColumn] = global::System.Convert.DBNull;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool IsDataTypeNull() {
            return this.IsNull(this.tableListSchema.DataTypeColumn);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void SetDataTypeNull() {
            this[this.tableListSchema.DataTypeColumn] = global::System.Convert.DBNull;
        }
    }
}

#pragma warning restore 1591
