/*
 * Holds one height measurement: an id, an optional date of execution and the measured value kept
 * as free text, with no parsing or unit check.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class Altezza
    {
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private DateTime? data_esecuzione;
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }
        private string valore;
        public string Valore
        {
            get { return valore; }
            set { valore = value; }
        }
    }
}
