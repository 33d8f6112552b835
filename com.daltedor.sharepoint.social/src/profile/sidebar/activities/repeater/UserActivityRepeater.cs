/*
 * Renders user activities in a repeater as GenericCard controls. The base repeater's overload of
 * createControlFromTemplate casts each item to UserActivityRepeaterItem and passes it to the typed
 * overload. That overload picks line limits from the repeater's control type, builds the card from
 * the activity's user info and date plus an ActivityActionsProvider, and calls init before
 * returning it.
 */
using System;

using org.eclipse.swt.widgets;
using com.daltedor.common.controls;
using com.daltedor.sharepoint.sidebar.controls.repeater;

using java.util.logging;
using System.ComponentModel;

namespace com.daltedor.sharepoint.social.profile.sidebar.activities.repeater
{
    public class UserActivityRepeater : Repeater
    {
        private static Logger Log = Logger.getLogger(typeof(UserActivityRepeater).FullName);
        protected internal virtual Composite createControlFromTemplate(TightContainer cont, UserActivityRepeaterItem item)
        {
            // Each limit starts at -1 and the branches below overwrite only some of them, so in
            // scroll mode the visible count stays -1 and otherwise the maximum does.
            int minimumLinesCount = -1, maximumLinesCount = -1, visibleLinesCount = -1;

            if (this.controlType == RepeaterControlType.forScroll)
            {
                object minContentLines = item.getActivity().getProperty("MINIMUM_CONTENT_LINES_NUMBER");
                if (minContentLines != null)
                {
                    // Both limits get the activity's own value, which fixes the card to that many
                    // lines; the property must hold a java.lang.Integer or the cast throws.
                    maximumLinesCount = minimumLinesCount = ((java.lang.Integer)minContentLines).intValue();
                }
                else
                {
                    maximumLinesCount = minimumLinesCount = 2;
                }
            }
            else
            {
                minimumLinesCount = 3;
                // Integer division, so a control 301 pixels tall gives 150.
                visibleLinesCount = getControl().getSize().y / 2;
            }

            GenericCard card = new GenericCard(cont, item.getActivity().getUserInfo(), item.getActivity(), new ActivityActionsProvider(item.getActivity()),
                    item.getActivity().getDate(), minimumLinesCount, maximumLinesCount, visibleLinesCount);
            card.init();

			return card;
		}

        public UserActivityRepeater(Composite parent, RepeaterControlType controlType): base(parent, null, controlType)
		{ 
		}

        protected internal override void onControlCreationFailed(Exception e)
        {
            Log.log(Level.SEVERE, "", e);
        }

        protected internal override bool supportItemHover()
        {
            return true;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected internal override Composite createControlFromTemplate(com.daltedor.common.controls.TightContainer tc, com.daltedor.sharepoint.sidebar.controls.repeater.RepeaterItem ri)
        {
            // An item of any other RepeaterItem type makes this cast throw InvalidCastException.
            return createControlFromTemplate(tc, (UserActivityRepeaterItem)ri);
        }
    }
}
