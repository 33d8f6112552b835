namespace com.daltedor.sharepoint.sidebar.properties
{
	using JUIUtil = com.daltedor.common.JUIUtil;
	using Predicate = com.daltedor.common.collections.Predicate;
	using Field = com.daltedor.contentlibrary.metadata.Field;
	using MetadataItem = com.daltedor.contentlibrary.metadata.MetadataItem;
	using ViewItem = com.daltedor.sharepoint.view.ViewItem;
	using IValidator = com.daltedor.utils.validation.IValidator;

	/// <summary>
	/// The property UI items of one view item, keyed by field name. Descriptors are shared through
	/// the multi-item owner so several selected items show one row per common field. Setting a
	/// value stores it in the field (submitting it at once only when submitting is not
	/// postponed) and tells the listeners.
	/// </summary>
	public class ViewItemProperties : java.lang.Object, PropertyChangedProvider
	{
		/// <summary>The page (panel or dialog) that shows these properties.</summary>
		public interface OwnerPage
		{
		}

		/// <summary>Properties of an item without UI items, used to build single items for display.</summary>
		public class Minimal : ViewItemProperties
		{
			public Minimal(ViewItem item) : base(item)
			{
			}
		}

		private readonly ViewItem _item;
		private readonly java.util.Map _uiItems = new java.util.LinkedHashMap();
		private readonly java.util.List _listeners = new java.util.ArrayList();
		private OwnerPage _page;
		// Values are submitted by the form's save operations unless the owner asks for each value
		// to be submitted as soon as it is set.
		private bool _postponeSubmit = true;
		private bool _modified;

		protected internal ViewItemProperties(ViewItem item)
		{
			_item = item;
		}

		public ViewItemProperties(ViewItem item, Predicate filter, IMultiProps multiProps) : this(item)
		{
			MetadataItem metadata = ViewItem.getMetadata(item);
			Field[] fields = metadata == null ? null : metadata.getFields();
			if (fields == null)
			{
				return;
			}
			foreach (Field field in fields)
			{
				if (field == null || (filter != null && !filter.evaluate(field)))
				{
					continue;
				}
				BasePropertyUIItem uiItem = PropertyUIItemFactory.Create(field, this);
				if (uiItem == null)
				{
					continue;
				}
				string name = field.getDefinition().getName();
				_uiItems.put(name, uiItem);
				if (multiProps != null)
				{
					FieldPropertyDescriptor shared = multiProps.get(name);
					if (shared == null)
					{
						multiProps.put(name, uiItem.getPropertyDescriptor());
					}
					else
					{
						uiItem._descriptor = shared;
					}
					multiProps.addRef(name);
				}
			}
		}

		public virtual ViewItem getItem()
		{
			return _item;
		}

		public virtual BasePropertyUIItem getUIItem(string name)
		{
			return name == null ? null : (BasePropertyUIItem)_uiItems.get(name);
		}

		public virtual object getPropertyValue(object name)
		{
			BasePropertyUIItem uiItem = getUIItem((string)name);
			return uiItem == null ? null : uiItem.getPropertyValue();
		}

		public virtual UIOperationContext getUIOperationContext()
		{
			SideBarViewPart sidebar = SideBarViewPart.getActiveSideBarViewPart();
			return sidebar == null ? null : sidebar.getUIOperationCtx();
		}

		public virtual void setPage(OwnerPage page)
		{
			_page = page;
		}

		public virtual OwnerPage getPage()
		{
			return _page;
		}

		public virtual void setPostponeSubmit(bool postpone)
		{
			_postponeSubmit = postpone;
		}

		public virtual bool isModified()
		{
			return _modified;
		}

		/// <summary>Marks the properties edited (or not); listeners hear about a new edit.</summary>
		public virtual void setModififed(bool modified, BasePropertyUIItem changedItem)
		{
			bool wasModified = _modified;
			_modified = modified;
			if (modified && !wasModified)
			{
				java.util.Iterator it = new java.util.ArrayList(_listeners).iterator();
				while (it.hasNext())
				{
					((PropertyChangedListener)it.next()).propertiesModified(_item, this);
				}
			}
		}

		/// <summary>
		/// Runs the field's validator on value as the field would take it (the editor's value
		/// decoded, as directSetPropertyValue sets it); an invalid value is reported to the user
		/// and refused.
		/// </summary>
		public virtual bool validate(object value, BasePropertyUIItem uiItem)
		{
			if (uiItem == null)
			{
				return false;
			}
			IValidator validator = uiItem.getValidator();
			if (validator == null || validator.isValid(uiItem.decodeValueWithoutDeleted(value), null, null))
			{
				return true;
			}
			string error = validator.getErrorMessage();
			UIOperationContext ctx = getUIOperationContext();
			JUIUtil.openErrorMessageBox(PropertyMessages.PropertyEditingTitle, error, ctx == null ? null : ctx.getShell());
			return false;
		}

		/// <summary>
		/// Stores value into the named field. Returns false when the item has no such field;
		/// failures are reported to the UI item and thrown on.
		/// </summary>
		public virtual bool directSetPropertyValue(string name, object value)
		{
			BasePropertyUIItem uiItem = getUIItem(name);
			if (uiItem == null)
			{
				return false;
			}
			object decoded = uiItem.decodeValueWithoutDeleted(value);
			if (decoded == null)
			{
				return true;
			}
			try
			{
				uiItem.setValue(decoded);
				if (!_postponeSubmit)
				{
					MetadataItem metadata = ViewItem.getMetadata(_item);
					if (metadata != null && metadata.isDirty())
					{
						metadata.submit();
					}
				}
			}
			catch (System.Exception ex)
			{
				uiItem.handleFailure(decoded, ex);
				throw;
			}
			setModififed(true, uiItem);
			uiItem.postSetValueUIOperation(decoded);
			firePropertyChanged(new PropertyChangedEvent(_item, uiItem.getField().getDefinition(), PropertyChangedEventType.PropertyChanged, decoded));
			return true;
		}

		public virtual void addPropertyChangedListener(PropertyChangedListener l)
		{
			_listeners.remove(l);
			_listeners.add(l);
		}

		public virtual void removePropertyChangedListener(PropertyChangedListener l)
		{
			_listeners.remove(l);
		}

		public virtual void firePropertyChanged(PropertyChangedEvent e)
		{
			java.util.Iterator it = new java.util.ArrayList(_listeners).iterator();
			while (it.hasNext())
			{
				((PropertyChangedListener)it.next()).propertyChanged(e);
			}
		}
	}
}
