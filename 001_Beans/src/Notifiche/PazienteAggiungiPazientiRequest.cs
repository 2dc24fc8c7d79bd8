/*
 * Carries the data for adding a patient: id, surname, name, sex, a private identifier, source,
 * fiscal and health codes, birth date, creator and holder user ids and an agreement. Every value
 * is a string held in a private field and exposed through a lower-case property whose name can
 * differ from the field, such as identificativo_privato for _identificativoPrivato. Nothing is
 * checked or converted, and every field starts as null.
 */
using System; using System.Collections.Generic;

namespace Beans.Notifiche
{
    //Request
    public class PazienteAggiungiPazientiRequest
    {
        private string _id;
        private string _cognome;
        private string _nome;
        /// <summary>
        /// Sex is free text with no check on allowed values.
        /// </summary>
        private string _sesso;
        private string _identificativoPrivato;
        private string _fonte;
        /// <summary>
        /// The fiscal and health codes are separate fields; neither is checked for length or
        /// format.
        /// </summary>
        private string _codiceFiscale;
        private string _codiceSanitario;
        /// <summary>
        /// The birth date is kept as text, not as a DateTime, so its format is whatever the caller
        /// puts in; nothing here parses it.
        /// </summary>
        private string _dnascita;
        /// <summary>
        /// The creator and holder user ids are plain strings here, unlike the IdMwUser objects used
        /// by other classes in Beans.
        /// </summary>
        private string _useridcreatore;
        private string _useridtitolare;
        private string _convenzione;

        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string cognome
        {
            get
            {
                return this._cognome;
            }
            set
            {
                this._cognome = value;
            }
        }

        public string nome
        {
            get
            {
                return this._nome;
            }
            set
            {
                this._nome = value;
            }
        }

        public string sesso
        {
            get
            {
                return this._sesso;
            }
            set
            {
                this._sesso = value;
            }
        }

        public string identificativo_privato
        {
            get
            {
                return this._identificativoPrivato;
            }
            set
            {
                this._identificativoPrivato = value;
            }
        }

        public string fonte
        {
            get
            {
                return this._fonte;
            }
            set
            {
                this._fonte = value;
            }
        }

        public string codice_fiscale
        {
            get
            {
                return this._codiceFiscale;
            }
            set
            {
                this._codiceFiscale = value;
            }
        }

        public string codice_sanitario
        {
            get
            {
                return this._codiceSanitario;
            }
            set
            {
                this._codiceSanitario = value;
            }
        }


        public string dnascita
        {
            get
            {
                return this._dnascita;
            }
            set
            {
                this._dnascita = value;
            }
        }

        public string useridcreatore
        {
            get
            {
                return this._useridcreatore;
            }
            set
            {
                this._useridcreatore = value;
            }
        }

        public string useridtitolare
        {
            get
            {
                return this._useridtitolare;
            }
            set
            {
                this._useridtitolare = value;
            }
        }

        public string convenzione
        {
            get
            {
                return this._convenzione;
            }
            set
            {
                this._convenzione = value;
            }
        }
    }
}
