using System;

namespace com.daltedor.contentlibrary.metadata
{
    /// <summary>
    /// A lookup field value: the chosen items of another list, read and set like a choice value.
    /// </summary>
    public interface LookupValue : ChoiceValue, FieldValue
    {
    }
}
