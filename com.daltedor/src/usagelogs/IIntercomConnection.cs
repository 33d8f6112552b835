/*
 * Contract for a connection that init sets up from an email, a web proxy and shared properties,
 * reporting success as a bool, and that then sends named events.
 */
namespace com.daltedor.usagelogs
{
    using System.Collections.Generic;
    using System.Net;

    public interface IIntercomConnection
    {
        bool init(string email, IWebProxy proxy, IDictionary<string, object> superProps);
        void sendEvent(string name, object data);
    }
}
