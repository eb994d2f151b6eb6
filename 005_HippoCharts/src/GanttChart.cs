/*
 * Draws a Gantt chart onto ChartGraphic from a DataTable: each row becomes one horizontal bar, and
 * the value columns are read in pairs as start and end. DrawGraph turns each pair into pixels with
 * xUnitPixel / RepsntValue along X from Coordinative.Zero and stacks the rows upward by
 * yUnitPixel. In 3D it repeats each bar over several layers, each shifted one pixel, and joins the
 * front and back corners with lines. DrawFigures rebuilds the same bar rectangles and writes a
 * "start ~ end" label on each one, using either the raw values or dates counted from the Gantt
 * start date. Both methods read Coordinative, BrushPenSets and ThreeDemension as they already
 * stand and need at least XitemCount rows in the table.
 */
using System;
using System.Drawing;
using System.Data;
 


namespace Hippo.Charts
{
    /// <summary>
    /// Class GanttChart: BaseChart Class를 상속 받아서
    /// Gantt Chart를 만드는 Class
    /// </summary>
	public class GanttChart : BaseChart
    {
        /// <summary>
        /// Created at the start of DrawGraph and disposed at its end.
        /// </summary>
        protected SolidBrush Sol;

        /// <summary>
        /// Gantt Chart Constructor
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public GanttChart(int width, int height)
            : base(ChartKind.Gantt, width, height)
        {

            // Values run along the X axis and rows are stacked along the Y axis.
            this.CoordinateType = CoordinateType.Horizon;
        }

        /// <summary>
        /// Gantt Chart Graph Drawing Method
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Columns are consumed as start/end pairs, so fewer than two means there is no bar to
            // draw.
            if (ValueColumns.Length < 2) return;
            Sol = new SolidBrush(Palette.DefaultPenColor);

            //RectangleF 4개: x,y 포인트와 Width, Height
            RectangleF[] RecEx = new RectangleF[Coordinative.XitemCount];
            RectangleF rec = new RectangleF();
            //widht => 간트 차트는 너비는 가로인 value값을 가지고 모양은 다음과 같고 3d, 2d 식별 가능
            float width = GetVarWidth(0);
            float Y = 0;
            float X = 0;
            //Z Layout
            PointF[] XPOS = new PointF[Coordinative.XitemCount];
            PointF[] XWPOS = new PointF[Coordinative.XitemCount];
            PointF[] YPOS = new PointF[Coordinative.XitemCount];
            PointF[] YWPOS = new PointF[Coordinative.XitemCount];
            PointF[] YHPOS = new PointF[Coordinative.XitemCount];
            PointF[] YHWPOS = new PointF[Coordinative.XitemCount];
            PointF[] YBPOS = new PointF[Coordinative.XitemCount];
            PointF[] YBWPOS = new PointF[Coordinative.XitemCount];
            PointF X1 = new PointF();
            PointF X2 = new PointF();
            PointF Y1 = new PointF();
            PointF Y2 = new PointF();
            PointF YB1 = new PointF();
            PointF YH1 = new PointF();
            PointF YB2 = new PointF();
            PointF YH2 = new PointF();
            if (this.ThreeDemension.Is3D)
            {
                // The layer count is DivisionWidth capped at xUnitPixel: DivisionWidth 12 with
                // xUnitPixel 8 gives 8 layers. In 2D, ThreeDemetionLoopCount keeps whatever value
                // it already holds.
                ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                ThreeLocationWidth = 0;
                if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                {
                    ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                }
            }
            // Pairs are (0,1), (2,3) and so on. With five columns, the fifth is never read.
            for (var i = 0; i + 1 < ValueColumns.Length; i += 2)
            {
                // Each layer z moves the bar z pixels left and z pixels down, which builds the
                // extruded depth.
                for (var z = 0; z<ThreeDemetionLoopCount; z++)
                {
                    int size=0;
                    // j runs from 1 to XitemCount, and row j - 1 supplies the data.
                    for (var j=1; j < Coordinative.XitemCount +1; j++)
                    {
                        // If the validated text is not a number, float.Parse throws, and this
                        // method does not catch it.
                        string value = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                        string value2 = CommonUtil.CheckDataValidation(chartSource.Rows[j-1][ValueColumns[i+1]].ToString());
                        // Scales a value to pixels. With xUnitPixel 40, RepsntValue 10 and a value
                        // of 5, the result is 20 pixels from the zero point.
                        float gannttValue = float.Parse(value) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);
                        float gannttValue2 = float.Parse(value2) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);

                        // The bar's length is end minus start in pixels, and its height is the
                        // fixed bar width.
                        SizeF rectangleSize = new SizeF(gannttValue2-gannttValue, width);
                        X = Coordinative.Zero.X - z - ThreeLocationWidth + gannttValue;
                        if(this.ThreeDemension.Is3D)
                        {
                            Y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * j - z - (Coordinative.yUnitPixel/2+rectangleSize.Height/2) - ThreeLocationWidth + rectangleSize.Height);
                        }
                        else
                        {
                            // This simplifies to Zero.Y - yUnitPixel*(j - 0.5) - width/2, which
                            // centers the bar on the row. With Zero.Y 300, yUnitPixel 40, width 20
                            // and j 1, the bar spans 270 to 290 around the center at 280. The 3D
                            // form is the same plus z + ThreeLocationWidth.
                            Y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * j - (Coordinative.yUnitPixel / 2 + width / 2) + width);
                        }
                        
