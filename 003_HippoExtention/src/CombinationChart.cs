using System.Collections.Generic;
using System.Data;
using System.Linq;
using Hippo.Charts;

namespace Hippo.Extention
{
    /// <summary>
    /// Combination chart with the origin at the lower left: its first value column is drawn as
    /// ColumnChart draws it, on this chart's coordinate, brushes and graphics, and the other value
    /// columns as LineChart draws them, over the columns.
    /// </summary>
    public class CombinationChart : LineChart
    {
        private ColumnChart m_ColumnChart;

        public CombinationChart(int width, int height):base(width,height)
        {
            // Set after the base constructor runs, so it overrides whatever coordinate type
            // LineChart chose.
            base.CoordinateType = CoordinateType.Vertical;
            m_ColumnChart = new ColumnChart(width, height);
        }
        public override void DrawGraph(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        { 
            GetColumnChart().DrawGraph(chartSource, NameColumn, ValueColumns[0]);
            ShiftSeries(1);
            base.DrawGraph(chartSource, NameColumn, ValueColumns.Skip(1).ToArray());
            ShiftSeries(-1);
        }
        public override void DrawFigures(DataTable chartSource, string NameColumn, params string[] ValueColumns)
        {
            GetColumnChart().DrawFigures(chartSource, NameColumn, ValueColumns[0]);
            ShiftSeries(1);
            base.DrawFigures(chartSource, NameColumn, ValueColumns.Skip(1).ToArray());
            ShiftSeries(-1);
        }

        private ColumnChart GetColumnChart()
        {
            m_ColumnChart.Coordinative = Coordinative;
            m_ColumnChart.BrushPenSets = BrushPenSets;
            m_ColumnChart.ChartGraphic = ChartGraphic;
            m_ColumnChart.Palette = Palette;
            m_ColumnChart.ThreeDemension = ThreeDemension;
            m_ColumnChart.IsTransParent = IsTransParent;
            return m_ColumnChart;
        }

        /// <summary>
        /// Moves the series brushes and pens count slots down, so that each line keeps the colour
        /// of its place in ValueColumns (the legend's colour).
        /// </summary>
        private void ShiftSeries(int count)
        {
            BrushPenSets.BrushSetDefalut = ShiftSeries(BrushPenSets.BrushSetDefalut, count);
            BrushPenSets.BrushSetShadow = ShiftSeries(BrushPenSets.BrushSetShadow, count);
            BrushPenSets.PenSet = ShiftSeries(BrushPenSets.PenSet, count);
            BrushPenSets.PenOutline = ShiftSeries(BrushPenSets.PenOutline, count);
        }

        private static SortedList<int, T> ShiftSeries<T>(SortedList<int, T> list, int count)
        {
            SortedList<int, T> ret = new SortedList<int, T>();
            foreach (KeyValuePair<int, T> pair in list)
                ret.Add(pair.Key - count, pair.Value);
            return ret;
        }
    }
}
