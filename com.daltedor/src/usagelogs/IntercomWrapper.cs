/*
 * Reports usage events for one user to Intercom's REST API. IntercomWrapper builds an
 * IntercomConnection and calls init, which stores the lowercased email, proxy and super-properties
 * and creates a bearer header once. Unless "$Trial" is false, init also makes sure a contact
 * exists for the email by searching for it, promoting a "lead" to "user", or creating it. Events
 * pass the wrapper's marketing filter, become an IntercomEvent whose metadata is the
 * super-properties plus the data object's public properties, and are posted as hand-built JSON.
 * The header, the last confirmed email and the wrapper's connection are static, so all instances
 * share them.
 */
using System;
using System.Collections.Generic;
using com.daltedor.utils;
using com.daltedor.configurations;
using Mixpanel;
using System.Net;
using System.Reflection;
using System.Text;
using com.daltedor.utils.log;
using System.Linq;

namespace com.daltedor.usagelogs
{
    public class BaseSidebarError
    {
        public string ErrorMessage { get; set; }
        public string Exception { get; set; }

    }

    public class MigrationError : BaseSidebarError
    {
        public String Phase { get; set; }
    }

    /// <summary>
    /// Start stores local time and End sets duration to the time elapsed since then; calling End
    /// without Start measures from DateTime.MinValue, which gives a duration of roughly two
    /// thousand years.
    /// </summary>
    public class MigrationStatus
    {
        private DateTime _startTime;

        public void Start()
        {
            _startTime = DateTime.Now;
        }

        public void End()
        {
            duration = DateTime.Now - _startTime;
        }

        public TimeSpan duration { get; private set; }
        public string Status { get; set; }
        public Int32 MigratedSites { get; set; }
        public Int32 MigratedFavorites { get; set; }
        public Int32 RemainingSites { get; set; }
        public Int32 RemainingFavorites { get; set; }
    }

    public class ConnectOutlookFolder
    {
        public bool MetadataValue { get; set; }
        public bool NonCachedMode { get; set; }
        public bool ScheduledTask { get; set; }
        public bool ExistingFolder { get; set; }
    }

    class IntercomEvent 
    {
        public string event_name { get; private set; }
        public long created_at { get; private set; }
        public string email { get; private set; }
        public Dictionary<string, object> metadata { get; private set; }

        /// <summary>
        /// Reads "$Trial" from metadata and returns it only when it is a bool; a missing, null or
        /// non-bool value counts as true.
        /// </summary>
        public bool isTrial
        {
            get
            {
                object val = null;
                if (metadata.TryGetValue("$Trial", out val))
                {
                    if (val != null && val is bool)
                    {
                        return (bool)val;
                    }
                }

                return true;
            }
        } 


        /// <summary>
        /// Whole seconds since the Unix epoch, truncated toward zero; subtraction ignores
        /// DateTime.Kind, so UtcNow minus the epoch gives the UTC offset directly.
        /// </summary>
        static long unixTimeSeconds() 
        {
            return (long) (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
        }
        
        /// <summary>
        /// The super-properties are copied into a new dictionary, so later setMetadata writes never
        /// reach the caller's map.
        /// </summary>
        public IntercomEvent(string name, string eMail, IDictionary<string, object> superProps)
        {
            metadata = new Dictionary<string, object>(superProps);
            event_name = name;
            email = eMail;
            created_at = unixTimeSeconds();
        }
        
        /// <summary>
        /// Copies each public instance property of o into metadata under its property name; a
        /// non-null value overwrites a same-named super-property, while a null value leaves any
        /// existing entry in place.
        /// </summary>
        public void setMetadata(object o)
        {
            var props  = o.GetType().GetProperties(BindingFlags.Instance |
                                        BindingFlags.Public);
            foreach (var prop in props) 
            {
                var val = prop.GetValue(o, null);
                if (val != null)
                    metadata[prop.Name] = val;
            }
        }
        
        /// <summary>
        /// Builds JSON by hand. Int64 values are written bare and every other value is quoted
        /// through ToString, so {count: 5L, ok: true} becomes "count" : 5, "ok" : "True". Null
        /// values are skipped.
        /// </summary>
        override public string ToString() 
        {

            StringBuilder b = new StringBuilder();
            b.AppendLine("{");
            
            b.AppendLine("  \"event_name\" : \"" + event_name + "\",");
            b.AppendLine("  \"created_at\" : " + created_at.ToString() + ",");
            b.AppendLine("  \"email\" : \"" + email + "\",");
            b.AppendLine ("  \"metadata\" : {");
            bool first = true;
            foreach (var pair in metadata)
            {
                if (pair.Value != null) {
                    // The comma goes before each written entry except the first, so entries
                    // skipped for being null never leave a trailing or doubled comma.
                    if (!first)
                        b.AppendLine(",");
                    else
                        first = false;
                    b.Append("    \"" + pair.Key + "\" : ");
                    if (pair.Value is Int64)
                        b.Append( ((Int64)pair.Value).ToString() );
                    else
                        b.Append("\"" + pair.Value.ToString() + "\"");
                }
            }
            // Ends the last metadata line; with empty metadata this leaves only a blank line
            // between the braces.
            b.AppendLine ();
            b.AppendLine("  }");
            
            b.AppendLine("}");
            return b.ToString();
        }
    }

