using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using System.Windows.Forms;
using Daltedor.Utils;
using System.Net;
using Daltedor.Harmony.Preferences;
using Daltedor.Windows.Forms;
using Daltedor.Harmony.SaveAttachments;
using System.Collections.Generic;
using Application = Microsoft.Office.Interop.Outlook.Application;

namespace Daltedor.Harmony
{
    /// <summary>
    /// Server is first, so it is the default for an unset value.
    /// </summary>
    public enum WorkMode {
        Server,
        Offline,
        Auto
    }

    /// <summary>
    /// The main interface exposed to the modules
    /// </summary>
    public interface IHarmony : IEventsProvider
    {
        event EventHandler OpenAboutBox;
        event EventHandler OpenPreferencesEvent;
        /// <summary>
        /// Carries the new proxy. Modules that cache Proxy should refresh their copy when this
        /// event is raised.
        /// </summary>
        event EventHandler<EventArgs<IWebProxy>> ProxyChanged;
        event EventHandler<WindowCreatedArgs> WindowCreated;
        event EventHandler<LicenseArgs> LicenseEvent;

        IWidgetHost ActiveWidgetHost { get; }
        Win32WindowWrapper ActiveWindowWrapper { get;}
        Application Application { get;}
        /// <summary>
        /// Gets if [Harmony] is available in terms of registration (in addition to [IModule.Available]).
        /// </summary>
        /// <param name="afterInit">
        /// true if want the value after [IModule.Init] has been called.
        /// false if want the value even before this [IHarmony] has been really initialized.
        /// </param>
        /// <returns></returns>
        bool IsAvailable(bool afterInit);

        Bitness Bitness { get;}
        IConfigurationProvider ConfigurationProvider { get;}
        bool IsEnterprise { get; }
        /// <summary>
        /// The IsO2K flags and OfficeType describe the same host version, so they should agree.
        /// </summary>
        bool IsO2K10 { get;}
        bool IsO2K13 { get; }
        bool IsO2K16 { get; }
        bool IsO2K7 { get;}
        OfficeVersionEnum OfficeType { get;}
        IAttachmentsLocations Locations { get;}
        string MajorVersion { get;}
        IEnumerable<IModuleInfo> ModuleInfos { get; }
        IEnumerable<IModule> Modules { get; }
        string Name { get;}
        IWebProxy Proxy { get;}
        IThemeManager ThemeManager { get;}
        IList<IUICommand> UICommands { get;}
        bool CanClose(object activeWindow);
        /// <summary>
        /// Zips all logs into a single archive.
        /// </summary>
        /// <returns></returns>
        string GetLogFilesInArchive(string zipLogFileName);
        /// <summary>
        /// Returns only windows that host a widget host, in line with the IOutlookWindow
        /// description.
        /// </summary>
        IEnumerable<IOutlookWindow> GetOutlookWindows();
        IOutlookWindow GetOutlookWindow(Inspector inspector);
		IOutlookWindow GetOutlookWindow(Explorer inspector);
  
        IRegistrationManager GetRegistrationManager(string productName, string moduleName);

        /// <summary>
        /// Gets an ISaveAttachmentsInvoker from a an <paramref name="activeWindow"/>, 
        /// likely an Inspector, Explorer, or OutlookItem.
        /// </summary>
        /// <param name="activeWindow"></param>
        /// <param name="selection"></param>
        /// <returns></returns>
        ISaveAttachmentsInvoker GetSaveAttachmentsInvoker(object activeWindow, AttachmentSelection selection);
        bool HasSupportedAttachments(object activeWindow, bool includeMsg);

        void Invalidate();
        bool IsFromObvaro(object activeWindow);
        void OpenPreferences();
        void RegisterRibbonItem(IRibbonItem button);
        IRibbonItem GetRibbonItemById(string itemId);

		/// <summary>
		/// Invoker and Invoke give a Windows Forms control for running work on the UI thread. Calls
		/// on Outlook objects and forms from worker threads should go through them.
		/// </summary>
		System.Windows.Forms.Control Invoker { get; }
		void Invoke(MethodInvoker m);

		bool IsBlocked { get; }

		/// <summary>
		/// The returned item is IDisposable. The caller owns it and disposes it.
		/// </summary>
		IOutlookItem CreateOutlookItem(object item);
        void InitUICommands(bool hideOptions);
        void EnableOptions(bool hideOptions);
        /// <summary>
        /// Returns a value of the same kind it takes, so a caller can restore the earlier DPI mode
        /// afterwards.
        /// </summary>
        IntPtr InitDpiForUIThread(IntPtr mode);

        List<ILocation> GraphData { get; }

        /// <summary>
        /// Gets or Sets the Product statistics
        /// </summary>
	    com.daltedor.utils.ProductStatistics Statistics { get; set; }
	}
}
