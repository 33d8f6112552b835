/*
 * Builds SWT controls that show a user's presence image, optionally beside a name or profile link,
 * and keeps them in step with an awareness object from a shared static factory.
 * createAwarenessControl first lays out a placeholder image and any name control, then asks the
 * factory for an awareness object. If one is returned, it attaches a PresenceListener for status
 * updates, a right-click context menu adapter and a dispose listener. It also stores the object on
 * the returned control under AwarenessKey. Disposing the returned control disposes the awareness
 * object on a later UI-thread turn.
 */
namespace com.daltedor.sharepoint.sidebar.controls
{
	using System;
	using System.Runtime.CompilerServices;
	using com.daltedor.contentlibrary;
	using JTextUtil = common.JTextUtil;
	using JUIUtil = common.JUIUtil;
	using controls;
	using awareness;
	using toolkit;
	using StyledLabel = com.daltedor.common.controls.StyledLabel;
	using SWT = org.eclipse.swt.SWT;
	using DisposeEvent = org.eclipse.swt.events.DisposeEvent;
	using DisposeListener = org.eclipse.swt.events.DisposeListener;
	using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
	using MouseEvent = org.eclipse.swt.events.MouseEvent;
	using Image = org.eclipse.swt.graphics.Image;
	using Point = org.eclipse.swt.graphics.Point;
	using GridData = org.eclipse.swt.layout.GridData;
	using GridLayout = org.eclipse.swt.layout.GridLayout;
	using Scrollable = org.eclipse.swt.widgets.Scrollable;
	using Text = org.eclipse.swt.widgets.Text;
	using Widget = org.eclipse.swt.widgets.Widget;
	using SWTEventListener = org.eclipse.swt.@internal.SWTEventListener;

