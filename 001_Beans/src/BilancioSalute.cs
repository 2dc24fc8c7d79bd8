/*
 * A Visita that adds a code and a description; the dates, doctor and patient data come from the
 * base class.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class BilancioSalute:Visita
    {
        private string codice;

        public string Codice
        {
            get { return this.codice; }
            set { this.codice = value; }
        }

        private string descrizione;

        public string Descrizione
        {
            get { return this.descrizione; }
            set { this.descrizione = value; }
        }
    }
}
