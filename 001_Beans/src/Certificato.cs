/*
 * Holds one certificate for a patient: its text, name and codes, the related problem, the
 * requesting doctor, the illness start and prognosis length, and its registration and update
 * dates. It is a plain data holder with no checks or derived values; every property just reads or
 * writes its backing field.
 */
using System; using System.Collections.Generic;

namespace Beans
{
    public class Certificato
    {
        #region Fields
        private DateTime? _dataRegistrazione;

        private string _nome;

        private string _testo;

        private string _id;

        private string _codiceCertificato;

        /// <summary>
        /// Only the external code starts as an empty string; the other strings start as null.
        /// </summary>
        private string _codiceEsterno = string.Empty;

        private DateTime? _dataInizioMalattia;

        private DateTime? _dataAggiornamento;

        /// <summary>
        /// The requesting doctor is an IdMwUser, so it carries both IdEsa and IdStr.
        /// </summary>
        private IdMwUser _idMedicoRichiedente;

        private string _idProblema;

        private string _idpaziente;

        /// <summary>
        /// An int, so an unset prognosis reads as 0 days rather than as missing.
        /// </summary>
        private int _giorniDiPrognosi;

        /// <summary>
        /// Ripetibile and Stampato are nullable, so null means not stated, which is separate from
        /// false.
        /// </summary>
        private bool? _ripetibile;

        private bool? _stampato;

        private string _valore;
        #endregion

        #region Properties

        public DateTime? DataRegistrazione
        {
            get { return _dataRegistrazione; }
            set { _dataRegistrazione = value; }
        }


        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        public string Testo
        {
            get { return this._testo; }
            set { this._testo = value; }
        }


        public string CodiceCertificato
        {
            get { return _codiceCertificato; }
            set { _codiceCertificato = value; }
        }


        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }


        public DateTime? DataAggiornamento
        {
            get { return _dataAggiornamento; }
            set { _dataAggiornamento = value; }
        }

        public DateTime? DataInizioMalattia
        {
            get { return _dataInizioMalattia; }
            set { _dataInizioMalattia = value; }
        }

        public int GiorniDiPrognosi
        {
            get { return this._giorniDiPrognosi; }
            set { this._giorniDiPrognosi = value; }
        }

        public string Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public IdMwUser IdMedicoRichiedente
        {
            get { return _idMedicoRichiedente; }
            set { _idMedicoRichiedente = value; }
        }

        public string IdProblema
        {
            get { return _idProblema; }
            set { _idProblema = value; }
        }


        public bool? Ripetibile
        {
            get { return _ripetibile; }
            set { _ripetibile = value; }
        }

        public bool? Stampato
        {
            get { return _stampato; }
            set { _stampato = value; }
        }

        public string Valore
        {
            get { return _valore; }
            set { _valore = value; }
        }

        public string IdPaziente
        {
            get { return this._idpaziente; }
            set { this._idpaziente = value; }
        } 


        #endregion
    }
}
