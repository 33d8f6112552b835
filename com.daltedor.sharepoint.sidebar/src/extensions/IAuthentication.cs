/*
 * Authentication settings. They hold an AuthenticationType, a username and password, a client
 * certificate id, and integrated and browser authentication flags, each with a setter. Cloud,
 * custom authentication and resolved state can only be read.
 */
using IKVM.Attributes;
using ikvm.lang;
using java.lang;
using com.daltedor.contentlibrary;

namespace com.daltedor.sharepoint.sidebar.extensions
{
	public interface IAuthentication
	{
		bool isResolved();

		AuthenticationType getAuthenticationType();

		string getUsername();

		string getPassword();

		bool isCloud();

		bool isBrowserAuthentication();

		bool isCustomAuthentication();

		string getClientCertificateId();

		void setClientCertificateId(string certificateId);

		bool isIntegratedSecurity();

		void setUsername(string username);

		void setPassword(string password);

		void setIntegratedSecurity(bool integratedSecurity);

		void setBrowserAuthentication(bool browserAuthentication);
	}
}
