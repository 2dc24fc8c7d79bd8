/*
 * Carries the reply to adding a patient: an id and a codicemw value, both strings behind
 * lower-case property names with no checks, and both start as null.
 */
using System; using System.Collections.Generic;

namespace Beans.Notifiche
{
    //Response
    public class PazienteAggiungiPazientiResponse
    {
        private string _id;
        private string _codicemw;

        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string codicemw
        {
            get
            {
                return this._codicemw;
            }
            set
            {
                this._codicemw = value;
            }
        }
    }
}
