/*
 * Holds the outcome of one batch operation: the content node it concerned, which may be null,
 * whether it succeeded, and any error message.
 */
namespace com.daltedor.contentlibrary
{
	internal class SPOperationResult : OperationResult
	{
		private ContentNode _node;
		private string _errorMessage;
		private bool _success;
		
		public SPOperationResult(ContentNode node, bool success, string errorMessage)
		{
			_node = node;
			_errorMessage = errorMessage;
			_success = success;
		}

		public ContentNode getContentNode()
		{
			return _node;
		}

		public string getErrorMessage()
		{
			return _errorMessage;
		}

		public bool isSuccess()
		{
			return _success;
		}
	}
}
