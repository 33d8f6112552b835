/*
 * User properties that also report the content site they belong to.
 */
namespace com.daltedor.contentlibrary {

public interface ContentUserProperties : UserProperties {

        ContentSite getSite();

}
}