    public class IntercomConnection : RESTConnection, IIntercomConnection
    {
        private const string _intercomToken = "YOUR_INTERCOM_TOKEN"; // production Intercom app token
        private const string _intercomRootSite = "https://api-iam.intercom.io";
        private const string _intercomAppId = "YOUR_INTERCOM_APP_ID";
        private const string _epContacts = "contacts";
        private const string _epEvent = "events";
        private const string _epSearch = "search";

        /// <summary>
        /// Template for string.Format: the doubled braces come out as literal braces and {0}
        /// becomes the email.
        /// </summary>
        private const string _queryPattern=@"{{
  ""query"" : {{
    ""field"" : ""email"",
    ""operator"" : ""="",
    ""value"" : ""{0}""
  }}
}}";
        private const string _updateRole=@"{{
  ""role"" : ""{0}""
}}";

        private const string _createUserPattern=@"{{
  ""role"" : ""user"",
  ""email"" : ""{0}""
}}";

        /// <summary>
        /// Created on the first init and reused by every connection afterwards.
        /// </summary>
        private static Dictionary<string, string> _headers = null;
        private string EMail { get; set; }
        private static ILogger Log = Logger.getLogger(typeof(IntercomConnection));
        /// <summary>
        /// Email whose contact was last checked or created. A repeated init with the same email,
        /// compared case-insensitively, skips the network calls, and sendEvent does nothing while
        /// this is null.
        /// </summary>
        private static string _existingAccount = null;
        private IDictionary<string, object> _superProps = null;

        public IntercomConnection() : base(GlobalSitesConfiguration.SupportedSSLProtocols.getValue())
        {
            SiteUrl = _intercomRootSite;
        }

        /// <summary>
        /// Returns true on every path; a null email throws at ToLower. When "$Trial" is the bool
        /// false, it returns before any contact check, so _existingAccount keeps its previous
        /// value.
        /// </summary>
        public bool init(string email, IWebProxy proxy, IDictionary<string, object> superProps)
        {
            Proxy = proxy;
            EMail = email.ToLower();
            _superProps = superProps;
            if (_headers == null)
            {
                _headers = new Dictionary<string, string>();
                _headers["Authorization"] = "Bearer " + _intercomToken;
            }

            object val = null;
            if (superProps.TryGetValue("$Trial", out val))
            {
                if (val != null && val is bool && !(bool)val)
                    return true;
            }

            if (_existingAccount == null || String.Compare(_existingAccount, email, true) != 0)
            {
                if (!accountExists())
                    createAccount();
                // The email is recorded even if createAccount failed, so a later init with the
                // same email does not try again.
                _existingAccount = email;
            }
            return true;
        }

        private IDictionary<string, object> post(string ep, string payload)
        {
            HttpStatusCode status = HttpStatusCode.OK;
            return post(ep, payload, ref status);
        }

        private IDictionary<string, object> post(string ep, string payload, ref HttpStatusCode status)
        {
            return post(ep, payload, ref status, null);
        }

        /// <summary>
        /// status is reset to OK first and stays OK on success and on non-web exceptions. A
        /// WebException that carries a response sets its status code and parses its body as JSON;
        /// one without a response sets BadRequest. The reply is null whenever nothing could be
        /// parsed.
        /// </summary>
        private IDictionary<string, object> post(string ep, string payload, ref HttpStatusCode status, string method)
        {
            IDictionary<string, object> replyJson = null;
            status = HttpStatusCode.OK;
            Uri target = new Uri(RootSite + "/" + ep);
            Log.Debug("Posting to Intercom ({0}): {1}", target.AbsoluteUri, payload);

            try
            {
                var resp = CreateRestPostRequest(target.AbsoluteUri, _headers, true, payload, method);
                if (resp != null)
                {
                    replyJson = resp.GetJsonResponse();

                    if (replyJson != null)
                        Log.Debug("Reply from Intercom: " + replyJson.toJsonString());
                    else
                        Log.Debug("Empty from Intercom.");
                }
                else
                    Log.Error("Failed to create a web request.");
            }
            catch (System.Net.WebException ex)
            {
                if (ex.Response != null)
                {
                    status = ((HttpWebResponse)ex.Response).StatusCode;
                    if (ex.Response is HttpWebResponse)
                    {
                        replyJson = (((HttpWebResponse)ex.Response).GetResponseText()).readJson();
                    }
                }
                else
                    status = HttpStatusCode.BadRequest;
                    
                Log.Debug("Error posting to intercom: {0}.", ex);
            }
            catch (System.Exception ex)
            {
                Log.Error("Failed to post a message to intercom: {0}", ex);
            }

            return replyJson;
        }

        /// <summary>
        /// Searches contacts by email and reports existence from total_count. As a side effect, if
        /// the first match has the role "lead" (any case) and an id, it is changed to "user".
        /// </summary>
        private bool accountExists()
        {
            bool ret = false;
            string queryStr = string.Format(_queryPattern, EMail);
            HttpStatusCode status = HttpStatusCode.OK;
            var reply = post(_epContacts + "/" + _epSearch, queryStr, ref status);
            if (status == HttpStatusCode.OK && reply != null)
            {
                int count = reply.getInt("total_count");
                if (count > 0)
                    ret = true;

                object[] datArr = reply.getArray("data");
                if (datArr.Length > 0)
                {
                    IDictionary<string, object> dat = (IDictionary<string, object>)datArr[0];
                    string id = dat.getString("id");
                    string role = dat.getString("role");
                    if (!string.IsNullOrEmpty(role) && String.Compare(role, "lead", true) == 0 && !string.IsNullOrEmpty(id))
                        updateContactRole(id, "user");
                }
            }
            Log.Info("Intercom contact {0} {1}.", EMail, ret ? "already exists" : "does not exist");
            return ret;
        }
      

        /// <summary>
        /// Sends a PUT to contacts/{id} with the new role and logs success or failure based only on
        /// the status code.
        /// </summary>
        private bool updateContactRole(string id, string role)
        {
            bool ret = false;
            string payload = string.Format(_updateRole, role);
            HttpStatusCode status = HttpStatusCode.OK;
            var reply = post(_epContacts + "/" + id, payload, ref status, "PUT");
            if (status != HttpStatusCode.OK)
            {
                Log.Error("Failed to update lead {0} to to user", EMail);
            }
            else
                Log.Info("Updated lead {0} to a user", EMail);
            return ret;
        }

        /// <summary>
        /// A 409 Conflict counts as success because the contact already exists. Otherwise creation
        /// succeeds only when the reply's "type" is exactly "contact", compared case-sensitively.
        /// </summary>
        private bool createAccount()
        {
            Log.Info("Creating intercom contact {0}", EMail);
            string payload = string.Format(_createUserPattern, EMail);
            HttpStatusCode status = HttpStatusCode.OK;
            var reply = post(_epContacts, payload, ref status);
            if (status == HttpStatusCode.Conflict) 
            { // account already exists. let's return that it is OK.
                Log.Info("Intercom contact {0} already exists.", EMail);
                return true;
            }

            if (reply != null)
            {
                string type = reply.getString("type");
                if (String.Compare(type, "contact") == 0)
                {
                    Log.Info("Intercom contact {0} created successfully.", EMail);
                    return true;
                }
            }
            Log.Error("Failed creating intercom contact {0}.", EMail);
            return false;
        }

        /// <summary>
        /// Does nothing until init has completed a contact check. After the data's properties are
        /// merged in, the event is posted only while isTrial is true or unset.
        /// </summary>
        public void sendEvent(string eventName, object data)
        {
            if (_existingAccount == null)
                return;
            IntercomEvent evt = new IntercomEvent(eventName, EMail, _superProps);
            evt.setMetadata(data);

            if (!evt.isTrial)
                return;
            
            HttpStatusCode status = HttpStatusCode.OK;
            var reply = post(_epEvent, evt.ToString(), ref status);
            if (status != HttpStatusCode.OK)
                Log.Error("Failed to send event \"{0}\" to intercom. Reason {1}", eventName, status.ToString());
        }

    }

    public class MarketingAttribute : System.Attribute
    {
        public MarketingAttribute()
        {
        }
    }

    /// <summary>
    /// _connection is static, so each new wrapper replaces the connection that every wrapper uses,
    /// and the constructor's init runs the contact check right away.
    /// </summary>
    class IntercomWrapper
    {
        private static IIntercomConnection _connection = null;

        public IntercomWrapper(string email, IWebProxy proxy, IDictionary<string, object> superProps)
        {
            _connection = new IntercomConnection();
            if (_connection != null)
                _connection.init(email, proxy, superProps);
        }

        /// <summary>
        /// A UserAction decides for itself through isMarketingEvent. Any other type must carry
        /// MarketingAttribute directly, because inherit is false and an attribute on a base class
        /// does not count. Null data throws at GetType.
        /// </summary>
        private bool isIntercomEvent(object data)
        {
            if (data is UserAction)
            {
                return ((UserAction) data).isMarketingEvent();
            }
            else
            {
                Type t = data.GetType();
                object[] attributes = t.GetCustomAttributes(typeof(MarketingAttribute), false);
                if (attributes != null && attributes.Length > 0)
                    return true;
                else
                {
                    return false;
                }
            }
        }

        public void sendEvent(string name, object data)
        {
            if (_connection != null && isIntercomEvent(data))
            {
                // When complexName is non-empty, it becomes the event name and the data is
                // replaced by a new UserAction that carries only ActionType (taken from getName)
                // and ItemType, so no other fields of the original are sent.
                if (data is UserAction)
                {
                    // complex event names.
                    UserAction ua = (UserAction) data;
                    if (!string.IsNullOrEmpty(ua.complexName()))
                    {
                        UserAction complexAction = new UserAction();
                        complexAction.ActionType = ua.getName();
                        complexAction.ItemType = ua.ItemType;
                        name = ua.complexName();
                        data = complexAction;
                    }
                }


                _connection.sendEvent(name, data);
            }
            
        }
    }

    public class GeneralUserInfo
    {
        public string Domain { get; set; }
        public string Email { get; set; }
    }

    public class EmailProperties 
    {
        /// <summary>
        /// MixpanelName gives the Mixpanel key; Intercom metadata built through setMetadata still
        /// uses the property name "Email".
        /// </summary>
        [MixpanelName("$email")]
        public string Email { get; set; }
        public string Domain { get; set; }
    }

    /// <summary>
    /// getName returns null until setName is called. Because the name is held in a field behind
    /// methods rather than a property, setMetadata's reflection never puts it into metadata.
    /// </summary>
    public class ExlicitNamedEvent
    {
        private string _name;

        public void setName(string name)
        {
            _name = name;
        }

        public string getName()
        {
            return _name;
        }
        
    }

}
