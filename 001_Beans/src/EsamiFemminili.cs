/*
 * Holds a woman's obstetric and gynaecological history: counts of pregnancies, voluntary
 * terminations and miscarriages, the ages at menarche and menopause, whether menopause was
 * surgical, and the dates of breast and Pap exams. The counts are ints that start at 0, so an
 * unset count and a real zero look alike; the ages are kept as text.
 */
using System; using System.Collections.Generic;

namespace Beans
{
    public class EsamiFemminili
    {
        public EsamiFemminili()
        {
        }

        #region Autogenerate
        private int numGravidanze;
        public int NumeroGravidanze
        {
            get { return numGravidanze; }
            set { numGravidanze = value; }
        }

        private int numInterruzioniVolontarieGravidanza;
        public int NumeroInterruzioniVolontarieGravidanza
        {
            get { return numInterruzioniVolontarieGravidanza; }
            set { numInterruzioniVolontarieGravidanza = value; }
        }

        private int numAborti;
        public int NumeroAborti
        {
            get { return numAborti; }
            set { numAborti = value; }
        }

        private string etaMenarca;
        public string EtaMenarca
        {
            get { return etaMenarca; }
            set { etaMenarca = value; }
        }

        private string etaMenopausa;
        public string EtaMenopausa
        {
            get { return etaMenopausa; }
            set { etaMenopausa = value; }
        }

        /// <summary>
        /// This property and the two date properties below are declared private, so code outside
        /// the class cannot read or set them.
        /// </summary>
        private bool? isMenopausaChirurgica;
        private bool? IsMenopausaChirurgica
        {
            get { return isMenopausaChirurgica; }
            set { isMenopausaChirurgica = value; }
        }

        private DateTime? esameSeno;
        private DateTime? EsameSeno
        {
            get { return esameSeno; }
            set { esameSeno = value; }
        }

        private DateTime? dataEsamePap;
        private DateTime? DataEsamePap
        {
            get { return dataEsamePap; }
            set { dataEsamePap = value; }
        }
        #endregion
    }
}
