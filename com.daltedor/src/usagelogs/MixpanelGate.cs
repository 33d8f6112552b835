/*
 * Routes analytics events and profile updates to a Mixpanel client through a background task
 * queue, and forwards tracked events to an Intercom wrapper as well. Track, PeopleSet and
 * PeopleSetOnce each wrap their client call in a QueuedTask that is due at the current time, then
 * add it to the shared _scheduler. While _theClient is null these calls queue nothing.
 * MixpanelLogger wraps an ordinary logger so that each Error-level message also becomes a
 * SidebarError event. The remaining classes are property bags passed as payload objects; the event
 * title comes from the payload's class name unless the payload is an ExlicitNamedEvent.
 */
namespace com.daltedor.usagelogs
{
    using com.daltedor.utils;
    using com.daltedor.utils.log;
    using Mixpanel;
    using System;
    using System.IO;
    using System.Net;
    using System.Threading;

    public static partial class MixpanelGate
    {
        /// <summary>
        /// Work that the scheduler runs later, against the client that was captured when the task
        /// was queued.
        /// </summary>
        private delegate void MixPanelTask(IMixpanelClient client);

        /// <summary>
        /// While this is null tracking is off, and sendEvent returns without queuing anything.
        /// </summary>
        private static IMixpanelClient _theClient;

        /// <summary>
        /// Track's queued task calls this with no null check, so it must be set whenever _theClient
        /// is set.
        /// </summary>
        private static IntercomWrapper _intercom;

        private static readonly ILogger Log = Logger.getLogger(typeof(MixpanelGate));
        // Should be set before first call of track/sendEvent
        private static string _userEmail;
        /// <summary>
        /// Applied by Post to each request it builds, through WebHelpers.ConfigureRequest.
        /// </summary>
        private static IWebProxy _proxy;

        /// <summary>
        /// Shared queue for all Mixpanel work; it must be set before schedule runs, or before
        /// sendEvent runs with a client set, because both call addTask on it directly.
        /// </summary>
        private static IQueuedTasksScheduler _scheduler;


        /// <summary>
        /// With no scheduler this does nothing, so it can run even if tracking was never set up.
        /// </summary>
        public static void Shutdown()
        {
            if (_scheduler != null)
                _scheduler.stopRunning();
        }

        /// <summary>
        /// props must not be null, because GetType is called on it. For example, a SidebarError
        /// payload starts as the name "SidebarError" and is then passed through
        /// Utils.mixedCaseToTitle; a UserAction supplies its own name through getName instead.
        /// </summary>
        private static string getEventName(object props)
        {
            string name = (props is ExlicitNamedEvent)
                ? (props as ExlicitNamedEvent).getName()
                : props.GetType().Name;
            return Utils.mixedCaseToTitle(name);
        }

        /// <summary>
        /// The title is derived from the payload's type, so renaming a payload class renames its
        /// event.
        /// </summary>
        public static void Track(object props)
        {
            Track(getEventName(props), props);
        }

        /// <summary>
        /// Both sends run in one queued task, Mixpanel first and then Intercom, so an exception
        /// from the Mixpanel call skips the Intercom send for that event.
        /// </summary>
        public static void Track(string title, object props)
        {
            sendEvent(theClient =>
            {
                // _userEmail is read when the task runs, not when it is queued, so a change to it
                // also affects tasks that are still waiting.
                theClient.Track(title, _userEmail, props);
                _intercom.sendEvent(title, props);
            }, "Track");
        }

        // Called when profile is already exists and mixpanel will update only non existent fields
        public static void PeopleSetOnce(object props)
        {
            // Queued the same way as Track, but sent only to Mixpanel, keyed by _userEmail;
            // PeopleSet below follows the same path.
            sendEvent(theClient => theClient.PeopleSetOnce(_userEmail, props), "PeopleSetOnce");
        }

        // will create profile when not exist + update properties
        public static void PeopleSet(object props)
        {
            sendEvent(theClient => theClient.PeopleSet(_userEmail, props), "PeopleSet");
        }

        /// <summary>
        /// Queues any work on the same scheduler, due at once. Unlike sendEvent it does not check
        /// _theClient, so it still runs with tracking off. For example, taskName "X" gives the task
        /// name "Run Mixpanel X task".
        /// </summary>
        public static void schedule(string taskName, ThreadStart runTask)
        {
            var task = new QueuedTask()
            {
                RunTask = runTask,
                DueDate = DateTime.Now,
                TaskName = string.Format("Run Mixpanel {0} task", taskName)
            };
            _scheduler.addTask(task);
        }

        /// <summary>
        /// The client is copied to a local first, so the queued lambda uses the client present at
        /// queue time even if _theClient is later replaced or set to null.
        /// </summary>
        private static void sendEvent(MixPanelTask act, string type)
        {
            if (_theClient == null)
                return;
            var curClient = _theClient;
            // A type of "Track" gives the task name "Send Mixpanel Track Event".
            var task = new QueuedTask() { RunTask = () => act(curClient), DueDate = DateTime.Now, TaskName = string.Format("Send Mixpanel {0} Event", type) };
            _scheduler.addTask(task);
        }

