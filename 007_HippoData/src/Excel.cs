/*
 * Reads rows of one worksheet into a DataTable through Excel COM automation. The table gets one
 * column named by the key column letter and one per value column letter. Rows are read downward
 * from row 1 until a row with a blank key cell also has a blank value cell. Path, sheet and
 * columns are held in properties that default to Sheet1 and column A. The overload with parameters
 * stores its arguments in those properties and then calls the parameterless method. Each call
 * starts its own Excel instance and quits it at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace Hippo.Data
{
    /// <summary>
    /// Excel访问类，能够获取指定单元格的数据。
    /// </summary>
    public class Excel
    {
        /// <summary>
        /// Excel文件路径
        /// </summary>
        private string _ExcelPath;

        /// <summary>
        /// Excel的sheet名字
        /// </summary>
        private string _SheetName;

        /// <summary>
        /// 名字列，如A、B、C等
        /// </summary>
        private string _NameCell;

        /// <summary>
        /// 值列名和索引的集合。
        /// </summary>
        private SortedList<int, string> _ValueCells;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public Excel()
        {
            // The defaults mean only ExcelPath and ValueCells must be set before calling
            // GetExcelData().
            this._ValueCells = new SortedList<int, string>();
            this.SheetName = "Sheet1";
            this.NameCell = "A";
        }

        /// <summary>
        /// 获取表格数据。
        /// </summary>
        /// <returns>表格数据表。</returns>
        public DataTable GetExcelData()
        {
            //打开指定的工作簿
            var excel = new ApplicationClass();

            try
            {
                // The third argument opens the workbook read-only.
                Workbook xBk = excel.Workbooks.Open(ExcelPath, 0, true, 5, "", "", false, XlPlatform.xlWindows, "", true, false, 0, true, false, false);
                Sheets xSts = xBk.Worksheets;
                //获取sheet
                var xSt = (Worksheet)xSts[SheetName];
                var dt = new DataTable();
                // DataTable columns are named by the column letters, so a value letter that
                // repeats NameCell or another value letter makes Columns.Add throw.
                dt.Columns.Add(NameCell);
                // Only the letters are used; the integer keys just fix the column order.
                foreach (string cell in ValueCells.Values)
                {
                    dt.Columns.Add(cell);
                }
                // Excel addresses are 1-based, so sheet row 1, including any header text, becomes
                // the first data row.
                int sheetRow = 1;

                bool endRow = false;
                while (true)
                {
                    try
                    {
                        DataRow dr = dt.NewRow();
                        // A one-cell range, for example NameCell "A" and sheetRow 3 give
                        // "A3":"A3".
                        var nameRange = xSt.get_Range(NameCell + sheetRow.ToString(), NameCell + sheetRow.ToString());//每行名字列的单元格
                        // The key column stores the raw Value2, while value columns store the
                        // formatted Text.
                        dr[NameCell] = nameRange.Value2;
                        bool blankKey = nameRange.Value2 == null || nameRange.Value2.ToString().Trim() == "";
                        // With no value columns, a blank key cell itself ends the sheet.
                        endRow = ValueCells.Count == 0 && blankKey;
                        foreach (string cell in ValueCells.Values)
                        {
                            var valueRange = xSt.get_Range(cell + sheetRow.ToString(), cell + sheetRow.ToString());
                            // A blank key does not end the sheet on its own: scanning stops at the
                            // first blank value cell, and earlier non-blank value cells in that
                            // row are set to "0" before being read.
                            if (blankKey)
                            {
                                if (valueRange.Value2 == null || valueRange.Value2.ToString().Trim() == "")
                                {
                                    endRow = true;
                                    break;
                                }
                                else
                                    valueRange.Value2 = "0";
                            }
                            dr[cell] = valueRange.Text;
                        }
                        // The row that ended the scan is discarded, even if some of its value
                        // cells were already filled.
                        if (endRow) break;
                        dt.Rows.Add(dr);
                        sheetRow += 1;
                    }
                    catch
                    {
                        // Any error stops reading and is passed on to the caller.
                        excel.Workbooks.Close();
                        throw;
                    }
                }
                // Marks every added row Unchanged, so callers see no pending inserts.
                dt.AcceptChanges();
                excel.Workbooks.Close();
                return dt;
            }
            finally
            {
                // Runs on success and on error, so the Excel process is quit and its COM reference
                // released in both cases.
                excel.Quit();
                if (Marshal.IsComObject(excel))
                    Marshal.ReleaseComObject(excel);
            }
        }

        /// <summary>
        /// 获取表格数据。
        /// </summary>
        /// <returns>表格数据表。</returns>
        public DataTable GetExcelData(string excelPath, string sheetName, string nameCell, SortedList<int, string> valueCells)
        {
            // These assignments persist, so later parameterless calls reuse these settings.
            ExcelPath = excelPath;
            SheetName = sheetName;
            NameCell = nameCell;
            ValueCells = valueCells;
            return GetExcelData();
        }

        #region 属性

        /// <summary>
        /// Excel文件路径
        /// </summary>
        public string ExcelPath
        {
            get { return _ExcelPath; }
            set { this._ExcelPath = value; }
        }

        /// <summary>
        /// sheet名
        /// </summary>
        public string SheetName
        {
            get { return this._SheetName; }
            set { this._SheetName = value; }
        }

        /// <summary>
        /// 名字
        /// </summary>
        public string NameCell
        {
            get { return _NameCell; }
            set { _NameCell = value; }
        }

        /// <summary>
        /// 值列名和索引的集合。
        /// </summary>
        public SortedList<int, string> ValueCells
        {
            get { return _ValueCells; }
            set { _ValueCells = value; }
        }

        #endregion
    }
}
