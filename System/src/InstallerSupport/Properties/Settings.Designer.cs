namespace InstallerSupport.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "\r\n  <string>ICSharpCode.SharpZipLip</string>\r\n  <string>InstallerSupport</string>" +
            "\r\n  <string>Interop.IWshRuntimeLibrary</string>\r\n  <string>log4net</string>\r\n  <" +
            "string>Daltedor.Utils</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection ExcludedFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ExcludedFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "\r\n  <string>InstallerSupport.exe</string>\r\n  <string>InstallerSupport.exe.conf" +
            "ig</string>\r\n  <string>Log4net.dll</string>\r\n" +
            "</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection PingFiles {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["PingFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://ww" +
            "w.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
            "\r\n  <string>ca.beq.util.win32.registry.dll</string>\r\n  <string>com.ibm.icu.dll</s" +
            "tring>\r\n  <string>com.daltedor.common.dll</string>\r\n  <string>com.daltedor.content" +
            "library.dll</string>\r\n  <string>com.daltedor.obvaro.bridge.dll</string>\r\n  <strin" +
            "g>com.daltedor.obvaro.bridge.outlook.dll</string>\r\n  <string>com.daltedor.license." +
            "dll</string>\r\n  <string>com.daltedor.settings.dll</string>\r\n  <string>com.daltedor" +
            ".sharepoint.cookieshelper.dll</string>\r\n  <string>com.daltedor.sharepoint.preferences." +
            "dll</string>\r\n  <string>com.daltedor.sharepoint.services.dll</string>\r\n  <string>com" +
            ".daltedor.sharepoint.sidebar.dll</string>\r\n  <string>com.daltedor.sharepoint.sidebar.m" +
            "ail.dll</string>\r\n  <string>com.daltedor.sharepoint.sidebar.mail.outlook.dll</string>" +
            "\r\n  <string>com.daltedor.sharepoint.sidebar.peopletab.dll</string>\r\n  <string>com.mai" +
            "nsoft.sharepoint.sidebar.rcphost.dll</string>\r\n  <string>com.daltedor.sharepoint.socia" +
            "l.dll</string>\r\n  <string>com.daltedor.utils.dll</string>\r\n  <string>com.daltedor.uti" +
            "ls.ui.dll</string>\r\n  <string>DevComponents.DotNetBar2.dll</string>\r\n  <string>Harmoni" +
            "e.OAuthDialog.dll</string>\r\n  <string>Obvaro.SDK.dll</string>\r\n  <string>ICSharpCod" +
            "e.SharpZipLib.dll</string>\r\n  <string>IKVM.OpenJDK.Beans.dll</string>\r\n  <string>IKVM.O" +
            "penJDK.Charsets.dll</string>\r\n  <string>IKVM.OpenJDK.Corba.dll</string>\r\n  <string>IKVM" +
            ".OpenJDK.Core.dll</string>\r\n  <string>IKVM.OpenJDK.Jdbc.dll</string>\r\n  <string>IKVM.Op" +
            "enJDK.Localedata.dll</string>\r\n  <string>IKVM.OpenJDK.Misc.dll</string>\r\n  <string>IKVM." +
            "OpenJDK.Naming.dll</string>\r\n  <string>IKVM.OpenJDK.Security.dll</string>\r\n  <string>IK" +
            "VM.OpenJDK.Text.dll</string>\r\n  <string>IKVM.OpenJDK.Util.dll</string>\r\n  <string>IKVM.O" +
            "penJDK.XML.API.dll</string>\r\n  <string>IKVM.OpenJDK.XML.Parse.dll</string>\r\n  <string>I" +
            "KVM.OpenJDK.XML.Transform.dll</string>\r\n  <string>IKVM.OpenJDK.XML.XPath.dll</string>\r\n " +
            " <string>IKVM.Reflection.dll</string>\r\n  <string>Interop.IWshRuntimeLibrary.dll</string" +
            ">\r\n  <string>Interop.Redemption.dll</string>\r\n  <string>javax.inject.dll</string>\r\n  " +
            "<string>javax.servlet.dll</string>\r\n  <string>jRegistryKey.dll</string>\r\n  <string>log4" +
            "net.dll</string>\r\n  <string>Logzio.DotNet.Core.dll</string>\r\n  <string>Logzio.DotNet.L" +
            "og4net.dll</string>\r\n  <string>Daltedor.Harmony.AddIn.dll</string>\r\n  <string>Daltedor" +
            ".Harmony.Config.dll</string>\r\n  <string>Daltedor.Harmony.dll</string>\r\n  <string>Mains" +
            "oft.Harmony.LogsToCloud.dll</string>\r\n  <string>Daltedor.Harmony.OutlookSidebar.dll</s" +
            "tring>\r\n  <string>Daltedor.Harmony.SpinMoudle.dll</string>\r\n  <string>Daltedor.Harmon" +
            "y.UI.dll</string>\r\n  <string>Daltedor.Harmony.Updater.dll</string>\r\n  <string>Daltedor" +
            ".Harmony.Viral.dll</string>\r\n  <string>Daltedor.ManagedAggregator.dll</string>\r\n  <str" +
            "ing>Daltedor.Native.dll</string>\r\n  <string>Daltedor.Utils.dll</string>\r\n  <string>Mai" +
            "nsoft.WebBrowser.dll</string>\r\n  <string>Daltedor.WebView2.dll</string>\r\n  <string>Main" +
            "soft.Windows.Forms.dll</string>\r\n  <string>Microsoft.Office.Interop.Outlook.dll</string" +
            ">\r\n  <string>Microsoft.Office.Interop.Word.dll</string>\r\n  <string>Microsoft.SharePoin" +
            "t.Client.dll</string>\r\n  <string>Microsoft.SharePoint.Client.Runtime.dll</string>\r\n  <" +
            "string>Microsoft.Vbe.Interop.dll</string>\r\n  <string>Microsoft.Web.WebView2.Core.dll</" +
            "string>\r\n  <string>Microsoft.Web.WebView2.WinForms.dll</string>\r\n  <string>Microsoft.W" +
            "eb.WebView2.Wpf.dll</string>\r\n  <string>Mixpanel.dll</string>\r\n  <string>Newtonsoft.Json" +
            ".dll</string>\r\n  <string>Office.dll</string>\r\n  <string>org.apache.batik.css.dll</stri" +
            "ng>\r\n  <string>org.apache.batik.util.dll</string>\r\n  <string>org.apache.batik.util.gui" +
            ".dll</string>\r\n  <string>org.eclipse.core.commands.dll</string>\r\n  <string>org.eclipse." +
            "core.contenttype.dll</string>\r\n  <string>org.eclipse.core.databinding.dll</string>\r\n  " +
            "<string>org.eclipse.core.databinding.observable.dll</string>\r\n  <string>org.eclipse.core" +
            ".databinding.property.dll</string>\r\n  <string>org.eclipse.core.expressions.dll</string>" +
            "\r\n  <string>org.eclipse.core.filesystem.dll</string>\r\n  <string>org.eclipse.core.jobs.d" +
            "ll</string>\r\n  <string>org.eclipse.core.net.dll</string>\r\n  <string>org.eclipse.core.re" +
            "sources.dll</string>\r\n  <string>org.eclipse.core.runtime.compatibility.auth.dll</strin" +
            "g>\r\n  <string>org.eclipse.core.runtime.dll</string>\r\n  <string>org.eclipse.core.variabl" +
            "es.dll</string>\r\n  <string>org.eclipse.e4.core.commands.dll</string>\r\n  <string>org.ecl" +
            "ipse.e4.core.contexts.dll</string>\r\n  <string>org.eclipse.e4.core.di.dll</string>\r\n  <" +
            "string>org.eclipse.e4.core.di.extensions.dll</string>\r\n  <string>org.eclipse.e4.core.se" +
            "rvices.dll</string>\r\n  <string>org.eclipse.e4.ui.bindings.dll</string>\r\n  <string>org.e" +
            "clipse.e4.ui.css.core.dll</string>\r\n  <string>org.eclipse.e4.ui.css.swt.dll</string>\r\n " +
            " <string>org.eclipse.e4.ui.css.swt.theme.dll</string>\r\n  <string>org.eclipse.e4.ui.di.dl" +
            "l</string>\r\n  <string>org.eclipse.e4.ui.model.workbench.dll</string>\r\n  <string>org.ecli" +
            "pse.e4.ui.services.dll</string>\r\n  <string>org.eclipse.e4.ui.widgets.dll</string>\r\n  <" +
            "string>org.eclipse.e4.ui.workbench.addons.swt.dll</string>\r\n  <string>org.eclipse.e4.ui" +
            ".workbench.dll</string>\r\n  <string>org.eclipse.e4.ui.workbench.renderers.swt.dll</string" +
            ">\r\n  <string>org.eclipse.e4.ui.workbench.swt.dll</string>\r\n  <string>org.eclipse.e4.ui.w" +
            "orkbench3.dll</string>\r\n  <string>org.eclipse.emf.common.dll</string>\r\n  <string>org.ec" +
            "lipse.emf.ecore.change.dll</string>\r\n  <string>org.eclipse.emf.ecore.dll</string>\r\n  <s" +
            "tring>org.eclipse.emf.ecore.xmi.dll</string>\r\n  <string>org.eclipse.equinox.app.dll</st" +
            "ring>\r\n  <string>org.eclipse.equinox.common.dll</string>\r\n  <string>org.eclipse.equinox" +
            ".concurrent.dll</string>\r\n  <string>org.eclipse.equinox.ds.dll</string>\r\n  <string>org.e" +
            "clipse.equinox.event.dll</string>\r\n  <string>org.eclipse.equinox.launcher.dll</string>\r\n" +
            "  <string>org.eclipse.equinox.preferences.dll</string>\r\n  <string>org.eclipse.equinox.re" +
            "gistry.dll</string>\r\n  <string>org.eclipse.equinox.security.dll</string>\r\n  <string>org.e" +
            "clipse.equinox.util.dll</string>\r\n  <string>org.eclipse.help.dll</string>\r\n  <string>org" +
            ".eclipse.jface.databinding.dll</string>\r\n  <string>org.eclipse.jface.dll</string>\r\n  <str" +
            "ing>org.eclipse.nebula.widgets.grid.dll</string>\r\n  <string>org.eclipse.nebula.widgets.tab" +
            "lecombo.dll</string>\r\n  <string>org.eclipse.osgi.dll</string>\r\n  <string>org.eclipse.osg" +
            "i.services.dll</string>\r\n  <string>org.eclipse.swt.dll</string>\r\n  <string>org.eclipse.swt.na" +
            "tive.dll</string>\r\n  <string>org.eclipse.ui.dll</string>\r\n  <string>org.eclipse.ui.forms.dl" +
            "l</string>\r\n  <string>org.eclipse.ui.views.dll</string>\r\n  <string>org.eclipse.ui.views.marke" +
            "rs.dll</string>\r\n  <string>org.eclipse.ui.workbench.dll</string>\r\n  <string>org.eclipse.up" +
            "date.configurator.dll</string>\r\n  <string>org.w3c.css.sac.dll</string>\r\n  <string>org.w3" +
            "c.dom.smil.dll</string>\r\n  <string>org.w3c.dom.svg.dll</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection AssembliesForNgen {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["AssembliesForNgen"]));
            }
        }
    }
}
