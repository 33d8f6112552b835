/*
 * Adds the connected user's information to the base connection info.
 */
namespace com.daltedor.contentlibrary {

public interface ConnectionInfoEx : ConnectionInfo {

  	UserInfo getUserInfo();
	
}
}
