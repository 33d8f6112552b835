/*
 * Presents a document's retention label as a sidebar drop-down and applies the chosen label. The
 * constructor loads the site's compliance labels, with an empty label first. Picking an entry
 * stores the label in _modifiedValue and clears _isApplied. On submit, the descriptor sets
 * _isApplied again and, if a label was picked, gives the submitting operation a handler that
 * inserts a SetLabelOperation into its chain of follow-up operations. The transformer and text
 * handler derive the list texts from the same _labels list, so list positions and label indices
 * line up.
 */
using java.lang;
using java.util;
using com.daltedor.common;
using com.daltedor.common.collections;
using com.daltedor.sharepoint.sidebar.operations;
using com.daltedor.contentlibrary;
using com.daltedor.contentlibrary.metadata;
using com.daltedor.sharepoint.sidebar.actions;
using com.daltedor.sharepoint.sidebar.@internal.actions;
using com.daltedor.sharepoint.view;

namespace com.daltedor.sharepoint.sidebar.properties
{
	public class RetentionLabelUIItem : DropDownPropertyUIItem
	{
		/// <summary>
		/// Index 0 holds the empty label and the site's labels follow it, so a combo index maps
		/// straight to a label here.
		/// </summary>
		private List _labels;
		private ILabel _modifiedValue;
		/// <summary>
		/// Starts true and becomes true again on submit; setValue clears it, so isUIModified is
		/// true only between a pick and the next submit.
		/// </summary>
		private bool _isApplied;

		internal class RetentionLabelPropertyDescriptor : SidebarComboBoxPropertyDescriptor
		{
			internal RetentionLabelUIItem _uiItem;

			internal static RetentionLabelUIItem getUIItem(RetentionLabelPropertyDescriptor descriptor)
			{
				return descriptor._uiItem;
			}

			internal RetentionLabelPropertyDescriptor(RetentionLabelUIItem uiItem, ChoicePropertyUIItem propertyItem, ChoiceFieldDefinition definition, FieldValue fieldValue)
				: base(propertyItem, definition, fieldValue)
			{
				_uiItem = uiItem;
			}

			public override bool isEditable()
			{
				return SetLabelOperation.isEnabled(_uiItem.getItem().asArray());
			}

			public override void onAfterSubmit(MultiViewItemsProperties owner, OperationBase callingOp)
			{
				// This runs even when nothing was picked, which resets the modified state.
				RetentionLabelUIItem.setApplied(_uiItem, true);
				if (RetentionLabelUIItem.getModifiedValue(_uiItem) != null)
				{
					callingOp.setOperationHandler((OperationEventHandler) new SetLabelChainHandler(this, owner));
				}
			}

			internal class SetLabelChainHandler : OperationEventHandler.Adapter
			{
				internal OperationBase _nextOp;

				internal RetentionLabelPropertyDescriptor _descriptor;

				internal SetLabelChainHandler(RetentionLabelPropertyDescriptor descriptor, MultiViewItemsProperties properties)
				{
					_descriptor = descriptor;
					// The label operation is built once, from the label picked at that moment and
					// every view item of the submitted properties.
					_nextOp = new SetLabelOperation(RetentionLabelPropertyDescriptor.getUIItem(descriptor).getSideBarViewPart(), RetentionLabelUIItem.getModifiedValue(RetentionLabelPropertyDescriptor.getUIItem(descriptor)), properties.getViewItems());
				}

				/// <summary>
				/// For example, if the submit is followed by a check-out, the first call returns
				/// the label operation and keeps the check-out pending. A later call that finds no
				/// next operation, or only a refresh, returns the check-out and clears the pending
				/// slot. From then on the adapter's result is passed through unchanged.
				/// </summary>
				public override OperationBase onGetNextOperation(OperationBase op)
				{
					OperationBase operationBase = base.onGetNextOperation(op);
					if (_nextOp == null)
					{
						return operationBase;
					}
					if (operationBase == null)
					{
						// If the adapter supplies no next operation, the one the operation itself
						// reports is used.
						operationBase = OperationBase.invokeOnGetNextOperation(op);
					}
					// A check-out that follows (a check-in that keeps the document checked out) waits:
					// the label operation is returned now, while the document is checked in, and the
					// check-out is held back, to run at the next step instead.
					if (operationBase is CheckOutOperation)
					{
						OperationBase nextOp = operationBase;
						operationBase = _nextOp;
						_nextOp = nextOp;
					}
					if (operationBase == null || operationBase is RefreshOperation)
					{
						operationBase = _nextOp;
						_nextOp = null;
					}
					return operationBase;
				}
			}
		}

