using System;

namespace com.daltedor.contentlibrary {

/// <summary>
/// Credentials and an address for a content server. Some connectors take the user and password from
/// the URL instead.
/// </summary>
public interface ConnectionInfo {

	/**
	 * Returns the user name for login to the ECM system. Check the value of getUrl()
	 * because some Connectors may ignore this parameter.
	 */
	String getUser();

	/**
	 * Returns the password for login to the ECM system. Check the value of getUrl()
	 * because some Connectors may ignore this parameter.
	 */
	String getPassword();


	/**
	 * Returns the URL for connection to the ECM system. The format of the URL is
	 * specified by some ECM connectors.
	 */
	String getUrl();
	
	
	String getServerType();	
	
    String getCookies();
    
}
}
