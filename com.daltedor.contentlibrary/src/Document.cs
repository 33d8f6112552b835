/*
 * Declares a document node with file details, owner and author names along with their resolved
 * UserInfo, and lifecycle operations. Those operations cover check-out and check-in, publishing a
 * major version, approval and rejection, and listing, restoring or deleting versions. Created and
 * modified values are typed as Object, so callers must handle the concrete type themselves.
 */
using System;

namespace com.daltedor.contentlibrary {

	public interface Document : ContentNode
	{
	String getTitle();

	String getVersion();

	String getIcon();

	long getFileSize();

	String getOwner();
	
	UserInfo getOwnerInfo();

	Object getCreated();

	String getCreatedBy();

	UserInfo getCreatedByInfo();

	Object getModified();

	String getModifiedBy();

	UserInfo getModifiedByInfo();
	
	bool allowsCheckIn();

	String getCheckinComment();

	bool isCheckedoutToLocal();

	void checkInFile(String comment, String checkInType);

	/// <summary>
	/// toLocal chooses a check-out to a local copy, the state that isCheckedoutToLocal reports.
	/// </summary>
	void checkOutFile(bool toLocal);

	void undoCheckOut();
	
	//similar to checkInFile(comment, "2") : SPCheckinType = Major
	void publishToMajor(String comment);
	
	String getAccessUrl(bool useDocumentId, bool forLink);
	
	// used for SharePoint - gets approve and reject comments
	// in addition to the pending comments
	String getApprovalComments();

	ApprovalStatus getApprovalStatus();
	
	/// <summary>
	/// Takes the target ApprovalStatus together with a comment, and returns the outcome as a bool.
	/// </summary>
	bool approveReject(ApprovalStatus approveStatus,
                                String comment);

	VersionInfo[] getVersions();

	void restoreVersion(String version);

    VersionInfo[] deleteVersion(String version, bool deleteAllEarlierVersions);

	Document getRefreshedDocument();
	
    RecordDeclerationSettings getRecordDeclerationSettings();
	
	RatedSocialData getRatedSocialData();
	
	String getWopiFrameURL(bool previewMode);
}
}
