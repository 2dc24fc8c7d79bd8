/*
 * Pairs a Codice string with a Descrizione string through plain properties; both start null.
 */
namespace Beans
{
    public class ErroreEsito
    {
        private string codice;
        public string Codice
        {
            get { return codice; }
            set { codice = value; }
        }
        private string descrizione;
        public string Descrizione
        {
            get { return descrizione; }
            set { descrizione = value; }
        }
    }
}
