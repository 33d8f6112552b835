/*
 * Keeps two shared SWT colors, one for title text and one for toolbar separators, which are
 * created once when the class is first initialized and are then read through public static fields.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.daltedor.sharepoint.sidebar;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.toolkit;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.net;
using java.text;
using java.util;
using org.eclipse.core.runtime;
using org.eclipse.jface.resource;
using org.eclipse.jface.viewers;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar.toolkit
{
    public class Colors : java.lang.Object
    {
        [LineNumberTable(new byte[] { 159, 140, 98, 121, 255, 0, 60 })]
        static Colors()
        {
            TITLE_TEXT = new org.eclipse.swt.graphics.Color(getDisplay(), 68, 111, 171);
            TOOLBAR_SEPARATOR = new org.eclipse.swt.graphics.Color(getDisplay(), 165, 185, 220);
        }

        [HideFromJava]
        [LineNumberTable(6)]
        public Colors()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ClassInit()
        {
        }

        [LineNumberTable(8)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static org.eclipse.swt.widgets.Display getDisplay()
        {
            // Returns the display tied to the calling thread rather than a stored one, and SWT
            // gives null for a thread that has no display.
            return org.eclipse.swt.widgets.Display.getCurrent();
        }

        public static org.eclipse.swt.graphics.Color TITLE_TEXT;
        public static org.eclipse.swt.graphics.Color TOOLBAR_SEPARATOR;
    }
}
