/*
 * Holds one town, as the implementation of IComune: its name, cadastral and ISTAT codes, province,
 * postal code and region code. All values are plain strings with no format checks, and every field
 * starts as null.
 */
using System; using System.Collections.Generic;

namespace Beans
{
    public class Comune : IComune
    {
        private string nome;

        public string Nome
        {
            get { return this.nome; }
            set { this.nome = value; }
        }

        private string codicecatastale;

        public string CodiceCatastale
        {
            get { return this.codicecatastale; }
            set { this.codicecatastale = value; }
        }

        private string codiceistat;

        public string CodiceIstat
        {
            get { return this.codiceistat; }
            set { this.codiceistat = value; }
        }
        private string provincia;

        public string Provincia
        {
            get { return this.provincia; }
            set { this.provincia = value; }
        }
        /// <summary>
        /// Stored as a plain string, not as a Beans.Cap object, even though both share the name
        /// Cap.
        /// </summary>
        private string cap;

        public string Cap
        {
            get { return this.cap; }
            set { this.cap = value; }
        }
        private string codiceregione;

        public string CodiceRegione
        {
            get { return this.codiceregione; }
            set { this.codiceregione = value; }
        }
    }
}
