using System;
using System.Data.SqlClient;

namespace CyvatixEvnet
{
    public static class SqlReaderExtension
    {
        /// <summary>
        /// The column's value as text; a NULL gives "".
        /// </summary>
        public static string GetString(this SqlDataReader reader, string strColumn)
        {
            return Convert.ToString(reader[strColumn]);
        }
    }
}
