using System;

namespace com.daltedor.contentlibrary.metadata
{
    /// <summary>
    /// A multi-line text field value, read and set like a one-line string value.
    /// </summary>
    public interface MultiLineStringValue : StringValue, FieldValue
    {
    }
}
