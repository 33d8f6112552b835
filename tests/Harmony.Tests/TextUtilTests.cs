using Xunit;

namespace Harmony.Tests
{
    public class TextUtilTests
    {
    }
}
