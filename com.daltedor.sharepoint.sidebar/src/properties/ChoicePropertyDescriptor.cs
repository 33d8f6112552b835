/*
 * Supplies the cell editor for a choice field property by building a ChoiceCellEditor from the
 * owner, display name and choice definition, and attaches the descriptor's validator when one is
 * set.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	using global::com.daltedor.contentlibrary.metadata;
	using global::org.eclipse.jface.viewers;
	using global::org.eclipse.swt;
	using global::org.eclipse.swt.widgets;


	public class ChoicePropertyDescriptor : FieldPropertyDescriptor
	{
		private readonly ChoiceFieldDefinition _desc;

		public ChoicePropertyDescriptor(BasePropertyUIItem owner, ChoiceFieldDefinition description)
			: base(owner)
		{
			_desc = description;
		}

		protected internal override CellEditor createPropertyEditorImpl(Composite parent)
		{
			ChoiceCellEditor choiceCellEditor = new ChoiceCellEditor(_owner, parent, 8, getDisplayName(), _desc);
			if (getValidator() != null)
			{
				((CellEditor)choiceCellEditor).setValidator(getValidator());
			}
			return choiceCellEditor;
		}
	}
}
