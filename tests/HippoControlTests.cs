/*
 * Drives the hHippoChart control through its context menu, image saving, disposal and menu-hiding
 * list. Results are checked by counting pixels of palette colours in the rendered Image. Every
 * test draws the same sales table from HippoChartTests, with Name as the label column and A and B
 * as values, so pixel counts from different tests compare like with like.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Hippo;
using Hippo.Controls.Form;
using Xunit;

namespace Tests
{
    public class HippoControlTests
    {
        static ToolStripMenuItem Item(hHippoChart chart, string name)
        {
            // The menu hangs off the control's first child control, which is present once a chart
            // has been drawn.
            return Find(chart.Controls[0].ContextMenuStrip.Items, name);
        }

        static ToolStripMenuItem Find(ToolStripItemCollection items, string name)
        {
            // Searches depth first through every nested drop-down and returns the first item whose
            // Name matches, or null when no level has it.
            foreach (ToolStripMenuItem item in items)
            {
                ToolStripMenuItem found = item.Name == name ? item : Find(item.DropDownItems, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        static hHippoChart Drawn()
        {
            hHippoChart chart = new hHippoChart();
            chart.DrawChart(HippoChartTests.Sales(), "Name", "A", "B");
            return chart;
        }

        /// <summary>
        /// Counts pixels of one colour in the band where a top legend is drawn: every column, and
        /// rows from InnerPadding down through LegendBoxHeight.
        /// </summary>
        static int CountTop(Bitmap image, Color color)
        {
            int n = 0;
            for (int x = 0; x < image.Width; x++)
                for (int y = Figures.InnerPadding; y < Figures.InnerPadding + Figures.LegendBoxHeight; y++)
                    if (image.GetPixel(x, y).ToArgb() == color.ToArgb())
                        n++;
            return n;
        }

        [Fact]
        public void ContextMenuChangesKind3DAndLegendAndRedraws()
        {
            hHippoChart chart = Drawn();
            Color third = new Palette().DefaultColor2;
            // The default drawing has no pixels of the third palette colour, so any that appear
            // after choosing Pie show that the menu click redrew the chart.
            Assert.Equal(0, HippoChartTests.Count(chart.Image, third));

            Item(chart, "pieToolStripMenuItem").PerformClick();
            Assert.Equal(ChartKind.Pie, chart.ChartKind);
            Assert.True(Item(chart, "pieToolStripMenuItem").Checked);
            Assert.True(HippoChartTests.Count(chart.Image, third) > 5);

            // The flat bitmap is kept for comparison. A different pixel count after the 3D click
            // shows that a new image was produced.
            Bitmap flat = chart.Image;
            Item(chart, "is3dToolStripMenuItem").PerformClick();
            Assert.True(chart.Threedemention.Is3D);
            Assert.NotEqual(HippoChartTests.Count(flat, third), HippoChartTests.Count(chart.Image, third));

            Color first = new Palette().DefaultColor1;
            // Before the click the top band holds no pixels of the first colour. More than 20
            // afterwards show that the legend moved there.
            Assert.Equal(0, CountTop(chart.Image, first));
            Item(chart, "topToolStripMenuItem").PerformClick();
            Assert.Equal(LegendLocation.Top, chart.LegendBox.LegendLocation);
            Assert.True(CountTop(chart.Image, first) > 20);
        }

        [Fact]
        public void SaveImageWritesPng()
        {
            hHippoChart chart = Drawn();
            // The path ends with a separator. SaveImage chooses the file name itself, and the test
            // reads it back from FileName.
            chart.ImagePath = Path.GetTempPath() + Path.DirectorySeparatorChar;
            Assert.True(chart.SaveImage());
            try
            {
                byte[] head = new byte[4];
                using (FileStream f = File.OpenRead(chart.FileName))
                    f.Read(head, 0, 4);
                // These are the first four bytes of the PNG signature.
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, head);
            }
            finally
            {
                File.Delete(chart.FileName);
            }
        }

        [Fact]
        public void DisposeReleasesTheControlAndItsChart()
        {
            hHippoChart chart = Drawn();
            // The Graphics is captured before Dispose. Reading DpiX from a released Graphics
            // throws ArgumentException, which shows the chart's drawing surface was freed along
            // with the control.
            Graphics graphic = chart.graphic;
            chart.Dispose();
            Assert.True(chart.IsDisposed);
            Assert.Throws<ArgumentException>(() => graphic.DpiX);
        }

        [Fact]
        public void ContextMenuTypeHidesTheNamedItems()
        {
            hHippoChart chart = new hHippoChart();
            // Keys are list positions. The removals must be registered before DrawChart builds the
            // menu; DrawChart then hides those entries and leaves the others available.
            chart.ContextMenuRemovedList.Add(0, ContextMenuType.Save);
            chart.ContextMenuRemovedList.Add(1, ContextMenuType.Tools);
            chart.DrawChart(HippoChartTests.Sales(), "Name", "A", "B");
            Assert.False(Item(chart, "imageToolStripMenuItem").Available);
            Assert.False(Item(chart, "toolToolStripMenuItem").Available);
            Assert.True(Item(chart, "chartsToolStripMenuItem").Available);
        }
    }
}
