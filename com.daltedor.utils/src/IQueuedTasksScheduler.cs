/*
 * Contract for a scheduler that collects queued tasks, runs them, and stops running.
 */
namespace com.daltedor.utils
{
	public interface IQueuedTasksScheduler{
		void addTask(QueuedTask task);
		void runTasks();
		void stopRunning();
	}
	
}
