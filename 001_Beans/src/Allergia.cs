/*
 * Holds one Allergia record as plain data: private fields are exposed through get/set properties
 * that store and return values unchanged, with no validation or conversion. The dates are
 * nullable, so an unknown date stays null instead of taking a default value.
 */
using System;

namespace Beans
{
    public class Allergia
    {
        private string _id;
        private TipoAllergia tipo;
        /// <summary>
        /// DataRilievo and DataRegistrazione are separate values, and nothing here orders or
        /// relates them.
        /// </summary>
        private DateTime? _data_rilievo;
        private DateTime? _data_registrazione;
        private string _nome;
        private string _reazione;
        private string _codice;
        private TipoCodice _codice_tipo;
        private IdMwUser _idMedico;
        /// <summary>
        /// CodiceEsterno, CodiceAtc and CodicePa start as empty strings, so a new object returns ""
        /// from them, while the other string properties return null until set. A setter can still
        /// store null in any of them.
        /// </summary>
        private string _codiceEsterno = string.Empty;
        private DateTime? dataAggiornamento;
        private string _codice_atc = string.Empty;
        private string _codice_pa = string.Empty;
        /// <summary>
        /// This field is public and is also wrapped by Rilevante, so a write through either name
        /// reaches the same value. It defaults to false.
        /// </summary>
        public bool rilevante;

        #region properties

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public TipoAllergia Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public DateTime? DataRilievo
        {
            get { return _data_rilievo; }
            set { _data_rilievo = value; }
        }

        public DateTime? DataRegistrazione
        {
            get { return _data_registrazione; }
            set { _data_registrazione = value; }
        }

        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Reazione
        {
            get { return _reazione; }
            set { _reazione = value; }
        }

        public string Codice
        {
            get { return _codice; }
            set { _codice = value; }
        }

        public TipoCodice CodiceTipo
        {
            get { return _codice_tipo; }
            set { _codice_tipo = value; }
        }

        public IdMwUser IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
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

        public bool Rilevante
        {
            get { return rilevante; }
            set { rilevante = value; }
        }
        #endregion
    }
}
