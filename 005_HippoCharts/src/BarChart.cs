/*
 * Draws horizontal bars for one or more value columns of a DataTable, either flat or as layered
 * pseudo-3D, and writes value labels next to them. DrawGraph and DrawFigures each expand the
 * source with Coordinative.GetFullStackedDataSource. They then go series by series and item by
 * item, turning each value into a pixel length (value × xUnitPixel / RepsntValue) measured from
 * Coordinative.Zero. The two methods largely repeat the same rectangle geometry, so a label lands
 * on the bar that DrawGraph's first layer draws, and a layout change in one method needs the same
 * change in the other. Base-class fields ThreeDemetionLoopCount and ThreeLocationWidth are
 * rewritten for each series before they are used.
 */
using System.Drawing;
using System.Data;

namespace Hippo.Charts
{
    public class BarChart : BaseChart
    {
        /// <summary>
        /// Created at the start of DrawGraph from Palette.DefaultPenColor and disposed at its end,
        /// so it only holds a brush during that call.
        /// </summary>
        protected SolidBrush Sol;

        public BarChart(int width, int height)
            : base(ChartKind.Bar, width, height)
        {
            // In Horizon orientation categories step down the y axis and values run along x. That
            // is why both draw methods scale values by xUnitPixel and step categories by
            // yUnitPixel.
            this.CoordinateType = CoordinateType.Horizon;
        }

        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Rows are read from this expanded table, not from chartSource. It must have at least
            // XitemCount rows, because item i reads Rows[i - 1].
            DataTable tableCoordinative = Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);

            Sol = new SolidBrush(Palette.DefaultPenColor);
            // Holds one rectangle per category and is reused for every series and layer. Every
            // slot is rewritten in each item pass before the layer is drawn, so no rectangle from
            // an earlier series is left behind.
            RectangleF[] RectArea = new RectangleF[Coordinative.XitemCount];
            // Running stacked length in pixels for each category, shared by all series, so each
            // series starts where the previous one ended.
            float[] TempBackHeight = new float[Coordinative.XitemCount];

            RectangleF rect = new RectangleF();
            float y = 0, x = 0;

