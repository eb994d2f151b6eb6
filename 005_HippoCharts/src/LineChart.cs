/*
 * Draws a line chart, flat or with a 3D depth effect, from a DataTable: each value column becomes
 * one line and each row one point. DrawGraph and DrawFigures use the same point calculation. Each
 * row index maps to the centre of an x slot, and each value is scaled by yUnitPixel over
 * RepsntValue. Stacked values are then added on top of the earlier columns. DrawGraph configures
 * each column's pen from the Coordinative options, optionally fills the area under the line, and
 * draws the line and point markers; DrawFigures puts value labels at the same points. Both read
 * and write Coordinative, BrushPenSets and the 3D loop fields inherited from BaseChart.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Hippo.Charts
{
	/// <summary>
	/// 라인차트
	/// </summary>
	public class LineChart : BaseChart
	{

        /// <summary>
        /// Marker diameter and default pen width in pixels, set by SetLineWidth from the x slot
        /// width on each DrawGraph call.
        /// </summary>
        private int lineWidth = 1;
		/// <summary>
		/// 기본 생성자입니다.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public LineChart(int width, int height) : 
            base(ChartKind.Line, width, height)
		{
			// Marks the chart as vertical, the same type DrawFigures passes when it draws its
			// labels.
			this.CoordinateType = CoordinateType.Vertical;
		}

        /// <summary>
        /// 라인의 마감 모양을 반환합니다.
        /// </summary>
        /// <returns></returns>
        private LineCap[] GetLineCaps()
        {
            // Returns the start cap and end cap for the LineArrowAndRounds option. Default, and
            // any option not matched below, leaves both ends as NoAnchor. For example, RoundArrow
            // gives a round start and an arrow end, while EndArrow keeps NoAnchor at the start.
            LineCap    startLineCap = LineCap.NoAnchor, endLineCap  = LineCap.NoAnchor;      
            
            if(this.Coordinative.LineArrowAndRounds == LineArrowAndRound.Default)
            {
                startLineCap = LineCap.NoAnchor;
                endLineCap = LineCap.NoAnchor;
            }
            else if(this.Coordinative.LineArrowAndRounds == LineArrowAndRound.Arrow )
            {
                startLineCap = LineCap.ArrowAnchor;
                endLineCap = LineCap.ArrowAnchor;
            }
            else if(this.Coordinative.LineArrowAndRounds == LineArrowAndRound.EndArrow )
            {
                endLineCap = LineCap.ArrowAnchor;
            }
            else if (this.Coordinative.LineArrowAndRounds == LineArrowAndRound.StartArrow )
            {
                startLineCap = LineCap.ArrowAnchor;
            }
            else if (this.Coordinative.LineArrowAndRounds == LineArrowAndRound.Round)
            {
                startLineCap = LineCap.Round;
                endLineCap = LineCap.Round;
            }
            else if (this.Coordinative.LineArrowAndRounds == LineArrowAndRound.EndRound)
            {
                endLineCap = LineCap.Round;
            }
            else if (this.Coordinative.LineArrowAndRounds == LineArrowAndRound.StartRound)
            {
                startLineCap = LineCap.Round;
            }
            else if (this.Coordinative.LineArrowAndRounds == LineArrowAndRound.RoundArrow)
            {
                startLineCap = LineCap.Round;
                endLineCap = LineCap.ArrowAnchor;
            }
            
            // DrawGraph reads index 0 as the start cap and index 1 as the end cap, both to set the
            // pen and to skip point markers under arrow heads.
            LineCap[]  cap = new LineCap[2];

            cap[0] = startLineCap;
            cap[1] = endLineCap;

            return cap;
        }

        /// <summary>
        /// 라인의 너비를 설정합니다.
        /// </summary>
        private void SetLineWidth()
        {
            // Wider x slots get thicker lines and larger markers: above 15 pixels gives 6, above
            // 10 gives 4, from 5 up gives 2, and narrower slots give 0. For example, xUnitPixel 12
            // gives 4, while exactly 10 falls through to 2.
            if (this.Coordinative.xUnitPixel > 15)
            {
                lineWidth = 6;
            }
            else if (this.Coordinative.xUnitPixel > 10)
            {
                lineWidth = 4;
            }
            else if (this.Coordinative.xUnitPixel >= 5)
            {
                lineWidth = 2;
            }
            else
            {
                // With 0, the point markers drawn in DrawGraph have zero size.
                lineWidth = 0;
            }
        }

        private void CheckXLength()
        {
            float very = this.Coordinative.xUnitPixel * this.Coordinative.XitemCount;
            float plus = this.graphArea.Width - very;

            if(plus > 0)
            {
                this.Coordinative.xUnitPixel = this.Coordinative.xUnitPixel +  plus / this.Coordinative.XitemCount;
            } 
        }

        /// <summary>
        /// 라인차트를 그립니다.
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Values are read from this table, built by GetFullStackedDataSource from chartSource
            // and the value columns; rows 0 to XitemCount-1 are read, one per x slot.
            DataTable chart = this.Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);

            // Must run before the loops, because both the pen width and the marker size take
            // lineWidth.
            SetLineWidth();

            // Reused for every column and layer; each pass overwrites all XitemCount entries
            // before anything is drawn.
            PointF[] points = new PointF[this.Coordinative.XitemCount];
            // Running pixel height of all earlier columns at each x slot, used only when stacking
            // so that each column sits on top of the previous ones.
            float[] plusStackedValues = new float[this.Coordinative.XitemCount];

            // For stacked area fills, these hold the previous column's Y per x slot on its last
            // and first layer; they become the bottom edge of the next column's area.
            float[] backPoints = new float[this.Coordinative.XitemCount];
            float[] backPointsTop = new float[this.Coordinative.XitemCount];

            for (int i = 0; i < ValueColumns.Length; i++)
            {
                // Marker diameter for this column; the area mode below changes it to 2.
                int line = this.lineWidth;

                // Corners of the wall that closes the right end of a 3D area: two come from the
                // first layer and two from the last, and the wall is filled once the last layer is
                // done.
                PointF[] wallPoint = new PointF[4];

                // In 3D each column is drawn as DivisionWidth shifted copies, and column i is
                // offset by i times DivisionWidth.
                if (this.ThreeDemension.Is3D)
                {
                    this.ThreeDemetionLoopCount = this.ThreeDemension.DivisionWidth;
                    this.ThreeLocationWidth = i * this.ThreeDemension.DivisionWidth;
                }

                // Layer li is drawn shifted li pixels left and li pixels down, so the first and
                // last layers form the two edges of the 3D ribbon.
                for (int li = 0; li < ThreeDemetionLoopCount; li++)
                {
                    for (int j = 1; j < this.Coordinative.XitemCount + 1; j++)
                    {
                        // Centre of slot j: for Zero.X 50 and xUnitPixel 20, j 1 gives 60 and j 2
                        // gives 80.
                        float x = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * j - this.Coordinative.xUnitPixel / 2;

                        string data = (CommonUtil.CheckDataValidation( chart.Rows[j - 1][ValueColumns[i]].ToString()));

                        // Value in pixels: a value of 30 with yUnitPixel 40 and RepsntValue 10
                        // gives 120 pixels above Zero.Y.
                        float location = (float.Parse(data) * (float)(this.Coordinative.yUnitPixel / this.Coordinative.RepsntValue));

                        if (this.Coordinative.StackType == StackType.None)
                        {
                            // Unstacked columns also take the ThreeLocationWidth offset, so each
                            // series is shifted left and down by its own depth position.
                            points.SetValue(new PointF(x - li - ThreeLocationWidth, this.Coordinative.Zero.Y - (location - li - ThreeLocationWidth)), j - 1);
                        }
                        else
                        {
                            // Stacked points start from the running total and skip
                            // ThreeLocationWidth, so all stacked columns share one depth.
                            points.SetValue(new PointF(x - li, (this.Coordinative.Zero.Y - (plusStackedValues[j - 1] + location - li))), j - 1);

                            // The total grows only on the last layer, so every layer of this
                            // column uses the same base.
                            if (li == this.ThreeDemetionLoopCount - 1)
                            {
                                plusStackedValues[j - 1] += location;
                            }
                        }
                    }
                    
                    // The column's shared pen is reconfigured on every layer from the current
                    // options. Dash style is set only for Dash and Dot; otherwise the pen keeps
                    // whatever style it already had.
                    this.BrushPenSets.PenSet[i].Color = this.BrushPenSets.BrushSetDefalut[i].Color;

                    LineCap[] caps = GetLineCaps();

                    this.BrushPenSets.PenSet[i].StartCap = caps[0];
                    this.BrushPenSets.PenSet[i].EndCap = caps[1];

                    if (this.Coordinative.DashTypes == DashType.Dash)
                    {
                        this.BrushPenSets.PenSet[i].DashStyle = DashStyle.Dash;
                    }
                    else if (this.Coordinative.DashTypes == DashType.Dot)
                    {
                        this.BrushPenSets.PenSet[i].DashStyle = DashStyle.Dot;
                    }

                    // A non-default Linewidth option forces a 1-pixel pen, while lineWidth still
                    // sizes the markers.
                    if (this.Coordinative.Linewidth == LineWidth.Default)
                    {
                        this.BrushPenSets.PenSet[i].Width = lineWidth; // 라인의 너비 
                    }
                    else
                    {
                        this.BrushPenSets.PenSet[i].Width = 1f; // 라인의 너비 
                    }

                    // Area mode uses a 1-pixel line and 2-pixel markers, and fills only on the
                    // first and last layers.
                    if (this.Coordinative.AreaType == AreaType.LineArea)
                    {
                        PointF[] wp = new PointF[points.Length * 2];

                        this.BrushPenSets.PenSet[i].Width = 1f; // 라인의 너비 
                        line = 2;

                        if (li == 0 || li == this.ThreeDemetionLoopCount - 1)
                        {
                            for (int j = 0; j < points.Length; j++)
                            {
                                PointF wallpointD = new PointF();
                                float baseY = this.Coordinative.Zero.Y;
                                float baseYTop = this.Coordinative.Zero.Y;

                                // When stacking, column i's area sits on the previous column's
                                // line. The current line's Y values are saved only after they are
                                // read, so the next column can use them. The first column keeps
                                // Zero.Y as its base.
                                if (!(this.Coordinative.StackType == StackType.None))
                                {
                                    if (i != 0)
                                    {
                                        baseY = backPoints[j];
                                        baseYTop = backPointsTop[j];
                                    }

                                    if (li == this.ThreeDemetionLoopCount - 1)
                                    {
                                        backPoints[j] = points[j].Y;
                                    }
                                    if (li == 0)
                                    {
                                        backPointsTop[j] = points[j].Y;
                                    }
                                }

                                // Flat charts drop each point straight down to its base line.
                                if (!this.ThreeDemension.Is3D)
                                {
                                    wallpointD = new PointF(points[j].X, baseY);
                                }

                                else
                                {
                                    // The base is lowered in DivisionWidth steps. Unstacked column
                                    // i uses i steps on the first layer and i+1 on the last.
                                    // Stacked columns use 0 steps on the first layer; on the last
                                    // layer, column 0 uses 1 step and later columns use 0, because
                                    // their base already comes from the previous column's saved Y.
                                    int realIndex = i;
                                    int add = 1;

                                    if (!(this.Coordinative.StackType == StackType.None))
                                    {
                                        realIndex = 0;
                                        if (i > 0)
                                        {
                                            add = 0;
                                        }
                                    }

                                    if (li == 0)
                                    {
                                        wallpointD = new PointF(points[j].X, baseYTop + realIndex * this.ThreeDemension.DivisionWidth);
                                        // At the last point, the first layer supplies the top two
                                        // wall corners.
                                        if (j == points.Length - 1)
                                        {
                                            wallPoint.SetValue(points[points.Length - 1], 0);
                                            wallPoint.SetValue(wallpointD, 1);
                                        }
                                    }

                                    if (li == this.ThreeDemetionLoopCount - 1)
                                    {
                                        wallpointD = new PointF(points[j].X, baseY + (realIndex + add) * this.ThreeDemension.DivisionWidth);

                                        // The last layer completes the wall and fills it with the
                                        // shadow brush before the area and the line are drawn over
                                        // it.
                                        if (j == points.Length - 1)
                                        {
                                            wallPoint.SetValue(wallpointD, 2);
                                            wallPoint.SetValue(points[points.Length - 1], 3);

                                            this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetShadow[i], wallPoint, FillMode.Winding);
                                        }
                                    }
                                }

                                // On the last layer, each point gets a vertical outline from its
                                // base up to the line.
                                if (li == this.ThreeDemetionLoopCount - 1)
                                {
                                    this.ChartGraphic.DrawLine(this.BrushPenSets.PenOutline[i], wallpointD, points[j]);
                                }

                                // The first half of wp holds the base points from left to right.
                                wp.SetValue(wallpointD, j);
                            }

                            // The second half holds the line points from right to left, which
                            // closes the outline; with 3 points, wp is b0, b1, b2, p2, p1, p0.
                            int wj = points.Length;
                            for (int j = points.Length; j > 0; j--)
                            {
                                wp.SetValue(points[j - 1], wj);
                                wj++;
                            }

                            this.ChartGraphic.FillPolygon(this.BrushPenSets.BrushSetDefalut[i], wp, FillMode.Winding);
                        }
                    }

                    Pen pen = this.BrushPenSets.PenSet[i];

                    try
                    {
                        // A curved line type draws a curve, the default straight lines. Exceptions
                        // from drawing are swallowed, so a column that fails to draw is skipped.
                        if (this.Coordinative.LineType == LineType.Curved)
                        {
                            // With several layers, the first and last layers are drawn with the
                            // outline pen to edge the ribbon, and the layers between them with the
                            // series pen.
                            if (this.ThreeDemetionLoopCount != 1)
                            {
                                if (li == 0 || li == this.ThreeDemetionLoopCount - 1)
                                {
                                    pen = this.BrushPenSets.PenOutline[i];
                                }
                                this.ChartGraphic.DrawCurve(pen, points, Figures.LineChartDefaultTention);
                            }
                            else
                            {
                                this.ChartGraphic.DrawCurve(pen, points, Figures.LineChartDefaultTention);
                            }
                        }
                        else
                        {
                            if (this.ThreeDemetionLoopCount != 1)
                            {
                                if (li == 0 || li == this.ThreeDemetionLoopCount - 1)
                                {
                                    pen = this.BrushPenSets.PenOutline[i];
                                }
                                this.ChartGraphic.DrawLines(pen, points);
                            }
                            else
                            {
                                this.ChartGraphic.DrawLines(pen, points);
                            }
                        }
                    }
                    catch
                    {

                    }

                    // Each row gets a filled circle plus an outline, except at an end whose cap is
                    // an arrow, where a marker would cover the arrow head.
                    if (this.Coordinative.LineApears == LineApears.Point)
                    {
                        for (int j = 0; j < this.Coordinative.XitemCount; j++)
                        {
                            if (caps[1] == LineCap.ArrowAnchor)
                            {
                                if (j == this.Coordinative.XitemCount - 1)
                                {
                                    continue;
                                }
                            }

                            if (caps[0] == LineCap.ArrowAnchor)
                            {
                                if (j == 0)
                                {
                                    continue;
                                }
                            }

                            if (!this.ThreeDemension.Is3D)
                            {
                                using (SolidBrush MarkBrush = new SolidBrush(Color.White))
                                    this.ChartGraphic.FillEllipse(MarkBrush, new RectangleF(points[j].X - line / 2, points[j].Y - line / 2, line, line));
                            }
                            else
                            {
                                // 3D charts use a 2-pixel dot in the outline colour instead.
                                using (SolidBrush MarkBrush = new SolidBrush(BrushPenSets.PenOutline[i].Color))
                                    this.ChartGraphic.FillEllipse(MarkBrush, new RectangleF(points[j].X - 1, points[j].Y - 1, 2, 2));
                            }

                            // The outer layers get an outline ring only when the chart is flat;
                            // middle layers are ringed with the series pen.
                            if (li == 0 || li == this.ThreeDemetionLoopCount - 1)
                            {
                                if (!this.ThreeDemension.Is3D)
                                {
                                    this.ChartGraphic.DrawEllipse(this.BrushPenSets.PenOutline[i], new RectangleF(points[j].X - line / 2, points[j].Y - line / 2, line, line));
                                }
                            }
                            else
                            {
                                this.ChartGraphic.DrawEllipse(this.BrushPenSets.PenSet[i], new RectangleF(points[j].X - line / 2, points[j].Y - line / 2, line, line));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 꺾은선형 차트 그림을 그립니다.
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Recomputes DrawGraph's points, including the stacked totals, so that each label
            // lands on its drawn point.
            DataTable chart = this.Coordinative.GetFullStackedDataSource(chartSource, ValueColumns);

            float beforefigureHeight = 0;

            int jumpSize = 15;

            int plusMinus = 0;

            PointF[] points = new PointF[this.Coordinative.XitemCount];
            float[] plusStackedValues = new float[this.Coordinative.XitemCount];

            for (int i = 0; i < ValueColumns.Length; i++)
            {
                for (int li = 0; li < ThreeDemetionLoopCount; li++)
                {
                    if (this.ThreeDemension.Is3D)
                    {
                        this.ThreeDemetionLoopCount = this.ThreeDemension.DivisionWidth;
                        this.ThreeLocationWidth = i * this.ThreeDemension.DivisionWidth;
                    }

                    for (int j = 1; j < this.Coordinative.XitemCount + 1; j++)
                    {
                        float x = this.Coordinative.Zero.X + this.Coordinative.xUnitPixel * j - this.Coordinative.xUnitPixel / 2;

                        string data = (CommonUtil.CheckDataValidation( chart.Rows[j - 1][ValueColumns[i]].ToString()));

                        float location = (float.Parse(data) * (float)(this.Coordinative.yUnitPixel / this.Coordinative.RepsntValue));

                        if (this.Coordinative.StackType == StackType.None)
                        {
                            points.SetValue(new PointF(x - li - ThreeLocationWidth, this.Coordinative.Zero.Y - (location - li - ThreeLocationWidth)), j - 1);
                        }
                        else
                        {
                            points.SetValue(new PointF(x - li, (this.Coordinative.Zero.Y - (plusStackedValues[j - 1] + location - li))), j - 1);

                            if (li == this.ThreeDemetionLoopCount - 1)
                            {
                                plusStackedValues[j - 1] += location;
                            }
                        }

                        if (beforefigureHeight < location || location == 0)
                        {
                            plusMinus = jumpSize * -1;
                        }
                        else if (beforefigureHeight > location)
                        {
                            plusMinus = jumpSize;
                        }


                        beforefigureHeight = location;

                        // Labels come only from the first layer, and only for rows whose 1-based
                        // index is a multiple of XRepstCount; XRepstCount 3 labels rows 3, 6 and
                        // 9.
                        if (li == 0)
                        {
                            // The raw cell text is shown, not the validated value that was used
                            // for the position.
                            string value = chart.Rows[j - 1][ValueColumns[i]].ToString();

                            if (j % this.Coordinative.XRepstCount == 0)
                            {
                                // The label's left edge sits its text width plus 5 pixels to the
                                // left of the point, and the graphics object that is returned
                                // replaces ChartGraphic.
                                this.ChartGraphic = this.Coordinative.DrawFiguresRectangles(this.ChartGraphic, value, this.Palette,
                                    new PointF(points[j - 1].X - this.ChartGraphic.MeasureString(
                                    value, this.Coordinative.GraghFigures.Font).Width - 5,
                                        points[j - 1].Y), this.BrushPenSets.BrushSetDefalut[i].Color
                                        , ValueColumns.Length, CoordinateType.Vertical);
                            }
                        }
                    }
                }
            }
        }
    }
}