                        rec = new RectangleF(new PointF(X, Y),rectangleSize);
                        // RecEx holds only the current layer's rectangle for each row and is
                        // overwritten on every z pass.
                        RecEx.SetValue(rec,j-1);

                        if (z == 0)
                        {
                            // Corners in order: top-left, top-right, bottom-right, bottom-left.
                            X1 = new PointF(rec.X, rec.Y);
                            Y1 = new PointF(rec.X+rec.Width, rec.Y);
                            YH1 = new PointF(rec.X + rec.Width, rec.Y + rec.Height);
                            YB1 = new PointF(rec.X, rec.Y + rec.Height);
                            XPOS.SetValue(X1, j-1);
                            YPOS.SetValue(Y1,j-1);
                            YHPOS.SetValue(YH1, j - 1);
                            YBPOS.SetValue(YB1, j - 1);
                        }
                        else if(z == ThreeDemetionLoopCount - 1)
                        {
                            X2 = new PointF(rec.X, rec.Y);
                            Y2 = new PointF(rec.X + rec.Width, rec.Y);
                            YH2 = new PointF(rec.X + rec.Width, rec.Y + rec.Height);
                            YB2 = new PointF(rec.X, rec.Y + rec.Height);
                            XWPOS.SetValue(X2, j-1);
                            YWPOS.SetValue(Y2, j-1);
                            YHWPOS.SetValue(YH2, j - 1);
                            YBWPOS.SetValue(YB2, j - 1);

                        }

                        //Brush  Pen 설정

                        SolidBrush BrushWithIdx = BrushPenSets.BrushSetDefalut[j-1];
                        // Brushes and pens are chosen by row, so each task keeps its color across
                        // all column pairs. Each set needs at least XitemCount entries.
                        Pen PenWithIdx = BrushPenSets.PenSet[j-1];
                        Pen PenWithIdx2 = BrushPenSets.PenOutline[j-1];
                        System.Drawing.Drawing2D.LinearGradientBrush LGB;

                        // The front and back layers are filled and outlined, while the middle
                        // layers are only outlined with PenSet. The back layer is drawn last, so
                        // it ends up on top.
                        if (z == 0)
                        {
                            if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
                            {
                                ChartGraphic.FillRectangle(BrushWithIdx, RecEx[j-1]);
                            }
                            else if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
                            {
                                try
                                {
                                    // The vertical gradient runs from the row's fill color to its
                                    // outline color. A zero-length bar makes the
                                    // LinearGradientBrush constructor throw, and the empty catch
                                    // then leaves that bar with its outline but no fill.
                                    LGB = new System.Drawing.Drawing2D.LinearGradientBrush(RecEx[j-1], BrushWithIdx.Color, BrushPenSets.PenOutline[j-1].Color, 90f);
                                    ChartGraphic.FillRectangle(LGB, RecEx[j-1]);
                                    LGB.Dispose();
                                }
                                catch
                                { }//Catch End
                            }//Else If

                            ChartGraphic.DrawRectangle(PenWithIdx2, RecEx[j-1].X, RecEx[j-1].Y, RecEx[j-1].Width, RecEx[j-1].Height);
                        }
                        else if(z == ThreeDemetionLoopCount - 1)
                        {
                            if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
                            {
                                ChartGraphic.FillRectangle(BrushWithIdx, RecEx[j-1]);
                            }
                            else if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
                            {
                                try
                                {
                                    LGB = new System.Drawing.Drawing2D.LinearGradientBrush(RecEx[j-1], BrushWithIdx.Color, BrushPenSets.PenOutline[j-1].Color, 90f);
                                    ChartGraphic.FillRectangle(LGB, RecEx[j-1]);
                                    LGB.Dispose();
                                }
                                catch
                                { }//Catch End
                            }//Else If
                            ChartGraphic.DrawRectangle(PenWithIdx2, RecEx[j-1].X, RecEx[j-1].Y, RecEx[j-1].Width, RecEx[j-1].Height);
                            //if 3d is on calc point max value is this point
                            if(Coordinative.XitemCount == j
                                && this.ThreeDemension.Is3D)
                            {   
                                // This runs once the last row's back layer is drawn, and it runs
                                // again for each column pair using that pair's corners. For every
                                // row it joins the top-right and bottom-right corners from front
                                // to back, and also the bottom-left corners when IsTransParent is
                                // set.
                                for (var q = 0; q < XPOS.Length; q++)
                                {
                                    // Rows whose front top-left X equals Zero.X get no connectors;
                                    // with no shift this happens when the start value scales to 0.
                                    if (  XPOS[q].X != Coordinative.Zero.X)
                                    {
                                        ChartGraphic.DrawLine(BrushPenSets.PenOutline[q],
                                            YPOS[q], YWPOS[q]);
                                        ChartGraphic.DrawLine(BrushPenSets.PenOutline[q],
                                            YHPOS[q], YHWPOS[q]);
                                        //TRANSPARENT MODE
                                        if (this.IsTransParent)
                                        {
                                            ChartGraphic.DrawLine(BrushPenSets.PenOutline[q],
                                            YBPOS[q], YBWPOS[q]);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Middle layers: only an outline, which forms the side walls of the 3D
                            // bar.
                            ChartGraphic.DrawRectangle(PenWithIdx, RecEx[j-1].X, RecEx[j-1].Y, RecEx[j-1].Width, RecEx[j-1].Height);
                        }

                        size++;

                    }//j for
                }//z FOR
            }//i: For
            Sol.Dispose();
        }//DrawGraph

