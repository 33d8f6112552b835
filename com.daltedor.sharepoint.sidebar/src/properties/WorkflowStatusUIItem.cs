/*
 * Presents a workflow status choice field as a drop-down property. getPropertyValue reads the
 * first stored choice string and turns it into a numeric selection. createPropertyDescriptor
 * attaches a label provider that gets those selection objects back and asks its base class for
 * their text, using the field definition's choices. getDisplayName hands formatting to the
 * ValueFormatter.
 */
using System;
using System.Runtime.CompilerServices;
using com.daltedor.contentlibrary.metadata;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using org.eclipse.jface.viewers;
using org.eclipse.ui.views.properties;

namespace com.daltedor.sharepoint.sidebar.properties {
    public class WorkflowStatusUIItem : DropDownPropertyUIItem {
        [LineNumberTable(new byte[] { 159, 138, 66, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WorkflowStatusUIItem(Field fieldInfo, ViewItemProperties owner)
            : base(fieldInfo, owner) {
        }

        [LineNumberTable(new byte[] { 159, 137, 98, 119, 124, 111 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object getPropertyValue() {
            // The casts require _fieldValue to hold a ChoiceValue whose value is a string array;
            // only its first entry is read.
            var array = (string[]) ((ChoiceValue) _fieldValue).getValue();
            // A null array, an empty array, a null first entry or an entry that is only whitespace
            // all give selection -1, meaning nothing is chosen.
            if (array == null || array.Length == 0 || array[0] == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(array[0])) == 0)
                return new SidebarComboBoxCellEditor.DropDownValue(-1, "");
            // Surrounding spaces are trimmed, so " 3 " gives selection 3; a non-numeric entry
            // makes parseInt throw NumberFormatException.
            return new SidebarComboBoxCellEditor.DropDownValue(java.lang.Integer.parseInt(java.lang.String.instancehelper_trim(array[0])), "");
        }

        [LineNumberTable(new byte[] { 159, 135, 98, 109, 105, 125 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override FieldPropertyDescriptor createPropertyDescriptor() {
            var choiceFieldDefinition = (ChoiceFieldDefinition) _fieldDefinition;
            var choicePropertyDescriptor = new ChoicePropertyDescriptor((this), choiceFieldDefinition);
            choicePropertyDescriptor.setLabelProvider(
                new DropDownLabelProvider((string[]) choiceFieldDefinition.getChoices(true)));
            return choicePropertyDescriptor;
        }

        [LineNumberTable((ushort) 52)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string getDisplayName(ValueFormatter formatter) {
            return formatter.getWorkflowStatusDisplayName(this);
        }

        internal class DropDownLabelProvider : ComboBoxLabelProvider {
            [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
            internal static bool assertionsDisabled;

            [LineNumberTable((ushort) 35)]
            static DropDownLabelProvider() {
                // The type check in getText runs only when Java assertions are enabled for
                // WorkflowStatusUIItem.
                assertionsDisabled = !ClassLiteral<WorkflowStatusUIItem>.Value.desiredAssertionStatus();
            }

            [LineNumberTable(new byte[] { 159, 133, 162, 106 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DropDownLabelProvider(string[] values)
                : base(values) {
            }

            [LineNumberTable(new byte[] { 159, 131, 66, 123, 104 })]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string getText(object element) {
                if (!assertionsDisabled && !(element is SidebarComboBoxCellEditor.DropDownValue)) {
                    throw new AssertionError();
                }

                var dropDownValue = (SidebarComboBoxCellEditor.DropDownValue) element;
                // The selection is boxed as a Java Integer, and the base provider looks up the
                // text for that index.
                return base.getText(java.lang.Integer.valueOf(dropDownValue.selection));
            }
        }
    }
}
