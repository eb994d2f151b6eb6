using System;
using System.Data;
using System.Drawing;
using Hippo;
using Hippo.Utility;
using Xunit;

namespace Tests
{
    public class HippoChartTests
    {
        internal static DataTable Sales()
        {
            return HippoTests.Table("1월", "40", "100", "2월", "120", "180", "3월", "60", "150", "4월", "90", "160");
        }

        /// <summary>Pixels within the chart (padding and the logo line left out, from row top down) near the colour.</summary>
        internal static int Count(Bitmap image, Color color, int tolerance = 40, int top = 0)
        {
            int n = 0;
            for (int x = Figures.InnerPadding; x < image.Width - Figures.InnerPadding; x++)
                for (int y = Math.Max(top, Figures.InnerPadding); y < image.Height - Figures.InnerPadding - 20; y++)
                {
                    Color c = image.GetPixel(x, y);
                    if (Math.Abs(c.R - color.R) + Math.Abs(c.G - color.G) + Math.Abs(c.B - color.B) <= tolerance)
                        n++;
                }
            return n;
        }

        private static HippoChart Draw(ChartKind kind, DataTable table, Action<HippoChart> set, params string[] columns)
        {
            HippoChart chart = new HippoChart(kind, ThemeKind.Default, 400, 270);
            set(chart);
            chart.DrawChart(table, "Name", columns);
            return chart;
        }

        [Theory]
        [InlineData(ChartKind.Line)]
        [InlineData(ChartKind.Column)]
        [InlineData(ChartKind.Pie)]
        [InlineData(ChartKind.Bar)]
        [InlineData(ChartKind.Gantt)]
        [InlineData(ChartKind.Circular)]
        [InlineData(ChartKind.Cone)]
        [InlineData(ChartKind.Star)]
        [InlineData(ChartKind.Step)]
        [InlineData(ChartKind.Pylamid)]
        [InlineData(ChartKind.Scatter)]
        [InlineData(ChartKind.Doughnut)]
        [InlineData(ChartKind.SurfaceChart)]
        [InlineData(ChartKind.Combination)]
        public void EveryKindDrawsItsSeries(ChartKind kind)
        {
            IPalette p = new Palette();
            HippoChart chart = new HippoChart(kind, ThemeKind.Default, 400, 270);
            chart.DrawChart(Sales(), "Name", "A", "B");

            // The first two series (or rows) take the palette's slots 0 and 1: colours 1 and 3.
            // Surface draws one thin curve with the first line pen.
            if (kind == ChartKind.SurfaceChart)
            {
                Assert.True(Count(chart.Image, p.DefaultColor1Shadow, 150) > 50);
                return;
            }
            Assert.True(Count(chart.Image, p.DefaultColor1) > 5, "first series");
            Assert.True(Count(chart.Image, p.DefaultColor3) > 5, "second series");
            // Combination: the first series in bars, the second as a line (as a column it fills thousands).
            if (kind == ChartKind.Combination)
                Assert.True(Count(chart.Image, p.DefaultColor1) > 4000 && Count(chart.Image, p.DefaultColor3) < 3000, "bars and a line");
        }

        [Fact]
        public void MissingValueColumnIsDrawnAsMessage()
        {
            HippoChart chart = new HippoChart(ChartKind.Column, ThemeKind.Default, 400, 270);
            chart.DrawChart(Sales(), "Name", "Missing");
            Assert.True(Count(chart.Image, Color.Black) > 50);
            Assert.Equal(0, Count(chart.Image, new Palette().DefaultColor1));
        }

        [Fact]
        public void TickOnTheLastRowStaysOnThatRow()
        {
            HippoChart chart = Draw(ChartKind.Column, Sales(), c => c.Coordinative.Ticks.Add(new AxisTick(3)), "A", "B");
            // The next drawing backs this font up as the one of every row.
            Assert.Equal(FontStyle.Regular, chart.Coordinative.X.Font.Style);
        }

        [Theory]
        [InlineData(ChartKind.Column)]
        [InlineData(ChartKind.Bar)]
        [InlineData(ChartKind.Circular)]
        public void StackedColumnsDrawANegativeValue(ChartKind kind)
        {
            // The second series' -60 hangs from the end of the first series' 40, over it.
            Color second = new Palette().DefaultColor3;
            Action<HippoChart> stacked = c => c.Coordinative.StackType = StackType.Stacked;
            int negative = Count(Draw(kind, HippoTests.Table("1월", "40", "-60", "2월", "120", "180"), stacked, "A", "B").Image, second, 100);
            int zero = Count(Draw(kind, HippoTests.Table("1월", "40", "0", "2월", "120", "180"), stacked, "A", "B").Image, second, 100);
            Assert.True(negative > zero + 100, negative + " / " + zero);
        }

        [Fact]
        public void GanttChartLeavesAnOddLastColumnOut()
        {
            // Without an end column the third one draws nothing, bars or figures, and no error.
            foreach (bool figures in new[] { false, true })
            {
                Bitmap pair = Draw(ChartKind.Gantt, Sales(), c => c.IsDisplayFigures = figures, "A", "B").Image;
                Bitmap odd = Draw(ChartKind.Gantt, Sales(), c => c.IsDisplayFigures = figures, "A", "B", "A").Image;
                Assert.Equal(Count(pair, Color.Black), Count(odd, Color.Black));
            }
        }

        [Fact]
        public void Doughnut3DFillsItsRingLikeThePie()
        {
            // A ring segment is the pie's slice less the half-size hole: three quarters of it.
            IPalette p = new Palette();
            Bitmap pie = Draw(ChartKind.Pie, Sales(), c => c.ThreeDemention.Is3D = true, "A").Image;
            Bitmap doughnut = Draw(ChartKind.Doughnut, Sales(), c => c.ThreeDemention.Is3D = true, "A").Image;
            foreach (Color color in new[] { p.DefaultColor1, p.DefaultColor3 })
                Assert.InRange((double)Count(doughnut, color) / Count(pie, color), 0.65, 0.85);

            // Two halves: no edge crosses the hole between them.
            Bitmap halves = Draw(ChartKind.Doughnut, HippoTests.Table("a", "50", "0", "b", "50", "0"), c => c.ThreeDemention.Is3D = true, "A").Image;
            for (int y = halves.Height / 2 - 20; y < halves.Height / 2 + 20; y++)
                Assert.Equal(halves.GetPixel(halves.Width / 2, halves.Height / 2 - 20), halves.GetPixel(halves.Width / 2, y));
        }

        [Fact]
        public void LineChartDrawsStraightUnlessCurved()
        {
            Bitmap straight = Draw(ChartKind.Line, Sales(), c => { }, "A", "B").Image;
            Bitmap curved = Draw(ChartKind.Line, Sales(), c => c.Coordinative.LineType = LineType.Curved, "A", "B").Image;
            int differ = 0;
            for (int x = 0; x < straight.Width; x++)
                for (int y = 0; y < straight.Height; y++)
                    if (straight.GetPixel(x, y) != curved.GetPixel(x, y))
                        differ++;
            Assert.True(differ > 0);
        }

        [Fact]
        public void ConeChartStandsOnTheAxis()
        {
            // Series A is all positive, so none of its cones reaches below the zero line (B's -60
            // gives the axis room there).
            HippoChart chart = Draw(ChartKind.Cone, HippoTests.Table("1월", "40", "-60", "2월", "120", "180"), c => { }, "A", "B");
            Assert.Equal(0, Count(chart.Image, new Palette().DefaultColor1, 40, (int)chart.Coordinative.Zero.Y + 2));
        }
    }
}
