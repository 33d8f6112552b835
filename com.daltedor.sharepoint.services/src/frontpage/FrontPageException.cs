using System;

namespace com.daltedor.sharepoint.services.frontpage
{
    /**
     * * This exception wraps FrontPage statuses with a readable message.
     * 
     */
    public class FrontPageException : Exception
    {

        /**
         * Holds exception status
         */
        private FrontPageStatus _status;


        public FrontPageStatus getStatus()
        {
            return _status;
        }

        /**
         * * Create new FrontPageException instance with specified status
         * *
         * * @param status
         **/

        public FrontPageException(FrontPageStatus status)
            : this(status, null)
        {
        }


        /**
         * * Create new FrontPageException instance with specified status and exception
         * *
         * * @param status
         **/
        public FrontPageException(FrontPageStatus status, Exception ex)
            : base(status.getMessage(), ex)
        {
            // The status is kept next to the message taken from it, so callers can branch on
            // getStatus() instead of parsing the Message text; the inner exception may be null.
            _status = status;

        }
    }
}
