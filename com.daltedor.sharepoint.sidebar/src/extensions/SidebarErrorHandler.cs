namespace com.daltedor.sharepoint.sidebar.extensions
{
	/// <summary>
	/// Receives the sidebar's errors (the view part publishes them to every registered handler).
	/// Each handler acts only on the styles it shows and returns whether it consumed the error.
	/// </summary>
	public interface SidebarErrorHandler
	{
		bool handleError(string title, string msg, SidebarErrorHandler.ErrorStyle style, System.Exception ex, bool moreDetails);

		/// <summary>
		/// How an error is to be presented: in the status panel, as a message box, on the topmost
		/// panel, highlighted, as a non fatal note, or not at all.
		/// </summary>
		public sealed class ErrorStyle : java.lang.Enum
		{
			private static readonly ErrorStyle error = new ErrorStyle("ERROR", 0);
			private static readonly ErrorStyle messageBox = new ErrorStyle("MESSAGE_BOX", 1);
			private static readonly ErrorStyle topmost = new ErrorStyle("TOPMOST", 2);
			private static readonly ErrorStyle highlighted = new ErrorStyle("HIGHLIGHTED", 3);
			private static readonly ErrorStyle notFatal = new ErrorStyle("NOT_FATAL", 4);
			private static readonly ErrorStyle empty = new ErrorStyle("Empty", 5);
			private static readonly ErrorStyle styleFda = new ErrorStyle("fda", 6);
			private static readonly ErrorStyle styleFdb = new ErrorStyle("fdb", 7);
			private static readonly ErrorStyle styleFdd = new ErrorStyle("fdd", 8);
			private static readonly ErrorStyle[] allValues = { error, messageBox, topmost, highlighted, notFatal, empty, styleFda, styleFdb, styleFdd };

			private ErrorStyle(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static ErrorStyle ERROR => error;
			public static ErrorStyle MESSAGE_BOX => messageBox;
			public static ErrorStyle TOPMOST => topmost;
			public static ErrorStyle HIGHLIGHTED => highlighted;
			public static ErrorStyle NOT_FATAL => notFatal;
			public static ErrorStyle Empty => empty;

			// Further styles the compiled callers name this way.
			public static ErrorStyle fda => styleFda;
			public static ErrorStyle fdb => styleFdb;
			public static ErrorStyle fdd => styleFdd;

			public static ErrorStyle[] values()
			{
				return (ErrorStyle[])allValues.Clone();
			}

			public static ErrorStyle valueOf(string name)
			{
				return (ErrorStyle)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ErrorStyle>.Value, name);
			}
		}
	}
}
