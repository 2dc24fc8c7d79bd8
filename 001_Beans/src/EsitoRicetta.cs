/*
 * Groups a Ricetta string, a DataAccoglienza time, a ProtocolloSac string and a list of
 * ErroreEsito entries in one object.
 */
using System;
using System.Collections.Generic;

namespace Beans
{
    public class EsitoRicetta
    {
        private string ricetta;
        public string Ricetta
        {
            get { return ricetta; }
            set { ricetta = value; }
        }

        /// <summary>
        /// Not nullable, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime dataaccoglienza;
        public DateTime DataAccoglienza
        {
            get { return dataaccoglienza; }
            set { dataaccoglienza = value; }
        }

        private string protocollosac;
        public string ProtocolloSac
        {
            get { return protocollosac; }
            set { protocollosac = value; }
        }

        /// <summary>
        /// Starts as an empty list so callers can add errors at once; the setter can still replace
        /// it, including with null.
        /// </summary>
        private List<ErroreEsito> errori = new List<ErroreEsito>();
        public List<ErroreEsito> Errori
        {
            get { return errori; }
            set { errori = value; }
        }
    }
}
