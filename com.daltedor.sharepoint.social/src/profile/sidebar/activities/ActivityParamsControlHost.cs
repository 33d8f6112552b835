/*
 * Hosts a single-line ActivityParamsControl for an activity parameter provider and serves as the
 * actions control for its clicks. Each refresh disposes the hosted control and rebuilds it from
 * the provider, then reapplies the stored font size and colour. The status methods of the actions
 * interface are empty here.
 */
using Obvaro.SDK.Social.Internal;
using GridData = org.eclipse.swt.layout.GridData;
using Color = org.eclipse.swt.graphics.Color;
using SWT = org.eclipse.swt.SWT;
using Composite = org.eclipse.swt.widgets.Composite;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities
{
	public partial class ActivityParamsControlHost : com.daltedor.common.controls.TightContainer, Obvaro.SDK.Social.Internal.IActionsControl, Highlightable
	{
        internal partial class HostedParamsControl : ActivityParamsControl
	    {

            internal ActivityParamsControlHost host;

            internal HostedParamsControl(ActivityParamsControlHost host, Composite parent, int style, string templateText, IActivityParam[] @params, int minRowsNumber, int maxRowsNumber, int maxHeight, IActivityParamsProvider tooltipParam, bool createHover)
                : base(parent, style, templateText, @params, minRowsNumber, maxRowsNumber, maxHeight, tooltipParam, createHover)
            {
                this.host = host;
            }

	        /// <summary>
	        /// Gives clicked ranges this host as their actions control, replacing the base's null.
	        /// </summary>
	        protected internal override Obvaro.SDK.Social.Internal.IActionsControl getActionsControl()
	        {
	            return this.host;
	        }
	    }
		private ActivityParamsControl activityParamsControl;
		private Obvaro.SDK.Social.Internal.IActivityParamsProvider activityParam;
		private org.eclipse.swt.graphics.Color foregroud;
		private int fontRelativeSize;

        public virtual void refresh()
        {
            if (this.isDisposed())
            {
                return;
            }

            if (this.activityParamsControl != null)
            {
                activityParamsControl.dispose();
            }
            // Min and max rows of 1 fix the control to one line with auto-ellipsis. It has no
            // hover tooltip, and -1 means no height limit.
            this.activityParamsControl = new HostedParamsControl(this, this, 0,
                this.activityParam.getTemplateText(),
                this.activityParam.getParams(), 1, 1, -1, null, false);
            GridData layoutData = new GridData(SWT.FILL, SWT.CENTER, true, false);
            this.activityParamsControl.setLayoutData(layoutData);
            if (this.fontRelativeSize != 0)
            {
                com.daltedor.common.JUIUtil.resizeFont(this.activityParamsControl, this.fontRelativeSize);
            }
            if (foregroud != null)
            {
                activityParamsControl.setForeground(this.foregroud);
            }
            // layout() places the newly created child after the old one is disposed.
            this.layout();
        }

        public ActivityParamsControlHost(Composite parent, int style, IActivityParamsProvider activityParam, Color foregroud, int fontRelativeSize)
			: base(parent, style)
		{
			// The fields are set before refresh, because refresh reads all three of them.
			this.activityParam = activityParam;
			this.foregroud = foregroud;
			this.fontRelativeSize = fontRelativeSize;
			this.refresh();
		}

        public virtual void hideStatusBarWithTimeout(long arg0)
        {
        }
		
        public virtual void writeOperationStatus(string arg0, int arg1, int arg2, int arg3, bool arg4)
        {
        }
		
		public virtual void setHighlightedString(string text)
		{
            // Forwards the highlight to the control that the last refresh built.
            this.activityParamsControl.setHighlightedString(text);
		}
	}
}
