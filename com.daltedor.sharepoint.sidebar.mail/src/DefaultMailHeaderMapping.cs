/*
 * Built-in header-to-fields mapping whose header and field list are fixed at construction, so both
 * setters throw. Its version is not stored but derived: it is 1 when the semicolon-separated field
 * string contains one of the UpgradePatterns substrings, and 0 otherwise. upgrade pushes this
 * mapping's display name, and any missing pattern-matching fields, onto another mapping whose
 * version is lower, then raises that mapping's version. Equality and hashing use only the header,
 * so a default mapping and a user mapping with the same header compare equal.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.daltedor.common;
using com.daltedor.common.collections;
using ikvm.lang;
using java.util;
using org.eclipse.jface.resource;

namespace com.daltedor.sharepoint.sidebar.mail
{
    public class DefaultMailHeaderMapping : java.lang.Object, IMailHeaderMapping
    {
        [LineNumberTable(new byte[] { 159, 137, 162, 137, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DefaultMailHeaderMapping(string header, string fields)
        {
            this._header = header;
            this._fields = fields;
        }

        [LineNumberTable(41)]
        public virtual string getHeader()
        {
            return this._header;
        }

        [LineNumberTable(36)]
        public virtual void setFields(string value)
        {
            throw new java.lang.IllegalArgumentException("Can not change fields on default mapping");
        }

        [LineNumberTable(31)]
        public virtual string getFields()
        {
            return this._fields;
        }

        [LineNumberTable(51)]
        public virtual void setHeader(string value)
        {
            throw new java.lang.IllegalArgumentException("Can not change header on default mapping");
        }

        [LineNumberTable(56)]
        public virtual bool isReadOnly()
        {
            return false;
        }

        [LineNumberTable(new byte[] { 159, 127, 98, 108, 99, 104 })]
        public override bool equals(object obj)
        {
            if (obj == null || !(obj is IMailHeaderMapping))
            {
                return false;
            }
            IMailHeaderMapping mailHeaderMapping = (IMailHeaderMapping)obj;
            // Headers are compared case-sensitively, and field lists are ignored.
            return mailHeaderMapping.getHeader().Equals(this.getHeader());
        }

        [LineNumberTable(69)]
        public override int hashCode()
        {
            // Hashing the header alone keeps this consistent with equals.
            return java.lang.String.instancehelper_hashCode(this.getHeader());
        }

        [LineNumberTable(74)]
        public virtual bool isRemoveable()
        {
            return false;
        }

        /// <summary>
        /// Left empty because getVersion derives the value from the fields, so a stored version
        /// would never be read.
        /// </summary>
        [LineNumberTable(79)]
        public virtual void setVersion(int version)
        {
        }

        /// <summary>
        /// Example: this mapping's fields are "Title;Notes_OWSMTXT", which gives version 1, and the
        /// other mapping has fields "Title" at version 0. otherFields is ["Title"], and the filter
        /// keeps only "Notes_OWSMTXT" because it matches a pattern and is not already present. The
        /// other mapping becomes "Title;Notes_OWSMTXT" at version 1. A second call changes nothing,
        /// because the versions are then equal.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 118, 66, 124, 114, 127, 3, 119, 158, 127, 14, 143 })]
        public virtual void upgrade(IMailHeaderMapping other)
        {
            // Only provisioned mappings get their display name synchronised; other implementations
            // keep their own name.
            if (other is ProvisionedMailHeaderMapping && !this.getDisplayName().Equals(other.getDisplayName()))
            {
                ((ProvisionedMailHeaderMapping)(object)other).setDisplayName(this.getDisplayName());
            }
            // Because getVersion here is only 0 or 1, field merging happens only when this mapping
            // is version 1 and the other is below 1.
            if (other.getVersion() < this.getVersion() && JTextUtil.notEmpty(this.getFields()))
            {
                // A null field list on the other mapping is treated as empty rather than failing
                // the split.
                string[] otherFields = java.lang.String.instancehelper_split(JTextUtil.nullToEmpty(other.getFields()), ";");
                List diff = JColl.collect(java.lang.String.instancehelper_split(this._fields, ";"), new MissingUpgradeFieldFilter(otherFields));
                // The other mapping's existing fields keep their order, and the missing upgrade
                // fields are appended after them.
                other.setFields(JTextUtil.join(";", (string[])JColl.concat(otherFields, diff.toArray(new string[0]))));
                other.setVersion(this.getVersion());
            }
        }

        [LineNumberTable(new byte[] { 159, 138, 130, 31, 5 })]
        static DefaultMailHeaderMapping()
        {
            // The three substrings that mark a field name as an upgrade field; isUpgradeField and
            // getVersion both depend on them.
            String[] patterns = new String[3];
            patterns[0] = "hrm";
            patterns[1] = "OWSTEXT";
            patterns[2] = "OWSMTXT";

            DefaultMailHeaderMapping.UpgradePatterns = patterns;
        }

        /// <summary>Only makes sure the class is initialized (IKVM emits the call before first use).</summary>
        internal static void ClassInit()
        {
        }

        /// <summary>
        /// This is a case-sensitive substring test that returns true on the first pattern found
        /// anywhere in the text. getVersion passes it the whole joined field string, not a single
        /// field.
        /// </summary>
        [LineNumberTable(122)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static bool isUpgradeField(string field)
        {
            foreach (string str in DefaultMailHeaderMapping.UpgradePatterns)
            {
                if (field.Contains(str))
                {
                    return true;
                }
            }
            return false;
        }

        [LineNumberTable(46)]
        public virtual string getDisplayName()
        {
            return MailMessages.getVisibleColumnDisplayName(this._header);
        }

        /// <summary>
        /// Example: fields "From;Body_OWSTEXT" give 1, and fields "From;To" give 0.
        /// </summary>
        [LineNumberTable(91)]
        public virtual int getVersion()
        {
            if (!DefaultMailHeaderMapping.isUpgradeField(this._fields))
            {
                return 0;
            }
            return 1;
        }

        private string _header;

        private string _fields;

        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static string[] UpgradePatterns;

        /// <summary>
        /// Selects this mapping's fields that carry an upgrade pattern and are not already present
        /// in the other mapping's list. The presence check goes through containsIgnoreCase.
        /// </summary>
        internal class MissingUpgradeFieldFilter : java.lang.Object, Predicate
        {
            private string[] _otherFields;

            internal MissingUpgradeFieldFilter(string[] otherFields)
            {
                this._otherFields = otherFields;
            }

            public virtual bool evaluate(string field)
            {
                return DefaultMailHeaderMapping.isUpgradeField(field) && !JTextUtil.containsIgnoreCase(this._otherFields, field);
            }

            /// <summary>
            /// Untyped Predicate entry point; it casts to string and delegates, so non-string
            /// elements throw.
            /// </summary>
            public virtual bool evaluate(object obj)
            {
                return this.evaluate((string)obj);
            }
        }
    }
}
