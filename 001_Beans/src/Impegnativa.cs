/*
 * Holds one record's identifiers, dates, references to an Esenzione and an IAsl, flags, a count
 * and free-text fields through plain properties. Nothing links or checks the values against each
 * other. IdPaziente here need not match EsenzioneImpegnativa.IdPaziente, and setting TipoRicetta
 * does not change Tipo.
 */
using System;
using System.Collections.Generic;
using Beans.Interface;

namespace Beans
{
    public class Impegnativa
    {
        /// <summary>
        /// Tipo and CodiceEsterno start as empty strings; every other string property starts null.
        /// </summary>
        private string tipo = string.Empty;
        private string _codiceEsterno = string.Empty;

        private string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string idaggiuntivo;
        public string IdAggiuntivo
        {
            get { return idaggiuntivo; }
            set { idaggiuntivo = value; }
        }

        private string idpaziente;
        public string IdPaziente
        {
            get { return idpaziente; }
            set { idpaziente = value; }
        }
        
        /// <summary>
        /// Not nullable, so an unset Data reads as DateTime.MinValue, while DataAggiornamento uses
        /// null to mean not set.
        /// </summary>
        private DateTime data;
        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }
        
        private string commento;
        public string Commento
        {
            get { return commento; }
            set { commento = value; }
        }


        public string Tipo { get => tipo; set => tipo = value; }
        public string CodiceEsterno { get => _codiceEsterno; set => _codiceEsterno = value; }

        private DateTime? dataAggiornamento;
        public DateTime? DataAggiornamento
        {
            get { return dataAggiornamento; }
            set { dataAggiornamento = value; }
        }
        
        /// <summary>
        /// Backs Confezioni, which is declared further down; it starts at 0 and accepts any int,
        /// including negatives.
        /// </summary>
        private int confezioni;

        private IdMwUser idMedicoTitolare;
        public IdMwUser IdMedicoTitolare
        {
            get { return idMedicoTitolare; }
            set { idMedicoTitolare = value; }
        }

        private IdMwUser idMedicoPrescrittore;
        public IdMwUser IdMedicoPrescrittore
        {
            get { return idMedicoPrescrittore; }
            set { idMedicoPrescrittore = value; }
        }

        /// <summary>
        /// Has three states: null when never set, otherwise true or false. Callers must handle null
        /// before using it as a bool.
        /// </summary>
        private bool? isConcessoSSN;
        public bool? IsConcessoSSN
        {
            get { return isConcessoSSN; }
            set { isConcessoSSN = value; }
        }

        private string idRiga;
        public string IdRiga
        {
            get { return idRiga; }
            set { idRiga = value; }
        }

        /// <summary>
        /// Holds a reference to the Esenzione object, so changes made through either reference are
        /// seen by both.
        /// </summary>
        private Esenzione esenzione;
        public Esenzione EsenzioneImpegnativa
        {
            get { return esenzione; }
            set { esenzione = value; }
        }

        private IAsl _asl;
        public IAsl Asl
        {
            get { return _asl; }
            set { _asl = value; }
        }

        /// <summary>
        /// Nullable, so null can be told apart from the enum's default value.
        /// </summary>
        private TipoImpegnativa? _tipoRicetta;
        public TipoImpegnativa? TipoRicetta
        {
            get { return _tipoRicetta; }
            set { _tipoRicetta = value; }
        }

        public int Confezioni
        {
            get { return confezioni; }
            set { confezioni = value; }
        }

        private string motivo;
        public string Motivo
        {
            get { return motivo; }
            set { motivo = value; }
        }

        /// <summary>
        /// Starts null, so a caller must assign a dictionary before adding entries; otherwise
        /// Marche.Add throws NullReferenceException.
        /// </summary>
        private Dictionary<string, string> marche;
        public Dictionary<string, string> Marche
        {
            get { return marche; }
            set { marche = value; }
        }

        private bool urgenza;
        public bool Urgenza
        {
            get { return urgenza; }
            set { urgenza = value; }
        }

        private string rossaNotaRiga1;
        public string RossaNotaRiga1
        {
            get { return rossaNotaRiga1; }
            set { rossaNotaRiga1 = value; }
        }

        private string rossaNotaRiga2;
        public string RossaNotaRiga2
        {
            get { return rossaNotaRiga2; }
            set { rossaNotaRiga2 = value; }
        }

        private string quesitoDiagnostico;
        public string QuesitoDiagnostico
        {
            get { return quesitoDiagnostico; }
            set { quesitoDiagnostico = value; }
        }
        private string protocollo;
        public string Protocollo
        {
            get { return protocollo; }
            set { protocollo = value; }
        }

        private string nre;
        public string NRE
        {
            get { return nre; }
            set { nre = value; }
        }
    }
}
