/*
 * Holds a dialog's button labels and, at the same index, the id each button stands for;
 * AskContinueDialog reads both arrays and also passes the last id to the dialog.
 */
namespace com.daltedor.common.patterns
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;
    using global::ikvm.@internal;

    using java.util;
    using java.io;
    using java.lang;


    public class ButtonsInfo : java.lang.Object
    {
        public string[] buttons;

        /// <summary>
        /// Stored as given, neither copied nor checked against buttons.
        /// </summary>
        public int[] buttonIds;

        // Modifiers: public
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
		{
			159, 140, 66, 137, 104, 104
		})]
        public ButtonsInfo(string[] buttons, int[] buttonIds)
        {
            this.buttons = buttons;
            this.buttonIds = buttonIds;
        }
    }
}
