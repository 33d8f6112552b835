using System;
using System.Collections.Generic;
using System.Linq;
using com.daltedor.configurations;

namespace Daltedor.Harmony.AddIn.Conversion
{
    /// <summary>
    /// The attachment-saving state of one Outlook window: the attachments services the modules
    /// offer (added while PreAttachmentsProcessing is raised), the target location and the
    /// per-window choices (prompt on send, save the message, add as new version, delete on save),
    /// which start from the e-mail configuration.
    /// </summary>
    internal class AttachmentsProcessingSession : IAttachmentsProcessingSession3
    {
        private readonly IWidgetHost _mainWindow;
        private readonly HarmonyAddIn _addin;
        private readonly bool _isMailItem;
        private readonly Daltedor.Harmony.Preferences.EmailConfiguration _config;
        private ILocation _targetLocation;

        public AttachmentsProcessingSession(IWidgetHost mainWindow, HarmonyAddIn addin, bool isMailItem)
        {
            if (!addin.IsAvailable(true))
                throw new ProcessingSessionNotAvailableException("The modules are not available");
            _mainWindow = mainWindow;
            _addin = addin;
            _isMailItem = isMailItem;
            _config = addin.ConfigurationProvider.EmailConfiguration;
            Services = new List<IAttachmentsService>();
            RestoreSettings(true);
        }

        public event EventHandler<BeforePromptingArgs> BeforePrompting;

        /// <summary>
        /// The service of the target location's module, or else the first one.
        /// </summary>
        public IAttachmentsService ActiveService
        {
            get
            {
                var target = _targetLocation;
                return (target != null ? Services.FirstOrDefault(s => s.Module.HasShortName(target.ModuleName)) : null)
                       ?? Services.FirstOrDefault();
            }
        }

        public IAttachmentsUploadingService ActiveUploadingService
        {
            get { return ActiveService != null ? ActiveService.UploadingService : null; }
        }

        public bool AddNewVersion { get; set; }
        public bool DontPromptAboutSaveMessage { get; set; }

        public bool HasMultipleServices
        {
            get { return Services.Count > 1; }
        }

        public bool InReplaceAttachments { get; private set; }

        public bool IsPromptAboutReplaceAtts
        {
            get { return _config.PromptAboutReplaceAtts != PromptAboutReplaceAttsOptions.Never; }
        }

        public bool IsPromptAboutReplaceAttsReadOnly
        {
            get { return _config.IsPromptAboutReplaceAttsReadOnly; }
        }

        public bool IsSending { get; set; }

        public IAttachmentsLocations Locations
        {
            get { return _addin.Locations; }
        }

        public IList<ILocation> LocationsList
        {
            get { return Locations.GetLocations(Services); }
        }

        public IList<ILocation> FavoritesList
        {
            get { return Locations.GetFavorites(Services); }
        }

        public IWidgetHost MainWindow
        {
            get { return _mainWindow; }
        }

        public bool PromptAboutReplaceAtts { get; set; }

        /// <summary>
        /// The locations once every service has finished initializing.
        /// </summary>
        public IList<ILocation> RefreshedLocationsList
        {
            get
            {
                WaitUntilInitialized();
                return LocationsList;
            }
        }

        public bool SaveMessage { get; set; }
        public bool ProcessingLinks { get; set; }
        public List<IAttachmentsService> Services { get; private set; }

        public bool ServicesAreAvailabe
        {
            get { return Services.Count > 0 && Services.All(s => s.Module.Available); }
        }

        /// <summary>
        /// Until one is chosen, the location the configuration last saved to.
        /// </summary>
        public ILocation TargetLocation
        {
            get
            {
                if (_targetLocation == null && Services.Count > 0)
                {
                    Locations.GetLocations(Services);
                    _targetLocation = Locations.TargetLocation;
                }
                return _targetLocation;
            }
            set
            {
                _targetLocation = value;
                if (value != null && ActiveService != null)
                    ActiveService.TargetLocationChanged(value);
            }
        }

        public void AddAttachmentsService(IAttachmentsService service)
        {
            if (!Services.Contains(service))
                Services.Add(service);
        }

        /// <summary>
        /// Makes the location the target and the most recent one.
        /// </summary>
        public void AddLocation(ILocation location)
        {
            Locations.SelectLocation(location, Services);
            TargetLocation = location;
        }

