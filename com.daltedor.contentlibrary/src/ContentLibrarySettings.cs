/*
 * Settings URLs for workflow, content approval and feeds, plus configured workflow IDs.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentLibrarySettings {

	String getWorkFlowSettingsUrl();

	String getContentApprovalSettingsUrl();

	String getFeedSettingsUrl();
	
	String[] getWorkflowIds();
}
}
