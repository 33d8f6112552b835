namespace com.daltedor.utils
{
	/// <summary>
	/// Marks a value that stands for a range of values (e.g. DateTimeRange) rather than one value.
	/// </summary>
	public interface IValuesRange
	{
	}
}
