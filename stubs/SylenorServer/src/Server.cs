// Stand-in for the host program's automation server "Sylenor.Server" (a COM server on Windows),
// which cannot be had here. It holds only the lower-case methods the project invokes, and does
// their work on the host's database in PostgreSQL (see Database.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Npgsql;

namespace SylenorServer
{
    [ProgId("Sylenor.Server")]
    public class Server
    {
        private const int CHUNK = 8192;
        private const string ROW_SEPARATOR = "\r\n";

        private NpgsqlConnection connection;
        private Dictionary<string, string> utente;
        private readonly Dictionary<string, string> dumps = new Dictionary<string, string>();
        private int handles;
        private string error = string.Empty;

        public void @new()
        {
        }

        /// <summary>
        /// Logs the account in: "" on success, else the reason.
        /// </summary>
        public string connetti(string username, string password)
        {
            try
            {
                connection = Database.Open();
                using (NpgsqlCommand command = Database.Command(connection,
                    "select * from users u join accounts a on a.userid = u.userid where a.username = @p0 and a.password = @p1", username, password))
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        error = "Utente o password non validi";
                    else
                    {
                        error = string.Empty;
                        utente = new Dictionary<string, string>();
                        for (int i = 0; i < reader.FieldCount; i++)
                            utente[reader.GetName(i)] = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            if (error.Length > 0)
                disconnetti();
            return error;
        }

        public string get_error()
        {
            return error;
        }

        public string new_object(string classe, string parametro)
        {
            return classe + ":" + (++handles);
        }

        public string utente_leggi_attributo(string attributo)
        {
            string valore;
            return utente != null && utente.TryGetValue(attributo, out valore) ? valore : string.Empty;
        }

        /// <summary>
        /// Runs the query and keeps its result in the host's text format (one line a row, each
        /// field in double quotes with a doubled quote inside, separated by commas, NULL as an
        /// empty field); the handle reads it back in chunks.
        /// </summary>
        public string sql_dump_large_string_h(string certificato, string sql)
        {
            StringBuilder text = new StringBuilder();
            using (NpgsqlCommand command = new NpgsqlCommand(sql, Connected()))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (i > 0)
                            text.Append(',');
                        if (!reader.IsDBNull(i))
                            text.Append('"').Append(Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture).Replace("\"", "\"\"")).Append('"');
                    }
                    text.Append(ROW_SEPARATOR);
                }
            }
            string handle = "dump:" + (++handles);
            dumps[handle] = text.ToString();
            return handle;
        }

        /// <summary>
        /// The next chunk of the result; "" when it has all been read.
        /// </summary>
        public string sql_dump_large_string_get(string handle)
        {
            string rest;
            if (!dumps.TryGetValue(handle, out rest))
                return string.Empty;
            string chunk = rest.Substring(0, Math.Min(CHUNK, rest.Length));
            if (rest.Length > CHUNK)
                dumps[handle] = rest.Substring(CHUNK);
            else
                dumps.Remove(handle);
            return chunk;
        }

        public string get_opzione(string oggetto, string opzione)
        {
            return Database.Scalar(Connected(), "select valore from opzioni where oggetto = @p0 and opzione = @p1", oggetto, opzione);
        }

        public void set_opzione(string oggetto, string opzione, string valore)
        {
            using (NpgsqlCommand command = Database.Command(Connected(),
                "insert into opzioni (oggetto, opzione, valore) values (@p0, @p1, @p2) on conflict (oggetto, opzione) do update set valore = excluded.valore",
                oggetto, opzione, valore))
                command.ExecuteNonQuery();
        }

        /// <summary>
        /// The host's licence check: this stand-in holds no licence, so every check answers "N"
        /// (not licensed), whatever the doctor, the licence name or the data.
        /// </summary>
        public string azione_istantanea(string idApplicazione, string mittente, string idAzione, string parametriAzione, string messaggi)
        {
            return "N";
        }

        public void disconnetti()
        {
            if (connection != null)
                connection.Dispose();
            connection = null;
            utente = null;
        }

        public void destroy()
        {
            dumps.Clear();
        }

        public void free()
        {
            disconnetti();
        }

        private NpgsqlConnection Connected()
        {
            if (connection == null || utente == null)
                throw new InvalidOperationException("Sylenor non connesso");
            return connection;
        }
    }
}
