using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 차트 바탕의 색상과 범례 표시 여부
    /// </summary>
    public class ChartDesigner
    {
        public ChartDesigner(ThemeKind themeKind) : this(new PaletteFactory().GetPaletteInstance(themeKind))
        { }

        public ChartDesigner(IPalette p)
        {
            BackColor = p.DefaultBackColor;
            BackColorInner = p.DefaultInnerBackColor;
            ForeColor = p.DefaultPenColor;
            BackLineColor = p.DefualtBackLineColor;
        }

        /// <summary>배경색</summary>
        public Color BackColor { get; set; }
        /// <summary>그래프 영역 배경색</summary>
        public Color BackColorInner { get; set; }
        /// <summary>글자색</summary>
        public Color ForeColor { get; set; }
        /// <summary>테두리 선 색</summary>
        public Color BackLineColor { get; set; }
        /// <summary>범례 표시 여부</summary>
        public bool IsDisplayLegendBox { get; set; } = true;
    }
}
