/*
 * Contract for querying workflow state by workflow field display name, plus URLs for workflow
 * forms and content-approval pages.
 */
namespace com.daltedor.contentlibrary {

	public interface BasicWorkFlow {
		bool isCompletedOK(string workFlowFieldDisplayName);

		bool isInProgress(string workFlowFieldDisplayName);

		string getStateName(string workFlowFieldDisplayName);

		bool exists(string workFlowFieldDisplayName);

		string getWorkFlowFormUrl();

		string getContentApprovalSettingsUrl();

		string getContentApprovalStatusPageUrl();

		string getWorkflowsDesc();
	}
}
