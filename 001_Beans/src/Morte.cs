/*
 * Holds a patient's death: the date, a cause code and its description. Data is a non-nullable
 * DateTime, so an unset date reads as DateTime.MinValue rather than as missing.
 */
using System; using System.Collections.Generic;

namespace Beans
{
    public class Morte
    {
        private DateTime dataMorte;

        public DateTime Data
        {
            get { return this.dataMorte; }
            set { this.dataMorte = value; }
        }

        private string codiceCausa;

        public string CodiceCausa
        {
            get { return this.codiceCausa; }
            set { this.codiceCausa = value; }
        }

        private string descrizione;

        public string Descrizione
        {
            get { return this.descrizione; }
            set { this.descrizione = value; }
        }
    }
}
