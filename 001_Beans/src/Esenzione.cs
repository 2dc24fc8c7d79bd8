/*
 * Holds one record's dates, codes and identifiers, and maps four of its fields to and from text
 * keys. Load walks two parallel arrays and passes each key/value pair to SetValuey, which fills
 * codice, nome or one of the two dates. ValueFromKey reads the same four fields back, writing
 * dates as yyyy-MM-dd. The other properties, such as Id, Numero, Sigla and Icd9, can be reached
 * only through their own getters and setters.
 */
using System;

namespace Beans
{
    public class Esenzione
    {
        /// <summary>
        /// Unlike the other string fields, which start null, CodiceEsterno starts as an empty
        /// string.
        /// </summary>
        private string _codiceEsterno = string.Empty;

        private string idpaziente;
        public string IdPaziente
        {
            get { return idpaziente; }
            set { idpaziente = value; }
        }

        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private DateTime? datarilascio;
        public DateTime? DataRilascio
        {
            get { return datarilascio; }
            set { datarilascio = value; }
        }

        private DateTime? datascadenza;
        public DateTime? DataScadenza
        {
            get { return datascadenza; }
            set { datascadenza = value; }
        }

        private string codice;
        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }

        private string numero;
        public string Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        private string nome;
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }

        private string sigla;
        public string Sigla
        {
            get { return sigla; }
            set { sigla = value; }
        }

        private string icd9;
        public string Icd9
        {
            get { return icd9; }
            set { icd9 = value; }
        }

        private DateTime? dataApertura;
        public DateTime? DataApertura
        {
            get { return dataApertura; }
            set { dataApertura = value; }
        }

        private string idMedico;
        public string IdMedico
        {
            get { return idMedico; }
            set { idMedico = value; }
        }

        private DateTime? dataAggiornamentoCertificato;
        public DateTime? DataAggiornamentoCertificato
        {
            get { return dataAggiornamentoCertificato; }
            set { dataAggiornamentoCertificato = value; }
        }

        private string idProblema;
        public string IdProblema
        {
            get { return idProblema; }
            set { idProblema = value; }
        }
        public string CodiceEsterno { get => _codiceEsterno; set => _codiceEsterno = value; }

        /// <summary>
        /// Keys and values are read in pairs by index, so values must be at least as long as keys.
        /// If it is shorter, an IndexOutOfRangeException stops the loop after the earlier pairs
        /// have already been applied. Extra values are ignored, and a null keys array throws before
        /// anything is set.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }

        /// <summary>
        /// Key matching is exact and case-sensitive, and an unknown key is ignored. When a key
        /// appears twice, the later pair overwrites the earlier one.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            switch (key_name)
            {
                case "codice_nazionale_esenzione":
                    codice = value;
                    break;
                case "nome_esenzione":
                    nome = value;
                    break;
                // A bad date leaves the date null.
                case "data_rilascio":
                    DateTime derilascio;
                    // TryParse uses the current culture, so text such as 03/05/2020 may become
                    // March 5 or May 3 depending on the machine; a null value also yields null.
                    datarilascio = DateTime.TryParse(value, out derilascio) ? derilascio : (DateTime?)null;
                    break;
                case "data_scadenza":
                    DateTime descad;
                    datascadenza = DateTime.TryParse(value, out descad) ? descad : (DateTime?)null;
                    break;
            }
        }

        public string ValueFromKey(string key_name)
        {
            var valueToReturn = string.Empty;
            switch (key_name)
            {
                case "codice_nazionale_esenzione":
                    // codice is returned directly, so an unset code gives null rather than the
                    // empty-string default.
                    valueToReturn = codice;
                    break;
                case "nome_esenzione":
                    valueToReturn = Nome;
                    break;
                case "data_rilascio":
                    // A date that was never set gives an empty string.
                    if (DataRilascio == null) break;
                    // Only the date part is written: a value loaded from 2020-03-05T14:30 comes
                    // back as 2020-03-05.
                    valueToReturn = DataRilascio.Value.ToString("yyyy-MM-dd");
                    break;
                case "data_scadenza":
                    if (DataScadenza == null) break;
                    valueToReturn = DataScadenza.Value.ToString("yyyy-MM-dd");
                    break;
            }
            return valueToReturn;
        }
    }
}
