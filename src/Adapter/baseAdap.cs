/*
 * Gives every adapter a connection string read from configuration and four ways to run raw SQL
 * against SQLite: a filled DataTable, a live reader, an integer scalar and a string scalar. Each
 * call opens its own connection from cStr, so only that string is shared between calls. The two
 * scalar helpers turn any error into 0 or an empty string, while getDataTable lets exceptions
 * reach the caller.
 */
using System;
using miritec.utils;
using System.Data;
using System.Data.SQLite;

namespace miritec.adapter
{
    class baseAdap:util
    {
        /// <summary>
        /// Set once per instance by the constructor; every method here and in the derived adapters
        /// builds its connections from it.
        /// </summary>
        public string cStr = string.Empty;

        public baseAdap()
        {
            cStr= util.Connect("con");
        }

        public DataTable getDataTable(string sql)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                {
                    DataTable dataTable = new DataTable();
                    SQLiteCommand cmd = new SQLiteCommand();
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    conn.Open();
                    // CloseConnection makes the connection close as soon as Load has finished with
                    // the reader, so the Close below and the using block only repeat that.
                    dataTable.Load(cmd.ExecuteReader(CommandBehavior.CloseConnection));
                    conn.Close();
                    return dataTable;
                }
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so failures reach the caller unchanged.
                throw;
            }
        }

        public SQLiteDataReader getReader(string sql) {
            SQLiteConnection conn = new SQLiteConnection(cStr);
            SQLiteCommand cmd = new SQLiteCommand();
            cmd.CommandText = sql;
            cmd.Connection = conn;
            conn.Open();

            // The connection is not disposed here; CloseConnection ties it to the returned reader,
            // so it stays open until the caller closes or disposes that reader, which callers do
            // with using.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public int execuete_scaler(string sql)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    conn.Open();
                    // A null scalar gives 0, while a DBNull or a value outside -32768..32767
                    // throws and lands in the catch below, which also returns 0.
                    return Convert.ToInt16(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public string strExecuete_scaler(string sql)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection(cStr))
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Connection = conn;
                    conn.Open();
                    // No row gives a null scalar and ToString on it throws, so an empty result
                    // also comes back as the empty string below.
                    return cmd.ExecuteScalar().ToString();
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }
    }
}
