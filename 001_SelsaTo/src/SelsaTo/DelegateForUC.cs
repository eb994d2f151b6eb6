/*
 * Event signatures that pass a HoleTable along with the sender and event arguments.
 */
using System;
using System.Windows.Forms;
using SelsaTo.Entity;

namespace SelsaTo
{
    public delegate void MyParentEventHandler(object sender, EventArgs e, HoleTable hole);
    public delegate void MyHoleEventHandler(object sender, MouseEventArgs e, HoleTable hole);
}
