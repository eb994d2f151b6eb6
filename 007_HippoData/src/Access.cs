/*
 * Runs a SQL query against a Microsoft Access database file through OLE DB and returns the rows as
 * a DataTable. FilePath, Password, Version and QueryString are set through the constructors or
 * properties before GetData is called. GetData builds and opens a new connection, fills a fresh
 * table and closes the connection. The filled table also stays available through the Table
 * property.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace Hippo.Data
{
    public class Access
    {
        private string _FilePath;
        private string _QueryString;
        private DataTable _Table;
        private string _Password;
        private AccessVersion _Version;
        /// <summary>
        /// Replaced by a new connection on each Connect call, so calls to GetData never share one.
        /// </summary>
        private OleDbConnection conn;

        #region Properties
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        public string QueryString
        {
            get { return _QueryString; }
            set { _QueryString = value; }
        }

        public DataTable Table
        {
            get { return _Table; }
            set { _Table = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public AccessVersion Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        #endregion Properties

        #region Constructor
        public Access()
        {
        }

        public Access(AccessVersion version)
        {
            Version = version;
        }

        public Access(string filepath, AccessVersion version)
        {
            FilePath = filepath;
            Version = version;
        }

        public Access(string filepath, string password, AccessVersion version)
        {
            FilePath = filepath;
            Password = password;
            Version = version;
        }
        #endregion Constructor

        /// <summary>
        /// Uses the ACE 12.0 provider only for Access2007 and the Jet 4.0 provider for every other
        /// version.
        /// </summary>
        private void Connect()
        {
            conn = new OleDbConnection();
            if (Version==AccessVersion.Access2007)
            {
                conn.ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + FilePath;
            }
            else
            {
                conn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+FilePath;
            }

            // A null or empty password adds no password clause to the connection string.
            if (Password != null && Password.Length > 0)
            {
                conn.ConnectionString += ";Jet OLEDB:Database Password="+Password+";";
            }

            conn.Open();
        }

        public DataTable GetData()
        {
            // Each call assigns a new table, so a table returned earlier is not refilled.
            Table = new DataTable();
            Connect();
            OleDbDataAdapter da = new OleDbDataAdapter(QueryString, conn);
            OleDbCommandBuilder cb = new OleDbCommandBuilder(da);
            try
            {
                da.Fill(Table);
            }
            finally
            {
                // The connection is closed in the finally block, so it is closed even when Fill
                // throws.
                conn.Close();
            }

            return Table;
        }

        /// <summary>
        /// Keeps the query in QueryString, so a later parameterless GetData call runs it again.
        /// </summary>
        public DataTable GetData(string Query)
        {
            QueryString = Query;
            return GetData();
        }

    }
}
