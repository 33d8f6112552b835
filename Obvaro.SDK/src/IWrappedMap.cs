using System.Collections;

namespace Obvaro.SDK
{
    /// <summary>
    /// A map shared by .NET and Java code: a .NET IDictionary over a java.util.Map.
    /// </summary>
    public interface IWrappedMap : IDictionary
    {
        java.util.Map GetJavaWrappedMap();
    }
}
