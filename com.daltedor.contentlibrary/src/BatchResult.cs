/*
 * Gathers per-operation batch results, with overall success and first failure.
 */
namespace com.daltedor.contentlibrary {

	public interface BatchResult {
		bool isSuccess();

		OperationResult[] getOperationsResults();

		OperationResult getFirstFailure();
	}
}
