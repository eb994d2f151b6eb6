/*
 * Draws one cone per data value in a vertical chart. DrawGraph paints the cones and DrawFigures
 * writes value labels at their tips. Both walk the same series-by-item loops and recompute the
 * same x and peak positions, so a layout change in one must be repeated in the other. Each value
 * is read from row j-1 of the series column, cleaned by CommonUtil.CheckDataValidation, parsed,
 * and scaled to pixels by yUnitPixel / RepsntValue. In 3D mode each series is pushed left and down
 * by its index times ThreeDemension.DivisionWidth, so later series sit deeper; in 2D the series
 * stand side by side inside each item slot.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Hippo.Charts
{
    public class ConeChart : BaseChart
    {
        protected SolidBrush Sol;
        protected int ThreeDwidth = 0;

        public ConeChart(int width, int height) : base(ChartKind.Cone, width, height)
        {
            CoordinateType = CoordinateType.Vertical;
        }

        /// <summary>
        /// 원뿔 그래프에 값들을 그려주는 메소드....
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">스태틱 클래스 파일에서 받아온 데이터 테이블</param>
        /// <param name="NameColumn">그래프 좌표 테이블에서 x,y축 값들 구해오기위한 스트링 이름 정보</param>
        /// <param name="ValueColumns">그래프 좌표 테이블에서 x,y축 값들 구해오기위한 스트링 이름 정보</param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            Sol = new SolidBrush(Palette.DefaultPenColor);
            RectangleF[] rf = new RectangleF[Coordinative.XitemCount];

            float dx = 0;
            float dy = 0;
            RectangleF dr = new RectangleF();
			float datawidth = 0f;
			// Width of one cone, derived from the number of series; the same value sizes the 2D
			// group inside each slot and the width of the 3D base ellipse.
			datawidth = GetVarWidth(ValueColumns.Length);

            for (int i = 0; i < ValueColumns.Length; i++)
            {
                // In 3D the base ellipse is DivisionWidth tall but is capped at one item slot, and
                // series i is offset by i * DivisionWidth; DrawFigures sets these two inherited
                // fields the same way.
                if (ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = i * ThreeDemension.DivisionWidth;

                    if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                    {
                        ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                    }
                }

                // j is 1-based so that the 2D formula can use xUnitPixel * j as the right edge of
                // slot j; rows are read as j - 1.
                for (int j = 1; j < Coordinative.XitemCount + 1; j++)
                {
                    string values = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                    // Converts the value to pixels: with yUnitPixel 40 and RepsntValue 100, a
                    // value of 250 gives a cone 100 px high. If the cleaned text is not a number,
                    // float.Parse throws and the remaining cones are not drawn.
                    float coneHeight = float.Parse(values) * ((float) (Coordinative.yUnitPixel / Coordinative.RepsntValue));
                    
                    int sign = 1;
                    if (coneHeight < 0)
                    {
                        sign = -1;
                    }

                    // The size always takes the magnitude; the sign only decides on which side of
                    // Zero.Y the cone is placed.
                    SizeF sz = new SizeF(datawidth,(coneHeight * sign));
                    
                    if (ThreeDemension.Is3D)
                    {

                        // Centres the cone in slot j-1, then shifts it left by the series depth:
                        // with xUnitPixel 40, datawidth 20 and series 0, the first item's base
                        // starts at Zero.X + 10.
                        dx = Coordinative.Zero.X +(Coordinative.xUnitPixel * (j - 1)) +( (Coordinative.xUnitPixel / 2f) - (datawidth / 2f))- ThreeLocationWidth;

						dy = Coordinative.Zero.Y +ThreeLocationWidth;

						dr = new RectangleF(new PointF(dx,dy),new SizeF(sz.Width,ThreeDemetionLoopCount));



                        // The ellipse is the cone's base; the triangle drawn afterwards covers its
                        // half toward the peak, leaving the far rim visible.
                        ChartGraphic.DrawEllipse(BrushPenSets.PenOutline[i], dr);
                        ChartGraphic.FillEllipse(BrushPenSets.BrushSetDefalut[i], dr);

						//outer coneSize
						PointF outerstartPt = new PointF(dx, Coordinative.Zero.Y + ThreeLocationWidth + dr.Height / 2 - sign);
						// The base edge crosses the ellipse at its vertical middle, moved one
						// pixel toward the peak by the - sign term.
						PointF outerendPt = new PointF(dx + dr.Width, Coordinative.Zero.Y + ThreeLocationWidth + dr.Height / 2 - sign);
						// The peak goes up by the value from the middle of the base ellipse, with
						// a small step of 2*sign that leans toward the sign.
						PointF outerpeakPt = new PointF(dx + dr.Width / 2, Coordinative.Zero.Y - coneHeight + dr.Height + ThreeLocationWidth - dr.Height / 2 + (2 * sign));

						//blending value(factors, positions)
						float[] factors = new float[]{1, 0.7f, 0.5f, 0.9f, 1};//default
						// Blend factors give the share of the end colour at each position, so the
						// cone is the full series colour at both sides and halfway to white at the
						// centre, a lighter band down its middle.
						float[] positions = new float[]{0, 0.3f, 0.5f, 0.7f, 1};//default

						Blend blend = new Blend();
						blend.Factors = factors;
						blend.Positions = positions;
            
						// The gradient runs horizontally across the base width; its y, midway
						// between base and peak, only places the line, and colour varies with x
						// alone.
						LinearGradientBrush coneBrush = new LinearGradientBrush(new PointF(outerstartPt.X, (outerstartPt.Y + outerpeakPt.Y) / 2),
													new PointF(outerstartPt.X + dr.Width, (outerstartPt.Y + outerpeakPt.Y) / 2), Color.White, BrushPenSets.BrushSetDefalut[i].Color);

						coneBrush.Blend = blend;

						ChartGraphic.FillPolygon(coneBrush, new PointF[] { outerstartPt, outerendPt, outerpeakPt });
						coneBrush.Dispose();

						// Only the two slanted sides are outlined; the base edge is left to the
						// ellipse outline.
						ChartGraphic.DrawLine(BrushPenSets.PenOutline[i], outerstartPt, outerpeakPt);
						ChartGraphic.DrawLine(BrushPenSets.PenOutline[i], outerendPt, outerpeakPt);
                    }
                    else
                    {
                        // Centres the group of all series in slot j and steps series i along it:
                        // with xUnitPixel 60, datawidth 10, three series, j 1 and i 2, dx is
                        // Zero.X + 60 - 45 + 20 = Zero.X + 35, so the cone spans 35 to 45 inside a
                        // slot centred at 30.
                        dx = Coordinative.Zero.X + (Coordinative.xUnitPixel * j) - ((Coordinative.xUnitPixel / 2f) + ((datawidth * ValueColumns.Length) / 2)) + (i * datawidth);
						if(coneHeight < 0)
						{
							// A negative value hangs below Zero.Y, and a positive one rises from
							// Zero.Y - coneHeight.
							dr = new RectangleF(new PointF(dx,Coordinative.Zero.Y), sz);
						}
						else
						{
							dr = new RectangleF(new PointF(dx, Coordinative.Zero.Y - coneHeight), sz);
						}

						// The triangle's base lies on Zero.Y and its peak on Zero.Y - coneHeight,
						// so negative cones point down; dr is used only to place the gradient.
						PointF outerstartPt = new PointF(dx, Coordinative.Zero.Y);
						PointF outerendPt = new PointF(dx + dr.Width, Coordinative.Zero.Y);
						PointF outerpeakPt = new PointF(dx + dr.Width / 2, Coordinative.Zero.Y - coneHeight);

						// Gradation fades across the width from the series colour to the same
						// colour at alpha 80 and adds an outline; Default blends the fill into the
						// outline pen's colour with no outline; any other design type draws
						// nothing in 2D.
						if (Coordinative.ColumnDesignType == ColumnDesignType.Gradation)
						{
							LinearGradientBrush coneBrush = new LinearGradientBrush(new PointF(dr.Left, dr.Top + dr.Height / 2),
							new PointF(dr.Left + dr.Width, dr.Top + dr.Height / 2), BrushPenSets.BrushSetDefalut[i].Color, Color.FromArgb(80, BrushPenSets.BrushSetDefalut[i].Color));
							ChartGraphic.FillPolygon(coneBrush, new PointF[] { outerstartPt, outerendPt, outerpeakPt });
							ChartGraphic.DrawPolygon(BrushPenSets.PenOutline[i], new PointF[] { outerstartPt, outerendPt, outerpeakPt });
							coneBrush.Dispose();
						}
						else if (Coordinative.ColumnDesignType == ColumnDesignType.Default)
						{
							LinearGradientBrush coneBrush = new LinearGradientBrush(new PointF(dr.Left, dr.Top + dr.Height / 2),
							new PointF(dr.Left + dr.Width, dr.Top + dr.Height / 2), BrushPenSets.BrushSetDefalut[i].Color, BrushPenSets.PenOutline[i].Color);
							ChartGraphic.FillPolygon(coneBrush, new PointF[] { outerstartPt, outerendPt, outerpeakPt });
							coneBrush.Dispose();
						}
                    }
                }
            }
            Sol.Dispose();
        }

        /// <summary>
        /// 원뿔 그래프의 데이터 표시 메소드
        /// 입력 X
        /// 출력 X
        /// </summary>
        /// <param name="chartSource">출력할 데이터 테이블</param>
        /// <param name="NameColumn">출력 데이터 테이블의 NameColumn 필드의 Field</param>
        /// <param name="ValueColumns">출력 데이터 테이블의 ValueColumn 필드의 Field</param>
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            float dx = 0;
            float dy = 0;
			float datawidth = 0f;
			datawidth = GetVarWidth(ValueColumns.Length);
            RectangleF dr = new RectangleF();
            RectangleF[] rf = new RectangleF[Coordinative.XitemCount];

            // Same loops and 3D offsets as DrawGraph, so each label is placed against the cone
            // drawn for the same series and item.
            for (int i = 0; i < ValueColumns.Length; i++)
            {
                if (ThreeDemension.Is3D)
                {
                    ThreeDemetionLoopCount = ThreeDemension.DivisionWidth;
                    ThreeLocationWidth = i * ThreeDemension.DivisionWidth;

                    if (ThreeDemension.DivisionWidth > Coordinative.xUnitPixel)
                    {
                        ThreeDemetionLoopCount = (int)Coordinative.xUnitPixel;
                    }
                }

                for (int j = 1; j < Coordinative.XitemCount + 1; j++)
                {
                    string values = CommonUtil.CheckDataValidation(chartSource.Rows[j - 1][ValueColumns[i]].ToString());
                    float coneHeight = float.Parse(values) * ((float) (Coordinative.yUnitPixel / Coordinative.RepsntValue));
                    
                    int sign = 1;
                    if (coneHeight < 0)
                    {
                        sign = -1;
                    }
                    SizeF sz = new SizeF(datawidth,(coneHeight * sign));
                    if (ThreeDemension.Is3D)
                    {

						//width is height
                        dx = Coordinative.Zero.X +(Coordinative.xUnitPixel * (j - 1)) + (Coordinative.xUnitPixel * 3 / 11) - ThreeLocationWidth;

						//height is width
						for(int k = 0 ; k < (coneHeight * sign);k++)
						{
							dy = Coordinative.Zero.Y - (k * sign)+ ThreeLocationWidth;

							dr = new RectangleF(new PointF(dx, dy),new SizeF((Coordinative.xUnitPixel * 5 / 11),ThreeDemetionLoopCount));
						}

						// Same peak y as in DrawGraph's 3D branch; the label is placed 15 px above
						// it.
						PointF outerpeakPt = new PointF(dx, Coordinative.Zero.Y - coneHeight + dr.Height + ThreeLocationWidth - dr.Height / 2 + (2 * sign));

                        // j is 1-based, so with XRepstCount 3 only items 3, 6, 9 and so on are
                        // labelled; DrawFiguresRectangles returns the Graphics that is kept for
                        // later drawing.
                        if (j % Coordinative.XRepstCount == 0)
                        {
                            ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, chartSource.Rows[j-1][ValueColumns[i]].ToString(), Palette, new PointF(dx + (dr.Width / 2), outerpeakPt.Y - 15), BrushPenSets.BrushSetDefalut[i].Color, ValueColumns.Length, CoordinateType.Vertical);
                        }

                    }
                    else
                    {
                        dx = Coordinative.Zero.X + (Coordinative.xUnitPixel * j)  - ((Coordinative.xUnitPixel / 2) + ((datawidth * ValueColumns.Length) / 2)) + (i * datawidth);
						if(coneHeight < 0)
						{
							dr = new RectangleF(new PointF(dx, Coordinative.Zero.Y), sz);
						}
						else
						{
							dr = new RectangleF(new PointF(dx, Coordinative.Zero.Y - coneHeight), sz);
						}

						// rf keeps this series' item rectangles so the label can be placed from
						// the stored rectangle; each series overwrites it.
						rf.SetValue(dr, j-1);

						PointF outerpeakPt = new PointF(dx, Coordinative.Zero.Y - coneHeight + dr.Height + ThreeLocationWidth - dr.Height / 2 + (2 * sign));

						string tmp = chartSource.Rows[j-1][ValueColumns[i]].ToString();
						float chk = 0;
						
						#region [drop down value is not visualize]
						// The sign test reads the raw cell text: with a minus the label goes to
						// the rectangle bottom, which for a negative value is the downward tip at
						// Zero.Y plus the magnitude; otherwise it sits 5 px above the rectangle
						// top, the upward tip.
						if(tmp.IndexOf('-') > -1)
						{
							chk = sz.Height;
						}
						else
						{
							chk = -5;
						}
						#endregion

						if (j % Coordinative.XRepstCount == 0)
						{

							ChartGraphic = Coordinative.DrawFiguresRectangles(ChartGraphic, tmp, Palette, new PointF(rf[j - 1].X, rf[j - 1].Y + (chk))
							,BrushPenSets.BrushSetDefalut[i].Color, ValueColumns.Length, CoordinateType.Vertical);
						}
                    }
                }
            }
        }
    }
}
