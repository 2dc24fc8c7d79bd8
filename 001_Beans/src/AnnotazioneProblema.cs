/*
 * Holds one note attached to a patient problem and maps it to and from key/value text pairs. Load
 * passes each pair to SetValuey, which fills the matching field by key name, and ValueFromKey
 * turns a field back into text for the same keys. Only four keys are recognised, so Id, IdPaziente
 * and Ora can be set only through their properties. String fields start as empty strings and the
 * date starts unset.
 */
using System;

namespace Beans
{
    public class AnnotazioneProblema
    {

        private String idpaziente = String.Empty;//id dell’assistito
        private String id = String.Empty; //unique number of the annotazione
        private String idproblema = String.Empty;//id del problema a cui si riferisce l’annotazione
        private DateTime? dataregistrazione; //data di inserimento
        private String ora = String.Empty; //orario dell’annotazione
        private String testo = String.Empty; //contenuto dell’note
        private String tipo = String.Empty; //tipo dell’annotazione = DIARI E NOTE INFORMATIVE

        public String IdPaziente
        {
            get { return idpaziente; }
            set { idpaziente = value; }
        }

        public String Id
        {
            get { return id; }
            set { id = value; }
        }

        public String IdProblema
        {
            get { return idproblema; }
            set { idproblema = value; }
        }

        public DateTime? DataRegistrazione
        {
            get { return dataregistrazione; }
            set { dataregistrazione = value; }
        }

        public String Ora
        {
            get { return ora; }
            set { ora = value; }
        }

        public String Testo
        {
            get { return testo; }
            set { testo = value; }
        }

        public String Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        /// <summary>
        /// keys and values are parallel arrays read by the same index, so values must have at least
        /// keys.Length entries; for a key that appears twice, the later value stays.
        /// </summary>
        public void Load(String[] keys, string[] values)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                SetValuey(keys[i], values[i]);
            }
        }

        /// <summary>
        /// Key matching is exact and case-sensitive; an unknown key changes nothing.
        /// </summary>
        public void SetValuey(string key_name, string value)
        {
            DateTime aux;

            switch (key_name)
            {
                case "testo_annotazione":
                    testo = value;
                    break;
                case "tipo_annotazione":
                    tipo = value;
                    break;
                case "data_registrazione":
                    // The text is parsed with the current culture's date rules; text that is not a
                    // date leaves the date unset.
                    this.dataregistrazione = DateTime.TryParse(value, out aux) ? aux : (DateTime?)null;
                    break;
                case "id_problema_mw":
                    this.idproblema = value;
                    break;
            }// switch
        }

        /// <summary>
        /// Returns the empty string for an unknown key, so an empty result does not tell an unset
        /// field from an unknown key.
        /// </summary>
        public string ValueFromKey(String key_name)
        {
            string lret = string.Empty;

            switch (key_name)
            {
                case "testo_annotazione":
                    lret = this.testo;
                    break;
                case "tipo_annotazione":
                    lret = this.tipo;
                    break;
                case "data_registrazione":
                    // An unset date yields the empty string.
                    if (this.dataregistrazione == null) break;
                    // A set date is written as four-digit year, month and day joined by dashes,
                    // with the time of day dropped.
                    lret = this.dataregistrazione.Value.ToString("yyyy-MM-dd");
                    break;
                case "id_problema_mw":
                    lret = this.idproblema;
                    break;
            }// switch
            return lret;
        }
    }
}
