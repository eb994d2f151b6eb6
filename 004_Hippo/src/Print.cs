/*
 * Declares an empty Print class with no members.
 */
namespace Hippo
{
    public class Print
    { }
}
