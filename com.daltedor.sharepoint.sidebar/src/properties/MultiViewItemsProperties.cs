using ikvm.@internal;
using ikvm.lang;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.common.collections.multimap;
using com.daltedor.common.patterns;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.obvaro.bridge;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.view;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt.widgets;
using org.eclipse.ui.views.properties;
namespace com.daltedor.sharepoint.sidebar.properties
{


	/// <summary>
	/// Presents several items' properties as one property source. Descriptors are registered
	/// through put and addRef, values are read across all items, and edits are validated on every
	/// item before any item is changed.
	/// </summary>
	public class MultiViewItemsProperties : java.lang.Object, IPropertySource, PropertyChangedListener, IMultiProps
	{
		// This class does too many things:
		// multi-item props (i.e. combines several item props into one interface), property list (GUI), event handling...
		private static java.util.logging.Logger Log = java.util.logging.Logger.getLogger(typeof(MultiViewItemsProperties).FullName);

		/// <summary>
		/// Sentinel compared by reference in ValidatePredicate. Passing it means "validate each
		/// item's current value" rather than a proposed value. No caller value can be this same
		/// object.
		/// </summary>
		private static object ValidateCurrentValue = new object();

		/// <summary>
		/// The item props that this instance represents.
		/// More than one when a smart part represents the common props of several items
		/// </summary>
		private java.util.List _viewItemsProps;
		private ViewItem[] _viewItems;

		// The field descriptor objects that will be supplied to the GUI
		// Each FieldPropertyDescriptor contains a map (get/set) of values to be rendered. 
		// When inside this object, common props derived from several items, the CommonPropertyDescriptors
		// don't know anything about the other items.
		// On the other hand, the object is configured to show only the common props when editing props of more
		// than one item.
		private bool _bCommonDirty = true;
		private bool _bCommon = true;
		private bool _inSetPropertyValue = false;

		/// <summary>
		/// Insertion order is kept, so descriptors appear in the order they were registered.
		/// refCount says how many items carry the field: put leaves it at 0 and each addRef adds
		/// one.
		/// </summary>
		private Map _allPropDescs = new LinkedHashMap(30); // <object, CountedPropDesc>
		private FieldPropertyDescriptor[] _arrCacheAllPropDesc = null;
		private FieldPropertyDescriptor[] _arrCacheCommonPropDesc = null;

		// To reduce noise on screen, we prepare and dispatch events in bulk
		private MultiMap _eventQ = new MultiHashMap(); // <PropertyChangedEventKey,PropertyChangedEvent.ViewItemChange>
		private java.util.List _propertyChangedListeners = new ArrayList();

		// This reference is used for filling up the breadcrumb facility.
		private ViewItem[] breadCrumbs;

		/// <summary>
		/// To create a set of props, supply this constructor with all the view items
		/// </summary>
		public MultiViewItemsProperties(java.util.List viewItems) : this(viewItems, null)
		{
		}

		public MultiViewItemsProperties(java.util.List viewItems, Predicate filter)
		{
			// _viewItems keeps the same order as _viewItemsProps, so index 0 refers to the same
			// item in both.
			_viewItems = (ViewItem[])viewItems.toArray(new ViewItem[viewItems.size()]);

			_viewItemsProps = new ArrayList(viewItems.size());
			Iterator iter = viewItems.iterator();
			while (iter.hasNext())
				{
				ViewItem item = (ViewItem)iter.next();
				_viewItemsProps.add(item.getProperties(filter, this));
				}

			Iterator it2 = _viewItemsProps.iterator();
			while (it2.hasNext())
				{
				ViewItemProperties p = ((ViewItemProperties)it2.next());
				p.addPropertyChangedListener(this);
				}

			// With no items there is nothing to suppress, and suppressPropertyEditors would fail
			// on _viewItems[0].
			if (JColl.hasElements(_viewItemsProps))
				{
				// Runs after every item's properties were built in this constructor, so it sees
				// whatever descriptors were registered during that step.
				suppressPropertyEditors();
				}
		}

