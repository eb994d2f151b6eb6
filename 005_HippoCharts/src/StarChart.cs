/*
 * Draws a radar-style chart inside a circle. The circle is split into one shaded sector per row,
 * concentric rings mark steps of RepsntValue, and each value column gets one dot per row. Each dot
 * sits on that row's spoke at a distance proportional to its value. DrawGraph sizes a square plot
 * area, draws the optional 3D shadow, the sectors and the rings, then rotates the graphics about
 * the centre for every dot and row label. The font and brush fields are created and disposed
 * within a single DrawGraph call.
 */
using System;
using System.Data;
using System.Drawing;

namespace Hippo.Charts
{
    /// <summary>
    /// 스타차트
    /// </summary>
    public class StarChart : BaseChart
    {

        /// <summary>
        /// Created at the start of DrawGraph and disposed at its end, so they are valid only during
        /// that call.
        /// </summary>
        private Font TextFont;
        protected SolidBrush Sol;

        /// <summary>
        /// A box with a 5:3 width-to-height ratio fitted inside InnerRectangle; only its height
        /// sizes the plot area.
        /// </summary>
        private int RecommendedWidth = 0;
        private int RecommendedHeight = 0;

        /// <summary>
        /// 기본 생성자입니다.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public StarChart(int width, int height) :
            base(ChartKind.Star, width, height)
        {
            this.CoordinateType = CoordinateType.None;
        }

        /// <summary>
        /// 스타차트를 그립니다.
        /// </summary>
        /// <param name="chartSource"></param>
        /// <param name="NameColumn"></param>
        /// <param name="ValueColumns"></param>
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            this.TextFont = new Font("굴림", 8f);
            int decreaseMargin = Figures.StarChartEmpty;
            Pen dataPen = new Pen(Color.FromArgb(30, Color.Gray), 1f);
            this.Sol = new SolidBrush(this.Palette.DefaultPenColor);

            // Counts the sectors, dots or labels drawn so far; each loop stops once it reaches
            // XitemCount.
            int circleOfSmallOfIndex       = 0;
            int innerLineFillingAlphaBlend = 0;
            int plusMinusAlphaBlendApply   = 1;            
            
            // A wide area keeps its height and a tall one keeps its width: 500 by 300 gives a 500
            // by 300 box, and 300 by 500 gives 300 by 180.
            if (this.InnerRectangle.Width >= this.InnerRectangle.Height)
            {
                RecommendedWidth = (base.InnerRectangle.Height * 5) / 3;
                RecommendedHeight = base.InnerRectangle.Height;
            }
            else if (this.InnerRectangle.Height > this.InnerRectangle.Width)
            {
                RecommendedWidth = this.InnerRectangle.Width;
                RecommendedHeight = (this.InnerRectangle.Width * 3) / 5;
            }

            // A square whose side is RecommendedHeight minus twice Margins minus decreaseMargin,
            // centred in InnerRectangle. With RecommendedHeight 300, Margins 10 and decreaseMargin
            // 20, the side is 260. A 500-wide area at Left 0 then gives X = 250 - 150 + 10 + 10 =
            // 120, which puts the centre at 250.
            this.graphArea  =  new Rectangle(
                                        this.InnerRectangle.Left + this.InnerRectangle.Width / 2 - RecommendedHeight / 2 + this.Margins + decreaseMargin / 2,
                                        this.InnerRectangle.Top + this.InnerRectangle.Height / 2 - RecommendedHeight / 2 + this.Margins + decreaseMargin / 2,
                                        RecommendedHeight - this.Margins * 2 - decreaseMargin,
                                        RecommendedHeight - this.Margins * 2 - decreaseMargin
                                    );

            PointF siteCenter = new PointF(this.graphArea.Left + this.graphArea.Width / 2, this.graphArea.Top + this.graphArea.Height / 2);

            // 중심
            this.ChartGraphic.FillEllipse(Brushes.Black, siteCenter.X - 1, siteCenter.Y - 1, 2, 2);

            // Runs before the steps below that read XitemCount, MaxUnitValue and RepsntValue from
            // Coordinative.
            Coordinative.AnalisysDataSource(chartSource, ValueColumns);

            Rectangle shadowRect1 = new Rectangle(), shadowRect2 = new Rectangle(), shadowRect3 = new Rectangle(), shadowRect4 = new Rectangle();
            
