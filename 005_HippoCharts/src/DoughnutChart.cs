using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace Hippo.Charts
{
    /// <summary>
    /// Draws one ring segment per item. Start angles are built up from the sweep angles that
    /// RankingChart works out from the first value column.
    /// </summary>
    public class DoughnutChart : BaseChart
    {
        protected RectangleF graphArea1;

        public DoughnutChart(int width, int height) : base(ChartKind.Doughnut, width, height)
        {

        }

        /// <summary>
        /// 도넛형 차트에 값들을 그려주는 메소드.....
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">스태틱 클래스 파일에서 받아온 데이터 테이블</param>
        /// <param name="NameColumn">그래프 비율 계산을 하기 위한 스트링 이름</param>
        /// <param name="ValueColumns">그래프 비율 계산을 하기 위한 스트링 이름</param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Sizing and clipping to InnerRectangle come before the data analysis, because
            // GetDynamicRectangle and the angle table depend on that state.
            RankingChart.SetRecommendSize(InnerRectangle);
            ChartGraphic = RankingChart.SetClipping(InnerRectangle, ChartGraphic);

            RankingChart.AnalisysDataSource(chartSource, NameColumn, ValueColumns[0], BrushPenSets);            
            int itemCount = BrushPenSets.BrushSetDefalut.Count;
            float angle = 0;
            float[] pieAngles = new float[RankingChart.Angles.Count];            
            float inset = 0f;
            foreach(KeyValuePair<int,float> kv in RankingChart.Angles)
            {
                // Angles is keyed by item index, so each sweep goes into its own slot. A key at or
                // above Angles.Count would throw here.
                pieAngles.SetValue(kv.Value,kv.Key);
            }

            PointF outerStartPt = new PointF();
            PointF innerStartPt = new PointF();

            if (ThreeDemension.Is3D)
            {
                // One pass per layer of Pie3DDepth, as for the pie: the bottom layer is filled with
                // the shadow colours, the layers between are outlined and the top layer is filled.
                for (int j = 0; j < RankingChart.Pie3DDepth; j++)
                {
                    angle = 0;

                    for (int i = 0; i < itemCount; i++)
                    {
                        try
                        {
                            if (i != 0)
                            { //각도를 누적시켜가면서 계산
                                // Start angle of item i = the sum of the sweeps before it. With
                                // sweeps 90, 60, 210 the starts are 0, 90 and 150 degrees.
                                angle += RankingChart.Angles[i - 1];
                            }
                            //원차트영역계산
                            graphArea1 = RankingChart.GetDynamicRectangle(j, angle, InnerRectangle, ThreeDemension, Margins);

                            if(i == 0)
                            {
                                // The first segment's path begins on the rim at 0 degrees, the
                                // right edge at half height. Its inner start point is a quarter
                                // width in from the rim, which is where the inner ellipse of half
                                // size meets that line.
                                outerStartPt = new PointF(graphArea1.Right,graphArea1.Top + graphArea1.Height/2);

                                innerStartPt = new PointF(graphArea1.Right - (graphArea1.Width/4),graphArea1.Top + (graphArea1.Height/2));
                            }


                            /////////////////////////최적의 edgePoint찾기/////////////
		                    double a = graphArea1.Width;
		                    double b = graphArea1.Height;

                            // This is the polar radius of an ellipse with axes a/2 and b/2 at the
                            // segment's end angle. For a 100x50 area at 0 degrees it gives 50, and at
                            // 90 degrees it gives 25.
                            float endAngle = angle + RankingChart.Angles[i];
                            double distance = a * b / Math.Sqrt(4 * (Math.Pow(a, 2) * Math.Pow(Math.Sin(endAngle * Math.PI / 180), 2) + Math.Pow(b, 2) * Math.Pow(Math.Cos(endAngle * Math.PI / 180), 2)));
                            /////////////////////////////////////////////////// 

		                    //원의 중심좌표
                            PointF centerPt = new PointF(graphArea1.Left + (graphArea1.Width/2),graphArea1.Top + (graphArea1.Height/2));
                            //파이조각의 gradient가 끝나는 좌표
                            PointF outerEndPt = new PointF((float)(centerPt.X + distance * Math.Cos(endAngle * Math.PI / 180)), (float)(centerPt.Y + distance * Math.Sin(endAngle * Math.PI / 180)));

                            // The midpoint between the centre and the rim point at the end angle is
                            // the inner ring edge where this segment ends and the next one starts.
                            PointF innerEndPt = new PointF((centerPt.X + outerEndPt.X) / 2, (centerPt.Y + outerEndPt.Y) / 2);
                            //그리기
                            GraphicsPath Epath = new GraphicsPath();
                            Epath.AddLine(innerStartPt, outerStartPt);
                            Epath.AddArc(graphArea1, angle, RankingChart.Angles[i]);
                            Epath.AddLine(outerEndPt, innerEndPt);
                            Epath.AddArc(graphArea1.X + (graphArea1.Width / 4), graphArea1.Y + (graphArea1.Height / 4), graphArea1.Width / 2, graphArea1.Height / 2, endAngle, -RankingChart.Angles[i]);

                            if (j == 0)
                                ChartGraphic.FillPath(BrushPenSets.BrushSetShadow[i], Epath);
                            // The top layer is filled and carries the figures.
                            if(j == RankingChart.Pie3DDepth - 1)
                            {
                                ChartGraphic.FillPath(BrushPenSets.BrushSetDefalut[i], Epath);
                                if (IsDisplayFigures)
                                    ChartGraphic = RankingChart.DrawStringFigures(graphArea1, pieAngles, ChartGraphic, ThreeDemension, ChartKind.Doughnut);
                            }
                            else if (j > 0)
                            {
                                ChartGraphic.DrawPath(BrushPenSets.PenOutline[i], Epath);
                            }

                            // The end points of this segment become the start of the next, so
                            // neighbouring segments share edges.
                            outerStartPt =  new PointF(outerEndPt.X, outerEndPt.Y);
                            innerStartPt = new PointF(innerEndPt.X, innerEndPt.Y);

                            // Any exception thrown for one item is swallowed here, so that item is
                            // skipped and the rest are still drawn. The path is not disposed when
                            // that happens.
                            Epath.Dispose();
                        }
                        catch
                        {
                        }
                    }
                }
            }
            else{

                for (int i = 0; i < itemCount; i++)
                {
                    try
                    {
                        if (i != 0)
                        { //각도를 누적시켜가면서 계산
                            angle += RankingChart.Angles[i - 1];
                        }
                        //원차트영역계산
                        graphArea1 = RankingChart.GetDynamicRectangle(0, angle, InnerRectangle, ThreeDemension, Margins);
                    
                        //원그래프 그리기
                        try
                        {                            
                            ChartGraphic.FillPie(BrushPenSets.BrushSetDefalut[i], graphArea1.X, graphArea1.Y, graphArea1.Width, graphArea1.Height, angle, RankingChart.Angles[i]);
                            ChartGraphic.DrawPie(BrushPenSets.PenSet[i], graphArea1, angle, RankingChart.Angles[i]);

                            if (IsDisplayFigures)
                                ChartGraphic = RankingChart.DrawStringFigures(graphArea1, pieAngles, ChartGraphic, ThreeDemension, ChartKind.Doughnut);

                            // A quarter of the width minus 2 is taken off each side, then 1 more.
                            // For a width of 200 the hole is 200 - 2*(48+1) = 102 pixels wide.
                            inset = graphArea1.Width / 4 - 2;
                            graphArea1.Inflate(-1 * inset, -1 * inset);
                            graphArea1.Inflate(-1, -1);

                            // The hole is filled with the background colour over the whole pie,
                            // which turns it into a ring. Each later item paints its own slice
                            // over what is left of this fill.
                            using (SolidBrush hole = new SolidBrush(Palette.DefaultGraphBackColor))
                                ChartGraphic.FillEllipse(hole, graphArea1);
                            //그래프를 감싸는 선을 그림
                            graphArea1.Inflate(1, 1);
                            ChartGraphic.DrawArc(BrushPenSets.PenSet[i], graphArea1, angle, RankingChart.Angles[i]);
                        }
                        catch
                        {
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 차트의 데이터 단위 표시 메소드
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">출력할 데이터 테이블</param>
        /// <param name="NameColumn">출력 데이터 테이블의 NameColumn 필드의 Field</param>
        /// <param name="ValueColumns">출력 데이터 테이블의 ValueColumn 필드의 Field</param>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
        }
    }
}
