/*
 * Supplies theme colours through IPalette. The general colours cover the title, the backgrounds,
 * the grid lines, the figures and the pens. There are also five numbered series colours plus
 * ETCColor, each with a Shadow and a Line variant. Palette fills every property with the default
 * theme in its constructor. PalettePurity runs that constructor first and then overwrites only
 * some of the values, so whatever it does not set keeps the default theme's colour. All properties
 * stay settable, so single colours of either theme can be changed after construction.
 */
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 기본 테마의 색상
    /// </summary>
    public class Palette : IPalette
    {
        public Palette()
        {
            DefaultTitleColor = Color.Black;
            DefaultBackColor = Color.White;
            DefaultInnerBackColor = Color.WhiteSmoke;
            DefualtBackLineColor = Color.Silver;
            DefaultFiguresColor = Color.Black;
            DefaultGraphBackColor = Color.White;
            DefaultCoodinateColor = Color.Gainsboro;
            DefaultPenColor = Color.DimGray;
            DefaultLineColor = Color.Gray;

            // These are the six fill colours. The Shadow and Line groups below use the same
            // numbering, so Color1Shadow and Color1Line pair with Color1.
            DefaultColor1 = Color.RoyalBlue;
            DefaultColor2 = Color.OrangeRed;
            DefaultColor3 = Color.ForestGreen;
            DefaultColor4 = Color.Gold;
            DefaultColor5 = Color.DarkViolet;
            DefaultETCColor = Color.SaddleBrown;

            // In this theme each shadow is a darker shade of the fill with the same number, such
            // as Navy for RoyalBlue.
            DefaultColor1Shadow = Color.Navy;
            DefaultColor2Shadow = Color.DarkRed;
            DefaultColor3Shadow = Color.DarkGreen;
            DefaultColor4Shadow = Color.DarkGoldenrod;
            DefaultColor5Shadow = Color.Indigo;
            DefaultETCColorShadow = Color.Maroon;

            // Line colours follow the same numbering as the fills and shadows.
            DefaultColor1Line = Color.MidnightBlue;
            DefaultColor2Line = Color.Firebrick;
            DefaultColor3Line = Color.DarkOliveGreen;
            DefaultColor4Line = Color.Peru;
            DefaultColor5Line = Color.Purple;
            DefaultETCColorLine = Color.Sienna;
        }

        public Color DefaultTitleColor { get; set; }
        public Color DefaultBackColor { get; set; }
        public Color DefaultInnerBackColor { get; set; }
        public Color DefualtBackLineColor { get; set; }
        public Color DefaultFiguresColor { get; set; }
        public Color DefaultGraphBackColor { get; set; }
        public Color DefaultCoodinateColor { get; set; }
        public Color DefaultPenColor { get; set; }
        public Color DefaultLineColor { get; set; }

        public Color DefaultColor1 { get; set; }
        public Color DefaultColor2 { get; set; }
        public Color DefaultColor3 { get; set; }
        public Color DefaultColor4 { get; set; }
        public Color DefaultColor5 { get; set; }
        public Color DefaultETCColor { get; set; }

        public Color DefaultColor1Shadow { get; set; }
        public Color DefaultColor2Shadow { get; set; }
        public Color DefaultColor3Shadow { get; set; }
        public Color DefaultColor4Shadow { get; set; }
        public Color DefaultColor5Shadow { get; set; }
        public Color DefaultETCColorShadow { get; set; }

        public Color DefaultColor1Line { get; set; }
        public Color DefaultColor2Line { get; set; }
        public Color DefaultColor3Line { get; set; }
        public Color DefaultColor4Line { get; set; }
        public Color DefaultColor5Line { get; set; }
        public Color DefaultETCColorLine { get; set; }
    }

    /// <summary>
    /// Purity 테마의 색상
    /// </summary>
    public class PalettePurity : Palette
    {
        /// <summary>
        /// The base constructor has already run here. DefaultBackColor, DefaultFiguresColor,
        /// DefaultGraphBackColor, DefaultCoodinateColor and DefaultLineColor are not set below, so
        /// Purity keeps White, Black, White, Gainsboro and Gray for them.
        /// </summary>
        public PalettePurity()
        {
            DefaultTitleColor = Color.SteelBlue;
            DefaultInnerBackColor = Color.AliceBlue;
            DefualtBackLineColor = Color.LightSteelBlue;
            DefaultPenColor = Color.SlateGray;

            // All six fill colours are replaced, and so are all the Shadow and Line colours below;
            // only the general colours above are partly inherited.
            DefaultColor1 = Color.DeepSkyBlue;
            DefaultColor2 = Color.HotPink;
            DefaultColor3 = Color.LimeGreen;
            DefaultColor4 = Color.Orange;
            DefaultColor5 = Color.MediumPurple;
            DefaultETCColor = Color.Turquoise;

            DefaultColor1Shadow = Color.DodgerBlue;
            DefaultColor2Shadow = Color.DeepPink;
            DefaultColor3Shadow = Color.SeaGreen;
            DefaultColor4Shadow = Color.DarkOrange;
            DefaultColor5Shadow = Color.SlateBlue;
            DefaultETCColorShadow = Color.LightSeaGreen;

            DefaultColor1Line = Color.SteelBlue;
            DefaultColor2Line = Color.MediumVioletRed;
            DefaultColor3Line = Color.Green;
            DefaultColor4Line = Color.Chocolate;
            DefaultColor5Line = Color.DarkSlateBlue;
            DefaultETCColorLine = Color.DarkCyan;
        }
    }
}