            // 쉐도우
            if (this.ThreeDemension.Is3D)
            {
                // Four copies are offset 3 to 6 pixels down and right with falling alpha. They are
                // drawn before the white disc, so only the offset rim shows as a soft shadow.
                shadowRect1 = new Rectangle(this.graphArea.X + 3, this.graphArea.Y + 3, this.graphArea.Width, this.graphArea.Height);
                shadowRect2 = new Rectangle(this.graphArea.X + 4, this.graphArea.Y + 4, this.graphArea.Width, this.graphArea.Height);
                shadowRect3 = new Rectangle(this.graphArea.X + 5, this.graphArea.Y + 5, this.graphArea.Width, this.graphArea.Height);
                shadowRect4 = new Rectangle(this.graphArea.X + 6, this.graphArea.Y + 6, this.graphArea.Width, this.graphArea.Height);

                using (SolidBrush shadow = new SolidBrush(Color.FromArgb(100, Color.Gray)))
                    this.ChartGraphic.FillEllipse(shadow, shadowRect1);
                using (SolidBrush shadow = new SolidBrush(Color.FromArgb( 50, Color.Gray)))
                    this.ChartGraphic.FillEllipse(shadow, shadowRect2);
                using (SolidBrush shadow = new SolidBrush(Color.FromArgb( 30, Color.Gray)))
                    this.ChartGraphic.FillEllipse(shadow, shadowRect3);
                using (SolidBrush shadow = new SolidBrush(Color.FromArgb( 25, Color.Gray)))
                    this.ChartGraphic.FillEllipse(shadow, shadowRect4);
            }

            this.ChartGraphic.FillEllipse(Brushes.White, this.graphArea);
            this.ChartGraphic.DrawEllipse(dataPen, this.graphArea);

            // Whole degrees per row: 7 rows give 51, and the loop's eighth step (267 degrees) is
            // cut off by the item counter.
            int angular = 360 / this.Coordinative.XitemCount;

            // Angles start at -90, the top of the circle, and run clockwise, as GDI+ measures pie
            // angles.
            for (int i = -90; i < 270; i += angular)
            {
                if (circleOfSmallOfIndex == this.Coordinative.XitemCount)
                {
                    break;
                }

                // Sector shading grows by StarChartInnerCircleAlpha / XitemCount per sector up to
                // 90 degrees and shrinks after that, clamped between 0 and
                // StarChartInnerCircleAlpha.
                if (i > 90)
                {
                    plusMinusAlphaBlendApply = -1;
                }
                else
                {
                    plusMinusAlphaBlendApply = 1;
                }

                innerLineFillingAlphaBlend = innerLineFillingAlphaBlend + (plusMinusAlphaBlendApply * Figures.StarChartInnerCircleAlpha / this.Coordinative.XitemCount);
                if (innerLineFillingAlphaBlend < 0)
                {
                    innerLineFillingAlphaBlend = 0;
                    plusMinusAlphaBlendApply = 1;
                }

                if (innerLineFillingAlphaBlend >= Figures.StarChartInnerCircleAlpha)
                {
                    innerLineFillingAlphaBlend = Figures.StarChartInnerCircleAlpha;
                    plusMinusAlphaBlendApply = -1;
                }
                
                // 각도만큼 새로 방사선 색칠
                using (SolidBrush sector = new SolidBrush(Color.FromArgb(innerLineFillingAlphaBlend, Color.FromArgb(122, 123, 123))))
                    this.ChartGraphic.FillPie(sector, this.graphArea, i, angular);
                this.ChartGraphic.DrawPie(dataPen, this.graphArea, i, angular);

                circleOfSmallOfIndex++;
            }

            PointF site = new PointF(siteCenter.X, siteCenter.Y - this.graphArea.Height / 2);
                        
            // Number of value rings, truncated: MaxUnitValue 45 with RepsntValue 10 gives 4.
            int ringCount = (int)((this.Coordinative.MaxUnitValue - 0) / this.Coordinative.RepsntValue);
            // Pixels per RepsntValue step, in whole pixels because the division is integer: a
            // radius of 130 over 4 rings gives 32.
            this.Coordinative.yUnitPixel = (float)( this.graphArea.Height / 2 / ringCount );

