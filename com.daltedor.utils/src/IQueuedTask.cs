namespace com.daltedor.utils
{
	/// <summary>
	/// A handle on a task handed to an IQueuedTasksScheduler.
	/// </summary>
	public interface IQueuedTask
	{
	}
}
