/*
 * Reads and writes an item's approval status as an integer stored in its own field, with reviewer
 * comments kept in a separate fixed field. A missing status reads as Draft, so the value always
 * counts as present. Comparison orders by the integer status.
 */
using System;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.contentlibrary.sharepoint.Metadata;
using com.daltedor.contentlibrary.utils;
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.sharepoint.Metadata
{
    internal class SPModerationValue : SPValue, ModerationValue
    {
        private const string COMMENTS_FIELD = "_ModerationComments";
        #region ctor

        public SPModerationValue(FieldDefinition definition, VFMetadataItem impl)
            : base(definition, impl)
        {
        }

        #endregion

        #region FieldValueCommon Members

        public override bool hasValue()
        {
            return true;
        }

        #endregion

        #region ApprovalStatusValue Members

        public String getComments()
        {
            return _impl.getStringValue(COMMENTS_FIELD);
        }

        public ApprovalStatus getModerationStatus()
        {
            object val = _impl.getValue(_name);
            // The raw value is converted to an int, and that number is taken as the ordinal of the
            // ApprovalStatus.
            return val != null ? BaseHarmonyEnum<ApprovalStatus>.FromOrdinal(Convert.ToInt32(val)) : ApprovalStatus.Draft;
        }

        protected override int compareToInternal(Object other)
        {
            if (!(other is ModerationValue))
                throw new ArgumentException("The value to compare must be of type " + GetType());
            return getModerationStatus().getIntStatus().CompareTo(((ModerationValue)other).getModerationStatus().getIntStatus());
        }

        public void setValue(ApprovalStatus status, String comments)
        {
            // The status and the comments are written as two separate field updates, in this
            // order.
            _impl.setValue(_name, status.getIntStatus());
            _impl.setValue(COMMENTS_FIELD, comments);
        }
        #endregion


        public override Object[] getComparableValues()
        {
            return new ApprovalStatus[] { getModerationStatus() };
        }
    }
}