		internal class LabelTextTransformer : Object, Transformer
		{
			internal RetentionLabelUIItem _uiItem;

			internal LabelTextTransformer(RetentionLabelUIItem uiItem)
			{
				_uiItem = uiItem;
			}

			public virtual string transform(ILabel val)
			{
				return SetLabelOperation.getRetentionLabelActionText(val);
			}

			public virtual object transform(object obj)
			{
				return transform((ILabel) obj);
			}
		}

		internal class LabelTextHandler : Object, DropDownCombo.TextHandler
		{
			internal RetentionLabelUIItem _uiItem;

			internal LabelTextHandler(RetentionLabelUIItem uiItem)
			{
				_uiItem = uiItem;
			}

			public virtual string getTextFromList(string text, int ind)
			{
				// An index outside the list keeps the typed text, and a label with no display text
				// falls back to the JTextUtil default.
				return (ind >= 0 && ind < RetentionLabelUIItem.getLabels(_uiItem).size()) ? JTextUtil.valOrDefault(((ILabel) RetentionLabelUIItem.getLabels(_uiItem).get(ind)).getDisplayText(), JTextUtil.__n428b741bc83a852b296f645f) : text;
			}
		}

		public RetentionLabelUIItem(Field fieldInfo, ViewItemProperties owner)
			: base(fieldInfo, owner)
		{
			_isApplied = true;
			_labels = JColl.collect((object[]) _owner.getItem().getSite().GetComplianceLabels());
			// Putting the empty label at index 0 makes a null selection in setValue resolve to "no
			// label".
			_labels.add(0, SetLabelOperation.EmptyRetentionLabel);
		}

		internal static ILabel getModifiedValue(RetentionLabelUIItem uiItem)
		{
			return uiItem._modifiedValue;
		}

		internal static void setApplied(RetentionLabelUIItem uiItem, bool applied)
		{
			uiItem._isApplied = applied;
		}

		protected internal override FieldPropertyDescriptor createPropertyDescriptor()
		{
			return new RetentionLabelPropertyDescriptor(this, this, (ChoiceFieldDefinition) this._fieldDefinition, this._fieldValue);
		}

		public override bool isUIModified()
		{
			int num;
			if (_isApplied)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			return num != 0;
		}

		public override void setValue(object value)
		{
			// The value is an int array whose first entry is the selected index; for example {2}
			// picks the second site label.
			_modifiedValue = (ILabel) this._labels.get((value != null) ? ((int[]) value)[0] : 0);
			this._isApplied = false;
			// Each pick is recorded as a trackable action for this item.
			TrackableAction.register(ActionInformation.ActionNames.ckw, ActionInformation.ActionType.clq, ActionInformation.ActionAttribute.ckg, new BaseViewItem[] { this.getItem() });
		}

		public override object getPropertyValue()
		{
			// Until submit, the picked label's display text is shown in place of the stored field
			// value.
			if (_modifiedValue != null)
			{
				return getPropertyValue(new string[]
				{
					_modifiedValue.getDisplayText()
				});
			}
			return base.getPropertyValue();
		}

		public override string[] getChoicesWrapperValue(ChoiceFieldDefinition desc, string curChoiceVal)
		{
			// Choice texts come from SetLabelOperation in _labels order, so index i in the editor
			// is label i.
			List labelTexts = JColl.collect((Iterable) this._labels, (Transformer) new LabelTextTransformer(this));
			return this.convertValuesInternally((object[]) labelTexts.toArray((object[]) new string[0]), desc, curChoiceVal);
		}

		protected internal override void setCustomValue(string value)
		{
			// A null or empty value is replaced by the same default text the text handler uses.
			base.setCustomValue(JTextUtil.valOrDefault(value, JTextUtil.__n428b741bc83a852b296f645f));
		}

		public override void customizeEditorControl(DropDownCombo editor)
		{
			base.customizeEditorControl(editor);
			editor.setIgnoreListSize(true);
			editor.setTextHandler(new LabelTextHandler(this));
		}

		internal static List getLabels(RetentionLabelUIItem uiItem)
		{
			return uiItem._labels;
		}
	}
}
