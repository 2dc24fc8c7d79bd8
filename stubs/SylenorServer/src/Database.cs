// Part of the stand-in for the host program (see Server.cs): the host's database, PostgreSQL
// here, reached through the connection string of the setting SYLENOR_DB.
using System;
using Npgsql;

namespace SylenorServer
{
    internal static class Database
    {
        public const string SETTING = "SYLENOR_DB";

        public static NpgsqlConnection Open()
        {
            string connectionString = Environment.GetEnvironmentVariable(SETTING);
            if (string.IsNullOrEmpty(connectionString))
                throw new InvalidOperationException("Impostare " + SETTING + " con la connessione al database di Sylenor");
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        public static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i]);
            return command;
        }

        public static string Scalar(NpgsqlConnection connection, string sql, params object[] values)
        {
            using (NpgsqlCommand command = Command(connection, sql, values))
                return Convert.ToString(command.ExecuteScalar()) ?? string.Empty;
        }
    }
}
