using System.Data;
using Hippo.Charts;

namespace Hippo.Extention
{
    /// <summary>
    /// Combination chart built on LineChart with the origin at the lower left; it draws its series
    /// as the line chart does.
    /// </summary>
    public class CombinationChart : LineChart
    {
        public CombinationChart(int width, int height):base(width,height)
        {
            // Set after the base constructor runs, so it overrides whatever coordinate type
            // LineChart chose.
            base.CoordinateType = CoordinateType.Vertical;
        }
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        { 
            base.DrawGraph(chartSource, NameColumn, ValueColumns);
        }
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            base.DrawFigures(chartSource, NameColumn, ValueColumns);
        }
    }
}
