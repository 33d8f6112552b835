/*
 * Defines the two CAML logical operators as shared, ready-made instances.
 */
using System.Xml.Serialization;

namespace com.daltedor.contentlibrary {
    public class CamlLogicalOperator : CamlOperator {
        public CamlLogicalOperator(string name) : base(name) { }
        public CamlLogicalOperator(string name, string sqlOp) : base(name, sqlOp) { }
        /// <summary>
        /// Built with the name-only constructor, so no SQL operator string is supplied.
        /// </summary>
        public static readonly CamlLogicalOperator Or = new CamlLogicalOperator("Or");
        public static readonly CamlLogicalOperator And = new CamlLogicalOperator("And");

    }
}
