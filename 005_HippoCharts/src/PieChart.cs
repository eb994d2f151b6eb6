using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic; 

namespace Hippo.Charts
{
    /// <summary>
    /// Draws a pie from the first value column only; further value columns passed to DrawGraph are
    /// ignored.
    /// </summary>
    public class PieChart : BaseChart
    {
        protected RectangleF graphArea1;

        /// <summary>
        /// Pie Chart Constructor
        /// </summary>
        /// <remarks>
        /// 지정하는 Width, Height와 ChartKind는 PieChart로 한다.
        /// </remarks>
        public PieChart(int width, int height)
            : base(ChartKind.Pie, width, height)
        {
            //Coordintative System determin with CoordinateType on PieCart
            this.CoordinateType = CoordinateType.None;
        }

        //Chart의 Design초기의 영역 표시 부분
        private void InitDesign()
        {
            graphArea = new Rectangle(InnerRectangle.Left + Margins, InnerRectangle.Top + Margins
                , InnerRectangle.Width - Margins * 2, InnerRectangle.Height - Margins * 2);
        }

        /// <summary>
        /// PieChart Grpah Part Construction Method
        /// CalssChart -> DataGraph의 Method override
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            //Pie Chart Design Color Fill, ClippingArea Set
            ChartGraphic.FillRectangle(BrushPenSets.BrushBackColor, graphArea);
            //Chart의 가로, 세로 크기를 Pie 모양에 맞춤 1:1 비율
            RankingChart.SetRecommendSize(InnerRectangle);
            //Chart가 그려지는 영역 설정
            ChartGraphic = RankingChart.SetClipping(InnerRectangle, ChartGraphic);

            //data 안에 X Value 를 Column 별로 Dictionary에 저장
            RankingChart.AnalisysDataSource(chartSource, NameColumn, ValueColumns[0], BrushPenSets);

            // The slice count comes from the default brush set, so it must not exceed the entries
            // in RankingChart.Angles or the indexed reads below throw and the slice is skipped.
            int cnt = BrushPenSets.BrushSetDefalut.Count;
            float startAngle = 0;
            // Copies the slice sweeps into an array indexed by the Angles key, so keys must run
            // from 0 to Count - 1 or SetValue throws.
            float[] sliceAngles = new float[RankingChart.Angles.Count];
            foreach (KeyValuePair<Int32, float> keyvalue in RankingChart.Angles)
            {
                sliceAngles.SetValue(keyvalue.Value, keyvalue.Key);
            }
            if (this.ThreeDemension.Is3D)
            {
                // Each depth step redraws the whole pie; only the bottom layer (y == 0) and the
                // top layer (y == Pie3DDepth - 1) are filled, and the layers between get outlines
                // only, which builds the side wall.
                for (int y = 0; y < RankingChart.Pie3DDepth; y++)
                {
                    // The running start angle restarts at 0 for every layer so all layers line up
                    // slice for slice.
                    startAngle = 0;
                    for (int i = 0; i < cnt; i++)
                    {
                        try
                        {
                            #region Pie1: Gdi Common Function
                            
                            // The start angle of slice i is the sum of the sweeps before it; with
                            // sweeps 90, 120 and 150, slice 2 starts at 210 degrees.
                            if (i != 0) { startAngle += RankingChart.Angles[i - 1]; }
                            graphArea1 = RankingChart.GetDynamicRectangle(y, startAngle, InnerRectangle, ThreeDemension, Margins);
                            // With a depth of 1 both conditions hold for the single layer, and y
                            // == 0 wins, so that layer gets the shadow fill and no figures.
                            if (y == RankingChart.Pie3DDepth - 1 || y == 0)
                            {
                                //PieGraphZ
                                ChartGraphic.DrawPie(BrushPenSets.PenSet[i], graphArea1, startAngle, RankingChart.Angles[i]);
                                //원형의 그림자 면만일 경우에
                                if (y == 0)
                                {
                                    // The bottom layer uses the shadow brushes so it reads as the
                                    // underside of the pie.
                                    ChartGraphic.FillPie(BrushPenSets.BrushSetShadow[i], graphArea1.X, graphArea1.Y, graphArea1.Width, graphArea1.Height, startAngle, RankingChart.Angles[i]);
                                }
                                else
                                {
                                    ChartGraphic.FillPie(BrushPenSets.BrushSetDefalut[i], graphArea1.X, graphArea1.Y, graphArea1.Width, graphArea1.Height, startAngle, RankingChart.Angles[i]);
                                    if (IsDisplayFigures)
                                    {
                                        // Figures are drawn once per slice on the top layer, and
                                        // each call receives every angle, so the labels are
                                        // repeated cnt times.
                                        ChartGraphic = RankingChart.DrawStringFigures(graphArea1, sliceAngles, ChartGraphic, ThreeDemension, ChartKind.Pie);
                                    }
                                } //Pie Zpart Count
                            }
                            else
                            {
                                //PieGraphYLine
                                ChartGraphic.DrawPie(BrushPenSets.PenOutline[i], graphArea1, startAngle, RankingChart.Angles[i]);
                            }//PieGraphY and Z Line
                            #endregion
                        } // 각각 count 중에도 오류 나는 건 pass
                        catch
                        {
                        }
                    }//Column Count
                }//y, Depth Count
            }
            else
            {
                // The flat pie draws each slice once at depth 0.
                for (int i = 0; i < cnt; i++)
                {
                    try
                    {
                        #region Pie2: Gdi
                        if (i != 0) { startAngle += RankingChart.Angles[i - 1]; }
                        graphArea1 = RankingChart.GetDynamicRectangle(0, startAngle, InnerRectangle, ThreeDemension, Margins);
                        // The inner catch lets a slice that fails to draw be skipped, and the loop
                        // still goes on to draw figures.
                        try
                        {
                            ChartGraphic.FillPie(BrushPenSets.BrushSetDefalut[i], graphArea1.X, graphArea1.Y, graphArea1.Width, graphArea1.Height, startAngle, RankingChart.Angles[i]);
                            ChartGraphic.DrawPie(BrushPenSets.PenSet[i], graphArea1, startAngle, RankingChart.Angles[i]);
                        }
                        catch
                        {
                        }//Angle 0인경우 Skip Error
                        #endregion
                    }
                    catch
                    {
                    } //cnt count중에도 Error 나는 부분 Pass
                    // Figures are drawn after every slice with the rectangle of the latest slice,
                    // even when that slice failed to draw.
                    if (IsDisplayFigures)
                    {
                        ChartGraphic = RankingChart.DrawStringFigures(graphArea1, sliceAngles, ChartGraphic, ThreeDemension, ChartKind.Pie);
                    }
                }
            }
        }

        /// <summary>
        /// 보여 주기위한 부분만 실행  전체 화면을 그려놓은 후 그 후에 Call 되는 Method
        /// ClassChart > DrawGraph의  Method Overrid된 부분
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
        }//DrawFigures: Method End

    }//PieChart: Class 
}
