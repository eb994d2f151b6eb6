/*
 * Draws vertical columns for one or more value columns of a DataTable, either flat or as layered
 * pseudo-3D, and writes value labels at their ends. Values are scaled by yUnitPixel / RepsntValue
 * into pixel heights measured from Coordinative.Zero, and categories step along x by xUnitPixel.
 * DrawGraph builds one rectangle per category for each series and layer and paints a whole layer
 * at a time. DrawFigures works out the rectangles again for one layer and writes the cell text
 * beside them. In stacked mode a running height per category is shared by all series, so series
 * order sets stacking order.
 */
using System;
using System.Data;
using System.Drawing;

namespace Hippo.Charts
{
    public class ColumnChart : BaseChart
    {
        /// <summary>
        /// Created at the start of DrawGraph from Palette.DefaultPenColor and disposed at its end.
        /// </summary>
        protected SolidBrush Sol;
        protected int ThreeDwidth = 0;//設定3D的總寬度為 0

        public ColumnChart(int width, int height)
            : base(ChartKind.Column, width, height)
        {
            // In Vertical orientation categories run along x and values along y.
            this.CoordinateType = CoordinateType.Vertical;
        }

        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Rows of this expanded table are read below; it needs at least XitemCount rows,
            // because item i reads Rows[i - 1].
            DataTable tableCoordinative = Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);

            Sol = new SolidBrush(Palette.DefaultPenColor);
            // One rectangle per category, reused for every series and layer and fully rewritten
            // before each layer is painted.
            RectangleF[] RectArea = new RectangleF[Coordinative.XitemCount];
            float width = GetVarWidth(ValueColumns.Length);
            float x = 0;
            // Running stacked height in pixels per category, shared across all series.
            float[] TempBackHeight = new float[Coordinative.XitemCount];

