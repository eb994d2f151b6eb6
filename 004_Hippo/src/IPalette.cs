using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 차트의 테마
    /// </summary>
    public enum ThemeKind
    {
        /// <summary>default theme </summary>
        Default = 0,
        /// <summary>Purity</summary>
        Purity,
        /// <summary>Window</summary>
        Window,
        /// <summary>Tree</summary>
        Tree,
        /// <summary>Custom</summary>
        Custom
    }

    /// <summary>
    /// The palette contract behind every default colour; each member is read and writable, so one
    /// shared instance changed at run time affects every chart item that reads it later.
    /// </summary>
    public interface IPalette
    {
        // Color of default title
        Color DefaultTitleColor { get; set; }

        // Default BackColor
        // 배경
        Color DefaultBackColor { get; set; }

        // Color of inner background 
        // 그래프 배경
        Color DefaultInnerBackColor { get; set; }

        // Color of outer background lines 
        // 수평선
        Color DefualtBackLineColor { get; set; }

        // Color of figures
        // 글자
        Color DefaultFiguresColor { get; set; }

        // Color of graph background
        Color DefaultGraphBackColor { get; set; }

        // Color of coordinates
        // 가로,세로 좌표
        Color DefaultCoodinateColor { get; set; }

        // 시리즈 컬러
        Color DefaultPenColor { get; set; }

        // 수직선
        Color DefaultLineColor { get; set; }

        /// 차트 시리즈 기본 컬러
        Color DefaultColor1 { get; set; }
        /// <summary>
        /// Series colours come in fixed slots 1 to 5 plus an ETC slot, so a caller needing more
        /// than five distinct series colours has to fall back to the ETC colour.
        /// </summary>
        Color DefaultColor2 { get; set; }
        Color DefaultColor3 { get; set; }
        Color DefaultColor4 { get; set; }
        Color DefaultColor5 { get; set; }
        Color DefaultETCColor { get; set; }

        /// 차트 그림자 컬러
        Color DefaultColor1Shadow { get; set; }
        /// <summary>
        /// Each shadow slot pairs with the series slot of the same number, so an implementation
        /// should keep the two sets aligned.
        /// </summary>
        Color DefaultColor2Shadow { get; set; }
        Color DefaultColor3Shadow { get; set; }
        Color DefaultColor4Shadow { get; set; }
        Color DefaultColor5Shadow { get; set; }
        Color DefaultETCColorShadow { get; set; }

        /// 차트 선 컬러
        Color DefaultColor1Line { get; set; }
        /// <summary>
        /// Each line slot pairs with the series slot of the same number, giving a separate outline
        /// colour per series colour.
        /// </summary>
        Color DefaultColor2Line { get; set; }
        Color DefaultColor3Line { get; set; }
        Color DefaultColor4Line { get; set; }
        Color DefaultColor5Line { get; set; }
        Color DefaultETCColorLine { get; set; }
    }
}
