using System;
using System.Data;
using System.Drawing;

namespace Hippo.Charts
{
    /// <summary>
    /// Class ScatterChart
    /// 산점도 도표: Class BaseChart 를 상속 받아서 구현 한다.
    /// </summary>
    public class ScatterChart:BaseChart
    {
        SolidBrush Sol;
        /// <summary>
        /// Scatter Chart Constructor
        /// </summary>
        /// <param name="width">ChartPanle의 width</param>
        /// <param name="height">ChartPanel의 height</param>
        public ScatterChart(int width, int height)
            : base(ChartKind.Scatter, width, height) 
        {
            // Points are placed at X category positions with the value on Y.
            this.CoordinateType = CoordinateType.Vertical;
        }

        /// <summary>
        /// Chart of X ValueSouce to DrawGraph
        /// </summary>
        /// <param name="chartSource">Chart draw datasource to DataTable type</param>
        /// <param name="NameColumn">Chart x value </param>
        /// <param name="ValueColumns">string... Chart y value</param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Sol is created but never used in this method.
            Sol = new SolidBrush(Palette.DefaultPenColor);
            PointF pos;
            // posEx is reused for every series and holds the pixel points of the current one.
            PointF[] posEx = new PointF[Coordinative.XitemCount];
            //line width
            int lineWidth = GetLineWidth();
            //cnt count totally
            for (int i = 0; i < ValueColumns.Length; i++)
            {
                //3d or not have Location Setting
                if (ThreeDemension.Is3D)
                {
                    // In 3D each series is shifted by its index times DivisionWidth, and the loop
                    // count is then forced to 1, so only one layer is drawn.
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = i * ThreeDemension.DivisionWidth;
                    ThreeDemetionLoopCount = 1;
                }

                //3d Layering Count
                for (int Cnt = 0; Cnt < ThreeDemetionLoopCount; Cnt++)
                {
                    //Draw pixel In Graph area
                    for (int j = 1; j < Coordinative.XitemCount + 1; j++)
                    {
                        // Centres each point in its X category; with xUnitPixel 30, row 1 lands at
                        // Zero.X + 15.
                        pos = new PointF(Coordinative.Zero.X + Coordinative.xUnitPixel * (j) - Coordinative.xUnitPixel / 2, Coordinative.Zero.Y);
                        string value = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                        // Value to pixels on Y; with yUnitPixel 20 and RepsntValue 5, a value of 3
                        // gives 12 pixels above the axis.
                        float dissValue = float.Parse(value) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);
                        posEx.SetValue(new PointF(pos.X - Cnt - ThreeLocationWidth, pos.Y - (dissValue - Cnt - ThreeLocationWidth)), j - 1);
                    }
                    //Draw Gdi Pattern
                    for (int j = 0; j < Coordinative.XitemCount; j++)
                    {
                        // lineWidth / 2 is integer division, so a width of 2 gives an offset of
                        // exactly 1.
                        RectangleF rec = new RectangleF(posEx[j].X - lineWidth / 2, posEx[j].Y - lineWidth / 2, lineWidth, lineWidth);

                        if (this.ThreeDemension.Is3D)
                        {
                            //Event
                            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
                            gPath.AddEllipse(rec);
                            // The radial gradient runs from a white centre to the series colour,
                            // which gives 3D points a shaded look.
                            System.Drawing.Drawing2D.PathGradientBrush PGB = new System.Drawing.Drawing2D.PathGradientBrush(gPath);
                            PGB.CenterColor = Color.White;
                            PGB.SurroundColors = new Color[] { BrushPenSets.BrushSetDefalut[i].Color };
                            //Event END
                            ChartGraphic.FillEllipse(PGB, rec);
                            ChartGraphic.DrawEllipse(BrushPenSets.PenOutline[i], rec);
                            PGB.Dispose();
                            gPath.Dispose();
                        }
                        else
                        {
                            ChartGraphic.FillEllipse(BrushPenSets.BrushSetDefalut[i], rec);
                            ChartGraphic.DrawEllipse(BrushPenSets.PenOutline[i], rec);
                        }
                    }//Draw Line Draw End
                }//for Layer End
            }//For i Draw End
            Sol.Dispose();
        }//Draw Graph End

        /// <summary>
        /// Places each value label left of its point, using the same positions as DrawGraph.
        /// </summary>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            PointF pos;
            PointF[] posEx = new PointF[Coordinative.XitemCount];
            //cnt count totally
            for (int i = 0; i < ValueColumns.Length; i++)
            {
                //3d or not have Location Setting
                if (ThreeDemension.Is3D)
                {
                    // As in DrawGraph, one layer is drawn in 3D, so each label is drawn once.
                    ThreeDemetionLoopCount = 1;
                    ThreeLocationWidth = 0;
                    ThreeLocationWidth = i * ThreeDemension.DivisionWidth;
                }
                else
                {
                    ThreeDemetionLoopCount = 1;
                }

                //3d Layering Count
                for (int Cnt = 0; Cnt < ThreeDemetionLoopCount; Cnt++)
                {
                    //Draw pixel In Graph area
                    for (int j = 1; j < Coordinative.XitemCount + 1; j++)
                    {
                        //일치 시킴 처리
                        pos = new PointF(Coordinative.Zero.X + Coordinative.xUnitPixel * (j) - Coordinative.xUnitPixel / 2, Coordinative.Zero.Y);
                        string value = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                        float dissValue = float.Parse(value) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);
                        posEx.SetValue(new PointF(pos.X - Cnt - ThreeLocationWidth, pos.Y - (dissValue - Cnt - ThreeLocationWidth)), j - 1);

                        //Draw Figures Index Value
                        if ((j % Coordinative.XRepstCount) == 0)
                        {
                            // The label shows the raw cell text, and the extra 5 pixels keep it
                            // clear of the marker.
                            string figureText = chartSource.Rows[j - 1][ValueColumns[i]].ToString();
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, figureText
                                , Palette, new PointF(posEx[j-1].X - ChartGraphic.MeasureString(figureText,
                                    Coordinative.GraghFigures.Font).Width - 5, posEx[j-1].Y), BrushPenSets.BrushSetDefalut[i].Color, ValueColumns.Length
                                , CoordinateType.Vertical);
                        }
                    }
                }//For Draw End Cycle
            }//for i End
        }//DrawFigures End

        /// <summary>
        /// Method: LineWidth which depending on xUnitpixel
        /// </summary>
        /// <returns>int of Value is Width</returns>
        private int GetLineWidth()
        {
            // Point diameter grows with category width: over 20 px gives 10, over 15 gives 6, over
            // 10 gives 4, and anything else gives 2.
            int rHeight = 2;
            if (Coordinative.xUnitPixel > 20)
            {
                rHeight = 10;
            }
            else if (Coordinative.xUnitPixel > 15)
            {
                rHeight = 6;
            }
            else if (Coordinative.xUnitPixel > 10)
            {
                rHeight = 4;
            }
            else if (Coordinative.xUnitPixel > 5)
            {
                rHeight = 2;
            }
            return rHeight;
        }
    }
}
