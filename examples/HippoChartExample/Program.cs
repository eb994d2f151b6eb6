// Example of the chart library: a window with an hHippoChart. With no argument it charts a small
// table; with an .xlsx path (and a sheet name, Sheet1 by default) it charts that sheet through
// Hippo.Data.Excel: names in column A, values in column B, a header in row 1.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Hippo;
using Hippo.Controls.Form;

namespace HippoChartExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            DataTable table;
            string[] values;
            if (args.Length > 0)
            {
                SortedList<int, string> cells = new SortedList<int, string>();
                cells.Add(0, "B");
                table = new Hippo.Data.Excel().GetExcelData(args[0], args.Length > 1 ? args[1] : "Sheet1", "A", cells);
                table.Rows.RemoveAt(0);
                values = new string[] { "B" };
            }
            else
            {
                table = new DataTable();
                table.Columns.Add("월");
                table.Columns.Add("매출");
                table.Columns.Add("비용");
                table.Rows.Add("1월", "120", "80");
                table.Rows.Add("2월", "200", "150");
                table.Rows.Add("3월", "90", "170");
                table.Rows.Add("4월", "160", "60");
                values = new string[] { "매출", "비용" };
            }

            Form form = new Form();
            form.Text = "HippoChart 예제";
            form.ClientSize = new System.Drawing.Size(600, 400);
            hHippoChart chart = new hHippoChart();
            chart.Dock = DockStyle.Fill;
            chart.ChartKind = ChartKind.Column;
            chart.Titles.Text = args.Length > 0 ? System.IO.Path.GetFileName(args[0]) : "월별 매출";
            chart.LegendBox.LegendLocation = LegendLocation.Bottom;
            form.Controls.Add(chart);
            // A resize redraws only the frame; the data is drawn again here.
            chart.ChartSizeChanged += delegate { chart.DrawChart(); };
            chart.DrawChart(table, table.Columns[0].ColumnName, values);
            Application.Run(form);
        }
    }
}
