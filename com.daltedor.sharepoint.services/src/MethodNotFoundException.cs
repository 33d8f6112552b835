/*
 * Carries the name of a SOAP method that a server rejected, and builds a message for it. For a
 * plain method name, that message ends in the SOAPAction text that ErrorUtil.MethodNotFound
 * matches.
 */
using System.Web.Services;
using System.Web.Services.Configuration;
using System.Web.Services.Protocols;

namespace com.daltedor.sharepoint.services
{
    public class MethodNotFoundException : SharePointException
    { 
        private string _methodName;

        public string MethodName 
        {
            get
            {
                return _methodName;
            }
        }
        public MethodNotFoundException(string methodName)
        {
            _methodName = methodName;
        }

        public override string Message
        {
            get
            {
                // {0} formats as the full name of the SoapException type.
                return string.Format("Caused by: {0}: Server did not recognize the value of HTTP Header SOAPAction: http://schemas.microsoft.com/sharepoint/soap/{1}.", typeof(SoapException), this._methodName);
            }
        }
    }
}
