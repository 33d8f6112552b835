/*
 * Edits a choice property through a dialog, using the field definition and display name given at
 * construction. When the base editor asks for the dialog, openDialogBox opens a ChoiceDialog
 * seeded with the current value and the owner's validator. The owning item must be a
 * ChoicePropertyUIItem, because it is cast to that type there. The static constructor runs
 * BaseDialogEditor.ClassInit first.
 */
namespace com.daltedor.sharepoint.sidebar.properties
{
	public class ChoiceCellEditor : global::com.daltedor.sharepoint.sidebar.properties.BaseDialogEditor
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		private global::System.String _propertyName;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition _desc;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 162, 108, 105, 105 })]
		public ChoiceCellEditor(global::com.daltedor.sharepoint.sidebar.properties.BasePropertyUIItem owner, global::org.eclipse.swt.widgets.Composite parent, int style, global::System.String displayName, global::com.daltedor.contentlibrary.metadata.ChoiceFieldDefinition description)
			: base(owner, parent, style)
		{
			this._propertyName = displayName;
			this._desc = description;
		}
		
		/// <summary>
		/// Builds the dialog from the editor window's shell, the choice definition, the display
		/// name, the current value, the owner's validator and the owner cast to
		/// ChoicePropertyUIItem, which throws InvalidCastException for any other owner type; the
		/// result comes from getValue(dialog, null).
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 130, 127, 28 })]
		protected internal override object openDialogBox(global::org.eclipse.swt.widgets.Control cellEditorWindow)
		{
			// Makes sure ChoiceDialog's class setup has run before the dialog is constructed.
			global::com.daltedor.sharepoint.sidebar.properties.ChoiceDialog.ClassInit();
			global::com.daltedor.sharepoint.sidebar.properties.ChoiceDialog dialog = new global::com.daltedor.sharepoint.sidebar.properties.ChoiceDialog(this.getShellForEditorDialog(cellEditorWindow), _desc, _propertyName, base.getValue(), this.getOwner().getValidator(), (global::com.daltedor.sharepoint.sidebar.properties.ChoicePropertyUIItem) this.getOwner());
			return this.getValue(dialog, null);
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static ChoiceCellEditor() => global::com.daltedor.sharepoint.sidebar.properties.BaseDialogEditor.ClassInit();
	}
}
