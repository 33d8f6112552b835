/*
 * Fills in Logz.io log settings once Harmony initializes: an encoded user email if none is stored,
 * the UI language, the Office version, the desktop edition and the proxy used to reach the
 * endpoint. OnInit only registers a handler, so the work waits for the init event. That handler
 * then registers another one that recomputes the proxy setting whenever a proxy event arrives.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;

using com.daltedor.configurations;
using com.daltedor.utils;

using Daltedor.Harmony.OutlookSidebar;
using Daltedor.Harmony.Utils;

using Microsoft.Win32;

namespace Daltedor.Harmony.AddIn
{
	/// <summary>
	/// Sets default values for Logz.io user log
	/// </summary>
	internal static class LogzioHandler
	{
		public static void OnInit( IHarmony addin )
		{
		    addin.AddHandler<OnHarmonyInit>((x, o) => onInit(addin));
		}

		private static void onInit( IHarmony addin )
		{
			string sEMail = MailUtils.GetUsageCurrentEmails( addin ).FirstOrDefault();

			// The email is stored only when none is stored yet, so an existing value is kept.
			if( CultureUtils.NotEmpty( sEMail ) &&
				CultureUtils.isEmpty( RegistrationManager.EncodedEmail ) ) {

				byte[] pEncodedEmail = Encoding.ASCII.GetBytes( sEMail );
				// Base64url of the ASCII bytes of the first usage email.
				string encodedEmail = com.daltedor.utils.Utils.ConvertToBase64Url( pEncodedEmail );

				RegistrationManager.EncodedEmail = encodedEmail;
			}

			var harmonyCi = CultureUtils.getCultureInfo( Daltedor.Utils.UIUtil.LanguageId );
			// The parent culture's name is stored, e.g. "en-US" yields "en".
			IHarmonyConfiguration.ObvaroLanguage.setValue( ( harmonyCi.Parent ?? harmonyCi ).Name );

			IHarmonyConfiguration.OfficeVersion.setValue( addin.Statistics.OfficeVersion + "" );
			IHarmonyConfiguration.DesktopEdition.setValue( Office365Configuration.SupportMicrosoftTeams.isTrue() ? "Microsoft 365" : "Enterprise" );
			proxyChanged( addin.Proxy );

		    addin.AddHandler<Daltedor.Windows.Forms.EventArgs<IWebProxy>>((x, proxy) => proxyChanged(proxy.Value));
		}
		
		static void proxyChanged( IWebProxy proxy )
		{
			Uri endpoint = new Uri( IHarmonyConfiguration.LogzioEndpoint.getValue() );
			Uri realProxy = null;
			// A proxy address is recorded only when the proxy is not equal to the system proxy and
			// does not bypass the endpoint; otherwise an empty string is stored.
			if( proxy != null && !proxy.Equals( WebRequest.GetSystemWebProxy() ) && !proxy.IsBypassed( endpoint ) )
				realProxy = proxy.GetProxy( endpoint );

			IHarmonyConfiguration.LogzioProxy.setValue( realProxy != null ? realProxy + "" : string.Empty );
		}
	}
}