        /// <summary>
        /// Recomputes each bar's rectangle as DrawGraph does and draws a "start ~ end" label on it.
        /// It does not loop over layers, so each bar gets one label.
        /// </summary>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            if (ValueColumns.Length < 2) return;
            RectangleF rec = new RectangleF();
            float width = GetVarWidth(ValueColumns.Length); //For Width, y value
            float Y = 0;
            float X = 0;
            RectangleF[] rangeRECT = new RectangleF[Coordinative.XitemCount];
            // idx stays 0, so labels use the front-layer (z = 0) position.
            int idx = 0;
            if (this.ThreeDemension.Is3D)
            {
                ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                ThreeLocationWidth = 0;
                if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                {
                    ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                }
            }

            for (var i = 0; i + 1 < ValueColumns.Length; i += 2)
            {
                for (int j = 1; j < Coordinative.XitemCount + 1; j++)
                {
                    string value = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                    string value2 = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i + 1]].ToString());
                    float gannttValue = float.Parse(value) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);
                    float gannttValue2 = float.Parse(value2) * (float)(Coordinative.xUnitPixel / Coordinative.RepsntValue);

                    SizeF rectangleSize = new SizeF(gannttValue2 - gannttValue, width);
                    X = Coordinative.Zero.X - idx - ThreeLocationWidth + gannttValue;
                    if (this.ThreeDemension.Is3D)
                    {
                        // This simplifies to Zero.Y - yUnitPixel*(j - 0.5) + ThreeLocationWidth,
                        // which puts the top of the label rectangle on the row's center line. In
                        // 2D the top sits half a bar above that line.
                        Y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * j - idx - (Coordinative.yUnitPixel / 2 + rectangleSize.Height / 2) - ThreeLocationWidth + (rectangleSize.Height / 2));
                    }
                    else
                    {
                        Y = Coordinative.Zero.Y - (Coordinative.yUnitPixel * j - (Coordinative.yUnitPixel / 2 + width / 2) + width);
                    }

                    rec = new RectangleF(new PointF(X, Y), rectangleSize);
                    rangeRECT.SetValue(rec, j - 1);
                    //화면에 표시 해주는 Figures Text 추가 하는 부분
                    string gFText = "";
                    
                    try
                    {
                        // In Date mode each cell is a whole number of days after StartDate: values
                        // 3 and 10 produce StartDate plus 3 days and StartDate plus 10 days,
                        // formatted with DateFormat. The raw cell text goes to int.Parse, so a
                        // value such as 2.5 throws, and the empty catch skips that bar's label.
                        if (Coordinative.GanttAttribute.GanttType == GanttType.Date)
                        {
                            DateTime startDate = Coordinative.GanttAttribute.StartDate.AddDays((int.Parse(chartSource.Rows[j - 1][ValueColumns[i]].ToString())));
                            DateTime endDate = Coordinative.GanttAttribute.StartDate.AddDays((int.Parse(chartSource.Rows[j - 1][ValueColumns[i + 1]].ToString())));
                            gFText = startDate.ToString(Coordinative.GanttAttribute.DateFormat) + " ~ " + endDate.ToString(Coordinative.GanttAttribute.DateFormat);
                        }
                        else
                        {
                            // In other modes the raw cell texts are joined as they stand.
                            gFText = chartSource.Rows[j - 1][ValueColumns[i]].ToString() + " ~ " + chartSource.Rows[j - 1][ValueColumns[i + 1]].ToString();
                        }
                        // The returned Graphics replaces ChartGraphic. Every label uses the first
                        // row's brush color.
                        ChartGraphic = Coordinative.DrawFiguresRectangles2(ChartGraphic, gFText, Palette, rec, BrushPenSets.BrushSetDefalut[0].Color, 1, CoordinateType.Horizon);
                    }
                    catch
                    {

                    }
                }//j for
            }//i:For
        }//DrawFigures
    }//GanntChart: Class
}// Namespace End