		private void suppressPropertyEditors()
		{
			// The read-only rules come from the first item, while the multiple-document status is
			// computed over all items.
			ViewItemReadonlyFields factory = ViewItemReadonlyFields.createInstance(_viewItems[0]);
			eMultipleDocs multipleDocs = ViewItemReadonlyFields.getReadOnlyStatus(Arrays.asList(_viewItems));
			java.util.Iterator iter = _allPropDescs.values().iterator();
			while (iter.hasNext())
				{
				CountedPropDesc cpd = (CountedPropDesc)iter.next();
				FieldPropertyDescriptor desc = cpd.descriptor;
				if ((desc != null) && (desc.getDefinition() != null) && factory.isReadOnly(desc.getDefinition(), multipleDocs))
					{
					desc.suppressPropertyEditor(true);
					}
				}
		}

		#region IPropertySource Members
		/// <summary>
		/// Get property descriptors for this property panel
		        ///                class.
		        /// </summary>
		public virtual FieldPropertyDescriptor[] getFieldPropertyDescriptors()
		{
			// The caches are rebuilt when setShowCommonProps marked them dirty or when they were
			// never built.
			if (_bCommonDirty || _arrCacheAllPropDesc == null)
				{
				java.util.List allDesc = new ArrayList(_allPropDescs.size());
				java.util.List commonDesc = new ArrayList(_allPropDescs.size());
				java.util.Iterator it2 = _allPropDescs.values().iterator();
				while (it2.hasNext())
					{
					CountedPropDesc propDesc5 = (CountedPropDesc)it2.next();
					allDesc.add(propDesc5.descriptor);
					// A field is common only when every item registered it. Example: with 3 items
					// and a field on 2 of them, refCount is 2, so it goes only into the all list.
					if (propDesc5.refCount == _viewItemsProps.size())
						{
						commonDesc.add(propDesc5.descriptor);
						}
					}

				_arrCacheAllPropDesc = (FieldPropertyDescriptor[])allDesc.toArray(new FieldPropertyDescriptor[0]);
				_arrCacheCommonPropDesc = (FieldPropertyDescriptor[])commonDesc.toArray(new FieldPropertyDescriptor[0]);
				_bCommonDirty = false;
				}

			return _bCommon == false ? _arrCacheAllPropDesc : _arrCacheCommonPropDesc;
		}

		/// <summary>
		/// Gets generic value of property
		        ///              based on property identifier and requires narrowing cast.
		        /// </summary>
		public virtual object getPropertyValue(object name)
		{
			// Called only to refresh the descriptor caches; the returned array is not used.
			getPropertyDescriptors();
			CountedPropDesc aPropDesc = (CountedPropDesc)_allPropDescs.get(name);
			FieldPropertyDescriptor descriptor = ((aPropDesc == null) ? null : aPropDesc.descriptor);
			object val = null;

			com.daltedor.contentlibrary.metadata.FieldDefinition prevFldDef = null;
			object prevVal = null;
			int isOneValOverAll = 1;

			Iterator iter = _viewItemsProps.iterator();
			while (iter.hasNext()) //for each item
				{
				ViewItemProperties p = (ViewItemProperties)iter.next();
				// Items without this field are skipped and take no part in the comparison.
				BasePropertyUIItem item = p.getUIItem((string)name);
				if (item == null)
					{
					continue;
					}

				com.daltedor.contentlibrary.metadata.FieldDefinition actFldDef = item.getField().getDefinition();
				object actVal = p.getPropertyValue(name);

				if (prevFldDef != null) //on all but 1st run
					{
					// Definitions match if they are the same reference or Equals holds. Otherwise
					// the editor is disabled and the loop stops, leaving val as the last matched
					// item's value.
					if (descriptor != null && actFldDef != prevFldDef && (!actFldDef.Equals(prevFldDef)))
						{
						// Cannot offer a unified property editor for 2 different types of properties
						isOneValOverAll = 0;
						descriptor.setEnable(false);
						break;
						}

					// Example: values "A", "A", "B" give an empty value and a mixed state.
					if (!equalValues(actVal, prevVal))
						{
						isOneValOverAll = 0;
						val = item.getEmptyValue();

						// Non-combo descriptors show the item's own empty value. Combo descriptors
						// get their custom text cleared and show the shared drop-down empty value
						// instead.
						if (!(descriptor is SidebarComboBoxPropertyDescriptor))
						{
						break;
						}
						
						((SidebarComboBoxPropertyDescriptor)descriptor).setCustomValue("");
						val = DropDownPropertyUIItem.s_emptyValue;
						break;
						}
					}

				val = actVal;
				prevVal = actVal;
				prevFldDef = actFldDef;
				}

			if (descriptor != null)
				{
				// This is set from the total item count, even if only one item has the field.
				descriptor.setMultiSelected(_viewItemsProps.size() > 1);
				// If no item has the field, isOneValOverAll stays 1 and val stays null.
				if (isOneValOverAll != 0)
					{
					descriptor.setState(FieldPropertyDescriptor.MultiState.SingleValue);
					}
				else
					{

					// The predicate is false only for an item that has the field but no value.
					// Items lacking the field count as true.
					bool allHaveTheField = JColl.areAll(_viewItemsProps, new HasValuePredicate(this, name));

					descriptor.setState(allHaveTheField ? FieldPropertyDescriptor.MultiState.MultiWithEmpty : FieldPropertyDescriptor.MultiState.MultiValues);
					}
				}
			return val;
		}