            // Thickness of each bar along y, taken from GetVarWidth for this number of series; it
            // becomes the rectangle height.
            float width = GetVarWidth(ValueColumns.Length);
            for (int dataColumnIndex = 0; dataColumnIndex < ValueColumns.Length; dataColumnIndex++)
            {
                // Corners of each bar on the first layer (Front_) and on the last layer (Back_),
                // kept per category so the depth edges can join them after the last layer is
                // painted.
                PointF[] Front_TopLeft = new PointF[Coordinative.XitemCount];
                PointF[] Back_TopLeft = new PointF[Coordinative.XitemCount];
                PointF[] Front_TopRight = new PointF[Coordinative.XitemCount];
                PointF[] Back_TopRight = new PointF[Coordinative.XitemCount];
                PointF[] Front_BottomRight = new PointF[Coordinative.XitemCount];
                PointF[] Back_BottomRight = new PointF[Coordinative.XitemCount];
                PointF[] Front_BottomLeft = new PointF[Coordinative.XitemCount];
                PointF[] Back_BottomLeft = new PointF[Coordinative.XitemCount];

                PointF Back_Left = new PointF();
                PointF Back_Right = new PointF();
                PointF Back_RightBottom = new PointF();
                PointF Back_LeftBottom = new PointF();
                PointF Front_Left = new PointF();
                PointF Front_Right = new PointF();
                PointF Front_RightBottom = new PointF();
                PointF Front_LeftBottom = new PointF();

                // In 3D each series is drawn as ThreeDemetionLoopCount layers, each one pixel left
                // of and lower than the one before. The whole series is also shifted by its index
                // times DivisionWidth, so with DivisionWidth 6, series 2 sits 12 pixels further
                // left and down.
                if (ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = dataColumnIndex * ThreeDemension.DivisionWidth;
                    // The layer count is capped at xUnitPixel truncated to an int, but
                    // ThreeLocationWidth still uses the uncapped DivisionWidth. Example:
                    // DivisionWidth 8 with xUnitPixel 5.7 gives 5 layers, while series 1 is still
                    // offset by 8.
                    if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                    {
                        ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                    }
                }

                // Layer 0 and the last layer are filled, and the layers between are only outlined.
                // With a count of 1 only the layer-0 branch runs, so no depth edges are drawn;
                // with 0 nothing of the series is drawn.
                for (int iter = 0; iter < ThreeDemetionLoopCount; iter++)
                {
                    for (int i = 1; i < Coordinative.XitemCount + 1; i++)
                    {
                        // float.Parse throws on any text here that is not a number, which ends the
                        // whole call.
                        string temp = CommonUtil.CheckDataValidation(tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString());
                        // Example: a raw 250 with xUnitPixel 40 and RepsntValue 100 gives a bar
                        // 100 pixels long.
                        float value = float.Parse(temp) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);

                        int sign = 1;
                        if (value < 0)
                            sign = -1;

                        // The rectangle width is the magnitude of the value; the sign only decides
                        // on which side of Zero.X the bar starts.
                        SizeF Length = new SizeF(value * sign, width);

                        if (ThreeDemension.Is3D)
                        {
                            if (Coordinative.StackType == StackType.None)
                            {
                                // A negative bar ends one pixel left of the axis. Example: value
                                // -30 at layer 0 with no series offset gives x = Zero.X - 31 and
                                // width 30, spanning Zero.X - 31 to Zero.X - 1.
                                if (value < 0)
                                    x = Coordinative.Zero.X - iter - ThreeLocationWidth - Length.Width - 1;
                                else
                                    x = Coordinative.Zero.X - iter - ThreeLocationWidth;


                                // Population bars of every series share one y: the top edge of
                                // band i, moved down one pixel per layer, so series overlap.
                                // Otherwise the formula reduces to band centre minus half the
                                // thickness, plus iter and ThreeLocationWidth, so the bar is
                                // centred in its band and later series move down.
                                if (Coordinative.BarType == BarType.Population)
                                    y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter);
                                else
                                    y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter - (Coordinative.yUnitPixel / 2 + (Length.Height / 2)) - ThreeLocationWidth + (Length.Height));
                            }
                            else
                            {
                                // A negative stacked bar runs left from the end of the stack; the
                                // stack offset accumulates negatives too.
                                Length = new SizeF(value * sign, width);
                                // Example: a stack of 20 then -10 places the second bar at x =
                                // Zero.X + 20 - 10 on layer 0. It spans 10 to 20 pixels right of
                                // the axis and leaves the running offset at 10.
                                x = Coordinative.Zero.X - iter + TempBackHeight[i - 1] + System.Math.Min(value, 0);
                                // Centres a single bar in the band (band centre minus half its
                                // thickness) and moves it down one pixel per layer; stacked series
                                // are not spread across the band.
                                y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter - (Coordinative.yUnitPixel / 2 + (Length.Height / 2)) + Length.Height);

                                // The offset grows only on the last layer, so every layer of this
                                // series starts from the same base. Adding on each layer would
                                // push each successive layer further along.
                                if (iter == ThreeDemetionLoopCount - 1)
                                    TempBackHeight[i - 1] += value;
                            }
                        }
                        else
                        {
                            if (Coordinative.StackType == StackType.None)
                            {
                                if (value < 0)
                                    x = Coordinative.Zero.X - iter - ThreeLocationWidth - Length.Width - 1;
                                else
                                    x = Coordinative.Zero.X - iter - ThreeLocationWidth;


                                // Population bars start one fifth of a band below the band's top
                                // edge and overlap. Otherwise series sit side by side with series
                                // 0 lowest: yUnitPixel 40, width 10, two series, Zero.Y 300 and i
                                // 1 give a band centre of 280, series 0 at y 280 and series 1 at y
                                // 270, a 20-pixel group centred on the band.
                                if (Coordinative.BarType == BarType.Population)
                                    y = Coordinative.Zero.Y - Coordinative.yUnitPixel * i + Coordinative.yUnitPixel * (1 / 5f);
                                else
                                    y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - (Coordinative.yUnitPixel / 2 + width * ValueColumns.Length / 2) + (dataColumnIndex + 1) * width);
                            }
                            else
                            {
                                Length = new SizeF(value * sign, width);
                                // Flat stacking places each segment at the running end; values 20
                                // and 30 give segments starting at Zero.X and Zero.X + 20.
                                x = Coordinative.Zero.X + TempBackHeight[i - 1] + System.Math.Min(value, 0);
                                // Same centring as the 3D stacked case, without the one-pixel
                                // shift per layer.
                                y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - (Coordinative.yUnitPixel / 2 + (width * 1 / 2)) + width);
                                TempBackHeight[i - 1] += value;
                            }
                        }
                        rect = new RectangleF(new PointF(x, y), Length);
                        RectArea.SetValue(rect, i - 1);

                        // Zero-length bars record no corners, so their slots in the corner arrays
                        // keep default PointF values.
                        if (value != 0)
                        {
                            // The first layer's corners are one end of each depth edge; the last
                            // layer's corners, recorded below, are the other end.
                            if (iter == 0)
                            {
                                Front_Left = new PointF(rect.X, rect.Y);
                                Front_Right = new PointF(rect.X + rect.Width, rect.Y);
                                Front_RightBottom = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
                                Front_LeftBottom = new PointF(rect.X, rect.Y + rect.Height);

                                Front_TopLeft.SetValue(Front_Left, i - 1);
                                Front_TopRight.SetValue(Front_Right, i - 1);
                                Front_BottomRight.SetValue(Front_RightBottom, i - 1);
                                Front_BottomLeft.SetValue(Front_LeftBottom, i - 1);
                            }
                            else if (iter == ThreeDemetionLoopCount - 1)
                            {
                                Back_Left = new PointF(rect.X, rect.Y);
                                Back_Right = new PointF(rect.X + rect.Width, rect.Y);
                                Back_RightBottom = new PointF(rect.X + rect.Width, rect.Y + rect.Height);
                                Back_LeftBottom = new PointF(rect.X, rect.Y + rect.Height);

                                Back_TopLeft.SetValue(Back_Left, i - 1);
                                Back_TopRight.SetValue(Back_Right, i - 1);
                                Back_BottomRight.SetValue(Back_RightBottom, i - 1);
                                Back_BottomLeft.SetValue(Back_LeftBottom, i - 1);
                            }
                        }
                    }
                    // A layer is painted all at once after every category has been placed. The
                    // last layer is painted after the inner ones and covers them where they
                    // overlap.
                    if (iter == 0)
                    {
                        if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
                        {
                            // The fill colour comes from BrushSetDefalut indexed by series, so the
                            // brush and pen sets need at least ValueColumns.Length entries.
                            ChartGraphic.FillRectangles(BrushPenSets.BrushSetDefalut[dataColumnIndex], RectArea);
                        }
                        else if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
                        {
                            for (int i = 0; i < RectArea.Length; i++)
                            {
                                // Any exception while building or filling one bar's gradient is
                                // swallowed. That bar stays unfilled, the loop goes on to the next
                                // bar, and the outline below is still drawn.
                                try
                                {
                                    // A 90-degree LinearGradientBrush shades each rectangle from
                                    // the series fill colour to its outline colour from top to
                                    // bottom.
                                    Brush DesignIllustration = new System.Drawing.Drawing2D.LinearGradientBrush(RectArea[i], BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, BrushPenSets.PenOutline[dataColumnIndex].Color, 90f);
                                    ChartGraphic.FillRectangle(DesignIllustration, RectArea[i]);
                                    DesignIllustration.Dispose();
                                }
                                catch { }
                            }
                        }
                        ChartGraphic.DrawRectangles(BrushPenSets.PenOutline[dataColumnIndex], RectArea);
                    }
                    else if (iter == ThreeDemetionLoopCount - 1)
                    {
                        // Filling the last layer again with the same brush puts a solid face over
                        // the outlines of the inner layers.
                        if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
                        {
                            ChartGraphic.FillRectangles(BrushPenSets.BrushSetDefalut[dataColumnIndex], RectArea);
                        }
                        else if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
                        {
                            for (int i = 0; i < RectArea.Length; i++)
                            {
                                try
                                {
                                    Brush DesignIllustration = new System.Drawing.Drawing2D.LinearGradientBrush(RectArea[i], BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, BrushPenSets.PenOutline[dataColumnIndex].Color, 90f);
                                    ChartGraphic.FillRectangle(DesignIllustration, RectArea[i]);
                                    DesignIllustration.Dispose();
                                }
                                catch { }
                            }
                        }
                        ChartGraphic.DrawRectangles(BrushPenSets.PenOutline[dataColumnIndex], RectArea);

                        if (ThreeDemension.Is3D)
                        {
                            // A fresh pen in the outline colour draws lines between matching
                            // first-layer and last-layer corners of each bar; it is disposed once
                            // all bars are done.
                            Pen EdgePen = new Pen(BrushPenSets.PenOutline[dataColumnIndex].Color);
                            for (int i = 0; i < Front_TopLeft.Length; i++)
                            {
                                ChartGraphic.DrawLine(EdgePen, Front_TopLeft[i], Back_TopLeft[i]);
                                ChartGraphic.DrawLine(EdgePen, Front_TopRight[i], Back_TopRight[i]);
                                ChartGraphic.DrawLine(EdgePen, Front_BottomRight[i], Back_BottomRight[i]);

                                //還是需要透明/不透明時...
                                if (IsTransParent)
                                {
                                    ChartGraphic.DrawLine(EdgePen, Front_BottomLeft[i], Back_BottomLeft[i]);
                                }
                            }                            
                            EdgePen.Dispose();
                        }
                    }
                    else
                    {
                        // Inner layers get only an outline in the series' PenSet pen; the pile of
                        // outlines between the two filled faces shows the depth.
                        ChartGraphic.DrawRectangles(BrushPenSets.PenSet[dataColumnIndex], RectArea);
                    }
                }
            }
            Sol.Dispose();
        }

        /// <summary>
        /// Labels each bar with its raw cell text. The rectangle is worked out again by DrawGraph's
        /// rules for the first layer, and the text is placed beside the bar's end.
        /// </summary>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            DataTable tableCoordinative = Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);

            RectangleF rect = new RectangleF();
            float width = GetVarWidth(ValueColumns.Length);
            float y = 0;
            float x = 0;
            RectangleF[] RectArray = new RectangleF[Coordinative.XitemCount];
            // Running stacked length per category, kept separately from DrawGraph's array and
            // starting again from zero.
            float[] TempBackWidth = new float[Coordinative.XitemCount];
            // Never changes, so every label follows the first layer of a 3D bar.
            int iter = 0;

            for (int dataColumnIndex = 0; dataColumnIndex < ValueColumns.Length; dataColumnIndex++)
            {
                // Recomputed here because ThreeLocationWidth shifts the bar that each label
                // follows.
                if (ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = dataColumnIndex * ThreeDemension.DivisionWidth;
                    if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                    {
                        ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                    }
                }

                for (int i = 1; i < Coordinative.XitemCount + 1; i++)
                {
                    string temp = CommonUtil.CheckDataValidation(tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString());

                    float value = float.Parse(temp) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);

                    int sign = 1;
                    if (value < 0)
                        sign = -1;

                    SizeF Length = new SizeF(value * sign, width);

                    if (ThreeDemension.Is3D)
                    {
                        if (Coordinative.StackType == StackType.None)
                        {
                            if (value < 0)
                                x = Coordinative.Zero.X - iter - ThreeLocationWidth - Length.Width - 1;
                            else
                                x = Coordinative.Zero.X - iter - ThreeLocationWidth;

                            if (Coordinative.BarType == BarType.Population)
                                y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter);
                            else
                                y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter - (Coordinative.yUnitPixel / 2 + (Length.Height / 2)) - ThreeLocationWidth + (Length.Height));
                        }
                        else
                        {
                            Length = new SizeF(value, width);
                            x = Coordinative.Zero.X - iter + TempBackWidth[i - 1];
                            y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - iter - (Coordinative.yUnitPixel / 2 + (Length.Height / 2)) + (Length.Height));

                            // With no layer loop here, the stacked offset grows once per item.
                            TempBackWidth[i - 1] += (value);
                        }
                    }
                    else
                    {
                        if (Coordinative.StackType == StackType.None)
                        {                            
                            if (value < 0)
                                x = Coordinative.Zero.X - iter - ThreeLocationWidth - Length.Width - 1;
                            else
                                x = Coordinative.Zero.X - iter - ThreeLocationWidth;

                            if (Coordinative.BarType == BarType.Population)
                                y = Coordinative.Zero.Y - Coordinative.yUnitPixel * i + Coordinative.yUnitPixel * (1 / 5f);
                            else
                                y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - (Coordinative.yUnitPixel / 2 + width * ValueColumns.Length / 2) + (dataColumnIndex + 1) * width);                            
                        }
                        else
                        {
                            Length = new SizeF(value, width);
                            x = Coordinative.Zero.X + TempBackWidth[i - 1];
                            y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * i - (Coordinative.yUnitPixel / 2 + (width * 1 / 2)) + width);
                            TempBackWidth[i - 1] += (value);
                        }
                    }

                    rect = new RectangleF(new PointF(x, y), Length);
                    RectArray.SetValue(rect, i - 1);

                    float TempX = 0;

                    // A non-negative bar gets its label 3 pixels past its right end. A negative
                    // bar gets it to the left of its left edge, by the text width plus 10.
                    // Example: text "-25" measuring 18.6 wide gives TempX = -10 - 18 = -28.
                    if (value >= 0)
                    {
                        TempX = RectArray[i - 1].Width + 3;
                    }
                    else
                    {
                        TempX = -10 - (int)ChartGraphic.MeasureString(tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString(), Coordinative.GraghFigures.Font).Width;
                    }

                    // Only every YRepstCount-th category is labelled; YRepstCount 3 labels items
                    // 3, 6 and 9. The count must not be zero, because i % 0 throws.
                    if (i % Coordinative.YRepstCount == 0)
                    {
                        if (Coordinative.StackType == StackType.None)
                        {
                            // DrawFiguresRectangles returns the Graphics to keep drawing on, and
                            // it is stored back into ChartGraphic; the series colour and the
                            // series count are passed along with the text.
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString(), Palette, new PointF(RectArray[i - 1].X + TempX, RectArray[i - 1].Y), BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, ValueColumns.Length, CoordinateType.Horizon);
                        }
                        else
                        {
                            // Stacked labels start at the segment's left edge. In 3D they are
                            // moved left and down by DivisionWidth; in flat mode they are not
                            // moved.
                            int depthShift = ThreeDemension.DivisionWidth;
                            if (!ThreeDemension.Is3D)
                                depthShift = 0;
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString(), Palette, new PointF(RectArray[i - 1].Left - depthShift, RectArray[i - 1].Y + depthShift), BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, ValueColumns.Length, CoordinateType.Horizon);
                        }
                    }
                }
            }
        }
    }
}
