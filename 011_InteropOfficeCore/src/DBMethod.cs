using System;
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace Interop.Office.Core
{
    /// <summary>
    /// Reads a SQLite database. The forms write Access-style "select top N": it is turned into
    /// a trailing "limit N". An SQL error gives an empty table or null.
    /// </summary>
    internal class DBMethod
    {
        private readonly string connectionString;

        internal DBMethod(string file)
        {
            connectionString = "Data Source=" + file + ";Read Only=True";
        }

        private static string ToSQLite(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (!top.Success)
                return sql;
            return "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
        }

        /// <summary>All rows of the query; never null.</summary>
        internal DataTable DBTable(string sql)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(connectionString))
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(ToSQLite(sql), con))
                {
                    da.Fill(dt);
                }
            }
            catch (Exception)
            {
                dt = new DataTable();
            }
            return dt;
        }

        /// <summary>The first cell of the query, or null when there is no row or the cell is NULL.</summary>
        internal object FirstValue(string sql)
        {
            try
            {
                using (SQLiteConnection con = new SQLiteConnection(connectionString))
                using (SQLiteCommand cmd = new SQLiteCommand(ToSQLite(sql), con))
                {
                    con.Open();
                    object value = cmd.ExecuteScalar();
                    return value == DBNull.Value ? null : value;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