	public class AwarenessControl
	{
		public const string AwarenessKey = "--awareness--";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isAvailable()
		{
		// Reports availability only when a factory exists and its initialize() call returns true,
		// so callers can skip building presence widgets entirely.
		if (_awarenessControlFactory != null && _awarenessControlFactory.initialize())
			return true;

		return false;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.eclipse.swt.widgets.Control createAwarenessControl(org.eclipse.swt.widgets.Composite parent, UserInfo userInfo,
		string displayName, bool imageOnly)
		{
		// Convenience overload that uses a plain, non-accessible name control and no link
		// listener.
		return createAwarenessControl(parent, userInfo, displayName, imageOnly, false, null);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.eclipse.swt.widgets.Control createAwarenessControl(org.eclipse.swt.widgets.Composite parent, UserInfo userInfo,
		string displayName, bool imageOnly, bool useAccessibleControl, java.lang.Runnable linkListener)
		{
		// Unless only the image is wanted, a borderless two-column wrapper composite is created so
		// the image and the name sit side by side with no extra margins, and everything below is
		// parented to it.
		if (!imageOnly)
		{
			parent = new org.eclipse.swt.widgets.Composite(parent, 1);
			GridLayout layout = new GridLayout(2, false);
			layout.marginHeight = 0;
			layout.marginWidth = 0;
			parent.setLayout(layout);
		}

		org.eclipse.swt.widgets.Label imageLabel = new org.eclipse.swt.widgets.Label(parent, 1);
		// Starts with the unresolved-presence image; the real status image arrives later through
		// PresenceListener.changed.
		imageLabel.setImage(SidebarImages.getImage("UnresolvedPresence"));

		org.eclipse.swt.widgets.Control myAwarenessControl;
		org.eclipse.swt.widgets.Control linkControl;

		if (imageOnly)
		{
			// In image-only mode the label itself is the returned control, and there is no name
			// control for the listener to update.
			myAwarenessControl = imageLabel;
			linkControl = null;
		}
		else
		{
			// The wrapper composite becomes the returned control, so the stored data, the dispose
			// listener and its lifetime all belong to the wrapper rather than the label.
			myAwarenessControl = parent;
			linkControl = createBCLinkHelper(parent, displayName, useAccessibleControl, linkListener);
			// The image keeps its natural size, and the name takes the remaining horizontal space,
			// which the auto-ellipsis logic later trims to.
			imageLabel.setLayoutData(new GridData(SWT.BEGINNING, SWT.CENTER, false, false));
			linkControl.setLayoutData(new GridData(SWT.FILL, SWT.CENTER, true, false));
		}

		var awareness = _awarenessControlFactory.createAwareness(userInfo);
		// With no awareness object the control keeps the placeholder image and gets no listeners,
		// menu or stored data.
		if (awareness == null)
			return myAwarenessControl;

		var sidebarPart = SideBarViewPart.getSidebarForShell(myAwarenessControl.getShell());
		var listener = new PresenceListener(sidebarPart, imageLabel, linkControl, displayName, myAwarenessControl);
		// The value returned by addAwarenessListeners is handed to JUIUtil.ensureDisposed together
		// with the control, and this registration happens before awareness.init() is called.
		JUIUtil.ensureDisposed(myAwarenessControl, awareness.addAwarenessListeners(listener));
		awareness.init();
		// Storing the awareness object under AwarenessKey lets code holding only the returned
		// control fetch it with getData.
		myAwarenessControl.setData(AwarenessKey, awareness);
		// A single adapter serves both the image and the name, and the menu is always anchored on
		// the image label.
		MouseAdapter adapter = new ContextMenuMouseAdapter(awareness, imageLabel);

		imageLabel.addMouseListener(adapter);
		if (linkControl != null)
		{
            linkControl.addMouseListener(adapter);
		}

		// Disposing the wrapper also disposes its children, so one listener on the returned
		// control covers both layouts.
		myAwarenessControl.addDisposeListener(new AwarenessDisposeListener(awareness));

		return myAwarenessControl;
		}

		/// <summary>
		/// create link and bind the linkListener or dialog be created
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static org.eclipse.swt.widgets.Control createBCLinkHelper(org.eclipse.swt.widgets.Composite parent, string displayName, bool useAccessibleControl, java.lang.Runnable linkListener)
		{
		// A clickable link is made only when there is both a listener and a non-empty name, and
		// its tooltip is Messages.ShowFullProfile formatted with the name. Otherwise a plain name
		// control is returned even if a listener was given.
		if (linkListener != null && JTextUtil.notEmpty(displayName))
		{
			String toolTipText = JTextUtil.format(Messages.ShowFullProfile, new object[] { displayName });
			if (useAccessibleControl)
			{
				return JUIUtil.createLink(parent, displayName, toolTipText, linkListener);
			}
			return JUIUtil.createStyledLink(parent, displayName, toolTipText, linkListener);
		}

		org.eclipse.swt.widgets.Scrollable nameControl;
			// The accessible variant uses a Text widget, and the default uses a StyledLabel.
			if (useAccessibleControl)
			nameControl = new Text(parent, 9);
		else
		{
			nameControl = new StyledLabel(parent, 1);
		}

		// With an empty name the control stays blank and gets no tooltip or ellipsis, leaving it
		// free for PresenceListener to fill with the status message.
		if (JTextUtil.notEmpty(displayName))
		{
			JUIUtil.setText(nameControl, displayName);
			nameControl.setToolTipText(displayName);

			// Ellipsis setup is deferred with asyncExec so it runs after the current UI work
			// rather than during construction.
			JUIUtil.asyncExec(new AutoEllipsisRunnable(nameControl, displayName));
		}

		return nameControl;

		}

        public AwarenessControl()
        { 
        }

		 static AwarenessControl()
		 {
			 // The factory is read once per type initialisation, and every static method here
			 // shares it.
			 _awarenessControlFactory = RootAwarenessControlFactory.instance;
		 }
        
            private static com.daltedor.sharepoint.sidebar.awareness.IAwarenessControlFactory _awarenessControlFactory;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static org.eclipse.swt.widgets.Control createAwarenessControl(org.eclipse.swt.widgets.Composite parent, UserInfo userInfo, bool onlyImage)
            {
                bool flag = onlyImage;
                // Unlike the other overloads this one checks availability itself, returning null
                // when presence is unavailable. It passes a null name, so the name control will
                // show the status message.
                return !AwarenessControl.isAvailable() ? null : AwarenessControl.createAwarenessControl(parent, userInfo, (string)null, flag);
            }

            #region inner classes
            /// <summary>
            /// Receives status changes from the awareness object and copies the image and message
            /// onto the widgets captured at creation.
            /// </summary>
            internal class PresenceListener : com.daltedor.sharepoint.sidebar.awareness.IAwarenessListener.Adapter
            {
                private org.eclipse.swt.widgets.Label imageControl;
                private org.eclipse.swt.widgets.Control displayNameControl;
                private string displayName;
                private org.eclipse.swt.widgets.Control awarenessControl;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal PresenceListener(SideBarViewPart sidebarPart, org.eclipse.swt.widgets.Label imageLabel, org.eclipse.swt.widgets.Control linkControl, string displayName, org.eclipse.swt.widgets.Control awarenessControl)
                    : base(sidebarPart)
                {
                    this.imageControl = imageLabel;
                    this.displayNameControl = linkControl;
                    this.displayName = displayName;
                    this.awarenessControl = awarenessControl;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public override void changed(object criteria, string status, string statusMessage, org.eclipse.swt.graphics.Image image)
                {
                    // Status updates can arrive after the widgets are gone, so a disposed image
                    // label ends the update.
                    if (imageControl.isDisposed())
                    {
                        return;
                    }
                    // A null status message becomes an empty string so both the tooltip and the
                    // text always get a non-null value.
                    string text = JTextUtil.nullToEmpty(statusMessage);
                    imageControl.setImage(image);
                    imageControl.setToolTipText(text);
                    // When no name was given, the name control shows the status instead. For
                    // example, a null displayName with the message "Away" puts "Away" in both the
                    // name text and its tooltip. The wrapper's parent is then re-laid out, since
                    // the text width changed.
                    if (displayNameControl != null && JTextUtil.IsNullOrEmpty(displayName))
                    {
                        JUIUtil.setText(displayNameControl, text);
                        displayNameControl.setToolTipText(text);
                        awarenessControl.getParent().layout(true, true);
                    }
                    else
                    {
                        // Otherwise only the image changed, so re-laying out the image's own
                        // parent is enough.
                        imageControl.getParent().layout(true, true);
                    }
                }
            }


            internal class ContextMenuMouseAdapter : org.eclipse.swt.events.MouseAdapter
            {
                private com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness;
                private org.eclipse.swt.widgets.Label imageLabel;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal ContextMenuMouseAdapter(com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness, org.eclipse.swt.widgets.Label imageLabel)
                {
                    this.awareness = awareness;
                    this.imageLabel = imageLabel;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public override void mouseDown(MouseEvent e)
                {
                    // Button 3 is the secondary (usually right) mouse button. The click position
                    // is relative to the widget that was clicked, though the menu is shown for the
                    // image label.
                    if (e.button == 3)
                    {
                        this.awareness.showContextMenu(this.imageLabel, new org.eclipse.swt.graphics.Point(e.x, e.y));
                    }
                }
            }


            internal class AwarenessDisposeListener : java.lang.Object, org.eclipse.swt.events.DisposeListener
            {
                private com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal AwarenessDisposeListener(com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness)
                {
                    this.awareness = awareness;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public virtual void widgetDisposed(org.eclipse.swt.events.DisposeEvent e)
                {

                    // The awareness object is disposed on a later UI-thread turn through
                    // asyncExec, not inside the dispose notification itself.
                    JUIUtil.asyncExec(new AwarenessDisposeRunnable(this.awareness));
                }



                internal class AwarenessDisposeRunnable : java.lang.Object, java.lang.Runnable
                {
                    private com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness;

                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    internal AwarenessDisposeRunnable(com.daltedor.sharepoint.sidebar.awareness.IAwareness awareness)
                    {
                        this.awareness = awareness;
                    }

                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    public virtual void run()
                    {

                        // Runs after the owning control's dispose event has completed.
                        this.awareness.dispose();
                    }
                }
            }


            internal class AutoEllipsisRunnable : java.lang.Object, java.lang.Runnable
            {
                private org.eclipse.swt.widgets.Control nameControl;
                private string displayName;

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                internal AutoEllipsisRunnable(org.eclipse.swt.widgets.Control nameControl, string displayName)
                {
                    this.nameControl = nameControl;
                    this.displayName = displayName;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public virtual void run()
                {

                    // The name control may be disposed before this deferred task runs, so ellipsis
                    // handling is added only while it still exists.
                    if (JUIUtil.notDisposed(this.nameControl))
                    {
                        AutoEllipsisListener.addAutoEllipsis(this.nameControl, this.displayName);
                    }
                }
            }
            #endregion
        }
    }