		public virtual IPropertyDescriptor[] getPropertyDescriptors()
		{
			return getFieldPropertyDescriptors();
		}

		/// <summary>
		/// Null equals only null. Arrays are compared element by element, because array Equals
		/// compares references.
		/// </summary>
		private bool equalValues(object value, object prevVal)
		{

			// Handles comparisons of null vs any-value and null vs null, but doesn't handle non-null vs any-value
			if (value == null)
				{
				if (prevVal == null)
				{
					return true;
				}
				return false;
				}
			else if (value is object[] && prevVal is object[])
				{
				return Arrays.equals((object[])value, (object[])prevVal);
				}

			return value.Equals(prevVal);
		}

		/// <summary>
		/// Sets generic value by calling
		        ///              <see cref="#setPropertyValue(Object, Object)" /> after cast.
		        /// </summary>
		public virtual void setPropertyValue(FieldPropertyDescriptor desc, object value)
		{

			setPropertyValue(desc.getDefinition().getName(), value);
		}

		/// <summary>
		/// Sets property
		        ///              value
		        /// </summary>
		public virtual void setPropertyValue(object key, object value)
		{
			// A descriptor key is resolved to its field name. Any other key must be a string, or
			// the cast throws.
			if (key is FieldPropertyDescriptor)
				{
				setPropertyValue((FieldPropertyDescriptor)key, value);
				return;
				}

			directSetPropertyValue((string)key, value);
		}

		/// <summary>
		/// Update values after the UIItem value was entered manually (through a control and not through the descriptor)
		/// This is a good opportunity to validate the value!
		/// </summary>
		/// <param name="name"> the property/field ID/name </param>
		/// <returns> true if the modification was successful </returns>
		public virtual bool directSetPropertyValue(string name, object value)
		{
			Log.fine(JTextUtil.format("directSetPropertyValue for name={0} value={1}", new object[] { name, value }));

			// Only items that carry the field are validated and changed.
			java.util.List viewItemsProps = getFilteredViewItemProps(name);

			// First run validators without[*] changing any value
			// (Validation in this context usually concerns constraints that result from the comparison of one
			// doc's value with changes applied to several docs (i.e. one field value constrained by the one-time-entered
			// value for all docs))
			// [*]we could do the validation and the change in one run - but should not! Otherwise it is difficult to 
			// hold on to the original value (change by change upon rejected constraint rejection operations...)

			if (!validate(viewItemsProps, name, value))
				{
				// Validation failed on at least one item, so no item has been changed.
				return false;
				}


			SideBarViewPart viewPart = getUIOperationContext().getViewPart();

			// The prompt text comes from the first item's view part.
			string editPropertyErrorDoYouWantToContinueMessage = ResourceProvider.instance(viewPart).getEditPropertyErrorDoYouWantToContinueMessage();

			AskContinueOnError loop = new SetValueAskContinueOnError(this, PropertyMessages.PropertyEditingTitle, editPropertyErrorDoYouWantToContinueMessage, name, value);

			// Run the changes off to all the ViewItemProperties objects
			return ApplyForAll.exec(viewItemsProps, loop);
		}

