/*
 * Adjusts a DynamicBizCard: it creates no name label and builds its awareness control through the
 * two-argument createAwareness with false.
 */
using com.daltedor.sharepoint.sidebar.extensions;
using org.eclipse.swt.events;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.social.profile.sidebar.bizcard
{
    public class IntegratedBizCard : DynamicBizCard
    {
        public IntegratedBizCard(UserSelectionInfo userInfo, SelectionListener nameSelectionListener, Composite parent)
            : base(userInfo, nameSelectionListener, parent)
        {
        }

        /// <summary>
        /// Empty override, so this card has no name label.
        /// </summary>
        protected internal override void createNameLabel(Composite parent)
        {
        }

        protected internal override Control createAwareness(Composite parent)
        {
            return createAwareness(parent, false);
        }
    }
}
