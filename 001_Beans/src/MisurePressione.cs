/*
 * Holds one measurement record and lets its main values be written and read by text key name. Load
 * walks paired key and value arrays and hands each pair to SetValuey, which stores the value in
 * the matching field. ValueFromKey reads the same five keys back as strings. Id, the doctor,
 * problem and patient links, CodiceEsterno and DataAggiornamento are reached only through their
 * properties.
 */
using System;
using System.Xml.Serialization;

namespace Beans
{
    public class MisurePressione
    {
        private string id;
        private DateTime? data_esecuzione;
        private string frequenza_cardiaca;
        private string massima;
        private string minima;
        private string nota;
        private string _codiceEsterno = string.Empty;
        private DateTime? dataAggiornamento;
        private IdMwUser idMedico;
        private string idProblema;
        private string idPaziente;

        #region Proprietà
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }
        public string FrequenzaCardiaca
        {
            get { return frequenza_cardiaca; }
            set { frequenza_cardiaca = value; }
        }
        public string Massima
        {
            get { return massima; }
            set { massima = value; }
        }

        public string Minima
        {
            get { return minima; }
            set { minima = value; }
        }

        public string Nota
        {
            get { return nota; }
            set { nota = value; }
        }
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }
        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }
        public IdMwUser IdMedico
        {
            get { return idMedico; }
            set { idMedico = value; }
        }
        public string IdProblema
        {
            get { return idProblema; }
            set { idProblema = value; }
        }
        public string IdPaziente
        {
            get { return idPaziente; }
            set { idPaziente = value; }
        }

        #endregion


        public void Load(string[] keys, string[] values)
        {
            // keys and values are paired by index. values must be at least as long as keys, or
            // values[i] throws IndexOutOfRangeException. Extra values are ignored, and a repeated
            // key keeps its last value.
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }
        public void SetValuey(string key_name, string value)
        {
            DateTime tmpDate;
            // Matching is exact and case-sensitive, and an unknown or null key falls to default
            // and changes nothing. Apart from the date, values are stored as text without parsing,
            // so "130" and "abc" are both kept as given.
            switch (key_name)
            {
                case "pressione_massima":
                    this.massima = value;
                    break;
                case "pressione_minima":
                    this.minima = value;
                    break;
                case "frequenza_cardiaca":
                    this.frequenza_cardiaca = value;
                    break;
                // TryParse follows the current culture, so the same text can give a different
                // date, or none, on machines with different settings.
                case "data_esecuzione":
                    // An unparseable date, for example "abc", stores null.
                    this.data_esecuzione = DateTime.TryParse(value, out tmpDate) ? tmpDate : (DateTime?)null;
                    break;
                case "breve_nota_pressione":
                    this.nota = value;
                    break;
                default:
                    break;
            }

        }
        public string ValueFromKey(string key_name)
        {
            // tmp starts empty, so a key that matches no case returns an empty string, while a
            // matched but unset field returns null.
            string tmp = string.Empty;
            switch (key_name)
            {
                case "pressione_massima":
                    tmp = this.massima;
                    break;
                case "pressione_minima":
                    tmp = this.minima;
                    break;
                case "frequenza_cardiaca":
                    tmp = this.frequenza_cardiaca;
                    break;
                // Only the date part is written, so a value stored with a time of day comes back
                // without it.
                case "data_esecuzione":
                    // A date that was never set gives null. The format is fixed, for example
                    // 2015-03-07, regardless of culture.
                    tmp = this.data_esecuzione.HasValue ? this.data_esecuzione.Value.ToString("yyyy-MM-dd") : null;
                    break;
                case "breve_nota_pressione":
                    tmp = this.nota;
                    break;
            }
            return tmp;
        }
    }
}
