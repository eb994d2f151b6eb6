using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 차트의 제목. Drawn above the graph when Text is not empty.
    /// </summary>
    public class Titles
    {
        public Titles(ThemeKind themeKind) : this(new PaletteFactory().GetPaletteInstance(themeKind))
        { }

        public Titles(IPalette p)
        {
            ForeColor = p.DefaultTitleColor;
        }

        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("굴림", 12F, FontStyle.Bold);
        public Color ForeColor { get; set; }
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
    }
}
