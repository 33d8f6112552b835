/*
 * Declares an empty class in the Resources namespace; it has no members.
 */
namespace com.daltedor.utils.ui.Resources {
    class Marker {
    }
}
