/*
 * Unit tests for Hippo's data side. CoordinateChart analysis turns string cells into a value range
 * and round axis units, and the full-stacked view rewrites rows as percentages. BrushPenSet builds
 * brushes from palettes and graph items, CommonUtil formats and cleans numbers, and Excel reads a
 * worksheet into a DataTable. Most tests feed CoordinateChart a small three-column table built by
 * Table, with every value passed as a string, the way the chart receives them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Hippo;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests
{
    public class HippoTests
    {
        /// <summary>
        /// Rows are taken as flat triples of Name, A and B. An argument count that is not a
        /// multiple of three throws IndexOutOfRangeException on the last partial row.
        /// </summary>
        internal static DataTable Table(params object[] rows)
        {
            DataTable t = new DataTable();
            t.Columns.Add("Name");
            t.Columns.Add("A");
            t.Columns.Add("B");
            for (int i = 0; i < rows.Length; i += 3)
                t.Rows.Add(rows[i], rows[i + 1], rows[i + 2]);
            return t;
        }

        [Fact]
        public void AnalysisFindsRangeAndNiceUnits()
        {
            CoordinateChart c = new CoordinateChart();
            // A gives 237 and 50, and B gives 120 and "x". The average 407 / 4 shows that "x"
            // counts as 0 and still counts toward the divisor, which is also why the minimum is 0.
            // The top 237 rounds up to 300, using a step of 100.
            c.AnalisysDataSource(Table("a", "237", "120", "b", "50", "x"), "A", "B");
            Assert.Equal(237, c.MaxValue);
            Assert.Equal(0, c.MinValue);
            Assert.Equal(300, c.MaxUnitValue);
            Assert.Equal(100, c.RepsntValue);
            Assert.Equal(0, c.MinUnitValue);
            Assert.Equal(407 / 4.0, c.Average);

            // Only column A is analysed here. The value -30 pulls the lower bound down a whole
            // step to -100, while the upper bound stays at 300.
            c.AnalisysDataSource(Table("a", "237", "1", "b", "-30", "1"), "A");
            Assert.Equal(-100, c.MinUnitValue);
            Assert.Equal(300, c.MaxUnitValue);
        }

        [Fact]
        public void AnalysisOfSmallDecimalsReachesABound()
        {
            CoordinateChart c = new CoordinateChart();
            // A top value of 0.5 gives a step of 0.5 and an upper bound of 1.
            c.AnalisysDataSource(Table("a", "0.5", "0"), "A");
            Assert.Equal(1, c.MaxUnitValue);
            Assert.Equal(0.5, c.RepsntValue);

            // 0.00001 prints as 1E-05.
            Assert.True(Task.Run(() => c.AnalisysDataSource(Table("a", "0.00001", "0"), "A")).Wait(10000));
            // Reaching this line means the analysis returned within the ten-second wait. The upper
            // bound it found must still cover the tiny value.
            Assert.True(c.MaxUnitValue >= 0.00001);
        }

        [Fact]
        public void AxisTickAddedAfterARemovalGetsItsOwnKey()
        {
            // The next Add after RemoveAt must not take the key of the tick that remains. The new
            // tick sorts second in Values and keeps its own column index.
            AxisTickList ticks = new AxisTickList();
            ticks.Add(new AxisTick(0));
            ticks.Add(new AxisTick(1));
            ticks.RemoveAt(0);
            ticks.Add(new AxisTick(2));
            Assert.Equal(2, ticks.Values[1].ColumnIndex);
        }

        [Fact]
        public void AnalysisItemsKeepTheLastSelection()
        {
            CoordinateChart c = new CoordinateChart();
            c.AddAnalysisItems(AnalysisItem.Max, AnalysisItem.Average);
            // A call with no items leaves the earlier selection in place instead of clearing it.
            c.AddAnalysisItems();
            Assert.Equal(new[] { AnalysisItem.Max, AnalysisItem.Average }, c.GetAnalysisItems());
        }

        [Fact]
        public void FullStackedRowsAddUpToHundred()
        {
            CoordinateChart c = new CoordinateChart();
            DataTable src = Table("a", "1", "2", "b", "3", "3");
            // Without FullStacked, the method returns the source table itself, unchanged.
            Assert.Same(src, c.GetFullStackedDataSource(src, "A", "B"));

            c.StackType = StackType.FullStacked;
            // Each cell becomes its share of the row total, rounded to two places and stored as a
            // string. For example, 1 and 2 out of 3 give 33.33 and 66.67, and 3 out of 6 gives 50.
            // The result is a new table, so the source still holds 1.
            DataTable pct = c.GetFullStackedDataSource(src, "A", "B");
            Assert.Equal("33.33", pct.Rows[0]["A"]);
            Assert.Equal("66.67", pct.Rows[0]["B"]);
            Assert.Equal("50", pct.Rows[1]["B"]);
            Assert.Equal("1", src.Rows[0]["A"]);

            // Blank and non-numeric cells count as zero, so the other value in each row takes the
            // full 100.
            DataTable gaps = c.GetFullStackedDataSource(Table("a", "1", "", "b", "x", "3"), "A", "B");
            Assert.Equal("100", gaps.Rows[0]["A"]);
            Assert.Equal("100", gaps.Rows[1]["B"]);
        }

        [Fact]
        public void BrushPenSetTakesPaletteSlotsAndGraphItems()
        {
            IPalette p = new PaletteFactory().GetPaletteInstance(ThemeKind.Default);
            // The default palette yields six brushes. The first three take palette colours 1, 3
            // and 2, in that order.
            BrushPenSet set = new BrushPenSet(p, false, ChartKind.Column);
            Assert.Equal(6, set.BrushSetDefalut.Count);
            Assert.Equal(p.DefaultColor1.ToArgb(), set.BrushSetDefalut[0].Color.ToArgb());
            Assert.Equal(p.DefaultColor3.ToArgb(), set.BrushSetDefalut[1].Color.ToArgb());
            Assert.Equal(p.DefaultColor2.ToArgb(), set.BrushSetDefalut[2].Color.ToArgb());

            BrushPenSet pie = new BrushPenSet(p, true, ChartKind.Pie);
            // With the second argument true and the Pie kind, the first brush is partly
            // transparent, with alpha 222.
            Assert.Equal(222, pie.BrushSetDefalut[0].Color.A);

            GraphItemList items = new GraphItemList();
            items.Add(new GraphItem { DefaultColor = Color.Teal, ShadowColor = Color.Black, LineColor = Color.Black, OutlineColor = Color.Black });
            // Passing false appends the graph item's brush after the six built-in ones. Passing
            // true replaces them all and disposes the old pens, so a pen taken earlier throws when
            // its Width is read.
            set.Add(items, false);
            Assert.Equal(7, set.BrushSetDefalut.Count);
            Pen builtIn = set.PenSet[0];
            set.Add(items, true);
            Assert.Single(set.BrushSetDefalut);
            Assert.Throws<ArgumentException>(() => builtIn.Width);
            Assert.Equal(Color.Teal.ToArgb(), set.BrushSetDefalut[0].Color.ToArgb());
            Assert.NotEqual(p.DefaultColor1, new PaletteFactory().GetPaletteInstance(ThemeKind.Purity).DefaultColor1);
        }

        [Fact]
        public void CommonUtilFormatsMoneyAndCleansData()
        {
            // Thousands separators, the sign and the two decimal places are kept. Text that is not
            // a number passes through unchanged.
            Assert.Equal("2,000,000", CommonUtil.GetMoneyStyle("2000000"));
            Assert.Equal("-1,234.50", CommonUtil.GetMoneyStyle("-1234.50"));
            Assert.Equal("Avg", CommonUtil.GetMoneyStyle("Avg"));
            // Anything that is not a number, including an empty string, becomes "0". A number has
            // its surrounding spaces trimmed.
            Assert.Equal("0", CommonUtil.CheckDataValidation("abc"));
            Assert.Equal("0", CommonUtil.CheckDataValidation(""));
            Assert.Equal("-12.5", CommonUtil.CheckDataValidation(" -12.5 "));
            // 1.235 rounded to two places must give 1.24, compared to five decimal places.
            Assert.Equal(1.24, CommonUtil.GetRound(1.235, 2), 5);
        }

        [Fact]
        public void ExcelReadsTheSheetUpToTheFirstBlankRow()
        {
            // The random file name under the temp folder is deleted in the finally block.
            string path = Path.Combine(Path.GetTempPath(), "hippo-" + Path.GetRandomFileName() + ".xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = book.CreateSheet("매출");
            // Row 0 is a header, row 2 has a blank name over the value 40, and row 4 holds a
            // formula that adds 100 and 250.
            string[] names = { "월", "1월", "", "3월", "합계" };
            double[] values = { 0, 100, 40, 250 };
            for (int i = 0; i < names.Length; i++)
            {
                NPOI.SS.UserModel.IRow row = sheet.CreateRow(i);
                row.CreateCell(0).SetCellValue(names[i]);
                if (i == 0) row.CreateCell(1).SetCellValue("금액");
                else if (i == 4) row.CreateCell(1).SetCellFormula("B2+B4");
                else row.CreateCell(1).SetCellValue(values[i]);
            }
            using (FileStream f = File.Create(path))
                book.Write(f);
            try
            {
                SortedList<int, string> cols = new SortedList<int, string>();
                cols.Add(0, "B");
                // Column A supplies the names, and key 0 maps to value column B. All five rows
                // come back: the blank-named row reads 0 instead of its 40, and the formula is
                // evaluated to 350.
                DataTable t = new Hippo.Data.Excel().GetExcelData(path, "매출", "A", cols);
                Assert.Equal(5, t.Rows.Count);
                Assert.Equal("월", t.Rows[0]["A"]);
                Assert.Equal("100", t.Rows[1]["B"]);
                Assert.Equal("0", t.Rows[2]["B"]);
                Assert.Equal("250", t.Rows[3]["B"]);
                Assert.Equal("350", t.Rows[4]["B"]);

                // With no value columns, the blank name alone ends the sheet.
                Hippo.Data.Excel keyed = new Hippo.Data.Excel();
                keyed.ExcelPath = path;
                keyed.SheetName = "매출";
                Task<DataTable> read = Task.Run(() => keyed.GetExcelData());
                Assert.True(read.Wait(30000));
                Assert.Equal(2, read.Result.Rows.Count);
                Assert.Equal("1월", read.Result.Rows[1]["A"]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
