/*
 * Gets a SharePoint Online authentication cookie for a URL by loading the SharePoint client
 * assemblies from this assembly's folder at run time and calling their credentials type through
 * reflection. getCookies takes the basic credentials the request provider holds for the site root
 * and copies the password into a SecureString. It then calls
 * getAuthenticationCookieFromOnlineCredentials, which first runs loadCSOM, and stores any cookie
 * returned in the provider's cookie container. The loaded assemblies and the init flag are static
 * and shared by all callers. Each failure is logged and turned into a null result.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security;
using com.daltedor.utils.log;

namespace com.daltedor.utils
{
    public class CSOMHelpers
    {
        //helper methods to retrieve office online cookies via CSOM

        private const String SharePointClientDll = "Microsoft.SharePoint.Client.dll";
        private const String SharePointClientRuntimeDll = "Microsoft.SharePoint.Client.Runtime.dll";
        private const String SharePointOnlineCredentials = "Microsoft.SharePoint.Client.SharePointOnlineCredentials";
        private const String GetAuthenticationCookie = "GetAuthenticationCookie";
        private static object csomLock = new object();


        private static string _thisPath;
        private static Assembly _SPClient, _SPClientRuntime;
        private static volatile bool _triedToInit = false;

        private static string getCurrentAssemblyDirectory()
        {
            return _thisPath ?? (_thisPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        /// <summary>
        /// The flag is set once loading has been attempted, so a failed load is attempted only once per process, and
        /// later calls just report whether both assemblies are present. The double check under the
        /// lock keeps concurrent callers from loading twice.
        /// </summary>
        private static bool loadCSOM()
        {
            try
            {
                if (!_triedToInit)
                {
                    lock (csomLock)
                    {
                        if (!_triedToInit)
                        {
                            try
                            {
                                // Each assembly is loaded only while still null. If the first load
                                // throws, the second is skipped, but the finally block still marks
                                // loading as attempted.
                                if (_SPClient == null)
                                    _SPClient = Assembly.LoadFrom(String.Format("{0}\\{1}", getCurrentAssemblyDirectory(), SharePointClientDll));
                                if (_SPClientRuntime == null)
                                    _SPClientRuntime = Assembly.LoadFrom(String.Format("{0}\\{1}", getCurrentAssemblyDirectory(), SharePointClientRuntimeDll));
                            }
                            finally
                            {
                                _triedToInit = true;
                            }

                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Load errors reach here after the flag is set, so they are logged once and later
                // calls just return false.
                Logger.Error("Caught exception while loading CSOM assemblies:" + exc.Message);
            }

            // Returns true only when both assemblies are loaded, whether in this call or an
            // earlier one.
            return _SPClient != null && _SPClientRuntime != null;
        }

        private static String getAuthenticationCookieFromOnlineCredentials(string usr, SecureString pwd, Uri uri)
        {
            try
            {
                if (!loadCSOM())
                    return null;



                // The credentials type is found by full name in the runtime assembly and built
                // through its (string, SecureString) constructor.
                Type scType = _SPClientRuntime.GetType(SharePointOnlineCredentials);
                ConstructorInfo contstructor = scType.GetConstructor(new Type[] { typeof(string), typeof(SecureString) });
                object sco = contstructor.Invoke(new object[] { usr, pwd });


                // GetAuthenticationCookie is looked up by its Uri-only overload and invoked on the
                // new credentials object for the site root.
                MethodInfo authCookieMethod = scType.GetMethod(GetAuthenticationCookie, new Type[] { typeof(Uri) });
                object cookies = authCookieMethod.Invoke(sco, new object[] { uri });


                // The invoked method's return value becomes the cookie string through ToString.
                string cookie = cookies.ToString();
                Logger.Debug(string.Format("Get cookie via CSOM: url={0}", uri.AbsoluteUri));

                return cookie;

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Caught exception while getting auth cookies from online credentials for {0}", uri.AbsoluteUri);
            }
            return null;

        }



        /// <summary>
        /// Returns null when no basic credentials exist for the site root or no cookie is obtained.
        /// On success the cookie goes both into the provider's cookie container and into an
        /// OfficeFormsResult with code 200.
        /// </summary>
        public static OfficeFormsResult getCookies(WebRequestProvider requestProvider, String url)
        {
            try
            {
                // Both the credential lookup and the cookie use the root site from
                // WebHelpers.getRootSite, not the full url.
                Uri rootUri = new Uri(WebHelpers.getRootSite(url));
                NetworkCredential nCreds = requestProvider.Credentials.GetCredential(rootUri, "basic");
                if (nCreds == null) return null;

                // The credentials constructor takes a SecureString, so the password is copied into
                // one character by character and disposed right after the call.
                SecureString ssPwd = new SecureString();
                foreach (char c in nCreds.Password)
                    ssPwd.AppendChar(c);

                String cookieCSOM = getAuthenticationCookieFromOnlineCredentials(nCreds.UserName, ssPwd, rootUri);
                ssPwd.Dispose();
                // Only a non-empty cookie is stored and returned; otherwise control falls through
                // to the null return.
                if (cookieCSOM.NotEmpty())
                {
                    WebHelpers.SafeSetCookies(requestProvider.CookieContainer, rootUri, cookieCSOM);
                    return new OfficeFormsResult(200, new String[] { cookieCSOM }, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Caught exception in CSOM.getCookies for {0}: {1}", url, ex.Message));
            }
            return null;
        }
    }
}
