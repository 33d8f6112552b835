/*
 * Turns a choice field's values into display strings for the UI and, for the content-type field,
 * narrows the list to the content types allowed in the item's parent folder. filterContentTypes
 * records in _mapUiIndexesToRealIndexes where each kept choice sat in the original list.
 * getRealIndexFromUiIndex and getRealIndexesFromUiIndexes use that map to turn positions picked in
 * the UI back into positions in the definition's list. Until a filtering call has built the map,
 * UI indexes are returned unchanged.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
    using global::com.daltedor.common;
    using global::com.daltedor.common.collections;
    using global::com.daltedor.contentlibrary;
    using global::com.daltedor.contentlibrary.metadata;
    using global::com.daltedor.sharepoint.sidebar;
    using global::com.daltedor.sharepoint.sidebar.extensions;
    using global::com.daltedor.utils;
    using global::java.util;


    public abstract class ChoicePropertyUIItem : BasePropertyUIItem
    {
        private Map _mapUiIndexesToRealIndexes;
        private Set _allowedContentTypes;

        public virtual string[] getChoicesWrapperValue(ChoiceFieldDefinition desc, string curChoiceVal)
        {
            return convertValuesInternally(desc.getChoices(true), desc, curChoiceVal);
        }

        /// <summary>
        /// Filtering happens only for a field named contenttype, in any case, with a non-null
        /// current value; otherwise the values are only converted, and null entries become empty
        /// strings.
        /// </summary>
        public virtual string[] convertValuesInternally(object[] vals, ChoiceFieldDefinition desc, string curChoiceVal)
        {
            ArrayList arrayList = new ArrayList(Arrays.asList(vals));
            if (java.lang.String.instancehelper_equalsIgnoreCase("contenttype", desc.getName()) && curChoiceVal != null)
            {
                filterContentTypes(arrayList, curChoiceVal);
            }
            string[] array = new string[arrayList.size()];
            for (int i = 0; i < arrayList.size(); i++)
            {
                array[i] = arrayList.get(i) == null ? "" : java.lang.Object.instancehelper_toString(arrayList.get(i));
            }
            return array;
        }

        private void filterContentTypes(ArrayList filteredVals, string curChoiceVal)
        {
            // Maps each value to its position before any sorting or removal; a value that occurs
            // twice keeps its last position.
            HashMap hashMap = new HashMap();
            _mapUiIndexesToRealIndexes = new HashMap();
            int index = 0;
            Iterator iterator = filteredVals.iterator();
            while (iterator.hasNext())
            {
                object current = iterator.next();
                hashMap.put(current, java.lang.Integer.valueOf(index));
                index++;
            }
            index = 0;
            // Sorting changes the order the user sees, so the UI-to-real map is needed even when
            // nothing is removed.
            if (ExtensionsHelper.getConfigurationProvider().getUploadConfiguration().getOrderContentTypesAlphabetically())
            {
                JColl.sort(filteredVals);
            }
            Set allowedContentTypeNames = getAllowedContentTypeNames(_owner);
            Iterator filterIterator = filteredVals.iterator();
            while (filterIterator.hasNext())
            {
                object choice = filterIterator.next();
                // Null entries stay in the list but get no map entry and do not advance the UI
                // index.
                if (choice != null)
                {
                    // A choice survives if it equals the current value or is an allowed content
                    // type name, so the current value stays listed even when the folder does not
                    // allow it. Example: with values Doc, Folder, Item, allowed {Doc, Item},
                    // current Doc and sorting on, Folder is dropped and the map becomes 0 to 0 and
                    // 1 to 2.
                    if (JTextUtil.notEquals(curChoiceVal, choice) && !allowedContentTypeNames.contains(choice))
                    {
                        filterIterator.remove();
                    }
                    else if (index < filteredVals.size())
                    {
                        _mapUiIndexesToRealIndexes.put(java.lang.Integer.valueOf(index), (java.lang.Integer)hashMap.get(choice));
                        index++;
                    }
                }
            }
        }

        private Set getAllowedContentTypeNames(ViewItemProperties owner)
        {
            // Computed once from the parent folder of the owner's item and cached for later calls;
            // only content types whose virtual-content-type property is false are included.
            if (_allowedContentTypes == null)
            {
                Folder folder = (Folder)_owner.getItem().getParentNode();
                _allowedContentTypes = new HashSet();
                ContentType[] allowedContentTypes = folder.getAllowedContentTypes(default(ContentTaskProgress));
                foreach (ContentType item in allowedContentTypes)
                {
                    if (JTextUtil.isFalse((IPropertiesBase)item, "com.daltedor.contentlibrary.ContentType.IsVirtualContentType"))
                    {
                        _allowedContentTypes.add(item.getName());
                    }
                }
            }
            return _allowedContentTypes;
        }

        public ChoicePropertyUIItem(Field fieldInfo, ViewItemProperties owner)
            : base(fieldInfo, owner)
        {
            _mapUiIndexesToRealIndexes = null;
        }

        public override string getDisplayName(ValueFormatter formatter)
        {
            return formatter.getChoiceDisplayName(this);
        }

        public virtual string[] getWrapperValue(ChoiceValue value)
        {
            return convertValuesInternally((object[])value.getValue(), (ChoiceFieldDefinition)value.getDefinition(), null);
        }

        protected internal virtual int getRealIndexFromUiIndex(int uiIndex)
        {
            // Without a map, or for a negative index, the UI index is taken as the real index.
            if (_mapUiIndexesToRealIndexes != null && 0 <= uiIndex)
            {
                return ((java.lang.Integer)_mapUiIndexesToRealIndexes.get(java.lang.Integer.valueOf(uiIndex))).intValue();
            }
            return uiIndex;
        }

        protected internal virtual int[] getRealIndexesFromUiIndexes(int[] uiIndexes)
        {
            // Each UI index must have a map entry, since the looked-up value is unboxed directly.
            if (_mapUiIndexesToRealIndexes != null)
            {
                int[] array = new int[uiIndexes.Length];
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = ((java.lang.Integer)_mapUiIndexesToRealIndexes.get(java.lang.Integer.valueOf(uiIndexes[i]))).intValue();
                }
                return array;
            }
            return uiIndexes;
        }

        public virtual void customizeEditorControl(DropDownCombo editor)
        {
        }
    }
}
