namespace com.daltedor.common
{
	public abstract partial class SecondJob
	{
		/// <summary>An unnamed job; noThrow as in SecondJob(string, bool).</summary>
		public SecondJob(bool noThrow) : this("", noThrow)
		{
		}
	}
}
