/*
 * Label provider hook that updates an element, given an int argument.
 */
namespace com.daltedor.common.jface
{
    using global::System;

    public interface IExtenderLabelProvider
    {
        
        void update(object obj, int i);
    }
}
