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

        /// <summary>Pixels within the chart (padding and the logo line left out) near the colour.</summary>
        internal static int Count(Bitmap image, Color color, int tolerance = 40)
        {
            int n = 0;
            for (int x = Figures.InnerPadding; x < image.Width - Figures.InnerPadding; x++)
                for (int y = Figures.InnerPadding; y < image.Height - Figures.InnerPadding - 20; y++)
                {
                    Color c = image.GetPixel(x, y);
                    if (Math.Abs(c.R - color.R) + Math.Abs(c.G - color.G) + Math.Abs(c.B - color.B) <= tolerance)
                        n++;
                }
            return n;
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
            HippoChart chart = new HippoChart(ChartKind.Column, ThemeKind.Default, 400, 270);
            chart.Coordinative.Ticks.Add(new AxisTick(3));
            chart.DrawChart(Sales(), "Name", "A", "B");
            // The next drawing backs this font up as the one of every row.
            Assert.Equal(FontStyle.Regular, chart.Coordinative.X.Font.Style);
        }
    }
}
