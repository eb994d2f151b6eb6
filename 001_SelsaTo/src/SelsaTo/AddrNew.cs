/*
 * Declares AddrNew, an internal class with no fields and an empty constructor.
 */
namespace SelsaTo
{
    class AddrNew
    {
        public AddrNew()
        {
        }
    }
}