            for (int dataColumnIndex = 0; dataColumnIndex < ValueColumns.Length; dataColumnIndex++)
            {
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

                // In 3D each series is drawn as a pile of layers, each one pixel left of and lower
                // than the previous one, and the series index times DivisionWidth shifts the whole
                // series. The layer count is capped at xUnitPixel truncated to an int:
                // DivisionWidth 5 with xUnitPixel 30 gives 5 layers, and series 1 is offset by 5.
                if (ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = dataColumnIndex * ThreeDemension.DivisionWidth;

                    if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                    {
                        ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                    }
                }

                // Layer 0 and the last layer are filled, and the layers between are only outlined.
                // A count of 1 never reaches the last-layer branch, so no depth edges are drawn.
                for (int iter = 0; iter < ThreeDemetionLoopCount; iter++)
                {
                    for (int i = 1; i < Coordinative.XitemCount + 1; i++)
                    {
                        string temp = CommonUtil.CheckDataValidation(tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString());
                        // Example: a raw 75 with yUnitPixel 20 and RepsntValue 50 gives a column
                        // 30 pixels high.
                        float value = float.Parse(temp) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);
                        int sign = 1;
                        // A negative value is flipped to a positive height; a stacked one hangs
                        // down from the top of the stack below it.
                        if (value < 0)
                            sign = -1;

                        // Width is the column thickness and height is the magnitude of the value;
                        // the top edge chosen below sets the direction.
                        SizeF Length = new SizeF(width, value * sign);
                        RectangleF rect = new RectangleF();

                        if (ThreeDemension.Is3D)
                        {
                            if (Coordinative.StackType == StackType.None)
                            {
                                // Centres the column in its band, then moves it left per layer and
                                // by the series offset. Example: Zero.X 50, xUnitPixel 60, width
                                // 12, i 1, layer 0 and no offset give x = 50 + 60 - 36 = 74,
                                // centred on 80.
                                x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - iter - (Coordinative.xUnitPixel / 2 + width / 2) - ThreeLocationWidth;
                                if (value < 0)
                                {
                                    // A negative column has its top at the axis, moved down by
                                    // layer and offset. A positive one rises value pixels above
                                    // that same shifted base.
                                    rect = new RectangleF(new PointF(x, Coordinative.Zero.Y + iter + ThreeLocationWidth), Length);
                                }
                                else
                                {
                                    rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (value - iter - ThreeLocationWidth)), Length);
                                }
                            }
                            else
                            {
                                x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - iter - (Coordinative.xUnitPixel / 2 + width / 2);
                                // Example on layer 0: a running height of 40 and a value of 30
                                // give a top of Zero.Y - 70 and a height of 30.
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (TempBackHeight[i - 1] + Math.Max(value, 0) - iter)), Length);
                                // The base grows only on the last layer, so every layer of this
                                // series starts from the same height. The added 1 leaves a
                                // one-pixel gap: segments 40 and 30 cover 0 to 40 and 41 to 71
                                // above the axis.
                                if (iter == ThreeDemetionLoopCount - 1)
                                    TempBackHeight[i - 1] += value + 1;
                            }
                            RectArea.SetValue(rect, i - 1);
                        }
                        else
                        {
                            if (Coordinative.StackType == StackType.None)
                            {
                                // Series sit side by side from left to right in the band. Example:
                                // xUnitPixel 60, width 12, three series, Zero.X 50 and i 1 give x
                                // values of 62, 74 and 86, a 36-pixel group centred on 80.
                                x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - (Coordinative.xUnitPixel / 2 + width * ValueColumns.Length / 2) + dataColumnIndex * width;
                                if (value < 0)
                                {
                                    // A flat negative column has its top exactly on the axis and
                                    // extends down.
                                    rect = new RectangleF(new PointF(x, Coordinative.Zero.Y), Length);
                                }
                                else
                                {
                                    rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (value - iter - ThreeLocationWidth)), Length);
                                }
                            }
                            else
                            {
                                // Flat stacking centres one column in the band and grows the base
                                // on each pass, with no gap between segments.
                                x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - (Coordinative.xUnitPixel / 2 + width * 1 / 2);
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (TempBackHeight[i - 1] + Math.Max(value, 0) - iter)), Length);
                                TempBackHeight[i - 1] += (value);
                            }
                            RectArea.SetValue(rect, i - 1);
                        }

                        // Columns of zero height record no corners, and their corner slots stay at
                        // default points.
                        if (value != 0)
                        {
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

                    // Each layer's rectangles are painted together once every category has been
                    // placed; the last layer is painted after the inner ones and covers them.
                    if (iter == 0)
                    {
                        if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
                        {
                            ChartGraphic.FillRectangles(BrushPenSets.BrushSetDefalut[dataColumnIndex], RectArea);
                        }
                        else if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
                        {
                            for (int i = 0; i < RectArea.Length; i++)
                            {
                                // An exception while building or filling one column's gradient is
                                // swallowed; that column stays unfilled and the outline is still
                                // drawn.
                                try
                                {
                                    // A 90-degree gradient shades from the series fill colour at
                                    // the top to its outline colour at the bottom of each
                                    // rectangle.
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
                        // Refilling the last layer gives a solid face over the outlined inner
                        // layers.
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
                            // Lines join matching first-layer and last-layer corners of each
                            // column with a fresh pen in the outline colour, which is disposed
                            // after the loop.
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
                        // Inner layers are outlined only, with the series' PenSet pen.
                        ChartGraphic.DrawRectangles(BrushPenSets.PenSet[dataColumnIndex], RectArea);
                    }
                }
            }
            Sol.Dispose();
        }



        /// <summary>
        /// Labels each column with its cell text. The rectangles follow the DrawGraph rules for a
        /// single layer: the last layer in 3D and layer 0 when flat.
        /// </summary>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            DataTable tableCoordinative = Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);


            float width = GetVarWidth(ValueColumns.Length);
            float x = 0;
            RectangleF[] RectArrayText = new RectangleF[Coordinative.XitemCount];
            // Running stacked height per category for label placement, kept separately from
            // DrawGraph's array.
            float[] TempFullLeght = new float[Coordinative.XitemCount];


            for (int dataColumnIndex = 0; dataColumnIndex < ValueColumns.Length; dataColumnIndex++)
            {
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
                    float value = float.Parse(temp) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);

                    int sign = 1;
                    if (value < 0)
                        sign = -1;

                    SizeF Length = new SizeF(width, value * sign);
                    RectangleF rect = new RectangleF();
                    // In 3D this is set to the last layer, which DrawGraph paints last, so the
                    // label follows the face on top.
                    int iter = 0;
                    if (ThreeDemension.Is3D)
                    {
                        iter = ThreeDemetionLoopCount - 1;
                        if (Coordinative.StackType == StackType.None)
                        {
                            x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - iter - (Coordinative.xUnitPixel / 2 + width / 2) - ThreeLocationWidth;
                            if (value < 0)
                            {
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y + iter + ThreeLocationWidth), Length);
                            }
                            else
                            {
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (value - iter - ThreeLocationWidth)), Length);
                            }
                        }
                        else
                        {
                            x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - iter - (Coordinative.xUnitPixel / 2 + width / 2);
                            // For labels in 3D stacking, the base also subtracts the series
                            // offset, and it grows by the value plus DivisionWidth for each
                            // segment.
                            rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (TempFullLeght[i - 1] + Math.Max(value, 0) - iter - ThreeLocationWidth)), Length);
                            TempFullLeght[i - 1] += (value) + ThreeDemension.DivisionWidth;
                        }

                        RectArrayText.SetValue(rect, i - 1);
                    }
                    else
                    {
                        if (Coordinative.StackType == StackType.None)
                        {
                            x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - (Coordinative.xUnitPixel / 2 + width * ValueColumns.Length / 2) + dataColumnIndex * width;
                            if (value < 0)
                            {
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y), Length);
                            }
                            else
                            {
                                rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (value - iter - ThreeLocationWidth)), Length);
                            }
                        }
                        else
                        {
                            x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - (Coordinative.xUnitPixel / 2 + width * 1 / 2);
                            rect = new RectangleF(new PointF(x, Coordinative.Zero.Y - (TempFullLeght[i - 1] + Math.Max(value, 0) - iter - ThreeLocationWidth)), Length);
                            TempFullLeght[i - 1] += (value);
                        }
                        RectArrayText.SetValue(rect, i - 1);
                    }

                    // The raw cell text, not the validated value, is what gets drawn and checked
                    // for a minus sign.
                    string text = tableCoordinative.Rows[i - 1][ValueColumns[dataColumnIndex]].ToString();

                    float YTempPoint = 0;
                    // Non-stacked text containing a minus sign is placed at the column's bottom
                    // edge (its top plus its height). All other labels start 5 pixels above the
                    // top.
                    if (text.IndexOf('-') > -1 && Coordinative.StackType == StackType.None)
                    {
                        YTempPoint = Length.Height;
                    }
                    else
                    {
                        YTempPoint = -5;
                    }

                    // Only every XRepstCount-th category is labelled; XRepstCount 2 labels items
                    // 2, 4 and 6. The count must not be zero, because i % 0 throws.
                    if (i % Coordinative.XRepstCount == 0)
                    {
                        if (Coordinative.StackType == StackType.None)
                        {
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, text, Palette, new PointF(RectArrayText[i - 1].X, RectArrayText[i - 1].Y + YTempPoint), BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, ValueColumns.Length, CoordinateType.Vertical);
                        }
                        else
                        {                            
                            // Stacked labels sit at the segment's bottom edge, and YTempPoint is
                            // not used here.
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, text, Palette, new PointF(RectArrayText[i - 1].X, RectArrayText[i - 1].Bottom), BrushPenSets.BrushSetDefalut[dataColumnIndex].Color, ValueColumns.Length, CoordinateType.Vertical);
                        }
                    }
                }
            }
        }
    }
}
