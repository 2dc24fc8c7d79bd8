/*
 * Holds one visit or service given to a patient: the patient and service ids, the execution and
 * update dates, its type and kind of diagnosis, a note, the service name, the doctor and an
 * external code. BilancioSalute builds on it by inheritance.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class Visita
    {

        private string idpaziente;

        public string IdPaziente
        {
            get { return this.idpaziente; }
            set { this.idpaziente = value; }
        }

        private string idprestazioneOvisita;

        public string IdPrestazioneOvisita
        {
            get { return this.idprestazioneOvisita; }
            set { this.idprestazioneOvisita = value; }
        }

        /// <summary>
        /// Non-nullable, so a visit with no execution date set reads DateTime.MinValue.
        /// </summary>
        private DateTime dataeffettuazione;

        /// <summary>
        /// Data di esecuzione della visita
        /// </summary>
        public DateTime DataEffettuazione
        {
            get { return this.dataeffettuazione; }
            set { this.dataeffettuazione = value; }
        }

        private Tipologia tipologia;

        public Tipologia Tipologia
        {
            get { return this.tipologia; }
            set { this.tipologia = value; }
        }

        private TipoDiagnosi tipodiagnosi;

        public TipoDiagnosi TipoDiagnosi
        {
            get { return this.tipodiagnosi; }
            set { this.tipodiagnosi = value; }
        }
        private string nota;

        public string Nota
        {
            get { return this.nota; }
            set { this.nota = value; }
        }

        private string nome;

        public string NomePrestazione
        {
            get { return this.nome; }
            set { this.nome = value; }
        }

        /// <summary>
        /// Also non-nullable, defaulting to DateTime.MinValue when never set.
        /// </summary>
        private DateTime dataAggiornamento;

        public DateTime DataAggiornamento
        {
            get { return this.dataAggiornamento; }
            set { this.dataAggiornamento = value; }
        }

        /// <summary>
        /// The doctor is an IdMwUser, so comparing doctors with Equals compares both id forms.
        /// </summary>
        private IdMwUser idMedico;

        public IdMwUser IdMedico
        {
            get { return this.idMedico; }
            set { this.idMedico = value; }
        }

        /// <summary>
        /// Starts as an empty string, while the other string fields start as null.
        /// </summary>
        private string _codiceEsterno = string.Empty;

        /// <summary>
        /// codice che riferisce ad una visita collegata alla visita di contatto creata con visite per specialistica
        /// </summary>
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }
    }
}
