namespace com.daltedor.sharepoint.sidebar.search.editor
{
	/// <summary>
	/// A piece of the search box text: where it starts, its text, its kind and, for fields and
	/// operators, the field or operator it stands for.
	/// </summary>
	public class Token : java.lang.Object
	{
		public int start;
		public string text;
		public TokenType type;
		public object data;

		public Token(int start, string text, TokenType type, object data)
		{
			this.start = start;
			this.text = text;
			this.type = type;
			this.data = data;
		}

		public Token(int start, string text, TokenType type)
			: this(start, text, type, null)
		{
		}
	}
}
