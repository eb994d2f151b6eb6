using System.Data;
using Hippo.Charts;

namespace Hippo.Extention
{
    /// <summary>
    /// Combination chart built on LineChart with the origin at the lower left; its overrides
    /// replace the line chart drawing, so nothing is drawn through them.
    /// </summary>
    public class CombinationChart : LineChart
    {
        public CombinationChart(int width, int height):base(width,height)
        {
            // Set after the base constructor runs, so it overrides whatever coordinate type
            // LineChart chose.
            base.CoordinateType = CoordinateType.OriginAtLowerLeft;
        }
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        { 
            
        }
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {

        }
    }
}
