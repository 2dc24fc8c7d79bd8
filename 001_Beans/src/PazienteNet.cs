/*
 * Holds a patient summary together with data about the linked user and doctor: codes, names, birth
 * date, the user's id and names, the doctor's fiscal code, a privacy value and the requesting
 * doctor's id. Fields start as null, except privacy, which starts at 0; ToString gives surname and
 * name.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class PazienteNet
    {        
        #region campi

        private string _codice = null;
        public string codice
        {
            get { return _codice; }
            set { _codice = value; }
        }


        private string _cognome = null;
        public string cognome
        {
            get { return _cognome; }
            set { _cognome = value; }
        }

        private string _nome = null;
        public string nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        private string _codice_fiscale = null;
        public string codice_fiscale
        {
            get { return _codice_fiscale; }
            set { _codice_fiscale = value; }
        }

        /// <summary>
        /// Nullable, so a missing birth date stays null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _nascita = null;
        public DateTime? nascita
        {
            get { return _nascita; }
            set { _nascita = value; }
        }

        private string _userid = null;
        public string userid
        {
            get { return _userid; }
            set { _userid = value; }
        }

        private string _nomeuser = null;
        public string nomeuser
        {
            get { return _nomeuser; }
            set { _nomeuser = value; }
        }

        private string _cognomeuser = null;
        public string cognomeuser
        {
            get { return _cognomeuser; }
            set { _cognomeuser = value; }
        }

        private string _cfMedico = null;
        public string cfMedico
        {
            get { return _cfMedico; }
            set { _cfMedico = value; }
        }

        // TAB_PAZIENTI.PRIVACY 
        private int _privacy = 0;
        public int privacy
        {
            get { return _privacy; }
            set { _privacy = value; }
        }
        // ID MEDICO
        private string _idMedicoRichiedente;
        public string IdMedicoRichiedente
        {
            get { return _idMedicoRichiedente; }
            set { _idMedicoRichiedente = value; }
        }

        #endregion

        /// <summary>
        /// Concatenation turns a null part into an empty string: surname "A" with a null name gives
        /// "A " with a trailing space, and both null give a single space.
        /// </summary>
        public override string ToString()
        {
            return this._cognome + " " + this._nome;
        }
    }

}
