using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Hippo
{
    /// <summary>
    /// 원, 도넛, 피라미드 차트의 비율과 그려질 영역을 계산한다.
    /// </summary>
    public class RankingChart
    {
        SortedList<int, float> _Angles = new SortedList<int, float>();
        SortedList<int, float> _Percentages = new SortedList<int, float>();

        /// <summary>
        /// 각 항목의 각도 (row index -> sweep in degrees)
        /// </summary>
        public SortedList<int, float> Angles
        {
            get { return _Angles; }
        }

        /// <summary>
        /// 각 항목의 백분율 (row index -> percent)
        /// </summary>
        public SortedList<int, float> Percentages
        {
            get { return _Percentages; }
        }

        /// <summary>
        /// 3D 원 그래프의 두께 (layers of one pixel)
        /// </summary>
        public int Pie3DDepth { get; set; } = Figures.Coordinate3DWidth;
        public Font Font { get; set; } = new Font("굴림", 8, FontStyle.Regular);
        public int RecommendedWidth { get; set; }
        public int RecommendedHeight { get; set; }

        /// <summary>
        /// 원 그래프의 가로, 세로 크기를 1:1로 맞춘다.
        /// </summary>
        public void SetRecommendSize(Rectangle InnerRectangle)
        {
            RecommendedWidth = Math.Min(InnerRectangle.Width, InnerRectangle.Height);
            RecommendedHeight = RecommendedWidth;
        }

        public Graphics SetClipping(Rectangle InnerRectangle, Graphics chartGraphic)
        {
            chartGraphic.SetClip(InnerRectangle);
            return chartGraphic;
        }

        /// <summary>
        /// Shares of the value column per row (negative values count as 0). Rows beyond the colour
        /// slots get the slots' colours again, so there is one brush per row.
        /// </summary>
        public void AnalisysDataSource(DataTable chartSource, string NameColumn, string ValueColumn, BrushPenSet brushes)
        {
            Angles.Clear();
            Percentages.Clear();
            double[] values = new double[chartSource.Rows.Count];
            double total = 0;
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = Math.Max(0, double.Parse(CommonUtil.CheckDataValidation(chartSource.Rows[i][ValueColumn].ToString())));
                total += values[i];
            }
            for (int i = 0; i < values.Length; i++)
            {
                Angles.Add(i, total == 0 ? 0 : (float)(values[i] * 360 / total));
                Percentages.Add(i, total == 0 ? 0 : (float)(values[i] * 100 / total));
            }

            int slots = brushes.BrushSetDefalut.Count;
            for (int i = slots; i < values.Length && slots > 0; i++)
            {
                brushes.Add(brushes.BrushSetDefalut[i % slots].Color, brushes.BrushSetShadow[i % slots].Color,
                    brushes.PenSet[i % slots].Color, brushes.PenOutline[i % slots].Color);
            }
        }

        /// <summary>
        /// 원 그래프 영역. In 3D the pie is flattened by Pie3DWidth and layer depth sits depth pixels
        /// above the bottom layer.
        /// </summary>
        public RectangleF GetDynamicRectangle(int depth, float SumAngle, Rectangle InnerRectangle, ThreeDimention threeD, int Margins)
        {
            float size = Math.Min(RecommendedWidth, RecommendedHeight) - Margins * 2 - Figures.PieForTextArea * 2;
            float height = size;
            float top = InnerRectangle.Top + (InnerRectangle.Height - size) / 2;
            if (threeD.Is3D)
            {
                height = size - Figures.Pie3DWidth;
                top = InnerRectangle.Top + (InnerRectangle.Height - height - Pie3DDepth) / 2 + Pie3DDepth - depth;
            }
            return new RectangleF(InnerRectangle.Left + (InnerRectangle.Width - size) / 2, top, size, height);
        }

        /// <summary>
        /// 각 조각의 백분율을 조각 가운데에 쓴다.
        /// </summary>
        public Graphics DrawStringFigures(RectangleF rect, float[] angles, Graphics chartGraphic, ThreeDimention threeD, ChartKind chartKind)
        {
            // Doughnut labels sit in the middle of the ring.
            float radius = chartKind == ChartKind.Doughnut ? 0.75f : 0.6f;
            float start = 0;
            for (int i = 0; i < angles.Length; i++)
            {
                if (angles[i] > 0)
                {
                    double mid = (start + angles[i] / 2) * Math.PI / 180;
                    string text = CommonUtil.GetRound(Percentages[i], 1) + "%";
                    SizeF size = chartGraphic.MeasureString(text, Font);
                    chartGraphic.DrawString(text, Font, Brushes.Black,
                        rect.X + rect.Width / 2 + (float)Math.Cos(mid) * rect.Width / 2 * radius - size.Width / 2,
                        rect.Y + rect.Height / 2 + (float)Math.Sin(mid) * rect.Height / 2 * radius - size.Height / 2);
                }
                start += angles[i];
            }
            return chartGraphic;
        }
    }
}