		/// <summary>
		/// Returns the UI operation context of the first item's properties
		/// </summary>
		public virtual UIOperationContext getUIOperationContext()
		{
			// Throws when there are no items, because get(0) on an empty list throws.
			return ((ViewItemProperties)_viewItemsProps.get(0)).getUIOperationContext();
		}

		/// <summary>
		/// Get a list of ViewItemsProperties that contain the specified field.
		        /// </summary>
		/// <param name="name"> field name </param>
		private java.util.List getFilteredViewItemProps(string name)
		{
			java.util.List viewItemsProps = new ArrayList(_viewItemsProps);
			JColl.filter(viewItemsProps, new HasFieldPredicate(this, name));
			return viewItemsProps;
		}

		/// <summary>
		/// Check that the view items values are valid
		        /// </summary>
		///  <param name="viewItemsProps"> on which the value is to be validated </param>
		///  <param name="name"> field name</param>
		///  <param name="value"> the proposed value </param>
		/// <returns> true or false </returns>
		private bool validate(java.util.List viewItemsProps, string name, object value)
		{
			bool hasValidationPassed = JColl.areAll(viewItemsProps, new ValidatePredicate(this, name, value));
			return hasValidationPassed;
		}
		#endregion


		#region PropertiesPanel API

		public virtual void setPage(ViewItemProperties.OwnerPage page)
		{
			Iterator iter = _viewItemsProps.iterator();
			while (iter.hasNext())
			{
				ViewItemProperties itemProps = (ViewItemProperties)iter.next();
				itemProps.setPage(page);
			}
		}

		public virtual void setPostponeSubmit(bool val)
		{
			bool isVal = val;
			Iterator iter = _viewItemsProps.iterator();
			while (iter.hasNext())
			{
				ViewItemProperties itemProps = (ViewItemProperties)iter.next();
				itemProps.setPostponeSubmit(isVal);
			}
		}

		public virtual ViewItem[] getViewItems()
		{
			return this._viewItems;
		}
		#endregion

		#region PropertySource Members
		/// <summary>
		/// Returns the editable value of this IPropertySource. 
		        /// </summary>
		public virtual object getEditableValue()
		{
			return this;
		}

		#endregion

		#region MultiItemProps Members

		public virtual object getPropertyValue(FieldPropertyDescriptor desc)
		{
			return getPropertyValue(desc.getDefinition().getName());
		}

		public virtual bool directSetPropertyValue(FieldPropertyDescriptor desc, object value)
		{
			bool ret;
			// Exceptions are shown in an error box and logged, and false is returned, so the
			// caller never sees them thrown.
			try
			{
				ret = directSetPropertyValue(desc.getDefinition().getName(), value);
			}
			catch (System.Exception t)
			{
				UIOperationContext uiOperationContext = getUIOperationContext();
				JUIUtil.openErrorMessageBox(PropertyMessages.PropertyEditingTitle, JTextUtil.getMoreDetails(t, SideBarMessages.InternalError), uiOperationContext.getShell());
				Log.log(Level.SEVERE, "", t);
				return false;
			}
			return ret;
		}

		public virtual bool validate(string name)
		{
			// Revalidates each item's existing value for this field without proposing a new one.
			return validate(getFilteredViewItemProps(name), name, ValidateCurrentValue);
		}

		public virtual void onAfterSubmit(OperationBase callingOp)
		{
			FieldPropertyDescriptor[] allDescs = getFieldPropertyDescriptors();
			int i = 0;
			FieldPropertyDescriptor[] arr = allDescs;
			while (i < arr.Length)
			{
				FieldPropertyDescriptor desc = arr[i];
				desc.onAfterSubmit(this, callingOp);
				i++;
			}
		}

