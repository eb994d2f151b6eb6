/*
 * Draws each series as a step line. Each value becomes a point at the centre of its item slot, a
 * horizontal run one slot wide leads from it, and the next point closes a vertical riser.
 * DrawGraph builds one layer of points, expands them into the step path and draws it. In 3D it
 * repeats this once per pixel of DivisionWidth, shifting each layer one pixel left and down, and
 * joins the first and last layers at every vertex. DrawFigures recomputes the same points to write
 * the values at them.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hippo.Charts
{
    public class StepChart : BaseChart
    {
        private SolidBrush Sol;
        /// <summary>
        /// Pen width for the 2D step line: DrawGraph sets it to 2, or to 1 when a slot is under 10
        /// px wide, and the value stays on the instance.
        /// </summary>
        private int lineWidth = 1;


        public StepChart(int width, int height) : base(ChartKind.Step, width, height)
        {
            CoordinateType = CoordinateType.Vertical;
        }

        /// <summary>
        /// 폴리 라인 그래프에 값들을 그려주는 메소드....
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">스태틱 클래스 파일에서 받아온 데이터 테이블</param>
        /// <param name="NameColumn">그래프 좌표 테이블에서 x,y축 값들 구해오기위한 스트링 이름 정보</param>
        /// <param name="ValueColumns">그래프 좌표 테이블에서 x,y축 값들 구해오기위한 스트링 이름 정보</param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            Sol = new SolidBrush(Palette.DefaultPenColor);
            // These line settings are written to the shared Coordinative object on every call,
            // replacing whatever the caller set.
            Coordinative.LineApears = LineApears.Point;
            Coordinative.Linewidth = LineWidth.Default;
            Coordinative.LineType = LineType.Default;
            Coordinative.LineArrowAndRounds = LineArrowAndRound.Arrow;

            PointF[] ptarr = new PointF[Coordinative.XitemCount];

            // For n items there are 2n - 1 vertices: every point plus a run after each one except
            // the last. With XitemCount 0 the length is -1 and the allocation throws
            // OverflowException.
            PointF[] Step = new PointF[(Coordinative.XitemCount * 2) - 1];

            for (int i = 0; i < ValueColumns.Length; i++)
            {
                int step = lineWidth;

                // In 3D there is one layer per pixel of DivisionWidth, and series i starts i *
                // DivisionWidth deeper; outside 3D the layer loop runs ThreeDemetionLoopCount
                // times with whatever value that field already holds.
                if(ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = i * ThreeDemension.DivisionWidth;
                }

                // Allocated per series so the first layer can later be joined vertex by vertex to
                // the last.
                PointF[] FirstStep = new PointF[(Coordinative.XitemCount * 2) - 1];
                PointF[] EndStep = new PointF[(Coordinative.XitemCount * 2) - 1];
                
                 for (int j = 0; j < ThreeDemetionLoopCount; j++)
                {
                    for (int k = 0; k < Coordinative.XitemCount; k++)
                    {
                        float dx = Coordinative.Zero.X + (Coordinative.xUnitPixel * (k+1)) - (Coordinative.xUnitPixel/ 2f);

                        string values = CommonUtil.CheckDataValidation(chartSource.Rows[k][ValueColumns[i]].ToString());
                        float dy = float.Parse(values) * ((float) (Coordinative.yUnitPixel / Coordinative.RepsntValue));

                        // Layer j moves the point j px left and j px down on top of the series
                        // offset; y is Zero.Y minus the scaled value because screen y grows
                        // downward.
                        ptarr.SetValue(new PointF(dx- j - ThreeLocationWidth, Coordinative.Zero.Y- (dy- j - ThreeLocationWidth)), k);
                    }

                    // Even slots take the point and odd slots the end of its run: for three points
                    // the path is p0, (p0.X+u, p0.Y), p1, (p1.X+u, p1.Y), p2, and the jump from
                    // each run end to the next point is the vertical riser.
                    for (int x = 0; x < ((Coordinative.XitemCount * 2) - 1); x++)
                    {
                        int pointIndex = x / 2;
                        if (x % 2 == 0)
                        {
                            Step.SetValue(ptarr[pointIndex], x);
                        }
                        else
                        {
                            Step.SetValue(new PointF(ptarr[pointIndex].X + Coordinative.xUnitPixel, ptarr[pointIndex].Y), x);
                        }
                    }

                    // Only the front and back layers get outline pens and special handling; the
                    // layers between are drawn with a 1 px pen in the series colour, filling the
                    // band between them.
                    if(j == 0 || j == ThreeDemetionLoopCount-1)
                    {
                        if(j == 0)
                        {
                            for (int t = 0; t < Step.Length; t++)
                            {
                                FirstStep.SetValue(Step[t], t);
                            }                          
                        }

                        // Joins each vertex of the first layer to the same vertex of the last,
                        // drawing the depth edges of the 3D step.
                        if(j == ThreeDemetionLoopCount -1 && ThreeDemension.Is3D == true)
                        {
                            for (int t = 0; t < Step.Length; t++)
                            {
                                EndStep.SetValue(Step[t], t);
                            }

                            for (int m = 0; m < FirstStep.Length; m++)
                            {
                                ChartGraphic.DrawLine(BrushPenSets.PenOutline[i], FirstStep[m], EndStep[m]);
                            }
                        }

                        if(ThreeDemension.Is3D == true)
                        {
                            ChartGraphic.DrawLines(BrushPenSets.PenOutline[i], Step);
                        }
                        else
                        {
                            // The 2D line is 2 px wide, dropping to 1 px when slots are narrower
                            // than 10 px.
                            lineWidth = 2;

                            if (Coordinative.xUnitPixel < 10)
                                lineWidth = 1;

                            ChartGraphic.DrawLines(new Pen(BrushPenSets.BrushSetDefalut[i].Color, lineWidth), Step);
                        }
                    }
                    else
                        ChartGraphic.DrawLines(new Pen(BrushPenSets.BrushSetDefalut[i].Color), Step);
                }
            }
        }

        /// <summary>
        /// 폴리라인 그래프의 데이터 단위 표시 메소드
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">출력할 데이터 테이블</param>
        /// <param name="NameColumn">출력 데이터 테이블의 NameColumn 필드의 Field</param>
        /// <param name="ValueColumns">출력 데이터 테이블의 ValueColumn 필드의 Field</param>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            int count = 0;
            float chk = 0;
            int distance = 15;
            int chk_distance = 0;

            PointF[] ptarr = new PointF[Coordinative.XitemCount];
            
            // Nothing is drawn unless IsDisplayFigures is set.
            if(IsDisplayFigures == true)
            {
                for (int i = 0; i < ValueColumns.Length; i++)
                {
                    for (int j = 0; j < Coordinative.XitemCount; j++)
                    {
                        float dx = Coordinative.Zero.X + (Coordinative.xUnitPixel * (j + 1)) - (Coordinative.xUnitPixel / 2f);

                        string values = CommonUtil.CheckDataValidation(chartSource.Rows[j][ValueColumns[i]].ToString());
                        float dy = float.Parse(values) * ((float) (Coordinative.yUnitPixel / Coordinative.RepsntValue));

                        // count stays 0, so only ThreeLocationWidth shifts the point, and it is
                        // not recomputed per series here; it keeps the value DrawGraph last left.
                        ptarr.SetValue(new PointF(dx- count - ThreeLocationWidth, Coordinative.Zero.Y- (dy- count - ThreeLocationWidth)), j);
                        
                        if (chk < dy || dy == 0)
                        {
                            chk_distance = distance * -1;
                        }
                        else if (chk > dy)
                        { //position it top of string if dropdown
                            chk_distance = distance;
                        }

                        chk = dy;
                        
                        if (count == 0)
                        {
                            // j is 0-based here, so the first item is always labelled, and with
                            // XRepstCount 3 items 0, 3, 6 and so on get labels, each placed at its
                            // point.
                            if (j % Coordinative.XRepstCount == 0)
                            {
                                string tmp = chartSource.Rows[j][ValueColumns[i]].ToString();
                                ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, tmp, Palette, new PointF(ptarr[j].X, ptarr[j].Y), BrushPenSets.BrushSetDefalut[i].Color, ValueColumns.Length, CoordinateType.Vertical);
                            }
                        }
                    }
                }
            }
        }
    }
}
