// Stand-in for the Jet/ACE OLE DB provider, which Mono lacks: the Data Source is opened as an SQLite file.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            string file = Regex.Match(connectionString, "Data Source=([^;]*)").Groups[1].Value.Replace('\\', '/');
            Connection = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
        }

        public void Dispose() { Connection.Dispose(); }
    }

    public class OleDbDataAdapter
    {
        SqliteDataAdapter adapter;

        public OleDbDataAdapter(string sql, OleDbConnection connection) { adapter = new SqliteDataAdapter(sql, connection.Connection); }

        public int Fill(DataTable dataTable) { return adapter.Fill(dataTable); }
    }
}
