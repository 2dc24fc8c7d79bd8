/*
 * Gives the tests direct access to the host's PostgreSQL database named by the SYLENOR_DB
 * environment variable; Doctor uses Exec to reset a doctor account before tests that log in with
 * it.
 */
using System;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DematReport.Tests
{
    /// <summary>
    /// The tests' own rows in the host's database (the setting SYLENOR_DB).
    /// </summary>
    internal static class Host
    {
        public static void Exec(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("SYLENOR_DB")))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    // Each value binds to @p0, @p1 and so on by its index, matching the
                    // placeholders in sql.
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("p" + i, values[i]);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Replaces the doctor account userid/username (password "pw") and its options and projects.
        /// </summary>
        public static void Doctor(string userid, string username, string cf, string regione, string asl, string tipo = "T")
        {
            // The deletes run first so repeated runs start clean; the options delete removes every
            // option whose name starts with cf.
            Exec("delete from opzioni where opzione like @p0 || '%'; delete from progetti where codice_fiscale = @p0; delete from accounts where userid = @p1",
                 cf, userid);
            // An existing user row is kept; only the account is replaced.
            Exec("insert into users (userid, nomeuser, cognomeuser) values (@p0, 'Nome' || @p0, 'Cognome' || @p0) on conflict do nothing", userid);
            Exec("insert into accounts (userid, username, password, codice_fiscale, codice_regione, codice_asl, tipo) values (@p0, @p1, 'pw', @p2, @p3, @p4, @p5)",
                 userid, username, cf, regione, asl, tipo);
        }
    }
}
