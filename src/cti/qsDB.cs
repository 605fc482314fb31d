using System;
using MySqlConnector;
using seltetor.common;

namespace seltetor.cti
{
    /// <summary>
    /// The call-record database on MariaDB at Config.DbIp:DbPort. The database, its user and
    /// password are fixed here (see db/seltetor.sql); the program goes on without a database.
    /// </summary>
    public class qsDB
    {
        public const string Database = "seltetor";
        public const string User = "seltetor";
        public const string Password = "seltetor";

        private static string connectionString = null;

        private static MySqlConnection open()
        {
            MySqlConnection conn = new MySqlConnection(connectionString);
            conn.Open();
            return conn;
        }

        public static void init()
        {
            MySqlConnectionStringBuilder sb = new MySqlConnectionStringBuilder();
            sb.Server = Program.config.DbIp;
            sb.Port = (uint)Program.config.DbPort;
            sb.Database = Database;
            sb.UserID = User;
            sb.Password = Password;
            sb.CharacterSet = "utf8mb4";
            sb.ConnectionTimeout = 3;
            connectionString = sb.ConnectionString;
            try
            {
                using (MySqlConnection conn = open())
                {
                    CShowLog.msg("数据库连接成功: " + Program.config.DbIp + ":" + Program.config.DbPort, EConfigLogLevel.必须4);
                }
            }
            catch (Exception e)
            {
                CShowLog.msg("数据库连接失败: " + Program.config.DbIp + ":" + Program.config.DbPort + "; " + e.Message, EConfigLogLevel.必须4);
            }
        }

        public static void uninit()
        {
            MySqlConnection.ClearAllPools();
        }

        /// <summary>
        /// The first row, or null when there is none or on an error.
        /// </summary>
        public static object[] query(string sql)
        {
            if (connectionString == null) return null;
            try
            {
                using (MySqlConnection conn = open())
                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                using (MySqlDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read()) return null;
                    object[] row = new object[r.FieldCount];
                    r.GetValues(row);
                    return row;
                }
            }
            catch (Exception e)
            {
                CShowLog.msg("数据库查询错误: " + sql + "; " + e.Message, EConfigLogLevel.必须4);
                return null;
            }
        }

        /// <summary>
        /// The rows affected, or -1 after logging an error.
        /// </summary>
        public static int execute(string sql)
        {
            if (connectionString == null) return -1;
            try
            {
                using (MySqlConnection conn = open())
                using (MySqlCommand cmd = new MySqlCommand(sql, conn))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                CShowLog.msg("数据库执行错误: " + sql + "; " + e.Message, EConfigLogLevel.必须4);
                return -1;
            }
        }
    }
}
