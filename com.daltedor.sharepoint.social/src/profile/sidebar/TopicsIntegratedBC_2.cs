/*
 * Modify listener on the card's title. It copies the title's tooltip, minus the prefix, onto the
 * title row, and un-bolds the prefix whenever the title text starts with it.
 */
using java.lang;
using org.eclipse.swt.events;
using java.util;

namespace com.daltedor.sharepoint.social.profile.sidebar
{
    internal class TopicsIntegratedBC_2 : Object, ModifyListener, org.eclipse.swt.@internal.SWTEventListener, EventListener
    {
        internal TopicsIntegratedBC _owner;

        private com.daltedor.common.controls.TightContainer _container;

        internal TopicsIntegratedBC_2(TopicsIntegratedBC tibc, com.daltedor.common.controls.TightContainer tc)
        {
            _owner = tibc;
            _container = tc;
        }

        public virtual void modifyText(ModifyEvent e)
        {
            string titleToolTip = TopicsIntegratedBC.getTitle(_owner).getToolTipText();
            // Takes the tooltip from the prefix length onward, so a tooltip of prefix plus subject
            // leaves just the subject. A null or empty tooltip clears the row's tooltip.
            _container.setToolTipText((!com.daltedor.common.JTextUtil.notEmpty(titleToolTip)) ? null : String.instancehelper_substring(titleToolTip, String.instancehelper_length(TopicsIntegratedBC.getDiscoverMoreAbout())));
            // Style ranges are applied only when the prefix is present, so NON_BOLD's range never
            // runs past shorter text. The card is then laid out again.
            if (String.instancehelper_startsWith(TopicsIntegratedBC.getTitle(_owner).getText(), TopicsIntegratedBC.getDiscoverMoreAbout()))
            {
                TopicsIntegratedBC.getTitle(_owner).setStyleRanges(TopicsIntegratedBC.getNonBold());
                _owner.layout(true, true);
            }
        }
    }
}
