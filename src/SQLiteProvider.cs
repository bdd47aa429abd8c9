/*
 * Runs SQL against a SQLite database through one stored connection string and opens a new
 * connection for each call. The non-query and scalar methods dispose their connection before
 * returning, while the reader method hands the connection to the returned reader.
 */
using System.Data;
using System.Data.SQLite;

namespace Solredex.CC.SQLite
{
    /// <summary>
    /// SQLite数据库访问类
    /// </summary>
    public class SQLiteProvider
    {
        private string m_ConnectionString;

        public SQLiteProvider(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// 执行SQL语句,返回影响的行数
        /// </summary>
        public int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = new SQLiteConnection(m_ConnectionString))
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                // Parameters are bound before the connection opens; an empty params array adds
                // none.
                command.Parameters.AddRange(parameters);
                connection.Open();
                // Returns the number of affected rows; the using blocks close the connection even
                // if execution throws.
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行SQL语句,返回首行首列
        /// </summary>
        public object ExecuteScalar(string sql, params SQLiteParameter[] parameters)
        {
            using (SQLiteConnection connection = new SQLiteConnection(m_ConnectionString))
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                // Returns null when the query yields no rows.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行查询语句,读取器关闭时一并关闭连接
        /// </summary>
        public IDataReader ExecuteReader(string sql, params SQLiteParameter[] parameters)
        {
            SQLiteConnection connection = new SQLiteConnection(m_ConnectionString);
            SQLiteCommand command = new SQLiteCommand(sql, connection);
            command.Parameters.AddRange(parameters);
            connection.Open();
            // With CloseConnection, disposing the reader also closes the connection, so callers
            // must dispose the reader to release it.
            return command.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
