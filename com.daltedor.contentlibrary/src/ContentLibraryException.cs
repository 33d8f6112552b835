/*
 * Wraps failures in an exception that carries a ContentLibraryError code beside its message. Every
 * constructor ends in the three-argument one, and those without an explicit code take it from
 * ContentLibraryError.getError on the inner exception. When no message is given, one is picked
 * from the ErrorMessages resources by code, else from the first non-empty message in the
 * inner-exception chain, else a generic unknown text. The static getErrorCode reads the code back
 * from an exception or its direct inner exception.
 */
using System;
using com.daltedor.contentlibrary.Properties;

namespace com.daltedor.contentlibrary
{
    public class ContentLibraryException : ApplicationException
    {
        private ContentLibraryError _error;
        
        /// <summary>
        /// The inner exception is null, so the code comes from getError(null) while the given
        /// message is kept as is.
        /// </summary>
        public ContentLibraryException(string message) : this(message, null)
        { }

        /// <summary>
        /// Passes a null message so the base message is built by GetErrorMessage from the derived
        /// code.
        /// </summary>
        public ContentLibraryException(Exception innerException) :
            this(ContentLibraryError.getError(innerException), null , innerException)
        { }

        public ContentLibraryException(string message, Exception innerException) :
            this(ContentLibraryError.getError(innerException), message, innerException)
        { }

        /// <summary>
        /// a constructor that allows to control all errors as ContentLibraryErrors
        /// </summary>
        /// <param name="error">the ContentLibraryError to be thrown</param>
        /// <param name="message">message to be displayed</param>
        /// <param name="innerException">the exception that caused the current exception</param>
        public ContentLibraryException(ContentLibraryError error, string message, Exception innerException) : base ((message ?? GetErrorMessage(error, innerException)), innerException)
        {
            _error = error;
        }        

        /// <summary>
        /// returns the exception message 
        /// </summary>
        public override string Message
        {
            get { return base.Message; }
        }

        /// <summary>
        /// Only used when no message was passed; the five known codes map to fixed resource texts,
        /// and any other code falls through to the inner-exception chain.
        /// </summary>
        private static string GetErrorMessage(ContentLibraryError error, Exception innerException)
        {
            if (error == ContentLibraryError.UsernameOrPasswordIncorrect)
                return ErrorMessages.Error_UsernameOrPasswordIncorrect;

            if (error == ContentLibraryError.MustFillOutRequiredProperties)
                return ErrorMessages.Error_MustFillOutRequiredProperties;

            if (error == ContentLibraryError.InvalidPath)
                return ErrorMessages.Error_InvalidPath;

            if (error == ContentLibraryError.ItemNotFound)
                return ErrorMessages.Error_ItemNotFound;

            if (error == ContentLibraryError.Forbidden)
                return ErrorMessages.Error_Forbidden;
            
            //if none of the known errors was detected, print inner exception if there is one
            for (Exception ex = innerException; ex != null; ex = ex.InnerException)
                if(com.daltedor.utils.CultureUtils.NotEmpty(ex.Message))
                    return ex.Message;

            //fall back
            return ErrorMessages.Error_Unknown;
        }

        public ContentLibraryError getErrorCode()
        {
            return _error;
        }

        public static ContentLibraryError getErrorCode(Exception ex)
        {
            // Looks only one level down, so a ContentLibraryException nested two levels deep is
            // not found and null is returned.
            ContentLibraryException libExc = ex is ContentLibraryException ? (ContentLibraryException)ex : ex.InnerException as ContentLibraryException;
            return libExc != null ? libExc.getErrorCode() : null;
        }
    }    
}
