using System;

namespace com.daltedor.sharepoint.services.EWS
{
    /// <summary>
    /// An error answer of Exchange Web Services, with its response code (e.g. ErrorFolderNotFound).
    /// </summary>
    public class EWSException : Exception
    {
        private readonly string _code;

        public EWSException(string message, string code)
            : base(message)
        {
            _code = code;
        }

        public string getCode()
        {
            return _code;
        }
    }
}
