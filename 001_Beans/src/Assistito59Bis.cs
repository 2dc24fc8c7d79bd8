/*
 * Extends Paziente with the patient's hospital stays, PPIP entries, visits, birth-town codes, an
 * error state and a PDTA record. The three lists and the PDTA object are created empty with each
 * instance, so callers can add to them straight away; the setters still accept null, which
 * replaces them.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class Assistito59Bis : Paziente
    {
        private List<Ricovero> ricoveri = new List<Ricovero>();
        public List<Ricovero> Ricoveri
        {
            get { return ricoveri; }
            set { ricoveri = value; }
        }

        private List<PPIP> ppips = new List<PPIP>();
        public List<PPIP> Ppips
        {
            get { return ppips; }
            set { ppips = value; }
        }

        private List<Visita> visite = new List<Visita>();
        public List<Visita> Visite
        {
            get { return visite; }
            set { visite = value; }
        }

        private string comunenascitacodicecatastale;
        public string ComuneNascitaCodiceCatastale
        {
            get { return comunenascitacodicecatastale; }
            set { comunenascitacodicecatastale = value; }
        }

        private string comunenascitacodiceistat;
        public string ComuneNascitaCodiceIstat
        {
            get { return comunenascitacodiceistat; }
            set { comunenascitacodiceistat = value; }
        }
        /// <summary>
        /// Errore, TipoErrore and DescErrore are stored independently; nothing here keeps the flag,
        /// the kind and the description in step.
        /// </summary>
        private bool errore;
        public bool Errore
        {
            get { return errore; }
            set { errore = value; }
        }

        private Beans.tipoErrore tipoErrore;
        public Beans.tipoErrore TipoErrore
        {
            get
            {
                return this.tipoErrore;
            }
            set
            {
                this.tipoErrore = value;
            }
        }

        private string descErrore;
        public string DescErrore
        {
            get { return descErrore; }
            set { descErrore = value; }
        }
        private PDTA pdta = new PDTA();
        public PDTA PDTA
        {
            get { return pdta; }
            set { pdta = value; }
        }
    }
}