        /// <summary>
        /// Posts formData as a JSON body and returns true only when the response text is exactly
        /// "1". Exceptions from sending or reading are logged with the data and return false;
        /// errors while creating or configuring the request happen before the try and reach the
        /// caller.
        /// </summary>
        private static bool Post(string url, string formData)
        {
            var request = WebRequest.Create(url) as HttpWebRequest;
            WebHelpers.ConfigureRequest(request, _proxy);
            request.Method = "POST";

            try
            {
                WebHelpers.SetBody(request, "application/json", formData);
                var res = WebHelpers.GetResponseText(request);
                // The decoded copy is built only when Debug logging is on, so no decoding work is
                // done otherwise.
                if (Log.IsEnabled(LogEnum.Debug))
                {
                    var decoded = formData;
                    try
                    {
                        // A body of the form data=<base64> is decoded for the log; Substring(5)
                        // drops the five characters of "data=", so "data=e30=" logs as {}. If
                        // decoding fails, the raw body is logged.
                        if (formData.StartsWithIgnoreCase("data="))
                            decoded = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(formData.Substring(5)));
                    }
                    catch
                    {
                    }
                    Log.Debug("Mixpanel response is '{0}'. Data sent: {1}", res, decoded);
                }
                // Exact, case-sensitive comparison: a response such as "true" or "1 " counts as a
                // failure.
                return res == "1";
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed sending {0} to mixpanel.", formData);
            }

