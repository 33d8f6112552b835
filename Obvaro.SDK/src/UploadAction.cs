/*
 * Represents a fixed set of upload actions as three shared static instances; the private
 * constructor prevents any others, so callers can compare actions by reference.
 */
namespace Obvaro.SDK
{
	public class UploadAction
	{

		public static readonly UploadAction Cancel = new UploadAction("Cancel");
		public static readonly UploadAction Skip = new UploadAction("Skip");
		public static readonly UploadAction Continue = new UploadAction("Continue");

		private readonly string _name;

		/// <summary>
		/// Compares case-sensitively with each name; any other text, such as "skip", returns null.
		/// </summary>
		public static UploadAction valueOf(string value)
		{
			if (value == Cancel.ToString())
			{
				return Cancel;
			}
			if (value == Skip.ToString())
			{
				return Skip;
			}
			if (value == Continue.ToString())
			{
				return Continue;
			}
			return null;
		}

		public override string ToString()
		{
			return _name;
		}

		private UploadAction(string name)
		{
			this._name = name;
		}

	}

}
