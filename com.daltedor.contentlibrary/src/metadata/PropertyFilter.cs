/*
 * Chains field filters as a singly linked list in which each filter holds the next. isFiltered on
 * the head passes a field only when every filter in the chain accepts it. A true result means the
 * field is kept, since the concrete filters return true for fields that should stay.
 */
using com.daltedor.utils;

namespace com.daltedor.contentlibrary.metadata
{
    public abstract class PropertyFilter
    {
        readonly PropertyFilter _next;

        protected PropertyFilter(PropertyFilter next)
        {
            _next = next;
        }

        public bool isFiltered(Field fld)
        {
            // Stops at the first filter that rejects the field; a null _next ends the chain.
            for (PropertyFilter filter = this; filter != null; filter = filter._next)
                if (!filter.protectedIsFiltered(fld))
                    return false;
            return true;
        }

        protected abstract bool protectedIsFiltered(Field fld);
    }

    class HiddenFieldPropertyFilter : PropertyFilter
    {
        public HiddenFieldPropertyFilter(PropertyFilter next) : base(next)
        {
        }

        protected override bool protectedIsFiltered(Field fld)
        {
            return !fld.getDefinition().isHidden() && !fld.getDefinition().hasName("DocICon");
        }
    }

    class RunningWorkflowPropertyFilter : PropertyFilter
    {
        public RunningWorkflowPropertyFilter(PropertyFilter next) : base(next)
        {
        }
        protected override bool protectedIsFiltered(Field fld)
        {
            if (fld.getDefinition().getFieldType() == FieldTypeEnum.WorkflowStatus)
            {
                string[] values = (string[])((ChoiceValue)fld.getValue()).getValue();
                int val;
                // Keeps the field when the first value parses as 0 or 2, and also when the values
                // are null, empty or non-numeric; for example {"5"} rejects the field and {"abc"}
                // keeps it.
                if (values != null && values.Length > 0 && CultureUtils.InvTryParse(values[0], out val))
                    return (val == 2 || val == 0);// running or not started
            }
            return true;
        }
    }
}
