namespace Daltedor.Native
{
	/// <summary>
	/// The five authentication arguments the sidebar appends to a browser command line or message:
	/// the delimiter between cookies, the delimiter between a cookie's parts, the cookies, the user
	/// name and the password, in that order.
	/// </summary>
	public class AuthArgs
	{
		public string betweenCookiesDelimiter;
		public string cookiePartsDelimiter;
		public string cookies;
		public string userName;
		public string password;

		/// <summary>
		/// Missing trailing entries stay null.
		/// </summary>
		public static AuthArgs Create(string[] args)
		{
			return new AuthArgs {
				betweenCookiesDelimiter = At(args, 0),
				cookiePartsDelimiter = At(args, 1),
				cookies = At(args, 2),
				userName = At(args, 3),
				password = At(args, 4)
			};
		}

		private static string At(string[] args, int i)
		{
			return args != null && i < args.Length ? args[i] : null;
		}
	}
}
