/*
 * Runs a SQL string against the connection string supplied at construction and returns every
 * result set as one DataSet.
 */
using System.Data;
using System.Data.SqlClient;

namespace Hippo.Data
{
    public class SqlHelper
    {
        private readonly string _ConnectionString;

        public SqlHelper(string ConnectionString)
        {
            _ConnectionString = ConnectionString;
        }

        /// <summary>
        /// 执行Sql，返回数据集。
        /// </summary>
        public DataSet ExcuteDataSet(string sql)
        {
            var dataSet = new DataSet();
            using (var sqlCon =
                new SqlConnection(
                    _ConnectionString))
            {
                sqlCon.Open();
                using (var com = new SqlCommand(sql, sqlCon))
                using (var adapter = new SqlDataAdapter(com))
                {
                    // Fill adds one DataTable per result set; the connection is opened and
                    // disposed within each call, so calls share no open state.
                    adapter.Fill(dataSet);
                }
            }
            return dataSet;
        }
    }
}
