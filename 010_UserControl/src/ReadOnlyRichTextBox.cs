/*
 * A RichTextBox that shows text but never keeps keyboard focus. The constructor sets the base box
 * to read-only and takes it out of the tab order, and the window procedure hands any incoming
 * focus back to the control that lost it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace User_Control
{
    public class ReadOnlyRichTextBox : System.Windows.Forms.RichTextBox
    {
        private const int WM_SETFOCUS = 7;

        protected Font _font = new Font("Arial", 10);

        public ReadOnlyRichTextBox()
        {
            base.ReadOnly = true;
            base.TabStop = false;
            base.Font = _font;

            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>
        /// Defaults to Arial 10; a new font is kept in _font and shown by the base box.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                _font = value;
                base.Font = value;
            }
        }

        /// <summary>
        /// This property hides the base property from the designer. It always reports true and
        /// ignores writes, while the constructor keeps the base flag true.
        /// </summary>
        [Browsable(false)]
        public new bool ReadOnly
        {
            get { return true; }
            set { } // do nothing
        }

        [Browsable(false)]
        public new bool TabStop
        {
            get { return false; }
            set { } // do nothing
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // WParam carries the handle of the window that just lost focus. Focus goes back to
                // that window and the base never sees the message, so the box never holds the
                // caret. A handle that maps to no .NET control just drops the message.
                case WM_SETFOCUS:
                    IntPtr hWnd = m.WParam;
                    Control ctrl = Control.FromHandle(hWnd);
                    if (ctrl != null)
                        ctrl.Select();
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
           
        }

    }
}
