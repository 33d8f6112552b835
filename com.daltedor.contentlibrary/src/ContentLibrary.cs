/*
 * Declares a library as a Folder that also moves documents in and out and runs library-wide
 * operations. Documents enter through uploadDocument or updateDocument, both fed by a
 * ContentInputStream, and leave through getDownloadStream. Bulk removal, move and copy act on
 * URLs, names or nodes. removeItems reports each outcome in a BatchResult and can report progress
 * through a ContentTaskProgress. The library also exposes its content types, field definitions,
 * views, feeds, refresh hooks and lookups of nodes by ID.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentLibrary : Folder {



	Document uploadDocument(Folder folder, String docName,
			ContentType contentType, ContentInputStream inputStream,
			bool createNewName);


	Document updateDocument(Document doc, ContentInputStream inputStream, String changeComment);

	ContentInputStream getDownloadStream(String file);

	void removeFiles(String[] urls);

	BatchResult removeItems(ContentNode[] nodes, bool fromParentOnly, ContentTaskProgress prog);

	void moveCopyItems(String sourceFolderUrl, String targetFolderUrl,
			String[] itemNames, String[] newItemNames, bool overwrite, bool copy);

	Folder getFolder(String path);

	ContentType[] getContentTypes();
	
	/// <summary>
	/// Same request as getContentTypes, but takes a progress monitor that can follow or cancel the
	/// fetch.
	/// </summary>
	ContentType[] getContentTypes(ContentTaskProgress monitor);

	ContentLibrary[] getLibraries(com.daltedor.social.QueryArguments args);

	LibraryViewFactory getViewFactory();

	com.daltedor.contentlibrary.feed.IFeedItem[] getLibraryFeed(); 
	
	void resolveUsersInfos(ContentNode[] nodes, LibraryView view);
	
	String getFeedUrl(); 
	
	/**
	 * Returns the fields of first-level folder of the library
	 */
	com.daltedor.contentlibrary.metadata.FieldDefinition[] getFieldsDefinition();
	
	com.daltedor.contentlibrary.metadata.FieldDefinition[] getFieldsDefinition(bool resolve);
	
	com.daltedor.contentlibrary.metadata.FieldDefinition getFieldDefinition(String fieldName, bool resolve);
	
	void refresh();
	
	/**
	 * Refreshes the lookup values from the server (only for supported servers)
	 */
	void refreshLookupValues();

	String sendToRecordCenter(Document doc);

	int getUtcOffset();

	ContentNode[] getContentNodesByIds(String[] ids);

	ContentNode[] getRefreshedContentNodes(ContentNode[] nodes);

	void resolveData();

    Object getLastSync(bool refresh);
	
	void setLabel(ContentNode node, ILabel label);
}
}
