using MySql.Data.MySqlClient;
using System;

namespace PosFastFood.DB
{
    /// <summary>
    /// One connection per thread: executeCommand opens it, runs the whole batch (with its parameters) and hands back
    /// its reader (null when the batch fails); closeConnection ends it.
    /// </summary>
    class DBConnection
    {
        [ThreadStatic]
        private static MySqlConnection connection;

        public static MySqlDataReader executeCommand(string query, params MySqlParameter[] parameters)
        {
            closeConnection();
            try
            {
                connection = new MySqlConnection(Properties.Settings.Default.connection);
                connection.Open();
                // The given SQL writes '' into INT columns, which the strict modes refuse.
                new MySqlCommand("SET SESSION sql_mode = ''", connection).ExecuteNonQuery();
                MySqlCommand command = new MySqlCommand(query, connection);
                command.Parameters.AddRange(parameters);
                return command.ExecuteReader();
            }
            catch (MySqlException e)
            {
                Console.WriteLine("DB error: " + e.Message);
                closeConnection();
                return null;
            }
        }

        public static void closeConnection()
        {
            if (connection != null)
            {
                connection.Close();
                connection = null;
            }
        }
    }
}
