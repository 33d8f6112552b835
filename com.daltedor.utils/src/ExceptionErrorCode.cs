namespace com.daltedor.utils
{
	/// <summary>
	/// An exception that carries a numeric error code (see ExceptionUtils.getErrorCode).
	/// </summary>
	public interface ExceptionErrorCode
	{
		int ErrorCode { get; }
	}
}
