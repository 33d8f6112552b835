/*
 * Offers two fixed category choices, List and DocumentLibrary, and for each category a list of
 * content types. The content types come from the plugin's extension helper, are sorted by name and
 * are cached the first time a category is asked for.
 */
using System;
using System.Collections.Generic;
using com.daltedor.sharepoint.sidebar.extensions;

namespace com.daltedor.sharepoint.sidebar.model
{
    public class NavigationViewConfigItemsProvider
    {
        private Category[] availableCategoryTypes;
        /// <summary>
        /// Filled lazily by getAvailableContentTypes, with at most one sorted list per category.
        /// </summary>
        private Dictionary<Category, IEnumerable<ContentTypeData>> availableContentTypes;
        public NavigationViewConfigItemsProvider()
        {
            this.availableCategoryTypes = new Category[]
	        {
		        Category.List,
		        Category.DocumentLibrary
	        };
            this.availableContentTypes = new Dictionary<Category, IEnumerable<ContentTypeData>>();
        }

        /// <summary>
        /// Hands out the provider's own array, so a caller who writes into it changes later
        /// results.
        /// </summary>
        public Category[] getAvailableCategoryTypes()
        {
            return availableCategoryTypes;
        }

        public IEnumerable<ContentTypeData> getAvailableContentTypes(Category category)
        {
            // Only the first request per category asks the helper, so later helper changes are not
            // seen.
            if (!availableContentTypes.ContainsKey(category))
            {
                List<ContentTypeData> availableContentTypesList = new List<ContentTypeData>(BundlePlugin.contentTypeExtensionsHelper.getElements(category));
                //sort by name
                availableContentTypesList.Sort((ctd1, ctd2) => { return ctd1.getName().CompareTo(ctd2.getName()); });
                availableContentTypes[category] = availableContentTypesList;
            }
            return availableContentTypes[category];
        }
    }
}
