using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelsaTo
{
    public class CsvRow : List<string>
    {
    }

    /// <summary>
    /// Writes one CSV line per row; a field with a comma, a quote or a line break is quoted, its
    /// quotes doubled.
    /// </summary>
    public class CsvFileWriter : StreamWriter
    {
        public CsvFileWriter(string strPath, bool bAppend, Encoding encoding)
            : base(strPath, bAppend, encoding)
        {
        }

        public void WriteRow(CsvRow row)
        {
            List<string> fields = new List<string>();
            foreach (string strField in row)
            {
                if (strField.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) > -1)
                    fields.Add("\"" + strField.Replace("\"", "\"\"") + "\"");
                else
                    fields.Add(strField);
            }
            WriteLine(string.Join(",", fields.ToArray()));
        }
    }
}
