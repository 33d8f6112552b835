using Properties = com.daltedor.contentlibrary.Properties;

using System;



namespace com.daltedor.contentlibrary.metadata 
{
	/// <summary>
	/// Exception to be thrown when the caller did not perform a check out operation on a document, but the operation that
	/// he requested requires to perform a checkout.
	/// </summary>
	public class RequiresCheckoutException: ApplicationException 
	{
		/// <summary>
		/// The message text always comes from the library's resource strings.
		/// </summary>
		public RequiresCheckoutException(): base(Properties.ErrorMessages.LibraryRequiresCheckedOut)
		{
		}
	}
}
