/*
 * Declares an empty public class in the System.Linq namespace, with no members.
 */
namespace System.Linq
{
    public class SomeClassThatDoesNothing
    {
    }
}
