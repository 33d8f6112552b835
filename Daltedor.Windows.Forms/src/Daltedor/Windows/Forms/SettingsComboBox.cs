/*
 * Drop-down list bound to a settings entry, offering every value of the enum-like type T.
 * ResetValues reflects on T for a public static getAllItems method. It passes each value through
 * the optional Filter, which can drop it or rename it, and fills the visible Items and the
 * parallel _items list in the same order. It then sets Enabled and selects the entry whose string
 * matches the stored setting or, failing that, Default. Assigning Filter, Default or Setting
 * rebuilds the whole list each time. OnApply writes the selected value's string back when it
 * differs from the stored or default value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using com.daltedor.utils;
using com.daltedor.settings;
using System.ComponentModel;

namespace Daltedor.Windows.Forms
{
    public class SettingsComboBox <T> : ComboBox where T : BaseHarmonyEnum<T>
    {
        /// <summary>
        /// _items is created before ResetValues, which clears it. With no setting, filter or
        /// default, the box lists every value, selects none and stays enabled.
        /// </summary>
        public SettingsComboBox()
        {
            _items = new List<T>();
            _isAllowed = true;
            DropDownStyle = ComboBoxStyle.DropDownList;
            ResetValues();
        }

        #region enclosures

        //for selective populate
        public delegate bool FilterItems(T item, ref string overrideName);

        //caution! inner class not to be accessible to external code, or serialized
        private class ComboBoxItem
        {
            public ComboBoxItem(BaseHarmonyEnum<T> item, string dispName)
            {
                Item = item;
                DisplayName = dispName;
            }

            public BaseHarmonyEnum<T> Item { get; set; }
            public string DisplayName { get; set; }

            public override string ToString()
            {
                // A null display name falls back to the item's own DisplayName.
                return DisplayName ?? Item.DisplayName;
            }
        }

        #endregion

        /// <summary>
        /// When this is false, the box is disabled and neither preselects nor writes a value.
        /// </summary>
        private bool _isAllowed; //to be able to override from the parent dialog
        private ISettingsEnum _setting;
        private FilterItems _filterItems;
        /// <summary>
        /// _items keeps the same order as Items, so SelectedIndex indexes both.
        /// </summary>
        private List<T> _items;  //to not call enum constructor, once going through iterator is working normally
        private T _default;

        [Browsable(false)]
        public FilterItems Filter {
            get{ 
                return _filterItems;
            }
            set{
                _filterItems = value;
                ResetValues();
            }
        }
        [Browsable(false)]
        public T Default
        {
            get{
                return _default;
            }
            set{
                _default = value;
                ResetValues();
            }
        }
        [Browsable(false)]
        public ISettingsEnum Setting
        {
            get{
                return _setting;
            }
            set{
                _setting = value;
                ResetValues();
            }
        }

        private void ResetValues()
        {
            //download items
            Items.Clear();
            _items.Clear();

            Type type = typeof(T);
            //https://msdn.microsoft.com/en-us/library/system.reflection.methodinfo.getparameters(v=vs.110).aspx
            //https://msdn.microsoft.com/en-us/library/system.reflection.bindingflags(v=vs.110).aspx
            MethodInfo staticGetAll = type.GetMethod("getAllItems", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            // Static methods are invoked with a null target. FlattenHierarchy lets getAllItems be
            // found when it is declared on a base class of T.
            T[] all = (T[])staticGetAll.Invoke(null, new object[] { });

            //populate
            foreach (T e in all)
            {
                //filter and get display name, if any
                string name = null;
                // The filter gets name as null and may set it to override the display text. A
                // false return drops the item from both lists.
                if (_filterItems != null && !_filterItems(e, ref name))
                    continue; //the item is explicitly filtered off
                _items.Add(e);
                Items.Add(new ComboBoxItem(e, name));
            }

            //read settings
            Enabled = _isAllowed && (_setting == null || !_setting.isReadOnly());
            if (_isAllowed && (_setting != null || Default != null))
            {
                string curVal = _setting != null ? _setting.getValue() : null;
                // A stored value wins over Default. Default is used only when the setting is
                // missing or holds null.
                if (curVal == null && Default != null)
                    curVal = Default.ToString();
                if (curVal != null)
                {
                    int i = 0;

                    foreach (Object e in _items)
                    {
                        // Items are matched by their ToString, not by display name, and the first
                        // match wins. With no match the selection stays cleared from Items.Clear.
                        if (curVal.Equals(e.ToString()))
                        {
                            SelectedIndex = i;
                            break;
                        }
                        i++;
                    }
                }
            }
        }

        //returns "true" if new value was applied
        public bool OnApply()
        {
            if (_isAllowed && _setting != null && !_setting.isReadOnly() && SelectedIndex != -1)
            {
                // Example: nothing stored, Default is "A". Selecting "A" writes nothing and
                // returns false, while selecting "B" writes "B" and returns true.
                string val = _setting.getValue() ?? (Default != null ? Default.ToString(): null);
                if (val == null || !val.Equals(_items[SelectedIndex].ToString()))
                {
                    _setting.setValue(_items[SelectedIndex].ToString());
                    return true;
                }
            }
            return false;
        }//end method


    }//class
}//namespace
