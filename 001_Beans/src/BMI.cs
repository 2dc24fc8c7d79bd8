/*
 * Holds one BMI reading: an id, an optional date of execution and the value kept as plain text;
 * nothing here computes or checks the value.
 */
using System; using System.Collections.Generic;
namespace Beans
{
    public class BMI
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
