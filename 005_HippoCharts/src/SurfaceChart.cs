using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;//為了使用DataTable而寫

namespace Hippo.Charts
{
    /// <summary>
    /// Surface chart is always 3D; its drawing does not yet use the data.
    /// </summary>
    public class SurfaceChart : BaseChart
    {
        public SurfaceChart(int width, int height)
            : base(ChartKind.Surface, width, height)
        {            
            this.CoordinateType = CoordinateType.Normal;
            this.ThreeDemension.Is3D = true;
        }

        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            // Points are computed from the first value column but are not passed to any drawing
            // call.
            PointF[] Points = new PointF[Coordinative.XitemCount];

            for (int i = 0; i < Coordinative.XitemCount; i++)
            {
                try
                {
                    float x = Coordinative.Zero.X + Coordinative.xUnitPixel * i - Coordinative.xUnitPixel / 2;

                    // Rows that fail to parse are skipped and leave their point at the default
                    // value.
                    string temp = CommonUtil.CheckDataValidation(chartSource.Rows[i][ValueColumns[0]].ToString());
                    float value = float.Parse(temp) * (float)(Coordinative.yUnitPixel / Coordinative.RepsntValue);

                    PointF point = new PointF(x, value);

                    Points.SetValue(point, i);
                }
                catch
                {
                }
            }

            // Draws a fixed curve regardless of the data.
            ChartGraphic.DrawBezier(BrushPenSets.PenSet[0], 0, 0,
                40, 20,
                80, 150,
                100, 10);
        }


        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns) { }
    }
}
