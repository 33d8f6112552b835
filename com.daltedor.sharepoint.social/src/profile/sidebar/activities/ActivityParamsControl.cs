/*
 * Renders an activity template and its parameters as a wrapping styled label in which some
 * parameter ranges are clickable or draw inline images. The constructor builds the text and style
 * ranges with ActivityParamsComposer and keeps the ranges in _paramRanges. It then works out the
 * row limits and attaches the tooltip, auto-ellipsis and nested listeners. The line-style listener
 * merges _paramRanges with highlight styles, the mouse listeners hit-test them to set the cursor
 * and dispatch clicks, and the paint listener draws the image ranges among the styles it is given.
 * computeSize clamps the height to the row limits, and subclasses hook in through onLinkClicked
 * and getActionsControl.
 */
using System;
using Obvaro.SDK.Social.Internal;
using com.daltedor.utils;
using SimpleCustomToolTip = com.daltedor.common.jface.SimpleCustomToolTip;
using AutoEllipsisListener = com.daltedor.sharepoint.sidebar.toolkit.AutoEllipsisListener;
using ParamRange = com.daltedor.sharepoint.social.profile.sidebar.activities.ranges.ParamRange;
using PeopleUtils = Obvaro.SDK.Social.Internal.PeopleUtils;
using ActivityParamsComposer = com.daltedor.sharepoint.social.profile.sidebar.activities.@params.ActivityParamsComposer;
using Cursor = org.eclipse.swt.graphics.Cursor;
using Event = org.eclipse.swt.widgets.Event;
using GridData = org.eclipse.swt.layout.GridData;
using Point = org.eclipse.swt.graphics.Point;
using StyleRange = org.eclipse.swt.custom.StyleRange;
using Control = org.eclipse.swt.widgets.Control;
using ImageRange = com.daltedor.sharepoint.social.profile.sidebar.activities.ranges.ImageRange;
using PaintObjectEvent = org.eclipse.swt.custom.PaintObjectEvent;
using PaintObjectListener = org.eclipse.swt.custom.PaintObjectListener;
using GC = org.eclipse.swt.graphics.GC;
using Image = org.eclipse.swt.graphics.Image;
using SWT = org.eclipse.swt.SWT;
using Composite = org.eclipse.swt.widgets.Composite;
using HighlightListener = com.daltedor.common.HighlightListener;
using LineStyleEvent = org.eclipse.swt.custom.LineStyleEvent;
using MouseEvent = org.eclipse.swt.events.MouseEvent;
using MouseAdapter = org.eclipse.swt.events.MouseAdapter;
using MouseMoveListener = org.eclipse.swt.events.MouseMoveListener;
using ClickableRange = com.daltedor.sharepoint.social.profile.sidebar.activities.ranges.ClickableRange;
using Math1 = System.Math;
using SideBarViewPart = com.daltedor.sharepoint.sidebar.SideBarViewPart;
using Constants = com.daltedor.sharepoint.sidebar.Constants;
using ToolTip = com.daltedor.common.jface.window.ToolTip;
using TightContainer = com.daltedor.common.controls.TightContainer;
using SocialConfiguration = com.daltedor.sharepoint.sidebar.extensions.SocialConfiguration;
using IllegalArgumentException = java.lang.IllegalArgumentException;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{

	public partial class ActivityParamsControl : com.daltedor.common.controls.StyledLabel, Highlightable
	{
        internal class ImagePaintListener : PaintObjectListener
        {

            internal ActivityParamsControl owner;

            internal ImagePaintListener(ActivityParamsControl owner)
                
            {
                this.owner = owner;
            }
            /// <summary>
            /// Only ImageRange styles are painted here; every other style range passed in is
            /// ignored.
            /// </summary>
            public virtual void paintObject(PaintObjectEvent @event)
            {
                GC gc = @event.gc;
                StyleRange styleRange = @event.style;
                ImageRange imageRange = styleRange as ImageRange;
                if (imageRange != null)
                {
                    Image image = imageRange.getImage();
                    int x = @event.x;
                    // Puts the image on the text baseline: the line's ascent minus the range's own
                    // metrics ascent. For example, a line ascent of 12 and an image ascent of 16
                    // draw the image 4 pixels above the event y.
                    int y = @event.y + @event.ascent - styleRange.metrics.ascent;
                    gc.drawImage(image, x, y);
                }
            }
        }
		/// <summary>Makes sure the class is initialized before the first control is built.</summary>
		internal static void ClassStaticsInitializer()
		{
		}

		internal partial class RichToolTip : ToolTip
		{
            internal partial class ToolTipParamsControl : ActivityParamsControl
            {

                internal ActivityParamsControl.RichToolTip toolTipOwner;

                private ToolTip toolTip;

                /// <summary>The text shown inside the tooltip; a click on one of its links hides the tooltip.</summary>
                internal ToolTipParamsControl(ActivityParamsControl.RichToolTip toolTipOwner, Composite parent, int style, string templateText, IActivityParam[] @params, int minRowsNumber, int maxRowsNumber, int maxHeight, IActivityParamsProvider tooltipParam, bool createHover, ToolTip toolTip)
                    : base(parent, style, templateText, @params, minRowsNumber, maxRowsNumber, maxHeight, tooltipParam, createHover)
                {
                    this.toolTipOwner = toolTipOwner;
                    this.toolTip = toolTip;
                }

                protected internal override void onLinkClicked()
                {
                    // Hiding the tooltip after a click stops it staying open over whatever the
                    // click opened.
                    this.toolTip.hide();
                }
            }

            internal ActivityParamsControl owner;
            
            private SideBarViewPart sideBar;
            
            private string templateText;
            
            private IActivityParam[] activityParams;
            
            private int maxHeight;

            internal RichToolTip(ActivityParamsControl owner, Control control, SideBarViewPart sideBar, string templateText, IActivityParam[] activityParams, int maxHeight)
                : base(control)
            {
                this.owner = owner;
                this.sideBar = sideBar;
                this.templateText = templateText;
                this.activityParams = activityParams;
                this.maxHeight = maxHeight;
            }
            /// <summary>
            /// Builds a fresh parameter control inside the popup on each show. It passes -1 row
            /// limits and no hover, so the nested control never adds a tooltip of its own. With a
            /// positive maxHeight, its row cap is derived from that height.
            /// </summary>
            protected internal override Composite createToolTipContentArea(Event @event, Composite parent, object createState)
            {
                // Stores the sidebar on the popup shell's data under the SideBarViewPart type
                // name, so code that starts from that shell can reach it.
                parent.getShell().setData(typeof(SideBarViewPart).FullName, this.sideBar);

                TightContainer tightContainer = new TightContainer(parent, SWT.NONE);

                var pwl = new ToolTipParamsControl(this, tightContainer, SWT.WRAP, templateText, activityParams, -1, -1, maxHeight, null, false, this);
                Point point = pwl.computeSize(SWT.DEFAULT, SWT.DEFAULT);
                // Measures once unwrapped, then again wrapped at no more than 400 pixels. A
                // natural width of 650 is therefore re-measured at 400, giving a width hint of 410
                // below.
                point = pwl.computeSize(System.Math.Min(point.x, 400), SWT.DEFAULT);
                GridData gridData = new GridData(SWT.BEGINNING, SWT.TOP, false, false);
                gridData.widthHint = point.x + 10;
                gridData.heightHint = point.y;
                pwl.setLayoutData(gridData);
                return tightContainer;
            }
		}
		internal class ParamsHighlightListener : HighlightListener
		{

            internal ActivityParamsControl owner;

            internal ParamsHighlightListener(ActivityParamsControl owner)
                
            {
                this.owner = owner;
            }
            public override void lineGetStyle(LineStyleEvent @event)
            {
                base.lineGetStyle(@event);
                // The cast goes through object and depends on ParamRange being a StyleRange, so
                // the array can be handed over as StyleRange[].
                var styleRanges = (StyleRange[])(object)this.owner._paramRanges;
                var anotherRanges = @event.styles;
                // The base call has already set the highlight styles on the event; merging keeps
                // both those and the parameter styles in one sorted array.
                var list = HighlightListener.mergeAndSortStyles(styleRanges, anotherRanges);
                @event.styles = list;
            }
		}
		internal class LinkMouseListener : MouseAdapter
		{
            private StyleRange _styleRange;

            internal ActivityParamsControl owner;

            internal LinkMouseListener(ActivityParamsControl owner)
                
            {
                this.owner = owner;
                _styleRange = null;
            }
            /// <summary>
            /// A click fires only when the press and the release land on an equal range, so
            /// dragging from one link onto another does nothing. The stored range is cleared after
            /// every release.
            /// </summary>
            public override void mouseUp(MouseEvent me)
            {
                StyleRange styleRange = this.owner.getStyleRangeAtOffset(me);
                if (styleRange != null && styleRange.equals(this._styleRange))
                {
                    ClickableRange clickableRange = styleRange as ClickableRange;
                    if (clickableRange!=null)
                    {
                        clickableRange.click(this.owner.getShell(), this.owner.getActionsControl());
                        this.owner.onLinkClicked();
                    }
                }
                this._styleRange = null;
            }
            public override void mouseDown(MouseEvent me)
            {
                // Only a left-button press arms a click; other buttons leave the stored range as
                // the last release set it (null).
                if (me.button == 1)
                {
                    this._styleRange = this.owner.getStyleRangeAtOffset(me);
                }
            }
		}
		internal class LinkCursorListener : MouseMoveListener
		{
			private Cursor cursor;

            internal ActivityParamsControl owner;

            internal LinkCursorListener(ActivityParamsControl owner)
                
            {
                this.owner = owner;
                // The cursor the control had when the listener was made is kept, so it can be
                // restored whenever the pointer leaves a clickable range.
                this.cursor = owner.getCursor();
            }
            public virtual void mouseMove(MouseEvent me)
            {
                int overClickable = 0;
                StyleRange styleRange = this.owner.getStyleRangeAtOffset(me);
                if (styleRange is ClickableRange)
                {
                    overClickable = 1;
                }
                this.owner.setCursor((overClickable != 0) ? Constants.HAND_CURSOR : this.cursor);
            }
		}
		/// <summary>
		/// Parameter style ranges from ActivityParamsComposer, read by the highlight, mouse and
		/// hit-test code; they are set once, in the constructor.
		/// </summary>
		private ParamRange[] _paramRanges;

        private HighlightListener _lineStyleListener;
		private int maxRowsNumber;
		private int minRowsNumber;
		
		public ActivityParamsControl(Composite parent, int style, string templateText, IActivityParam[] @params, int minRowsNumber, int maxRowsNumber, int maxHeight, IActivityParamsProvider tooltipParam, bool createHover)
			: base(parent, style)
		{
			this.minRowsNumber = minRowsNumber;
			int maxRowsNumber2;
			// With no explicit row limit and a positive height, the cap is the whole number of
			// lines that fit. For example, a maxHeight of 100 and a line height of 15 give 6 rows.
			// A line height of -1 gives a negative value, which leaves rows uncapped.
			if (maxRowsNumber <= 0 && maxHeight > 0)
			{
				int lineHeight = getLineHeight();
				if (lineHeight == -1)
				{
					maxRowsNumber2 = -maxHeight;
				}
				else
				{
					maxRowsNumber2 = maxHeight / lineHeight;
				}
			}
			else
			{
				maxRowsNumber2 = maxRowsNumber;
			}
			this.maxRowsNumber = maxRowsNumber2;
			// The minimum may not exceed the maximum unless either of them is zero or negative,
			// which means no limit.
			org.eclipse.core.runtime.Assert.isTrue(this.minRowsNumber <= 0 || this.maxRowsNumber <= 0 || (this.minRowsNumber <= this.maxRowsNumber));
			GridData gridData = new GridData(SWT.FILL, SWT.CENTER, true, false);
			gridData.horizontalIndent = 5;
			this.setLayoutData(gridData);

			var paramsComposer = new ActivityParamsComposer(templateText, @params, this.getFont());
			var text = paramsComposer.getText();
			var styleRanges = paramsComposer.getStyleRanges();
			this._paramRanges = styleRanges;
		    // The text is set before the tooltip and ellipsis are added, and the auto-ellipsis is
		    // given the same full text.
		    this.setText(text);
			if (createHover)
			{
				if (tooltipParam != null)
				{
					this.addTooltips(tooltipParam.getTemplateText(), tooltipParam.getParams());
				}
				else
				{
					this.addTooltips(templateText, @params);
				}
			}
			// Ellipsis is added only when a positive row cap exists.
			if (this.maxRowsNumber > 0)
			{
				AutoEllipsisListener.addAutoEllipsis(this, text, this.maxRowsNumber, false);
			}
			addLineStyleListener();
			addMouseListeners();
			addPaintListener();
		}

	    private void addTooltips(string templateText, IActivityParam[] @params)
	    {
	        if (!SocialConfiguration.getSocialConfiguration().useRichToolTip())
	        {
	            this.addSimpleTooltip(templateText, @params);
	            return;
	        }

	        // The rich tooltip may be up to two thirds of the display height, for example 720
	        // pixels on a 1080-pixel display.
	        var maxTooltipHeight = this.getDisplay().getBounds().height*2/3;

	        ToolTip toolTip = new RichToolTip(this, this,
	            SideBarViewPart.getSidebarForShell(this.getShell()), templateText, @params, maxTooltipHeight);

	        toolTip.setHideDelay(10000);
	        toolTip.setHideOnMouseDown(false);
	        toolTip.setPopupDelay(0);
	        // The popup offset is mirrored for right-to-left layouts.
	        toolTip.setShift(new Point(Utils.IsRightToLeft() ? 4 : -4, -4));
	    }
		
		private void addLineStyleListener()
		{
			this._lineStyleListener = new ParamsHighlightListener(this);
			this.addLineStyleListener(_lineStyleListener);
		}
		
		private void addMouseListeners()
		{
			this.addMouseListener(new LinkMouseListener(this));
			this.addMouseMoveListener(new LinkCursorListener(this));
		}
		
		private void addPaintListener()
		{
			this.addPaintObjectListener(new ImagePaintListener(this));
		}
		
		private void addSimpleTooltip(string templateText, IActivityParam[] @params)
		{
			// Builds a plain-text version of the parameters, drops every occurrence of the given
			// character, and shows it in a wrapping tooltip capped at 600 pixels wide.
			string str = PeopleUtils.formatParamText(templateText, @params).Replace("￼", "");
			SimpleCustomToolTip toolTip = new SimpleCustomToolTip(this, SWT.WRAP, str);
			toolTip.setMaxWidth(600);
		}
		
		private StyleRange getStyleRangeAtOffset(MouseEvent me)
		{
			try
			{
				// getOffsetAtLocation throws IllegalArgumentException when the point is not over a
				// character; that case is caught below and treated as no range.
				int offset = this.getOffsetAtLocation(new Point(me.x, me.y));
				ParamRange[] array = this._paramRanges;
			    foreach (ParamRange styleRange in array)
			    {
			        // Ranges are half-open, so a range starting at 10 with length 5 covers offsets
			        // 10 to 14. The first matching range in array order wins.
			        if (styleRange.start <= offset && offset < styleRange.start + styleRange.length)
			        {
			            return styleRange;
			        }
			    }
			}
			catch (IllegalArgumentException)
			{
			}
			return null;
		}

	    public override Point computeSize(int wHint, int hHint, bool changed)
		{
			Point point = base.computeSize(wHint, hHint, changed);
			if (this.minRowsNumber == this.maxRowsNumber && this.minRowsNumber == 1)
			{
				// A fixed single-row control takes the height of its unwrapped text, whatever
				// hints are given.
				point.y = base.computeSize(SWT.DEFAULT, SWT.DEFAULT, changed).y;
			}
			else
			{
				if (this.minRowsNumber > 0)
				{
					// For example, with a line height of 15, a minimum of 2, a maximum of 4 and a
					// natural height of 90, the height clamps to 60, and the 2 added below make it
					// 62.
					point.y = Math1.Max(point.y, this.getLineHeight() * this.minRowsNumber);
				}
				if (this.maxRowsNumber > 0)
				{
					point.y = Math1.Min(point.y, this.getLineHeight() * this.maxRowsNumber);
				}
			}
			point.y += 2;
			return point;
		}

        /// <summary>
        /// Hook run after a clickable range handles a click; the base does nothing.
        /// </summary>
        protected internal virtual void onLinkClicked()
		{
		}

        /// <summary>
        /// Passed to each clicked range; the base has none to give, so subclasses override it.
        /// </summary>
        protected internal virtual Obvaro.SDK.Social.Internal.IActionsControl getActionsControl()
		{
			return null;
		}

	    public virtual void setHighlightedString(string text)
	    {
	        this._lineStyleListener.setHighlightedString(text);
	        // The redraw re-runs the line-style listener so that the new highlight appears.
	        this.redraw();
		}
	}
}
