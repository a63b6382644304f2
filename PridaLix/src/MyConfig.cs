/*
 * Declares an empty internal class with no members, holding no state.
 */
namespace PridaLix
{
    class MyConfig
    {
    }
}
