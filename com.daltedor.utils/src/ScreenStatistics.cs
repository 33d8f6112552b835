namespace com.daltedor.utils
{
	/// <summary>
	/// Size and DPI of one display; ToString gives the JSON object written into
	/// ProductStatistics' "screen_stats" array.
	/// </summary>
	public class ScreenStatistics
	{
		public int Width;
		public int Height;
		public int Dpi;
		public bool Primary;

		public override string ToString()
		{
			return "{\"width\":" + Width + ",\"height\":" + Height + ",\"dpi\":" + Dpi + ",\"primary\":" + (Primary ? "true" : "false") + "}";
		}
	}
}
