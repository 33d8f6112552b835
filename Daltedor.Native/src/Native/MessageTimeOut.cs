namespace Daltedor.Native
{
	/// <summary>
	/// How long MessageHandler.SendMessage waits for a reply, in ticks of 100 ns.
	/// </summary>
	public enum MessageTimeOut : long
	{
		TIMEOUT_SHORT = 10L * 10000000L,
		TIMEOUT_10MIN = 10L * 60L * 10000000L,
		TIMEOUT_INFINITE = long.MaxValue,
		Infinite = TIMEOUT_INFINITE
	}
}
