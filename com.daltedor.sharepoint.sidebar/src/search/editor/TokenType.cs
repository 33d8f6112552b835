namespace com.daltedor.sharepoint.sidebar.search.editor
{
	/// <summary>
	/// Kind of a token in the search box text, used to colour it.
	/// </summary>
	[System.Serializable]
	public sealed class TokenType : java.lang.Enum
	{
		public static readonly TokenType Field = new TokenType("Field", 0);
		public static readonly TokenType Operator = new TokenType("Operator", 1);
		public static readonly TokenType Value = new TokenType("Value", 2);
		public static readonly TokenType FreeText = new TokenType("FreeText", 3);

		private TokenType(string name, int ordinal)
			: base(name, ordinal)
		{
		}

		public static TokenType[] values()
		{
			return new TokenType[] { Field, Operator, Value, FreeText };
		}
	}
}
