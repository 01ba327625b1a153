// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper (not served by any registry). SQL Server
// does not run here, so the stored procedures run on MariaDB through MySqlConnector. Parameters are
// bound by name, ignoring case, the leading '@' and surrounding spaces; a procedure parameter that
// no SqlParameter names gets NULL. Exceptions are not caught.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using MySqlConnector;

namespace Microsoft.ApplicationBlocks.Data
{
    public static class SqlHelper
    {
        public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                MySqlCommand command = Prepare(connection, commandType, commandText, commandParameters);
                int result = command.ExecuteNonQuery();
                CopyBack(command, commandParameters);
                return result;
            }
        }

        /// <summary>
        /// The i-th result set fills tableNames[i].
        /// </summary>
        public static void FillDataset(string connectionString, CommandType commandType, string commandText, DataSet dataSet, string[] tableNames, params SqlParameter[] commandParameters)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                MySqlCommand command = Prepare(connection, commandType, commandText, commandParameters);
                var adapter = new MySqlDataAdapter(command);
                for (int i = 0; i < tableNames.Length; i++)
                {
                    adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
                }
                adapter.Fill(dataSet);
                CopyBack(command, commandParameters);
            }
        }

        private static MySqlCommand Prepare(MySqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters)
        {
            connection.Open();
            var command = new MySqlCommand(commandText, connection) { CommandType = commandType };
            // Given parameters are bound here only for stored procedures: with CommandType.Text
            // they are never added to the command, while the library's SqlHelper attaches them
            // whatever the command type. A SqlParameter whose name matches no procedure parameter
            // is also dropped silently, where SQL Server would reject the call.
            if (commandType == CommandType.StoredProcedure)
            {
                MySqlCommandBuilder.DeriveParameters(command);
                foreach (MySqlParameter parameter in command.Parameters)
                {
                    SqlParameter given = Find(commandParameters, parameter.ParameterName);
                    parameter.Value = given == null || given.Value == null ? DBNull.Value : given.Value;
                }
            }
            return command;
        }

        private static void CopyBack(MySqlCommand command, SqlParameter[] commandParameters)
        {
            foreach (MySqlParameter parameter in command.Parameters)
            {
                SqlParameter given = Find(commandParameters, parameter.ParameterName);
                if (given != null && given.Direction != ParameterDirection.Input)
                {
                    given.Value = parameter.Value;
                }
            }
        }

        private static SqlParameter Find(SqlParameter[] commandParameters, string name)
        {
            return (commandParameters ?? new SqlParameter[0]).FirstOrDefault(p =>
                string.Equals(Bare(p.ParameterName), Bare(name), StringComparison.OrdinalIgnoreCase));
        }

        private static string Bare(string name)
        {
            return name.Trim().TrimStart('@', '?').Trim();
        }
    }
}
