/*
 * Declares an empty class that holds no state and has only a parameterless constructor.
 */
using System.Windows.Forms;

namespace SelsaTo
{
    class AddrAuto
    {
        public AddrAuto()
        {
        }
    }
}
