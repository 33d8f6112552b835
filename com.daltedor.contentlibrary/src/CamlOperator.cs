/*
 * Defines the CAML query operators as named, enum-like singletons, each paired with an SQL
 * operator token where one exists. Among the operators declared here, only the six relational
 * comparisons carry SQL tokens; every other one carries an empty string. The public comparison set
 * is exposed through getComparisonOperators for building filters. The internal operators and
 * Invalid can be reached only inside the assembly or by name through FromString.
 */
using System;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary
{
    public class CamlOperator : BaseHarmonyEnum<CamlOperator>
    {
        #region Comparison operators

        /// <summary>
        /// The SQL token is the second constructor argument. Neq keeps "&lt;&gt;", so
        /// getSQLOperator returns exactly that string for it and "==" for Eq.
        /// </summary>
        public static readonly CamlOperator Eq = new CamlOperator("Eq", "==");
        public static readonly CamlOperator Neq = new CamlOperator("Neq", "<>");
        public static readonly CamlOperator Geq = new CamlOperator("Geq", ">=");
        public static readonly CamlOperator Leq = new CamlOperator("Leq", "<=");
        public static readonly CamlOperator Lt = new CamlOperator("Lt", "<");
        public static readonly CamlOperator Gt = new CamlOperator("Gt", ">");
        /// <summary>
        /// BeginsWith and every operator after it use the one-argument constructor, so their SQL
        /// token is an empty string.
        /// </summary>
        public static readonly CamlOperator BeginsWith = new CamlOperator("BeginsWith");
        public static readonly CamlOperator Contains = new CamlOperator("Contains");
        public static readonly CamlOperator IsNull = new CamlOperator("IsNull");
        public static readonly CamlOperator IsNotNull = new CamlOperator("IsNotNull");

        #endregion

        #region Other operators

        internal static readonly CamlOperator Between = new CamlOperator("Between");
        internal static readonly CamlOperator CIEq = new CamlOperator("CIEq");
        internal static readonly CamlOperator CINeq = new CamlOperator("CINeq");
        internal static readonly CamlOperator CIGeq = new CamlOperator("CIGeq");
        internal static readonly CamlOperator CILeq = new CamlOperator("CILeq");
        internal static readonly CamlOperator CILt = new CamlOperator("CILt");
        internal static readonly CamlOperator CIGt = new CamlOperator("CIGt");
        internal static readonly CamlOperator DoesNotContain = new CamlOperator("DoesNotContain");
        internal static readonly CamlOperator None = new CamlOperator("None");
        internal static readonly CamlOperator NotBetween = new CamlOperator("NotBetween");
        internal static readonly CamlOperator PersonOrGroupCompare = new CamlOperator("PersonOrGroupCompare");
        internal static readonly CamlOperator RegexpEq = new CamlOperator("RegexpEq");
        internal static readonly CamlOperator RegexpNeq = new CamlOperator("RegexpNeq");
        internal static readonly CamlOperator TaxonomyCompare = new CamlOperator("TaxonomyCompare");
        internal static readonly CamlOperator TaxonomyEq = new CamlOperator("TaxonomyEq");
        internal static readonly CamlOperator TaxonomyNeq = new CamlOperator("TaxonomyNeq");

        #endregion

        /// <summary>
        /// Returned by FromString for names the base lookup does not resolve, so that method never
        /// returns null.
        /// </summary>
        internal static readonly CamlOperator Invalid = new CamlOperator("Invalid");

        private string _sqlOp;
        
        /// <summary>
        ///  Using for serialization only.
        /// </summary>
        public CamlOperator(string name) : this (name, string.Empty)
        {
            
        }

        public CamlOperator(String name, String sqlOp)
            : base(name)
        {
            _sqlOp = sqlOp;
        }

        /// <summary>
        /// A new array is built on each call, so callers may reorder or edit it without affecting
        /// the shared operators.
        /// </summary>
        public static CamlOperator[] getComparisonOperators()
        {
            return new CamlOperator[]{Eq, Neq, Geq, Leq, Lt, Gt, BeginsWith, Contains, IsNull, IsNotNull};
        }

        /// <summary>
        /// The array is a CamlLogicalOperator[] typed as CamlOperator[] through array covariance.
        /// Storing a plain CamlOperator into it throws ArrayTypeMismatchException.
        /// </summary>
        public static CamlOperator[] getLogicalOperators()
        {
            return new CamlLogicalOperator[] { CamlLogicalOperator.And, CamlLogicalOperator.Or };
        }

        public string getSQLOperator()
        {
            return _sqlOp;
        }

        /// <summary>
        /// Hides the base lookup. A null result from BaseHarmonyEnum.FromString becomes Invalid, so
        /// callers get a non-null operator for any name.
        /// </summary>
        public static CamlOperator FromString(String name)
        {
            return BaseHarmonyEnum<CamlOperator>.FromString(name) ?? Invalid;
        }
    }
}
