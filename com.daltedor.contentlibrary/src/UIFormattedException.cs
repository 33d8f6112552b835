/*
 * A ContentLibraryException subtype with no added behaviour; both constructors hand their
 * arguments unchanged to the matching base constructors.
 */
using System;

namespace com.daltedor.contentlibrary
{
    public class UIFormattedException : ContentLibraryException
    {
        public UIFormattedException(string message, Exception innerException) : base (message, innerException)
        {
        }

        public UIFormattedException(ContentLibraryError error, string message, Exception innerException)
            : base(error, message, innerException)
        {
        }
    }
}