        public void BeforePrompt(BeforePromptingArgs beforePromptArgs)
        {
            var handler = BeforePrompting;
            if (handler != null)
                handler(this, beforePromptArgs);
        }

        /// <summary>
        /// Every service may stop the send.
        /// </summary>
        public bool BeforeSend(IOutlookItem item)
        {
            return Services.All(s => s.BeforeSend(item));
        }

        public IUploadable[] GetSupportedUploadables(IUploadable[] uploadables)
        {
            return uploadables.Where(u => Services.Any(s => IsSupported(s, u))).ToArray();
        }

        public bool HasSupportedUploadables(IUploadable[] uploadables)
        {
            return GetSupportedUploadables(uploadables).Length > 0;
        }

        /// <summary>
        /// Whether the uploadable may be saved to the location (any location when none is given).
        /// </summary>
        public bool IsEnabled(IUploadable uploadable, ILocation location)
        {
            if (location == null)
                return Services.Any(s => IsSupported(s, uploadable));
            var service = Services.FirstOrDefault(s => s.Module.HasShortName(location.ModuleName)) ?? ActiveService;
            return location.IsUploadEnabled && service != null && IsSupported(service, uploadable);
        }

        public void ReplaceAttachmentsStarted()
        {
            InReplaceAttachments = true;
        }

        public void ReplaceAttachmentsFinished()
        {
            InReplaceAttachments = false;
        }

        /// <summary>
        /// Puts the window's choices back to the configured ones; update also takes the
        /// configured add-as-new-version and delete-on-save values again.
        /// </summary>
        public void RestoreSettings(bool update)
        {
            PromptAboutReplaceAtts = _isMailItem && IsPromptAboutReplaceAtts;
            var saveOnSend = _config.PromptToSaveEmailOnSend;
            SaveMessage = _isMailItem && (saveOnSend == com.daltedor.configurations.EmailConfiguration.SaveOnSendAlways
                                          || (saveOnSend == com.daltedor.configurations.EmailConfiguration.SaveOnSendRemember && _config.SaveOnSendButtonState));
            DontPromptAboutSaveMessage = false;
            ProcessingLinks = false;
            if (update)
            {
                AddNewVersion = _config.AddNewVersion;
                DeleteOnSave = _config.DeleteOnSave;
            }
        }

        public void SavePromptAboutReplaceAtts(bool value)
        {
            if (!IsPromptAboutReplaceAttsReadOnly)
                _config.PromptAboutReplaceAtts = value ? PromptAboutReplaceAttsOptions.Always : PromptAboutReplaceAttsOptions.Never;
        }

        public void WaitUntilInitialized()
        {
            foreach (var service in Services.OfType<IAttachmentsService2>())
                service.WaitUntilInitialize();
        }

        /// <summary>
        /// Rewrites the item's body so the uploaded attachments become links; returns the new body.
        /// </summary>
        public string ReplaceAttachments(IOutlookItem item, IUploadable[] uploadables, IEnumerable<AttachmentReplacementContext> replacements, bool isReadOnly)
        {
            var converter = MailConverter.CreateConverter(item, this, true, uploadables, _addin.Invoker, isReadOnly);
            return converter.Convert(replacements);
        }

        #region IAttachmentsProcessingSession2

        public bool DeleteOnSave { get; set; }

        public bool IsDeleteOnSaveReadOnly
        {
            get { return _config.IsDeleteOnSaveReadOnly; }
        }

        #endregion

        #region IAttachmentsProcessingSession3

        public ILocation CreateLocation(string serializedLocation)
        {
            return Locations.CreateLocation(serializedLocation, Services);
        }

        public bool SaveMessageForcefully { get; set; }
        public LocationSource LocationSource { get; set; }

        public bool IsAddNewVersionReadOnly
        {
            get { return _config.IsAddNewVersionReadOnly; }
        }

        public bool SkipIcons
        {
            get { return ((IOutlookWindow)_mainWindow).SkipIcons; }
        }

        public bool OpenApplicationPageAfterSave { get; set; }
        public string RenameUploadableMsg { get; set; }

        #endregion

        private static bool IsSupported(IAttachmentsService service, IUploadable uploadable)
        {
            var service2 = service as IAttachmentsService2;
            return service2 == null || service2.IsEnabled(uploadable);
        }
    }
}
