/*
 * Contract for submitting tasks, plus a factory that creates task manager instances.
 */
namespace com.daltedor.utils{
	public interface ITaskManager{
		void submit(ITask task);
	}

	public interface ITaskManagerFactory{
		ITaskManager createTaskManager();
	}
}
