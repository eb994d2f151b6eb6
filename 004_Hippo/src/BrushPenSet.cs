/*
 * Builds and owns the GDI+ brushes and pens a chart draws with. Fixed colors come from a palette,
 * or from a designer for the back, inner back, fore and back-line colors, and per-series colors go
 * into four parallel lists keyed by series index. Each constructor creates the single-purpose
 * brushes and pens and then calls SetColors. SetColors fills keys 0 to 5 of the four lists and,
 * when transparency is on, picks alpha values by chart kind. Those alpha values stay in fields and
 * are applied again to every series that the Add overloads append later, so the chart kind chosen
 * at construction also shapes colors added afterwards. Dispose releases every brush and pen the
 * object holds at that moment, including the list entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;

namespace Hippo
{
    /// <summary>
    /// Callers read the lists by the same integer key, so key n in BrushSetDefalut, BrushSetShadow,
    /// PenSet and PenOutline together describes one series. Every path in this class that adds to
    /// one list adds to all four, which keeps their counts equal.
    /// </summary>
    public class BrushPenSet : IDisposable
    {

        /// <summary>
        /// Fill brushes per series. Keys run from 0 without gaps, which AddGraphItem relies on when
        /// it uses Count as the next key, since SortedList.Add throws on a key that is already
        /// present.
        /// </summary>
        SortedList<int, SolidBrush> _BrushSetDefalut;
        /// <summary>
        /// Shadow fill brushes per series, under the same keys as the fill list.
        /// </summary>
        SortedList<int, SolidBrush> _BrushSetShadow;
        /// <summary>
        /// Per-series line pens; the ones SetColors creates are 1 unit wide.
        /// </summary>
        SortedList<int, Pen> _PenSet;
        /// <summary>
        /// Per-series outline pens. The built-in six use the palette line colors unchanged at the
        /// width SetColors picks, and added series are forced to an alpha of 255.
        /// </summary>
        SortedList<int, Pen> _PenOutline;

        /// <summary>
        /// The third constructor takes these three brushes from the designer; the other two
        /// constructors take them from the palette.
        /// </summary>
        SolidBrush _BrushBackColor;
        SolidBrush _BrushBackColorInner;
        SolidBrush _BrushPenColor;

        /// <summary>
        /// The graph background and figure brushes come from the palette in all three constructors.
        /// </summary>
        SolidBrush _BrushGraphBackColor;
        SolidBrush _BrushFigureColor;
        SolidBrush _BrushXTextColor;
        SolidBrush _BrushYTextColor;
        SolidBrush _BrushTitleForeColor;
        SolidBrush _BrushLogoForeColor;

        /// <summary>
        /// BackLinePen follows the designer in the third constructor and the palette otherwise; the
        /// two coordinate pens always come from the palette.
        /// </summary>
        Pen _BackLinePen;
        Pen _PenCoodinate;
        Pen _PenYrepresentCoodinate;

        /// <summary>
        /// Fill brushes for the built-in slots. SetColors stores the same objects in
        /// BrushSetDefalut under keys 0 to 5, so a field and its list entry are one instance.
        /// </summary>
        SolidBrush pie1;
        SolidBrush pie2;
        SolidBrush pie3;
        SolidBrush pie4;
        SolidBrush pie5;
        SolidBrush pie6;

        /// <summary>
        /// Line pens for the built-in slots, also stored under PenSet keys 0 to 5.
        /// </summary>
        Pen bp1;
        Pen bp2;
        Pen bp3;
        Pen bp4;
        Pen bp5;
        Pen bp6;

        /// <summary>
        /// Shadow brushes for the built-in slots, also stored under BrushSetShadow keys 0 to 5.
        /// </summary>
        SolidBrush pie11;
        SolidBrush pie21;
        SolidBrush pie31;
        SolidBrush pie41;
        SolidBrush pie51;
        SolidBrush pie61;

        /// <summary>
        /// Outline pens for the built-in slots, stored under PenOutline keys 0 to 5, all at the
        /// width SetColors computes.
        /// </summary>
        Pen bp12;
        Pen bp22;
        Pen bp32;
        Pen bp42;
        Pen bp52;
        Pen bp62;

        /// <summary>
        /// Alpha values for fills, shadows and lines. They stay 255 unless SetColors takes its
        /// transparent branch, and AddGraphItem reads them for every later series. For example, a
        /// transparent Pie chart leaves them at 222, 50 and 120, so a series added afterwards gets
        /// a fill with alpha 222.
        /// </summary>
        int defaultColorArg = 255;
        int shadowColorArg = 255;
        int lineColorArg = 255;

        /// <summary>
        /// Enumerator over the list passed to Add. NextGraphItem reads from it, so it must be set
        /// before NextGraphItem runs, and it keeps pointing at the last list after the walk ends.
        /// </summary>
        IEnumerator<GraphItem> item;

        /// <summary>
        /// Looks up the palette for the theme, then builds exactly the same set as the palette-only
        /// constructor.
        /// </summary>
        public BrushPenSet(bool IsTransparent, ChartKind cKind, ThemeKind themeKind)
        {
            // A new factory is created on each call, and the palette it returns for the theme
            // feeds every color below.
            PaletteFactory pFactory = new PaletteFactory();
            IPalette palette = pFactory.GetPaletteInstance(themeKind);

            // Each constructor creates a new instance for every one of these non-series brushes
            // and pens, and Dispose releases them.
            BrushBackColor = new SolidBrush(palette.DefaultBackColor);
            BrushBackColorInner = new SolidBrush(palette.DefaultInnerBackColor);
            BrushPenColor = new SolidBrush(palette.DefaultPenColor);
            BrushGraphBackColor = new SolidBrush(palette.DefaultGraphBackColor);
            BrushFigureColor = new SolidBrush(palette.DefaultFiguresColor);

            BackLinePen = new Pen(palette.DefualtBackLineColor);
            // PenCoodinate and PenYrepresentCoodinate take their widths from Figures constants,
            // while BackLinePen uses the Pen default width of one.
            PenCoodinate = new Pen(palette.DefaultCoodinateColor, Figures.DefaultCoordinateWidth);
            PenYrepresentCoodinate = new Pen(palette.DefaultLineColor, Figures.DefaultLineWidth);

            // Color.Empty has an alpha of 0, so these four brushes draw nothing visible until a
            // caller assigns other brushes through the setters.
            BrushLogoForeColor = new SolidBrush(Color.Empty);
            BrushTitleForeColor = new SolidBrush(Color.Empty);
            BrushXTextColor = new SolidBrush(Color.Empty);
            BrushYTextColor = new SolidBrush(Color.Empty);

            // SetColors runs last and only touches the per-series fields, the four lists and the
            // alpha fields, none of which the lines above set.
            SetColors(palette, IsTransparent, cKind);
        }

        /// <summary>
        /// Same construction as the theme-based constructor, but with a palette supplied by the
        /// caller; a null palette fails at its first member access.
        /// </summary>
        public BrushPenSet(IPalette palette, bool IsTransparent, ChartKind cKind)
        {
            BrushBackColor = new SolidBrush(palette.DefaultBackColor);
            BrushBackColorInner = new SolidBrush(palette.DefaultInnerBackColor);
            BrushPenColor = new SolidBrush(palette.DefaultPenColor);
            BrushGraphBackColor = new SolidBrush(palette.DefaultGraphBackColor);
            BrushFigureColor = new SolidBrush(palette.DefaultFiguresColor);

            BackLinePen = new Pen(palette.DefualtBackLineColor);
            PenCoodinate = new Pen(palette.DefaultCoodinateColor, Figures.DefaultCoordinateWidth);
            PenYrepresentCoodinate = new Pen(palette.DefaultLineColor, Figures.DefaultLineWidth);

            BrushLogoForeColor = new SolidBrush(Color.Empty);
            BrushTitleForeColor = new SolidBrush(Color.Empty);
            BrushXTextColor = new SolidBrush(Color.Empty);
            BrushYTextColor = new SolidBrush(Color.Empty);

            SetColors(palette, IsTransparent, cKind);
        }

        /// <summary>
        /// Takes the back, inner back, fore and back-line colors from the designer, and everything
        /// else, including all per-series colors, from the palette.
        /// </summary>
        public BrushPenSet(IPalette palette, ChartDesigner designer, bool IsTransparent, ChartKind cKind)
        {
            BrushBackColor = new SolidBrush(designer.BackColor);
            BrushBackColorInner = new SolidBrush(designer.BackColorInner);
            BrushPenColor = new SolidBrush(designer.ForeColor);
            // From here on the palette is used again, so a designer changes only the four values
            // above.
            BrushGraphBackColor = new SolidBrush(palette.DefaultGraphBackColor);
            BrushFigureColor = new SolidBrush(palette.DefaultFiguresColor);

            BackLinePen = new Pen(designer.BackLineColor);
            PenCoodinate = new Pen(palette.DefaultCoodinateColor, Figures.DefaultCoordinateWidth);
            PenYrepresentCoodinate = new Pen(palette.DefaultLineColor, Figures.DefaultLineWidth);

            BrushLogoForeColor = new SolidBrush(Color.Empty);
            BrushTitleForeColor = new SolidBrush(Color.Empty);
            BrushXTextColor = new SolidBrush(Color.Empty);
            BrushYTextColor = new SolidBrush(Color.Empty);

            SetColors(palette, IsTransparent, cKind);
        }

        /// <summary>
        /// Fills keys 0 to 5 of the four series lists. Without transparency the palette colors are
        /// used as they are. With it, the chart kind picks the alpha for fills, shadows and lines
        /// and stores the three values in fields for AddGraphItem. Slot 5 holds the ETC colors.
        /// </summary>
        private void SetColors(IPalette palette, bool IsTransparent, ChartKind cKind)
        {
            // Width of the outline pens created after the branch; only the Pie and Doughnut cases
            // raise it to 2.
            int lineWidth = 1;
            if (IsTransparent == false)
            {
                // Opaque case: fills and shadows use the palette colors with their own alpha, and
                // the alpha fields keep their initial 255 for later series.
                pie1 = new SolidBrush(palette.DefaultColor1);
                // Slot 1 uses DefaultColor3 and slot 2 uses DefaultColor2 in every branch. The
                // same swap holds for the shadows, line pens and outline pens, so each slot always
                // draws from one color family.
                pie2 = new SolidBrush(palette.DefaultColor3);
                pie3 = new SolidBrush(palette.DefaultColor2);
                pie4 = new SolidBrush(palette.DefaultColor4);
                pie5 = new SolidBrush(palette.DefaultColor5);
                pie6 = new SolidBrush(palette.DefaultETCColor);

                pie11 = new SolidBrush(palette.DefaultColor1Shadow);
                pie21 = new SolidBrush(palette.DefaultColor3Shadow);
                pie31 = new SolidBrush(palette.DefaultColor2Shadow);
                pie41 = new SolidBrush(palette.DefaultColor4Shadow);
                pie51 = new SolidBrush(palette.DefaultColor5Shadow);
                pie61 = new SolidBrush(palette.DefaultETCColorShadow);

                // In this branch the line pens are built from the shadow colors, while most
                // transparent branches use the Line colors instead.
                bp1 = new Pen(palette.DefaultColor1Shadow, 1.0f);
                bp2 = new Pen(palette.DefaultColor3Shadow, 1.0f);
                bp3 = new Pen(palette.DefaultColor2Shadow, 1.0f);
                bp4 = new Pen(palette.DefaultColor4Shadow, 1.0f);
                bp5 = new Pen(palette.DefaultColor5Shadow, 1.0f);
                bp6 = new Pen(palette.DefaultETCColorShadow, 1.0f);
            }
            else
            {
                // Color.FromArgb(alpha, color) keeps the RGB of the palette color and replaces its
                // alpha, which must lie in 0 to 255; every value below does.
                if (cKind == ChartKind.Pie)
                {
                    // Pie: fills at alpha 222 for slots 0 to 2 and 230 for slots 3 to 5, faint
                    // shadows at 50, lines at 120, and 2-unit outlines.
                    lineWidth = 2;
                    defaultColorArg = 222;
                    shadowColorArg = 50;
                    lineColorArg = 120;

                    // defaultColorArg was set just above, so these brushes and any series added
                    // later share alpha 222.
                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    // Slots 3 to 5 use the literal 222 + 8, an alpha of 230, rather than
                    // defaultColorArg, so later series do not get this value.
                    pie4 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultETCColor));

                    // With alpha 50 out of 255 the shadow brushes are mostly transparent.
                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    // Line pens stay 1 unit wide; lineWidth affects only the outline pens created
                    // after the branch.
                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Pylamid)
                {
                    // Pylamid: same fill and line alphas as Pie, but the shadows are at 222 and
                    // the outline width is left at 1.
                    defaultColorArg = 222;
                    shadowColorArg = 222;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Doughnut)
                {
                    // Doughnut matches the Pie case value for value, including the 2-unit
                    // outlines.
                    lineWidth = 2;
                    defaultColorArg = 222;
                    shadowColorArg = 50;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(222 + 8, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Column)
                {
                    // Column: only slot 0 uses defaultColorArg (200). Slots 1 to 5 step down
                    // through fixed alphas 190, 180, 170, 160 and 160, and the slot 4 shadow uses
                    // 100 instead of shadowColorArg. Later series still get 200 and 190 from the
                    // fields.
                    defaultColorArg = 200;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    // Changing defaultColorArg in this branch affects only slot 0 and later
                    // series, because these alphas are literals.
                    pie2 = new SolidBrush(Color.FromArgb(190, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(180, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(170, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(160, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(160, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    // The slot 4 shadow uses a literal 100 here and in the Bar, Line, Step, Gantt
                    // and fallback cases.
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Bar)
                {
                    // Bar repeats the Column values exactly.
                    defaultColorArg = 200;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(190, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(180, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(170, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(160, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(160, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Line)
                {
                    // Line: slots 0 to 4 fill at defaultColorArg (170) and slot 5 at a literal
                    // 170, so all six match. Shadows are at 190 except slot 4 at 100, and lines
                    // are at 120.
                    defaultColorArg = 170;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(170, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Circular)
                {
                    // Circular: a low fill alpha of 90 and shadows at 130. The line pens here use
                    // the palette's base colors at a fixed alpha of 150, so the lineColorArg of
                    // 180 reaches only series added later.
                    defaultColorArg = 90;
                    shadowColorArg = 130;
                    lineColorArg = 180;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(150, palette.DefaultColor1), 1.0f);
                    bp2 = new Pen(Color.FromArgb(150, palette.DefaultColor3), 1.0f);
                    bp3 = new Pen(Color.FromArgb(150, palette.DefaultColor2), 1.0f);
                    bp4 = new Pen(Color.FromArgb(150, palette.DefaultColor4), 1.0f);
                    bp5 = new Pen(Color.FromArgb(150, palette.DefaultColor5), 1.0f);
                    // Slot 5 alone takes its pen from the ETC line color instead of the base
                    // color.
                    bp6 = new Pen(Color.FromArgb(150, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Step)
                {
                    // Step repeats the Line values exactly.
                    defaultColorArg = 170;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(170, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else if (cKind == ChartKind.Gantt)
                {
                    // Gantt repeats the Column values exactly.
                    defaultColorArg = 200;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(190, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(180, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(170, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(160, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(160, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
                else
                {
                    // Any other kind: fills at 150 for all six slots, shadows at 190 except slot 4
                    // at 100, and lines at 120.
                    defaultColorArg = 150;
                    shadowColorArg = 190;
                    lineColorArg = 120;

                    pie1 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor1));
                    pie2 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor3));
                    pie3 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor2));
                    pie4 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor4));
                    pie5 = new SolidBrush(Color.FromArgb(defaultColorArg, palette.DefaultColor5));
                    pie6 = new SolidBrush(Color.FromArgb(150, palette.DefaultETCColor));

                    pie11 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor1Shadow));
                    pie21 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor3Shadow));
                    pie31 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor2Shadow));
                    pie41 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultColor4Shadow));
                    pie51 = new SolidBrush(Color.FromArgb(100, palette.DefaultColor5Shadow));
                    pie61 = new SolidBrush(Color.FromArgb(shadowColorArg, palette.DefaultETCColorShadow));

                    bp1 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor1Line), 1.0f);
                    bp2 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor3Line), 1.0f);
                    bp3 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor2Line), 1.0f);
                    bp4 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor4Line), 1.0f);
                    bp5 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultColor5Line), 1.0f);
                    bp6 = new Pen(Color.FromArgb(lineColorArg, palette.DefaultETCColorLine), 1.0f);
                }
            }

            // Outline pens use the palette line colors with no alpha override in both branches.
            // For example, a transparent Pie or Doughnut yields six pens 2 units wide, and every
            // other case yields pens 1 unit wide.
            bp12 = new Pen(palette.DefaultColor1Line, lineWidth);
            bp22 = new Pen(palette.DefaultColor3Line, lineWidth);
            bp32 = new Pen(palette.DefaultColor2Line, lineWidth);
            bp42 = new Pen(palette.DefaultColor4Line, lineWidth);
            bp52 = new Pen(palette.DefaultColor5Line, lineWidth);
            bp62 = new Pen(palette.DefaultETCColorLine, lineWidth);

            // New lists replace whatever the properties held before; each constructor calls
            // SetColors once, so the lists start empty.
            BrushSetDefalut = new SortedList<int, SolidBrush>();
            BrushSetShadow = new SortedList<int, SolidBrush>();
            PenSet = new SortedList<int, Pen>();
            PenOutline = new SortedList<int, Pen>();

            // Keys 0 to 4 take the five main slots, and key 5 for the ETC slot is added below.
            // Because SortedList orders by key, the ETC slot still sits after key 4, and appended
            // series start at key 6.
            BrushSetDefalut.Add(0, pie1);
            BrushSetDefalut.Add(1, pie2);
            BrushSetDefalut.Add(2, pie3);
            BrushSetDefalut.Add(3, pie4);
            BrushSetDefalut.Add(4, pie5);

            BrushSetShadow.Add(0, pie11);
            BrushSetShadow.Add(1, pie21);
            BrushSetShadow.Add(2, pie31);
            BrushSetShadow.Add(3, pie41);
            BrushSetShadow.Add(4, pie51);

            PenSet.Add(0, bp1);
            PenSet.Add(1, bp2);
            PenSet.Add(2, bp3);
            PenSet.Add(3, bp4);
            PenSet.Add(4, bp5);

            PenOutline.Add(0, bp12);
            PenOutline.Add(1, bp22);
            PenOutline.Add(2, bp32);
            PenOutline.Add(3, bp42);
            PenOutline.Add(4, bp52);

            // The ETC entries go in last, each under key 5 in its own list, which brings every
            // list to a count of 6.
            BrushSetDefalut.Add(5, pie6);
            BrushSetShadow.Add(5, pie61);
            PenSet.Add(5, bp6);
            PenOutline.Add(5, bp62);
        }

        /// <summary>
        /// Appends one series per item of the list after the entries already present, using the
        /// alpha values SetColors stored.
        /// </summary>
        public void Add(GraphItemList brushPenList)
        {
            // A null list returns before any enumerator is made, so the lists and the item field
            // keep their earlier state.
            if (brushPenList == null)
                return;

            // The enumerator goes into a field because NextGraphItem takes no arguments and reads
            // it from there.
            item = brushPenList.GetEnumerator();
            // Must follow the assignment above, because NextGraphItem reads the field it sets.
            NextGraphItem();
        }

        /// <summary>
        /// Does nothing unless the list is non-null and has at least one item, so a reset with an
        /// empty list keeps the built-in slots. With isReset, the brushes and pens of the four lists
        /// are disposed, the lists emptied, and the new series take keys from 0.
        /// </summary>
        public void Add(GraphItemList brushPenList, bool isReset)
        {
            if (brushPenList != null && brushPenList.Count > 0)
            {
                // Disposal comes before Clear, since after Clear the lists no longer reach these
                // objects.
                if (isReset)
                {
                    foreach (SolidBrush brush in BrushSetDefalut.Values)
                        brush.Dispose();
                    foreach (SolidBrush brush in BrushSetShadow.Values)
                        brush.Dispose();
                    foreach (Pen pen in PenSet.Values)
                        pen.Dispose();
                    foreach (Pen pen in PenOutline.Values)
                        pen.Dispose();
                    BrushSetDefalut.Clear();
                    BrushSetShadow.Clear();
                    PenSet.Clear();
                    PenOutline.Clear();
                }

                // With or without a reset, appending goes through the single-list Add, whose keys
                // start at the current Count.
                Add(brushPenList);
            }
        }

        /// <summary>
        /// Recursive walk: each successful MoveNext appends one series and calls itself again, so
        /// the recursion depth grows by one per item. The walk stops at the first MoveNext that
        /// returns false, which is the very first call for an empty list.
        /// </summary>
        private void NextGraphItem()
        {
            if (item.MoveNext())
            {
                // Each GraphItem supplies four colors, one per list, and the stored alpha fields
                // override the alpha of the first three.
                AddGraphItem(item.Current.DefaultColor, item.Current.ShadowColor, item.Current.LineColor, item.Current.OutlineColor);
                // The recursive call follows the add, so series are appended in enumeration order.
                NextGraphItem();
            }
        }

        /// <summary>
        /// Appends a single series under the same alpha rules as the list overloads.
        /// </summary>
        public void Add(Color defaultColor, Color shadowColor, Color lineColor, Color outlineColor)
        {
            AddGraphItem(defaultColor, shadowColor, lineColor, outlineColor);
        }

        /// <summary>
        /// Each list receives a new entry under its current Count. For example, after construction
        /// each list holds keys 0 to 5, so the first added series lands at key 6 in all four; after
        /// a reset it lands at key 0.
        /// </summary>
        private void AddGraphItem(Color defaultColor, Color shadowColor, Color lineColor, Color outlineColor)
        {
            // The passed colors keep their RGB but take the stored alphas: 255 each for an opaque
            // set, or 200 for the fill and 190 for the shadow in a transparent Column chart.
            BrushSetDefalut.Add(BrushSetDefalut.Count, new SolidBrush(Color.FromArgb(defaultColorArg, defaultColor)));
            BrushSetShadow.Add(BrushSetShadow.Count, new SolidBrush(Color.FromArgb(shadowColorArg, shadowColor)));
            // Pen(Color) makes a pen one unit wide, matching the built-in line pens.
            PenSet.Add(PenSet.Count, new Pen(Color.FromArgb(lineColorArg, lineColor)));
            // The outline is forced to alpha 255, and its width stays one even where the built-in
            // outlines are 2 units wide.
            PenOutline.Add(PenOutline.Count, new Pen(Color.FromArgb(255, outlineColor)));
        }

        #region 속성

        /// <summary>
        /// The list setters replace the reference without disposing the brushes or pens of the old
        /// list. Dispose later releases only what the current list holds.
        /// </summary>
        public SortedList<int, SolidBrush> BrushSetDefalut
        {
            get { return _BrushSetDefalut; }
            set { _BrushSetDefalut = value; }
        }

        public SortedList<int, SolidBrush> BrushSetShadow
        {
            get { return _BrushSetShadow; }
            set { _BrushSetShadow = value; }
        }

        public SortedList<int, Pen> PenSet
        {
            get { return _PenSet; }
            set { _PenSet = value; }
        }

        public SortedList<int, Pen> PenOutline
        {
            get { return _PenOutline; }
            set { _PenOutline = value; }
        }

        /// <summary>
        /// The setters of the single brushes and pens only swap the reference; the object replaced
        /// is not disposed here, and Dispose releases whatever each property holds at that time.
        /// </summary>
        public SolidBrush BrushXTextColor
        {
            get { return _BrushXTextColor; }
            set { _BrushXTextColor = value; }
        }

        public SolidBrush BrushYTextColor
        {
            get { return _BrushYTextColor; }
            set { _BrushYTextColor = value; }
        }

        public SolidBrush BrushTitleForeColor
        {
            get { return _BrushTitleForeColor; }
            set { _BrushTitleForeColor = value; }
        }

        public SolidBrush BrushLogoForeColor
        {
            get { return _BrushLogoForeColor; }
            set { _BrushLogoForeColor = value; }
        }

        public SolidBrush BrushBackColor
        {
            get { return _BrushBackColor; }
            set { _BrushBackColor = value; }
        }

        public SolidBrush BrushBackColorInner
        {
            get { return _BrushBackColorInner; }
            set { _BrushBackColorInner = value; }
        }

        public SolidBrush BrushPenColor
        {
            get { return _BrushPenColor; }
            set { _BrushPenColor = value; }
        }

        public SolidBrush BrushGraphBackColor
        {
            get { return _BrushGraphBackColor; }
            set { _BrushGraphBackColor = value; }
        }

        public SolidBrush BrushFigureColor
        {
            get { return _BrushFigureColor; }
            set { _BrushFigureColor = value; }
        }

        public Pen BackLinePen
        {
            get { return _BackLinePen; }
            set { _BackLinePen = value; }
        }

        public Pen PenCoodinate
        {
            get { return _PenCoodinate; }
            set { _PenCoodinate = value; }
        }

        public Pen PenYrepresentCoodinate
        {
            get { return _PenYrepresentCoodinate; }
            set { _PenYrepresentCoodinate = value; }
        }

        #endregion 속성

        #region IDisposable 멤버

        /// <summary>
        /// Releases the single brushes and pens, then every entry of the four series lists, then
        /// the text, title and logo brushes. Each property is read without a null check, so a
        /// setter that stored null makes Dispose throw. The pie and bp fields are released through
        /// the lists as long as the lists still hold those objects.
        /// </summary>
        public void Dispose()
        {
            BrushBackColor.Dispose();
            BrushBackColorInner.Dispose();
            BrushPenColor.Dispose();
            BrushGraphBackColor.Dispose();
            BrushFigureColor.Dispose();
            BackLinePen.Dispose();
            PenCoodinate.Dispose();
            PenYrepresentCoodinate.Dispose();

            // The backing fields read here return the same lists as the properties.
            foreach (SolidBrush brush in this._BrushSetDefalut.Values)
            {
                brush.Dispose();
            }
            foreach (SolidBrush brush in this._BrushSetShadow.Values)
            {
                brush.Dispose();
            }

            foreach (Pen p in this._PenSet.Values)
            {
                p.Dispose();
            }

            foreach (Pen p in this._PenOutline.Values)
            {
                p.Dispose();
            }

            // These hold the Color.Empty brushes from the constructor unless a caller assigned
            // others.
            BrushXTextColor.Dispose();
            BrushYTextColor.Dispose();
            BrushTitleForeColor.Dispose();
            BrushLogoForeColor.Dispose();
        }

        #endregion
    }
}