            return false;
        }
    }

    /// <summary>
    /// Logger wrapper: it passes each message to a logger of the same name taken from
    /// Logger.Instance, and also turns error messages into SidebarError tracking events.
    /// </summary>
    public class MixpanelLogger : ILogger
    {
        private readonly ILogger _baseLogger;
        private readonly string _loggerName;

        /// <summary>
        /// Uses the type's full name; for example, typeof(MixpanelGate) gives the logger name
        /// com.daltedor.usagelogs.MixpanelGate.
        /// </summary>
        public MixpanelLogger(Type type) : this(type.FullName)
        {            
        }

        public MixpanelLogger(string type)
        {
            _baseLogger = Logger.Instance.getLogger(type);
            _loggerName = type;
        }

        /// <summary>
        /// Child loggers are MixpanelLogger too, so error tracking carries over to every logger
        /// obtained through this one.
        /// </summary>
        public ILogger getLogger(string name)
        {
            return new MixpanelLogger(name);
        }

        /// <summary>
        /// The tracked event carries the raw message and the exception's ToString text, or null
        /// when there is no exception; other levels reach only the base logger.
        /// </summary>
        public void Info(LogEnum level, string msg, Exception ex)
        {
            //Mixpanel and other tools should capture this error all the time (not depending on the logging level)
            //On the other hand we don't want to fill logs with garbage, so we call "marketing" error only when "info" log level (and higher) is on.
            if (level == LogEnum.Error)
                MixpanelGate.Track(new SidebarError() {ErrorMessage = msg,
                                     Exception = (ex != null ? ex.ToString(): null), LoggerName = _loggerName});
            // Forwarded at every level, so the base logger alone decides whether the message is
            // written.
            _baseLogger.Info(level, msg, ex);
        }

        /// <summary>
        /// Shorthand with no exception and no custom attribute.
        /// </summary>
        public void TrackError(string endpoint, string msg, params object[] msgParams)
        {
            TrackError(endpoint, null, msg, msgParams);
        }

        /// <summary>
        /// Shorthand with no custom attribute.
        /// </summary>
        public void TrackError(string endpoint, Exception ex, string msg, params object[] msgParams)
        {
            TrackError(endpoint, null, ex, msg, msgParams);
        }

        /// <summary>
        /// Always tracks, even when ex is null, which leaves Exception null. The event gets the
        /// message already formatted by Utils.logFormat, while the base logger receives the raw msg
        /// and msgParams to format itself.
        /// </summary>
        public void TrackError(string endpoint, string customAttr, Exception ex, string msg, params object[] msgParams)
        {
            MixpanelGate.Track(new SidebarError()
            {
                Endpoint = endpoint,
                ErrorMessage = Utils.logFormat(msg, msgParams),
                Exception = (ex != null ? ex.ToString() : null),
                LoggerName = _loggerName,
                CustomAttribute = customAttr
            });
            _baseLogger.Error(ex, msg, msgParams);
        }

        /// <summary>
        /// Error always reports as enabled, even if the base logger has it switched off, so callers
        /// that check IsEnabled still reach Info and its tracking.
        /// </summary>
        public bool IsEnabled(LogEnum level)
        {
            return _baseLogger.IsEnabled(level) || level == LogEnum.Error;
        }
    }

    /// <summary>
    /// Event payload made of endpoint, custom attribute and status strings.
    /// </summary>
    [MarketingAttribute]
    public class GraphApiUsage
    {
        private string _endpoint;
        private string _customAttribute;
        private string _status;

        public string Endpoint
        {
            get { return _endpoint; }
            set { _endpoint = value; }
        }

        public string CustomAttribute
        {
            get { return _customAttribute; }
            set { _customAttribute = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    /// <summary>
    /// Error payload built by MixpanelLogger, which also fills ErrorMessage and Exception,
    /// properties that this class inherits rather than declares. Sent through Track(object), so its
    /// title comes from the class name.
    /// </summary>
    [MarketingAttribute]
    public class SidebarError : BaseSidebarError
    {
        private string _endpoint = null;
        private string _loggerName = null;
        private string _customAttribute = null;

        public string Endpoint
        {
            get { return _endpoint; }
            set { _endpoint = value; }
        }

        public string LoggerName
        {
            get { return _loggerName; }
            set { _loggerName = value; }
        }

        public string CustomAttribute
        {
            get { return _customAttribute; }
            set { _customAttribute = value; }
        }
    }

    /// <summary>
    /// Payload made of action type and item type strings plus three scope flags, each false until
    /// set.
    /// </summary>
    [MarketingAttribute]
    public class Search
    {
        private string _actionType;
        private string _itemType;
        private bool _hasCustomScope;
        private bool _extendedScope;
        private bool _byManagedProperty;

        public string ActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public bool HasCustomScope
        {
            get { return _hasCustomScope; }
            set { _hasCustomScope = value; }
        }

        public bool ExtendedScope
        {
            get { return _extendedScope; }
            set { _extendedScope = value; }
        }
        public bool ByManagedProperty
        {
            get { return _byManagedProperty; }
            set { _byManagedProperty = value; }
        }
    }

    /// <summary>
    /// Holds site and social-site states and a trial flag; unlike its neighbours, it has no
    /// MarketingAttribute.
    /// </summary>
    public class GlobalStatus
    {
        private string _sitesState;
        private string _socialSite;
        private string _socialSiteState;
        private bool _isTrialPeriod;
        public string SitesState
        {
            get { return _sitesState; }
            set { _sitesState = value; }
        }

        public string SocialSite
        {
            get { return _socialSite; }
            set { _socialSite = value; }
        }

        public string SocialSiteState
        {
            get { return _socialSiteState; }
            set { _socialSiteState = value; }
        }

        public bool IsTrialPeriod
        {
            get { return _isTrialPeriod; }
            set { _isTrialPeriod = value; }
        }
    }

    [MarketingAttribute]
    public class SiteRegistration
    {
        private string _source;
        private string _sharePointType;
        private bool _isFirst;
        private string _authenticationType;

        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        /// <summary>
        /// Tagged with the Mixpanel name "SharePoint Type"; the other properties carry no such
        /// attribute and keep their own names.
        /// </summary>
        [MixpanelName("SharePoint Type")]
        public string SharePointType
        {
            get { return _sharePointType; }
            set { _sharePointType = value; }
        }

        public bool IsFirst
        {
            get { return _isFirst; }
            set { _isFirst = value; }
        }

        public string AuthenticationType
        {
            get { return _authenticationType; }
            set { _authenticationType = value; }
        }
    }

    /// <summary>
    /// Upload payload; NumberOfFiles is 0 and each string property is null until set.
    /// </summary>
    [MarketingAttribute]
    public class UploadTransaction
    {
        private string _actionType;
        private string _itemType;
        private int _numberOfFiles;
        private string _targetApp;
        private string _targetView;
        private string _uploadMethod;
        private string _uploadType;
        private string _path;

        public string ActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public int NumberOfFiles
        {
            get { return _numberOfFiles; }
            set { _numberOfFiles = value; }
        }

        public string TargetApp
        {
            get { return _targetApp; }
            set { _targetApp = value; }
        }

        public string TargetView
        {
            get { return _targetView; }
            set { _targetView = value; }
        }

        public string UploadMethod
        {
            get { return _uploadMethod; }
            set { _uploadMethod = value; }
        }

        public string UploadType
        {
            get { return _uploadType; }
            set { _uploadType = value; }
        }
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
    }

    /// <summary>
    /// Derives from ExlicitNamedEvent, so getEventName takes its title from getName rather than the
    /// class name. The marketing flag starts false and the complex name starts null.
    /// </summary>
    public class UserAction : ExlicitNamedEvent
    {
        private string _itemType;
        private string _actionType;
        private bool _marketingEvent = false;
        private string _complexName = null;

        public string ItemType
        {
            get { return _itemType; }
            set { _itemType = value; }
        }

        public string ActionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }

        /// <summary>
        /// Stored only, and read back through isMarketingEvent.
        /// </summary>
        public void setMarketingEvent(bool marketingEvent)
        {
            _marketingEvent = marketingEvent;
        }

        public bool isMarketingEvent()
        {
            return _marketingEvent;
        }

        /// <summary>
        /// Stored only, and read back through complexName; it stays null until set.
        /// </summary>
        public void setComplexName(string name)
        {
            _complexName = name;
        }

        public string complexName()
        {
            return _complexName;
        }
    }

    /// <summary>
    /// Adds one free-form Attribute string to a UserAction and keeps its explicit-name behaviour.
    /// </summary>
    public class UserActionWithAttribue : UserAction
    {
        private string _attribute;

        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }
    }
}
