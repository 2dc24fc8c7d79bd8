// Stand-in for the host's project catalogue "GestoreProgetti.clsGestoreProgetti" (a COM server
// on Windows), which cannot be had here: the doctors' projects and their attributes, read from
// the host's database in PostgreSQL (see Database.cs).
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Npgsql;

namespace SylenorServer
{
    [ProgId("GestoreProgetti.clsGestoreProgetti")]
    public class clsGestoreProgetti
    {
        /// <summary>
        /// The doctor's projects, "|"-separated; nomeprogetto, when given, keeps only that one.
        /// </summary>
        public string getListaProgetti(string nomeprogetto, string codicefiscale, string codicefiscaleTitolare)
        {
            return Lista("select nome from progetti where codice_fiscale = @p0 and (@p1 = '' or nome = @p1) order by nome",
                         codicefiscale, nomeprogetto ?? string.Empty);
        }

        /// <summary>
        /// The active projects of the "|"-separated doctors.
        /// </summary>
        public string getListaProgettiAttivi(string nomeprogetto, string elencoCodiciFiscali)
        {
            return Lista("select distinct nome from progetti where attivo and codice_fiscale = any(@p0) and (@p1 = '' or nome = @p1) order by nome",
                         (elencoCodiciFiscali ?? string.Empty).Split('|'), nomeprogetto ?? string.Empty);
        }

        public string getInfoProgettoWrap(string nomeprogetto, string nomeattributo)
        {
            using (NpgsqlConnection connection = Database.Open())
                return Database.Scalar(connection, "select valore from progetti_attributi where lower(progetto) = lower(@p0) and attributo = @p1",
                                       nomeprogetto, nomeattributo);
        }

        private static string Lista(string sql, params object[] values)
        {
            List<string> nomi = new List<string>();
            using (NpgsqlConnection connection = Database.Open())
            using (NpgsqlCommand command = Database.Command(connection, sql, values))
            using (NpgsqlDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    nomi.Add(reader.GetString(0));
            return string.Join("|", nomi);
        }
    }
}