		public virtual bool isPropertySet(object id)
		{
			return false;
		}

		public virtual void resetPropertyValue(object id)
		{
		}
		#endregion

		#region PropertyChangedListener MultiItemProps Members

		public virtual void propertiesModified(ViewItem element, ViewItemProperties props)
		{
			Iterator iter = _propertyChangedListeners.iterator();
			while (iter.hasNext())
			{
				PropertyChangedListener l = (PropertyChangedListener)iter.next();
				l.propertiesModified(element, props);
			}
		}

		public virtual void propertyChanged(PropertyChangedEvent @event)
		{
			// Only single-item events from ViewItemProperties are expected here.
			System.Diagnostics.Debug.Assert(@event.getViewItemChanges().size() == 1);
			// Assert '1' as we need to be here only in the event fired by a single ViewItemsProperties
			Log.finest(new java.lang.StringBuilder("propertyChanged (single - fired by ViewItemProperties) ViewItemChange=").append(@event.getViewItemChanges().get(0)).toString());
			// Changes are queued under the event key so they can be sent in bulk rather than one
			// by one.
			_eventQ.put(@event.key, @event.getViewItemChanges().get(0));
		}

		public virtual void addPropertyChangedListener(PropertyChangedListener l)
		{
			// Removing first keeps each listener registered once. A repeated add moves it to the
			// end.
			_propertyChangedListeners.remove(l); // A listener might already exist
			_propertyChangedListeners.add(l);
		}

		public virtual void removePropertyChangedListener(PropertyChangedListener l)
		{
			_propertyChangedListeners.remove(l);
		}
		#endregion


		public virtual void setShowCommonProps(bool set)
		{
			bool b = set;
			// The next descriptor request rebuilds the caches with the new choice.
			_bCommon = b;
			_bCommonDirty = true;
		}


		public virtual FieldPropertyDescriptor get(string id)
		{
			CountedPropDesc hashCountedPropDesc = ((CountedPropDesc)_allPropDescs.get(id));
			return ((hashCountedPropDesc == null) ? null : hashCountedPropDesc.descriptor);
		}

		public virtual void put(string id, FieldPropertyDescriptor propDesc)
		{
			CountedPropDesc hashCountedPropDesc;

			// Each id may be registered only once. Later items call addRef instead.
			if (_allPropDescs.get(id) != null)
				{
				string message = (new java.lang.StringBuilder()).append("Property descriptor already exists ").append(id).toString();
				throw new java.lang.IllegalArgumentException(message);
				}

			hashCountedPropDesc = new CountedPropDesc();
			hashCountedPropDesc.descriptor = propDesc;
			_allPropDescs.put(id, hashCountedPropDesc);
		}

		public virtual void addRef(string id)
		{
			CountedPropDesc hashCountedPropDesc = ((CountedPropDesc)_allPropDescs.get(id));
			// addRef is valid only after put for the same id.
			if (hashCountedPropDesc == null)
				{
				string message = (new java.lang.StringBuilder()).append("Failed to addRef to nonexistent Property descriptor ").append(id).toString();
				throw new java.lang.IllegalArgumentException(message);
				}
			hashCountedPropDesc.refCount++;
		}

		public virtual ViewItem[] getBreadCrumbs()
		{
			return this.breadCrumbs;
		}

		public virtual void setBreadCrumbs(ViewItem[] breadCrumbs)
		{
			this.breadCrumbs = breadCrumbs;
		}

		internal class HasValuePredicate : java.lang.Object, Predicate
		{
			internal MultiViewItemsProperties _MultiViewItemsProperties;
			private object _name;

			internal HasValuePredicate(MultiViewItemsProperties mvip, object name)
			{
				_MultiViewItemsProperties = mvip;
				_name = name;
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((ViewItemProperties)obj);
			}

