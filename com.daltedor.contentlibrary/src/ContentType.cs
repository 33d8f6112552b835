/*
 * Describes a library content type: its identity and name, flags such as default, unknown or
 * folder, its field definitions, icon and file extension. It also has factory methods that create
 * a new document or item under a parent folder.
 */
using System;

namespace com.daltedor.contentlibrary {

public interface ContentType

        : com.daltedor.utils.IPropertiesBase {
    String getDocumentUrl();

    /*
       * actually GUID but represented as string
       */
    String getID();

    String getName();

    bool isDefault();

    bool isUnknown();
	
	String getDescription();
	
	com.daltedor.contentlibrary.metadata.FieldDefinition[] getFieldsDefinition();
	
	com.daltedor.contentlibrary.metadata.FieldDefinition getFieldDefinition(String fieldName);
    
    bool isFolder();

    bool isNewDocument();
    
    String getIcon(); // fish icon

    String getFileExtension();

    String createNewDocument(Folder parent, String name);

    Document createNewItem(Folder parent);

}
}
