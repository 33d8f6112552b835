/*
 * These nested helper classes of JUIUtil tie cleanup, image scaling, font changes, mouse actions
 * and accessible names to SWT widgets. The disposer classes each hold one object and release it
 * from a DisposeListener or Runnable callback, so the object lasts as long as the widget it is
 * attached to. The two image descriptors scale lazily: nothing is scaled until getImageData is
 * called. The busy-job helpers pass a job to JFace's ModalContext as an IRunnableWithProgress,
 * forked onto the default display.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;
using java.lang.reflect;
using java.util;
using org.eclipse.core.net;
using org.eclipse.core.runtime;
using org.eclipse.core.runtime.preferences;
using org.eclipse.jface.action;
using org.eclipse.jface.dialogs;
using org.eclipse.jface.operation;
using org.eclipse.jface.preference;
using org.eclipse.jface.resource;
using org.eclipse.swt;
using org.eclipse.swt.accessibility;
using org.eclipse.swt.custom;
using org.eclipse.swt.events;
using org.eclipse.swt.graphics;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;
using org.eclipse.ui;
using org.eclipse.ui.@internal;
using org.eclipse.ui.dialogs;
using org.eclipse.ui.forms;
using org.eclipse.ui.handlers;
using org.eclipse.ui.part;
using com.daltedor.common.controls;
using com.daltedor.utils;
using java.util.zip;
using Resource = org.eclipse.swt.graphics.Resource;

namespace com.daltedor.common
{
	public partial class JUIUtil : global::java.lang.Object
	{
		internal partial class BusyJobRunnable : SRunnable
		{
			internal partial class JobWithProgress : global::java.lang.Object, IRunnableWithProgress
			{
				/// <summary>
				/// Passes the caller's monitor on unchanged, so progress and cancellation from the
				/// modal context reach the wrapped job.
				/// </summary>
				public virtual void run(IProgressMonitor subMonitor)
				{
					job.run(subMonitor);
				}
			}

			internal class ModalRunnable : SRunnable
			{
				internal JUIUtil.BusyJobRunnable owner;

				private IRunnableWithProgress runnable;

				internal ModalRunnable(JUIUtil.BusyJobRunnable owner, IRunnableWithProgress runnable)
				{
					this.owner = owner;
					this.runnable = runnable;
				}

				public override void unsafeRun()
				{
					// With fork set to true, ModalContext may run the runnable on a separate
					// thread while the default display keeps handling events. The
					// NullProgressMonitor drops any progress the runnable reports.
					ModalContext.run(runnable, true, new NullProgressMonitor(), Display.getDefault());
				}
			}
		}

		/// <summary>
		/// Scaling happens on each getImageData call, not at construction. The wrapped descriptor's
		/// data goes to the one-argument createScaledImageData, which chooses the scale itself.
		/// </summary>
		internal class ScaledImageDescriptor : ImageDescriptor
		{
			private ImageDescriptor descriptor;

			internal ScaledImageDescriptor(ImageDescriptor descriptor)
			{
				this.descriptor = descriptor;
			}

			public override ImageData getImageData()
			{
				ImageData imageData = descriptor.getImageData();
				return JUIUtil.createScaledImageData(imageData);
			}
		}

		/// <summary>
		/// Like ScaledImageDescriptor, but the stored factor is passed through unchanged. For
		/// example, a scale of 2.0 reaches createScaledImageData as 2.0 on every getImageData call.
		/// </summary>
		internal class FactorScaledImageDescriptor : ImageDescriptor
		{
			private ImageDescriptor descriptor;

			private double scale;

			internal FactorScaledImageDescriptor(ImageDescriptor descriptor, double scale)
			{
				this.descriptor = descriptor;
				this.scale = scale;
			}

			public override ImageData getImageData()
			{
				ImageData imageData = descriptor.getImageData();
				return JUIUtil.createScaledImageData(imageData, scale);
			}
		}

		/// <summary>
		/// Attach this to a widget so the resource (image, font, color and so on) is freed through
		/// safeDispose when that widget is disposed, rather than outliving it.
		/// </summary>
		internal class ResourceDisposer : global::java.lang.Object, DisposeListener
		{
			private Resource resource;

			internal ResourceDisposer(Resource resource)
			{
				this.resource = resource;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				JUIUtil.safeDispose(resource);
			}
		}

		/// <summary>
		/// Wraps widget disposal as a Runnable, so any code that accepts a Runnable can choose when
		/// the widget is disposed.
		/// </summary>
		internal class WidgetDisposeRunnable : global::java.lang.Object, Runnable
		{
			private Widget widget;

			internal WidgetDisposeRunnable(Widget widget)
			{
				this.widget = widget;
			}

			public virtual void run()
			{
				JUIUtil.safeDispose(widget);
			}
		}

		internal class EditorDisposer : global::java.lang.Object, DisposeListener
		{
			private ControlEditor editor;

			internal EditorDisposer(ControlEditor editor)
			{
				this.editor = editor;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				// Calls the editor's own dispose directly rather than going through safeDispose,
				// so the editor passed in must be non-null.
				editor.dispose();
			}
		}

		internal class ContributionItemDisposer : global::java.lang.Object, DisposeListener
		{
			private IContributionItem item;

			internal ContributionItemDisposer(IContributionItem item)
			{
				this.item = item;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				item.dispose();
			}
		}

		internal class WidgetDisposer : global::java.lang.Object, DisposeListener
		{
			private Widget widget;

			internal WidgetDisposer(Widget widget)
			{
				this.widget = widget;
			}

			/// <summary>
			/// Does the same work as WidgetDisposeRunnable, but is triggered by another widget's
			/// dispose event, so one widget's lifetime can end another's.
			/// </summary>
			public virtual void widgetDisposed(DisposeEvent e)
			{
				JUIUtil.safeDispose(widget);
			}
		}

		internal class ServiceDisposer : global::java.lang.Object, DisposeListener
		{
			private global::org.eclipse.ui.services.IDisposable disposable;

			internal ServiceDisposer(global::org.eclipse.ui.services.IDisposable disposable)
			{
				this.disposable = disposable;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				disposable.dispose();
			}
		}

		internal class DisposableDisposer : global::java.lang.Object, DisposeListener
		{
			private Disposable disposable;

			internal DisposableDisposer(Disposable disposable)
			{
				this.disposable = disposable;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				disposable.dispose();
			}
		}

		internal class ToolBarManagerDisposer : global::java.lang.Object, DisposeListener
		{
			private ToolBarManager toolBarManager;

			internal ToolBarManagerDisposer(ToolBarManager toolBarManager)
			{
				this.toolBarManager = toolBarManager;
			}

			public virtual void widgetDisposed(DisposeEvent e)
			{
				toolBarManager.dispose();
			}
		}

		internal class FontStyleHandler : JUIUtil.FontHandler
		{
			private bool underline;

			private bool bold;

			private bool italic;

			internal FontStyleHandler(bool underline, bool bold, bool italic)
			{
				this.underline = underline;
				this.bold = bold;
				this.italic = italic;
			}

			/// <summary>
			/// This replaces the whole style instead of adding to it: 1 is SWT.BOLD and 2 is
			/// SWT.ITALIC. For example, bold and italic both true give style 3, and both false give
			/// 0 (normal). Underline is written straight into the platform font record, because
			/// setStyle has no underline flag.
			/// </summary>
			public override void changeFont(FontData fontData)
			{
				fontData.data.lfUnderline = (byte)(underline ? 1 : 0);
				fontData.setStyle((bold ? 1 : 0) | (italic ? 2 : 0));
			}
		}

		/// <summary>
		/// Swaps between two fonts that are supplied from outside. This listener never disposes
		/// either font, so whoever created them must free them.
		/// </summary>
		internal class StyledLinkHoverListener : MouseTrackAdapter
		{
			private Font hoverFont;

			private Font normalFont;

			internal StyledLinkHoverListener(Font hoverFont, Font normalFont)
			{
				this.hoverFont = hoverFont;
				this.normalFont = normalFont;
			}

			public override void mouseEnter(MouseEvent e)
			{
				((Control)((TypedEvent)e).widget).setFont(hoverFont);
			}

			public override void mouseExit(MouseEvent e)
			{
				((Control)((TypedEvent)e).widget).setFont(normalFont);
			}
		}

		internal class StyledLinkClickListener : MouseAdapter
		{
			private Runnable action;

			internal StyledLinkClickListener(Runnable action)
			{
				this.action = action;
			}

			public override void mouseDown(MouseEvent e)
			{
				// Only button 1, the primary button, triggers the action; other buttons do
				// nothing. The action runs on press, not on release.
				if (e.button == 1)
				{
					action.run();
				}
			}
		}

		internal class StyledLinkNameAdapter : AccessibleAdapter
		{
			private StyledLabel label;

			internal StyledLinkNameAdapter(StyledLabel label)
			{
				this.label = label;
			}

			/// <summary>
			/// Reads the label text each time the name is requested, so assistive tools see the
			/// current text rather than the text at construction.
			/// </summary>
			public override void getName(AccessibleEvent e)
			{
				e.result = label.getText();
			}
		}

		internal class FontBoldHandler : JUIUtil.FontHandler
		{
			internal FontBoldHandler()
			{
			}

			/// <summary>
			/// ORs SWT.BOLD into the existing style, so italic is kept. For example, italic (2)
			/// becomes 3.
			/// </summary>
			public override void changeFont(FontData fontData)
			{
				fontData.setStyle(fontData.getStyle() | SWT.BOLD);
			}
		}

		internal class LinkHoverListener : MouseTrackAdapter
		{
			private Font hoverFont;

			private Font normalFont;

			internal LinkHoverListener(Font hoverFont, Font normalFont)
			{
				this.hoverFont = hoverFont;
				this.normalFont = normalFont;
			}

			public override void mouseEnter(MouseEvent e)
			{
				((Control)((TypedEvent)e).widget).setFont(hoverFont);
			}

			public override void mouseExit(MouseEvent e)
			{
				((Control)((TypedEvent)e).widget).setFont(normalFont);
			}
		}

		internal class LinkClickListener : MouseAdapter
		{
			private Runnable action;

			internal LinkClickListener(Runnable action)
			{
				this.action = action;
			}

			public override void mouseDown(MouseEvent e)
			{
				if (e.button == 1)
				{
					action.run();
				}
			}
		}

		internal partial class LinkNameAdapter : AccessibleAdapter
		{
			/// <summary>
			/// The Text widget this adapter describes to accessibility clients.
			/// </summary>
			private Text text;

			internal LinkNameAdapter(Text text)
			{
				this.text = text;
			}
		}
	}
}
