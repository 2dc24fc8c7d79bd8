/*
 * Holds one vaccination record as settable properties and moves part of it to and from string
 * key/value pairs. Load passes each key and value to SetValuey, and ValueFromKey reads back the
 * same six keys, so the two switches must list the same keys. Dates are parsed leniently on the
 * way in and written as yyyy-MM-dd on the way out. Unset or unparsed dates read back as empty
 * strings.
 */
using System;

namespace Beans
{
    public class Vaccino
    {
        private string tipo = string.Empty;
        private string note = string.Empty;
        private string codice_vaccino = string.Empty;
        private string codice_codifa = string.Empty;
        private string descrizione = string.Empty;
        private string dose = string.Empty;
        private string lotto = string.Empty;
        private string flag_reazioni_avverse = string.Empty;
        /// <summary>
        /// Unlike the fields above, these start as null, so their getters return null until set.
        /// </summary>
        private string codice_cat_rischio = null;
        private string descrizione_cat_rischio = null;
        private string nome_farmaco = null;
        private string _codiceEsterno = string.Empty;
        private string _codiceProblema = null;
        private IdMwUser _idMedico;
        private String _idPaziente = null;
        private DateTime? dataRegistrazione = null;
        private DateTime? dataAggiornamento = null;
        private string id = null;
        private DateTime? data_esecuzione = null;
        private DateTime? data_scad = null;
        private string richiesta = null;

        public string Id
        {
            get { return id; }
            set { id = value; }

        }
        /// <summary>
        /// Nome reads and writes the tipo field, which the key nome_vaccino also sets.
        /// </summary>
        public string Nome
        {
            get { return tipo; }
            set { tipo = value; }
        }
        public string Note
        {
            get { return note; }
            set { note = value; }
        }
        public DateTime? DataScadenza
        {
            get { return data_scad; }
            set { data_scad = value; }
        }
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }
        public string CodiceVaccino
        {
            get { return codice_vaccino; }
            set { codice_vaccino = value; }
        }
        public string CodiceCodifa
        {
            get { return codice_codifa; }
            set { codice_codifa = value; }
        }
        public string Descrizione
        {
            get { return descrizione; }
            set { descrizione = value; }
        }
        public string Dose
        {
            get { return dose; }
            set { dose = value; }
        }
        public string Lotto
        {
            get { return lotto; }
            set { lotto = value; }
        }
        public string FlagReazioniAvverse
        {
            get { return flag_reazioni_avverse; }
            set { flag_reazioni_avverse = value; }
        }
        public string CodiceCatRischio
        {
            get { return codice_cat_rischio; }
            set { codice_cat_rischio = value; }
        }
        public string DescrizioneCatRischio
        {
            get { return descrizione_cat_rischio; }
            set { descrizione_cat_rischio = value; }
        }
        public string NomeFarmaco
        {
            get { return nome_farmaco; }
            set { nome_farmaco = value; }
        }
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }
        public string CodiceProblema
        {
            get { return _codiceProblema; }
            set { _codiceProblema = value; }
        }
        public IdMwUser IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
        }

        public String IdPaziente
        {
            get { return _idPaziente; }
            set { _idPaziente = value; }
        }

        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }

        public DateTime? DataRegistrazione
        {
            get { return dataRegistrazione; }
            set { dataRegistrazione = value; }
        }
        public string Richiesta
        {
            get { return richiesta; }
            set { richiesta = value; }
        }

        /// <summary>
        /// Pairs keys and values by index. values needs at least as many entries as keys or the
        /// loop throws, extra values are ignored, and a repeated key keeps its last value.
        /// </summary>
        public void Load(string[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }

		/// <summary>
		/// Keys outside the six listed here, including null, are silently ignored.
		/// </summary>
		public void SetValuey(string key_name, string value)
		{
			switch (key_name)
			{
				case "nome_vaccino": tipo = value; break;
				case "breve_nota_vaccino": note = value; break;
				case "data_scadenza":
                    // When parsing fails, as on empty text, TryParse leaves the default DateTime,
                    // which is still stored as a value rather than null.
                    DateTime dataScad; DateTime.TryParse(value, out dataScad);
                    data_scad = dataScad; 
                    break;
                case "data_esecuzione":
                    DateTime dataEsecuzione; DateTime.TryParse(value, out dataEsecuzione);
                    data_esecuzione = dataEsecuzione;
                    break;
                // These two go through the properties, which store into the same fields as a
                // direct assignment would.
                case "nome_farmaco": NomeFarmaco = value; break;
				case "codice_mw_categoria_rischio_vaccino": CodiceCatRischio = value; break;
			}
		}
		/// <summary>
		/// Returns an empty string for any unrecognised key.
		/// </summary>
		public string ValueFromKey(string key_name)
		{
			string strvalue = string.Empty;
			switch (key_name)
			{
				case "nome_vaccino": strvalue = tipo; break;
				case "breve_nota_vaccino": strvalue = note; break;
				// A default DateTime, as left by a failed parse in SetValuey, reads back as empty,
				// so an invalid date round-trips to an empty string.
				case "data_scadenza": strvalue = data_scad.HasValue && data_scad.Value != default(DateTime) ? data_scad.Value.ToString("yyyy-MM-dd") : string.Empty; break;
                // This is the same rule as data_scadenza, written with Equals, and the two checks
                // behave alike.
                case "data_esecuzione": strvalue = data_esecuzione.HasValue && !default(DateTime).Equals(data_esecuzione.Value) ? data_esecuzione.Value.ToString("yyyy-MM-dd") : string.Empty; break;
                // Unlike the other keys, these can return null, since both fields start as null.
                case "nome_farmaco": strvalue = NomeFarmaco; break;
				case "codice_mw_categoria_rischio_vaccino": strvalue = CodiceCatRischio; break;
			}
			return strvalue;
		}
	}
}
