/*
 * Builds JSON payloads about a product installation and posts them to two web services: a
 * license-status service and a notification service. LicenseValidationRestService assembles its
 * JSON by hand with string appends, and ProductStatistics.Print appends its own members into the
 * same builder. The license request is POSTed with a Basic credential, and the reply's "status"
 * string is mapped to a LicenseStatusEnum. NotificationUpdateService posts a small JSON request
 * and turns the "notifications" array in the reply into ObvaroNotification objects, caching them
 * between calls. Both services turn any failure into a fallback result instead of throwing: a
 * connectivity-error status, or the previously cached notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using com.daltedor.utils.log;
using Daltedor.Web.Script.Serialization;
using System.Collections;
using System.Management;
using com.daltedor.utils.serialize;

namespace com.daltedor.utils
{
    public class WebRequestProviderProperties
    {
        public const string PropIsOffice365 = "PropIsOffice365";

    }
    /// <summary>
    /// Environment details that Print appends into the license request JSON; a null field is
    /// concatenated as an empty string, so it prints as "".
    /// </summary>
    public class ProductStatistics
    {
        public string SpVersions;
        public string ProductVersion;
        public string OfficeVersion;
        public string OfficeType;
        public string OfficeBitness;
        public OperatingSystem OsVersion;
        public string OsBitness;
        public string DotNetVersion;
        public Version IeVersion;
        public IEnumerable<ScreenStatistics> ScreensStats;
        public int OutlookDpi;
        public int SystemDpi;
        public bool IsCompatibilityMode;
        public bool IsSmartAssistant;

        /// <summary>
        /// Appends the statistics as JSON members into a builder the caller has already opened with
        /// '{'. Every member, including the last, ends in a comma, so the caller must drop the
        /// final character before closing with '}', as ToString and GetJsonString do.
        /// </summary>
        internal void Print(StringBuilder jsonString)
        {
            jsonString.Append("\"sharepoint_servers\":[");
            var spVersions = SpVersions != null ? SpVersions.Split(new[] {'[', ',', ' ', ']'}, StringSplitOptions.RemoveEmptyEntries) : null;
            if (Coll.notEmpty(spVersions))
            {
                foreach (var spVersion in spVersions)
                {
                    jsonString.Append("{\"version\":\"" + spVersion + "\",");
                    // Each token must parse as System.Version; a token that does not makes the
                    // constructor throw, and in GetLicenseStatus that ends as connectivityerror.
                    jsonString.Append("\"type\":\"" + SharePointVersionsHelper.GetSpType(new Version(spVersion), BooleanTriState.NotDefined) + "\"},");
                }
                // Puts the closing bracket in front of the last object's trailing comma, so
                // "...}," becomes "...}],", which keeps the comma-terminated pattern.
                jsonString.Insert(jsonString.Length - 1, "]");
            }
            else
                jsonString.Append("],");
            
            // Values are placed inside quotes exactly as they are, so the numbers and booleans
            // below also become JSON strings, for example "outlook_dpi":"96" and
            // "is_compatibility_mode":"True".
            jsonString.Append("\"product_version\":\"" + ProductVersion + "\",");
            jsonString.Append("\"office_version\":\"" + OfficeVersion + "\",");
            jsonString.Append("\"office_bitness\":\"" + OfficeBitness + "\",");
            jsonString.Append("\"os_version\":\"" + OsVersion + "\",");
            jsonString.Append("\"os_bitness\":\"" + OsBitness + "\",");
            jsonString.Append("\"dotnet_version\":\"" + DotNetVersion + "\",");
            jsonString.Append("\"ie_version\":\"" + IeVersion + "\",");
            jsonString.Append("\"screen_stats\":[");
            // The sequence is enumerated only once, so this flag records whether anything was
            // written: an empty or null sequence needs "]," appended rather than a bracket
            // inserted before a comma.
            var hasScreenStats = false;
            if (ScreensStats != null)
                foreach (var stat in ScreensStats)
                {
                    // Append(object) writes each entry through its ToString, so that text must
                    // already be a JSON value.
                    jsonString.Append(stat).Append(",");
                    hasScreenStats = true;
                }
            if (hasScreenStats)
                jsonString.Insert(jsonString.Length - 1, "]");
            else
                jsonString.Append("],");
            jsonString.Append("\"outlook_dpi\":\"" + OutlookDpi + "\",");
            jsonString.Append("\"system_dpi\":\"" + SystemDpi + "\",");
            jsonString.Append("\"is_compatibility_mode\":\"" + IsCompatibilityMode + "\",");
            jsonString.Append("\"is_smart_assistant\":\"" + IsSmartAssistant + "\",");
        }


        /// <summary>
        /// Wraps Print's output as a standalone object. Print leaves a trailing comma, which Remove
        /// drops before the brace is added, giving {...,"is_smart_assistant":"False"}.
        /// </summary>
        public override string ToString()
        {
            var js = new StringBuilder("{");
            Print(js);
            js.Remove(js.Length - 1, 1).Append("}");
            return js.ToString();
        }
    }

    /// <summary>
    /// Carries out one license check: the constructor captures all request data, GetJsonString
    /// renders it, and GetLicenseStatus posts it and interprets the reply.
    /// </summary>
    public class LicenseValidationRestService {
        public const string URI = "https://status.vendor.example/status";
        private const string USER_NAME = "user1@vendor.example";
        private const string PASSWORD = "<PASSWORD>";

        /// <summary>
        /// Used both as the POST target and as the key the Basic credential is registered under; it
        /// falls back to URI when null.
        /// </summary>
        private readonly string _restURI;
        private readonly string _email;
        private readonly string _productName;
        private readonly string _buildVersion;
        private readonly string _isFree;
        private readonly string _installGuid;
        private readonly string _usageDataDelta;
        private readonly string _linksDelta;
        private readonly String[] _colonDelimitedUsageData;

        private readonly ProductStatistics _productStatistics;

        /// <summary>
        /// isFree is stored as "True" or "False" and later lowercased into a JSON literal.
        /// usageDataDelta and linksDelta are inserted unquoted, so they must already be JSON text
        /// such as a number or an object.
        /// </summary>
        public LicenseValidationRestService(string restURI, string email, string productName, string buildVersion, bool isFree, string installGuid, string usageDataDelta, string linksDelta, String[] colonDelimitedUsageData, ProductStatistics productStatistics) {
            _restURI = restURI ?? URI;
            _email = email;
            _productName = productName;
            _buildVersion = buildVersion;
            _isFree = isFree.ToString();
            _installGuid = installGuid;
            _usageDataDelta = usageDataDelta;
            _linksDelta = linksDelta;
            _colonDelimitedUsageData = colonDelimitedUsageData;
            _productStatistics = productStatistics;
        }

        /// <summary>
        /// Any exception becomes connectivityerror: a network failure, a reply without a "status"
        /// key, a non-string status, or a failure while building the payload. A status string that
        /// parse does not recognise becomes invalid instead.
        /// </summary>
        public LicenseStatusEnum GetLicenseStatus()
        {
            LicenseStatusEnum status;
            try
            {
                IDictionary<string, object> jsonResponse = WebHelpers.GetJsonResponse(CreateWebRequest(GetJsonString()));
                status = LicenseStatusEnum.parse((string)jsonResponse["status"]);
            }
            catch (Exception)
            {
                status = LicenseStatusEnum.connectivityerror;
            }

            return status;
            
        }

        /// <summary>
        /// Sets the method and credentials first; WebHelpers.SetBody then attaches the JSON payload
        /// and returns the request that GetJsonResponse sends.
        /// </summary>
        private HttpWebRequest CreateWebRequest (string payload)
        {
            HttpWebRequest con = (HttpWebRequest) WebRequest.Create(_restURI);
            con.Method = "POST";
            AuthenticateRequest(con);
            return WebHelpers.SetBody(con, "application/json", payload);
        }

        private void AuthenticateRequest(WebRequest request)
        {
            request.Credentials = GetCredential();
            request.PreAuthenticate = true;
        }

        /// <summary>
        /// The credential is registered only for _restURI with the Basic scheme, so the cache
        /// offers it for no other URI prefix or scheme.
        /// </summary>
        private CredentialCache GetCredential()
        {
            var credentialCache = new CredentialCache
                {
                    {new Uri(_restURI), "Basic", new NetworkCredential(USER_NAME, PASSWORD)}
                };
            return credentialCache;

        }

        /// <summary>
        /// Builds the payload by hand in three parts: the fixed fields, then the ProductStatistics
        /// members when they are present, then one string member per usage entry. Every member ends
        /// in a comma, and the last comma is removed before '}' is appended.
        /// </summary>
        public string GetJsonString()
        {
            var jsonString = new StringBuilder("{");
            jsonString.Append("\"email\":\"" + _email + "\",");
            jsonString.Append("\"product_name\":\"" + _productName + "\",");
            jsonString.Append("\"build_version\":\"" + _buildVersion + "\",");
            // _isFree holds "True" or "False"; lowercasing turns these into the JSON literals true
            // and false.
            jsonString.Append("\"free\":" + _isFree.ToLowerInvariant() + ",");
            jsonString.Append("\"uuid\":\"" + _installGuid + "\",");
            jsonString.Append("\"usage_data_delta\":" + _usageDataDelta + ",");
            jsonString.Append("\"links_delta\":" + _linksDelta + ",");
            if(_productStatistics!=null) _productStatistics.Print(jsonString);
            if (_colonDelimitedUsageData != null && _colonDelimitedUsageData.Length > 0)
            {
                foreach (string usageData in _colonDelimitedUsageData)
                {
                    // Each entry has the form "name:value", and only the first two parts are used,
                    // so "clicks:5:extra" yields "clicks":"5". An entry without a colon leaves
                    // temp with one element, and reading temp[1] throws.
                    string[] temp = usageData.Split(':');
                    jsonString.Append("\"");
                    jsonString.Append(temp[0]);
                    jsonString.Append("\":\"");
                    jsonString.Append(temp[1]);
                    jsonString.Append("\",");
                }
            }
            // The fixed fields always leave a trailing comma, so there is always a character to
            // remove here.
            jsonString.Remove(jsonString.Length - 1, 1).Append("}");
            return jsonString.ToString();
        }
    }


    /// <summary>
    /// Closed set of license states; the private constructor means no instances beyond these five
    /// can be created outside this class.
    /// </summary>
    [Serializable]
    public class LicenseStatusEnum : BaseHarmonyEnum<LicenseStatusEnum>
    {
        public static readonly LicenseStatusEnum
                 connectivityerror = new LicenseStatusEnum("connectivityerror"),
                 invalid = new LicenseStatusEnum("invalid"),
                 enabled = new LicenseStatusEnum("enabled"),
                 disabled = new LicenseStatusEnum("disabled"),
                 graced = new LicenseStatusEnum("graced");

        /// <summary>
        /// Any name that FromString does not resolve maps to invalid instead of null, so callers
        /// always receive an instance.
        /// </summary>
        public static LicenseStatusEnum parse(string name) {
            return FromString(name) ?? invalid;
        }

        private LicenseStatusEnum(string name) : base(name) { }
    }

    public class NotificationUpdateService {
        private readonly string _restUri;
        private readonly string _email;
        private readonly string _productName;
        private readonly string _buildVersion;
        private readonly bool _isFree;
        private readonly IWebProxy _proxy;

        /// <summary>
        /// When non-null, this proxy takes precedence over the one passed to the constructor.
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// Cache of the last successful fetch. It starts empty, so the first GetNotifications call
        /// always queries the service.
        /// </summary>
        private IObvaroNotification[] _notifications = new IObvaroNotification[0];

        public NotificationUpdateService(string restUri, string email, string productName, string buildVersion, bool isFree, IWebProxy proxy) {
            _restUri = restUri ?? "https://notifications.vendor.example/notifications.json";
            _email = email;
            _productName = productName;
            _buildVersion = buildVersion;
            _isFree = isFree;
            _proxy = proxy;
        }

        /// <summary>
        /// Returns the cache unless refresh is true or the cache is empty, so an empty result from
        /// the service triggers a new request on every call. On failure the error is logged and the
        /// previous cache is returned unchanged.
        /// </summary>
        public IObvaroNotification[] GetNotifications(bool refresh)
        {
            if(!refresh && !Coll.isEmptyOrNull(_notifications))
                return _notifications;
            
            try {
                var dto = WebHelpers.GetJsonResponse(WebHelpers.SetBody(CreateWebRequest(), "application/json", GetDataJSON()));
                // The cache is replaced only after ParseResponse finishes. Because ToArray runs
                // inside the try, parse failures reach the catch and leave the old array in place.
                _notifications = ParseResponse(dto);
            } catch (Exception e) {
                Logger.Error(e, "failed getting response from notification service");
            }

            return _notifications;
        }

        /// <summary>
        /// Serializes through ExtJson, so isFree is sent as a bool rather than the lowercased
        /// string built by hand in the license payload.
        /// </summary>
        private string GetDataJSON() {
            IDictionary<string, object> request = ExtJson.CreateJsonObj();
            request.Add("email",_email);
            request.Add("productName", _productName);
            request.Add("version",_buildVersion);
            request.Add("isFree",_isFree);

            return  ExtJson.toJsonString(request);
        }

        /// <summary>
        /// Every element of the "notifications" array must be a JSON object; any other element
        /// makes the cast throw, which GetNotifications catches. A null Language becomes "en".
        /// </summary>
        private IObvaroNotification[] ParseResponse(IDictionary<string, object> res)
        {
            return (from object n in ExtJson.getArray(res, "notifications")
                    let notification = (IDictionary<string, object>)n
                    select new ObvaroNotification
                    {
                        Id = ExtJson.getString(notification, "GUID"),
                        Title = ExtJson.getString(notification, "Title"),
                        ProductVersionLow = ExtJson.getString(notification, "ProductVersionFrom"),
                        ProductVersionHigh = ExtJson.getString(notification, "ProductVersionTo"),
                        Content = ExtJson.getString(notification, "Content"),
                        Type = BaseHarmonyEnum<MessageType>.FromString(ExtJson.getString(notification, "Type")),
                        Url = ExtJson.getString(notification, "Url"),
                        Language = ExtJson.getString(notification, "Language") ?? "en",
                        IsFree = BooleanTriState.FromString(ExtJson.getString(notification, "IsFree")),
                    }).ToArray();
        }

        /// <summary>
        /// Virtual so that subclasses can change the request. A proxy is assigned only when one is
        /// configured, otherwise the framework default stays; when both are set, the Proxy property
        /// wins over the constructor value.
        /// </summary>
        protected virtual HttpWebRequest CreateWebRequest () {
            HttpWebRequest con = (HttpWebRequest)WebRequest.Create(_restUri);
            con.Method = "POST";
            con.AllowAutoRedirect = true;
            if(Proxy!=null || _proxy!=null) con.Proxy = Proxy ?? _proxy;

            return con;
        }
    }

    /// <summary>
    /// Notification categories. Unlike LicenseStatusEnum, the constructor is public, so instances
    /// with other names can be created.
    /// </summary>
    public class MessageType : BaseHarmonyEnum<MessageType> {
        public static readonly MessageType
                 Error = new MessageType("Error"),
                 Info = new MessageType("Info"),
                 Other = new MessageType("Other");

        public MessageType(string name)
            : base(name) {
        }
    }
}
