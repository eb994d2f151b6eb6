/*
 * Holds the font, colour and StringFormat for a graph's number labels, which default to 8-point
 * regular type in black.
 */
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 그래프 수치 표시 형식
    /// </summary>
    public class GraghFigures
    {
        public Font Font { get; set; } = new Font("굴림", 8, FontStyle.Regular);
        public Color ForeColor { get; set; } = Color.Black;
        public StringFormat StringFormat { get; set; } = new StringFormat();
    }
}
