using System.Linq;
using Obvaro.SDK;
using Obvaro.SDK.Internal;
using Xunit;

namespace Harmony.Tests.Sdk
{
    public class NetPluginsTests
    {
        [UploadOperation]
        public class MarkedHandler : UploadOperationHandler
        {
        }

        public class HandlerDerivedFromMarked : MarkedHandler
        {
        }

        public class UnmarkedHandler : UploadOperationHandler
        {
        }

        [Fact]
        public void LoadCreatesEveryMarkedHandlerAndSkipsAModuleThatFails()
        {
            object[] plugins = NetPlugins.Load(new[] { "NoSuchPlugin.dll", typeof(MarkedHandler).Assembly.Location });

            Assert.Equal(new[] { typeof(HandlerDerivedFromMarked), typeof(MarkedHandler) },
                plugins.Select(p => p.GetType()).OrderBy(t => t.Name).ToArray());
            Assert.All(plugins, p => Assert.IsAssignableFrom<IUploadOperationHandler>(p));
        }
    }
}
