/*
 * Holds one drug intolerance of a patient, with its MINSAN, ATC and PA codes, a description, a
 * registration date and a note, and maps it to and from key/value text. Load passes each pair to
 * SetValuey, which fills the field named by the key, and ValueFromKey returns the same fields as
 * text. The five recognised keys cover note, description, date, MINSAN and ATC codes;
 * IdIntolleranzaMw and CodicePa are reached only through properties and the constructor.
 */
using System;

namespace Beans
{
    public class Intolleranza
    {
        private string _id_intolleranza_mw = string.Empty;
        private string _codice_minsan = string.Empty;
        private string _codice_atc = string.Empty;
        private string _codice_pa = string.Empty;
        private string _descrizione = string.Empty;
        private DateTime? _data_registrazione;
        private string _nota = string.Empty;

        public string IdIntolleranzaMw
        {
            get { return _id_intolleranza_mw; }
            set { _id_intolleranza_mw = value; }
        }


        public string CodiceMinsan
        {
            get { return _codice_minsan; }
            set { _codice_minsan = value; }
        }

        public string CodiceAtc
        {
            get { return _codice_atc; }
            set { _codice_atc = value; }
        }


        public string CodicePa
        {
            get { return _codice_pa; }
            set { _codice_pa = value; }
        }

        public string Descrizione
        {
            get { return _descrizione; }
            set { _descrizione = value; }
        }

        // Data registrazione
        public DateTime? DataRegistrazione
        {
            get { return _data_registrazione; }
            set { _data_registrazione = value; }
        }


        public string Nota
        {
            get { return _nota; }
            set { _nota = value; }
        }


        /// <summary>
        /// Leaves every string empty and the date unset.
        /// </summary>
        public Intolleranza()
        {
        }

        /// <summary>
        /// Sets the id, codes and description; the date stays unset and the note stays an empty
        /// string.
        /// </summary>
        public Intolleranza(string id_intolleranza_mw, string codice_minsan, string codice_atc, string codice_pa, string descrizione)
        {
            this._id_intolleranza_mw = id_intolleranza_mw;
            this._codice_minsan = codice_minsan;
            this._codice_atc = codice_atc;
            this._codice_pa = codice_pa;
            this._descrizione = descrizione;
        }
        #region ILoadRes Members

        /// <summary>
        /// keys and values are read by the same index, so values needs at least keys.Length
        /// entries; for a repeated key the later value wins.
        /// </summary>
        public void Load(String[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }
        /// <summary>
        /// Keys match exactly and case-sensitively; an unknown key is ignored and leaves every
        /// field as it was.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            DateTime aux;


            switch (key_name)
            {
                case "breve_nota_intolleranza":
                    this._nota = value;
                    break;
                case "nome_intolleranza":
                    this._descrizione = value;
                    break;
                case "data_registrazione":
                    // The text is parsed with the current culture's date rules; text that is not a
                    // date leaves the date unset.
                    this._data_registrazione = DateTime.TryParse(value, out aux) ? aux : (DateTime?)null;
                    break;
                case "codice_minsan":
                    this._codice_minsan = value;
                    break;
                case "codice_atc":
                    this._codice_atc = value;
                    break;
            }// switch
        }

        /// <summary>
        /// Gives the empty string for an unknown key or an unset date. A stored date comes back as
        /// year-month-day with dashes and no time, so a value passed back through SetValuey keeps
        /// only the day.
        /// </summary>
        public string ValueFromKey(String key_name)
        {
            string lret = string.Empty;

            switch (key_name)
            {
                case "breve_nota_intolleranza":
                    lret = this._nota;
                    break;
                case "nome_intolleranza":
                    lret = this._descrizione;
                    break;
                case "data_registrazione":
                    if (this._data_registrazione == null) break;
                    lret = this._data_registrazione.Value.ToString("yyyy-MM-dd");
                    break;
                case "codice_minsan":
                    lret = this._codice_minsan;
                    break;
                case "codice_atc":
                    lret = this._codice_atc;
                    break;
            }// switch
            return lret;
        }
        #endregion
    }
}