            plusMinusAlphaBlendApply = -1;
            // Ring 0 is the outer circle already drawn, so it only gets a label; ring i is inset
            // by yUnitPixel * i on every side. Labels climb from the centre, i steps up for the
            // value i * RepsntValue.
            for (int i = 0; i < ringCount + 1; i++)
            {
                if (i > 0)
                {
                    RectangleF ring = new RectangleF(
                                        this.graphArea.X + this.Coordinative.yUnitPixel * i,
                                        this.graphArea.Y + this.Coordinative.yUnitPixel * i,
                                        this.graphArea.Width - this.Coordinative.yUnitPixel * 2 * i,
                                        this.graphArea.Height  - this.Coordinative.yUnitPixel * 2 * i
                                      );
                    this.ChartGraphic.DrawEllipse(dataPen, ring);
                }

                string ringLabel = Convert.ToString(i * this.Coordinative.RepsntValue);
                this.ChartGraphic.DrawString(ringLabel, TextFont, Sol, new PointF(siteCenter.X - 2, siteCenter.Y - this.Coordinative.yUnitPixel * i));
            }

            for (int i = 0; i < ValueColumns.Length; i++)
            {
                circleOfSmallOfIndex = 0;
                // Each row is placed by rotating the graphics about the centre. Rotating by -180
                // turns the local +y axis to point up, so row 0 sits at the top and later rows
                // follow clockwise in steps of angular.
                for (int j = -180; j < 180; j += angular)
                {
                    if (circleOfSmallOfIndex == this.Coordinative.XitemCount)
                    {
                        break;
                    }

                    this.ChartGraphic.ResetTransform();
                    this.ChartGraphic.TranslateTransform(siteCenter.X, siteCenter.Y);
                    this.ChartGraphic.RotateTransform(j);

                    // Values come straight from chartSource, at row circleOfSmallOfIndex.
                    string data = (CommonUtil.CheckDataValidation( chartSource.Rows[circleOfSmallOfIndex][ValueColumns[i]].ToString()));

                    float location = (float.Parse(data) * (float)(this.Coordinative.yUnitPixel / this.Coordinative.RepsntValue));

                    // The 6-pixel marker starts location pixels out along the rotated axis.
                    this.ChartGraphic.FillEllipse(this.BrushPenSets.BrushSetDefalut[i], new RectangleF(-3, location, 6, 6));
                    this.ChartGraphic.DrawEllipse(this.BrushPenSets.PenSet[i], new RectangleF(-3, location, 6, 6));

                    circleOfSmallOfIndex++;
                }

                circleOfSmallOfIndex = 0;
                bool halfApply = false;
                // Above StarItemViewLimitCount rows, only every fourth row (0, 4, 8, ...) is
                // labelled.
                if(this.Coordinative.XitemCount > Figures.StarItemViewLimitCount)
                {
                    halfApply = true;
                }

                // Labels start at -90, so for row 0 the local +x axis points up, matching the dot
                // placement; each text starts at the rim, graphArea.Width / 2 from the centre.
                for (int j = -90; j < 270; j += angular)
                {
                    if (circleOfSmallOfIndex == this.Coordinative.XitemCount)
                    {
                        break;
                    }

                    this.ChartGraphic.ResetTransform();
                    this.ChartGraphic.TranslateTransform(siteCenter.X, siteCenter.Y);
                    this.ChartGraphic.RotateTransform(j);

                    if(!halfApply)
                    {
                        this.ChartGraphic.DrawString(GetGoodLengthText(chartSource.Rows[circleOfSmallOfIndex][NameColumn].ToString()), TextFont, Sol, new PointF(graphArea.Width/2, 0) );
                    }
                    else
                    {
                        if ((circleOfSmallOfIndex) % 4 == 0)
                        {
                            this.ChartGraphic.DrawString(GetGoodLengthText(chartSource.Rows[circleOfSmallOfIndex][NameColumn].ToString()), TextFont, Sol, new PointF(graphArea.Width/2, 0) );
                        }
                    }

                    circleOfSmallOfIndex++;
                }                
            }
            // Disposed here, so the next DrawGraph call must recreate them, which its first lines
            // do.
            this.TextFont.Dispose();
            dataPen.Dispose();
            this.Sol.Dispose();
        }

        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {

        }

        /// <summary>
        /// Cuts text to its first StarChartItemTextLimitLength characters; shorter text is returned
        /// unchanged.
        /// </summary>
        private string GetGoodLengthText(string text)
        {
            if(text.Length > Figures.StarChartItemTextLimitLength)
            {
                return text.Substring(0, Figures.StarChartItemTextLimitLength);
            }

            return text;
        }
                        
    }
}
