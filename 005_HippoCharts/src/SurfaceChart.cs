/*
 * Places one point per category at the centre of its band, at a height above Zero.Y taken from the
 * first value column and scaled by yUnitPixel / RepsntValue, and joins the points with a GDI+
 * curve. It reads chartSource directly rather than the stacked data source and writes no labels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;//為了使用DataTable而寫

namespace Hippo.Charts
{
    /// <summary>
    /// Surface chart is always 3D; it draws the first value column as a curve.
    /// </summary>
    public class SurfaceChart : BaseChart
    {
        public SurfaceChart(int width, int height)
            : base(ChartKind.SurfaceChart, width, height)
        {            
            this.CoordinateType = CoordinateType.Vertical;
            this.ThreeDemension.Is3D = true;
        }

        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            PointF[] Points = new PointF[Coordinative.XitemCount];

            for (int i = 0; i < Coordinative.XitemCount; i++)
            {
                // If a row is missing or its value fails to parse, it is skipped and its slot
                // keeps PointF's default (0,0), and the curve still passes through that point.
                try
                {
                    float x = Coordinative.Zero.X + Coordinative.xUnitPixel * (i + 1) - Coordinative.xUnitPixel / 2;

                    string temp = CommonUtil.CheckDataValidation(chartSource.Rows[i][ValueColumns[0]].ToString());
                    float value = float.Parse(temp) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);

                    PointF point = new PointF(x, Coordinative.Zero.Y - value);

                    Points.SetValue(point, i);
                }
                catch
                {
                }
            }

            ChartGraphic.DrawCurve(BrushPenSets.PenSet[0], Points);
        }


        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns) { }
    }
}
