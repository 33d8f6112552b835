/*
 * Decides, for a given shell, whether to show a tip in the sidebar and which one. Each method
 * first checks configuration flags and whether enterprise content is shown, then asks that shell's
 * sidebar to display a named hook: "saveemail" for the header-mapping tip, "rating" for the rating
 * prompt.
 */
using System;
using com.daltedor.common;
using com.daltedor.contentlibrary;
using com.daltedor.sharepoint.sidebar.extensions;
using java.lang;
using org.eclipse.jface.dialogs;
using org.eclipse.swt;
using org.eclipse.swt.layout;
using org.eclipse.swt.widgets;

namespace com.daltedor.sharepoint.sidebar
{
    public class EnterpriseTipDialog : java.lang.Object
    {
        public static void showHeaderMappingTip(Shell shell)
        {
	        IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
	        // Exits without showing anything when the tip is switched off in configuration or when
	        // a "LotusConnections" content site factory is registered.
	        if(!configurationProvider.isShowHeaderMappingTip() || ContentSiteConnection.getFactory("LotusConnections") != null)
	        	return;
	        if(JUIUtil.showEnterpriseContent())
	        {
	        	string msg = JTextUtil.format(SideBarMessages.EnterpriseHeaderMappingTipText, new object[] {ExtensionsHelper.getConfigurationProvider().getBrandingConfiguration().getShortProductName()});
	        	string linkMsg = SideBarMessages.EnterpriseHeaderMappingLinkText;
	        	string uri = SideBarMessages.EnterpriseHeaderMappingLinkUri;
        	}else
        	{
	        		// The "saveemail" hook is reached only when enterprise content is not shown.
	        		SideBarViewPart sidebar=SideBarViewPart.getSidebarForShell(shell);
	        		sidebar.displayHook(null, "saveemail");
        	}
        }

        public static void showRatingDialog(Shell shell)
        {
	        // The rating prompt needs both enterprise content hidden and the rating tip flag set.
	        if(JUIUtil.showEnterpriseContent())
	        	return;

	        IConfigurationProvider configurationProvider = ExtensionsHelper.getConfigurationProvider();
	        if(!configurationProvider.isShowRatingTip())
	        	return;
	        
	        SideBarViewPart sidebar = SideBarViewPart.getSidebarForShell(shell);
	        sidebar.displayHook(null, "rating");
        }
    }
}