			public virtual bool evaluate(ViewItemProperties itemProps)
			{
				BasePropertyUIItem itemField = itemProps.getUIItem((string)_name);
				// Returns false only when the item has the field with no value.
				if ((itemField != null) && (itemField.getFieldValue().hasValue() == false))
				{
					return false;
				}
				return true;
			}
		}

		internal class HasFieldPredicate : java.lang.Object, Predicate
		{
			internal MultiViewItemsProperties _MultiViewItemsProperties;
			private string _name;

			internal HasFieldPredicate(MultiViewItemsProperties mvip, string name)
			{
				_MultiViewItemsProperties = mvip;
				_name = name;
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((ViewItemProperties)obj);
			}

			// check that the viewitem has this field
			public virtual bool evaluate(ViewItemProperties vItmProps)
			{
				if (vItmProps.getUIItem(_name) != null)
				{
					return true;
				}
				return false;
			}
		}

		internal class ValidatePredicate : java.lang.Object, Predicate
		{
			internal MultiViewItemsProperties _MultiViewItemsProperties;
			private string _name;
			private object _value;

			internal ValidatePredicate(MultiViewItemsProperties mvip, string name, object value)
			{
				_MultiViewItemsProperties = mvip;
				_name = name;
				_value = value;
			}

			public virtual bool evaluate(object obj)
			{
				return evaluate((ViewItemProperties)obj);
			}

			public virtual bool evaluate(ViewItemProperties vItmProps)
			{
				BasePropertyUIItem uItem = vItmProps.getUIItem(_name);
				// Callers pass lists filtered by HasFieldPredicate, so uItem is present here.
				return vItmProps.validate(((_value != ValidateCurrentValue) ? _value : uItem.getPropertyValue()), uItem);
				// if not ValidateCurrentValue - it is a new value - use it for validation
				// else - validate the current value of each item
			}
		}

		/// <summary>
		/// Sets one value on each item in turn. When an item fails, the base class uses
		/// getErrorMessage and getDialogsShell to ask the user whether to continue.
		/// </summary>
		internal class SetValueAskContinueOnError : AskContinueOnError
		{
			internal MultiViewItemsProperties _MultiViewItemsProperties;
			private string _name;
			private object _value;

			internal SetValueAskContinueOnError(MultiViewItemsProperties mvip, string caption, string continueQuestion, string name, object value) : base(caption, continueQuestion)
			{
				_MultiViewItemsProperties = mvip;
				_name = name;
				_value = value;
			}

			/* Used as a (Visitor -> double) dispatch pattern */
			protected internal virtual string getErrorMessage(ViewItemProperties vItmProps, System.Exception ex)
			{
				ViewItem itProps = vItmProps.getItem();


				BasePropertyUIItem item = vItmProps.getUIItem(_name);
				string msg;

				// Documents and other items use different message formats. Both are followed by
				// the item's own error text.
				if (itProps is DocumentItem)
				{
					msg = JTextUtil.format(PropertyMessages.UpdatePropertyError, new object[] { itProps.getName(), item.getDisplayName() });
				}
				else
				{
					msg = JTextUtil.format(PropertyMessages.UpdateFolderPropertyError, new object[] { itProps.getName(), item.getDisplayName() });
				}

				string viewItemDisplayError = ResourceProvider.instance(itProps).getEditPropertyErrorMessage(itProps, ex);

				return msg + " " + viewItemDisplayError;
			}

			protected internal override void run(object obj)
			{
				run((ViewItemProperties)obj);
			}

			protected internal virtual void run(ViewItemProperties itemProps)
			{
				itemProps.directSetPropertyValue(_name, _value);
				// run on each doc's ViewItemsProperties
			}

			protected internal override string getErrorMessage(object obj, System.Exception t)
			{
				return getErrorMessage((ViewItemProperties)obj, t);
			}

			protected internal override Shell getDialogsShell()
			{
				// Dialogs are parented to the first item's shell.
				return _MultiViewItemsProperties.getUIOperationContext().getShell();
			}
		}
		public class CountedPropDesc : java.lang.Object
		{
			public FieldPropertyDescriptor descriptor;
			public int refCount;
		}

	}

}
