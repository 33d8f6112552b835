/*
 * Keeps two shared lists of search column names read from the main settings provider under
 * "SearchColumns": one for Office 365 and one for on-premise. Only the Office 365 list appends a
 * built-in field after the provisioned items. getFieldNames returns the base list's in-memory sort
 * order.
 */
namespace com.daltedor.contentlibrary.search {

using System;

public class ProvisionedSearchColumns : com.daltedor.settings.ProvisionedList {

    private static readonly ProvisionedSearchColumns _365Instance = new ProvisionedSearchColumns(com.daltedor.configurations.BaseConfigurationElement.MainProvider , true);
    private static readonly ProvisionedSearchColumns _onPremiseInstance = new ProvisionedSearchColumns(com.daltedor.configurations.BaseConfigurationElement.MainProvider , false);
    private readonly String[] _defaultFields;

    public static ProvisionedSearchColumns getInstance(bool isOffice365) {
        return isOffice365 ? _365Instance : _onPremiseInstance;
    }

    private ProvisionedSearchColumns(com.daltedor.settings.ISettingsProvider settings , bool withDefaults) : base(settings , "SearchColumns" , com.daltedor.settings.ProvisionedList.Mode.InMemorySortOrder) {
        // Null means no built-in fields, which is the on-premise case.
        _defaultFields = withDefaults ? new[] { "owstaxIdTaxKeyword" } : null;
    }

    public String[] getFieldNames() {
        return SortOrder;
    }

    /// <summary>
    /// Example: provisioned [A, B] become [A, B, owstaxIdTaxKeyword] for Office 365. The built-in
    /// field always follows the provisioned ones.
    /// </summary>
    protected override String[] getSubItems() {
        String[] fields = base.getSubItems();
        if(_defaultFields == null)
            return fields;
        String[] allFields = new String[fields.Length + _defaultFields.Length];
        fields.CopyTo(allFields , 0);
        _defaultFields.CopyTo(allFields , fields.Length);
        return allFields;
    }

    /// <summary>
    /// Makes each entry of this list a ProvisionedSearchColumn.
    /// </summary>
    protected internal override com.daltedor.settings.ProvisionedListItem CreateNewItem(com.daltedor.settings.ISettingsProvider settings , String path) {
        return new ProvisionedSearchColumn(settings , path);
    }
}
}
