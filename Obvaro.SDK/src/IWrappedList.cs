using System.Collections;

namespace Obvaro.SDK
{
    /// <summary>
    /// A list shared by .NET and Java code: a .NET IList over a java.util.List.
    /// </summary>
    public interface IWrappedList : IList
    {
        java.util.List GetJavaWrappedList();
    }
}
